/*
 * Data shapes shared with the payroll service and the ERP voucher call. They cover the login
 * settings and reply, the per-tenant branch, cost-centre and period lists, and the distribution
 * request with its reply lines. They also cover the check rows for earlier reports and the result
 * of building a voucher.
 */
using System;
using System.Collections.Generic;

namespace PayrollApp.Core
{
    public enum PayrollIntegrationErpType
    {
        Logo,
        Netsis
    }

    public class PayrollIntegrationSetting
    {
        /// <summary>
        /// Base address of the payroll service, which PayrollManager uses for all its relative
        /// paths.
        /// </summary>
        public string ServiceAdr { get; set; }
        public string UserName { get; set; }
        public string UserPwd { get; set; }
        public PayrollIntegrationErpType ErpType { get; set; }
    }

    public class PayrolUserInfo
    {
        /// <summary>
        /// LoginPayroll sets this as the bearer token for every later payroll call.
        /// </summary>
        public string token { get; set; }
        public List<Tenant> tenantList { get; set; }
    }

    public class Tenant
    {
        public int tenantId { get; set; }
        public string description { get; set; }
    }

    public class BranchDTO
    {
        public int id { get; set; }
        public string code { get; set; }
        public string title { get; set; }

        public string Info
        {
            // For example, code "A1" and title "Main" give "A1 - Main".
            get { return code + " - " + title; }
        }
    }

    public class CostCenterDTO
    {
        public int id { get; set; }
        public string code { get; set; }
        public string title { get; set; }
    }

    public class PeriodDTO
    {
        public int id { get; set; }
        public string description { get; set; }
        /// <summary>
        /// ErpIntegrator uses this as the voucher date.
        /// </summary>
        public DateTime startDate { get; set; }
    }

    public class RequestForIntegration
    {
        // Split the report per workplace.
        public bool cumulateByBranch { get; set; }
        // Sum all cost centres into one.
        public bool cumulateByCostCenter { get; set; }
        public List<int> branchIdList { get; set; } = new List<int>();
        // Empty means all cost centres.
        public List<int> costCenterIdList { get; set; } = new List<int>();
        public PeriodDTO period { get; set; }
    }

    public class IntegrationData
    {
        public string branchCode { get; set; }
        public string costCenterCode { get; set; }
        public string accountCode { get; set; }
        public string description { get; set; }
        /// <summary>
        /// ErpIntegrator posts these lines as they stand, with these property names as JSON keys.
        /// </summary>
        public decimal debit { get; set; }
        public decimal credit { get; set; }
    }

    public class ResponseIntegrationData
    {
        /// <summary>
        /// The id that SaveCostCenterDistributionReportForIntegration uses to record the voucher
        /// number for this report.
        /// </summary>
        public string requestId { get; set; }
        public PeriodDTO period { get; set; }
        public List<IntegrationData> IntegrationDatas { get; set; }
        /// <summary>
        /// ErpIntegrator sends this only for Netsis and sends null in its place for Logo.
        /// </summary>
        public string ProjectCode { get; set; }
        public string RefCode { get; set; }
    }

    /// <summary>
    /// An earlier report of the same period and workplaces, with the voucher number saved for it.
    /// </summary>
    public class ResponseIntegrationCheck
    {
        public string requestId { get; set; }
        public string voucherNo { get; set; }
    }

    public interface IErpIntegratorResult
    {
        bool IsSuccess { get; set; }
        string ExceptionMsg { get; set; }
        string voucherNo { get; set; }
        /// <summary>
        /// ErpIntegrator sets this only for Netsis, as a JObject with Ay_Kodu and Fisno.
        /// </summary>
        object Data { get; set; }
    }

    public class ErpIntegrationResult : IErpIntegratorResult
    {
        public bool IsSuccess { get; set; }
        public string ExceptionMsg { get; set; }
        public string voucherNo { get; set; }
        public object Data { get; set; }
    }
}
