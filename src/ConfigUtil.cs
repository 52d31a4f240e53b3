using Microsoft.Win32;
using System;
using System.IO;
using System.Windows.Forms;
using torlara.libAudit;

namespace torlara.standalone
{
    abstract class ConfigUtil
    {
        /// <summary>
        /// opens the config file whose path is stored in the registry
        /// NOTE: this is written by Windows Build Audit Configurator
        /// </summary>
        private static FileStream getConfigFileAsStream()
        {
            string configFilePath = getFilePathFromRegistry();
            if (configFilePath == null || !File.Exists(configFilePath))
            {
                return null;
            }
            return new FileStream(configFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        private static string getFilePathFromRegistry()
        {
            Object regValue = Registry.GetValue(torlara.libCommon.Constants.PATH_CFG_REG, "fileConfig", null);

            if (regValue == null)
            {
                return string.Empty;
            }

            return regValue.ToString();
        }

        public static void loadConfigFile()
        {
            parseConfigFile(getConfigFileAsStream());
        }

        private static void parseConfigFile(FileStream configFileStream)
        {
            if (configFileStream == null)
            {
                Logger.debug("No config file provided.");
                return;
            }

            if (!configFileStream.CanRead)
            {
                Logger.debug("Cannot read the config file for some weird reason.");
                return;
            }

            if (configFileStream.Length == 0)
            {
                Logger.debug("XML config file is 0 bytes long. Can't do much with that.");
                return;
            }

            Logger.debug("Parsing config file: " + configFileStream.Name);
            Program.runtimeConfig.ReadXml(configFileStream);
            Program.runtimeConfig.fileConfig = configFileStream.Name;
            configFileStream.Close();
       }

        public static string parseCommandLineArgumentParamater(ref string s)
        {
            if (s.Contains(":")) {
                try {
                    string[] pieces = s.Split(new char[] { ':' }, 2);
                    s = pieces[0];

                    string param = pieces[1];
                    param = param.Replace("$HOSTNAME",torlara.libAudit.Util.getHostname());
                    param = param.Replace("\"",string.Empty);
                    return param;
                } catch (Exception) {}
            }
			return null;
		}
        }
    }
