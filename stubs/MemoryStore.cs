// Stand-in for the SemWeb RDF library, which no registry serves: an in-memory list of statements
// kept in the order the reader gave them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SemWeb
{
    public class SelectFilter
    {
        private Entity[] predicates;

        public Entity[] Predicates
        {
            get { return predicates; }
            set { predicates = value; }
        }
    }

    public class MemoryStore : IEnumerable<Statement>
    {
        private List<Statement> statements = new List<Statement>();

        public void Import(RdfXmlReader reader)
        {
            reader.Read(statements);
        }

        /// <summary>
        /// Adds to the sink each statement whose predicate is one of the filter's predicates.
        /// </summary>
        public void Select(SelectFilter filter, MemoryStore sink)
        {
            foreach (Statement statement in statements)
            {
                if (Array.Exists(filter.Predicates, predicate => predicate.Uri == statement.Predicate.Uri))
                {
                    sink.statements.Add(statement);
                }
            }
        }

        public IEnumerator<Statement> GetEnumerator()
        {
            return statements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
