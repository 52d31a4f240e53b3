using System.Collections.Generic;
using System.Linq;

namespace torlara.libAudit.output
{
    public abstract class AbstractResult
    {
        public const string ATTR_DEFAULT_NULL = "Unknown";

        private readonly SortedDictionary<string, string> attributes = new SortedDictionary<string, string>();
        protected readonly List<AbstractResult> children = new List<AbstractResult>();

        protected AbstractResult(string type, string nameSystem)
        {
            Inflections.RequireCamelCase(nameSystem);

            this.attributes["type"] = type;
            this.attributes["nameSystem"] = nameSystem;
            this.attributes["nameHuman"] = Inflections.toHuman(Inflections.fromCamelCase(nameSystem));
        }

        public string getAttribute(string name)
        {
            string value;
            return this.attributes.TryGetValue(name, out value) ? value : ATTR_DEFAULT_NULL;
        }

        protected void setAttribute(string name, string value)
        {
            this.attributes[name] = value ?? ATTR_DEFAULT_NULL;
        }

        public SortedDictionary<string, string> getAttributes()
        {
            return this.attributes;
        }

        public List<T> getChildren<T>() where T : AbstractResult
        {
            return this.children.OfType<T>().ToList();
        }
    }
}
