using System;
using System.ComponentModel;
using System.Globalization;

namespace Ixritra.GX.Controls.Helpers
{
    /// <summary>
    /// Shows the Ixritra dummy integer (-2147483647) as blank in the property grid, and blank as the dummy.
    /// </summary>
    public class GeoInt32Converter : Int32Converter
    {
        /// <inheritdoc/>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string && ((string)value).Trim().Length == 0)
                return -2147483647;
            return base.ConvertFrom(context, culture, value);
        }

        /// <inheritdoc/>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is int && (int)value == -2147483647)
                return string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Shows the Ixritra dummy real (-1e32) as blank in the property grid, and blank as the dummy.
    /// </summary>
    public class GeoDoubleConverter : DoubleConverter
    {
        /// <inheritdoc/>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string && ((string)value).Trim().Length == 0)
                return -1e32;
            return base.ConvertFrom(context, culture, value);
        }

        /// <inheritdoc/>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double && (double)value == -1e32)
                return string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
