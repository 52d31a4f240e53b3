using System;
using System.Collections.Generic;
using torlara.libCommon;
using torlara.libAudit;
using torlara.libAudit.info;
using torlara.libAudit.info.wmic;
using torlara.libAudit.info.registry;

using System.Windows.Forms;

namespace torlara.standalone
{
    class RuntimeConfig : torlara.libCommon.config 
	{
		//runner config
		public bool autorun {
			get { return this.runnerOptions.getCvarBoolean("autorun", false); }
			set { this.runnerOptions.setCvar("autorun", value); }
		}
		public String fileLog {
			get { return runnerOptions.getCvarString("fileLog"); }
			set { this.runnerOptions.setCvar("fileLog", value); }
		}
		public String fileResults {
			get { return runnerOptions.getCvarString("fileResults"); }
			set { this.runnerOptions.setCvar("fileResults", value); }
		}
		public String fileConfig {
			get { return runnerOptions.getCvarString("fileConfig"); }
			set { this.runnerOptions.setCvar("fileConfig", value); }
		}
		public Boolean silent {
			get { return runnerOptions.getCvarBoolean("silent"); }
			set { this.runnerOptions.setCvar("silent", value); }
		}
		public String outputFormat {
			get { return runnerOptions.getCvarString("outputFormat"); }
			set { this.runnerOptions.setCvar("outputFormat", value); }
		}

		internal List<InfoGetter> defaultInfogetters = new List<InfoGetter>();

		public RuntimeConfig() {
				}

        /// <summary>
        /// this defines the default configuration when no XML config file is parsed
        /// </summary>
        public void loadDefaultConfiguration()
        {
			runnerOptions.setCvar("autorun",false,false);
			runnerOptions.setCvar("silent",false,false);
			runnerOptions.setCvar("messageProgressOnComplete","Thanks for running the audit. ",false);
			runnerOptions.setCvar("outputFormat", "HTML",false);
			
			runnerOptions.setCvar("allowLogWindow", true, false);
			runnerOptions.setCvar("allowConfigWindow", true, false);
			runnerOptions.setCvar("allowLogSave",true, false);

            defaultInfogetters.Add(new IgBios());
			defaultInfogetters.Add(new IgLocalUserAccounts());
			defaultInfogetters.Add(new IgMicrosoftLicenses());
			defaultInfogetters.Add(new IgOperatingSystem());
			defaultInfogetters.Add(new IgPrinters());
			defaultInfogetters.Add(new IgStaticHardware());
			defaultInfogetters.Add(new IgNetwork());
			defaultInfogetters.Add(new IgServices());
			defaultInfogetters.Add(new IgPnpDevices());
			defaultInfogetters.Add(new IgInstalledSoftware());

            defaultInfogetters.Sort(); //let's just make things more deterministic, shall we?
        }

        /// <summary>
        /// this is used for overriding configuration provided by XML config file
        /// </summary>
        public void parseCommandLineArguments(string[] args) {
			for (int i = 0; i < args.Length; i++) {
					string argName = args[i];
					string argParam = ConfigUtil.parseCommandLineArgumentParamater(ref argName);
                    switch (argName)
                    {
                        case "/outputFormat":
                        case "/format":
                            Program.runtimeConfig.outputFormat = argParam;
                            break;
                        case "/fileLog":
                            Program.runtimeConfig.fileLog = argParam;
                            break;
                        case "/fileConfig":
                            Program.runtimeConfig.fileConfig = argParam;
                            break;
                        case "/autorun":
                            Program.runtimeConfig.autorun = true;
                            break;
                        case "/silent":
                            Program.runtimeConfig.silent = true;
                            break;
                        case "/fileResults":
                            Program.runtimeConfig.fileResults = argParam;
                            break;
                        default:
                            Logger.warn("Unrecognised argument: " + argName);
                            break;
                    }
				}
        
        }
    }
}
