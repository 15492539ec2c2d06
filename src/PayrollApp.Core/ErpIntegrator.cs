/*
 * Keeps one JsonRestClient on the ERP service's fixed local address and logs in once per instance.
 * Authorize posts ErpParams to token and sets the returned access_token as the bearer token. For
 * Netsis the constructor logs in at once and adds the service's ProjeKodu to ErpParams; for other
 * types the first voucher call logs in. Dispose releases the client.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace PayrollApp.Core
{
    /// <summary>
    /// Turns a distribution report into an accounting voucher through the ERP's REST service.
    /// </summary>
    public class ErpIntegrator : IDisposable
    {
        // The ERP's REST service runs beside the ERP.
        public const string ErpRestServiceAdr = "http://localhost:7070/api/";

        private readonly PayrollIntegrationErpType _ErpType;
        private readonly JsonRestClient _Client = new JsonRestClient(ErpRestServiceAdr);
        private bool _Authorized;

        public JObject ErpParams { get; private set; }

        public ErpIntegrator(PayrollIntegrationErpType erpType, JObject erpParams)
        {
            _ErpType = erpType;
            // The caller's JObject is kept, not copied, so the ProjeKodu set below lands in the
            // caller's object as well.
            ErpParams = erpParams;
            if (_ErpType == PayrollIntegrationErpType.Netsis)
            {
                Authorize();
                // A failed token or parameters call throws HttpRequestException out of the
                // constructor.
                ErpParams["ProjeKodu"] = _Client.Send<JObject>(HttpMethod.Get, "parameters")["ProjeKodu"];
            }
        }

        private void Authorize()
        {
            if (_Authorized)
                return;
            _Client.Token = (string)_Client.Send<JObject>(HttpMethod.Post, "token", ErpParams)["access_token"];
            _Authorized = true;
        }

        /// <summary>
        /// Those of the voucher numbers that the ERP holds.
        /// </summary>
        public List<string> isVoucherNoExist(List<string> voucherNoList)
        {
            Authorize();
            // Sends one GET per number in list order, and only status 200 counts; for ["A","B"]
            // where only B is held, the result is ["B"].
            return voucherNoList.Where(x => _Client.Send(HttpMethod.Get, "vouchers/" + x, null, out _) == HttpStatusCode.OK).ToList();
        }

        public IErpIntegratorResult MakeIntegration(ResponseIntegrationData data)
        {
            var _Voucher = new JObject
            {
                { "date", data.period.startDate },
                { "description", data.period.description + " Bordro Tahakkuku" },
                { "projectCode", _ErpType == PayrollIntegrationErpType.Netsis ? data.ProjectCode : null },
                { "refCode", data.RefCode },
                { "lines", JArray.FromObject(data.IntegrationDatas) }
            };
            Authorize();
            // A failed authorization above throws, but a rejected voucher comes back as a failed
            // result carrying the service's message.
            if (!JsonRestClient.IsSuccess(_Client.Send(HttpMethod.Post, "vouchers", _Voucher, out var _Answer)))
                return new ErpIntegrationResult { IsSuccess = false, ExceptionMsg = JsonRestClient.Message(_Answer) };

            var _Result = new ErpIntegrationResult { IsSuccess = true, voucherNo = (string)_Answer["voucherNo"] };
            if (_ErpType == PayrollIntegrationErpType.Netsis)
                _Result.Data = new JObject { { "Ay_Kodu", _Answer["month"] }, { "Fisno", _Answer["voucherNo"] } };
            return _Result;
        }

        public void Dispose()
        {
            _Client.Dispose();
        }
    }
}
