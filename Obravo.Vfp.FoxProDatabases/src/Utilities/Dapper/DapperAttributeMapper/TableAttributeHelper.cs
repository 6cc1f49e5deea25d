using System.Reflection;

namespace Obravo.Utilities.Dapper.DapperAttributeMapper
{
    /// <summary>
    /// Reads the table name an entity declares.
    /// </summary>
    public static class TableAttributeHelper
    {
        /// <summary>
        /// Gets the name in the <see cref="TableAttribute"/> of <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The entity type.</typeparam>
        /// <returns>The table name, or null when the type has no TableAttribute.</returns>
        public static string GetTableName<T>()
            => typeof(T).GetCustomAttribute<TableAttribute>()?.Name;
    }
}
