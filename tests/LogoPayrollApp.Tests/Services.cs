using Newtonsoft.Json.Linq;
using PayrollApp.Core;
using Stubs;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LogoPayrollApp.Tests
{
    /// <summary>
    /// The example host with the ERP's REST stand-in, and the payroll service replacement, started once for all tests.
    /// </summary>
    public static class Services
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(Services).Assembly.Location);
        public static readonly JObject Config = JObject.Parse(File.ReadAllText(Path.Combine(Folder, "host.json")));
        public static readonly ErpHost Host = new ErpHost(Config);
        public static readonly PayrollService Payroll = new PayrollService(PayrollService.DefaultPrefix, Path.Combine(Folder, "payroll.json"));

        public static AppInit Plugin()
        {
            var _Plugin = new AppInit();
            _Plugin.SetHost(Host);
            return _Plugin;
        }

        /// <summary>
        /// The ERP params as FrmMain builds them from the host, so far as the ERP's REST service reads them.
        /// </summary>
        public static JObject ErpParams()
        {
            return new JObject { { "TrustedKey", Config["trustedkey"]["key"] } };
        }

        public static PayrollManager Manager(string password)
        {
            return new PayrollManager(new PayrollIntegrationSetting { ServiceAdr = (string)Config["widgets"]["LogoPayrollApp"]["settings"][0]["value"], UserName = "bordro", UserPwd = password }, ErpParams());
        }

        /// <summary>
        /// Pumps the form's messages until the condition holds, and a little longer for the worker's last calls.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            var _End = DateTime.Now.AddSeconds(30);
            for (int i = 0; i < 10; i += condition() ? 1 : 0)
            {
                Assert.True(DateTime.Now < _End, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The form that ShowWidget opened, once its filters are loaded.
        /// </summary>
        public static FrmMain Opened()
        {
            var _Form = Application.OpenForms.OfType<FrmMain>().Single();
            WaitFor(() => Field<Button>(_Form, "btnCreateVoucher").Enabled);
            return _Form;
        }
    }
}
