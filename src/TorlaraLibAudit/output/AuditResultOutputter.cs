using System.IO;

namespace torlara.libAudit.output
{
    public abstract class AuditResultOutputter
    {
        protected string filepath;

        public abstract string getName();

        public void setFilter()
        {
        }

        public abstract void setMainGroup(ResultsGroup el);

        public abstract string getFilter();

        public static AuditResultOutputter factory(string name)
        {
            switch (name)
            {
                case "XML":
                    return new AuditResultOutputterXmlFile();

                case "HTML":
                    return new AuditResultOutputterHtmlFile();

                default:
                    return new AuditResultOutputterXmlFile();
            }
        }

        public static string resolveVariablesInPath(string filepath)
        {
            filepath = filepath.Replace("$year", "" + System.DateTime.Now.Year + "");
            filepath = filepath.Replace("$month", "" + System.DateTime.Now.Month + "");
            filepath = filepath.Replace("$day", "" + System.DateTime.Now.Day + "");
            filepath = filepath.Replace("$hour", "" + System.DateTime.Now.Hour + "");
            filepath = filepath.Replace("$minute", "" + System.DateTime.Now.Minute + "");
            filepath = filepath.Replace("$hostname", Util.getHostname());
            return filepath;
        }

        public virtual void setFilename(string filepath)
        {
            filepath = resolveVariablesInPath(filepath);

            var fi = new FileInfo(filepath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
                fi.Refresh();

                if (!fi.Directory.Exists)
                {
                    throw new FileNotFoundException("Failed to create directory for results file: " + fi.Directory);
                }
            }
            if (!fi.Exists)
            {
                fi.Create().Close();
                fi.Refresh();

                if (!fi.Exists)
                {
                    throw new FileNotFoundException("Failed to create results file, it's parent directory should exist though: " + fi);
                }
            }

            if (!fi.Exists)
            {
                throw new FileNotFoundException("Results file does not exist: " + filepath);
            }

            this.filepath = filepath;
        }

        public string getFilename()
        {
            return filepath;
        }

        public abstract void save();
    }
}
