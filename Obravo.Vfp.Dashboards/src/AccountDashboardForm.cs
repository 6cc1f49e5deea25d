using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Obravo.Vfp.Dashboards.Adapters;
using Obravo.Vfp.Dashboards.Properties;
using Obravo.Vfp.FoxProDatabases.Models;

namespace Obravo.Vfp.Dashboards {
    /// <summary>
    /// Formulaire de tableau de bord pour l'affichage des comptes clients, fournisseurs ou par grand livre.
    /// Implémente l'interface <see cref="IDashboardView{IEnumerable, AccountDashboardOptions}"/>.
    /// </summary>
    public class AccountDashboardForm : XtraForm, IDashboardView<IEnumerable<AccountDashboardDataRow>, AccountDashboardOptions> {
        private ChartControl _chart;
        private IContainer components;

        public AccountDashboardForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Événement déclenché lors du chargement du formulaire pour charger les données.
        /// </summary>
        public event EventHandler LoadData;

        /// <summary>
        /// Méthode appelée lors du chargement du formulaire.
        /// Déclenche l'événement <see cref="LoadData"/> si abonné.
        /// </summary>
        private void AccountDashboardForm_Load(object sender, EventArgs e) {
            // With no subscriber, nothing is fetched and the form stays without a chart.
            LoadData?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lie les données et les options au formulaire, génère le graphique et configure l'affichage.
        /// </summary>
        /// <param name="data">Données du tableau de bord à afficher.</param>
        /// <param name="options">Options de configuration du tableau de bord.</param>
        public void BindData(IEnumerable<AccountDashboardDataRow> data, AccountDashboardOptions options) {
            // Any previous chart is removed and disposed first. A repeated bind then replaces it
            // instead of stacking a second control, and an empty result leaves no stale chart behind.
            if (_chart!=null) {
                Controls.Remove(_chart);
                _chart.Dispose();
                _chart = null;
            }

            // An empty result closes the window instead of showing an empty chart. The list[0]
            // reads below depend on this check.
            if (!data.Any()) {
                Close();
                return;
            }

            // The rows are materialised once, so the chart and the title read the same rows.
            var list = data.ToList();
            _chart = AccountDashboardAdapter.CreateChart(list, options);

            _chart.Dock = DockStyle.Fill;
            Controls.Add(_chart);

            // The title reflects only the first row's account number and name.
            Text = string.Format(Texts.AccountChartForm_Title, list[0].NumeroCompte, list[0].NomCompte);
        }

        /// <summary>
        /// Libère les ressources utilisées par le formulaire.
        /// </summary>
        /// <param name="disposing">True si les ressources managées doivent être libérées.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialise les composants du formulaire et les paramètres d'affichage.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(650, 420);
            this.IconOptions.ShowIcon = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "AccountDashboardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "[AccountNumber] AccountName";
            this.Load += new System.EventHandler(this.AccountDashboardForm_Load);
            this.ResumeLayout(false);
        }
    }
}
