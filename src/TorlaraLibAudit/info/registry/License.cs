namespace torlara.libAudit.info.registry
{
    class License
    {
        public readonly string softwareName;
        public readonly string regPath;
        public readonly string regKey;

        public License(string softwareName, string regPath, string regKey)
        {
            this.softwareName = softwareName;
            this.regPath = regPath;
            this.regKey = regKey;
        }
    }
}
