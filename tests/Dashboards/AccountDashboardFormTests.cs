/*
 * Tests AccountDashboardForm.BindData. Binding rows titles the form from the first row's account
 * number and name and docks a single chart that fills the form. Binding again swaps in a new chart
 * instead of adding a second one, and binding no rows removes the chart and closes the form.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Obravo.Vfp.Dashboards;
using Obravo.Vfp.FoxProDatabases.Models;
using Xunit;

namespace Security.Tests.Dashboards
{
    public class AccountDashboardFormTests
    {
        private static readonly AccountDashboardOptions Options = new AccountDashboardOptions { FiscalYear = 2024 };

        /// <summary>
        /// Builds twelve monthly rows for one account, with only Deure set: month m debits m.
        /// </summary>
        private static AccountDashboardDataRow[] Rows(int account, string name) =>
            Enumerable.Range(1, 12).Select(m => new AccountDashboardDataRow { NumeroCompte = account, NomCompte = name, Mes = m, Deure = m }).ToArray();

        [Fact]
        public void BindData_TitlesFromFirstRowAndDocksChart_SecondBindReplacesIt()
        {
            using var form = new AccountDashboardForm();

            // Two accounts are bound together, and the title comes from the first row only, giving
            // [4300001] Client A.
            form.BindData(Rows(4300001, "Client A").Concat(Rows(4300002, "Client B")), Options);
            var first = Assert.Single(form.Controls.OfType<ChartControl>());
            Assert.Equal("[4300001] Client A", form.Text);
            Assert.Equal(DockStyle.Fill, first.Dock);

            // After the second bind there is still exactly one chart, and it is a different
            // instance from the first.
            form.BindData(Rows(5700000, "Caixa"), Options);
            var second = Assert.Single(form.Controls.OfType<ChartControl>());
            Assert.NotSame(first, second);
            Assert.Equal("[5700000] Caixa", form.Text);
        }

        [Fact]
        public void BindData_EmptyData_ClosesTheForm()
        {
            using var form = new AccountDashboardForm();
            // The form is shown first so that the close triggered by empty data can be seen as
            // Visible turning false.
            form.Show();
            form.BindData(Rows(4300001, "Client A"), Options);

            form.BindData(new AccountDashboardDataRow[0], Options);

            Assert.Empty(form.Controls.OfType<ChartControl>());
            Assert.False(form.Visible);
        }
    }
}
