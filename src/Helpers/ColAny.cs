using System.Drawing;

namespace Ixritra.GX.Controls.Helpers
{
    /// <summary>
    /// An Ixritra colour: model &lt;&lt; 24 | c1 &lt;&lt; 16 | c2 &lt;&lt; 8 | c3, where model 2 is RGB and
    /// the colour 0 is none (transparent).
    /// </summary>
    public class ColAny
    {
        private readonly int m_iGeoCol;

        /// <summary>
        /// Makes a colour from its model and components.
        /// </summary>
        public ColAny(int iModel, int iC1, int iC2, int iC3)
        {
            m_iGeoCol = iModel << 24 | iC1 << 16 | iC2 << 8 | iC3;
        }

        /// <summary>
        /// Makes a colour from an Ixritra colour.
        /// </summary>
        public ColAny(int iGeoCol)
        {
            m_iGeoCol = iGeoCol;
        }

        /// <summary>
        /// The Ixritra colour.
        /// </summary>
        public int GetGeoCol()
        {
            return m_iGeoCol;
        }

        /// <summary>
        /// The colour as a Color: Transparent for none.
        /// </summary>
        public Color GetColor()
        {
            if (m_iGeoCol == 0)
                return Color.Transparent;
            return Color.FromArgb(m_iGeoCol >> 16 & 0xFF, m_iGeoCol >> 8 & 0xFF, m_iGeoCol & 0xFF);
        }
    }

    /// <summary>
    /// Converts between Color and Ixritra colours.
    /// </summary>
    public static class GeoColourConverter
    {
        /// <summary>
        /// The Color of an Ixritra colour: Transparent for none.
        /// </summary>
        public static Color Geo2Colour(int iGeoCol)
        {
            return new ColAny(iGeoCol).GetColor();
        }

        /// <summary>
        /// The Ixritra (RGB) colour of a Color: none for a transparent one.
        /// </summary>
        public static int Colour2Geo(Color color)
        {
            return color.A == 0 ? 0 : new ColAny(2, color.R, color.G, color.B).GetGeoCol();
        }
    }
}
