namespace Obravo.Vfp.FoxProDatabases.Models
{
    /// <summary>
    /// Options for Startup dashboard widget. 
    /// </summary>
    public class StartupDashboardOptions
    {
        /// <summary>
        /// Gets the company identifier.
        /// </summary>
        public string CompanyId { get; init; }

        /// <summary>
        /// Gets the company name.
        /// </summary>
        public string CompanyName { get; init; }

        /// <summary>
        /// Gets the folder that contains the FoxPro databases.
        /// </summary>
        public string DatabasesFolder { get; init; }

        /// <summary>
        /// Gets the last year in the series.
        /// </summary>
        public int LastYear { get; init; }

        /// <summary>
        /// Gets the number of years to retrieve.
        /// </summary>
        /// <remarks>
        /// <c>LastYear - NumberOfYears + 1</c> gives the first year to be used to retrieve data.
        /// </remarks>
        public int NumberOfYears { get; init; }

        /// <summary>
        /// Gets whether to enable the flag to remove days that have no movements.
        /// </summary>
        public bool VisibleHideSomeDays { get; init; }
    }
}
