using System.Reflection;
using System.Resources;

using DevExpress.Utils.Localization;

using HarmonyLib;

using NLog;

namespace DevExpress.CustomLocalization;

/// <summary>
/// Custom localization setup.
/// </summary>
public static class XtraLocalizerSetup
{
    /// <summary>
    /// Initializes the DevExpress custom localization system.
    /// </summary>
    public static void CustomLocalizationSetup()
    {
        // The flag is not locked; concurrent first calls could both run PatchAll.
        if (_isSetupComplete)
        {
            return;
        }

        // Install patch:
        new Harmony("DevExpress.CustomLocalization").PatchAll(Assembly.GetExecutingAssembly());

        // Replace XtraLocalizer.UserResourceManager.
        XtraLocalizer.UserResourceManager = DevExpressResourceManager.Instance;
        // Set only after both steps succeed, so a failed patch can be retried by calling again.
        _isSetupComplete = true;
    }

    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    private static bool _isSetupComplete;
}
