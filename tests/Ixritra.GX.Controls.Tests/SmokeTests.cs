using System;
using System.Drawing;
using System.Windows.Forms;
using Ixritra.GX.Controls;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void AllControlsShow()
    {
        var form = new BaseForm();
        int y = 10;
        foreach (Control c in new Control[] { new EditIntControl(), new EditRealControl(), new EditStringControl(), new CheckBoxControl(), new ColorEditControl(), new ColorZoneEditControl(), new PatternEditControl(), new FileEditControl(), new GeoDatabaseEditControl(), new ComboBoxControl(), new ButtonControl{Text="Btn"}, new GroupBoxControl{Text="Group", SeparatorLook=true, Width=250}, new AdvancedButtonControl() })
        {
            c.Location = new Point(10, y); form.Controls.Add(c); y += c.Height + 6;
        }
        form.ClientSize = new Size(300, y + 10);
        form.Show();
        Application.DoEvents();
        for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        using (var bmp = new Bitmap(form.Width, form.Height))
        {
            using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
            bmp.Save("/tmp/shot.png");
        }
        foreach (Control c in form.Controls) Console.WriteLine(c.GetType().Name + " " + c.Bounds + " children: " + string.Join("; ", Describe(c)));
        form.Close();
    }
    static System.Collections.Generic.IEnumerable<string> Describe(Control c)
    {
        foreach (Control ch in c.Controls) { yield return ch.Name + ch.Bounds + (ch.Visible ? "" : " hidden") + " '" + ch.Text + "'"; foreach (var s in Describe(ch)) yield return "  " + s; }
    }
}
