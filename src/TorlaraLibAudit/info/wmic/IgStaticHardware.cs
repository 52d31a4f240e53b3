using System;
using System.Management;
using torlara.libAudit.output;

namespace torlara.libAudit.info.wmic
{
    public class IgStaticHardware : InfoGetter
    {
        public override void run(ResultsGroup root)
        {
            ResultsGroup hardware = root.getOrAddResultsGroup("hardware");

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_Processor").Get())
            {
                hardware.getOrAddResultsGroup("processors").addResultRow("processor")
                    .addField("name", Convert.ToString(mo["Name"]))
                    .addField("architecture", lookups.Win32_Processor.architecture(Convert.ToUInt16(mo["Architecture"])))
                    .addField("upgradeMethod", lookups.Win32_Processor.upgradeMethod(Convert.ToUInt16(mo["UpgradeMethod"])))
                    .addField("maxClockSpeed", Convert.ToString(mo["MaxClockSpeed"]) + " MHz");
            }

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMemory").Get())
            {
                hardware.getOrAddResultsGroup("memory").addResultRow("memoryModule")
                    .addField("deviceLocator", Convert.ToString(mo["DeviceLocator"]))
                    .addField("capacity", ByteConverter.formatBytesToAuto(mo.Properties["Capacity"]))
                    .addField("memoryType", lookups.Win32_PhysicalMemory.memoryType(Convert.ToUInt16(mo["MemoryType"])));
            }

            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive").Get())
            {
                hardware.getOrAddResultsGroup("disks").addResultRow("disk")
                    .addField("model", Convert.ToString(mo["Model"]))
                    .addField("size", ByteConverter.formatBytesToAuto(mo.Properties["Size"]));
            }
        }
    }
}
