/*
 * Exposes the payroll app to a Logo host as a COM-visible plugin. The constructor builds one
 * static PluginInfo holding the name, key, description, icon, fixed JSON replies and a widget with
 * three settings, and most interface methods just return a field of it. SetHost stores the host
 * and hands it to AppHelper. GetConfig and ShowWidget then query that host, so SetHost must come
 * first. Events and actions are deserialized and passed to AppHelper, and ShowWidget sets culture,
 * theme and logging before opening FrmMain inside the host window named in the request.
 */
using LogoPayrollApp.LogoApp;
using LogoPayrollApp.LogoApp.Common;
using LogoPayrollApp.LogoApp.Enums;
using LogoPayrollApp.LogoApp.Models;
using NAF.Plugin.LogoPlugins.Helpers;
using NAF.Plugin.LogoPlugins.Models;
using NAF.Plugin.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace LogoPayrollApp
{
    [ComVisible(true)]
    [Guid("4c25c218-919a-4a3f-b32b-1009c0f89dc0")]
    public class AppInit :LPlugin.ILogoPlugin
    {
        public const int GWL_HWNDPARENT = -8;
        public const int GWL_EXSTYLE = -20;

        public const int WS_OVERLAPPED = 0;
        public const int WS_EX_TOOLWINDOW = 0x00000080;

        /// <summary>
        /// Static, so every instance shares the one host stored by SetHost; it is null until then.
        /// </summary>
        private static LPlugin.ILogoPluginHost _Host = null;
        /// <summary>
        /// Passed to AppHelper.Load in SetHost together with the service type below.
        /// </summary>
        private string _progId = "LogoPayrollApp.AppInit";
        /// <summary>
        /// Chooses the default theme colors in SetThemeInfo and is passed to AppHelper.Load;
        /// nothing in this class changes it.
        /// </summary>
        private RestServiceType _pluginServiceType = RestServiceType.LogoObjectsRestService;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern System.IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SetWindowLong(System.IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

        /// <summary>
        /// Static and overwritten by each constructor call, so the last AppInit created defines
        /// what every instance reports.
        /// </summary>
        public static PluginInfo PluginInfo;
        /// <summary>
        /// Refreshed from the host on each PluginGetConfig call; it keeps its last value when the
        /// host returns an empty string.
        /// </summary>
        public static JObject ConfigurationInfo;
        public static JObject ThemeInfo;
        public static AppRights PluginAppRights = null;
     
        public AppInit()
        {
            // Runs first, before SharedLib or the resource icon are touched while PluginInfo is
            // built.
            NAF.Plugin.LogoPlugins.Helpers.PluginHelper.InitializeLogoPluginAssemblyResolver("LogoPayrollApp");
            // OnEvent and ExecuteAction hold the fixed JSON replies for those calls, and GetConfig
            // is the query string sent to the host to read user configuration.
            PluginInfo = new PluginInfo
            {
                PluginName = "LogoPayrollApp",
                PluginApiKey = "{\"key\":\"" + SharedLib.ApiKey + "\"}",
                PluginDescription = SharedLib.AppDescription,
                PluginVersion = 1,
                OnEvent = "{}",
                ExecuteAction = "{}",
                GetConfig = "{\"type\":\"user\"}",
                PluginIconBase64String = SharedLib.Instance().ImageToBase64(LogoPayrollAppResource.payroll48, System.Drawing.Imaging.ImageFormat.Png),
                GetExtension = SetMenuExtension(),
            };

            // GetWidgets serializes this single-widget list for the host, including each setting's
            // name, type and default value.
            PluginInfo.Widgets = new List<PluginWidgetInfo>
            {
                    new PluginWidgetInfo
                    {
                        tag = SharedLib.AppTag,
                        name = SharedLib.AppName,
                        header = SharedLib.AppHeader,
                        description = PluginInfo.PluginDescription,
                        image = PluginInfo.PluginIconBase64String,
                        settings = new List<PluginWidgetSettings>()
                        {
                            new PluginWidgetExtendedSettings()
                            {
                                name = "ServisUrl",
                                type = "string",
                                value = "https://payrollservice.example/v1"
                            },
                            new PluginWidgetExtendedSettings()
                            {
                                name = "Kullacı Adı",
                                type = "string",
                                value = ""
                            },
                            new PluginWidgetExtendedSettings()
                            {
                                name = "Kullanıcı Şifre",
                                type = "password",
                                value = ""
                            }
                        }

                     }
            };
            SetAppRights();
        }

        private void SetAppRights()
        {
         
        }       

        private string SetMenuExtension()
        {
            return string.Empty;
        }

        /// <summary>
        /// The deserialized event goes to AppHelper, and whether that succeeds or throws, the
        /// caller gets the same reply from PluginOnEvent.
        /// </summary>
        public string OnEvent(string request)
        {
            try
            {
                AppHelper.Instance().ProcessEvent(JsonSerializer<EventRequest>.DeSerialize(request));
                return PluginOnEvent(request);
            }
            catch (Exception)
            {
                return PluginOnEvent(request);
            }
        }

        private string PluginOnEvent(string request)
        {
            try
            {
            }
            catch (Exception)
            {
            }
            // This is the fixed OnEvent JSON set in the constructor.
            return PluginInfo.OnEvent;
        }

        /// <summary>
        /// Any parse or processing failure is discarded, so the host gets PluginInfo.ExecuteAction
        /// on every call.
        /// </summary>
        public string PluginExecuteAction(string request)
        {
            try
            {
                AppHelper.Instance().ProcessExecuteAction(JsonSerializer<JObject>.DeSerialize(request));
            }
            catch (Exception)
            {
            }
            return PluginInfo.ExecuteAction;
        }

 
        /// <summary>
        /// Each call first re-reads user configuration from the host into ConfigurationInfo and
        /// then answers. Only the apprights request with PluginAppRights set yields serialized
        /// rights. Every other request returns an empty string, as does any exception, such as a
        /// call made before SetHost.
        /// </summary>
        public string PluginGetConfig(string request)
        {
            try
            {
                string config = string.Empty;
                if (PluginInfo != null && !String.IsNullOrEmpty(PluginInfo.GetConfig))
                {
                    config = _Host.GetConfig(PluginInfo.GetConfig);
                    if (!String.IsNullOrEmpty(config))
                    {
                        ConfigurationInfo = JsonConvert.DeserializeObject<JObject>(config);
                    }
                }

                // This is a plain string comparison, so the same JSON with other spacing or key
                // order does not match.
                if (request == "{\"type\":\"apprights\"}" && PluginAppRights != null)
                {
                    return PluginAppRights.Serialize();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        public string PluginGetExtension(string request)
        {
            return PluginInfo.GetExtension;
        }

        /// <summary>
        /// RootPath is the executing assembly's directory and FileLogPath is relative. LogLevel.Off
        /// turns file logging off and sets the trace level to Fatal instead of passing Off through.
        /// Exceptions are swallowed, so ShowWidget still opens the form if this setup fails.
        /// </summary>
        public static void ConfigureLogger(LogLevel logLevel)
        {
            try
            {
                var assemblyPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                LogoApp.Log.Tracing.NTraceBase<LogoApp.Log.Tracing.NTraceMsgPack, LogoApp.Log.NTrace>.RootPath = assemblyPath;
                LogoApp.Log.Tracing.NTraceBase<LogoApp.Log.Tracing.NTraceMsgPack, LogoApp.Log.NTrace>.TraceSettings = new LogoApp.Log.Tracing.NTraceSettings
                {
                    AutoFlush = true,
                    EnableFileLog = logLevel != LogLevel.Off,
                    FileLogPath = Path.Combine("LogoPayrollAppLogs", "log.txt"),
                    FileMaxCount = 10,
                    FileMaxSize = 10,
                    TraceLevel = (logLevel == LogLevel.Off ? LogLevel.Fatal : logLevel)
                };
                LogoApp.Common.Singleton<LogoApp.Log.NTrace>.Instance().Configure(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// This and the following interface members delegate to the Plugin* methods or read a
        /// PluginInfo field.
        /// </summary>
        public string ExecuteAction(string request)
        {
            return PluginExecuteAction(request);
        }

        public string GetApiKey(string request)
        {
            return PluginInfo.PluginApiKey;
        }

        public string GetConfig(string request)
        {
            return PluginGetConfig(request);
        }

        public string GetDescription()
        {
            return PluginInfo.PluginDescription;
        }        

        public string GetExtension(string request)
        {
            return PluginGetExtension(request);
        }

        public int GetVersion()
        {
            return PluginInfo.PluginVersion;
        }

        public string GetWidgets()
        {
            return JsonConvert.SerializeObject(PluginInfo.Widgets);
        }

        /// <summary>
        /// This must run before GetConfig or ShowWidget, which read _Host. The host is stored
        /// before AppHelper.Load, so it is kept even if Load throws.
        /// </summary>
        public void SetHost(LPlugin.LogoPluginHost host)
        {
            try
            {
                _Host = host;
                AppHelper.Instance().Load(host, _progId, _pluginServiceType);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Culture is set before FrmMain is constructed, so the form is built under tr UI culture
        /// and tr-TR formatting. Theme and logging are reconfigured on every call, then the form is
        /// placed under the host window and its handle is returned in the form PluginHelper builds.
        /// </summary>
        public string ShowWidget(string request)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("tr");
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("tr-TR");
            SetThemeInfo();
            ConfigureLogger(AppHelper.Instance().GetSettingsLogLevel());
            var frmApp = new FrmMain();
            SetParent(frmApp.Handle, ParseFormHandle(request));
            // This reads the static value that ParseFormHandle stored on the previous line, so the
            // two lines must keep this order.
            frmApp.MainERPFormHandleId = AppHelper.MainERPFormHandleId;
            frmApp.Show();
            return PluginHelper.GetPluginHandle(frmApp.Handle.ToString());
        }

        private void SetThemeInfo()
        {
            try
            {
                // These defaults depend on the service type and stay in place whenever the host's
                // theme lacks a color.
                if (_pluginServiceType == RestServiceType.LogoObjectsRestService)
                {
                    LogoBaseForm.DefaultThemeColor = "#9EC0CC";
                    LogoBaseForm.DefaultPassiveThemeColor = "#B1D7E6";
                }
                else
                {
                    LogoBaseForm.DefaultThemeColor = "#793635";
                    LogoBaseForm.DefaultPassiveThemeColor = "#BB9797";
                }
                // This needs _Host. Before SetHost the call throws, and the catch leaves the
                // default colors set above.
                string themeInfo = _Host.GetConfig("{\"type\":\"theme\"}");
                if (!String.IsNullOrEmpty(themeInfo))
                {
                    ThemeInfo = JsonConvert.DeserializeObject<JObject>(themeInfo);
                    if (ThemeInfo != null && ThemeInfo.GetValue("ActiveBorderColor") != null)
                    {
                        string colorCode = ThemeInfo["ActiveBorderColor"].ToString();
                        if (!String.IsNullOrEmpty(colorCode) && colorCode.Length > 0)
                        {
                             // Drops the first two characters of the host's value, so "AABBCCDD"
                             // becomes "#BBCCDD".
                             LogoBaseForm.DefaultThemeColor = $"#{colorCode.Substring(2)}"; //active color
                        }
                    }

                    if (ThemeInfo != null && ThemeInfo.GetValue("PassiveBorderColor") != null)
                    {
                        string colorCode = ThemeInfo["PassiveBorderColor"].ToString();
                        if (!String.IsNullOrEmpty(colorCode) && colorCode.Length > 0)
                        {
                            // The same two-character trim as the active color, applied to the
                            // passive color.
                            LogoBaseForm.DefaultPassiveThemeColor = $"#{colorCode.Substring(2)}"; //passive color
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the parent window id as a 64-bit integer under the key from
        /// PluginHelper.GetRequestParentTag. It also stores the id in AppHelper.MainERPFormHandleId
        /// before returning it. Invalid JSON or a missing key throws out of ShowWidget, since
        /// nothing here catches it.
        /// </summary>
        private static IntPtr ParseFormHandle(string request)
        {
            var jObject = JObject.Parse(request);
            var parentId = jObject[PluginHelper.GetRequestParentTag()].Value<Int64>();
            AppHelper.MainERPFormHandleId = new IntPtr(parentId);
            return AppHelper.MainERPFormHandleId;
        }
    }
}
