/*
 * Builds a chart with AccountDashboardAdapter.CreateChart from twelve synthetic rows for one
 * account and checks its structure. There are three bar series (Deure, Haver, Saldo) with one
 * point per month of the fiscal year, colours taken from the palette with darker borders, labels
 * on Saldo only, and fixed axis and legend settings. The tests also check a CustomDrawAxisLabel
 * handler that paints negative Y labels red. That handler is called directly through the event's
 * delegate, which is read from a non-public field.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using Obravo.Vfp.Dashboards.Adapters;
using Obravo.Vfp.FoxProDatabases.Models;
using Xunit;

namespace Security.Tests.Dashboards
{
    public class AccountDashboardAdapterTests
    {
        // Months in shuffled order; Deure = month, Haver = 100 + month, Saldo = month - 6.
        private static readonly int[] Months = { 7, 1, 12, 3, 10, 5, 2, 8, 11, 4, 9, 6 };

        /// <summary>
        /// The rows arrive in shuffled month order, so the ascending point check below shows that
        /// the adapter orders points by month. FiscalYear supplies the year of every point's date.
        /// </summary>
        private static ChartControl Create() => AccountDashboardAdapter.CreateChart(
            Months.Select(m => new AccountDashboardDataRow { NumeroCompte = 430, NomCompte = "Client", Mes = m, Deure = m, Haver = 100 + m, Saldo = m - 6 }).ToList(),
            new AccountDashboardOptions { FiscalYear = 2023 });

        [Fact]
        public void CreateChart_ThreeBarSeriesOfTwelveMonthsInOrder_ColouredFromPalette()
        {
            var chart = Create();

            Assert.Equal(new[] { "Deure", "Haver", "Saldo" }, chart.Series.Select(s => s.Name));
            // Three palette entries are fetched so that entry i lines up with series i.
            var palette = chart.GetPaletteEntries(3);
            for (var i = 0; i < 3; i++)
            {
                var series = chart.Series[i];
                // Arguments are DateTime values boxed as object: month m becomes the first day of
                // month m in the fiscal year.
                Assert.Equal(Enumerable.Range(1, 12).Select(m => (object)new DateTime(2023, m, 1)), series.Points.Select(p => p.Argument));
                // The expected value is picked by series index. For March that is 3 for Deure, 103
                // for Haver and -3 for Saldo.
                Assert.Equal(Enumerable.Range(1, 12).Select(m => new[] { m, 100.0 + m, m - 6.0 }[i]), series.Points.Select(p => p.Values[0]));

                var view = Assert.IsType<BarSeriesView>(series.View);
                var color = palette[i].Color;
                Assert.Equal(color, view.Color);
                Assert.Equal(DefaultBoolean.True, view.Border.Visibility);
                // The border keeps the fill's alpha, and each colour channel is about 65 percent
                // of the fill's, within one unit for rounding. For example, a red of 200 must come
                // out between 129 and 131.
                Assert.Equal(color.A, view.Border.Color.A);
                Assert.InRange(view.Border.Color.R, color.R * 0.65 - 1, color.R * 0.65 + 1);
                Assert.InRange(view.Border.Color.G, color.G * 0.65 - 1, color.G * 0.65 + 1);
                Assert.InRange(view.Border.Color.B, color.B * 0.65 - 1, color.B * 0.65 + 1);
                Assert.Equal(1, view.Border.Thickness);
                Assert.Equal(12, view.BarWidth);
                // Only Saldo, at index 2, turns labels on explicitly; the other two series stay at
                // Default.
                Assert.Equal(i == 2 ? DefaultBoolean.True : DefaultBoolean.Default, series.LabelsVisibility);
            }
            // {V} shows the point's value, so each Saldo bar is labelled with its amount.
            Assert.Equal("{V}", chart.Series[2].Label.TextPattern);
        }

        [Fact]
        public void CreateChart_AxisAndLegendSettings()
        {
            var chart = Create();
            var diagram = Assert.IsType<XYDiagram>(chart.Diagram);

            var x = diagram.AxisX;
            Assert.False(x.Interlaced);
            // Rotation, staggering and hiding of overlapping X labels must all be off, with no
            // minimum indent.
            Assert.False(x.Label.ResolveOverlappingOptions.AllowRotate || x.Label.ResolveOverlappingOptions.AllowStagger || x.Label.ResolveOverlappingOptions.AllowHide);
            Assert.Equal(0, x.Label.ResolveOverlappingOptions.MinIndent);
            // This is a two-line label: the month number, then the abbreviated month name in the
            // current culture.
            Assert.Equal("{A:MM}\n{A:MMM}", x.Label.TextPattern);
            Assert.False(x.GridLines.Visible);
            Assert.True(x.Tickmarks.Visible);
            Assert.False(x.Tickmarks.MinorVisible);
            // A manual one-unit grid aligned to months gives one X tick per monthly point.
            Assert.False(x.DateTimeScaleOptions.AutoGrid);
            Assert.Equal(1, x.DateTimeScaleOptions.GridSpacing);
            Assert.Equal(DateTimeGridAlignment.Month, x.DateTimeScaleOptions.GridAlignment);

            var y = diagram.AxisY;
            Assert.False(y.Interlaced);
            Assert.True(y.GridLines.Visible);
            Assert.Equal(DashStyle.Dash, y.GridLines.LineStyle.DashStyle);
            Assert.Equal(1, y.GridLines.LineStyle.Thickness);

            Assert.Equal(DefaultBoolean.True, chart.Legend.Visibility);
            Assert.Equal(LegendAlignmentHorizontal.Center, chart.Legend.AlignmentHorizontal);
            Assert.Equal(LegendAlignmentVertical.BottomOutside, chart.Legend.AlignmentVertical);
            Assert.Equal(LegendDirection.LeftToRight, chart.Legend.Direction);
        }

        /// <summary>
        /// -0.01 turns red while 0 stays unchanged, so the rule is strictly below zero.
        /// </summary>
        [Theory]
        [InlineData(-0.01, true)]
        [InlineData(-5000.0, true)]
        [InlineData(0.0, false)]
        [InlineData(250.0, false)]
        public void CustomDrawAxisLabel_NegativeYValueTurnsRed(double value, bool red)
        {
            var chart = Create();
            // TextColor starts as Navy so the assertion can tell a switch to red apart from no
            // change.
            var item = new AxisLabelItem { Axis = ((XYDiagram)chart.Diagram).AxisY, AxisValue = value, TextColor = Color.Navy };

            Raise(chart, item);

            Assert.Equal(red ? Color.Red : Color.Navy, item.TextColor);
        }

        [Fact]
        public void CustomDrawAxisLabel_LeavesXLabelsAsTheyWere()
        {
            var chart = Create();
            // An X-axis label with a date value must be left as it is, even though the handler
            // receives labels from every axis.
            var item = new AxisLabelItem { Axis = ((XYDiagram)chart.Diagram).AxisX, AxisValue = new DateTime(2023, 1, 1), TextColor = Color.Navy };

            Raise(chart, item);

            Assert.Equal(Color.Navy, item.TextColor);
        }

        private static void Raise(ChartControl chart, AxisLabelItem item)
        {
            // The delegate is read from the non-public instance field behind the event. If nothing
            // is subscribed it is null, and the call then fails with NullReferenceException.
            var handler = (CustomDrawAxisLabelEventHandler)typeof(ChartControl).GetField(nameof(ChartControl.CustomDrawAxisLabel), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            handler(chart, new CustomDrawAxisLabelEventArgs(item));
        }
    }
}
