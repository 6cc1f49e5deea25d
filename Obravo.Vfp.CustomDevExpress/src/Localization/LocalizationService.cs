using System;
using System.Globalization;
using System.Threading;

namespace Obravo.Vfp.CustomDevExpress.Localization
{
    /// <summary>
    /// Holds the application's culture and tells the open dialogs when it changes.
    /// </summary>
    public class LocalizationService
    {
        #region Public-Properties

        public static LocalizationService Instance { get; } = new LocalizationService();

        /// <summary>
        /// Raised after SetCulture has applied the new culture.
        /// </summary>
        public event Action<CultureInfo> CultureChanged;

        #endregion Public-Properties

        #region Public-Methoden

        public CultureInfo GetCulture()
        {
            return Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>
        /// A neutral name becomes its specific culture, e.g. "es" gives es-ES. The process defaults
        /// are set too, so new threads get the same culture.
        /// </summary>
        public void SetCulture(string cultureName)
        {
            var culture = CultureInfo.CreateSpecificCulture(cultureName);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureChanged?.Invoke(culture);
        }

        #endregion Public-Methoden
    }
}
