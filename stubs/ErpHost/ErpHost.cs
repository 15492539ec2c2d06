// Example host standing in for the ERP program: it loads the plug-in by its ProgId, answers its GetConfig from
// host.json, shows its widgets, sends an event when one opens and an action when its window closes, and does
// the ERP's part of ExecuteAction (lookups and voucher display).
using LPlugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Stubs
{
    public class ErpHost : LogoPluginHost
    {
        private readonly JObject _Config;

        public ErpRestService Rest { get; private set; }

        public ErpHost(JObject config)
        {
            _Config = config;
            Rest = new ErpRestService((string)config["trustedkey"]["key"], (JObject)config["erp"]);
        }

        [STAThread]
        public static void Main(string[] args)
        {
            var _Host = new ErpHost(JObject.Parse(File.ReadAllText(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "host.json"))));
            var _Plugin = (ILogoPlugin)Assembly.LoadFrom(Path.GetFullPath(args[0])).CreateInstance("LogoPayrollApp.AppInit");
            _Plugin.SetHost(_Host);
            Console.WriteLine($"{_Plugin.GetDescription()} v{_Plugin.GetVersion()} {_Plugin.GetApiKey("")} extension:{_Plugin.GetExtension("")} apprights:{_Plugin.GetConfig("{\"type\":\"apprights\"}")}");
            var _Main = new Form { Text = _Plugin.GetDescription(), Width = 500, Height = 150 };
            var _Widgets = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (var _Widget in JArray.Parse(_Plugin.GetWidgets()))
            {
                var _Button = new Button { Text = (string)_Widget["header"], AutoSize = true };
                _Button.Click += (sender, e) =>
                {
                    var _Reply = _Plugin.ShowWidget("{\"ParentHandle\":" + _Main.Handle + "}");
                    _Plugin.OnEvent(new JObject { { "type", "widgetshown" }, { "data", JObject.Parse(_Reply) } }.ToString(Formatting.None));
                };
                _Widgets.Controls.Add(_Button);
            }
            _Main.Controls.Add(_Widgets);
            _Main.FormClosing += (sender, e) => _Plugin.ExecuteAction("{\"type\":\"close\"}");
            Application.Run(_Main);
        }

        public string GetConfig(string request)
        {
            var _Request = JObject.Parse(request);
            var _Type = (string)_Request["type"];
            var _Answer = _Type == "widget" ? _Config["widgets"][(string)_Request["tag"]] : _Config[_Type];
            return _Answer?.ToString(Formatting.None) ?? "";
        }

        public string ExecuteAction(string request)
        {
            var _Request = JObject.Parse(request);
            if ((string)_Request["type"] == "lookup")
                return new JObject { { "result_Data", LookUp(_Request["lookup"]) } }.ToString(Formatting.None);
            if ((string)_Request["type"] == "openform")
            {
                var _Params = _Request["params"];
                var _Voucher = _Params.Select(x => Rest.FindVoucher((string)x)).FirstOrDefault(x => x != null);
                MessageBox.Show((_Voucher ?? _Params).ToString(), "ERP Fiş");
            }
            return "{}";
        }

        /// <summary>
        /// Lists the rows of the lookup's view; gives the picked row's value in column ReturnIndex (1-based), or "".
        /// </summary>
        private string LookUp(JToken lookUp)
        {
            using (var _Form = new Form { Text = (string)lookUp["LookUpCation"], Width = 420, Height = 300 })
            {
                var _List = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
                foreach (var _Field in lookUp["LookUpFields"])
                    _List.Columns.Add((string)_Field["FieldCaption"], 190);
                foreach (var _Row in _Config["views"][(string)lookUp["ViewName"]])
                    _List.Items.Add(new ListViewItem(_Row.Values<string>().ToArray()));
                var _Ok = new Button { Text = "Seç", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                _List.DoubleClick += (sender, e) => _Form.DialogResult = DialogResult.OK;
                _Form.Controls.Add(_List);
                _Form.Controls.Add(_Ok);
                if (_Form.ShowDialog() != DialogResult.OK || _List.SelectedItems.Count == 0)
                    return "";
                return _List.SelectedItems[0].SubItems[(int)lookUp["ReturnIndex"] - 1].Text;
            }
        }
    }
}
