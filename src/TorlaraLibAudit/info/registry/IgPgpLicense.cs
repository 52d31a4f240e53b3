using System;
using System.Text;
using System.Xml;
using torlara.libAudit.output;

namespace torlara.libAudit.info.registry
{
    public class IgPgpLicense : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            string licenseStringBase64 = String.Empty;

            string prefsFilePath;
            if (Util.OperatingSystem.isVista())
            {
                prefsFilePath = "C:/Users/" + Environment.UserName + "/AppData/Roaming/PGP Corporation/PGP/PGPprefs.xml";
            }
            else if (Util.OperatingSystem.isXp())
            {
                prefsFilePath = "C:/Documents and Settings/" + Environment.UserName + "/Application Data/PGP Corporation/PGP/PGPprefs.xml";
            }
            else
            {
                prefsFilePath = "C:/Users/" + Environment.UserName + "/AppData/Roaming/PGP Corporation/PGP/PGPprefs.xml";
            }
            Logger.debug("Looking for your PGP prefs file in: " + prefsFilePath);

            if (!System.IO.File.Exists(prefsFilePath))
            {
                Logger.warn("Cannot find your pgpprefs.xml file, PGP may not be installed.");
                return;
            }
            
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(prefsFilePath);
            Logger.debug("Loaded the PGP prefs file into a XMLD");

            foreach (XmlNode el in doc.GetElementsByTagName("key"))
            {
                if (el.Name == "key" && el.InnerText == "licenseNumber")
                {
                    //then need to get out the next node (data) and its InnerText
                    XmlNode licenseElement = el.NextSibling;
                    if (licenseElement.Name == "data")
                    {
                        licenseStringBase64 = licenseElement.InnerText;
                        Logger.debug("Found your PGP license in the prefs file");
                        continue; //not strictly required, as we ought to only find one
                    }
                    else
                    {
                        throw new Exception("Found the license el, but its sibling was not a data el");
                    }
                }
            }

            if (string.IsNullOrEmpty(licenseStringBase64))
            {
                //license not found, not an error
                return;
            }

            string licenseString = Encoding.UTF8.GetString(Convert.FromBase64String(licenseStringBase64));

            //remove null characters
            licenseString = licenseString.Replace('\0', ' ');

            //remove whitespace
            licenseString = licenseString.Trim();
            //rehypenate
            licenseString = hypenate(licenseString);

            root.getOrAddResultsGroup("software")
                .getOrAddResultsGroup("licenses")
                .addResultRow("license")
                .addField("pkey", licenseString);
        }

        private string hypenate(string s)
        {
            s = s.Insert(5, "-");
            s = s.Insert(11, "-");
            s = s.Insert(17, "-");
            s = s.Insert(23, "-");
            s = s.Insert(29, "-");
            return s;
        }
    }
}
