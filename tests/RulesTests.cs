using System;
using torlara.libAudit;
using torlara.libAudit.info.registry;
using torlara.libAudit.info.wmic;
using torlara.libAudit.output;
using torlara.standalone;
using Xunit;

namespace torlara.tests
{
    public class RulesTests
    {
        [Fact]
        public void taskNamesAndHumanNamesReadAsWords()
        {
            Assert.Equal("Bios", new IgBios().Name);
            Assert.Equal("Local user accounts", new IgLocalUserAccounts().Name);
            Assert.Equal("Pgp license", new IgPgpLicense().Name);
            Assert.Equal("Operating system", new ResultsGroup("operatingSystem").getAttribute("nameHuman"));
        }

        [Fact]
        public void resultsAreNamedInCamelCaseGroupedOnceAndRowsSortByTheirFields()
        {
            Assert.Throws<ArgumentException>(() => new ResultsGroup("Software"));
            Assert.Throws<ArgumentException>(() => new ResultRow("installed software"));

            ResultsGroup root = new ResultsGroup("buildAudit");
            ResultsGroup software = root.getOrAddResultsGroup("software");
            Assert.Same(software, root.getOrAddResultsGroup("software"));

            software.addResultRow("program").addField("name", "b").addField("version", "1");
            software.addResultRow("program").addField("name", "a").addField("version", "2");
            software.addResultRow("program").addField("name", "A").addField("version", "1");
            var rows = software.getChildren<ResultRow>();
            rows.Sort();
            Assert.Equal(new[] { "A1", "a2", "b1" }, rows.ConvertAll(r => r.getChildren<ResultRowField>()[0].getAttribute("value") + r.getChildren<ResultRowField>()[1].getAttribute("value")).ToArray());
            Assert.Equal(AbstractResult.ATTR_DEFAULT_NULL, rows[0].getAttribute("value"));
        }

        [Fact]
        public void defaultsLeaveWhatIsSetAndCommandLineParamatersResolveTheHostname()
        {
            RuntimeConfig config = new RuntimeConfig();
            config.runnerOptions.setCvar("outputFormat", "XML");
            config.runnerOptions.setCvar("allowConfigWindow", "False");
            config.loadDefaultConfiguration();
            Assert.Equal("XML", config.outputFormat);
            Assert.False(config.runnerOptions.getCvarBoolean("allowConfigWindow", true));
            Assert.True(config.runnerOptions.getCvarBoolean("allowLogWindow"));
            Assert.False(config.runnerOptions.getCvarBoolean("noSuchOption"));
            config.runnerOptions.setCvar("outputFormat", "HTML");
            Assert.Equal("HTML", config.outputFormat);
            Assert.Equal(typeof(IgBios), config.defaultInfogetters[0].GetType());

            string arg = "/fileResults:\"/tmp/$HOSTNAME.xml\"";
            Assert.Equal("/tmp/" + Util.getHostname() + ".xml", ConfigUtil.parseCommandLineArgumentParamater(ref arg));
            Assert.Equal("/fileResults", arg);
        }
    }
}
