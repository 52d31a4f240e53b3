using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info.wmic
{
    public class IgLocalUserAccounts : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            ResultsGroup group = root.getOrAddResultsGroup("localUserAccounts");

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_UserAccount WHERE LocalAccount = TRUE").Get())
            {
                group.addResultRow("userAccount")
                    .addField("name", Convert.ToString(mo["Name"]))
                    .addField("fullName", Convert.ToString(mo["FullName"]))
                    .addField("disabled", Convert.ToString(mo["Disabled"]));
            }
        }
    }
}
