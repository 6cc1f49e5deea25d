// Stand-in for the DevExpress WinForms suite (DevExpress.LookAndFeel, DevExpress.Skins): the
// application's skin name and palette, and each skin's SVG palettes. Only the members that the parts
// use; nothing is painted with them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using DevExpress.Skins;
using DevExpress.Utils.Svg;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        Skin
    }

    /// <summary>
    /// Look and feel settings; <see cref="Default"/> is the application's.
    /// </summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public event EventHandler StyleChanged;

        public string SkinName { get; private set; } = "The Bezier";

        public string ActiveSvgPaletteName { get; private set; } = "";

        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

        public bool UseWindowsXPTheme { get; set; }

        /// <summary>
        /// Selects a skin and one of its palettes, built-in or custom, by name.
        /// </summary>
        public void SetSkinStyle(string skinName, string paletteName)
        {
            SkinName = skinName;
            ActiveSvgPaletteName = paletteName ?? "";
            CommonSkins.GetSkin(this).SelectedPaletteName = ActiveSvgPaletteName;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.Skins
{
    using DevExpress.LookAndFeel;

    public static class SkinManager
    {
        /// <summary>
        /// Form skins need no switch in the stand-in: its forms are plain Windows forms.
        /// </summary>
        public static void EnableFormSkins()
        {
        }
    }

    public static class CommonSkins
    {
        private static readonly Dictionary<string, Skin> Skins = new Dictionary<string, Skin>();

        /// <summary>
        /// The skin that a look and feel has selected; the same object for the same name.
        /// </summary>
        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            lock (Skins)
            {
                if (!Skins.TryGetValue(lookAndFeel.SkinName, out var skin))
                {
                    skin = new Skin(lookAndFeel.SkinName);
                    Skins.Add(skin.Name, skin);
                }

                return skin;
            }
        }
    }

    /// <summary>
    /// Key of a custom palette in <see cref="Skin.CustomSvgPalettes"/>.
    /// </summary>
    public class SvgPaletteKey
    {
        public SvgPaletteKey(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; }

        public string Name { get; }
    }

    public class Skin
    {
        /// <summary>
        /// Name that stands for whichever palette is active.
        /// </summary>
        public const string DefaultSkinPaletteName = "DefaultSkinPalette";

        internal Skin(string name)
        {
            Name = name;
            SvgPalettes = new SkinSvgPalettes(this);
        }

        public string Name { get; }

        public Dictionary<SvgPaletteKey, SvgPalette> CustomSvgPalettes { get; } = new Dictionary<SvgPaletteKey, SvgPalette>();

        public SkinSvgPalettes SvgPalettes { get; }

        internal string SelectedPaletteName { get; set; } = "";

        /// <summary>
        /// The skin's own palette, used while no custom palette is selected.
        /// </summary>
        internal SvgPalette BuiltInPalette { get; } = new SvgPalette
        {
            Colors =
            {
                new SvgColor("Paint", Color.FromArgb(240, 240, 240)),
                new SvgColor("Paint High", Color.White),
                new SvgColor("Brush", Color.FromArgb(80, 80, 80))
            }
        };
    }

    /// <summary>
    /// The palettes of a skin by name; <see cref="Skin.DefaultSkinPaletteName"/> gives the active one.
    /// </summary>
    public class SkinSvgPalettes
    {
        private readonly Skin _skin;

        internal SkinSvgPalettes(Skin skin)
        {
            _skin = skin;
        }

        public SvgPalette this[string name]
        {
            get
            {
                if (name == Skin.DefaultSkinPaletteName)
                {
                    name = _skin.SelectedPaletteName;
                }

                // The palette added last wins when two share a name.
                var custom = _skin.CustomSvgPalettes.LastOrDefault(p => p.Key.Name == name);
                return custom.Value ?? _skin.BuiltInPalette;
            }
        }
    }
}
