using System;
using Microsoft.Win32;
using torlara.libAudit;
using torlara.libAudit.info.registry;
using torlara.libAudit.output;
using Xunit;

namespace torlara.tests
{
    // the registry info getters against keys written into Mono's registry (HKEY_LOCAL_MACHINE is /etc/mono/registry/LocalMachine)
    public class RegistryInfoGetterTests
    {
        private const string keyDigits = "BCDFGHJKMPQRTVWXY2346789";

        // a DigitalProductId whose bytes 52 to 66 hold the key as a number in base 24, least significant byte first
        private static byte[] digitalProductId(string productKey)
        {
            byte[] id = new byte[164];
            foreach (char c in productKey.Replace("-", string.Empty))
            {
                int carry = keyDigits.IndexOf(c);
                for (int j = 52; j < 67; j++)
                {
                    carry += id[j] * 24;
                    id[j] = (byte)carry;
                    carry >>= 8;
                }
            }
            return id;
        }

        private static ResultsGroup run(string className)
        {
            AuditRunner runner = new AuditRunner();
            runner.addInfoGettersFromConfiguration(className);
            runner.run();
            return runner.getMainResultsGroup().getOrAddResultsGroup("software");
        }

        private static string[] values(ResultRow row)
        {
            return row.getChildren<ResultRowField>().ConvertAll(f => f.getAttribute("value")).ToArray();
        }

        [Fact]
        public void microsoftLicensesDecodesTheWindowsProductKey()
        {
            const string path = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                key.SetValue("DigitalProductId", digitalProductId("FJGCP-4DFJD-GJY49-VJBQ7-HYRR2"), RegistryValueKind.Binary);
            }
            try
            {
                ResultRow row = run("IgMicrosoftLicenses").getOrAddResultsGroup("licenses").getChildren<ResultRow>()[0];
                Assert.Equal(new[] { "FJGCP-4DFJD-GJY49-VJBQ7-HYRR2", "Microsoft Windows" }, values(row));

                // Windows 8 on: bit 3 of byte 66 set, and the first digit (H, 5) places an N in the rest
                byte[] newEncoding = digitalProductId("HVK7J-GPHTM-C97JM-9MPGT-3V66T");
                newEncoding[66] |= 0x08;
                Assert.Equal("VK7JG-NPHTM-C97JM-9MPGT-3V66T", IgMicrosoftLicenses.decodeProductKey(newEncoding));
            }
            finally
            {
                Registry.LocalMachine.OpenSubKey(path, true).DeleteValue("DigitalProductId");
            }
        }

        [Fact]
        public void installedSoftwareListsTheNamedUninstallEntries()
        {
            const string path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey uninstall = Registry.LocalMachine.CreateSubKey(path))
            {
                using (RegistryKey program = uninstall.CreateSubKey("7-Zip"))
                {
                    program.SetValue("DisplayName", "7-Zip 9.20");
                    program.SetValue("DisplayVersion", "9.20.00.0");
                    program.SetValue("Publisher", "Igor Pavlov");
                    program.SetValue("InstallDate", "20110506");
                }
                using (RegistryKey program = uninstall.CreateSubKey("{90120000-0030-0000-0000-0000000FF1CE}"))
                {
                    program.SetValue("DisplayName", "Microsoft Office Enterprise 2007");
                    program.SetValue("DisplayVersion", "12.0.6425.1000");
                }
                uninstall.CreateSubKey("KB958488").SetValue("ParentKeyName", "OPERATING_SYSTEMS");
            }
            try
            {
                var rows = run("IgInstalledSoftware").getOrAddResultsGroup("installedSoftware").getChildren<ResultRow>();
                rows.Sort();
                Assert.Equal(2, rows.Count);
                Assert.Equal(new[] { "7-Zip 9.20", "9.20.00.0", "Igor Pavlov", "2011-05-06" }, values(rows[0]));
                Assert.Equal(new[] { "Microsoft Office Enterprise 2007", "12.0.6425.1000", AbstractResult.ATTR_DEFAULT_NULL, AbstractResult.ATTR_DEFAULT_NULL }, values(rows[1]));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(path);
            }
        }
    }
}
