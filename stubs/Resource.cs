// Stand-in for the SemWeb RDF library, which no registry serves: the node and statement classes
// that the engine reads.
namespace SemWeb
{
    public class Resource
    {
        private string uri;

        public Resource(string uri)
        {
            this.uri = uri;
        }

        /// <summary>
        /// Null for a literal or a blank node.
        /// </summary>
        public string Uri
        {
            get { return uri; }
        }
    }

    public class Entity : Resource
    {
        public Entity(string uri) : base(uri)
        {
        }

        public static implicit operator Entity(string uri)
        {
            return new Entity(uri);
        }
    }

    public class Literal : Resource
    {
        private string value;

        public Literal(string value) : base(null)
        {
            this.value = value;
        }

        public string Value
        {
            get { return value; }
        }
    }

    public class Statement
    {
        private Entity subject;
        private Entity predicate;
        private Resource obj;

        public Statement(Entity subject, Entity predicate, Resource obj)
        {
            this.subject = subject;
            this.predicate = predicate;
            this.obj = obj;
        }

        public Entity Subject
        {
            get { return subject; }
        }
        public Entity Predicate
        {
            get { return predicate; }
        }
        public Resource Object
        {
            get { return obj; }
        }
    }
}
