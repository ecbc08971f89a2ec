/*
 * A node of the parsed graph: an id and a type, plus multi-valued maps keyed by field name. These
 * hold literal values, external URIs, references to other nodes, and back-references from the
 * nodes pointing here. Each Add method creates a field's list on first use and then appends, so
 * duplicates are kept in arrival order. The collection properties hand out the live dictionaries,
 * not copies.
 */
using System.Collections.Generic;
using System.Text;

namespace com.tr.tms.abstractionLayer
{
    public class CalaisObject
    {
        private string objectId;
        private string type;

        /// <summary>
        /// Field name to every literal value seen for that field, in insertion order.
        /// </summary>
        private Dictionary<string, List<string>> literals = new Dictionary<string, List<string>>();

        private Dictionary<string, List<string>> externalURIs = new Dictionary<string, List<string>>();

        /*
         * key: the fieldName of the reference
        */
        private Dictionary<string, List<CalaisObject>> references = new Dictionary<string, List<CalaisObject>>();
        /// <summary>
        /// Field name, then the referring object's Type, then the referring objects. If object A of
        /// type T has field f pointing to B, then B.backReferences[f][T] contains A.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<CalaisObject>>> backReferences = new Dictionary<string, Dictionary<string, List<CalaisObject>>>();

        public CalaisObject(string objectId, string type)
        {
            this.objectId = objectId;
            this.type = type;
        }

        /// <summary>
        /// Prints only the id, as "objectId: &lt;id&gt; ". Type and field values are left out.
        /// </summary>
        override
        public string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}: {1} ", "objectId", ObjectId);

            return sb.ToString();
        }

        public string ObjectId
        {
            get { return objectId; }
            set { objectId = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        public Dictionary<string, List<string>> Literals
        {
            get { return literals; }
        }

        public void AddLiteral(string fieldName, string value)
        {
            List<string> literalValues;
            // ContainsKey plus the indexer has the same effect as the TryGetValue pattern in the
            // other Add methods.
            if (literals.ContainsKey(fieldName))
            {
                literalValues = literals[fieldName];
            }
            else
            {
                literalValues = new List<string>();
                literals.Add(fieldName, literalValues);
            }
            literalValues.Add(value);
        }

        public Dictionary<string, List<string>> ExternalURIs
        {
            get { return externalURIs; }
        }

        public void AddExternalURI(string fieldName, string value)
        {
            List<string> externalValues;
            if (!externalURIs.TryGetValue(fieldName, out externalValues))
            {
                externalValues = new List<string>();
                externalURIs.Add(fieldName, externalValues);
            }
            externalValues.Add(value);
        }

        public Dictionary<string, List<CalaisObject>> References
        {
            get { return references; }
        }

        public void AddReference(string fieldName, CalaisObject value)
        {
            List<CalaisObject> refs;
            if (!references.TryGetValue(fieldName, out refs))
            {
                refs = new List<CalaisObject>();
                references.Add(fieldName, refs);
            }
            refs.Add(value);
        }

        public Dictionary<string, Dictionary<string, List<CalaisObject>>> BackReferences
        {
            get { return backReferences; }
        }

        /**
         * calaisObject: the object pointting to this object
        */
        public void AddBackReference(string fieldName, CalaisObject calaisObject)
        {
            // Back-references are bucketed by the referrer's type as it is at call time. Changing
            // Type afterwards does not move an existing entry.
            string type = calaisObject.Type;
            Dictionary<string, List<CalaisObject>> refs;
            if (!backReferences.TryGetValue(fieldName, out refs))
            {
                refs = new Dictionary<string, List<CalaisObject>>();
                backReferences.Add(fieldName, refs);
            }

            List<CalaisObject> calaisObjects;
            if (!refs.TryGetValue(type, out calaisObjects))
            {
                calaisObjects = new List<CalaisObject>();
                refs.Add(type, calaisObjects);
            }
            calaisObjects.Add(calaisObject);
        }

        /// <summary>
        /// Returns null when no object refers here through that field, not an empty dictionary.
        /// </summary>
        public Dictionary<string, List<CalaisObject>> GetBackReferencesByFieldName(string fieldName)
        {
            Dictionary<string, List<CalaisObject>> result;
            backReferences.TryGetValue(fieldName, out result);
            return result;
        }
    }
}
