// Stand-in for the plug-in SDK's models that the plug-in fills for its host.
using System.Collections.Generic;

namespace NAF.Plugin.LogoPlugins.Models
{
    public class PluginInfo
    {
        public string PluginName { get; set; }
        public string PluginApiKey { get; set; }
        public string PluginDescription { get; set; }
        public int PluginVersion { get; set; }
        public string OnEvent { get; set; }
        public string ExecuteAction { get; set; }
        public string GetConfig { get; set; }
        public string PluginIconBase64String { get; set; }
        public string GetExtension { get; set; }
        public List<PluginWidgetInfo> Widgets { get; set; }
    }

    public class PluginWidgetInfo
    {
        public string tag { get; set; }
        public string name { get; set; }
        public string header { get; set; }
        public string description { get; set; }
        public string image { get; set; }
        public List<PluginWidgetSettings> settings { get; set; }
    }

    public class PluginWidgetSettings
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    public class PluginWidgetExtendedSettings : PluginWidgetSettings
    {
        public string type { get; set; }
    }
}
