// Stand-in for the SemWeb RDF library, which no registry serves: the RDF/XML parsing is handed on
// to dotNetRdf.Core, and its nodes are mapped onto this library's classes.
using System.Collections.Generic;
using System.IO;
using VDS.RDF;
using VDS.RDF.Parsing;
using VDS.RDF.Parsing.Handlers;

namespace SemWeb
{
    public class RdfXmlReader
    {
        private string path;
        private Stream stream;

        public RdfXmlReader(string path)
        {
            this.path = path;
        }

        public RdfXmlReader(Stream stream)
        {
            this.stream = stream;
        }

        internal void Read(List<Statement> statements)
        {
            StatementHandler handler = new StatementHandler(statements);
            RdfXmlParser parser = new RdfXmlParser();
            if (path != null)
            {
                parser.Load(handler, path);
            }
            else
            {
                parser.Load(handler, new StreamReader(stream));
            }
        }

        /// <summary>
        /// Collects the parser's triples in the order it hands them on.
        /// </summary>
        private class StatementHandler : BaseRdfHandler
        {
            private List<Statement> statements;

            public StatementHandler(List<Statement> statements)
            {
                this.statements = statements;
            }

            public override bool AcceptsAll
            {
                get { return true; }
            }

            protected override bool HandleTripleInternal(Triple t)
            {
                Resource obj = t.Object is ILiteralNode ? new Literal(((ILiteralNode)t.Object).Value) : ToEntity(t.Object);
                statements.Add(new Statement(ToEntity(t.Subject), ToEntity(t.Predicate), obj));
                return true;
            }

            protected override bool HandleQuadInternal(Triple t, IRefNode graph)
            {
                return HandleTripleInternal(t);
            }

            /// <summary>
            /// A blank node becomes an Entity without a URI.
            /// </summary>
            private static Entity ToEntity(INode node)
            {
                return new Entity(node is IUriNode ? ((IUriNode)node).Uri.AbsoluteUri : null);
            }
        }
    }
}
