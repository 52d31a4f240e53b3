using System.IO;
using System.Xml;
using torlara.libAudit.output;

namespace torlara.libAudit.output
{
    public class AuditResultOutputterXmlFile : AuditResultOutputterXml
    {
        public AuditResultOutputterXmlFile() : base()
        {
        }

        public override void setFilename(string filepath)
        {
            base.setFilename(filepath);

            this.reloadDocument();
        }

        public override void save()
        {
            if (this.xmld == null)
            {
                return;
            }

            this.xmld.Save(this.filepath);
        }

        public override string getName()
        {
            return "Xml Stream";
        }
    }
}
