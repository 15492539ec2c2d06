// Stand-in for the plug-in SDK's helper: assembly resolving and the handle messages of the host protocol.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace NAF.Plugin.LogoPlugins.Helpers
{
    public static class PluginHelper
    {
        /// <summary>
        /// Loads an assembly that the runtime can't find from the folder of the loaded assembly named assemblyName.
        /// </summary>
        public static void InitializeLogoPluginAssemblyResolver(string assemblyName)
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var _Owner = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == assemblyName);
                if (_Owner == null)
                    return null;
                var _Path = Path.Combine(Path.GetDirectoryName(_Owner.Location), new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(_Path) ? Assembly.LoadFrom(_Path) : null;
            };
        }

        public static string GetRequestParentTag()
        {
            return "ParentHandle";
        }

        public static string GetPluginHandle(string handle)
        {
            return "{\"Handle\":\"" + handle + "\"}";
        }
    }
}
