/*
 * Checks that CustomLocalizationSetup installs the shared resource manager as XtraLocalizer's user
 * manager. After that, the input box's OK and Cancel captions must come out translated for Catalan
 * and Spanish, and in English for German. The captions are read the way the dialogs read them,
 * through a non-public resource manager type that is created by reflection for the dialog's type.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using DevExpress.CustomLocalization;
using DevExpress.Utils.Localization;
using Xunit;

namespace Security.Tests.CustomLocalization;

[Collection("Global state")]
public class XtraLocalizerSetupTests
{
    /// <summary>
    /// Asks a caption of the input box the way the suite's dialogs do: through the localizer's
    /// own resource manager made for the dialog type.
    /// </summary>
    private static string InputBoxCaption(string name, string culture)
    {
        // Both types are non-public, so they are looked up by name. GetType with true throws if
        // the dialog type cannot be found, instead of returning null.
        var managerType = typeof(XtraLocalizer).GetNestedType("DXComponentResourceManager", BindingFlags.NonPublic);
        var dialogType = typeof(XtraLocalizer).Assembly.GetType("DevExpress.XtraEditors.XtraInputBoxForm", true);
        var manager = (System.Resources.ResourceManager)Activator.CreateInstance(managerType, dialogType);
        var before = Thread.CurrentThread.CurrentUICulture;
        // The lookup follows the thread's UI culture, so the culture is switched only for this
        // call and restored in finally.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        try
        {
            return manager.GetString(name);
        }
        finally
        {
            Thread.CurrentThread.CurrentUICulture = before;
        }
    }

    [Theory]
    [InlineData("ca-ES", "D'acord", "Cancel·la")]
    [InlineData("es-ES", "Aceptar", "Cancelar")]
    [InlineData("de-DE", "OK", "Cancel")]
    public void CustomLocalizationSetup_TranslatesTheSuiteCaptions(string culture, string ok, string cancel)
    {
        // Setup runs once per theory case, so it must be safe to call repeatedly.
        XtraLocalizerSetup.CustomLocalizationSetup();

        Assert.Same(DevExpressResourceManager.Instance, XtraLocalizer.UserResourceManager);
        Assert.Equal(ok, InputBoxCaption("btnOk.Text", culture));
        Assert.Equal(cancel, InputBoxCaption("btnCancel.Text", culture));
    }
}
