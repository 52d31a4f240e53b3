using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info
{
    public abstract class InfoGetter : IComparable<InfoGetter>
    {
        public abstract void run(ResultsGroup rk);

        private static ManagementClass mc = new ManagementClass();

        public string Name
        {
            get
            {
                return Inflections.toHuman(Inflections.fromCamelCase(this.GetType().Name.Replace("Ig", string.Empty)));
            }
        }

        public int CompareTo(InfoGetter comp)
        {
            return String.Compare(this.GetType().Name, comp.GetType().Name);
        }

        protected static string cleanIsoDate(string orig)
        {
            string output = string.Empty;
            
            //year
            output += orig.Substring(0, 4) + "-";

            //month
            output += orig.Substring(4, 2) + "-";

            //day
            output += orig.Substring(6, 2);

            return output;
        }

    }
}
