using System.Threading.Tasks;

namespace Obravo.Vfp.FoxProDatabases.Services
{
    /// <summary>
    /// Retrieves data for a dashboard widget.
    /// </summary>
    /// <typeparam name="T">The type of retrieved data.</typeparam>
    /// <typeparam name="TO">The type of the options to retrieve the data.</typeparam>
    public interface IDashboardDataService<T, in TO>
    {
        /// <summary>
        /// Retrieves data for a dashboard widget.
        /// </summary>
        /// <param name="options">
        /// The dashboard widget options.
        /// </param>
        /// <returns>
        /// An asynchronous task.
        /// </returns>
        Task<T> GetDataAsync(TO options);
    }
}
