// Stand-in for the ERP's REST service that runs beside the ERP: token, parameters, and vouchers kept in memory.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stubs
{
    public class ErpRestService : JsonHttpServer
    {
        public const string Prefix = "http://localhost:7070/api/";

        private readonly string _TrustedKey;
        private readonly JObject _Parameters;
        private readonly HashSet<string> _Tokens = new HashSet<string>();
        private readonly Dictionary<string, JToken> _Vouchers = new Dictionary<string, JToken>();

        public ErpRestService(string trustedKey, JObject parameters) : base(Prefix)
        {
            _TrustedKey = trustedKey;
            _Parameters = parameters;
        }

        public JToken FindVoucher(string voucherNo)
        {
            lock (_Vouchers)
                return _Vouchers.TryGetValue(voucherNo, out var _Voucher) ? _Voucher : null;
        }

        protected override object Handle(string method, string[] path, JToken body, string token)
        {
            if (path[0] == "token")
            {
                if ((string)body["TrustedKey"] != _TrustedKey)
                    throw new JsonHttpException(401, "Güvenilir anahtar geçersiz.");
                var _Token = Guid.NewGuid().ToString("N");
                _Tokens.Add(_Token);
                return new JObject { { "access_token", _Token } };
            }
            if (token == null || !_Tokens.Contains(token))
                throw new JsonHttpException(401, "Oturum geçersiz.");
            if (path[0] == "parameters")
                return _Parameters;
            if (method == "GET")
                return FindVoucher(path[1]) ?? throw new JsonHttpException(404, path[1] + " numaralı fiş bulunamadı.");

            var _Lines = body["lines"];
            if (!_Lines.Any())
                throw new JsonHttpException(400, "Fişte satır yok.");
            if (_Lines.Sum(x => (decimal)x["debit"]) != _Lines.Sum(x => (decimal)x["credit"]))
                throw new JsonHttpException(400, "Fişin borç ve alacak toplamları eşit değil.");
            lock (_Vouchers)
            {
                var _VoucherNo = (_Vouchers.Count + 1).ToString("D15");
                body["voucherNo"] = _VoucherNo;
                _Vouchers[_VoucherNo] = body;
                return new JObject { { "voucherNo", _VoucherNo }, { "month", ((DateTime)body["date"]).Month } };
            }
        }
    }
}
