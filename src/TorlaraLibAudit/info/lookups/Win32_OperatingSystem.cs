using System;
using torlara.libAudit.output;

namespace torlara.libAudit.info.lookups
{
    class Win32_OperatingSystem
    {
        public static string edition(string id)
        {
            return Win32_OperatingSystem.edition(Convert.ToUInt16(id));
        }

        public static string edition(ushort id)
        {
            switch (id)
            {
                case 0: return "Undefined";
                case 1: return "Ultimate Edition";
                case 2: return "Home Basic Edition";
                case 3: return "Home Basic Premium Edition";
                case 4: return "Enterprise Edition";
                case 5: return "Home Basic N Edition";
                case 6: return "Business Edition";
                case 7: return "Standard Server Edition";
                case 8: return "Datacenter Server Edition";
                case 9: return "Small Business Server Edition";
                case 10: return "Enterprise Server Edition";
                case 11: return "Starter Edition";
                case 12: return "Datacenter Server Core Edition";
                case 13: return "Standard Server Core Edition";
                case 14: return "Enterprise Server Core Edition";
                case 15: return "Enterprise Server Edition for Itanium-Based Systems";
                case 16: return "Business N Edition";
                case 17: return "Web Server Edition";
                case 18: return "Cluster Server Edition";
                case 19: return "Home Server Edition";
                case 20: return "Storage Express Server Edition";
                case 21: return "Storage Standard Server Edition";
                case 22: return "Storage Workgroup Server Edition";
                case 23: return "Storage Enterprise Server Edition";
                case 24: return "Server For Small Business Edition";
                case 25: return "Small Business Server Premium Edition";
                default: return AbstractResult.ATTR_DEFAULT_NULL;
            }
        }
    }
}
