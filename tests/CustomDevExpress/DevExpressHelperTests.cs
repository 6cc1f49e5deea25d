/*
 * Checks that one call to DevExpressHelper.DevExpressSetup with a size of 11 reconfigures the
 * process-wide look-and-feel. The active SVG palette gets the expected name, and the default skin
 * palette carries the expected Paint High and Key Paint colours. The default, menu and print fonts
 * all take the size, message boxes allow HTML, and XtraLocalizer uses the shared resource manager.
 */
using System.Drawing;
using DevExpress.CustomLocalization;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Localization;
using DevExpress.XtraEditors;
using Obravo.Vfp.CustomDevExpress;
using Xunit;

namespace Security.Tests.CustomDevExpress;

[Collection("Global state")]
public class DevExpressHelperTests
{
    [Fact]
    public void DevExpressSetup_ActivatesTheObravoPalette_FontsHtmlAndLocalization()
    {
        DevExpressHelper.DevExpressSetup(11F);

        // The colours are read from the default-named SVG palette of the default look-and-feel's
        // common skin, so the assertions see whatever setup wrote into that entry.
        var palette = CommonSkins.GetSkin(UserLookAndFeel.Default).SvgPalettes[Skin.DefaultSkinPaletteName];
        Assert.Equal("Obravo", UserLookAndFeel.Default.ActiveSvgPaletteName);
        Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), palette["Paint High"].Value.ToArgb());
        Assert.Equal(Color.FromArgb(217, 31, 38).ToArgb(), palette["Key Paint"].Value.ToArgb());
        Assert.Equal(11F, WindowsFormsSettings.DefaultFont.Size);
        Assert.Equal(11F, WindowsFormsSettings.DefaultMenuFont.Size);
        Assert.Equal(11F, WindowsFormsSettings.DefaultPrintFont.Size);
        Assert.True(XtraMessageBox.AllowHtmlText);
        Assert.Same(DevExpressResourceManager.Instance, XtraLocalizer.UserResourceManager);
    }
}
