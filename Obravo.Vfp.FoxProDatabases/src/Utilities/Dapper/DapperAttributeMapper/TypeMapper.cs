using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Dapper;

namespace Obravo.Utilities.Dapper.DapperAttributeMapper
{
    /// <summary>
    /// Registers with Dapper how the columns of a table fill an entity's properties.
    /// </summary>
    public static class TypeMapper
    {
        /// <summary>
        /// Maps each column to the property whose <see cref="ColumnAttribute"/> carries its name,
        /// ignoring case, since FoxPro gives field names in upper case; columns without such a
        /// property are left out. Character values are handed over without FoxPro's trailing
        /// padding.
        /// </summary>
        /// <param name="type">The entity type.</param>
        public static void Map(Type type)
        {
            SqlMapper.AddTypeHandler(typeof(string), new TrimEndStringHandler());
            SqlMapper.SetTypeMap(type, new CustomPropertyTypeMap(type, (t, columnName) =>
                t.GetProperties().FirstOrDefault(p => string.Equals(
                    p.GetCustomAttribute<ColumnAttribute>()?.Name, columnName, StringComparison.OrdinalIgnoreCase))));
        }

        /// <summary>
        /// FoxPro pads character fields with spaces to the field's width; this removes them.
        /// </summary>
        private sealed class TrimEndStringHandler : SqlMapper.TypeHandler<string>
        {
            public override string Parse(object value) => value?.ToString().TrimEnd(' ');

            public override void SetValue(IDbDataParameter parameter, string value) => parameter.Value = value;
        }
    }
}
