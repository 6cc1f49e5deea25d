using System.Drawing;

namespace Obravo.Vfp.Dashboards.Extensions
{
    /// <summary>
    /// Extensions for <see cref="Color"/>.
    /// </summary>
    public static class ColorExtensions
    {
        /// <summary>
        /// Returns the color darkened by <paramref name="amount"/>: R, G and B are scaled by (1 - amount), alpha is kept.
        /// </summary>
        /// <param name="color">The color to darken.</param>
        /// <param name="amount">How much darker, from 0 (unchanged) to 1 (black).</param>
        public static Color Darken(this Color color, float amount)
        {
            return Color.FromArgb(color.A, (int)(color.R * (1 - amount)), (int)(color.G * (1 - amount)), (int)(color.B * (1 - amount)));
        }
    }
}
