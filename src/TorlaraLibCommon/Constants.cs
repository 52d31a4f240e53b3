namespace torlara.libCommon
{
    public abstract class Constants
    {
        public const string PATH_CFG_REG = @"HKEY_CURRENT_USER\Software\WindowsBuildAudit\";
    }
}
