using System;
using Obravo.Vfp.FoxProDatabases.Services;
using Obravo.Vfp.FoxProDatabases.Models;
using Obravo.Vfp.Logging;

namespace Obravo.Vfp.Dashboards {
    /// <summary>
    /// Présente les données et options d'un tableau de bord à une vue.
    /// Écoute l'événement de chargement de la vue pour récupérer et transmettre les données.
    /// </summary>
    /// <typeparam name="T">Type des données à afficher.</typeparam>
    /// <typeparam name="TO">Type des options de configuration du tableau de bord.</typeparam>
    public class DashboardPresenter<T, TO> {
        private readonly TO _options;
        private readonly IDashboardDataService<T, TO> _dataService;
        private readonly IDashboardView<T, TO> _view;

        /// <summary>
        /// Initialise une nouvelle instance de <see cref="DashboardPresenter{T, TO}"/>.
        /// </summary>
        /// <param name="dataService">Service de récupération des données.</param>
        /// <param name="view">Vue du tableau de bord.</param>
        /// <param name="options">Options de configuration du tableau de bord.</param>
        public DashboardPresenter(IDashboardDataService<T, TO> dataService, IDashboardView<T, TO> view, TO options) {
            _options = options;
            _dataService = dataService;
            _view = view;
            // The subscription happens here, so the presenter must be built before the view's Load
            // fires, or no data is requested.
            _view.LoadData += OnLoadData;
        }

        /// <summary>
        /// Gère l'événement de chargement de la vue.
        /// Récupère les données via le service et les transmet à la vue.
        /// </summary>
        private async void OnLoadData(object sender, EventArgs e) {
            try {
                // The view keeps responding while data is fetched. Awaited from the Load handler,
                // the continuation returns to the UI thread, so BindData can touch controls.
                var data = await _dataService.GetDataAsync(_options);
                _view.BindData(data, _options);
            } catch (Exception ex) {
                // The view is left without data; the cause goes to the log.
                LoggingHelper.Error(ex, "Error loading the dashboard data.");
            }
        }
    }
}
