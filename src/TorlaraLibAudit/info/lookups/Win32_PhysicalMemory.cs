namespace torlara.libAudit.info.lookups
{
    class Win32_PhysicalMemory
    {
        public static string memoryType(ushort type)
        {
            switch(type)
            {
                case 21: return "DDR-2";
                default: return "Unknown, type " + type;
            }
        }
    }
}
