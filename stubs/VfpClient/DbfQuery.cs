// Stand-in for the query engine of the Visual FoxPro OLE DB data provider (VFPOLEDB), which is
// Windows-only: reads a FoxPro/dBase .dbf table (header, field descriptors, fixed-length records,
// deletion flag) and evaluates the only SELECT forms the services send:
//   SELECT a.* FROM table a WHERE rtrim(a.field) = @Name
//   SELECT a.* FROM table a WHERE inlist(rtrim(a.field), 'x', 'y', ...)
// Any other SQL throws NotSupportedException. Character values keep FoxPro's padding.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace VfpClient
{
    internal static class DbfQuery
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        private static readonly Regex SelectPattern = new Regex(
            @"^\s*SELECT\s+(?<alias>\w+)\.\*\s+FROM\s+(?<table>\w+)\s+(?<alias2>\w+)\s+WHERE\s+(?<where>.+?)\s*$", Options);

        private static readonly Regex EqualsPattern = new Regex(
            @"^rtrim\(\s*(?<alias>\w+)\.(?<field>\w+)\s*\)\s*=\s*@(?<param>\w+)$", Options);

        private static readonly Regex InListPattern = new Regex(
            @"^inlist\(\s*rtrim\(\s*(?<alias>\w+)\.(?<field>\w+)\s*\)(?<values>(?:\s*,\s*'[^']*')+)\s*\)$", Options);

        /// <summary>
        /// FoxPro tables written by the Spanish/Catalan program use the Windows Western code page.
        /// </summary>
        private static readonly Encoding TextEncoding = Encoding.GetEncoding(1252);

        private static readonly Dictionary<char, Type> ClrTypes = new Dictionary<char, Type>
        {
            ['C'] = typeof(string), ['N'] = typeof(decimal), ['F'] = typeof(decimal), ['Y'] = typeof(decimal),
            ['L'] = typeof(bool), ['I'] = typeof(int), ['B'] = typeof(double), ['D'] = typeof(DateTime)
        };

        public static DataTable Execute(string folder, bool hideDeleted, string sql, IDictionary<string, object> parameters)
        {
            var select = SelectPattern.Match(sql ?? string.Empty);
            var alias = select.Groups["alias"].Value;
            if (!select.Success || !alias.Equals(select.Groups["alias2"].Value, StringComparison.OrdinalIgnoreCase))
                throw Unsupported(sql);

            var where = select.Groups["where"].Value;
            Match condition;
            Func<string, bool> matches;
            if ((condition = EqualsPattern.Match(where)).Success)
            {
                var name = condition.Groups["param"].Value;
                if (!parameters.TryGetValue(name, out var value))
                    throw new ArgumentException($"No value given for the parameter @{name}.");
                matches = text => text == Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            else if ((condition = InListPattern.Match(where)).Success)
            {
                var values = Regex.Matches(condition.Groups["values"].Value, "'([^']*)'")
                    .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                matches = values.Contains;
            }
            else
                throw Unsupported(sql);

            var table = ReadTable(FindTable(folder, select.Groups["table"].Value), hideDeleted);
            var column = table.Columns[condition.Groups["field"].Value];
            if (!condition.Groups["alias"].Value.Equals(alias, StringComparison.OrdinalIgnoreCase) || column?.DataType != typeof(string))
                throw Unsupported(sql);

            // rtrim() of a null character value is null, which matches nothing.
            foreach (var row in table.Rows.Cast<DataRow>().ToList())
                if (!(row[column] is string text && matches(text.TrimEnd(' '))))
                    table.Rows.Remove(row);
            return table;
        }

        private static NotSupportedException Unsupported(string sql)
            => new NotSupportedException($"The FoxPro stand-in does not support this SQL: {sql}");

        /// <summary>
        /// The table is the .dbf file of that name in the folder, matched ignoring case.
        /// </summary>
        private static string FindTable(string folder, string table)
            => Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileName(f).Equals(table + ".dbf", StringComparison.OrdinalIgnoreCase))
               ?? throw new FileNotFoundException($"File '{table}.dbf' does not exist.", Path.Combine(folder, table + ".dbf"));

        private static DataTable ReadTable(string path, bool hideDeleted)
        {
            var bytes = File.ReadAllBytes(path);
            int recordCount = BitConverter.ToInt32(bytes, 4);
            int headerLength = BitConverter.ToUInt16(bytes, 8);
            int recordLength = BitConverter.ToUInt16(bytes, 10);

            // Field descriptors: 32 bytes each from offset 32 up to the 0x0D terminator. Data starts
            // after the one-byte deletion flag of each record. System fields (flag 0x01, such as
            // _NullFlags) take room in the record but are not shown.
            var fields = new List<(string Name, char Type, int Offset, int Length, bool System)>();
            for (int at = 32, offset = 1; bytes[at] != 0x0D; at += 32)
            {
                var name = Encoding.ASCII.GetString(bytes, at, 11).Split('\0')[0];
                fields.Add((name, (char)bytes[at + 11], offset, bytes[at + 16], (bytes[at + 18] & 0x01) != 0));
                offset += bytes[at + 16];
            }
            fields.RemoveAll(f => f.System);

            var table = new DataTable(Path.GetFileNameWithoutExtension(path));
            foreach (var field in fields)
                table.Columns.Add(field.Name, ClrTypes.TryGetValue(field.Type, out var type) ? type : typeof(object));
            for (int i = 0; i < recordCount; i++)
            {
                int start = headerLength + i * recordLength;
                if (hideDeleted && bytes[start] == '*')
                    continue;
                table.Rows.Add(fields.Select(f => ReadValue(bytes, start + f.Offset, f.Type, f.Length)).ToArray());
            }
            return table;
        }

        private static object ReadValue(byte[] bytes, int at, char type, int length)
        {
            var text = TextEncoding.GetString(bytes, at, length);
            switch (type)
            {
                case 'C':
                    return text;
                case 'N':
                case 'F':
                    // A blank number reads as zero, as EMPTY() values do in FoxPro.
                    return text.Trim().Length == 0 ? 0m : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                case 'Y':
                    return BitConverter.ToInt64(bytes, at) / 10000m;
                case 'L':
                    return "TtYy".IndexOf(text[0]) >= 0;
                case 'I':
                    return BitConverter.ToInt32(bytes, at);
                case 'B':
                    return BitConverter.ToDouble(bytes, at);
                case 'D':
                    return text.Trim().Length == 0 ? DBNull.Value : (object)DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture);
                default:
                    // Memo, general, blob and other fields are not read.
                    return DBNull.Value;
            }
        }
    }
}
