// Stand-in for System.Management (WMI), which Mono does not implement: it answers
// "SELECT * FROM <class>" and "SELECT * FROM <class> WHERE <property> = <value>"
// from the instances in the XML file named by the environment variable WBA_WMI_DATA
// (<wmi><Win32_BIOS Manufacturer="..." /></wmi>: one element per instance, one attribute per property).
// With no file there are no instances; values are served as strings.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementClass
    {
    }

    public class PropertyData
    {
        public object Value { get; private set; }

        internal PropertyData(object value)
        {
            this.Value = value;
        }
    }

    public class PropertyDataCollection
    {
        private readonly XmlElement instance;

        internal PropertyDataCollection(XmlElement instance)
        {
            this.instance = instance;
        }

        public PropertyData this[string propertyName]
        {
            get
            {
                XmlAttribute attribute = this.instance.Attributes[propertyName];
                if (attribute == null)
                {
                    throw new ManagementException("Not found: " + this.instance.Name + "." + propertyName);
                }
                return new PropertyData(attribute.Value);
            }
        }
    }

    public class ManagementBaseObject
    {
        public PropertyDataCollection Properties { get; private set; }

        internal ManagementBaseObject(XmlElement instance)
        {
            this.Properties = new PropertyDataCollection(instance);
        }

        public object this[string propertyName]
        {
            get { return this.Properties[propertyName].Value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(XmlElement instance) : base(instance)
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return this.objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        private static readonly Regex wql = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*(.+?))?\s*$", RegexOptions.IgnoreCase);

        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            this.query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match match = wql.Match(this.query);
            if (!match.Success)
            {
                throw new ManagementException("Invalid query: " + this.query);
            }

            List<ManagementObject> found = new List<ManagementObject>();
            string dataPath = Environment.GetEnvironmentVariable("WBA_WMI_DATA");
            if (string.IsNullOrEmpty(dataPath) || !File.Exists(dataPath))
            {
                return new ManagementObjectCollection(found);
            }

            XmlDocument data = new XmlDocument();
            data.Load(dataPath);
            XmlNodeList instances = data.DocumentElement.GetElementsByTagName(match.Groups[1].Value);
            if (instances.Count == 0)
            {
                throw new ManagementException("Invalid class: " + match.Groups[1].Value);
            }

            foreach (XmlElement instance in instances)
            {
                if (match.Groups[2].Success)
                {
                    string wanted = match.Groups[3].Value.Trim('\'', '"');
                    XmlAttribute attribute = instance.Attributes[match.Groups[2].Value];
                    if (attribute == null)
                    {
                        throw new ManagementException("Invalid query: " + this.query);
                    }
                    if (!string.Equals(attribute.Value, wanted, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                }
                found.Add(new ManagementObject(instance));
            }
            return new ManagementObjectCollection(found);
        }
    }
}
