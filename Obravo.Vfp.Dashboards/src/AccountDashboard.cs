using System.Collections.Generic;
using Obravo.Vfp.FoxProDatabases.Models;
using Obravo.Vfp.FoxProDatabases.Services;

namespace Obravo.Vfp.Dashboards {
    /// <summary>
    /// Start of the account dashboard, called by the FoxPro host.
    /// </summary>
    public static class AccountDashboard {
        /// <summary>
        /// Shows, as a modal window, the monthly debit, credit and balance of an account in a fiscal year.
        /// </summary>
        /// <param name="databasesFolder">Folder holding the companies' <c>&lt;company&gt;.&lt;yy&gt;</c> database folders.</param>
        /// <param name="companyId">Company identifier.</param>
        /// <param name="fiscalYear">Fiscal year, four digits.</param>
        /// <param name="accountNumber">Account number.</param>
        public static void Show(string databasesFolder, string companyId, int fiscalYear, int accountNumber) {
            var options = new AccountDashboardOptions { DatabasesFolder = databasesFolder, CompanyId = companyId, FiscalYear = fiscalYear, AccountNumber = accountNumber };
            using (var form = new AccountDashboardForm()) {
                // The presenter subscribes to the form's LoadData, so it is built before the form loads.
                new DashboardPresenter<IEnumerable<AccountDashboardDataRow>, AccountDashboardOptions>(new AccountDashboardDataService(), form, options);
                form.ShowDialog();
            }
        }
    }
}
