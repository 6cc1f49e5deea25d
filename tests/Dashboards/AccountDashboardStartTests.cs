/*
 * Runs AccountDashboard.Show end to end against a temporary tree of .dbf folders and inspects the
 * modal form it opens. A WinForms timer ticks every 50 ms on the same UI thread, captures the
 * form's title and chart, and closes the form, which lets Show return. One test writes a year
 * folder and checks the Saldo points. The other points at a missing folder and expects the
 * placeholder title, no chart and an error line in the NLog files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using NLog;
using NLog.Layouts;
using Obravo.Vfp.Dashboards;
using Obravo.Vfp.Logging;
using Security.Tests.Helpers;
using Xunit;

namespace Security.Tests.Dashboards
{
    [Collection("Global state")]
    public sealed class AccountDashboardStartTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a unique temp folder, which Dispose deletes recursively.
        /// </summary>
        private readonly string _root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dash-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_root, true);

        // Runs the start; a timer on the modal loop reads the form once its chart is bound (or after
        // two seconds without one) and closes it.
        private static (string Title, ChartControl Chart) Run(string folder)
        {
            (string, ChartControl) seen = default;
            var ticks = 0;
            using var timer = new Timer { Interval = 50 };
            timer.Tick += (_, _) =>
            {
                var form = Application.OpenForms.OfType<AccountDashboardForm>().SingleOrDefault();
                var chart = form?.Controls.OfType<ChartControl>().SingleOrDefault();
                // Because && binds tighter than ||, the timer keeps waiting while no form exists,
                // or while the chart is missing and ++ticks is still under 40. Ticks are counted
                // only once the form exists.
                if (form == null || chart == null && ++ticks < 40)
                    return;
                // The timer is stopped before Close so that later ticks cannot touch a closed
                // form.
                timer.Stop();
                seen = (form.Text, chart);
                form.Close();
            };
            timer.Start();
            // Company 01 with year 2024 points Show at the folder 01.24 written below. The call
            // blocks until the timer closes the form.
            AccountDashboard.Show(folder, "01", 2024, 4300001);
            return seen;
        }

        [Fact]
        public void Show_LoadsTheAccountFromTheYearFolderIntoTheChart()
        {
            DbfWriter.WriteBalances(Path.Combine(_root, "01.24"),
                new DbfWriter.Balance { Account = "4000001", Description = "Proveidor" },
                new DbfWriter.Balance { Account = "4300001", Description = "Clients varis", Debe = Enumerable.Range(1, 12).Select(m => 100m * m).ToArray(), Haber = Enumerable.Repeat(650m, 12).ToArray() });

            var (title, chart) = Run(_root);

            Assert.Equal("[4300001] Clients varis", title);
            Assert.NotNull(chart);
            Assert.Equal(new[] { "Deure", "Haver", "Saldo" }, chart.Series.Select(s => s.Name));
            Assert.Equal(Enumerable.Range(1, 12).Select(m => (object)new DateTime(2024, m, 1)), chart.Series[2].Points.Select(p => p.Argument));
            // Saldo is that month's Debe minus Haber, so month 3 gives 300 - 650 = -350.
            Assert.Equal(Enumerable.Range(1, 12).Select(m => 100.0 * m - 650), chart.Series[2].Points.Select(p => p.Values[0]));
        }

        [Fact]
        public void Show_RejectedOptions_LeaveTheFormOpenAndEmpty_AndLogTheCause()
        {
            // Configures NLog so the failure is written to files under the logFolder variable that
            // is read below.
            LoggingHelper.NLogSetup();
            var missing = Path.Combine(_root, "missing");

            var (title, chart) = Run(missing);

            // Nothing was bound, so the form keeps its placeholder title.
            Assert.Equal("[AccountNumber] AccountName", title);
            Assert.Null(chart);
            var logFolder = (LogManager.Configuration.Variables["logFolder"] as SimpleLayout).Text;
            Assert.Contains(Directory.GetFiles(logFolder), file =>
            {
                // FileShare.ReadWrite lets the log be read while NLog may still have it open for
                // writing.
                using var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                return reader.ReadToEnd().Contains($"ERROR Obravo.Vfp.Logging.LoggingHelper Error loading the dashboard data. System.ArgumentException: The databases folder '{missing}'");
            });
        }
    }
}
