using DevExpress.CustomLocalization;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Obravo.Vfp.CustomDevExpress
{
    /// <summary>
    /// Static entry point for application-wide DevExpress setup; DevExpressSetup is meant to run
    /// once at startup before any form is created.
    /// </summary>
    public static class DevExpressHelper
    {
        #region Public-Methoden

        /// <summary>
        /// Order matters: saved settings load first, so the font and skin assignments that follow
        /// replace whatever the saved file held.
        /// </summary>
        public static void DevExpressSetup(float defaultFontSize = 9F)
        {
            // Set up DevExpress components.
            SkinManager.EnableFormSkins();

            // Load the saved skin name and skin style.
            WindowsFormsSettings.LoadApplicationSettings();

            // Sets the default font of the entire WinForms application.
            WindowsFormsSettings.DefaultFont = new Font("Segoe UI", defaultFontSize);
            // Menus and printing get the same face and size as the default font, so every surface
            // matches the chosen defaultFontSize.
            WindowsFormsSettings.DefaultMenuFont = new Font("Segoe UI", defaultFontSize);
            // A separate Font instance is created for each setting rather than one shared object.
            WindowsFormsSettings.DefaultPrintFont = new Font("Segoe UI", defaultFontSize);

            // Custom theme colors of DevExpress controls.
            SetObravoCustomSkin();

            // Localization is set up after the skin, so translated texts are in place before the
            // first form loads.
            EnableCustomLocalization();

            // Erlaube in DevExpress-Messages die Verwendung von 
            // sehr einfachen HTLM-Tags wie zB. <color=red><b>HALLO</b></color>
            XtraMessageBox.AllowHtmlText = true;
        }

        private static void EnableCustomLocalization()
        {
            XtraLocalizerSetup.CustomLocalizationSetup();
        }

        #endregion Public-Methoden

        #region Private-Methoden

        /// <summary>
        /// Alternative to the custom palette; nothing in this file calls it.
        /// </summary>
        private static void SetMicrosoftWindowsSkin()
        {
            // Switch to Windows XP on the desktop and paint DevExpress controls.
            UserLookAndFeel.Default.UseWindowsXPTheme = true;
            // Style3D together with the XP theme draws controls with native Windows visuals
            // instead of the skin.
            UserLookAndFeel.Default.Style = LookAndFeelStyle.Style3D;
        }

        /// <summary>
        /// The base skin must be active before its palette collection is read, because GetSkin
        /// returns the skin of the current look and feel.
        /// </summary>
        private static void SetObravoCustomSkin()
        {
            // Create a custom palette:            
            SvgPalette palette = new SvgPalette
            {
                Colors =
                {
                    new SvgColor("Paint", Color.FromArgb(227, 227, 227)),
                    new SvgColor("Paint High", Color.FromArgb(255, 255, 255)),
                    new SvgColor("Paint Shadow", Color.FromArgb(215, 215, 215)),
                    new SvgColor("Paint Deep Shadow", Color.FromArgb(210, 210, 210)),

                    new SvgColor("Brush", Color.FromArgb(0, 0, 0)),
                    new SvgColor("Brush Light", Color.FromArgb(99, 99, 99)),
                    new SvgColor("Brush High", Color.FromArgb(0, 0, 0)),
                    new SvgColor("Brush Major", Color.FromArgb(191, 191, 191)),
                    new SvgColor("Brush Minor", Color.FromArgb(209, 209, 209)),

                    new SvgColor("Accent Paint", Color.FromArgb(23, 107, 209)),
                    new SvgColor("Accent Paint Light", Color.FromArgb(191, 224, 255)),
                    new SvgColor("Accent Brush", Color.FromArgb(255, 255, 255)),
                    new SvgColor("Accent Brush Light", Color.FromArgb(122, 175, 235)),

                    new SvgColor("Key Paint", Color.FromArgb(217, 31, 38)),
                    new SvgColor("Key Brush", Color.FromArgb(255, 255, 255)),
                    new SvgColor("Key Brush Light", Color.FromArgb(80, 0, 0)),

                    new SvgColor("Red", Color.FromArgb(217, 31, 38)),
                    new SvgColor("Green", Color.FromArgb(60, 146, 92)),
                    new SvgColor("Blue", Color.FromArgb(58, 116, 194)),
                    new SvgColor("Yellow", Color.FromArgb(252, 169, 10)),
                    new SvgColor("Black", Color.FromArgb(99, 99, 99)),
                    new SvgColor("Gray", Color.FromArgb(173, 173, 173)),
                    new SvgColor("White", Color.FromArgb(255, 255, 255)),

                    new SvgColor("altRed", Color.FromArgb(217, 31, 38)),
                    new SvgColor("altGreen", Color.FromArgb(60, 146, 92)),
                    new SvgColor("altBlue", Color.FromArgb(58, 116, 194)),
                    new SvgColor("altYellow", Color.FromArgb(252, 169, 10)),
                    new SvgColor("altBlack", Color.FromArgb(99, 99, 99)),
                    new SvgColor("altGray", Color.FromArgb(173, 173, 173)),
                    new SvgColor("altWhite", Color.FromArgb(255, 255, 255))
                }
            };

            // Switch to the desired skin.
            UserLookAndFeel.Default.SetSkinStyle("The Bezier", "Leaf Rustle");

            // Add the palette to the current skin.
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            // The current palette count serves as the key index, so each call appends a new entry;
            // calling this twice adds a second "Obravo" palette.
            skin.CustomSvgPalettes.Add(new SvgPaletteKey(skin.CustomSvgPalettes.Count, "Obravo"), palette);

            // Apply the palettes to the application.
            UserLookAndFeel.Default.SetSkinStyle(skin.Name, "Obravo");
        }

        #endregion Private-Methoden
    }
}
