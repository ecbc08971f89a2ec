/*
 * Static entry points that each build a new RDFEngine and pass it RDF/XML as text, a stream or a
 * file location, returning the resulting model.
 */
using com.tr.tms.abstractionLayer.engine;
using System.IO;

namespace com.tr.tms.abstractionLayer
{
    public class CalaisModelCreator
    {
        public static CalaisModel ReadText(string rdfText)
        {
            RDFEngine engine = new RDFEngine();
            return engine.ProcessText(rdfText);
        }

        public static CalaisModel ReadStream(Stream rdfstream)
        {
            RDFEngine engine = new RDFEngine();
            return engine.ProcessStream(rdfstream);
        }


        /// <summary>
        /// The string is handed on unchanged as a location for the engine's RDF/XML reader.
        /// </summary>
        public static CalaisModel ReadFile(string url)
        {
            RDFEngine engine = new RDFEngine();
            return engine.ProcessFile(url);
        }
    }
}
