/*
 * Parses RDF/XML with SemWeb into an in-memory triple store, then builds the model in two passes
 * over that store. The first pass makes one object per subject of an rdf:type triple. The second
 * pass walks every other triple and attaches its value to the subject's object as a reference, an
 * external URI or a literal. The passes must run in that order, because the second looks up
 * objects the first created. Each public entry point logs and throws ArgumentException on null or
 * blank input.
 */
using com.tr.tms.abstractionLayer;
using log4net;
using log4net.Config;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SemWeb;

namespace com.tr.tms.abstractionLayer.engine
{
    public class RDFEngine : Engine
    {
        /// <summary>
        /// The standard RDF type predicate. Triples with it define the objects; all other
        /// predicates become fields.
        /// </summary>
        public const string TYPE = "http://www.w3.org/1999/02/22-rdf-syntax-ns#type";

        public RDFEngine()
        {
            // Loads log4net settings from the application configuration file, on every
            // construction.
            XmlConfigurator.Configure();
        }

        private void CreateTheClasses(MemoryStore store, Dictionary<string, CalaisObject> classesMap)
        {
            MemoryStore typedStore = new MemoryStore();

            // A filter with only Predicates set copies every rdf:type triple, whatever its subject
            // and object, into typedStore.
            store.Select(new SelectFilter { Predicates = new Entity[] { TYPE } }, typedStore);
           
            foreach (Statement typedStatement in typedStore)
            {
                try
                {
                    string objectId = typedStatement.Subject.Uri;
                    string type = typedStatement.Object.Uri;
                    CalaisObject calaisObject = new CalaisObject(objectId, type);
                    // A subject with a second rdf:type triple makes Add throw. The catch logs it,
                    // so the first type read wins and later types are dropped.
                    classesMap.Add(objectId, calaisObject);
                }
                catch (Exception ex)
                {
                    log.Info("The class doesn't exist,subject:" + typedStatement.Subject.Uri, ex);
                }
            }
        }

        private void AddDataToClasses(MemoryStore store, Dictionary<string, CalaisObject> classesMap)
        {
            foreach (Statement statement in store)
            {
                try
                {
                    // Type triples were already consumed by CreateTheClasses, so they are not
                    // stored as fields.
                    if (statement.Predicate.Uri != TYPE)
                    {
                        string uri = statement.Subject.Uri;
                        CalaisObject calaisObject;
                        // Triples whose subject has no rdf:type are logged and skipped, so untyped
                        // subjects never appear in the model.
                        if (!classesMap.TryGetValue(uri, out calaisObject))
                        {
                            log.Warn("The class doesn't exist,subject:" + statement.Subject.Uri);
                            continue;
                        }
                        string fieldName = statement.Predicate.Uri;
                        Resource o = statement.Object;
                        if (o is Entity) 
                        {
                            CalaisObject refOBJ;
                            // A URI that names another typed subject becomes a two-way link: a
                            // reference on this object and a back-reference on the target. Any
                            // other URI is kept as an external string.
                            if (classesMap.TryGetValue(o.Uri, out refOBJ)) //CalaisObject
                            {
                                calaisObject.AddReference(fieldName, refOBJ);
                                refOBJ.AddBackReference(fieldName,calaisObject);
                            }
                            else                                           //External URIs
                            {
                                calaisObject.AddExternalURI(fieldName, o.Uri);
                            }
                        }
                        else if (o is Literal) //Literals
                        {
                            calaisObject.AddLiteral(fieldName, ((Literal)o).Value);
                        }
                        else
                        {
                            // Resources that are neither Entity nor Literal are stored as literals
                            // using their ToString text.
                            calaisObject.AddLiteral(fieldName, o.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one triple is logged at Info level and the loop moves on to the
                    // next triple.
                    log.Info(ex.Message, ex);
                }
            }
        }

        private CalaisModel CreateCalaisModel(Dictionary<string, CalaisObject> classesMap)
        {
            CalaisModel result = new CalaisModel();
            // Objects are added in the map's enumeration order, which fixes the order of each type
            // list in the model.
            foreach (CalaisObject calaisObject in classesMap.Values)
            {
                result.AddCalaisObject(calaisObject);
            }
            return result;
        }

        public CalaisModel ProcessText(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                log.Error("failed to create model calais due to the string is empty");
                throw new ArgumentException("failed to create model calais due to the string is empty");
            }

            MemoryStore tripleModel = createMemoryStore(data,false);

            return Process(tripleModel);
        }

        public CalaisModel ProcessStream(Stream stream)
        {
            if (stream == null)
            {
                log.Error("failed to create model calais due to the stream is empty");
                throw new ArgumentException("failed to create model calais due to the stream is empty");
            }

            MemoryStore tripleModel = createMemoryStore(stream);
            return Process(tripleModel);
        }

        public CalaisModel ProcessFile(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                log.Error("failed to create model calais due to the string is empty");
                throw new ArgumentException("failed to create model calais due to the string is empty");
            }

            MemoryStore tripleModel = createMemoryStore(url,true);

            return Process(tripleModel);
        }
        /// <summary>
        /// When isUrl is true, the string is passed to RdfXmlReader as a location to read.
        /// Otherwise it is treated as the RDF/XML document itself.
        /// </summary>
        protected MemoryStore createMemoryStore(string data,bool isUrl)
        {
            MemoryStore tripleModel = new MemoryStore();
            RdfXmlReader rdfxmlr;
            if (isUrl)
            {
                rdfxmlr = new RdfXmlReader(data);
            }
            else
            {
                // The text is encoded as UTF-8 so the reader can consume it as a byte stream.
                byte[] byteArray = Encoding.UTF8.GetBytes(data);
                MemoryStream stream = new MemoryStream(byteArray);

                rdfxmlr = new RdfXmlReader(stream);
            }
            // Import reads every statement from the reader into the store before any model
            // building begins.
            tripleModel.Import(rdfxmlr);
            return tripleModel;
        }

        protected MemoryStore createMemoryStore(Stream stream)
        {
            MemoryStore tripleModel = new MemoryStore();
            RdfXmlReader rdfxmlr = new RdfXmlReader(stream);
            tripleModel.Import(rdfxmlr);

            return tripleModel;
        }

        private CalaisModel Process(MemoryStore memoryStore)
        {
            Dictionary<string, CalaisObject> classesMap = new Dictionary<string, CalaisObject>();
            // Both passes share classesMap. AddDataToClasses depends on the objects that
            // CreateTheClasses put there.
            CreateTheClasses(memoryStore, classesMap);
            AddDataToClasses(memoryStore, classesMap);
            return CreateCalaisModel(classesMap);
        }
        /// <summary>
        /// One logger, shared by all engine instances and subclasses.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(RDFEngine));
    }
}
