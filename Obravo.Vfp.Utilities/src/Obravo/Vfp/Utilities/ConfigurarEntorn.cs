/*
 * Prepares the .NET side of a process hosted by FoxPro. VfpDotNetSetup runs, in a fixed order, the
 * exception-handler hookup, WinForms, NLog, Chilkat and DevExpress setup, then marks itself done
 * so later calls return at once. The FoxPro window handle is kept in VfpWindow, culture calls go
 * to LocalizationService, and ShowCursor forces the mouse cursor visible.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Chilkat;
using DevExpress.Utils;
using Obravo.Vfp.CustomDevExpress;
using Obravo.Vfp.CustomDevExpress.Localization;
using Obravo.Vfp.Logging;


namespace Obravo.Vfp.Utilities;

public static class ConfigurarEntorn
{
    /// <summary>
    /// Set only after every step succeeds; an exception from any step leaves it false, so the next
    /// call runs the whole sequence again.
    /// </summary>
    private static bool _isSetupComplete;

    public static Win32Window? VfpWindow;

    public static void VfpDotNetSetup(int foxProHwnd)
    {
        //If the Setup is already done, do nothing
        if (_isSetupComplete)
        {
            return;
        }

        // Forces GlobalExceptionHandler's static constructor, which attaches its logging handlers,
        // before any other step runs.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(GlobalExceptionHandler).TypeHandle);
        WinFormsSetup(foxProHwnd);
        NLogSetup();
        ChilkatSetup();
        DevExpressSetup();

        _isSetupComplete = true;
    }

    private static void WinFormsSetup(int foxProHwnd)
    {
        VfpWindow = new Win32Window(new IntPtr(foxProHwnd));

        Application.EnableVisualStyles();
        // WinForms requires this before the first window is created in the process, otherwise it
        // throws.
        Application.SetCompatibleTextRenderingDefault(false);
    }

    private static void NLogSetup()
    {
        LoggingHelper.NLogSetup();
    }

    public static void ChilkatSetup()
    {
        //Unlock the Chilkat library
        Global gbl = new();
        const string unlockCode = "CHILKAT_UNLOCK_CODE_PLACEHOLDER";
        bool success = gbl.UnlockBundle(unlockCode);
        if (!success)
        {
            throw new Exception("The Chilkat library cannot be unlocked.");
        }
    }

    private static void DevExpressSetup()
    {
        DevExpressHelper.DevExpressSetup(9.0F);
    }

    public static CultureInfo GetCulture()
    {
        return LocalizationService.Instance.GetCulture();
    }

    public static void SetCulture(string cultureName)
    {
        LocalizationService.Instance.SetCulture(cultureName);
    }

    [DllImport("user32.dll")]
    private static extern int ShowCursor(bool bShow);

    public static void ShowCursor()
    {
        //Fix to fix a bug in DevExpress UI controls that causes the app to hang, forcing the app to be closed via Task Manager.
        Cursor.Show();
        // ShowCursor(true) raises the display counter by one and returns the new value, and the
        // cursor shows only at zero or above. A counter at -3 needs three calls, returning -2, -1
        // and 0.
        do
        {
        } while (ShowCursor(true) < 0);
    }
}

public class Win32Window : IWin32Window
{
    public Win32Window(nint handle)
    {
        Handle = handle;
    }

    public nint Handle { get; }
}
