/*
 * Drives a payroll-to-ERP transfer screen: the user picks a tenant, branches, cost centers, a
 * payroll period and, for some ERP types, a project code, then creates a voucher from the payroll
 * data. The constructor reads settings and ERP connection values and builds the shared
 * PayrollManager. When the form is first shown, a worker thread logs in, binds the tenants, and
 * FillCombos loads the other lists in parallel. A create click builds a RequestForIntegration on
 * the UI thread and then runs check, fetch, MakeIntegration and save on a worker thread. The
 * manager's messages go to txtOutput.
 */
using Newtonsoft.Json.Linq;
using LogoPayrollApp.LogoApp;
using NAF.Plugin.UI;
using NAF.Plugin;
using PayrollApp.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace LogoPayrollApp
{
    [DesignerCategory("form")]

    public partial class FrmMain : LogoBaseForm
    {
        /// <summary>
        /// Filled by GetPayrolEntegrationSettings before the manager is built; its ErpType picks
        /// the project-code visibility and whether OpenForm shows anything.
        /// </summary>
        PayrollIntegrationSetting _PayrollIntegrationSetting;
        PayrollManager _PayrollManager;
        /// <summary>
        /// The tenant whose lists are shown. The selection handler sets it on the UI thread, and
        /// worker threads in FillCombos and DoIntegration read it.
        /// </summary>
        public Tenant _Tenant;
        // One tenant's lists load at a time; a later selection waits and then loads the tenant picked last.
        readonly object _FillCombosLock = new object();

        public FrmMain()
        {
            InitializeComponent();
            // Worker threads in DoIntegration and appendOutput set control properties
            // directly. This turns off the check that would otherwise throw
            // InvalidOperationException for those cross-thread calls.
            CheckForIllegalCrossThreadCalls = false;
            SetMainFormHandle();
            FormCaption = SharedLib.AppDescription;
            // Inputs stay disabled until the first successful FillCombos enables them.
            UIControlEnable(false);
            // Must run before the PayrollManager is constructed and before UIControlVisiblity,
            // because both read _PayrollIntegrationSetting.
            GetPayrolEntegrationSettings();
            var _ErpParams = GetErpInfo();

            _PayrollManager = new PayrollManager(_PayrollIntegrationSetting, _ErpParams);
            _PayrollManager.OnNotifyMe += _PayrollManager_OnNotifyMe;

            // Runs after the manager exists, because the Netsis case reads the manager's
            // ErpParams.
            UIControlVisiblity();
        }

        /// <summary>
        /// Can be raised on a worker thread; appendOutput then writes to txtOutput without
        /// marshalling.
        /// </summary>
        private void _PayrollManager_OnNotifyMe(object data)
        {
            appendOutput(data.ToString());
        }
        /// <summary>
        /// Uses Invoke so worker threads can call it. Invoke blocks the caller until the UI thread
        /// has shown or hidden the spinner and switched the cursor.
        /// </summary>
        private void SetLoading(bool displayLoader)
        {
            if (displayLoader)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    picLoader.Visible = true;
                    this.Cursor = Cursors.WaitCursor;
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    picLoader.Visible = false;
                    this.Cursor = Cursors.Default;
                }));
            }
        }
        /// <summary>
        /// Runs on the UI thread. The list reload goes to a pool thread, and FillCombos catches and
        /// shows its own errors. This catch only sees failures to start the task.
        /// </summary>
        private void CbTenant_SelectedValueChanged(object sender, EventArgs e)
        {
            _Tenant = cbTenant.SelectedItem as Tenant;
            try
            {
                Task.Run(() => { FillCombos(); });
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Runs on a pool thread started from FrmMain_Shown, so every touch of cbTenant goes
        /// through Invoke. If login fails, the inputs stay disabled and no lists load.
        /// </summary>
        private void initUI()
        {
            try
            {
                SetLoading(true);

                if (_PayrollManager.LoginPayroll())
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        cbTenant.DataSource = (_PayrollManager.PayrolUserInfo.tenantList);
                        cbTenant.DisplayMember = "description";
                        cbTenant.ValueMember = "tenantId";
                        // Subscribed only after DataSource is set, so binding the tenant list does
                        // not start a reload through this handler.
                        cbTenant.SelectedValueChanged += CbTenant_SelectedValueChanged;
                        // With an empty tenant list, setting index 0 throws
                        // ArgumentOutOfRangeException. The catch below then keeps the inputs
                        // disabled and shows the message.
                        cbTenant.SelectedIndex = 0;
                    }));

                    // Loads the first tenant's lists directly on this worker thread. A reload
                    // started by the selection handler waits on _FillCombosLock.
                    FillCombos();
                }
                else
                    UIControlEnable(false);
            }
            catch (Exception ex)
            {
                UIControlEnable(false);
                ShowError(ex);
            }
            finally
            {
                SetLoading(false);
            }
        }

        /// <summary>
        /// Fetches branches, cost centers and periods concurrently, one pool task each. Each task
        /// fills its own control through Invoke. Controls are re-enabled only after all three
        /// finish. It must not run on the UI thread, because WaitAll would then block the Invoke
        /// calls it waits on.
        /// </summary>
        private void FillCombos()
        {
            Monitor.Enter(_FillCombosLock);
            try
            {
                SetLoading(true);
                this.Invoke(new MethodInvoker(() =>
                {
                    // On the first load _Tenant may still be unset, so the current combo selection
                    // is used instead.
                    if (_Tenant.isNotAssigned()) _Tenant = cbTenant.SelectedItem as Tenant;
                    UIControlEnable(false);
                }));


                List<Task> tasks = new List<Task>();

                var _BranchfTask = Task.Run(() =>
                    {
                        var _BranchList = _PayrollManager.GetBranchList(_Tenant);
                        // The list is filled on the UI thread, which owns it.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            chkBranchListBox.Items.Clear();
                            chkBranchListBox.DisplayMember = "Info";
                            chkBranchListBox.ValueMember = "id";

                            foreach (var _iBranch in _BranchList)
                            {
                                chkBranchListBox.Items.Add(_iBranch);
                            }
                        }));
                    });
                tasks.Add(_BranchfTask);

                var _CostCenterTask = Task.Run(() =>
                {
                    var _CostCenterList = _PayrollManager.GetCostCenterList(_Tenant);
                    this.Invoke(new MethodInvoker(() =>
                    {
                        chkCostListBox.Items.Clear();
                        chkCostListBox.DisplayMember = "title";
                        chkCostListBox.ValueMember = "id";
                        foreach (var _iCost in _CostCenterList)
                        {
                            chkCostListBox.Items.Add(_iCost);
                        }
                    }));
                });
                tasks.Add(_CostCenterTask);

                var _PeriodTask = Task.Run(() =>
                    {
                        // Sorted newest first by startDate. Binding the list then preselects the
                        // most recent period.
                        var _PeriodList = _PayrollManager.GetPeriodList(_Tenant).OrderByDescending(x => x.startDate).ToList();
                        this.Invoke(new MethodInvoker(() =>
                        {
                            cbPeriods.DataSource = _PeriodList;
                            cbPeriods.DisplayMember = "description";
                            cbPeriods.ValueMember = "id";
                        }));
                    });
                tasks.Add(_PeriodTask);

                // If any fetch throws, WaitAll raises an AggregateException. The enable step is
                // skipped, so the inputs stay disabled, and the catch shows the error.
                Task.WaitAll(tasks.ToArray());

                this.Invoke(new MethodInvoker(() => UIControlEnable(true)));
                SetLoading(false);
            }


            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                SetLoading(false);
                // Released in finally so a failed load does not block the next tenant selection.
                Monitor.Exit(_FillCombosLock);
            }
        }

        /// <summary>
        /// Sets Enabled directly, with no Invoke. It is called from the UI thread and also from the
        /// worker thread in DoIntegration.
        /// </summary>
        private void UIControlEnable(bool Value)
        {
            chkBranchListBox.Enabled = Value;
            chkCostListBox.Enabled = Value;
            cbPeriods.Enabled = Value;
            chkCumulateByBranch.Enabled = Value;
            chkCumulateByCostCenter.Enabled = Value;
            btnCreateVoucher.Enabled = Value;
            txtProjectCode.Enabled = Value;
            btnProjectCode.Enabled = Value;
        }

        /// <summary>
        /// Logo always hides the project-code row. Netsis shows it only when the ERP parameter
        /// ProjeKodu is true. Any other ERP type keeps the designer's visibility.
        /// </summary>
        private void UIControlVisiblity()
        {
            switch (_PayrollIntegrationSetting.ErpType)
            {
                case PayrollIntegrationErpType.Logo:
                    {
                        lblProjectCode.Visible = false;
                        txtProjectCode.Visible = false;
                        btnProjectCode.Visible = false;
                    }
                    break;
                case PayrollIntegrationErpType.Netsis:
                    {
                        var _ProjeKoduVisible = (bool)_PayrollManager.ErpIntegrator.ErpParams["ProjeKodu"];

                        lblProjectCode.Visible = _ProjeKoduVisible;
                        txtProjectCode.Visible = _ProjeKoduVisible;
                        btnProjectCode.Visible = _ProjeKoduVisible;
                        break;
                    }
            }
        }

        /// <summary>
        /// Looks settings up by exact name. The first match wins, and a missing entry becomes an
        /// empty string rather than null.
        /// </summary>
        private void GetPayrolEntegrationSettings()
        {
            var _Settings = AppHelper.Instance().GetSettingsConfig(SharedLib.AppTag);
            _PayrollIntegrationSetting = new PayrollIntegrationSetting();
            _PayrollIntegrationSetting.ServiceAdr = _Settings.settings.Where(x => x.name == "ServisUrl").FirstOrDefault()?.value ?? string.Empty;
            _PayrollIntegrationSetting.UserName = _Settings.settings.Where(x => x.name == "Kullacı Adı").FirstOrDefault()?.value ?? string.Empty;
            _PayrollIntegrationSetting.UserPwd = _Settings.settings.Where(x => x.name == "Kullanıcı Şifre").FirstOrDefault()?.value ?? string.Empty;
            _PayrollIntegrationSetting.ErpType = SharedLib.Instance().AppType;
        }

        /// <summary>
        /// If reading the ERP main window handle throws, the error is swallowed and
        /// MainERPFormHandleId keeps its previous value.
        /// </summary>
        private void SetMainFormHandle()
        {
            try
            {

                MainERPFormHandleId = AppHelper.MainERPFormHandleId;

            }
            catch
            {

            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees Tab before its controls. Shift+Tab moves focus back;
        /// any other Tab combination, including Ctrl+Shift+Tab, moves forward.
        /// </summary>
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (e.Modifiers == Keys.Shift)
                    ProcessTabKey(false);
                else
                    ProcessTabKey(true);
            }
        }

        /// <summary>
        /// Login and list loading can be slow, so they run on a pool thread and the form stays
        /// responsive after its first display.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            try
            {
                Task.Run(() =>
                {
                    initUI();
                }
                );
               

            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// The request is built here on the UI thread, because it reads checked items and control
        /// states. Only the ERP work runs on the pool thread. The output box is cleared on each
        /// click.
        /// </summary>
        private void btnGetRecords_Click(object sender, EventArgs e)
        {
            txtOutput.Clear();
            try
            {

                var _RequestForIntegration = GetRequestForIntegration();
                Task.Run(() =>
                                {
                                    DoProgressForIntegration(_RequestForIntegration);
                                });


            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }


        /// <summary>
        /// Called from worker threads as well as the UI thread. Each message goes on its own line,
        /// and the caret is scrolled so the latest line stays visible.
        /// </summary>
        private void appendOutput(string msg)
        {
            txtOutput.AppendText(msg + "\r\n");
            txtOutput.ScrollToCaret();
        }

        /// <summary>
        /// Re-enters itself on the UI thread through Invoke when called from a worker. Only for
        /// Netsis does it open the created voucher, passing the result's Ay_Kodu and Fisno values
        /// in that order.
        /// </summary>
        private void OpenForm(object Data)
        {
            if (InvokeRequired)
            {
                this.Invoke(new Action<object>(OpenForm), new object[] { Data });
            }
            else
            {
                if (Data.isAssigned())
                {
                    if (_PayrollIntegrationSetting.ErpType == PayrollIntegrationErpType.Netsis)
                    {
                        var data = Data as JObject;

                        var _FisParam = new List<string>();
                        _FisParam.Add(data["Ay_Kodu"].ToString());
                        _FisParam.Add(data["Fisno"].ToString());

                        AppHelper.Instance().OpenNetsisForm((int)NetsisFormService.SERVIS_TAHAKKUK_FISI, (int)NetsisFormEventsEx.DisplayRecord, _FisParam);

                    }
                }
            }
        }

        /// <summary>
        /// DoIntegration contains no await, so its body runs to completion on this worker thread
        /// and .Result returns its finished value. A failure message goes to the output box.
        /// </summary>
        private void DoProgressForIntegration(RequestForIntegration _RequestForIntegration)
        {
            var _Result = DoIntegration(_RequestForIntegration).Result;

            if (_Result.IsSuccess)
            {
                OpenForm(_Result.Data);
            }
            else
                appendOutput(_Result.ExceptionMsg);
        }

        /// <summary>
        /// Returns true to proceed. The payroll side lists report entries, and those with a voucher
        /// number are checked against the ERP. If none have a number, the ERP is not queried and
        /// the result is true. If the ERP already holds any of them, a Yes/No box lists them and No
        /// cancels the transfer.
        /// </summary>
        private bool DoChekIntegration(RequestForIntegration _RequestForIntegration)
        {
            var _ResponseIntegrationCheck = _PayrollManager.CheckCostCenterDistributionReportForIntegration(_Tenant, _RequestForIntegration);


            var _ChechVoucherNoList = _ResponseIntegrationCheck.Where(x => x.voucherNo.isAssigned()).Select(t => t.voucherNo).ToList();
            List<string> _ExisVoucherNoList = null;
            if (_ChechVoucherNoList.HasItems())
            {
                _ExisVoucherNoList = _PayrollManager.ErpIntegrator.isVoucherNoExist(_ChechVoucherNoList);
            }


            if (_ExisVoucherNoList.isAssigned() && _ExisVoucherNoList.Count > 0)
            {
                string message = "Daha önceden " + _RequestForIntegration.period.description + "  için" + Environment.NewLine +
                                string.Join(Environment.NewLine, _ExisVoucherNoList) + "  Fiş oluşturulmuştur. Yeni fiş oluşturmak istiyor musunuz ? ";
                string caption = "";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result;
                result = MessageBox.Show(message, caption, buttons, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    return true;
                }
                else
                    return false;
            }
            else return true;

        }

        /// <summary>
        /// Order: disable inputs, confirm duplicates, fetch the report data, send it to the ERP,
        /// then on success record the voucher number. A declined confirmation and an empty data set
        /// return the same failure message. The finally block re-enables the inputs on every path.
        /// </summary>
        private async Task<PayrollApp.Core.IErpIntegratorResult> DoIntegration(RequestForIntegration _RequestForIntegration)
        {
            try
            {
                SetLoading(true);
                UIControlEnable(false);


                if (DoChekIntegration(_RequestForIntegration))
                {
                    var _ResponseIntegrationData = GetIntegrationData(_RequestForIntegration);
                    if (_ResponseIntegrationData.isAssigned() && _ResponseIntegrationData.IntegrationDatas.HasItems())
                    {
                        // The text box is read even when the row is hidden for Logo. RefCode is
                        // sent empty.
                        _ResponseIntegrationData.ProjectCode = txtProjectCode.Text;
                        _ResponseIntegrationData.RefCode = "";

                        var _Result = _PayrollManager.ErpIntegrator.MakeIntegration(_ResponseIntegrationData);
                        if (_Result.IsSuccess)
                        {
                            // Stores the new ERP voucher number against the report's requestId on
                            // the payroll side.
                            _PayrollManager.SaveCostCenterDistributionReportForIntegration(_Tenant, _ResponseIntegrationData.requestId, _Result.voucherNo);
                        }

                        return _Result;
                    }
                    return new ErpIntegrationResult() { IsSuccess = false, ExceptionMsg = "Aktarım yapılacak Kayıt bulunamadı" };
                }
                return new ErpIntegrationResult() { IsSuccess = false, ExceptionMsg = "Aktarım yapılacak Kayıt bulunamadı" };


            }
            catch (Exception ex)
            {
                // The error is shown in a dialog and also returned, so DoProgressForIntegration
                // writes the same message to the output box.
                ShowError(ex);
                return new ErpIntegrationResult() { IsSuccess = false, ExceptionMsg = ex.Message };
            }
            finally
            {
                SetLoading(false);
                UIControlEnable(true);
            }
        }
        private ResponseIntegrationData GetIntegrationData(RequestForIntegration _RequestForIntegration)
        {


            return _PayrollManager.GetCostCenterDistributionReportForIntegration(_Tenant, _RequestForIntegration);

        }

        /// <summary>
        /// Unchecked lists give empty id lists. Period is null if no period is selected, because
        /// the as-cast yields null.
        /// </summary>
        private RequestForIntegration GetRequestForIntegration()
        {
            var _RequestForIntegration = new RequestForIntegration();
            _RequestForIntegration.cumulateByBranch = chkCumulateByBranch.Checked;
            _RequestForIntegration.cumulateByCostCenter = chkCumulateByCostCenter.Checked;
            foreach (BranchDTO iBranch in chkBranchListBox.CheckedItems)
            {
                _RequestForIntegration.branchIdList.Add(iBranch.id);
            }
            foreach (CostCenterDTO iCost in chkCostListBox.CheckedItems)
            {
                _RequestForIntegration.costCenterIdList.Add(iCost.id);
            }
            _RequestForIntegration.period = cbPeriods.SelectedItem as PeriodDTO;

            return _RequestForIntegration;

        }

        private void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Builds the parameter object handed to PayrollManager, with keys taken from the host's
        /// trust key, connection settings and user settings. ErpUserPass is always sent empty.
        /// JObject.Add throws on a repeated key, so every key must stay distinct.
        /// </summary>
        private JObject GetErpInfo()
        {

            var _Key = AppHelper.Instance().GetNetsisTrustedUpkey();
            var _UserConfig = AppHelper.Instance().GetUserConfig();
            var _ConnectionConfig = AppHelper.Instance().GetConnectionConfig();

            var _ErpParams = new JObject();
            _ErpParams.Add("TrustedKey", _Key);
            _ErpParams.Add("dbType", _ConnectionConfig.DBType);
            _ErpParams.Add("dbname", _ConnectionConfig.dbname);
            _ErpParams.Add("dbusername", _ConnectionConfig.username);
            _ErpParams.Add("dbuserpwd", _ConnectionConfig.password);

            _ErpParams.Add("ErpUsername", _UserConfig.Username);
            _ErpParams.Add("ErpUserPass", "");
            _ErpParams.Add("ErpBranch", _UserConfig.Branch);
            _ErpParams.Add("SSOToken", _UserConfig.SSOToken);
            return _ErpParams;

        }

        /// <summary>
        /// Opens the host's lookup over the named view with two columns and return index 1. The
        /// JSON reply's result_Data value becomes the project code text.
        /// </summary>
        private void btnProjectCode_Click(object sender, EventArgs e)
        {
            var _LookUp = new LogoApp.Models.NetsisNetLookUp();
            _LookUp.LookUpFields.Add(new LogoApp.Models.NetsisLookUpFields() { FieldCaption = "PROJE_KODU", FieldName = "PROJE_KODU", FieldType = 0 });
            _LookUp.LookUpFields.Add(new LogoApp.Models.NetsisLookUpFields() { FieldCaption = "PROJE_ACIKLAMA", FieldName = "PROJE_ACIKLAMA", FieldType = 0 });
            _LookUp.LookUpCation = "Proje kodu Rehberi";
            _LookUp.ReturnIndex = 1;
            _LookUp.ViewName = "PROJE_EKR";

            dynamic _jsonDat = JObject.Parse(AppHelper.Instance().OpenLookUp(_LookUp));
            txtProjectCode.Text = _jsonDat.result_Data;


        }

        /// <summary>
        /// The manager is disposed when the form closes.
        /// </summary>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
           _PayrollManager.Dispose();
        }

        /// <summary>
        /// Both checked lists share PopupMenu. SourceControl is the list the menu was opened on, so
        /// only that list is checked or cleared.
        /// </summary>
        private void PopSelectAll_Click(object sender, EventArgs e)
        {
            var _CheckedListBox = PopupMenu.SourceControl as CheckedListBox;
            _CheckedListBox.CheckAll(true);
        }

        private void PopUnSelectAll_Click(object sender, EventArgs e)
        {
            var _CheckedListBox = PopupMenu.SourceControl as CheckedListBox;
            _CheckedListBox.CheckAll(false);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            var _FisParam = new List<string>();
            _FisParam.Add("4");
            _FisParam.Add("000000000000003");
            AppHelper.Instance().OpenNetsisForm((int)NetsisFormService.SERVIS_TAHAKKUK_FISI, (int)NetsisFormEventsEx.DisplayRecord, _FisParam);
        }
    }
}
