using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PayrollApp.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace LogoPayrollApp.Tests
{
    public class ErpIntegratorTests
    {
        /// <summary>
        /// One debit of 100 on 770.01 against the given credit on 335.01. A credit of 100 balances
        /// the voucher, while 90 leaves debit 100 against credit 90, which the refusal test relies
        /// on.
        /// </summary>
        private static ResponseIntegrationData Report(decimal credit)
        {
            return new ResponseIntegrationData
            {
                requestId = "r1",
                period = new PeriodDTO { id = 3, description = "2026 Kasım", startDate = new DateTime(2026, 11, 1) },
                ProjectCode = "PRJ001",
                RefCode = "",
                IntegrationDatas = new List<IntegrationData>
                {
                    new IntegrationData { costCenterCode = "MM01", accountCode = "770.01", description = "Brüt Ücret", debit = 100 },
                    new IntegrationData { costCenterCode = "MM01", accountCode = "335.01", description = "Personele Borçlar", credit = credit }
                }
            };
        }

        /// <summary>
        /// Logo expects no project code; Netsis expects the report's PRJ001.
        /// </summary>
        [Theory]
        [InlineData(PayrollIntegrationErpType.Logo, null)]
        [InlineData(PayrollIntegrationErpType.Netsis, "PRJ001")]
        public void MakeIntegration_MakesTheVoucherInTheErp(PayrollIntegrationErpType erpType, string projectCode)
        {
            using (var _Integrator = new ErpIntegrator(erpType, Services.ErpParams()))
            {
                // Only for Netsis does the integrator's ErpParams take ProjeKodu from the host's
                // erp config; for Logo it stays null.
                Assert.Equal(projectCode == null ? null : Services.Config["erp"]["ProjeKodu"], _Integrator.ErpParams["ProjeKodu"]);
                var _Result = _Integrator.MakeIntegration(Report(100));
                Assert.True(_Result.IsSuccess);
                // The voucher number must be exactly 15 digits.
                Assert.Matches("^[0-9]{15}$", _Result.voucherNo);
                var _Voucher = Services.Host.Rest.FindVoucher(_Result.voucherNo);
                Assert.Equal(new[] { "770.01", "335.01" }, _Voucher["lines"].Select(x => (string)x["accountCode"]));
                Assert.Equal(projectCode, (string)_Voucher["projectCode"]);
                // For Netsis the result's Data holds the period's start month (11) as Ay_Kodu and
                // the voucher number as Fisno; for Logo Data is not a JObject, so the expected
                // value is null.
                Assert.Equal(projectCode == null ? null : "{\"Ay_Kodu\":11,\"Fisno\":\"" + _Result.voucherNo + "\"}", (_Result.Data as JObject)?.ToString(Formatting.None));
            }
        }

        [Fact]
        public void isVoucherNoExist_GivesTheNumbersTheErpHolds()
        {
            using (var _Integrator = new ErpIntegrator(PayrollIntegrationErpType.Logo, Services.ErpParams()))
            {
                var _VoucherNo = _Integrator.MakeIntegration(Report(100)).voucherNo;
                // Of the two numbers asked about, only the one just made comes back; the unknown
                // one is dropped.
                Assert.Equal(new[] { _VoucherNo }, _Integrator.isVoucherNoExist(new List<string> { "999999999999999", _VoucherNo }));
            }
        }

        [Fact]
        public void MakeIntegration_GivesTheErpsRefusal()
        {
            using (var _Integrator = new ErpIntegrator(PayrollIntegrationErpType.Logo, Services.ErpParams()))
            {
                // An unbalanced voucher comes back as a failed result that carries the ERP's own
                // message, not as an exception.
                var _Result = _Integrator.MakeIntegration(Report(90));
                Assert.False(_Result.IsSuccess);
                Assert.Equal("Fişin borç ve alacak toplamları eşit değil.", _Result.ExceptionMsg);
            }
            var _ErpParams = Services.ErpParams();
            // A wrong trusted key is refused differently: MakeIntegration throws
            // HttpRequestException with the ERP's message.
            _ErpParams["TrustedKey"] = "başka";
            using (var _Integrator = new ErpIntegrator(PayrollIntegrationErpType.Logo, _ErpParams))
                Assert.Equal("Güvenilir anahtar geçersiz.", Assert.Throws<HttpRequestException>(() => _Integrator.MakeIntegration(Report(100))).Message);
        }
    }
}
