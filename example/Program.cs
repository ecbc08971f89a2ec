/*
 * Loads one RDF/XML file through CalaisModelCreator and walks the model in nested loops: types,
 * then each type's objects, then four kinds of per-field collections, writing one console line per
 * value, indented to show its depth. Bad usage returns 1, and a full dump returns 0.
 */
using com.tr.tms.abstractionLayer;
using System;
using System.Collections.Generic;

namespace com.tr.tms.abstractionLayer.example
{
    /// <summary>
    /// Reads the RDF/XML file named by the one argument and prints every object of the model, one
    /// line for each of its literals, external links, references and back-references.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is accepted. With none or several, it prints the usage line to
            // standard error and returns 1 before any file is touched.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: example FILE.rdf");
                return 1;
            }
            // Nothing catches a failure from ReadFile, such as the ArgumentException the tests
            // expect for an empty path, so it ends the program unhandled rather than with exit
            // code 1.
            CalaisModel model = CalaisModelCreator.ReadFile(args[0]);
            foreach (string type in model.GetAllTypes())
            {
                Console.WriteLine("type " + type);
                foreach (CalaisObject calaisObject in model.GetCalaisObjectByType(type))
                {
                    Console.WriteLine("  " + calaisObject);
                    foreach (KeyValuePair<string, List<string>> field in calaisObject.Literals)
                    {
                        foreach (string value in field.Value)
                        {
                            Console.WriteLine("    literal " + field.Key + " = " + value);
                        }
                    }
                    foreach (KeyValuePair<string, List<string>> field in calaisObject.ExternalURIs)
                    {
                        foreach (string uri in field.Value)
                        {
                            Console.WriteLine("    link " + field.Key + " = " + uri);
                        }
                    }
                    foreach (KeyValuePair<string, List<CalaisObject>> field in calaisObject.References)
                    {
                        foreach (CalaisObject reference in field.Value)
                        {
                            Console.WriteLine("    reference " + field.Key + " -> " + reference.ObjectId);
                        }
                    }
                    // The inner key is the pointing object's type, as the tests show; it is not
                    // printed, so pointers of different types under one field appear as lines with
                    // the same field name.
                    foreach (KeyValuePair<string, Dictionary<string, List<CalaisObject>>> field in calaisObject.BackReferences)
                    {
                        foreach (List<CalaisObject> pointing in field.Value.Values)
                        {
                            foreach (CalaisObject backReference in pointing)
                            {
                                Console.WriteLine("    back-reference " + field.Key + " <- " + backReference.ObjectId);
                            }
                        }
                    }
                }
            }
            return 0;
        }
    }
}
