namespace torlara.libAudit.output
{
    public class ResultRowField : AbstractResult
    {
        public ResultRowField(string nameSystem, string value) : base("field", nameSystem)
        {
            this.setAttribute("value", value);
        }
    }
}
