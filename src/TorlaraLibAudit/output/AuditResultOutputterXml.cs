using System;
using System.Xml;
using System.Reflection;

namespace torlara.libAudit.output
{
    public abstract class AuditResultOutputterXml: AuditResultOutputter
    {
        protected XmlDocument xmld;

        public AuditResultOutputterXml()
        {
            this.xmld = this.getNewDoc();
        }

		public override string getFilter()
		{
            return "XML|*.xml";
		}

        public override void setMainGroup(ResultsGroup el)
        {
            foreach(ResultsGroup group in el.getChildren<ResultsGroup>()) {
                this.xmld.DocumentElement.AppendChild(this.getXmlForResultGroup(group));
            }
        }

        private XmlElement getXmlForResultGroup(ResultsGroup grp)
        {
            XmlElement addTo = this.xmld.CreateElement("group");
            foreach (var attrib in grp.getAttributes())
            {
                addTo.SetAttribute(attrib.Key, attrib.Value);
            }

            foreach(ResultRow row in grp.getChildren<ResultRow>()) {
                addTo.AppendChild(this.getXmlForResultRow(row));
            }
            foreach (var childGroup in grp.getChildren<ResultsGroup>())
            {
                addTo.AppendChild(this.getXmlForResultGroup(childGroup));
            }

            return addTo;
        }
        private XmlElement getXmlForResultRow(ResultRow row)
        {
            XmlElement addTo = this.xmld.CreateElement("row");
            foreach (var attrib in row.getAttributes())
            {
                addTo.SetAttribute(attrib.Key, attrib.Value);
            }

            foreach(var field in row.getChildren<ResultRowField>()) {
                addTo.AppendChild(this.getXmlForResultField(field));
            }

            return addTo;
        }
        private XmlElement getXmlForResultField(ResultRowField field)
        {
            XmlElement addTo = this.xmld.CreateElement("field");
            foreach (var attrib in field.getAttributes())
            {
                addTo.SetAttribute(attrib.Key, attrib.Value);
            }

            return addTo;
        }

        protected void reloadDocument()
        {
            this.xmld = this.getNewDoc();
        }

        private XmlDocument getNewDoc()
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.AppendChild(xmlDoc.CreateProcessingInstruction("xml", "version = '1.0' "));
            xmlDoc.AppendChild(xmlDoc.CreateProcessingInstruction("xml-stylesheet", "type = 'text/xsl' href = 'WindowsBuildAudit.xsl' "));

            XmlElement elRoot = xmlDoc.CreateElement("buildAudit");
            var version = this.GetType().Assembly.GetName().Version;
            elRoot.SetAttribute("version", version.Major + "." + version.Minor + "");
            elRoot.SetAttribute("generated", Util.getDate());
            elRoot.SetAttribute("hostname", Util.getHostname());

            elRoot.SetAttribute("exceptionsWhileRunning", Logger.exceptionsHaveOcoured.ToString());

            xmlDoc.AppendChild(elRoot);

            return xmlDoc;
        }

        public void setStylesheet(string p)
        {
        }
    }
}
