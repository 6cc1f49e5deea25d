using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;

using NLog;
using NLog.Config;
using NLog.Layouts;

namespace DevExpress.CustomLocalization;

/// <summary>
/// A <see cref="ResourceManager"/> with an added cache and support for multiple resource managers.
/// Singleton class.
/// </summary>
public class DevExpressResourceManager : ResourceManager
{
    // Variables:
    private static DevExpressResourceManager? _instance;
    private readonly Dictionary<string, ResourceManager> _resourceManagers = [];
    /// <summary>
    /// Keyed by name and culture, so the same name looked up under two cultures is cached twice.
    /// Only non-empty values found in some registered manager are stored here.
    /// </summary>
    private readonly Dictionary<(string ResourceName, CultureInfo Culture), string> _stringCache = []; // This is our custom cache.
    /// <summary>
    /// Keyed by name and culture, like the string cache, so a miss under one culture does not hide
    /// the name under another. Adding or removing a manager clears this set and the string cache.
    /// </summary>
    private readonly HashSet<(string ResourceName, CultureInfo Culture)> _notFoundStrings = []; // Track not found strings.
    internal static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    private static readonly object _lock = new();

    private DevExpressResourceManager()
    {
        // NLog is set up before the managers are loaded so that registration traces and load
        // errors reach the configured targets.
        NLogSetup();
        InitializeResourceManagersFromCurrentAssembly();
    }

    /// <summary>
    /// Configure <see cref="NLog"/>.
    /// </summary>
    private static void NLogSetup()
    {
        // Another assembly that loaded the same config first sets "isConfigured"; skipping here
        // keeps its folder and targets instead of replacing them.
        if (LogManager.Configuration != null &&
            LogManager.Configuration.Variables.ContainsKey("isConfigured") &&
            (LogManager.Configuration.Variables["isConfigured"] as SimpleLayout)?.Text == "true")
        {
            Logger.Debug($"NLog reconfiguration skipped. Already configured by '{LogManager.Configuration.Variables["isConfiguredBy"]}'.");
            return;
        }

        try
        {
            // Location can be empty for an assembly loaded from bytes, which gives no directory
            // and leaves NLog as it was.
            var fileLocation = Path.GetDirectoryName(typeof(DevExpressResourceManager).Assembly.Location);
            if (fileLocation == null)
            {
                return;
            }

            var nlogConfigFile = Path.Combine(path1: fileLocation, path2: "NLog.config");

            if (!File.Exists(nlogConfigFile))
            {
                return;
            }

            LogManager.Configuration = new XmlLoggingConfiguration(nlogConfigFile);
            // Two levels up from the assembly folder is tried first; only when that folder is
            // missing does logging fall back to a "logs" folder next to the assembly.
            var logsDir = Path.Combine(fileLocation, "..\\..", "logs"); // "bin/x64/Debug/logs" (for debug).
            if (!Directory.Exists(logsDir))
            {
                logsDir = Path.Combine(fileLocation, "logs"); // "bin/x64/Release/logs" (for release).
            }

            logsDir = Path.GetFullPath(logsDir);
            Directory.CreateDirectory(logsDir);

            // These variables are set after the XML is loaded, so layouts that use
            // ${var:logFolder} resolve only once ReconfigExistingLoggers has run.
            LogManager.Configuration.Variables["logFolder"] = logsDir;
            LogManager.Configuration.Variables["isConfigured"] = "true";
            LogManager.Configuration.Variables["isConfiguredBy"] = Assembly.GetExecutingAssembly().FullName;
            LogManager.ReconfigExistingLoggers();

            Logger.Debug($"NLog reconfigured by '{LogManager.Configuration.Variables["isConfiguredBy"]}' on '{nlogConfigFile}'");
        }
        catch (Exception ex)
        {
            // Rethrows with the original stack trace; the plain throw after it is never reached
            // and only satisfies flow analysis.
            ExceptionDispatchInfo.Capture(ex).Throw();
            throw;
        }
    }

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static DevExpressResourceManager Instance
    {
        get
        {
            // Double-checked lock: the outer test avoids locking after first use, and ??= inside
            // the lock ensures only one constructor run.
            if (_instance == null)
            {
                lock (_lock)
                {
                    // The same lock also guards the manager dictionary, so a caller that holds it
                    // while reaching this getter re-enters on the same thread without blocking.
                    _instance ??= new DevExpressResourceManager();
                }
            }

            return _instance!;
        }
    }

    /// <summary>
    /// Culture to use in resource lookups.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static CultureInfo? Culture { get; set; }

    /// <summary>
    /// Initializes resource managers from embedded resources in the current assembly.
    /// </summary>
    private void InitializeResourceManagersFromCurrentAssembly()
    {
        // Dynamically load all embedded .resources files in this assembly.
        foreach (var name in Assembly.GetExecutingAssembly().GetManifestResourceNames())
        {
            // Only compiled .resources streams can back a ResourceManager; other embedded files
            // are ignored.
            if (name.EndsWith(value: ".resources"))
            {
                try
                {
                    // Strips only the ".resources" suffix; the dotted base name is what
                    // ResourceManager needs to locate the stream.
                    var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(name);
                    // The short name is used only as the dictionary key; the full name still goes
                    // to the ResourceManager.
                    var resourceName = ExtractResourceName(fileNameWithoutExtension);
                    AddResourceManager(managerName: resourceName, resourceFileName: fileNameWithoutExtension);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Extracts the meaningful resource name from fully qualified name.
    /// </summary>
    /// <param name="fullResourceName">Fully qualified resource name.</param>
    /// <returns>Resource name without the type prefix and <see cref="ResourceManager"/> references.</returns>
    private static string ExtractResourceName(string fullResourceName)
    {
        var typeName = typeof(DevExpressResourceManager).FullName;
        if (typeName != null)
        {
            // Builds the prefix "<namespace>.Texts." from this type's full name, so
            // "DevExpress.CustomLocalization.Texts.Foo" becomes "Foo". Names outside that prefix
            // stay unchanged.
            var namespaceFilter = typeName.Replace(oldValue: "DevExpressResourceManager", newValue: "Texts.");
            return fullResourceName.Replace(namespaceFilter, "");
        }

        return fullResourceName;
    }

    /// <inheritdoc />
    public override string? GetString(string name, CultureInfo? culture)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // An explicit culture wins, then the static Culture, then the thread's UI culture.
        culture ??= Culture ?? CultureInfo.CurrentUICulture;

        Logger.Trace("[GET] ({cultureName}) '{resourceName}'", culture, name);

        // First check our custom cache.
        var key = (name, culture);
        // The caches and the managers are shared by every thread, so the lookup holds the lock.
        lock (_lock)
        {
            if (_stringCache.TryGetValue(key, out string? value))
            {
                Logger.Trace("[CACHEHIT] ({cultureName}) '{resourceName}' => '{resourceValue}'", culture, name, value);
                return value;
            }

            // Quick check if resource was previously not found.
            if (_notFoundStrings.Contains(key))
            {
                Logger.Trace("[SKIPNOTFOUND] ({cultureName}) '{resourceName}'", culture, name);
                return null;
            }

            // Try to get the resource from our managed resources cache.
            foreach (var kvp in _resourceManagers)
            {
                try
                {
                    // An empty string counts as a miss, so a translation left blank falls through to
                    // the next manager and may end in the not-found set.
                    var result = kvp.Value.GetString(name, culture);
                    if (!string.IsNullOrEmpty(result))
                    {
                        Logger.Trace("[FOUND] ({cultureName}) '{resourceName}' => '{resourceValue}'", culture, name, result);
                        _stringCache[key] = result;
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    // A failing manager is logged and skipped rather than stopping the search.
                    Logger.Error(ex);
                    // Continue with next resource manager.
                }
            }

            // If not found, add to cache of not found strings.
            _notFoundStrings.Add(key);
        }
        Logger.Warn("[NOTFOUND] ({cultureName}) '{resourceName}'", culture, name);
        return null;
    }

    /// <inheritdoc />
    public override string? GetString(string name)
    {
        // Passing the static Culture, which may be null, lets the overload apply its fallback to
        // the UI culture.
        return GetString(name, Culture);
    }

    /// <inheritdoc />
    public override object? GetObject(string name, CultureInfo? culture)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Objects are not cached and misses are not remembered; every call searches all managers
        // again.
        culture ??= Culture ?? CultureInfo.CurrentUICulture;
        Logger.Trace("[GETOBJECT] ({cultureName}) '{resourceName}'", culture, name);

        lock (_lock)
        {
            foreach (var manager in _resourceManagers)
            {
                try
                {
                    var result = manager.Value.GetObject(name, culture);
                    if (result != null)
                    {
                        Logger.Trace("[FOUND] ({cultureName}) '{resourceName}' => '{resourceValue}'", culture, name, result);
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    // Continue with next resource manager.
                }
            }
        }

        return null;
    }

    /// <inheritdoc />
    public override object? GetObject(string name)
    {
        return GetObject(name, Culture);
    }

    /// <summary>
    /// Gets a string from a named resource.
    /// </summary>
    /// <param name="resourceName">Name of the resource manager.</param>
    /// <param name="stringName">Name of the string.</param>
    /// <returns>The localized string or null if not found.</returns>
    public string? GetStringFromResource(string resourceName, string stringName)
    {
        // Looks up a single manager by the short name from ExtractResourceName and bypasses both
        // caches.
        if (string.IsNullOrEmpty(resourceName) || string.IsNullOrEmpty(stringName))
        {
            return null;
        }

        if (!_resourceManagers.TryGetValue(resourceName, out var rm))
        {
            return null;
        }

        try
        {
            return rm.GetString(stringName, Culture ?? CultureInfo.CurrentUICulture);
        }
        catch
        {
            // Any lookup failure, such as a missing satellite stream, is turned into null.
            return null;
        }
    }

    /// <summary>
    /// Adds a resource manager with the specified manager name and resource file name.
    /// </summary>
    /// <param name="managerName">The name of the resource manager.</param>
    /// <param name="resourceFileName">The name of the resource file.</param>
    public void AddResourceManager(string managerName, string resourceFileName)
    {
        if (string.IsNullOrEmpty(managerName) || string.IsNullOrEmpty(resourceFileName))
        {
            return;
        }

        try
        {
            Logger.Trace($"Registering resource manager '{managerName}' for '{resourceFileName}'");
            // Resource streams are always resolved against this assembly, whatever assembly
            // registered the name.
            var resourceManager = new ResourceManager(resourceFileName, typeof(DevExpressResourceManager).Assembly);
            AddResourceManager(managerName: managerName, resourceManager: resourceManager);
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            throw;
        }
    }

    /// <summary>
    /// Adds a resource manager with the specified manager name and resource manager instance.
    /// </summary>
    /// <param name="managerName">The name of the resource manager.</param>
    /// <param name="resourceManager">The resource manager instance.</param>
    public void AddResourceManager(string managerName, ResourceManager resourceManager)
    {
        if (string.IsNullOrEmpty(managerName) || resourceManager == null)
        {
            return;
        }

        lock (_lock)
        {
            // Registering an existing name replaces the previous manager without releasing it.
            // The caches are cleared, so names are looked up again in the new set of managers.
            _resourceManagers[managerName] = resourceManager;
            _stringCache.Clear();
            _notFoundStrings.Clear();
        }
    }

    /// <summary>
    /// Removes a resource manager with the specified name.
    /// </summary>
    /// <param name="name">The name of the resource manager to remove.</param>
    public void RemoveResourceManager(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        lock (_lock)
        {
            if (_resourceManagers.TryGetValue(name, out var rm))
            {
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'ReleaseAllResources()' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                rm?.ReleaseAllResources();
#pragma warning restore CA1416 // This call site is reachable on all platforms. 'ReleaseAllResources()' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                // Strings cached from this manager are dropped with the caches.
                _resourceManagers.Remove(name);
                _stringCache.Clear();
                _notFoundStrings.Clear();
            }
        }
    }

    /// <summary>
    /// Releases all resources used by this resource manager. A call to this method allows the
    /// resource manager to attempt to free any resources it has allocated.
    /// </summary>
    public override void ReleaseAllResources()
    {
        lock (_lock)
        {
            foreach (var manager in _resourceManagers.Values)
            {
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'ReleaseAllResources()' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                manager?.ReleaseAllResources();
#pragma warning restore CA1416 // This call site is reachable on all platforms. 'ReleaseAllResources()' is unsupported on: 'ios', 'maccatalyst', 'tvos'
            }

            // The caches go with the managers, so no earlier result is returned afterwards.
            _resourceManagers.Clear();
            _stringCache.Clear();
            _notFoundStrings.Clear();
        }

        // No base call: this manager loads no resource set of its own, and the base class fails on
        // a manager made with its parameterless constructor.
    }

    /// <summary>
    /// Gets all registered resource managers.
    /// </summary>
    /// <returns>A read-only dictionary of resource manager names and instances.</returns>
    public IReadOnlyDictionary<string, ResourceManager> GetResourceManagers()
    {
        lock (_lock)
        {
            // Returns a copy taken under the lock so callers can enumerate it while managers
            // change.
            return new Dictionary<string, ResourceManager>(_resourceManagers);
        }
    }
}
