namespace Obravo.Vfp.FoxProDatabases.Models
{
    /// <summary>
    /// Represents an account in given month with its balance.
    /// </summary>
    public class AccountDashboardDataRow
    {
        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        public int NumeroCompte { get; set; }

        /// <summary>
        /// Gets or sets account name.
        /// </summary>
        public string NomCompte { get; set; }

        /// <summary>
        /// Gets or sets the month number.
        /// </summary>
        public int Mes { get; set; }

        /// <summary>
        /// Gets or sets the debit.
        /// </summary>
        public decimal Deure { get; set; }

        /// <summary>
        /// Gets or sets the credit.
        /// </summary>
        public decimal Haver { get; set; }

        /// <summary>
        /// Gets or sets the balance.
        /// </summary>
        public decimal Saldo { get; set; }
    }
}
