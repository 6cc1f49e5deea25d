namespace Obravo.Vfp.FoxProDatabases.Models
{
    /// <summary>
    /// Represents a row in the dashboard summary for a given fiscal year.
    /// </summary>
    public class StartupDashboardDataRow
    {
        /// <summary>
        /// Gets or sets the fiscal year.
        /// </summary>
        public int Exercici { get; set; }

        /// <summary>
        /// Gets or sets the 40 account balance.
        /// </summary>
        public decimal Saldo40 { get; set; }

        /// <summary>
        /// Gets or sets the 41 account balance.
        /// </summary>
        public decimal Saldo41 { get; set; }

        /// <summary>
        /// Gets or sets balance of account 43.
        /// </summary>
        public decimal Saldo43 { get; set; }

        /// <summary>
        /// Gets or sets balance of account 57.
        /// </summary>
        public decimal Saldo57 { get; set; }

        /// <summary>
        /// Gets or sets balance of account 6.
        /// </summary>
        public decimal Saldo6 { get; set; }

        /// <summary>
        /// Gets or sets balance of account 7.
        /// </summary>
        public decimal Saldo7 { get; set; }

        /// <summary>
        /// Gets or sets the result of the year, computed from accounts 6 and 7.
        /// </summary>
        public decimal Resultat { get; set; }

        /// <summary>
        /// Gets balance for accounts 40 and 41 combined.
        /// </summary>
        public decimal Saldo4x => Saldo40 + Saldo41;
    }
}
