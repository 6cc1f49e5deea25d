/*
 * Writes balances.dbf files under a temporary databases folder with DbfWriter and queries them
 * through the two dashboard data services. The account service must read the company.YY folder for
 * the fiscal year, skip deleted records, and return twelve monthly rows whose Saldo is that
 * month's Deure minus Haver. It must also reject bad folders, years and accounts with specific
 * exception types. The startup service must return one row per year within a window ending at
 * LastYear, match company folders case-insensitively with a two-digit year pivot at 90, and drop
 * leading all-zero years while keeping later gaps.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Obravo.Vfp.FoxProDatabases;
using Obravo.Vfp.FoxProDatabases.Models;
using Obravo.Vfp.FoxProDatabases.Services;
using Security.Tests.Helpers;
using VfpClient;
using Xunit;

namespace Security.Tests.FoxProDatabases
{
    public sealed class DashboardDataServiceTests : IDisposable
    {
        private readonly string _root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dbf-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_root, true);

        /// <summary>
        /// Every row carries an opening debit of 999, and the expected results leave it out. Haber
        /// for month m is m × 0.25.
        /// </summary>
        private static DbfWriter.Balance Monthly(string account, string name, decimal step, bool deleted = false) => new DbfWriter.Balance
        {
            Account = account,
            Description = name,
            OpeningDebe = 999,
            Debe = Enumerable.Range(1, 12).Select(m => m * step).ToArray(),
            Haber = Enumerable.Range(1, 12).Select(m => m * 0.25m).ToArray(),
            Deleted = deleted
        };

        [Fact]
        public async Task AccountService_ReadsTheYearFolderOfTheCompany_TwelveMonthlyRows()
        {
            // The same account in the 01.23 folder must be ignored because fiscal year 2024
            // selects 01.24.
            DbfWriter.WriteBalances(Path.Combine(_root, "01.23"), Monthly("5720001", "Wrong year", 9));
            // A deleted record with the same account comes before the live one, and only the live
            // record may be returned.
            DbfWriter.WriteBalances(Path.Combine(_root, "01.24"),
                Monthly("4300001", "Client", 3), Monthly("5720001", "Deleted copy", 7, deleted: true),
                Monthly("5720001", "Banc Sabadell", 1.5m));

            var rows = (await new AccountDashboardDataService().GetDataAsync(new AccountDashboardOptions
            { DatabasesFolder = _root, CompanyId = "01", FiscalYear = 2024, AccountNumber = 5720001 })).ToList();

            Assert.Equal(Enumerable.Range(1, 12), rows.Select(r => r.Mes));
            Assert.All(rows, r => Assert.Equal((5720001, "Banc Sabadell"), (r.NumeroCompte, r.NomCompte)));
            // For March, Deure is 1.5 × 3 = 4.5, Haver is 3 × 0.25 = 0.75 and Saldo is 4.5 - 0.75
            // = 3.75.
            Assert.Equal((1.5m * 3, 0.75m, 3.75m), (rows[2].Deure, rows[2].Haver, rows[2].Saldo));
            Assert.Equal((18m, 3m, 15m), (rows[11].Deure, rows[11].Haver, rows[11].Saldo));
        }

        [Theory]
        [InlineData("", 2024, typeof(ArgumentException))]
        [InlineData("missing", 2024, typeof(ArgumentException))]
        [InlineData(null, 2023, typeof(ArgumentException))] // no folder 01.23
        [InlineData(null, 1899, typeof(ArgumentOutOfRangeException))]
        [InlineData(null, 2101, typeof(ArgumentOutOfRangeException))]
        [InlineData(null, 2024, typeof(InvalidOperationException), 2)] // no account 2: the read's own error
        public async Task AccountService_RejectsBadFoldersAndYears(string folder, int year, Type expected, int account = 1)
        {
            DbfWriter.WriteBalances(Path.Combine(_root, "01.24"), Monthly("1", "x", 1));
            var options = new AccountDashboardOptions
            { DatabasesFolder = folder is null ? _root : folder == "" ? "" : Path.Combine(_root, folder), CompanyId = "01", FiscalYear = year, AccountNumber = account };

            await Assert.ThrowsAsync(expected, () => new AccountDashboardDataService().GetDataAsync(options));
        }

        /// <summary>
        /// ContinueWith reads Result, so a failed query surfaces as an AggregateException when the
        /// returned task is awaited.
        /// </summary>
        private Task<StartupDashboardDataRow[]> Startup(int lastYear, int years)
            => new StartupDashboardDataService().GetDataAsync(new StartupDashboardOptions
            { DatabasesFolder = _root, CompanyId = "ACME", LastYear = lastYear, NumberOfYears = years })
            .ContinueWith(t => t.Result.ToArray());

        [Fact]
        public async Task StartupService_YearWindowSkipsLeadingEmptyYearsAndKeepsLaterGaps()
        {
            // Each row holds only an opening balance equal to the given saldo, on the debit side
            // or the credit side.
            DbfWriter.Balance S(string account, decimal saldo, bool deleted = false) => DbfWriter.WithSaldoFinal(account, saldo, deleted);
            DbfWriter.WriteBalances(Path.Combine(_root, "ACME.18"), S("57", 1)); // before the window
            DbfWriter.WriteBalances(Path.Combine(_root, "ACME.20"), S("57", 0), S("43", 0)); // all zero: skipped
            // The lower-case folder name must still be matched to the company id.
            DbfWriter.WriteBalances(Path.Combine(_root, "acme.21"),
                S("40", -500), S("41", -200), S("43", 300), S("43", 77, deleted: true), S("430", 55),
                S("57", 1000), S("6", 600), S("7", -1000));
            DbfWriter.WriteBalances(Path.Combine(_root, "OTHER.22"), S("57", 5)); // another company
            DbfWriter.WriteBalances(Path.Combine(_root, "ACME.23"), S("57", 12));
            Directory.CreateDirectory(Path.Combine(_root, "ACME.2024")); // not two digits

            // The window is the five years 2019 to 2023. 2018 falls outside it, 2019 has no folder
            // and 2020 is all zero, so rows start at 2021. 2022 has no folder for this company but
            // still yields a row.
            var rows = await Startup(2023, 5);

            Assert.Equal(new[] { 2021, 2022, 2023 }, rows.Select(r => r.Exercici));
            var first = rows[0];
            // For 2021, credit balances come out positive: 40 at -500 gives 500, 41 gives 200 and
            // 7 gives 1000. The deleted 43 and the 430 row do not add to Saldo43. Resultat is 1000
            // - 600 = 400, and Saldo4x here equals 500 + 200.
            Assert.Equal((500m, 200m, 300m, 1000m, 600m, 1000m, 400m, 700m),
                (first.Saldo40, first.Saldo41, first.Saldo43, first.Saldo57, first.Saldo6, first.Saldo7, first.Resultat, first.Saldo4x));
            // With no folder for 2022, all eight figures are zero.
            Assert.Equal(new decimal[8], new[] { rows[1].Saldo40, rows[1].Saldo41, rows[1].Saldo43, rows[1].Saldo57, rows[1].Saldo6, rows[1].Saldo7, rows[1].Resultat, rows[1].Saldo4x });
            Assert.Equal(12m, rows[2].Saldo57);
        }

        [Theory]
        [InlineData("89", 2089)]
        [InlineData("90", 1990)]
        public async Task StartupService_TwoDigitYearsPivotAt90(string suffix, int year)
        {
            DbfWriter.WriteBalances(Path.Combine(_root, "ACME." + suffix), DbfWriter.WithSaldoFinal("43", 8));

            // A one-year window at the mapped year finds the folder, and the year before it finds
            // nothing.
            Assert.Equal(year, Assert.Single(await Startup(year, 1)).Exercici);
            Assert.Empty(await Startup(year - 1, 1));
        }

        [Fact]
        public async Task StartupService_NoFolderOfTheCompany_NoRows()
        {
            DbfWriter.WriteBalances(Path.Combine(_root, "OTHER.21"), DbfWriter.WithSaldoFinal("57", 5));

            // When only another company's folder exists, the result is empty rather than an error.
            Assert.Empty(await Startup(2021, 3));
        }

        [Fact]
        public void FoxProDbHelper_CreateCommand_RunsInsideTheTransactionAsText()
        {
            // Opens a real VfpConnection on the temp folder and begins the transaction the helper
            // is built around.
            using var connection = new VfpConnection(new VfpConnectionStringBuilder { DataSource = _root }.ConnectionString);
            connection.Open();
            var helper = new FoxProDbHelper(connection, connection.BeginTransaction());

            var command = helper.CreateCommand();

            Assert.Same(helper.Transaction, command.Transaction);
            Assert.Same(connection, command.Connection);
            Assert.Equal(System.Data.CommandType.Text, command.CommandType);
        }
    }
}
