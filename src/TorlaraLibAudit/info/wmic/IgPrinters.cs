using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info.wmic
{
    public class IgPrinters : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            ResultsGroup group = root.getOrAddResultsGroup("printers");

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_Printer").Get())
            {
                group.addResultRow("printer")
                    .addField("name", Convert.ToString(mo["Name"]))
                    .addField("driverName", Convert.ToString(mo["DriverName"]))
                    .addField("portName", Convert.ToString(mo["PortName"]));
            }
        }
    }
}
