using System.IO;
using System.Text;

using torlara.libAudit.output;

namespace torlara.libAudit
{
    public class AuditResultOutputterText : AuditResultOutputter
    {
        private readonly TextWriter output;
        private StringBuilder buffer = new StringBuilder();

        public AuditResultOutputterText(TextWriter output)
        {
            this.output = output;
        }

        public override string getName()
        {
            return "Text Outputter";
        }

        public override void save()
        {
            output.WriteLine(buffer);
            output.Flush();
        }

        public override string getFilter()
        {
            return "Text files (*.txt)|*.txt";
        }

        public override void setMainGroup(ResultsGroup el)
        {
            writeResultsGroup(0, el);
        }

        private void writeResultsGroup(int indentionLevel, ResultsGroup group)
        {
            buffer.AppendLine("" + new string('-', indentionLevel) + " Group: " + group.getAttribute("nameHuman") + "");

            var rows = group.getChildren<ResultRow>();
            foreach (var row in rows)
            {
                writeResultsRow(indentionLevel, row);
                buffer.AppendLine();
            }

            var groups = group.getChildren<ResultsGroup>();
            foreach (var childGroup in groups)
            {
                writeResultsGroup((indentionLevel + 1), childGroup);
            }
        }

        private void writeResultsRow(int indentationLevel, ResultRow row)
        {
            string indentSpaces = new string(' ', (indentationLevel + 1));

            var fields = row.getChildren<ResultRowField>();
            foreach (var field in fields)
            {
                buffer.AppendLine(indentSpaces + "" + field.getAttribute("nameHuman") + ": " + field.getAttribute("value") + "");
            }
        }
    }
}
