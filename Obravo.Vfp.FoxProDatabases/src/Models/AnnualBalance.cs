using System.Collections.Generic;
using Obravo.Vfp.FoxProDatabases.Entities;

namespace Obravo.Vfp.FoxProDatabases.Models
{
    /// <summary>
    /// Represents the account balances for a given year.
    /// </summary>
    public class AnnualBalance
    {
        /// <summary>
        /// Gets year.
        /// </summary>
        public int Year { get; init; }

        /// <summary>
        /// Gets the account balances.
        /// </summary>
        public List<BalançCompteComptable> Balances { get; init; }
    }
}
