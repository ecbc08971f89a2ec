/*
 * Contract for turning RDF input, given as text, a stream or a file location, into a model.
 */
using System.IO;

namespace com.tr.tms.abstractionLayer.engine
{
    internal interface Engine
    {
        CalaisModel ProcessText(string data);
        CalaisModel ProcessStream(Stream inputStream);
        CalaisModel ProcessFile(string url);
    }
}
