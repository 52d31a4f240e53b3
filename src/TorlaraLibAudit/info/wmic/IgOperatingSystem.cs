using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info.wmic
{
    public class IgOperatingSystem : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            ResultsGroup group = root.getOrAddResultsGroup("operatingSystem");

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get())
            {
                group.addResultRow("operatingSystem")
                    .addField("caption", Convert.ToString(mo["Caption"]))
                    .addField("version", Convert.ToString(mo["Version"]))
                    .addField("servicePack", Convert.ToString(mo["CSDVersion"]))
                    .addField("edition", lookups.Win32_OperatingSystem.edition(Convert.ToString(mo["OperatingSystemSKU"])))
                    .addField("installDate", cleanIsoDate(Convert.ToString(mo["InstallDate"])));
            }
        }
    }
}
