using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info.wmic
{
    public class IgNetwork : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            ResultsGroup group = root.getOrAddResultsGroup("network");

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = TRUE").Get())
            {
                group.addResultRow("networkAdapter")
                    .addField("description", Convert.ToString(mo["Description"]))
                    .addField("ipAddress", join(mo["IPAddress"]))
                    .addField("defaultGateway", join(mo["DefaultIPGateway"]))
                    .addField("macAddress", Convert.ToString(mo["MACAddress"]))
                    .addField("dhcpEnabled", Convert.ToString(Convert.ToBoolean(mo["DHCPEnabled"])));
            }
        }

        // WMI gives the addresses as an array
        private static string join(object value)
        {
            string[] values = value as string[];
            return values == null ? Convert.ToString(value) : string.Join(", ", values);
        }
    }
}
