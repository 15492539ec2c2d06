/*
 * Tests the main payroll form end to end through its plugin entry point. ShowWidget opens the
 * form, and Services finds the opened form and reads its private controls by field name. The first
 * test checks the loaded lists, the right-click select and unselect menu, voucher output and the
 * reload after a tenant change. The second test sets the config before and after creating and
 * showing the plugin.
 */
using PayrollApp.Core;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LogoPayrollApp.Tests
{
    public class FrmMainTests
    {
        [Fact]
        public void Form_FillsTheListsAndMakesTheVoucher()
        {
            Services.Plugin().ShowWidget("{\"ParentHandle\":0}");
            var _Form = Services.Opened();
            var _Branches = Services.Field<CheckedListBox>(_Form, "chkBranchListBox");
            var _CostCenters = Services.Field<CheckedListBox>(_Form, "chkCostListBox");
            var _Output = Services.Field<RichTextBox>(_Form, "txtOutput");
            var _Button = Services.Field<Button>(_Form, "btnCreateVoucher");
            // A right click on the list opens its menu.
            var _RightClick = Message.Create(_CostCenters.Handle, 0x0205, IntPtr.Zero, IntPtr.Zero);
            // WndProc is protected, so reflection delivers the raw right-click message as if it
            // came from Windows, before each menu item is clicked.
            var _WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(new[] { "IY01 - Merkez", "IY02 - İzmir Fabrika" }, _Branches.Items.Cast<BranchDTO>().Select(x => x.Info));
            Assert.Equal(2, _CostCenters.Items.Count);
            Assert.Equal("2026 Kasım", Services.Field<ComboBox>(_Form, "cbPeriods").Text);

            _WndProc.Invoke(_CostCenters, new object[] { _RightClick });
            Services.Field<ToolStripMenuItem>(_Form, "PopSelectAll").PerformClick();
            Assert.Equal(2, _CostCenters.CheckedItems.Count);
            _WndProc.Invoke(_CostCenters, new object[] { _RightClick });
            Services.Field<ToolStripMenuItem>(_Form, "PopUnSelectAll").PerformClick();
            Assert.Empty(_CostCenters.CheckedItems);

            // With no branch checked and every cost center cleared, the expected output is the
            // no-records message.
            _Button.PerformClick();
            // The output arrives after the click returns, so the test polls until the text is no
            // longer empty.
            Services.WaitFor(() => _Output.Text != "");
            Assert.Equal("Aktarım yapılacak Kayıt bulunamadı", _Output.Text.Trim());

            _Branches.SetItemChecked(1, true);
            _Button.PerformClick();
            Services.WaitFor(() => _Output.Text != "");
            // The voucher number in the success message must be exactly 15 digits.
            Assert.Matches("^[0-9]{15} numaralı fiş oluşturuldu ve bordro servisine kaydedildi.$", _Output.Text.Trim());

            // The lists of a newly selected tenant are filled on the UI thread alone.
            Control.CheckForIllegalCrossThreadCalls = true;
            Services.Field<ComboBox>(_Form, "cbTenant").SelectedIndex = 1;
            // Waiting for one branch and an enabled button shows the reload for the second tenant
            // has finished.
            Services.WaitFor(() => _Branches.Items.Count == 1 && _Button.Enabled);
            Assert.Equal("IY01 - Manisa Depo", ((BranchDTO)_Branches.Items[0]).Info);
            _Form.Close();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Netsis_ShowsTheProjectCodeByErpParameter(bool projeKodu)
        {
            // When projeKodu is true, visibility can match only if AppType is read when the plugin
            // is created and ProjeKodu no later than ShowWidget.
            Services.Config["user"]["AppType"] = "Netsis";
            Services.Config["erp"]["ProjeKodu"] = projeKodu;
            var _Plugin = Services.Plugin();
            Services.Config["user"]["AppType"] = "Logo";
            _Plugin.ShowWidget("{\"ParentHandle\":0}");
            Services.Config["erp"]["ProjeKodu"] = false;
            var _Form = Services.Opened();
            Assert.All(new[] { "lblProjectCode", "txtProjectCode", "btnProjectCode" }, x => Assert.Equal(projeKodu, Services.Field<Control>(_Form, x).Visible));
            _Form.Close();
        }
    }
}
