using System;

namespace Obravo.Utilities.Dapper.DapperAttributeMapper
{
    /// <summary>
    /// Names the table column a property is filled from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ColumnAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance with the column name.
        /// </summary>
        /// <param name="name">The column name.</param>
        public ColumnAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets the column name.
        /// </summary>
        public string Name { get; }
    }
}
