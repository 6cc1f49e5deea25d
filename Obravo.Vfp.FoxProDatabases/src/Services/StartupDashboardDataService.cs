/*
 * Builds one summary row per fiscal year for a company's FoxPro accounting databases. GetDataAsync
 * validates the options, finds the company's per-year folders under the databases folder and turns
 * each folder's two-digit suffix into a year. It then reads, through Dapper, the balances of a
 * fixed set of accounts from each year's database. Years before the first one with data are
 * dropped; later years with no folder or no data still produce rows, filled with zeros.
 * DapperSetup must register the column mapping once per process before any query runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;
using Obravo.Utilities.Dapper.DapperAttributeMapper;
using Obravo.Vfp.FoxProDatabases.Entities;
using Obravo.Vfp.FoxProDatabases.Models;
using VfpClient;

namespace Obravo.Vfp.FoxProDatabases.Services
{
    /// <summary>
    /// Retrieves data for the Startup dashboard widget.
    /// </summary>
    public class StartupDashboardDataService
        : IDashboardDataService<IEnumerable<StartupDashboardDataRow>, StartupDashboardOptions>
    {
        /// <summary>
        /// Retrieves data for the startup widget.
        /// </summary>
        /// <param name="options">
        /// The widget options.
        /// </param>
        /// <returns>
        /// An asynchronous task.
        /// </returns>
        public async Task<IEnumerable<StartupDashboardDataRow>> GetDataAsync(
            StartupDashboardOptions options)
        {
            if (string.IsNullOrWhiteSpace(options.DatabasesFolder))
            {
                throw new ArgumentException(
                    "The databases folder cannot be empty.",
                    nameof(StartupDashboardOptions.DatabasesFolder));
            }
            if (!Directory.Exists(options.DatabasesFolder))
            {
                throw new ArgumentException(
                    $"The databases folder '{options.DatabasesFolder}' doesn't exist or couldn't be accessed.",
                    nameof(StartupDashboardOptions.DatabasesFolder));
            }
            if (string.IsNullOrWhiteSpace(options.CompanyId))
            {
                throw new ArgumentException(
                    "The company identifier cannot be empty.",
                    nameof(StartupDashboardOptions.CompanyId));
            }
            if (options.LastYear is < 1900 or > 2100)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(StartupDashboardOptions.LastYear),
                    "The last year from the series must be between 1900 and 2100.");
            }
            if (options.NumberOfYears <= 0)
            {
                throw new ArgumentException(
                    "The number of years must be positive.",
                    nameof(StartupDashboardOptions.NumberOfYears));
            }

            // Folder names must be the escaped company id, a literal dot and exactly two digits,
            // matched case-insensitively: for id "EMP1", "emp1.23" matches but "EMP1.2023" and
            // "EMP1.3" do not.
            Regex regex = new(
                $"^{Regex.Escape(options.CompanyId)}\\.[0-9]{{2}}$",
                RegexOptions.IgnoreCase);
            var folders = Directory
                .GetDirectories(options.DatabasesFolder)
                .Where(d => regex.IsMatch(Path.GetFileName(d)))
                .Select(
                    folder => new
                    {
                        Path = folder,
                        Name = Path.GetFileName(folder)
                    })
                .Select(
                    x =>
                    {
                        // The regex guarantees two ASCII digits, so int.Parse cannot fail here;
                        // suffixes below 90 map to the 2000s and the rest to the 1900s, e.g. "23"
                        // gives 2023 and "95" gives 1995.
                        string txtYear = x.Name[^2..];
                        int year = int.Parse(txtYear);
                        int fullYear = year < 90
                            ? 2000 + year
                            : 1900 + year;
                        return new
                        {
                            x.Path,
                            Year = fullYear
                        };
                    })
                .ToList();
            // With no matching folders, the result is empty without touching Dapper.
            if (!folders.Any())
            {
                return Array.Empty<StartupDashboardDataRow>();
            }

            // Registers the attribute-based column mapping so QueryAsync fills
            // BalançCompteComptable from the FoxPro column names.
            DapperSetup();
            List<AnnualBalance> yearDataList = new();
            // LastYear 2024 with NumberOfYears 3 gives the range 2022 to 2024, both ends included.
            int firstYear = options.LastYear - options.NumberOfYears + 1;
            for (int year = firstYear; year <= options.LastYear; year++)
            {
                var folder = folders.FirstOrDefault(f => f.Year == year);
                // Missing years are skipped only while nothing has been collected, so gaps after
                // the first year with data still produce a row.
                if (folder is null && !yearDataList.Any())
                {
                    continue;
                }
                var balances = default(List<BalançCompteComptable>);
                if (folder is not null)
                {
                    balances = await GetBalanceData(folder.Path);
                    // A null list means the read failed. Because All is true on an empty list, a
                    // year with no matching accounts counts as all zero and is dropped in the same
                    // leading-year case.
                    if ((balances is null || balances.All(c => c.SaldoFinal == 0)) && !yearDataList.Any())
                    {
                        continue;
                    }
                }
                // Balances stays null for a year without a folder; the projection below turns that
                // into zero balances.
                yearDataList.Add(
                    new AnnualBalance
                    {
                        Year = year,
                        Balances = balances
                    });
            }

            return yearDataList
                .Select(
                    yd =>
                    {
                        // A missing account or a null Balances list falls back to 0 through the
                        // null-conditional chain.
                        decimal saldo40 = yd.Balances?.FirstOrDefault(b => b.Compte == "40")?.SaldoFinal ?? 0;
                        decimal saldo41 = yd.Balances?.FirstOrDefault(b => b.Compte == "41")?.SaldoFinal ?? 0;
                        decimal saldo43 = yd.Balances?.FirstOrDefault(b => b.Compte == "43")?.SaldoFinal ?? 0;
                        decimal saldo57 = yd.Balances?.FirstOrDefault(b => b.Compte == "57")?.SaldoFinal ?? 0;
                        decimal saldo6 = yd.Balances?.FirstOrDefault(b => b.Compte == "6")?.SaldoFinal ?? 0;
                        decimal saldo7 = yd.Balances?.FirstOrDefault(b => b.Compte == "7")?.SaldoFinal ?? 0;
                        // Accounts 40, 41 and 7 are negated, so that credit balances show as
                        // positive. Resultat is the negated 7 balance minus the 6 balance: a 7
                        // balance of -1000 and a 6 balance of 600 give Saldo7 1000 and Resultat
                        // 400.
                        return new StartupDashboardDataRow
                        {
                            Exercici = yd.Year,
                            Saldo40 = -saldo40,
                            Saldo41 = -saldo41,
                            Saldo43 = saldo43,
                            Saldo57 = saldo57,
                            Saldo6 = saldo6,
                            Saldo7 = -saldo7,
                            Resultat = -saldo7 - saldo6
                        };
                    })
                .ToList();
        }

        /// <summary>
        /// Opens a connection to one year's database and returns the selected balances. Any
        /// exception is logged as a warning and turned into a null result, which the caller treats
        /// as a year without data.
        /// </summary>
        private static async Task<List<BalançCompteComptable>> GetBalanceData(
            string databasePath)
        {
            if (string.IsNullOrWhiteSpace(databasePath))
            {
                throw new ArgumentException(
                    "The database path cannot be empty.",
                    nameof(databasePath));
            }

            try
            {
                var connStrBuilder = new VfpConnectionStringBuilder
                {
                    DataSource = databasePath,
                    Deleted = true,
                    Null = true
                };
                using VfpConnection connection = new(connStrBuilder.ConnectionString);
                connection.Open();
                var balance = await LlegirBalançCompteComptable(connection);
                return balance.ToList();
            }
            catch (Exception ex)
            {
                Logging.LoggingHelper.Warn($"Error ocurred retrieving annual balance data. (message={ex.Message})");
                return default;
            }
        }

        private static async Task<IEnumerable<BalançCompteComptable>> LlegirBalançCompteComptable(
            VfpConnection connection)
        {
            // These codes must match the ones looked up in GetDataAsync's projection.
            var accounts = new[]
            {
                "40",
                "41",
                "43",
                "57",
                "6",
                "7"
            };
            // Produces a quoted list such as "'40', '41', '43'" for the inlist call. rtrim on
            // cuenta lets padded field values still match these codes.
            string txtAccounts = string.Join(
                ", ",
                accounts.Select(c => $"'{c}'"));
            // The table name comes from the TableAttribute on the entity, so renaming the table
            // there changes the query.
            string tableName = TableAttributeHelper.GetTableName<BalançCompteComptable>();
            string sql = $@"SELECT
  b.*
FROM
  {tableName} b
WHERE
  inlist(rtrim(b.cuenta), {txtAccounts})";
            return await connection.QueryAsync<BalançCompteComptable>(sql);
        }

        /// <summary>
        /// Shared by all instances and threads; it guards _mappedTypes, which records the types
        /// already given to TypeMapper.
        /// </summary>
        private static readonly object _syncRoot = new();
        private static readonly HashSet<Type> _mappedTypes = new();

        private static void DapperSetup()
        {
            var types = new[]
            {
                typeof(BalançCompteComptable)
            };

            foreach (Type type in types)
            {
                lock (_syncRoot)
                {
                    // HashSet.Add returns false for a type already present, so each type is mapped
                    // only once, even when concurrent calls reach this point.
                    if (_mappedTypes.Add(type))
                    {
                        TypeMapper.Map(type);
                    }
                }
            }
        }
    }
}
