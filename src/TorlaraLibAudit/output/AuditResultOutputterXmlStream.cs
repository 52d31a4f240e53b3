using System.IO;
using System.Xml;
using torlara.libAudit.output;

namespace torlara.libAudit.output
{
    public class AuditResultOutputterXmlStream : AuditResultOutputterXml
    {
        private Stream outputStream;

        public AuditResultOutputterXmlStream(Stream outputStream): base()
        {
            this.outputStream = outputStream;
        }

        public override string getName()
        {
            return "Xml Stream";
        }

        public override void save()
        {
            this.xmld.Save(this.outputStream);
            this.outputStream.Flush();
        }
    }
}
