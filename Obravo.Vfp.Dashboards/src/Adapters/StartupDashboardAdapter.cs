using DevExpress.DashboardCommon;
using DevExpress.XtraCharts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Obravo.Vfp.Dashboards.Extensions;
using Obravo.Vfp.Dashboards.Properties;
using Obravo.Vfp.FoxProDatabases.Models;

namespace Obravo.Vfp.Dashboards.Adapters
{
    /// <summary>
    /// Adaptador per a actualitzar un dashboard amb les dades del StartupDashboard.
    /// </summary>
    public static class StartupDashboardAdapter
    {
        #region Mètodes públics

        /// <summary>
        /// Actualitza l'origen de dades d'un dashboard amb les dades del StartupDashboardDataRow i aplica personalitzacions.
        /// </summary>
        /// <param name="data">Dades del StartupDashboard.</param>
        /// <param name="options">Opcions amb les dades de configuració.</param>
        /// <returns>El dashboard configurat amb les dades del StartupDashboard.</returns>
        public static Dashboard CreateDashboard(IEnumerable<StartupDashboardDataRow> data, StartupDashboardOptions options)
        {
            // Carregar el dashboard des del fitxer XML embegut com a recurs
            var dashboard = LoadDashboardFromResource($"{Assembly.GetExecutingAssembly().GetName().Name}.Dashboards.StartupDashboard.xml");

            // Configurar el títol del dashboard amb el nom de l'empresa
            dashboard.Title.Text = options.CompanyName;

            // Crear un nou ObjectDataSource amb les dades del StartupDashboardDataRow
            var objectDataSource = new DashboardObjectDataSource
            {
                Name = "Dades",
                ComponentName = "DashboardDataSource",
                DataSource = data
            };

            // Remoure l'origen de dades antic
            var oldDataSource = dashboard.DataSources.FirstOrDefault(ds => ds.ComponentName == "DashboardDataSource");
            // The old source is removed before the new one is added, so two sources never share
            // the "DashboardDataSource" component name. If the layout has no such source, nothing
            // is removed and the new one is still added.
            if (oldDataSource != null)
                dashboard.DataSources.Remove(oldDataSource);

            // Afegir el nou origen de dades
            dashboard.DataSources.Add(objectDataSource);

            // Actualitzar la referència a les dades a tots els controls del dashboard
            // que utilitzen el datasource antic
            foreach (var item in dashboard.Items)
            {
                if (item is DataDashboardItem dataItem)
                {
                    // Actualitzar si apunta al datasource antic o si no té datasource definit
                    if (dataItem.DataSource?.ComponentName == "DashboardDataSource" ||
                        dataItem.DataSource == null)
                    {
                        // Items bound to the removed source or to no source are rebound. Items
                        // bound to any other source keep theirs. When DataSource is null the ?.
                        // comparison is false, so the second test is what catches unbound items.
                        dataItem.DataSource = objectDataSource;
                        // The member name is fixed and replaces whatever member the stored layout
                        // had.
                        dataItem.DataMember = "StartupDashboardDataRow";
                    }
                }
            }

            // Aplicar localització als títols i etiquetes
            ApplyLocalization(dashboard);

            return dashboard;
        }

        #endregion

        #region Mètodes privats

        /// <summary>
        /// Carrega un fitxer XML de dashboard des d'un recurs embegut.
        /// </summary>
        /// <param name="resourceName">Nom del recurs embegut.</param>
        /// <returns>Objecte Dashboard carregat.</returns>
        private static Dashboard LoadDashboardFromResource(string resourceName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream(resourceName);

            // A null stream means no embedded resource has that name. Listing the available names
            // shows how the assembly name and folder prefix were actually formed.
            if (stream == null)
                throw new InvalidOperationException($"Resource not found: '{resourceName}'. " +
                    $"Available resources: {string.Join(", ", assembly.GetManifestResourceNames())}");

            // The stream is disposed only after LoadFromXml has read it, so the returned dashboard
            // no longer needs it.
            using (stream)
            {
                var dashboard = new Dashboard();
                dashboard.LoadFromXml(stream);
                return dashboard;
            }
        }

        /// <summary>
        /// Aplica localització als títols i etiquetes del dashboard.
        /// </summary>
        /// <param name="dashboard">Dashboard a localitzar.</param>
        private static void ApplyLocalization(Dashboard dashboard)
        {
            var texts = DashboardTexts.ResourceManager;

            // Iterar sobre tots els elements del dashboard
            foreach (var item in dashboard.Items)
            {
                // Localitzar títols i etiquetes dels gràfics
                if (item is DevExpress.DashboardCommon.ChartDashboardItem chartItem)
                {
                    // Only chart items are localized; other item types keep the titles from the
                    // layout.
                    ApplyChartLocalization(chartItem, texts);
                }
            }
        }

        /// <summary>
        /// Aplica localització als títols i etiquetes d'un gràfic.
        /// </summary>
        /// <param name="chart">Gràfic a localitzar.</param>
        /// <param name="texts">ResourceManager per obtenir els textos localitzats.</param>
        private static void ApplyChartLocalization(DevExpress.DashboardCommon.ChartDashboardItem chart, System.Resources.ResourceManager texts)
        {
            // Localitzar el títol del gràfic
            chart.Name = texts.GetLocalizedString($"StartupDashboard_{chart.ComponentName}_Title", chart.Name);

            // Localitzar el títol de l'eix X
            if (chart.AxisX != null)
            {
                // The axis title key follows the same pattern as the chart title, with
                // "_AxisX_Title" as the suffix.
                chart.AxisX.Title = texts.GetLocalizedString($"StartupDashboard_{chart.ComponentName}_AxisX_Title", chart.AxisX.Title);
            }

            // Localitzar els títols de les series (eixos Y)
            foreach (var pane in chart.Panes)
            {
                foreach (var series in pane.Series)
                {
                    // Only SimpleSeries are renamed; other series kinds keep their stored names.
                    if (series is DevExpress.DashboardCommon.SimpleSeries simpleSeries)
                    {
                        // The key is built from the series value's data member. For example,
                        // component "chart1" with member "Sales" gives
                        // "StartupDashboard_chart1_AxisY_Sales_Title". The current name is passed
                        // as the fallback.
                        simpleSeries.Name = texts.GetLocalizedString($"StartupDashboard_{chart.ComponentName}_AxisY_{simpleSeries.Value.DataMember}_Title", simpleSeries.Name);
                    }
                }
            }
        }

        #endregion

        #region Usat en altres dashboards

        /// <summary>
        /// Aplica la personalització com el color de la ratlla d'una barra en el dashboard StartupDashboard.
        /// </summary>
        /// <param name="chartName"></param>
        /// <param name="chart"></param>
        internal static void ApplyChartCustomization(string chartName, ChartControl chart)
        {
            // Amaga línies menors dels eixos X i Y
            ((XYDiagram)chart.Diagram).AxisX.Tickmarks.MinorVisible = false;
            ((XYDiagram)chart.Diagram).AxisY.Tickmarks.MinorVisible = false;

            // Iterar per totes les sèries
            foreach (Series series in chart.Series)
            {
                // Ratlla de les barres
                var barView = series.View as BarSeriesView;
                // Views that are not bar views get no border styling.
                if (barView != null)
                {
                    // Fer visible la ratlla de la barra
                    barView.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;

                    // Afegir una ratlla més fosca (35% més fosc que el color original)
                    barView.Border.Color = barView.Color.Darken(0.35f);
                    barView.Border.Thickness = 1;
                }
            }
        }

        #endregion
    }
}
