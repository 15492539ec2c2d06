/*
 * Tests PayrollManager against the payroll service stub, which Services starts at its default
 * prefix over payroll.json. The manager logs in as user "bordro" with the password each test
 * passes. The tests cover login and tenants, how the distribution report splits or merges debits
 * by workplace and cost centre, and the check that finds reports already given a voucher number.
 * The stub keeps every report for the life of the shared instance, so tests match reports by
 * requestId rather than counting them.
 */
using PayrollApp.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace LogoPayrollApp.Tests
{
    public class PayrollManagerTests
    {
        [Fact]
        public void LoginPayroll_AcceptsTheUserAndRefusesAWrongPassword()
        {
            // "Bordro2026" is the password in the data file; the tenants come back in the order
            // the user's tenant list gives.
            using (var _Manager = Services.Manager("Bordro2026"))
            {
                Assert.True(_Manager.LoginPayroll());
                Assert.Equal(new[] { "Anadolu Gıda A.Ş.", "Ege Lojistik Ltd. Şti." }, _Manager.PayrolUserInfo.tenantList.Select(x => x.description));
            }
            using (var _Manager = Services.Manager("yanlış"))
            {
                var _Messages = new List<object>();
                // A failed login is reported through OnNotifyMe, not an exception: the manager's
                // prefix is followed by the service's 401 text.
                _Manager.OnNotifyMe += _Messages.Add;
                Assert.False(_Manager.LoginPayroll());
                Assert.Equal("Bordro servisine giriş yapılamadı: Kullanıcı adı veya şifre hatalı.", _Messages.Single());
                // With no session token the service answers 401, and GetBranchList lets that out
                // as HttpRequestException.
                Assert.Throws<System.Net.Http.HttpRequestException>(() => _Manager.GetBranchList(new Tenant { tenantId = 1 }));
            }
        }

        [Fact]
        public void Distribution_SplitsPerWorkplaceAndCostCentreOrCumulates()
        {
            using (var _Manager = Services.Manager("Bordro2026"))
            {
                _Manager.LoginPayroll();
                var _Tenant = _Manager.PayrolUserInfo.tenantList[0];
                var _Period = _Manager.GetPeriodList(_Tenant).Single(x => x.description == "2026 Kasım");
                // Builds a request, fetches the report and keeps only debit lines as
                // "branch/costcentre/account:debit". A code that is not split on is empty, so
                // "//770.01" means both are merged.
                Func<bool, bool, int[], int[], IEnumerable<string>> _Debits = (byBranch, cumulate, branches, costCenters) =>
                {
                    var _Request = new RequestForIntegration { cumulateByBranch = byBranch, cumulateByCostCenter = cumulate, period = _Period };
                    _Request.branchIdList.AddRange(branches);
                    _Request.costCenterIdList.AddRange(costCenters);
                    return _Manager.GetCostCenterDistributionReportForIntegration(_Tenant, _Request).IntegrationDatas
                        .Where(x => x.debit != 0).Select(x => $"{x.branchCode}/{x.costCenterCode}/{x.accountCode}:{x.debit:0}");
                };
                var _All = new[] { 1, 2 };
                var _None = new int[0];
                // Split per workplace and cost centre: IY01 has MM01 40000 and MM02 60000, and
                // IY02 has MM02 30000.
                Assert.Equal(new[] { "IY01/MM01/770.01:40000", "IY01/MM02/770.01:60000", "IY02/MM02/770.01:30000" }, _Debits(true, false, _All, _None));
                // Without the workplace split, the two MM02 amounts merge: 60000 + 30000 = 90000.
                Assert.Equal(new[] { "/MM01/770.01:40000", "/MM02/770.01:90000" }, _Debits(false, false, _All, _None));
                // cumulateByCostCenter true merges cost centres too: 40000 + 90000 = 130000.
                Assert.Equal(new[] { "//770.01:130000" }, _Debits(false, true, _All, _None));
                // Picking cost centre id 2 keeps only the MM02 lines. An empty cost centre list
                // means all of them, as the lines above show.
                Assert.Equal(new[] { "IY01/MM02/770.01:60000", "IY02/MM02/770.01:30000" }, _Debits(true, false, _All, new[] { 2 }));
                // An empty workplace list matches nothing, unlike an empty cost centre list.
                Assert.Empty(_Debits(true, false, _None, _None));
            }
        }

        [Fact]
        public void Check_GivesTheVoucherNoSavedForAnEarlierReportOfThePeriodAndWorkplace()
        {
            using (var _Manager = Services.Manager("Bordro2026"))
            {
                _Manager.LoginPayroll();
                var _Tenant = _Manager.PayrolUserInfo.tenantList[0];
                // A different period from the distribution test, so this report stands apart from
                // the reports that test leaves in the shared service.
                var _Request = new RequestForIntegration { period = _Manager.GetPeriodList(_Tenant).Single(x => x.description == "2026 Ekim") };
                _Request.branchIdList.Add(1);
                var _Report = _Manager.GetCostCenterDistributionReportForIntegration(_Tenant, _Request);
                // Stores the voucher number against the report's requestId.
                _Manager.SaveCostCenterDistributionReportForIntegration(_Tenant, _Report.requestId, "000000000000042");

                // Lists [2, 1] still overlap the saved report's [1], so the check finds it with
                // its voucher number.
                _Request.branchIdList.Insert(0, 2);
                Assert.Contains(_Manager.CheckCostCenterDistributionReportForIntegration(_Tenant, _Request), x => x.requestId == _Report.requestId && x.voucherNo == "000000000000042");
                // With only workplace 2 left there is no overlap, and the saved report is no
                // longer returned.
                _Request.branchIdList.Remove(1);
                Assert.DoesNotContain(_Manager.CheckCostCenterDistributionReportForIntegration(_Tenant, _Request), x => x.requestId == _Report.requestId);
            }
        }
    }
}
