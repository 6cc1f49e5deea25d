// Stand-in for the DevExpress WinForms suite (DevExpress.Utils): appearances, SVG images and
// palettes, the style controller contract and the localizer's resource manager. Only the members
// that the parts use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    /// <summary>
    /// Appearance settings of a control; the options are kept.
    /// </summary>
    public class AppearanceObject
    {
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
    }

    /// <summary>
    /// A named list of SVG images, as used for button image lists.
    /// </summary>
    public class SvgImageCollection : Component, ISupportInitialize
    {
        private readonly List<KeyValuePair<string, Svg.SvgImage>> _images = new List<KeyValuePair<string, Svg.SvgImage>>();

        public SvgImageCollection()
        {
        }

        public SvgImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public int Count => _images.Count;

        public Svg.SvgImage this[int index] => _images[index].Value;

        public Svg.SvgImage this[string name] => _images.FirstOrDefault(i => i.Key == name).Value;

        public void Add(string name, Svg.SvgImage image)
        {
            _images.Add(new KeyValuePair<string, Svg.SvgImage>(name, image));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>
    /// The SVG document of an image, kept as its bytes. Resources hold it as a byte array.
    /// </summary>
    [TypeConverter(typeof(SvgImageConverter))]
    public class SvgImage
    {
        public SvgImage(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            Data = copy.ToArray();
        }

        public byte[] Data { get; }
    }

    /// <summary>
    /// Reads an <see cref="SvgImage"/> from the byte array a resource file stores.
    /// </summary>
    public class SvgImageConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is byte[] bytes ? new SvgImage(new MemoryStream(bytes)) : base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// A named colour of a palette.
    /// </summary>
    public class SvgColor
    {
        public SvgColor(string name, Color value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public Color Value { get; set; }
    }

    /// <summary>
    /// The colours that skin SVG images are painted with, found by name.
    /// </summary>
    public class SvgPalette
    {
        public List<SvgColor> Colors { get; } = new List<SvgColor>();

        public SvgColor this[string name] => Colors.FirstOrDefault(c => c.Name == name);
    }
}

namespace DevExpress.Utils.Controls
{
    /// <summary>
    /// A component that styles the editors bound to it (a layout control for its buttons).
    /// </summary>
    public interface IStyleController
    {
    }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>
    /// Localizer root of the suite. The suite's dialogs take their texts from a
    /// <see cref="DXComponentResourceManager"/> made for their own type.
    /// </summary>
    public static class XtraLocalizer
    {
        /// <summary>
        /// The English texts of the stand-in's dialogs, by container type and resource name.
        /// </summary>
        private static readonly Dictionary<(Type, string), string> EnglishTexts = new Dictionary<(Type, string), string>
        {
            [(typeof(XtraEditors.XtraInputBoxForm), "btnOk.Text")] = "OK",
            [(typeof(XtraEditors.XtraInputBoxForm), "btnCancel.Text")] = "Cancel",
        };

        /// <summary>
        /// A resource manager that an application puts in place of the suite's texts.
        /// </summary>
        public static ResourceManager UserResourceManager { get; set; }

        /// <summary>
        /// Gives the texts of one container type (a dialog) of the suite.
        /// </summary>
        internal class DXComponentResourceManager : ComponentResourceManager
        {
            private readonly Type containerType;

            public DXComponentResourceManager(Type containerType) : base(containerType)
            {
                this.containerType = containerType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string GetString(string name)
            {
                return EnglishTexts.TryGetValue((containerType, name), out var text) ? text : null;
            }
        }
    }
}
