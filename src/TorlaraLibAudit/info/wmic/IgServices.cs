using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info.wmic
{
    public class IgServices : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            ResultsGroup group = root.getOrAddResultsGroup("services");

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_Service").Get())
            {
                group.addResultRow("service")
                    .addField("name", Convert.ToString(mo["Name"]))
                    .addField("displayName", Convert.ToString(mo["DisplayName"]))
                    .addField("state", Convert.ToString(mo["State"]))
                    .addField("startMode", Convert.ToString(mo["StartMode"]));
            }
        }
    }
}
