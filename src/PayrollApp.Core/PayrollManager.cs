/*
 * Pairs a JsonRestClient on the payroll service with the ErpIntegrator built from the same
 * setting. LoginPayroll has to succeed first, since it stores the user info and the bearer token
 * that the tenant calls need. A failed login is reported through OnNotifyMe and returns false,
 * while the other calls throw HttpRequestException on a non-success status. Saving a voucher
 * number against a report's requestId also notifies. Dispose releases both clients.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace PayrollApp.Core
{
    /// <summary>
    /// The payroll web service: login, the tenant's lists and the cost-centre distribution report.
    /// </summary>
    public class PayrollManager : IDisposable
    {
        private readonly PayrollIntegrationSetting _Setting;
        private readonly JsonRestClient _Client;

        /// <summary>
        /// Handlers get a message string as the argument.
        /// </summary>
        public event Action<object> OnNotifyMe;

        public PayrolUserInfo PayrolUserInfo { get; private set; }
        public ErpIntegrator ErpIntegrator { get; private set; }

        public PayrollManager(PayrollIntegrationSetting setting, JObject erpParams)
        {
            _Setting = setting;
            _Client = new JsonRestClient(setting.ServiceAdr);
            // For Netsis this already logs in to the ERP service, so the constructor can throw.
            ErpIntegrator = new ErpIntegrator(setting.ErpType, erpParams);
        }

        public bool LoginPayroll()
        {
            var _Status = _Client.Send(HttpMethod.Post, "login", new JObject { { "userName", _Setting.UserName }, { "password", _Setting.UserPwd } }, out var _Answer);
            if (!JsonRestClient.IsSuccess(_Status))
            {
                OnNotifyMe?.Invoke("Bordro servisine giriş yapılamadı: " + JsonRestClient.Message(_Answer));
                return false;
            }
            // PayrolUserInfo stays null until a login succeeds.
            PayrolUserInfo = _Answer.ToObject<PayrolUserInfo>();
            _Client.Token = PayrolUserInfo.token;
            return true;
        }

        public List<BranchDTO> GetBranchList(Tenant tenant)
        {
            // A tenantId of 7 gives the path tenants/7/branches under ServiceAdr.
            return _Client.Send<List<BranchDTO>>(HttpMethod.Get, $"tenants/{tenant.tenantId}/branches");
        }

        public List<CostCenterDTO> GetCostCenterList(Tenant tenant)
        {
            return _Client.Send<List<CostCenterDTO>>(HttpMethod.Get, $"tenants/{tenant.tenantId}/costcenters");
        }

        public List<PeriodDTO> GetPeriodList(Tenant tenant)
        {
            return _Client.Send<List<PeriodDTO>>(HttpMethod.Get, $"tenants/{tenant.tenantId}/periods");
        }

        public ResponseIntegrationData GetCostCenterDistributionReportForIntegration(Tenant tenant, RequestForIntegration request)
        {
            return _Client.Send<ResponseIntegrationData>(HttpMethod.Post, $"tenants/{tenant.tenantId}/distribution", request);
        }

        /// <summary>
        /// The earlier reports of the request's period that share a workplace with it.
        /// </summary>
        public List<ResponseIntegrationCheck> CheckCostCenterDistributionReportForIntegration(Tenant tenant, RequestForIntegration request)
        {
            // Posts the same request as the report call, to the check path beside it.
            return _Client.Send<List<ResponseIntegrationCheck>>(HttpMethod.Post, $"tenants/{tenant.tenantId}/distribution/check", request);
        }

        public void SaveCostCenterDistributionReportForIntegration(Tenant tenant, string requestId, string voucherNo)
        {
            _Client.Send<JObject>(HttpMethod.Post, $"tenants/{tenant.tenantId}/distribution/{requestId}/voucher", new JObject { { "voucherNo", voucherNo } });
            // Runs only after the service has accepted the number, since a failed Send<T> throws
            // first.
            OnNotifyMe?.Invoke(voucherNo + " numaralı fiş oluşturuldu ve bordro servisine kaydedildi.");
        }

        public void Dispose()
        {
            _Client.Dispose();
            ErpIntegrator.Dispose();
        }
    }
}
