using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info.wmic
{
    public class IgBios : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            ResultsGroup group = root.getOrAddResultsGroup("bios");

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_BIOS").Get())
            {
                group.addResultRow("bios")
                    .addField("manufacturer", Convert.ToString(mo["Manufacturer"]))
                    .addField("version", Convert.ToString(mo["SMBIOSBIOSVersion"]))
                    .addField("serialNumber", Convert.ToString(mo["SerialNumber"]))
                    .addField("releaseDate", cleanIsoDate(Convert.ToString(mo["ReleaseDate"])));
            }
        }
    }
}
