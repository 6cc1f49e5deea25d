/*
 * Exercises the localization service, which keeps a process-wide culture; every test starts from
 * English, and the thread and default cultures are restored afterwards. Lookups return the
 * resource text formatted with the arguments, or the key itself when no resource has it. Extra
 * resource managers can be registered once and removed again. Reads fail when the thread's UI
 * culture drifts from the set default. Setting the culture without a code follows the Windows user
 * language list, otherwise ca-ES.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using Microsoft.Win32;
using Xunit;
using LocalizationService = Obravo.Vfp.Utilities.Localization.LocalizationService;

namespace Security.Tests.Utilities;

[Collection("Global state")]
public class LocalizationServiceTests : IDisposable
{
    private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
    private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;

    public LocalizationServiceTests() => LocalizationService.SetCulture("en");

    public void Dispose()
    {
        Thread.CurrentThread.CurrentCulture = _culture;
        Thread.CurrentThread.CurrentUICulture = _uiCulture;
        // Clearing the defaults stops the culture set by the tests from reaching threads created
        // later.
        CultureInfo.DefaultThreadCurrentCulture = null;
        CultureInfo.DefaultThreadCurrentUICulture = null;
    }

    /// <summary>
    /// A resource source that knows only Extra_Key and returns null for everything else, so lookups
    /// show whether it is registered.
    /// </summary>
    private sealed class OneKeyResources : ResourceManager
    {
        public override string GetString(string name, CultureInfo culture) => name == "Extra_Key" ? "Extra {0}" : null;
    }

    [Fact]
    public void Get_ReadsTexts_AndFallsBackToTheKey()
    {
        Assert.Equal("Accept", LocalizationService.Get("PickCertificate_BtnAccept"));
        Assert.Equal("Error loading the certificate: boom",
            LocalizationService.Get("CertificateHelper_ErrorMsg_UnknowErrorLoadingCertificate", "boom"));
        Assert.Equal("No_Such_Key", LocalizationService.Get("No_Such_Key"));
        Assert.Equal("No_Such_Key 7", LocalizationService.Get("No_Such_Key {0}", 7));
        // A whitespace key gives an empty string rather than the key.
        Assert.Equal("", LocalizationService.Get(" "));
        Assert.True(LocalizationService.Exists("CertificateField_Subject"));
        Assert.False(LocalizationService.Exists("No_Such_Key"));
    }

    [Fact]
    public void RegisterAndUnregister_AddAndRemoveASource()
    {
        var extra = new OneKeyResources();

        Assert.True(LocalizationService.Register(extra));
        // Registering the same instance twice is refused, and so is removing it twice.
        Assert.False(LocalizationService.Register(extra));
        Assert.Equal("Extra 1", LocalizationService.Get("Extra_Key", 1));
        Assert.True(LocalizationService.Unregister(extra));
        Assert.False(LocalizationService.Unregister(extra));
        Assert.Equal("Extra_Key", LocalizationService.Get("Extra_Key"));
        Assert.Throws<ArgumentNullException>(() => LocalizationService.Register(null));
    }

    [Fact]
    public void GetCulture_RequiresTheThreadToMatchTheDefault()
    {
        LocalizationService.SetCulture("es");
        Assert.Equal("es-ES", LocalizationService.GetCulture().Name);
        Assert.Equal("es", LocalizationService.GetLanguage());

        // Changing only this thread's UI culture makes it differ from the default set above, and
        // both GetCulture and Get reject that.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
        Assert.Throws<InvalidOperationException>(() => LocalizationService.GetCulture());
        Assert.Throws<InvalidOperationException>(() => LocalizationService.Get("PickCertificate_BtnAccept"));
    }

    [Theory]
    [InlineData("fr-FR", "ca-ES")]
    [InlineData("es-MX", "es-ES")]
    public void SetCulture_WithoutCode_TakesTheWindowsLanguageOrCatalan(string preferred, string expected)
    {
        // The test writes the user's preferred-language list in the registry and restores or
        // deletes it afterwards; fr-FR leads to ca-ES and es-MX to es-ES.
        const string key = @"HKEY_CURRENT_USER\Control Panel\International\User Profile";
        var previous = Registry.GetValue(key, "Languages", null);
        Registry.SetValue(key, "Languages", new[] { preferred }, RegistryValueKind.MultiString);
        try
        {
            LocalizationService.SetCulture();
            Assert.Equal(expected, LocalizationService.GetCulture().Name);
        }
        finally
        {
            if (previous != null) Registry.SetValue(key, "Languages", previous, RegistryValueKind.MultiString);
            else using (var profile = Registry.CurrentUser.OpenSubKey(@"Control Panel\International\User Profile", true)) profile?.DeleteValue("Languages", false);
        }
    }
}
