using System;

namespace Obravo.Utilities.Dapper.DapperAttributeMapper
{
    /// <summary>
    /// Names the FoxPro table an entity is read from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class TableAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance with the table name.
        /// </summary>
        /// <param name="name">The table name.</param>
        public TableAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets the table name.
        /// </summary>
        public string Name { get; }
    }
}
