using System.ComponentModel;
using System.Windows.Forms;

namespace Ixritra.GX.Controls
{
	/// <summary>
	/// Helper class, sadly necessary to redirect error provider calls in some of our composite ui controls which are not
	/// inheriting from BaseControl where we have the implementation for this stuff.
	/// </summary>
	[ProvideProperty("Error", typeof(Control))]
	[ProvideProperty("IconAlignment", typeof(Control))]
	[ProvideProperty("IconPadding", typeof(Control))]
	[ComplexBindingProperties("DataSource", "DataMember")]
	public class GeoErrorProvider : ErrorProvider
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public GeoErrorProvider() : base()
		{ }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentControl">Parent control, namely the form on which the provider is put on.</param>
		public GeoErrorProvider(ContainerControl parentControl) : base(parentControl)
		{ }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="container">Parent container, namely the form on which the provider is put on.</param>
		public GeoErrorProvider(IContainer container) : base(container)
		{ }

		/// <summary>
		/// Sets the error.
		/// </summary>
		/// <param name="control">The control for which the error is being set.</param>
		/// <param name="value">The actual error message.</param>
        public new void SetError(Control control, string value)
        {
            // Composite controls can name a buddy control that should carry the error glyph; the
            // error goes there instead of onto the container.
            if (control is BaseControl && ((BaseControl)control).ErrorProviderBuddy != null)
            {
                base.SetError(((BaseControl)control).ErrorProviderBuddy, value);
            }
            else
            {
                base.SetError(control, value);
            }
        }

		/// <summary>
		/// Gets the current error set.
		/// </summary>
		/// <param name="control">The control for which to get the error.</param>
		/// <returns>The current error if set.</returns>
        public new string GetError(Control control)
        {
            // Reads from the same control that SetError wrote to, so the error set through the
            // buddy is found again.
            if (control is BaseControl && ((BaseControl)control).ErrorProviderBuddy != null)
            {
                return base.GetError(((BaseControl)control).ErrorProviderBuddy);
            }
            else
            {
                return base.GetError(control);
            }
        }
    }
}
