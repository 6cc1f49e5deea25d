/*
 * Looks up localized strings across a set of registered ResourceManager instances and controls the
 * process-wide culture those lookups use. One lock guards the set: Register, Unregister and Clear
 * change it, while Get and Exists walk it in HashSet enumeration order and stop at the first
 * manager that has the key. SetCulture should run before any lookup, because GetCulture throws
 * unless the calling thread's UI culture equals the default UI culture, and SetCulture assigns
 * both together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;

using Microsoft.Win32;

using Obravo.Vfp.Logging;
using Obravo.Vfp.Utilities.Properties;

namespace Obravo.Vfp.Utilities.Localization
{
    /// <summary>
    /// Provides methods to retrieve localized text.
    /// </summary>

    public static class LocalizationService
    {
        /// <summary>
        /// Holds each manager at most once, so a second Register of the same instance returns
        /// false.
        /// </summary>
        static private readonly HashSet<ResourceManager> _resourceManagers = [];
        /// <summary>
        /// Taken for every read and write of _resourceManagers.
        /// </summary>
        static private readonly object _lock = new();

        /// <summary>
        /// Initializes the <see cref="LocalizationService"/> class.
        /// </summary>

        static LocalizationService()
        {
            // Makes the built-in texts searchable without callers registering them, but Clear and
            // Unregister can still remove them.
            Register(Texts.ResourceManager);
        }

        /// <summary>
        /// Registers a new <see cref="ResourceManager"/> to the services.
        /// </summary>
        /// 
        /// <param name="resourceManager">
        /// The new resource manager.
        /// </param>
        /// 
        /// <returns>
        /// True, if the resource manager has been added successfully,
        /// false otherwise.
        /// </returns>
        /// 
        /// <exception cref="ArgumentNullException">
        /// Thrown if argument <paramref name="resourceManager"/> is null.
        /// </exception>

        static public bool Register(ResourceManager resourceManager)
        {
            if (resourceManager == null)
            {
                throw new ArgumentNullException(nameof(resourceManager));
            }

            lock (_lock)
            {
                return _resourceManagers.Add(resourceManager);
            }
        }

        /// <summary>
        /// Unregisters a <see cref="ResourceManager"/> from the services.
        /// </summary>
        /// 
        /// <param name="resourceManager">
        /// The resource manager to be removed.
        /// </param>
        /// 
        /// <returns>
        /// True, if the resource manager has been removed successfully,
        /// false otherwise.
        /// </returns>
        /// 
        /// <exception cref="ArgumentNullException">
        /// Thrown if argument <paramref name="resourceManager"/> is null.
        /// </exception>

        static public bool Unregister(ResourceManager resourceManager)
        {
            if (resourceManager == null)
            {
                throw new ArgumentNullException(nameof(resourceManager));
            }

            lock (_lock)
            {
                return _resourceManagers.Remove(resourceManager);
            }
        }

        /// <summary>
        /// Removes every manager, including the built-in one, so Get afterwards returns each key
        /// unchanged.
        /// </summary>
        static public void Clear()
        {
            lock (_lock)
            {
                _resourceManagers.Clear();
            }
        }

        /// <summary>
        /// Calls GetCulture on every access, so it throws under the same conditions.
        /// </summary>
        static public CultureInfo CurrentCulture => GetCulture();

        static public string GetLanguage()
        {
            return GetCulture().TwoLetterISOLanguageName;
        }

        static public void SetLanguage(string twoLetterISOLanguageName)
        {
            SetCulture(twoLetterISOLanguageName);
        }

        static public CultureInfo GetCulture()
        {
            // Throws when SetCulture was never called, because the default is null, or when this
            // thread's UI culture was changed apart from the default.
            if (!Thread.CurrentThread.CurrentUICulture.Equals(CultureInfo.DefaultThreadCurrentUICulture))
            {
                throw new InvalidOperationException($"Current UI culture '{Thread.CurrentThread.CurrentUICulture.Name}' differs from the default culture '{CultureInfo.DefaultThreadCurrentUICulture?.Name}'.");
            }

            return Thread.CurrentThread.CurrentUICulture;
        }
        static public void SetCulture(string cultureCode = null)
        {
            // Restricts only the Windows fallback. An explicit cultureCode skips this check.
            HashSet<string> availableLanguages = ["ca", "es", "en"];
            if (string.IsNullOrWhiteSpace(cultureCode))
            {
                var windowsLanguage = GetWindowsLanguage();
                // Example: a Windows language of "fr" is not in the set, so "ca" is used, while
                // "es" is kept.
                cultureCode = availableLanguages.Contains(windowsLanguage)
                    ? windowsLanguage
                    : "ca"; // Default language
            }

            // Turns a neutral code such as "es" into a specific culture like es-ES. An unknown
            // code throws CultureNotFoundException.
            var culture = CultureInfo.CreateSpecificCulture(cultureCode);
            // Setting both the thread and default cultures keeps GetCulture's equality check true
            // on this thread and on threads that take the defaults.
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }

        static public string GetWindowsLanguage()
        {
            // Reads a multi-string value, which arrives as string[], or null when the key or value
            // is absent.
            object val = Registry.GetValue("HKEY_CURRENT_USER\\Control Panel\\International\\User Profile", "Languages", null);
            var defaultCultureInfoName = CultureInfo.InstalledUICulture.Name;

            var preferedLanguages = val as string[];
            if (preferedLanguages != null && preferedLanguages.Length > 0)
            {
                // The first entry is the user's most preferred language.
                defaultCultureInfoName = preferedLanguages[0];
            }

            try
            {
                // Example: "es-ES" becomes "es". If the name is invalid, the installed UI culture
                // is used instead.
                return new CultureInfo(defaultCultureInfoName).TwoLetterISOLanguageName.ToLower();
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToLower();
            }
        }

        static public string Get(string key)
        {
            // Blank keys return empty without logging a warning.
            if (string.IsNullOrWhiteSpace(key))
            {
                return string.Empty;
            }

            lock (_lock)
            {
                foreach (var resourceManager in _resourceManagers)
                {
                    string translation = resourceManager.GetString(key, CurrentCulture);

                    // An empty translation counts as missing, so the next manager is tried.
                    if (!string.IsNullOrEmpty(translation))
                    {
                        return translation;
                    }
                }
            }

            // Logs the miss and returns the key itself, so the missing text is visible in the UI.
            LoggingHelper.Warn($"[LOC] Missing key: {key} ({CurrentCulture.Name})");
            return key;
        }

        static public string Get(string key, params object[] args)
        {
            // When the key is missing, the key text itself becomes the format string.
            return string.Format(Get(key), args);
        }

        static public bool Exists(string key)
        {
            lock (_lock)
            {
                foreach (var resourceManager in _resourceManagers)
                {
                    string translation = resourceManager.GetString(key, CurrentCulture);
                    // Unlike Get, this treats an empty translation as existing.
                    if (translation != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
