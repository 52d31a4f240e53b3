using System;
using System.Collections.Generic;
using Microsoft.Win32;
using torlara.libAudit.output;

namespace torlara.libAudit.info.registry
{
    public class IgMicrosoftLicenses : IgRegistry
    {
        private const string keyDigits = "BCDFGHJKMPQRTVWXY2346789";

        private static readonly List<License> licenses = new List<License>
        {
            new License("Microsoft Windows", @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "DigitalProductId"),
            new License("Microsoft Internet Explorer", @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer\Registration", "DigitalProductId"),
        };

        public override void run(ResultsGroup root)
        {
            foreach (License license in licenses)
            {
                byte[] digitalProductId = Registry.GetValue(license.regPath, license.regKey, null) as byte[];
                if (digitalProductId == null)
                {
                    Logger.debug("No product key for " + license.softwareName + " in " + license.regPath);
                    continue;
                }

                root.getOrAddResultsGroup("software")
                    .getOrAddResultsGroup("licenses")
                    .addResultRow("license")
                    .addField("pkey", decodeProductKey(digitalProductId))
                    .addField("software", license.softwareName);
            }
        }

        /// <summary>
        /// the product key is held in bytes 52 to 66 of the DigitalProductId, as a number in base 24;
        /// from Windows 8 on, bit 3 of byte 66 is set, and the first digit tells where an N goes in the rest
        /// </summary>
        internal static string decodeProductKey(byte[] digitalProductId)
        {
            byte[] number = new byte[15];
            Array.Copy(digitalProductId, 52, number, 0, 15);
            bool newEncoding = (number[14] & 0x08) != 0;
            number[14] &= 0xF7;

            char[] digits = new char[25];
            for (int i = digits.Length - 1; i >= 0; i--)
            {
                int remainder = 0;
                for (int j = number.Length - 1; j >= 0; j--)
                {
                    int current = (remainder << 8) | number[j];
                    number[j] = (byte)(current / 24);
                    remainder = current % 24;
                }
                digits[i] = keyDigits[remainder];
            }

            string key = new string(digits);
            if (newEncoding)
            {
                key = key.Substring(1).Insert(keyDigits.IndexOf(key[0]), "N");
            }
            for (int i = 5; i < 29; i += 6)
            {
                key = key.Insert(i, "-");
            }
            return key;
        }
    }
}
