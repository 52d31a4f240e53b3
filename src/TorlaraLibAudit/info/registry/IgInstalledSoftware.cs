using Microsoft.Win32;
using torlara.libAudit.output;

namespace torlara.libAudit.info.registry
{
    public class IgInstalledSoftware : IgRegistry
    {
        private const string uninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public override void run(ResultsGroup root)
        {
            ResultsGroup group = root.getOrAddResultsGroup("software").getOrAddResultsGroup("installedSoftware");

            using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(uninstallPath))
            {
                if (uninstall == null)
                {
                    Logger.warn("Cannot open HKEY_LOCAL_MACHINE\\" + uninstallPath);
                    return;
                }

                foreach (string subKeyName in uninstall.GetSubKeyNames())
                {
                    using (RegistryKey program = uninstall.OpenSubKey(subKeyName))
                    {
                        string name = program.GetValue("DisplayName") as string;
                        if (string.IsNullOrEmpty(name))
                        {
                            continue; //updates and components without a name are not listed by Windows either
                        }

                        string installDate = program.GetValue("InstallDate") as string;
                        group.addResultRow("program")
                            .addField("name", name)
                            .addField("version", program.GetValue("DisplayVersion") as string)
                            .addField("publisher", program.GetValue("Publisher") as string)
                            .addField("installDate", string.IsNullOrEmpty(installDate) ? AbstractResult.ATTR_DEFAULT_NULL : cleanIsoDate(installDate));
                    }
                }
            }
        }
    }
}
