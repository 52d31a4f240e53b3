using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info.wmic
{
    public class IgPnpDevices : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            ResultsGroup group = root.getOrAddResultsGroup("pnpDevices");

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity").Get())
            {
                group.addResultRow("device")
                    .addField("name", Convert.ToString(mo["Name"]))
                    .addField("manufacturer", Convert.ToString(mo["Manufacturer"]))
                    .addField("deviceId", Convert.ToString(mo["PNPDeviceID"]));
            }
        }
    }
}
