using System;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Xunit;

namespace torlara.tests
{
    // the program's jobs, run as a user runs them: TorlaraStandalone.exe under mono
    public class ProgramTests
    {
        private static string value(XmlDocument doc, string fieldPath)
        {
            XmlNode node = doc.SelectSingleNode(fieldPath);
            Assert.NotNull(node);
            return node.Attributes["value"].Value;
        }

        [Fact]
        public void silentXmlReportHoldsWhatTheWmiInfoGettersFound()
        {
            string dir = Helpers.newTempDir();
            Helpers.runProgram(dir, "/silent", "/format:XML", "/fileResults:" + dir + "/report.xml");

            XmlDocument doc = new XmlDocument();
            doc.Load(dir + "/report.xml");
            Assert.Equal("2009-04-15", value(doc, "//group[@nameSystem='bios']/row/field[@nameSystem='releaseDate']"));
            Assert.Equal("Business Edition", value(doc, "//group[@nameSystem='operatingSystem']/row/field[@nameSystem='edition']"));
            Assert.Equal("x64", value(doc, "//group[@nameSystem='processors']/row/field[@nameSystem='architecture']"));
            Assert.Equal("2gb", value(doc, "//group[@nameSystem='memory']/row/field[@nameSystem='capacity']"));
            Assert.Equal("232.9gb", value(doc, "//group[@nameSystem='disks']/row/field[@nameSystem='size']"));
            Assert.Equal(2, doc.SelectNodes("//group[@nameSystem='services']/row").Count);
            Assert.Equal("False", doc.DocumentElement.GetAttribute("exceptionsWhileRunning"));
        }

        [Fact]
        public void silentRunWritesHtmlByDefaultAndFileLogFillsItsFile()
        {
            string dir = Helpers.newTempDir();
            Helpers.runProgram(dir, "/silent", "/fileResults:" + dir + "/report.html", "/fileLog:" + dir + "/audit.log");

            string html = File.ReadAllText(dir + "/report.html");
            Assert.StartsWith("<html>", html);
            Assert.Contains("font-family:\"Trebuchet MS\"", html);
            Assert.Contains("<h2>Group: Local user accounts</h2>", html);
            Assert.Contains("<td>HP LaserJet 4250 PCL6</td>", html);
            Assert.Contains("Build audit running silently.", File.ReadAllText(dir + "/audit.log"));
        }

        [Fact]
        public void configurationFileFromTheRegistryChoosesInfoGettersAndFormat()
        {
            string dir = Helpers.newTempDir();
            string license = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("AAAAABBBBBCCCCCDDDDDEEEEEFFFFF\0\0"));
            // where IgPgpLicense looks (Vista and later, or XP, after the kernel's major version), relative to the working folder here:
            // File.Exists reads the path as folders, XmlDocument.Load as one file name with backslashes
            foreach (string prefsDir in new[] { "C:/Users/" + Environment.UserName + "/AppData/Roaming", "C:/Documents and Settings/" + Environment.UserName + "/Application Data" })
            {
                string prefs = prefsDir + "/PGP Corporation/PGP/PGPprefs.xml";
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, prefs)));
                foreach (string path in new[] { prefs, prefs.Replace('/', '\\') })
                {
                    File.WriteAllText(Path.Combine(dir, path), "<plist><dict><key>licenseNumber</key><data>" + license + "</data></dict></plist>");
                }
            }
            File.WriteAllText(dir + "/config.xml",
                "<config><infoGetters><className>IgPgpLicense</className></infoGetters><infoGetters><className>IgBios</className></infoGetters>"
                + "<runnerOptions><name>outputFormat</name><value>XML</value></runnerOptions></config>");

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\WindowsBuildAudit"))
            {
                key.SetValue("fileConfig", dir + "/config.xml");
                key.Flush(); //Mono writes its registry file at exit else
            }
            try
            {
                Helpers.runProgram(dir, "/silent", "/fileResults:" + dir + "/report");
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\WindowsBuildAudit", true))
                {
                    key.DeleteValue("fileConfig");
                    key.Flush();
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(dir + "/report");
            Assert.Equal("AAAAA-BBBBB-CCCCC-DDDDD-EEEEE-FFFFF", value(doc, "//group[@nameSystem='licenses']/row/field[@nameSystem='pkey']"));
            Assert.Equal("Dell Inc.", value(doc, "//group[@nameSystem='bios']/row/field[@nameSystem='manufacturer']"));
            Assert.Equal(2, doc.DocumentElement.ChildNodes.Count);
        }

        [Fact]
        public void autorunWritesAFullReport()
        {
            string dir = Helpers.newTempDir();
            using (var p = Helpers.startProgram(dir, "/autorun", "/format:XML", "/fileResults:" + dir + "/report.xml"))
            {
                try
                {
                    string report = string.Empty;
                    for (int i = 0; i < 120 && !report.Contains("</buildAudit>"); i++)
                    {
                        Thread.Sleep(500);
                        report = File.Exists(dir + "/report.xml") ? File.ReadAllText(dir + "/report.xml") : string.Empty;
                    }
                    Assert.Contains("nameSystem=\"printers\"", report);
                    Assert.Contains("value=\"Windows Update\"", report);
                }
                finally
                {
                    p.Kill();
                }
            }
        }
    }
}
