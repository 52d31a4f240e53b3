using System.IO;
using System.Xml;
using torlara.libAudit.output;

namespace torlara.libAudit.output
{
    public class AuditResultOutputterXmlWriter : AuditResultOutputterXml
    {
        private XmlTextWriter outputWriter;

        public AuditResultOutputterXmlWriter(TextWriter outputWriter): base()
        {
            this.outputWriter = new XmlTextWriter(outputWriter);
        }

        public override string getName()
        {
            return "Xml Writer";
        }

        public override void save()
        {
            this.outputWriter.Flush();

            this.xmld.WriteTo(this.outputWriter);

            this.outputWriter.Flush();
        }
    }
}
