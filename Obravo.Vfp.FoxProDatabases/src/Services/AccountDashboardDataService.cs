/*
 * Reads one account's annual balance record from a Visual FoxPro database folder picked by company
 * and fiscal year, and spreads it into twelve monthly dashboard rows. GetDataAsync checks the
 * options, works out the folder, makes sure the Dapper mapping for BalançCompteComptable is
 * registered, then calls GetAccountData. GetAccountData opens a connection on that folder and
 * hands it to LlegirBalançCompteComptable, which runs the query. The mapping registry is static,
 * so it is shared by every instance and every thread, and a type is mapped at most once per
 * process.
 */
namespace Obravo.Vfp.FoxProDatabases.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Obravo.Vfp.FoxProDatabases.Entities;
    using Obravo.Vfp.FoxProDatabases.Models;
    using Dapper;
    using Obravo.Utilities.Dapper.DapperAttributeMapper;
    using VfpClient;
    using Obravo.Vfp.Logging;

    public class AccountDashboardDataService : IDashboardDataService<IEnumerable<AccountDashboardDataRow>, AccountDashboardOptions>
    {
        public async Task<IEnumerable<AccountDashboardDataRow>> GetDataAsync(AccountDashboardOptions options)
        {
            // The checks run in order and stop at the first failure, so an empty folder is
            // reported before a bad company or year.
            if (string.IsNullOrWhiteSpace(options.DatabasesFolder))
                throw new ArgumentException("The databases folder cannot be empty.", nameof(options.DatabasesFolder));

            if (!Directory.Exists(options.DatabasesFolder))
                throw new ArgumentException($"The databases folder '{options.DatabasesFolder}' doesn't exist or couldn't be accessed.", nameof(options.DatabasesFolder));

            if (string.IsNullOrWhiteSpace(options.CompanyId))
                throw new ArgumentException("The company identifier cannot be empty.", nameof(options.CompanyId));

            // Keeping the year in this range means ToString always gives four digits, so the
            // two-digit suffix taken below is well defined.
            if (options.FiscalYear < 1900 || options.FiscalYear > 2100)
                throw new ArgumentOutOfRangeException(nameof(options.FiscalYear), "The fiscal year must be between 1900 and 2100.");

            // The folder name is the company id, a dot, and the last two digits of the year:
            // company "ABC" with year 2024 gives "ABC.24", and 1905 gives "ABC.05".
            var databaseFolder = Path.Combine(options.DatabasesFolder, $"{options.CompanyId}.{options.FiscalYear.ToString().Substring(options.FiscalYear.ToString().Length - 2)}");

            // This checks the derived company and year folder, separately from the parent
            // databases folder checked above.
            if (!Directory.Exists(databaseFolder))
                throw new ArgumentException($"The database folder '{databaseFolder}' doesn't exist or couldn't be accessed.", nameof(databaseFolder));

            // This must run before the query so that Dapper reads the entity's columns through the
            // attribute mapping.
            DapperSetup();

            // A failed read is logged and its exception passed on, so the caller sees the real cause.
            var accountData = await GetAccountData(databaseFolder, options.AccountNumber);

            // One row is built per month, with Mes from 1 to 12, each repeating the account number
            // and name. int.Parse throws if the stored account text is not a plain integer.
            var data = new List<AccountDashboardDataRow>()
            {
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 1, Deure = accountData.DeureGener, Haver = accountData.HaverGener, Saldo = accountData.SaldoGener },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 2, Deure = accountData.DeureFebrer, Haver = accountData.HaverFebrer, Saldo = accountData.SaldoFebrer },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 3, Deure = accountData.DeureMarç, Haver = accountData.HaverMarç, Saldo = accountData.SaldoMarç },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 4, Deure = accountData.DeureAbril, Haver = accountData.HaverAbril, Saldo = accountData.SaldoAbril },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 5, Deure = accountData.DeureMaig, Haver = accountData.HaverMaig, Saldo = accountData.SaldoMaig },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 6, Deure = accountData.DeureJuny, Haver = accountData.HaverJuny, Saldo = accountData.SaldoJuny },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 7, Deure = accountData.DeureJuliol, Haver = accountData.HaverJuliol, Saldo = accountData.SaldoJuliol },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 8, Deure = accountData.DeureAgost, Haver = accountData.HaverAgost, Saldo = accountData.SaldoAgost },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 9, Deure = accountData.DeureSetembre, Haver = accountData.HaverSetembre, Saldo = accountData.SaldoSetembre },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 10, Deure = accountData.DeureOctubre, Haver = accountData.HaverOctubre, Saldo = accountData.SaldoOctubre },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 11, Deure = accountData.DeureNovembre, Haver = accountData.HaverNovembre, Saldo = accountData.SaldoNovembre },
                new AccountDashboardDataRow() { NumeroCompte = int.Parse(accountData.Compte), NomCompte = accountData.Descripcio, Mes = 12, Deure = accountData.DeureDesembre, Haver = accountData.HaverDesembre, Saldo = accountData.SaldoDesembre }
            };

            // The list is returned behind a read-only wrapper, so callers cannot add or remove
            // rows.
            return data.AsReadOnly();
        }

        private static async Task<BalançCompteComptable> GetAccountData(string databasePath, int accountNumber)
        {
            if (string.IsNullOrWhiteSpace(databasePath))
                throw new ArgumentException("The database path cannot be empty.", nameof(databasePath));

            // Any failure, including a missing account, is logged as a warning and rethrown.
            try
            {
                var connectionStringBuilder = new VfpConnectionStringBuilder
                {
                    DataSource = databasePath,
                    Deleted = true, // ignore records marked as deleted
                    Null = true // ability to have records with Null values
                };

                // The await sits inside the using block, so the connection is disposed only after
                // the query has finished.
                using (var connection = new VfpConnection(connectionStringBuilder.ConnectionString))
                {
                    connection.Open();
                    return await LlegirBalançCompteComptable(connection, accountNumber);
                }
            }
            catch (Exception ex)
            {
                LoggingHelper.Warn($"Error ocurred retrieving annual balance data. (message={ex.Message})");
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }

        private static async Task<BalançCompteComptable> LlegirBalançCompteComptable(VfpConnection connection, int accountNumber)
        {
            // The table name comes from the entity's table attribute, not from a literal in the
            // query.
            var tableName = TableAttributeHelper.GetTableName<BalançCompteComptable>();

            // rtrim drops trailing blanks from the stored account text so that it can equal the
            // parameter exactly.
            var query = $@"SELECT
  b.*
FROM
  {tableName} b
WHERE
  rtrim(b.cuenta) = @AccountNumber";

            // The number is sent as text, so 4300 is matched as "4300".
            var rows = (await connection.QueryAsync<BalançCompteComptable>(query, new { AccountNumber = accountNumber.ToString() })).AsList();

            // Only the first matching row is used. With no match, First throws, and GetAccountData
            // handles that like any other failure.
            return rows.First();
        }

        /// <summary>
        /// Prepare anything related to Dapper
        /// </summary>
        private static void DapperSetup()
        {
            // This is the list of entity types that need Dapper mappings; a new entity read by
            // this service must be added here.
            var types = new Type[]
            {
                typeof(BalançCompteComptable)
            };

            foreach (var type in types)
            {
                // The lock keeps concurrent calls from mapping the same type twice. HashSet.Add
                // returns false for a type already present, so TypeMapper.Map runs once per type.
                lock (_syncRoot)
                    if (_mappedTypes.Add(type))
                        TypeMapper.Map(type);
            }
        }

        /// <summary>
        /// This object guards _mappedTypes. It is static, so the guard covers all instances.
        /// </summary>
        private static readonly object _syncRoot = new object();
        /// <summary>
        /// This set holds the types already registered with TypeMapper, and it lives for the whole
        /// process.
        /// </summary>
        private static readonly HashSet<Type> _mappedTypes = new HashSet<Type>();
    }
}
