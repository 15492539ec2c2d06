// Stand-in for the ERP host's COM interop library LPlugin: the interfaces that the plug-in and its host share.
namespace LPlugin
{
    public interface ILogoPluginHost
    {
        string GetConfig(string request);
        string ExecuteAction(string request);
    }

    // A COM import gives the host object as a co-class of ILogoPluginHost.
    public interface LogoPluginHost : ILogoPluginHost
    {
    }

    public interface ILogoPlugin
    {
        string OnEvent(string request);
        string ExecuteAction(string request);
        string GetApiKey(string request);
        string GetConfig(string request);
        string GetDescription();
        string GetExtension(string request);
        int GetVersion();
        string GetWidgets();
        void SetHost(LogoPluginHost host);
        string ShowWidget(string request);
    }
}
