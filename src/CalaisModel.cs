/*
 * Indexes parsed objects two ways: uniquely by id and grouped by type. AddCalaisObject is the only
 * writer and fills both maps. The lookups return null for a blank key or an unknown key. The two
 * "all" methods return new lists copied from the maps, so changing those lists leaves the model
 * untouched.
 */
using System.Collections.Generic;

namespace com.tr.tms.abstractionLayer
{
    public class CalaisModel
    {
        private Dictionary<string, CalaisObject> classesById = new Dictionary<string, CalaisObject>();
        private Dictionary<string, List<CalaisObject>> classesByType = new Dictionary<string, List<CalaisObject>>();

        public void AddCalaisObject(CalaisObject calaisObject)
        {
            // Dictionary.Add throws on a duplicate id before the type index is touched, so a
            // rejected object appears in neither map.
            classesById.Add(calaisObject.ObjectId, calaisObject);

            string type = calaisObject.Type;

            List<CalaisObject> calaisObjects;
            // The list for a type is created when the first object of that type arrives. Later
            // objects are appended in insertion order.
            if (!classesByType.TryGetValue(type, out calaisObjects))
            {
                calaisObjects = new List<CalaisObject>();
                classesByType.Add(type, calaisObjects);
            }
            calaisObjects.Add(calaisObject);
        }

        public CalaisObject GetCalaisObjectById(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }
            CalaisObject result;
            classesById.TryGetValue(id, out result);
            return result;
        }

        public List<CalaisObject> GetCalaisObjectByType(string type)
        {
            if (string.IsNullOrWhiteSpace(type))
            {
                return null;
            }
            List<CalaisObject> result;
            classesByType.TryGetValue(type, out result);
            // The list returned is the one stored in the index, not a copy. Adding to it changes
            // what later lookups for that type return.
            return result;
        }

        public List<string> GetAllTypes()
        {
            return new List<string>(classesByType.Keys);
        }

        public List<CalaisObject> GetAllCalaisObjects()
        {
            return new List<CalaisObject>(classesById.Values);
        }
    }
}
