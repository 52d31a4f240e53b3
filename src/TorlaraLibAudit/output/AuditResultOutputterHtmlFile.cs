using System;
using System.IO;
using System.Linq;
using System.Xml;
using torlara.libAudit.Properties;

namespace torlara.libAudit.output
{
    public class AuditResultOutputterHtmlFile : AuditResultOutputter
    {
        private readonly XmlDocument xmld = new XmlDocument();

        public override string getFilter()
        {
            return "HTML|*.html";
        }

        public override string getName()
        {
            return "HtmlResultOutputter";
        }

        public override void save()
        {
            var fs = File.Open(this.filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            fs.SetLength(0);

            if (!fs.CanWrite)
            {
                throw new Exception("Cannot write to file.");
            }

            this.xmld.Save(fs);
            fs.Close();
        }

        public override void setMainGroup(ResultsGroup resultsRoot)
        {
            XmlElement title = this.xmld.CreateElement("title");
            title.InnerText = "Windows Build Audit - " + Util.getHostname();

            XmlElement head = this.xmld.CreateElement("head");
            head.AppendChild(title);
            head.AppendChild(this.getHtmlCss());

            XmlElement html = this.xmld.CreateElement("html");
            this.xmld.AppendChild(html);

            html.AppendChild(head);

            XmlElement body = this.getHtmlBody();
            html.AppendChild(body);

            body.AppendChild(this.getHtmlGroup(resultsRoot));
        }

        private XmlElement getHtmlCss()
        {
            var style = this.xmld.CreateElement("style");
            style.SetAttribute("type", "text/css");

            style.InnerText = Resources.OutputterHtmlStylesheet;

            return style;
        }

        private XmlElement addNewElement(XmlElement addTo, string title)
        {
            XmlElement newEl = this.xmld.CreateElement(title);
            addTo.AppendChild(newEl);
            return newEl;
        }

        private XmlElement getHtmlGroup(ResultsGroup rg)
        {
            XmlElement div = this.xmld.CreateElement("div");
            div.SetAttribute("class", rg.name);

            XmlElement header = this.addNewElement(div, "h2");
            header.InnerText = "Group: " + rg.getAttribute("nameHuman");

            var results = rg.getChildren<ResultRow>();
            results.Sort();

            var groups = rg.getChildren<ResultsGroup>();
            if (results.Count == 0 && groups.Count == 0)
            {
                var p = this.addNewElement(div, "p");
                p.InnerText = "This group is empty.";
            }
            else
            {
                div.AppendChild(this.getHtmlForResultsRows(results));
                foreach (var group in groups)
                {
                    div.AppendChild(this.getHtmlGroup(group));
                }
            }

            return div;
        }

        private XmlElement getHtmlForResultsRows(System.Collections.Generic.List<ResultRow> resultsList)
        {
            if (resultsList.Count == 0)
            {
                return this.xmld.CreateElement("p");
            }

            XmlElement table = this.xmld.CreateElement("table");

            XmlElement head = this.addNewElement(table, "thead");

            XmlElement headRow = this.addNewElement(head, "tr");

            //create header row
            var firstResultRow = resultsList[0];

            XmlElement body = this.addNewElement(table, "tbody");

            foreach (var item in firstResultRow.getChildren<ResultRowField>())
            {
                var td = this.addNewElement(headRow, "th");
                td.InnerText = item.getAttribute("nameHuman");
            }

            foreach (var result in resultsList)
            {
                body.AppendChild(this.getHtmlForResultRow(result));
            }

            return table;
        }

        private XmlNode getHtmlForResultRow(ResultRow result)
        {
            XmlElement row = this.xmld.CreateElement("tr");

            foreach (var field in result.getChildren<ResultRowField>())
            {
                var td = this.addNewElement(row, "td");
                td.InnerText = field.getAttribute("value");
            }

            return row;
        }

        private XmlElement getHtmlBody()
        {
            XmlElement div = this.xmld.CreateElement("body");

            div.AppendChild(this.getHtmlBodyHeader());

            return div;
        }

        private XmlElement getHtmlBodyHeader()
        {
            XmlElement div = this.xmld.CreateElement("div");

            var header = this.addNewElement(div, "h1");
            header.InnerText = "Windows Build Audit - " + Util.getHostname();

            string message = string.Empty;
            message += "Generated: " + DateTime.Now.ToString();

            message += ". TorlaraLibAudit version: " + this.GetType().Assembly.GetName().Version;
            message += ". Runner: " + System.Reflection.Assembly.GetEntryAssembly().GetName().Name + " version: " + System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

            var p = this.addNewElement(div, "p");
            p.InnerText = message;

            return div;
        }

        private System.Linq.IOrderedEnumerable<System.Collections.Generic.KeyValuePair<string, string>> filterAttributes(System.Collections.Generic.SortedDictionary<string, string> attributes)
        {
            string[] baddies = new string[] { "type", "nameSystem" };

            return attributes
                .Where(attribute => !baddies.Contains(attribute.Key))
                .OrderBy(attribute => attribute.Key)
            ;
        }
    }
}
