using System;
using System.IO;
using torlara.libAudit;
using torlara.libAudit.output;
using Xunit;

namespace torlara.tests
{
    public class AuditRunnerTests : IDisposable
    {
        public AuditRunnerTests()
        {
            Environment.SetEnvironmentVariable("WBA_WMI_DATA", Helpers.sampleData);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WBA_WMI_DATA", null);
        }

        private static ResultsGroup run(RecordingListener listener, params string[] classNames)
        {
            AuditRunner runner = new AuditRunner(listener);
            foreach (string className in classNames)
            {
                runner.addInfoGettersFromConfiguration(className);
            }
            runner.run();
            return runner.getMainResultsGroup();
        }

        private static string field(ResultsGroup group, int row, string nameSystem)
        {
            return group.getChildren<ResultRow>()[row].getChildren<ResultRowField>().Find(f => f.getAttribute("nameSystem") == nameSystem).getAttribute("value");
        }

        [Theory]
        [InlineData("IgBios", "bios", 1, "serialNumber", "7XK4M2J")]
        [InlineData("IgOperatingSystem", "operatingSystem", 1, "installDate", "2010-03-02")]
        [InlineData("torlara.libAudit.info.wmic.IgStaticHardware", "hardware/processors", 2, "upgradeMethod", "ZIF Socket")]
        [InlineData("IgStaticHardware", "hardware/memory", 2, "memoryType", "DDR-2")]
        [InlineData("IgNetwork", "network", 1, "macAddress", "00:1E:4F:9A:23:11")]
        [InlineData("IgServices", "services", 2, "state", "Running")]
        [InlineData("IgPnpDevices", "pnpDevices", 2, "manufacturer", "(Standard keyboards)")]
        [InlineData("IgPrinters", "printers", 2, "portName", "IP_192.168.1.50")]
        [InlineData("IgLocalUserAccounts", "localUserAccounts", 2, "disabled", "True")]
        public void eachWmiInfoGetterReportsTheDataItWasGiven(string className, string groupPath, int rows, string fieldName, string expected)
        {
            RecordingListener listener = new RecordingListener();
            ResultsGroup group = run(listener, className);
            foreach (string name in groupPath.Split('/'))
            {
                group = group.getOrAddResultsGroup(name);
            }

            Assert.Equal(rows, group.getChildren<ResultRow>().Count);
            Assert.Equal(expected, field(group, 0, fieldName));
            Assert.Equal("completed", listener.events[listener.events.Count - 1]);
        }

        [Fact]
        public void anInfoGetterThatMeetsMissingDataDoesNotStopTheOthers()
        {
            string data = Path.Combine(Helpers.newTempDir(), "wmi.xml");
            File.WriteAllText(data, "<wmi><Win32_BIOS Manufacturer='Acme' SMBIOSBIOSVersion='1' SerialNumber='2' ReleaseDate='20100101' />"
                + "<Win32_Printer Name='P1' /></wmi>");
            Environment.SetEnvironmentVariable("WBA_WMI_DATA", data);

            RecordingListener listener = new RecordingListener();
            ResultsGroup root = run(listener, "IgOperatingSystem", "IgPrinters", "IgBios");

            Assert.StartsWith("exception Invalid class: Win32_OperatingSystem", listener.events[2]);
            Assert.StartsWith("exception Not found: Win32_Printer.DriverName", listener.events[5]);
            Assert.Equal("Acme", field(root.getOrAddResultsGroup("bios"), 0, "manufacturer"));
            Assert.Equal("completed", listener.events[listener.events.Count - 1]);
        }

        [Fact]
        public void afterCancelNoFurtherInfoGetterStartsAndNothingCompletes()
        {
            RecordingListener listener = new RecordingListener();
            AuditRunner runner = new AuditRunner(listener);
            listener.cancelOnFirstTask = runner;
            runner.addInfoGettersFromConfiguration("IgBios");
            runner.addInfoGettersFromConfiguration("IgPrinters");
            runner.run();

            Assert.Equal(new[] { "start 2", "taskStarted Bios", "taskCompleted" }, listener.events);
            Assert.True(runner.isCancelRequested());
        }

        [Fact]
        public void configurationNamesThatAreNoInfoGetterAddNothing()
        {
            AuditRunner runner = new AuditRunner();
            runner.addInfoGettersFromConfiguration("IgNoSuchThing");
            runner.addInfoGettersFromConfiguration("InfoGetter");
            runner.addInfoGettersFromConfiguration("AuditRunner");
            Assert.Equal(0, runner.getInfoGetterCount());
        }
    }
}
