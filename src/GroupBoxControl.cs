/*
 * Draws a group box that shows either the standard frame or, when SeparatorLook is on, a single
 * etched horizontal line with the caption inset at its left. OnPaint hands off to the base
 * GroupBox unless the flag is set. In separator mode it picks a text color, measures and draws the
 * caption, then draws paired dark and light lines at half the caption height, leaving a gap where
 * the text sits.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Resources;
using Ixritra.GX.Controls.Helpers;

using System.Windows.Forms.VisualStyles;

namespace Ixritra.GX.Controls
{
	[ToolboxBitmap(typeof(GroupBoxControl), "GroupBoxControl.bmp")]
	[System.ComponentModel.ToolboxItem(true)]
	public class GroupBoxControl : GroupBox, IGrowParentAnchorFamilyControlClass
	{
		#region member variables

		/// <summary>
		/// Backing field for SeparatorLook; false keeps the normal framed GroupBox painting.
		/// </summary>
		private bool m_bSeparatorLook;
		#endregion
		/// <summary>
		/// Constructor.
		/// </summary>
		public GroupBoxControl()
		{
			InitializeComponent();
		}

		private System.ComponentModel.IContainer components;

		protected override void OnPaint(PaintEventArgs e)
		{
			// Returning right after base.OnPaint skips all custom drawing, so the frame and
			// caption come only from GroupBox.
			if (!m_bSeparatorLook)
			{
				base.OnPaint(e);
				return;
			}

			Graphics g = e.Graphics;

			Color textColor = ForeColor;
			// With visual styles on, an enabled control takes its text color from the theme's
			// group box element; otherwise ForeColor is kept, and a disabled control uses GrayText
			// in both cases.
			if (Application.RenderWithVisualStyles)
			{
				VisualStyleRenderer renderer =
					new VisualStyleRenderer(Enabled ? VisualStyleElement.Button.GroupBox.Normal : VisualStyleElement.Button.GroupBox.Disabled);
				if (Enabled)
				{
					textColor = renderer.GetColor(ColorProperty.TextColor);
				}
				else
				{
					textColor = SystemColors.GrayText;
				}
			}
			else
			{
				if (!Enabled)
					textColor = SystemColors.GrayText;
			}
			// The caption is inset 7 pixels on each side: a client width of 200 gives a text area
			// starting at x=7 that is 186 wide.
			int vPaddingText = 7;
			Rectangle sizeBox = ClientRectangle;
			sizeBox.X += vPaddingText;
			sizeBox.Width -= (2 * vPaddingText);
			// Starts as the control size but is always replaced below, since both branches measure
			// a string.
			SizeF stringSize = new SizeF(Size);

			// Measure and draw the text used for the group box.
			using (Brush textBrush = new SolidBrush(textColor))
				using (StringFormat stringFormat = new StringFormat())
				{

					// Respects the hotkey prefix characters in the text
					stringFormat.HotkeyPrefix =
						(ShowKeyboardCues ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.Hide);


					if (RightToLeft == RightToLeft.Yes)
					{
						stringFormat.FormatFlags |= System.Drawing.StringFormatFlags.DirectionRightToLeft;
					}
					if (Text.Length > 0)
					{
						stringSize = Size.Ceiling(g.MeasureString(Text, Font, sizeBox.Width, stringFormat));
						g.DrawString(Text, Font, textBrush, sizeBox, stringFormat);
					}
					else
					{
						// With no caption, a sample string is measured only for its line height,
						// so the separator sits at the same height it would have beside text.
						stringSize = Size.Ceiling(g.MeasureString(_n("Lorem Ipsum"), Font, sizeBox.Width, stringFormat));
					}
				}

			// Draw the separator.
			using (SolidBrush darkColorBrush = new SolidBrush(SystemColors.ControlDark))
				using (SolidBrush lightColorBrush = new SolidBrush(SystemColors.ControlLightLight))
					using (Pen darkColor = new Pen(darkColorBrush, 0f))
						using (Pen lightColor = new Pen(lightColorBrush, 0f))
						{
							if (Text.Length > 0)
							{
								// A dark line at half the caption height with a light line one
								// pixel below gives the etched look. The left stub ends at x=5;
								// the right part starts after the caption, so a caption 40 wide
								// starts it at x=46.
								g.DrawLine(darkColor, 0, (int) (stringSize.Height / 2), vPaddingText - 2, (int) (stringSize.Height / 2));
								g.DrawLine(lightColor, 0, (int) (stringSize.Height / 2) + 1, vPaddingText - 2,
									(int) (stringSize.Height / 2) + 1);
								g.DrawLine(darkColor, stringSize.Width + vPaddingText - 1, (int) (stringSize.Height / 2), Width,
									(int) (stringSize.Height / 2));
								g.DrawLine(lightColor, stringSize.Width + vPaddingText - 1, (int) (stringSize.Height / 2) + 1, Width,
									(int) (stringSize.Height / 2) + 1);
							}
							else
							{
								// Without a caption the etched line spans the full width.
								g.DrawLine(darkColor, 0, (int) (stringSize.Height / 2), Width, (int) (stringSize.Height / 2));
								g.DrawLine(lightColor, 0, (int) (stringSize.Height / 2) + 1, Width, (int) (stringSize.Height / 2) + 1);
							}
						}
		}

		/// <summary>
		/// Get or sets if the control should have a separator-like
		/// appearance.
		/// </summary>
		[System.ComponentModel.Description("Gets or sets if the groupbox should have a separator-like appearance instead of the normal surround.")]
		[System.ComponentModel.Category("GX_Parameters")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool SeparatorLook
		{
			get
			{
				return this.m_bSeparatorLook;
			}
			set
			{
				this.m_bSeparatorLook = value;
				// Invalidate forces a repaint, so switching the look shows at once.
				this.Invalidate();
			}
		}

		///<inheritdoc>
		[Category("GX_Parameters"),
		Browsable(true),
		System.ComponentModel.Description("Defines the behaviour(s) of a control when any of its siblings with this property defined is shifter or moved due to translation string growth."),
		DefaultValue(GrowParentAnchorFamilyBehaviour.Undefined)]
		public GrowParentAnchorFamilyBehaviour GrowthAnchorFamilyBehaviour
		{ get; set; }


		#region Custom string translation methods
		public static string _n(string stringToBeTranslated)
		{
			// Returns its argument unchanged; no translation happens here.
			return stringToBeTranslated;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{

				// The component container is disposed only when disposing is true, before the base
				// cleanup.
				if(components != null)
				components.Dispose();
			}

			base.Dispose( disposing );
		}


		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {this.SuspendLayout();
            this.Size = new System.Drawing.Size(60, 23);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
