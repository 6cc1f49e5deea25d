/*
 * Turns a list of monthly account rows into a DevExpress bar chart with three series, Deure, Haver
 * and Saldo. Each point is dated to the first day of its month in the options' fiscal year. The
 * single static method creates the control and fills the series in month order. It then colours
 * each series from the palette and styles both axes and the legend. It returns the chart
 * unattached, for the caller to place and size.
 */
using DevExpress.Utils;
using DevExpress.XtraCharts;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Obravo.Vfp.Dashboards.Extensions;
using Obravo.Vfp.FoxProDatabases.Models;
namespace Obravo.Vfp.Dashboards.Adapters
{
    public static class AccountDashboardAdapter
    {
        public static ChartControl CreateChart(List<AccountDashboardDataRow> data, AccountDashboardOptions options)
        {
            var chart = new ChartControl();
            chart.PaletteName = "Marquee";

            // Estilar eje vertical: si el valor es negativo, pinta la etiqueta en rojo.
            chart.CustomDrawAxisLabel += (_, args) =>
            {
                // The handler fires for every axis label, so only Y-type axes are checked and
                // month labels are never recoloured; the cast assumes the label value is a double.
                if (args.Item.Axis is AxisY or AxisY3D or RadarAxisY)
                {
                    var value = (double)args.Item.AxisValue;
                    args.Item.TextColor = value < 0 ? Color.Red : args.Item.TextColor;
                }
            };

            var seriesDeure = new Series("Deure", ViewType.Bar);
            var seriesHaver = new Series("Haver", ViewType.Bar);
            var seriesSaldo = new Series("Saldo", ViewType.Bar);

            // Sorting by Mes keeps points chronological whatever order rows arrive in; an empty
            // list yields three empty series.
            foreach (var row in data.OrderBy(d => d.Mes))
            {
                // Mes must be 1 to 12 or the DateTime constructor throws; for example, Mes 3 maps
                // to the first of March in FiscalYear.
                var dateTime = new DateTime(options.FiscalYear, row.Mes, 1);
                seriesDeure.Points.Add(new SeriesPoint(dateTime, row.Deure));
                seriesHaver.Points.Add(new SeriesPoint(dateTime, row.Haver));
                seriesSaldo.Points.Add(new SeriesPoint(dateTime, row.Saldo));
            }

            chart.Series.AddRange(new[] { seriesDeure, seriesHaver, seriesSaldo });

            // Color de cada serie tomado de la paleta del chart (para que la leyenda también coincida).
            var entries = chart.GetPaletteEntries(chart.Series.Count);
            for (int i = 0; i < chart.Series.Count; i++)
            {
                var color = entries[i].Color;
                if (chart.Series[i].View is BarSeriesView barView)
                {
                    barView.Color = color;
                    barView.Border.Visibility = DefaultBoolean.True;
                    // The border uses a darker shade of the same fill, so touching bars stay
                    // visually separate.
                    barView.Border.Color = color.Darken(0.35f);
                    barView.Border.Thickness = 1;
                    barView.BarWidth = 12;
                }
            }

            // Only Saldo gets value labels; Deure and Haver bars stay unlabelled.
            seriesSaldo.Label.TextPattern = "{V}"; // el saldo lleva su propia etiqueta de texto
            seriesSaldo.LabelsVisibility = DefaultBoolean.True;

            // Eje horizontal
            var axisX = ((XYDiagram)chart.Diagram).AxisX;
            axisX.Interlaced = false;
            axisX.Label.ResolveOverlappingOptions.AllowRotate = false;
            axisX.Label.ResolveOverlappingOptions.AllowStagger = false;
            axisX.Label.ResolveOverlappingOptions.AllowHide = false;
            axisX.Label.ResolveOverlappingOptions.MinIndent = 0;
            axisX.Label.TextPattern = "{A:MM}\n{A:MMM}"; // mes: número arriba (apilado vertical) y abreviatura debajo; se apila siempre todos los meses para que ocupen el mismo espacio
            axisX.GridLines.Visible = false;
            axisX.GridLines.LineStyle.DashStyle = DashStyle.Dash;
            axisX.GridLines.LineStyle.Thickness = 1;
            axisX.Tickmarks.Visible = true;
            axisX.Tickmarks.MinorVisible = false;
            // With automatic grid off, spacing 1 and month alignment give exactly one tick and
            // label per month, and the disabled overlap options keep every label drawn.
            axisX.DateTimeScaleOptions.AutoGrid = false;
            axisX.DateTimeScaleOptions.GridSpacing = 1;
            axisX.DateTimeScaleOptions.GridAlignment = DateTimeGridAlignment.Month;

            // Eje vertical
            var axisY = ((XYDiagram)chart.Diagram).AxisY;
            axisY.Interlaced = false;
            axisY.GridLines.Visible = true;
            axisY.GridLines.LineStyle.DashStyle = DashStyle.Dash;
            axisY.GridLines.LineStyle.Thickness = 1;

            // Leyenda
            chart.Legend.Visibility = DefaultBoolean.True; // centrada abajo
            chart.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Center;
            chart.Legend.AlignmentVertical = LegendAlignmentVertical.BottomOutside;
            chart.Legend.Direction = LegendDirection.LeftToRight;

            return chart;
        }
    }
}
