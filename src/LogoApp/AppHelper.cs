/*
 * Keeps the host handed to Load and turns each call into a compact JSON request. Config calls pass
 * it to the host's GetConfig and read the reply with Json.NET. Forms and lookups pass it to
 * ExecuteAction and return the host's raw reply string. Load must run before the config, form and
 * lookup calls, since all of them go through _Host; Load also copies the user config's AppType
 * into SharedLib. The two Process methods only write the request to the shared NTrace at Info
 * level.
 */
using LogoPayrollApp.LogoApp.Common;
using LogoPayrollApp.LogoApp.Enums;
using LogoPayrollApp.LogoApp.Log;
using LogoPayrollApp.LogoApp.Models;
using NAF.Plugin.LogoPlugins.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace LogoPayrollApp.LogoApp
{
    /// <summary>
    /// The plug-in's side of the host protocol: configs are asked with GetConfig, forms and lookups with ExecuteAction.
    /// </summary>
    public class AppHelper : Singleton<AppHelper>
    {
        public static IntPtr MainERPFormHandleId;

        private LPlugin.ILogoPluginHost _Host;
        private string _ProgId;
        private RestServiceType _ServiceType;

        /// <summary>
        /// The three fields are set before GetUserConfig runs, because that call already goes
        /// through _Host.
        /// </summary>
        public void Load(LPlugin.ILogoPluginHost host, string progId, RestServiceType serviceType)
        {
            _Host = host;
            _ProgId = progId;
            _ServiceType = serviceType;
            SharedLib.Instance().AppType = GetUserConfig().AppType;
        }

        private T GetConfig<T>(JObject request)
        {
            return JsonConvert.DeserializeObject<T>(_Host.GetConfig(request.ToString(Formatting.None)));
        }

        private T GetConfig<T>(string type)
        {
            return GetConfig<T>(new JObject { { "type", type } });
        }

        public UserConfig GetUserConfig()
        {
            return GetConfig<UserConfig>("user");
        }

        public ConnectionConfig GetConnectionConfig()
        {
            return GetConfig<ConnectionConfig>("connection");
        }

        public string GetNetsisTrustedUpkey()
        {
            // JObject's indexer gives null for a missing key, so a reply without "key" throws
            // NullReferenceException here.
            return GetConfig<JObject>("trustedkey")["key"].ToString();
        }

        /// <summary>
        /// The widget's settings as the user set them in the host.
        /// </summary>
        public PluginWidgetInfo GetSettingsConfig(string tag)
        {
            return GetConfig<PluginWidgetInfo>(new JObject { { "type", "widget" }, { "tag", tag } });
        }

        public LogLevel GetSettingsLogLevel()
        {
            // Json.NET converts the value to the enum by name or by number, so "Warn" and 3 give
            // the same level.
            return GetConfig<JObject>("settings")["LogLevel"].ToObject<LogLevel>();
        }

        public string OpenNetsisForm(int service, int formEvent, List<string> formParams)
        {
            // With service 0 and event 0 this sends
            // {"type":"openform","service":0,"event":0,"params":[...]}, with the strings in their
            // given order.
            var _Request = new JObject { { "type", "openform" }, { "service", service }, { "event", formEvent }, { "params", new JArray(formParams) } };
            return _Host.ExecuteAction(_Request.ToString(Formatting.None));
        }

        /// <summary>
        /// Returns the host's reply, whose result_Data is the picked row's value (empty when cancelled).
        /// </summary>
        public string OpenLookUp(NetsisNetLookUp lookUp)
        {
            // FromObject keeps the property names as keys, so the host sees LookUpFields,
            // LookUpCation, ReturnIndex and ViewName.
            var _Request = new JObject { { "type", "lookup" }, { "lookup", JObject.FromObject(lookUp) } };
            return _Host.ExecuteAction(_Request.ToString(Formatting.None));
        }

        public void ProcessEvent(EventRequest request)
        {
            Singleton<NTrace>.Instance().Write(LogLevel.Info, "OnEvent " + JsonConvert.SerializeObject(request));
        }

        public void ProcessExecuteAction(JObject request)
        {
            Singleton<NTrace>.Instance().Write(LogLevel.Info, "ExecuteAction " + request.ToString(Formatting.None));
        }
    }
}
