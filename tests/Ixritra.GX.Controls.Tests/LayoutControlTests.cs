/*
 * Tests of layout and painting: a button pushing its buddy control, a group box drawn as a
 * separator line, the resize grip of a panel, and the auto-hide caption button. The nested
 * subclasses expose protected members: hit-testing through WndProc and painting into a bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixritra.GX.Controls;
using Xunit;

public class LayoutControlTests
{
    private class GripPanel : PanelControl
    {
        /// <summary>
        /// Sends WM_NCHITTEST (0x84) straight to WndProc. The screen point is packed with Y in the
        /// high word and X in the low word, and the hit code comes back in Result.
        /// </summary>
        public IntPtr HitTest(Point screen)
        {
            Message m = Message.Create(Handle, 0x84, IntPtr.Zero, new IntPtr(screen.Y << 16 | screen.X));
            WndProc(ref m);
            return m.Result;
        }
    }

    private class PaintedGroupBox : GroupBoxControl
    {
        /// <summary>
        /// The bitmap is cleared to magenta first, so any pixel still magenta was not painted.
        /// </summary>
        public Bitmap Paint()
        {
            Bitmap bitmap = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Magenta);
                OnPaint(new PaintEventArgs(g, ClientRectangle));
            }
            return bitmap;
        }
    }

    [Fact]
    public void ButtonControlPushesItsBuddyRight()
    {
        // The button spans x 20 to 95, ending before the buddy at 122.
        Label buddy = new Label { Location = new Point(122, 10), Size = new Size(50, 23) };
        ButtonControl button = new ButtonControl { Location = new Point(20, 10), Width = 75, BuddyControl = buddy, GrowParentToFitEnabled = true };
        Panel parent = new Panel();
        parent.Controls.Add(button);
        parent.Controls.Add(buddy);

        button.Width = 100;
        // Widened to 100, the button ends at 120, and in this case the buddy moves to 125, five
        // pixels past that edge.
        Assert.Equal(125, buddy.Left);
        button.Width = 90;
        // Shrinking the button to 90 does not pull the buddy back.
        Assert.Equal(125, buddy.Left);

        button.GrowParentToFitEnabled = false;
        button.Width = 110;
        // With the flag off, a width of 110 reaches 130 and overlaps the buddy, but the buddy
        // stays at 125.
        Assert.Equal(125, buddy.Left);
    }

    [Fact]
    public void GroupBoxControlDrawsASeparatorInsteadOfAFrame()
    {
        PaintedGroupBox group = new PaintedGroupBox { Size = new Size(100, 40) };
        Bitmap framed = group.Paint();
        group.SeparatorLook = true;
        Bitmap separator = group.Paint();

        // The separator is found in the rightmost column, x = 99, in the upper half of the box.
        int iLine = FirstDrawnRow(separator, 99);
        Assert.True(iLine > 0 && iLine < 20);
        Assert.Equal(SystemColors.ControlDark.ToArgb(), separator.GetPixel(99, iLine).ToArgb());
        // No bottom frame is drawn in separator mode, so row 38 stays magenta, while the framed
        // look paints there.
        Assert.Equal(Color.Magenta.ToArgb(), separator.GetPixel(50, 38).ToArgb());
        Assert.NotEqual(Color.Magenta.ToArgb(), framed.GetPixel(50, 38).ToArgb());
    }

    /// <summary>
    /// Scans the column from top to bottom and returns the first row that is not magenta, or -1 if
    /// every row is magenta.
    /// </summary>
    private static int FirstDrawnRow(Bitmap bitmap, int x)
    {
        for (int y = 0; y < bitmap.Height; y++)
            if (bitmap.GetPixel(x, y).ToArgb() != Color.Magenta.ToArgb())
                return y;
        return -1;
    }

    [Fact]
    public void PanelControlGripResizesASizableForm()
    {
        GripPanel panel = new GripPanel { Width = 300 };
        ToolForm form = new ToolForm().Showing(panel);
        Point corner = panel.PointToScreen(new Point(panel.Width - 3, panel.Height - 3));
        // 17 is HTBOTTOMRIGHT. A point 3 pixels inside the bottom-right corner hits the grip,
        // while an inner point does not.
        Assert.Equal(new IntPtr(17), panel.HitTest(corner));
        Assert.NotEqual(new IntPtr(17), panel.HitTest(panel.PointToScreen(new Point(20, 20))));

        form.FormBorderStyle = FormBorderStyle.FixedDialog;
        // Once the form has a fixed border, the corner no longer reports the grip.
        Assert.NotEqual(new IntPtr(17), panel.HitTest(corner));
        form.Close();
    }

    [Fact]
    public void AutoHideCaptionButtonTogglesAutoHide()
    {
        AutoHideCaption caption = new AutoHideCaption { Size = new Size(200, 20), Title = "Layers" };
        int iChanged = 0;
        caption.AutoHideChanged += (s, e) => iChanged++;
        new ToolForm().Showing(caption);
        Control button = caption.Controls[0];
        // The button is right-aligned: 181 + 16 = 197, leaving 3 pixels to the 200-wide caption's
        // edge.
        Assert.Equal(new Rectangle(181, 2, 16, 17), button.Bounds);
        Bitmap dock = ((AutoHideCaption.AutoHideButtonBase)button).Image;

        Testing.Click(button);
        Assert.True(caption.IsAutoHide);
        Assert.Equal(1, iChanged);
        // Each toggle raises AutoHideChanged and swaps the button image. Toggling back restores
        // the very same dock image instance.
        Assert.NotSame(dock, ((AutoHideCaption.AutoHideButtonBase)button).Image);
        Testing.Click(button);
        Assert.False(caption.IsAutoHide);
        Assert.Same(dock, ((AutoHideCaption.AutoHideButtonBase)button).Image);
    }
}
