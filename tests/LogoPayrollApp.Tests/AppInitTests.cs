/*
 * Tests the plug-in entry AppInit against the example host that Services starts once for all
 * tests. They cover the registration answers, the config read on SetHost, the tracing of OnEvent
 * and ExecuteAction at the chosen log level, the rolling of trace files, and the widget form that
 * ShowWidget opens. The tests share static state: the log file next to the test assembly, the
 * level last set by AppInit.ConfigureLogger, NTrace.TraceSettings and Services.Config. Tests that
 * change Config put the value back straight after the call that reads it, so later tests see the
 * host as loaded.
 */
using LogoPayrollApp.LogoApp;
using LogoPayrollApp.LogoApp.Common;
using LogoPayrollApp.LogoApp.Enums;
using LogoPayrollApp.LogoApp.Log;
using LogoPayrollApp.LogoApp.Log.Tracing;
using NAF.Plugin.UI;
using Newtonsoft.Json.Linq;
using PayrollApp.Core;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LogoPayrollApp.Tests
{
    public class AppInitTests
    {
        /// <summary>
        /// The log file these tests read. Tests delete it first when they need to tell whether a
        /// step writes anything at all.
        /// </summary>
        private static readonly string _LogFile = Path.Combine(Services.Folder, "LogoPayrollAppLogs", "log.txt");

        private static string ReadLog()
        {
            if (!File.Exists(_LogFile))
                return null;
            // Null for a missing file lets a test tell "nothing logged" from an empty log.
            // FileShare.ReadWrite lets the read open the file while the logger may still hold it
            // open for writing.
            using (var _Reader = new StreamReader(new FileStream(_LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return _Reader.ReadToEnd();
        }

        [Fact]
        public void Registration_GivesKeyDescriptionVersionAndWidget()
        {
            // No SetHost call here, so these registration answers are taken from an AppInit that
            // has no host.
            var _Plugin = new AppInit();
            Assert.Equal("{\"key\":\"\"}", _Plugin.GetApiKey(""));
            Assert.Equal(SharedLib.AppDescription, _Plugin.GetDescription());
            Assert.Equal(1, _Plugin.GetVersion());
            Assert.Equal("", _Plugin.GetExtension(""));

            // Single() also asserts that exactly one widget is offered.
            var _Widget = JArray.Parse(_Plugin.GetWidgets()).Single();
            Assert.Equal(new[] { SharedLib.AppTag, SharedLib.AppName, SharedLib.AppHeader, SharedLib.AppDescription },
                new[] { "tag", "name", "header", "description" }.Select(x => (string)_Widget[x]));
            // The image must be base64 that decodes to a 48 by 48 bitmap.
            using (var _Icon = new Bitmap(new MemoryStream(Convert.FromBase64String((string)_Widget["image"]))))
                Assert.Equal(new Size(48, 48), _Icon.Size);
            Assert.Equal(new[] { "ServisUrl", "Kullacı Adı", "Kullanıcı Şifre" }, _Widget["settings"].Select(x => (string)x["name"]));
        }

        [Fact]
        public void SetHost_ReadsUserConfig()
        {
            var _Plugin = Services.Plugin();
            // Services.Plugin() calls SetHost with the shared host, and the SharedLib singleton
            // then reports the Logo ERP type.
            Assert.Equal(PayrollIntegrationErpType.Logo, SharedLib.Instance().AppType);
            // No rights are set, so the rights request answers empty, as any other does.
            Assert.Equal("", _Plugin.GetConfig("{\"type\":\"apprights\"}"));
            Assert.Equal("LOGO", (string)AppInit.ConfigurationInfo["Username"]);
        }

        [Fact]
        public void OnEventAndExecuteAction_AreTracedAtTheLogLevel()
        {
            var _Plugin = Services.Plugin();
            AppInit.ConfigureLogger(LogLevel.Error);
            Assert.Equal("{}", _Plugin.OnEvent("{\"type\":\"below-level\"}"));
            AppInit.ConfigureLogger(LogLevel.Info);
            Assert.Equal("{}", _Plugin.OnEvent("{\"type\":\"saved\",\"data\":7}"));
            Assert.Equal("{}", _Plugin.ExecuteAction("{\"type\":\"refresh\"}"));
            // Input that is not JSON still gets the empty object as its answer.
            Assert.Equal("{}", _Plugin.OnEvent("no json"));

            // The log builds up across tests, so the checks use Contains rather than matching the
            // whole text.
            var _Log = ReadLog();
            Assert.Contains("[Info] OnEvent {\"type\":\"saved\",\"data\":7}", _Log);
            Assert.Contains("[Info] ExecuteAction {\"type\":\"refresh\"}", _Log);
            Assert.DoesNotContain("below-level", _Log);
        }

        [Fact]
        public void Trace_RollsAnOversizedFileAsideKeepingFileMaxCount()
        {
            // Starting from an empty folder makes the file count in the final check exact.
            var _Folder = Path.Combine(Services.Folder, "RollLogs");
            if (Directory.Exists(_Folder))
                Directory.Delete(_Folder, true);
            // Sets RootPath, which the settings below are relative to.
            AppInit.ConfigureLogger(LogLevel.Info);
            // FileMaxSize 0 puts every existing file over the limit, so each line lands in a fresh
            // file. FileMaxCount 2 keeps two rolled files: after line-0 to line-3, line-0's file
            // is gone, line-1 and line-2 stay rolled, and line-3 is in log.txt.
            NTrace.TraceSettings = new NTraceSettings { AutoFlush = true, EnableFileLog = true, FileLogPath = Path.Combine("RollLogs", "log.txt"), FileMaxCount = 2, FileMaxSize = 0, TraceLevel = LogLevel.Info };
            for (int i = 0; i < 4; i++)
            {
                // The check orders rolled files by name and expects write order; the pause between
                // rolls keeps successive files apart in time.
                Thread.Sleep(5);
                Singleton<NTrace>.Instance().Configure(true);
                Singleton<NTrace>.Instance().Write(LogLevel.Info, "line-" + i);
            }
            // Resets the logger to its usual file for later tests. In the check, the last
            // space-separated word of each file is its message: rolled files in name order come
            // first, then the current log.txt.
            AppInit.ConfigureLogger(LogLevel.Info);
            // Each file holds one line; the oldest rolled file, with line-0, is deleted.
            Assert.Equal(new[] { "line-1", "line-2", "line-3" }, Directory.GetFiles(_Folder, "log.*.txt").OrderBy(x => x).Concat(new[] { Path.Combine(_Folder, "log.txt") })
                .Select(x => File.ReadAllText(x).Trim().Split(' ').Last()));
        }

        [Fact]
        public void ShowWidget_OpensFormInHostThemeAndLogLevel()
        {
            var _Plugin = Services.Plugin();
            File.Delete(_LogFile);
            // The host gives the colour as ARGB hex. The expected "#123456" shows the alpha byte
            // dropped and a '#' added before it becomes the form's active theme colour.
            Services.Config["theme"]["ActiveBorderColor"] = "FF123456";
            var _Reply = _Plugin.ShowWidget("{\"ParentHandle\":0}");
            Services.Config["theme"]["ActiveBorderColor"] = "FF9EC0CC";
            // Opened waits until btnCreateVoucher is enabled, so the checks below run on a form
            // with loaded filters.
            var _Form = Services.Opened();
            // The reply carries the opened form's window handle, in the host's handle message
            // shape.
            Assert.Equal("{\"Handle\":\"" + _Form.Handle + "\"}", _Reply);
            Assert.Equal(SharedLib.AppDescription, _Form.FormCaption);
            Assert.Equal("#123456", LogoBaseForm.DefaultThemeColor);
            Assert.Equal("#B1D7E6", LogoBaseForm.DefaultPassiveThemeColor);
            Assert.NotNull(ReadLog());

            var _Tenant = Services.Field<ComboBox>(_Form, "cbTenant");
            // OnKeyDown is protected, so it is called through reflection. Calling it on the form
            // tests the form's own key handling, not the combo box's.
            var _OnKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            _Form.ActiveControl = _Tenant;
            // Tab from the tenant box moves focus to the workplace list, and Shift+Tab moves it
            // back.
            _OnKeyDown.Invoke(_Form, new object[] { new KeyEventArgs(Keys.Tab) });
            Assert.Same(Services.Field<CheckedListBox>(_Form, "chkBranchListBox"), _Form.ActiveControl);
            _OnKeyDown.Invoke(_Form, new object[] { new KeyEventArgs(Keys.Tab | Keys.Shift) });
            Assert.Same(_Tenant, _Form.ActiveControl);
            _Form.Close();

            File.Delete(_LogFile);
            // With LogLevel Off in the host settings at ShowWidget time, nothing is logged. That
            // holds even for the OnEvent after the setting returns to Info, so the level read when
            // the widget opened stays in force.
            Services.Config["settings"]["LogLevel"] = "Off";
            _Plugin.ShowWidget("{\"ParentHandle\":0}");
            Services.Config["settings"]["LogLevel"] = "Info";
            _Plugin.OnEvent("{\"type\":\"saved\"}");
            Services.Opened().Close();
            Assert.Null(ReadLog());
        }
    }
}
