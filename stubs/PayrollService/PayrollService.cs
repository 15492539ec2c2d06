// Replacement for the payroll web service: users, tenants, their lists and payroll accruals come from its
// JSON data file; distribution reports and their voucher numbers are kept in memory.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Stubs
{
    public class PayrollService : JsonHttpServer
    {
        public const string DefaultPrefix = "http://localhost:5080/v1/";

        private class Report
        {
            public int TenantId;
            public int PeriodId;
            public List<int> Branches;
            public string VoucherNo;
        }

        private readonly JObject _Data;
        private readonly Dictionary<string, JToken> _Sessions = new Dictionary<string, JToken>();
        private readonly Dictionary<string, Report> _Reports = new Dictionary<string, Report>();

        public PayrollService(string prefix, string dataFile) : base(prefix)
        {
            _Data = JObject.Parse(File.ReadAllText(dataFile));
        }

        public static void Main(string[] args)
        {
            var _Prefix = args.Length > 0 ? args[0] : DefaultPrefix;
            using (new PayrollService(_Prefix, args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "payroll.json")))
            {
                Console.WriteLine("Bordro servisi " + _Prefix + " adresinde çalışıyor.");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        protected override object Handle(string method, string[] path, JToken body, string token)
        {
            JToken _User;
            if (path[0] == "login")
            {
                _User = _Data["users"].FirstOrDefault(x => (string)x["userName"] == (string)body["userName"] && (string)x["password"] == (string)body["password"]);
                if (_User == null)
                    throw new JsonHttpException(401, "Kullanıcı adı veya şifre hatalı.");
                var _Token = Guid.NewGuid().ToString("N");
                _Sessions[_Token] = _User;
                var _Tenants = _User["tenants"].Values<int>().Select(Tenant).Select(x => new JObject { { "tenantId", x["tenantId"] }, { "description", x["description"] } });
                return new JObject { { "token", _Token }, { "tenantList", new JArray(_Tenants) } };
            }
            if (token == null || !_Sessions.TryGetValue(token, out _User))
                throw new JsonHttpException(401, "Oturum geçersiz.");
            var _TenantId = int.Parse(path[1]);
            if (path[0] != "tenants" || !_User["tenants"].Values<int>().Contains(_TenantId))
                throw new JsonHttpException(404, "Bulunamadı.");
            var _Tenant = Tenant(_TenantId);
            if (path[2] != "distribution")
                return _Tenant[path[2]];

            var _PeriodId = (int?)body?.SelectToken("period.id");
            var _Branches = body?["branchIdList"]?.Values<int>().ToList() ?? new List<int>();
            if (path.Length == 3)
                return Distribution(_Tenant, (JObject)body, _PeriodId, _Branches);
            if (path[3] == "check")
                return _Reports.Where(x => x.Value.TenantId == _TenantId && x.Value.PeriodId == _PeriodId && x.Value.Branches.Intersect(_Branches).Any())
                    .Select(x => new JObject { { "requestId", x.Key }, { "voucherNo", x.Value.VoucherNo } }).ToList();
            _Reports[path[3]].VoucherNo = (string)body["voucherNo"];
            return new JObject { { "requestId", path[3] }, { "voucherNo", body["voucherNo"] } };
        }

        private JToken Tenant(int tenantId)
        {
            return _Data["tenants"].First(x => (int)x["tenantId"] == tenantId);
        }

        /// <summary>
        /// Sums the period's accruals of the picked workplaces and cost centres (none picked: all) per account,
        /// split per workplace when cumulateByBranch, per cost centre unless cumulateByCostCenter.
        /// </summary>
        private JObject Distribution(JToken tenant, JObject request, int? periodId, List<int> branches)
        {
            var _CostCenters = request["costCenterIdList"].Values<int>().ToList();
            var _ByBranch = (bool)request["cumulateByBranch"];
            var _ByCostCenter = !(bool)request["cumulateByCostCenter"];
            Func<string, int, string> _Code = (list, id) => (string)tenant[list].First(x => (int)x["id"] == id)["code"];
            var _Rows = tenant["accruals"]
                .Where(x => (int)x["periodId"] == periodId && branches.Contains((int)x["branchId"]) && (_CostCenters.Count == 0 || _CostCenters.Contains((int)x["costCenterId"])))
                .GroupBy(x => new
                {
                    branchCode = _ByBranch ? _Code("branches", (int)x["branchId"]) : "",
                    costCenterCode = _ByCostCenter ? _Code("costcenters", (int)x["costCenterId"]) : "",
                    accountCode = (string)x["accountCode"],
                    description = (string)x["description"]
                })
                .Select(x => new JObject
                {
                    { "branchCode", x.Key.branchCode },
                    { "costCenterCode", x.Key.costCenterCode },
                    { "accountCode", x.Key.accountCode },
                    { "description", x.Key.description },
                    { "debit", x.Sum(y => (decimal)y["debit"]) },
                    { "credit", x.Sum(y => (decimal)y["credit"]) }
                });
            var _RequestId = Guid.NewGuid().ToString("N");
            _Reports[_RequestId] = new Report { TenantId = (int)tenant["tenantId"], PeriodId = periodId ?? 0, Branches = branches };
            return new JObject { { "requestId", _RequestId }, { "period", request["period"] }, { "IntegrationDatas", new JArray(_Rows) } };
        }
    }
}
