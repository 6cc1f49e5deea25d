/*
 * Produces Visual FoxPro tables byte by byte so that the data services can be tested against real
 * files. WriteBalances builds the fixed column list of the balances table and turns each Balance
 * into a value array in the same column order. WriteTable then writes the header, one 32-byte
 * descriptor per field, the terminator and padding, the records and the end marker. Encode renders
 * each value at its field's width.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Security.Tests.Helpers
{
    /// <summary>
    /// Writes FoxPro .dbf tables for tests: the balances table that BalançCompteComptable maps, or
    /// any table with fields of type C, N, F, L, I, D or M (memo fields are left empty).
    /// </summary>
    public static class DbfWriter
    {
        /// <summary>
        /// Character fields are written in code page 1252, so each accented letter takes exactly
        /// one byte.
        /// </summary>
        private static readonly Encoding TextEncoding = Encoding.GetEncoding(1252);

        /// <summary>
        /// The index into this array matches the index into Debe and Haber, so the column for month
        /// m is filled from element m.
        /// </summary>
        private static readonly string[] Months = { "ene", "feb", "mar", "abr", "may", "jun", "jul", "ago", "sep", "oct", "nov", "dic" };

        /// <summary>One row of balances.dbf; character values are padded when written.</summary>
        public sealed class Balance
        {
            public string Account = string.Empty;
            public string Description = string.Empty;
            public decimal OpeningDebe, OpeningHaber;
            public decimal[] Debe = new decimal[12], Haber = new decimal[12];
            public bool Deleted;
        }

        /// <summary>A row whose SaldoFinal is <paramref name="saldoFinal"/>, held as an opening debit (or credit when negative).</summary>
        public static Balance WithSaldoFinal(string account, decimal saldoFinal, bool deleted = false)
            => new Balance { Account = account, OpeningDebe = Math.Max(saldoFinal, 0), OpeningHaber = Math.Max(-saldoFinal, 0), Deleted = deleted };

        /// <summary>Creates <paramref name="folder"/> if needed and writes balances.dbf into it; returns the file's path.</summary>
        public static string WriteBalances(string folder, params Balance[] rows)
        {
            // Fifteen suffixes (ant, the twelve months, reg and cie) each give a debe_ column and
            // a haber_ column, in that order. That makes 30 numeric fields of width 14 with 2
            // decimals.
            var money = new[] { "ant" }.Concat(Months).Concat(new[] { "reg", "cie" })
                .SelectMany(s => new[] { "debe_" + s, "haber_" + s }).Select(n => (n, 'N', 14, 2));
            var fields = new[] { ("cuenta", 'C', 15, 0), ("descr", 'C', 40, 0), ("final", 'L', 1, 0), ("usada", 'L', 1, 0), ("pgc", 'L', 1, 0), ("lstwidth", 'N', 3, 0), ("lstname", 'C', 10, 0) }
                .Concat(money).Concat(new[] { ("notes", 'M', 4, 0), ("fromaux", 'L', 1, 0) }).ToArray();
            // Values must match the fields one to one: 9 leading values, 24 monthly amounts, four
            // reg/cie zeros, null for the memo and false for fromaux, 39 in all for the 39 fields.
            var records = rows.Select(r => (r.Deleted, new object[] { r.Account, r.Description, true, true, false, 0, string.Empty, r.OpeningDebe, r.OpeningHaber }
                .Concat(Enumerable.Range(0, 12).SelectMany(m => new object[] { r.Debe[m], r.Haber[m] }))
                .Concat(new object[] { 0m, 0m, 0m, 0m, null, false }).ToArray()));
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, "balances.dbf");
            WriteTable(path, fields, records);
            return path;
        }

        /// <summary>Writes a Visual FoxPro table (version 0x30) with the given fields and records.</summary>
        public static void WriteTable(string path, (string Name, char Type, int Length, int Decimals)[] fields, IEnumerable<(bool Deleted, object[] Values)> records)
        {
            var rows = records.ToList();
            // For balances, 39 fields give a header of 32 + 1248 + 1 + 263 = 1544 bytes. The field
            // widths sum to 496, plus one deletion byte, for 497 bytes per record.
            int headerLength = 32 + 32 * fields.Length + 1 + 263, recordLength = 1 + fields.Sum(f => f.Length);
            using var writer = new BinaryWriter(File.Create(path));
            // The header fields written before the descriptors add up to 32 bytes: 1 + 3 + 4
            // (record count) + 2 + 2 + 17 + 1 + 2.
            writer.Write((byte)0x30);
            writer.Write(new byte[] { 124, 1, 1 });
            writer.Write(rows.Count);
            writer.Write((ushort)headerLength);
            writer.Write((ushort)recordLength);
            writer.Write(new byte[17]);
            writer.Write((byte)0x03);
            writer.Write(new byte[2]);
            // Offsets start at 1 because byte 0 of every record is the deletion flag.
            int offset = 1;
            foreach (var (name, type, length, decimals) in fields)
            {
                var descriptor = new byte[32];
                // The name occupies the start of the descriptor, the type byte is at 11, the
                // offset at 12 as a four-byte integer, the width at 16 and the decimals at 17. The
                // remaining bytes stay zero.
                Encoding.ASCII.GetBytes(name.ToUpperInvariant()).CopyTo(descriptor, 0);
                descriptor[11] = (byte)type;
                BitConverter.GetBytes(offset).CopyTo(descriptor, 12);
                descriptor[16] = (byte)length;
                descriptor[17] = (byte)decimals;
                writer.Write(descriptor);
                offset += length;
            }
            // 0x0D ends the descriptor array. The 263 zero bytes after it are counted in
            // headerLength, so the records begin exactly where the header says they do.
            writer.Write((byte)0x0D);
            writer.Write(new byte[263]);
            foreach (var (deleted, values) in rows)
            {
                // '*' marks a deleted record, which the data service tests expect readers to skip.
                writer.Write((byte)(deleted ? '*' : ' '));
                for (int i = 0; i < fields.Length; i++)
                    writer.Write(Encode(fields[i].Type, fields[i].Length, fields[i].Decimals, values[i]));
            }
            // 0x1A is the end-of-file marker that follows the last record.
            writer.Write((byte)0x1A);
        }

        private static byte[] Encode(char type, int length, int decimals, object value)
        {
            switch (type)
            {
                case 'C': return TextEncoding.GetBytes(((string)value).PadRight(length));
                case 'N':
                // N and F values are written as ASCII with a fixed number of decimals and
                // right-aligned. For example, 1.5 with 2 decimals in width 14 becomes ten spaces
                // followed by 1.50.
                case 'F': return Encoding.ASCII.GetBytes(Convert.ToDecimal(value).ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length));
                case 'L': return new[] { (byte)((bool)value ? 'T' : 'F') };
                case 'I': return BitConverter.GetBytes(Convert.ToInt32(value));
                // Any value that is not a DateTime, including null, is written as eight spaces,
                // which is an empty date.
                case 'D': return Encoding.ASCII.GetBytes(value is DateTime date ? date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : "        ");
                // M and any other type get zero bytes of the field's width; for the notes memo
                // that means 4 zero bytes and no memo content.
                default: return new byte[length];
            }
        }
    }
}
