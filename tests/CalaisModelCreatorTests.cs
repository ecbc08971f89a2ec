/*
 * Tests reading RDF/XML from text, stream and file into a CalaisModel, then how typed subjects,
 * literals, links, references and back-references come out, and how lookups and duplicate ids
 * behave. Most tests parse the shared RDF string afresh, so no state passes between them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace com.tr.tms.abstractionLayer
{
    public class CalaisModelCreatorTests
    {
        private const string DOC = "http://example.org/doc";
        private const string PERSON = "http://example.org/person";
        private const string DOC_TYPE = "http://example.org/type/Doc";
        private const string PERSON_TYPE = "http://example.org/type/Person";
        private const string TITLE = "http://example.org/c#title";
        private const string SOURCE = "http://example.org/c#source";
        private const string WRITES = "http://example.org/c#writes";

        /// <summary>
        /// The person has two rdf:type values and a writes link to the doc. The doc has one type,
        /// two titles and a source pointing at a URI with no description. The last subject has no
        /// type at all.
        /// </summary>
        private const string RDF =
            "<rdf:RDF xmlns:rdf='http://www.w3.org/1999/02/22-rdf-syntax-ns#' xmlns:c='http://example.org/c#'>" +
            "<rdf:Description rdf:about='http://example.org/person'>" +
            "<rdf:type rdf:resource='http://example.org/type/Person'/>" +
            "<rdf:type rdf:resource='http://example.org/type/Agent'/>" +
            "<c:writes rdf:resource='http://example.org/doc'/>" +
            "</rdf:Description>" +
            "<rdf:Description rdf:about='http://example.org/doc'>" +
            "<rdf:type rdf:resource='http://example.org/type/Doc'/>" +
            "<c:title>First</c:title><c:title>Second</c:title>" +
            "<c:source rdf:resource='http://example.org/elsewhere'/>" +
            "</rdf:Description>" +
            "<rdf:Description rdf:about='http://example.org/untyped'><c:title>None</c:title></rdf:Description>" +
            "</rdf:RDF>";

        [Fact]
        public void ReadTextMakesOneObjectPerTypedSubject()
        {
            CalaisModel model = CalaisModelCreator.ReadText(RDF);

            // Three subjects are described, but only the two with an rdf:type become objects. The
            // untyped one is checked as absent below.
            Assert.Equal(2, model.GetAllCalaisObjects().Count);
            List<string> types = model.GetAllTypes();
            Assert.Equal(2, types.Count);
            Assert.Contains(DOC_TYPE, types);
            Assert.Contains(PERSON_TYPE, types);
            Assert.Null(model.GetCalaisObjectById("http://example.org/untyped"));
            // The person's second type, Agent, is not indexed, so each object is filed under one
            // type only, here the first in document order. An unindexed type yields null, not an
            // empty list.
            Assert.Null(model.GetCalaisObjectByType("http://example.org/type/Agent"));
            // Both indexes return the same instance for the person.
            Assert.Same(model.GetCalaisObjectById(PERSON), Assert.Single(model.GetCalaisObjectByType(PERSON_TYPE)));
        }

        [Fact]
        public void ReadTextFillsLiteralsLinksAndReferences()
        {
            CalaisModel model = CalaisModelCreator.ReadText(RDF);
            CalaisObject doc = model.GetCalaisObjectById(DOC);
            CalaisObject person = model.GetCalaisObjectById(PERSON);

            // Fields are keyed by the full predicate URI, fragment included, and repeated literals
            // keep document order.
            Assert.Equal(new[] { "First", "Second" }, doc.Literals[TITLE]);
            // A resource target that is not a typed subject in the model goes into ExternalURIs,
            // not References.
            Assert.Equal(new[] { "http://example.org/elsewhere" }, doc.ExternalURIs[SOURCE]);
            Assert.Same(doc, Assert.Single(person.References[WRITES]));
            // Back-references are looked up by field name, then by the pointing object's type.
            Assert.Same(person, Assert.Single(doc.GetBackReferencesByFieldName(WRITES)[PERSON_TYPE]));
            // The person has no incoming writes, and the result is null rather than empty.
            Assert.Null(person.GetBackReferencesByFieldName(WRITES));
        }

        [Fact]
        public void ReadStreamReadsTheDocument()
        {
            CalaisModel model = CalaisModelCreator.ReadStream(new MemoryStream(Encoding.UTF8.GetBytes(RDF)));

            Assert.Equal(new[] { "First", "Second" }, model.GetCalaisObjectById(DOC).Literals[TITLE]);
        }

        [Fact]
        public void ReadFileReadsThePath()
        {
            // The finally block deletes the temp file even when the assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, RDF);
                CalaisModel model = CalaisModelCreator.ReadFile(path);

                Assert.Equal(new[] { "First", "Second" }, model.GetCalaisObjectById(DOC).Literals[TITLE]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void EmptyInputIsRejected()
        {
            // Whitespace text, a null stream and an empty path are each rejected with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => CalaisModelCreator.ReadText(" "));
            Assert.Throws<ArgumentException>(() => CalaisModelCreator.ReadStream(null));
            Assert.Throws<ArgumentException>(() => CalaisModelCreator.ReadFile(""));
        }

        [Fact]
        public void BlankOrUnknownLookupsGiveNull()
        {
            CalaisModel model = CalaisModelCreator.ReadText(RDF);

            // A blank id gives null instead of throwing.
            Assert.Null(model.GetCalaisObjectById(" "));
            Assert.Null(model.GetCalaisObjectById("http://example.org/missing"));
            Assert.Null(model.GetCalaisObjectByType(""));
            Assert.Null(model.GetCalaisObjectByType("http://example.org/type/Missing"));
        }

        [Fact]
        public void RepeatedIdIsRefusedAndLeavesTheTypeIndex()
        {
            CalaisModel model = new CalaisModel();
            CalaisObject first = new CalaisObject("id", "A");
            model.AddCalaisObject(first);

            // The duplicate is refused before the type index changes: type A still holds only the
            // first object, and B never appears.
            Assert.Throws<ArgumentException>(() => model.AddCalaisObject(new CalaisObject("id", "B")));
            Assert.Same(first, Assert.Single(model.GetCalaisObjectByType("A")));
            Assert.Null(model.GetCalaisObjectByType("B"));
        }
    }
}
