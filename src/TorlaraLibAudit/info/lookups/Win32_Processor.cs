using torlara.libAudit.output;

namespace torlara.libAudit.info.lookups
{
    class Win32_Processor
    {
        public static string architecture(ushort type)
        {
            switch (type)
            {
                case 0: return "x86";
                case 1: return "MIPS";
                case 2: return "Alpha";
                case 3: return "PowerPC";
                case 6: return "Itanium";
                case 9: return "x64";
                default: return "Unknown, type " + type;
            }
        }
        public static string upgradeMethod(ushort type)
        {
            switch (type)
            {
                case 1: return "Other?";
                case 2: return "unknown?";
                case 3: return "Daughter board";
                case 4: return "ZIF Socket";
                case 5: return "Replacement/piggyback";
                case 6: return "None";
                case 7: return "LIF Socket";
                case 8: return "Slot 1";
                case 9: return "Slot 2";
                case 10: return "370 pin socket";
                case 11: return "Slot A";
                case 12: return "Slot M";
                case 13: return "Slot 423";
                case 14: return "Socket A (Socket 462)";
                case 15: return "Socket 478";
                case 16: return "Socket 754";
                case 17: return "Socket 940";
                case 18: return "Socket 939";
                default: return "Unknown, type " + type;
            }
        }
    }
}
