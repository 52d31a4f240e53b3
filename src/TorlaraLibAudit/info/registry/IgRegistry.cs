namespace torlara.libAudit.info.registry
{
    public abstract class IgRegistry : InfoGetter
    {

    }
}
