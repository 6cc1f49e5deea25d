namespace Obravo.Vfp.FoxProDatabases.Models
{
    /// <summary>
    /// Dashboard options for the account balance.
    /// </summary>
    public class AccountDashboardOptions
    {
        /// <summary>
        /// Gets the path to the folder where FoxPro databases are stored.
        /// </summary>
        public string DatabasesFolder { get; init; }

        /// <summary>
        /// Gets the company identifier.
        /// </summary>
        public string CompanyId { get; init; }

        /// <summary>
        /// Gets the fiscal year.
        /// </summary>
        public int FiscalYear { get; init; }

        /// <summary>
        /// Gets the account number.
        /// </summary>
        public int AccountNumber { get; init; }
    }
}
