/*
 * Tests the colour controls: picking a colour through the host adapter, packing colours to ints
 * and strings with a "none" value, drawing a colour zone table across a button with brightness and
 * reversal, falling back to a default table, and painting a pattern. FakeAdapter records the host
 * calls it gets and answers colour requests with ColourAnswer. Colour ints put 2 << 24 above a
 * 24-bit RGB value, the packing used by CMVIEW and CITR.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ixritra.GX.Controls;
using Xunit;

public class ColourControlTests
{
    [Fact]
    public void ColorEditControlClickAsksTheHostForAColour()
    {
        // 0x00FF00 is full green, which .NET names Lime.
        FakeAdapter adapter = new FakeAdapter { ColourAnswer = 2 << 24 | 0x00FF00 };
        ColorEditControl colour = new ColorEditControl { AllowWhiteAsNone = false };
        int iChanged = 0;
        colour.ColorChanged += (s, e) => iChanged++;
        new ToolForm(null, adapter).Showing(colour);
        colour.SetColor(Color.Blue);

        ((Button)colour.SnapControl).PerformClick();
        // The adapter received the current blue, packed the same way, together with false.
        Assert.Equal(new object[] { 2 << 24 | 0x0000FF, false }, adapter.Last);
        Assert.Equal(Color.Lime.ToArgb(), colour.CurrentValue().ToArgb());
        Assert.Equal(1, iChanged);

        // An answer of -1 leaves both the colour and the change count as they were.
        adapter.ColourAnswer = -1;
        ((Button)colour.SnapControl).PerformClick();
        Assert.Equal(Color.Lime.ToArgb(), colour.CurrentValue().ToArgb());
        Assert.Equal(1, iChanged);
    }

    [Fact]
    public void ColourPackingColourStringsAndNone()
    {
        ColorEditControl colour = new ColorEditControl { DefaultValue = Color.White };
        // 2 << 24 is 33554432. White adds 0xFFFFFF (16777215) to make 50331647, and black adds
        // nothing.
        Assert.Equal(50331647, colour.iGetColor());
        colour.DefaultValue = Color.Black;
        Assert.Equal(33554432, colour.iGetColor());

        string strColour = null;
        colour.SetColor("R255G128B0");
        Assert.Equal(Color.FromArgb(255, 128, 0).ToArgb(), colour.GetColor().ToArgb());
        colour.GetColor(ref strColour);
        Assert.Equal("R255G128B0", strColour);

        // Colour 0 means none: the button reads "None" on white, the string form is "N", and
        // Transparent is stored as 0 as well.
        colour.SetColor(0);
        Assert.Equal("None", colour.SnapControl.Text);
        Assert.Equal(Color.White.ToArgb(), colour.SnapControl.BackColor.ToArgb());
        colour.GetColor(ref strColour);
        Assert.Equal("N", strColour);
        colour.SetCurrentValue(Color.Transparent);
        Assert.Equal(0, colour.iGetColor());
        colour.SetCurrentValue(Color.Red);
        Assert.Equal("", colour.SnapControl.Text);
    }

    [Fact]
    public void ColorZoneEditControlShowsTheTableAcrossItsButton()
    {
        string strTable = Path.Combine(Testing.NewFolder(), "rgb.tbl");
        File.WriteAllLines(strTable, new[] { "# red, green, blue", "255 0 0", "0 255 0", "0 0 255" });
        ColorZoneEditControl zones = new ColorZoneEditControl { Width = 150 };
        EditIntControl brightness = new EditIntControl();
        new ToolForm().Showing(zones, brightness);
        zones.BrightnessIntEdit = brightness;
        zones.ZoneFile = strTable;

        Bitmap bitmap = (Bitmap)zones.SnapControl.BackgroundImage;
        Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
        // With three zones over 150 pixels, x 0, 75 and 149 fall in the first, middle and last
        // zone.
        Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(75, 10).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(149, 20).ToArgb());
        Assert.Equal(strTable, zones.CurrentValue());

        zones.Reversed = true;
        Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)zones.SnapControl.BackgroundImage).GetPixel(0, 0).ToArgb());

        ((TextBox)brightness.SnapControl).Text = "50";
        Assert.Equal(0.5, zones.Brightness);
        ((TextBox)brightness.SnapControl).Text = "29";
        Assert.Equal("29", ((TextBox)brightness.SnapControl).Text);
        ((TextBox)brightness.SnapControl).Text = "50";
        // Reversed puts blue first. Blending 0.5 toward white turns 0 into 127.5, which Math.Round
        // takes to the even 128, while 255 stays, giving 128,128,255.
        Assert.Equal(Color.FromArgb(128, 128, 255).ToArgb(), ((Bitmap)zones.SnapControl.BackgroundImage).GetPixel(0, 0).ToArgb());
        // -2 is clamped to -1 and shown as -100; full darkening takes every channel to 0.
        zones.Brightness = -2;
        Assert.Equal(-1, zones.Brightness);
        Assert.Equal("-100", ((TextBox)brightness.SnapControl).Text);
        Assert.Equal(Color.Black.ToArgb(), ((Bitmap)zones.SnapControl.BackgroundImage).GetPixel(0, 0).ToArgb());
    }

    [Fact]
    public void ZoneFileFallsBackToTheDefaultTable()
    {
        ColorZoneEditControl zones = new ColorZoneEditControl();
        zones.ZoneFile = "/no/such/table.tbl";
        // A missing table is swapped for colour.tbl and no image is drawn; with
        // ReplaceFilenameByDefault false, the given path is kept.
        Assert.Equal("colour.tbl", zones.ZoneFile);
        Assert.Null(zones.SnapControl.BackgroundImage);
        zones.ReplaceFilenameByDefault = false;
        zones.ZoneFile = "/no/such/table.tbl";
        Assert.Equal("/no/such/table.tbl", zones.ZoneFile);
    }

    [Fact]
    public void ZoneButtonOpensTheTableDialog()
    {
        string strTable = Path.Combine(Testing.NewFolder(), "picked.zon");
        File.WriteAllText(strTable, "10 20 30\n");
        ColorZoneEditControl zones = new ColorZoneEditControl();
        new ToolForm().Showing(zones);
        // The handler is registered before the click that opens the dialog; it types the path into
        // the editable combo box and presses Open.
        Testing.WhenOpen<Form>(dialog =>
        {
            Testing.Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = strTable;
            Testing.Find<Button>(dialog, b => b.Text == "Open").PerformClick();
        });
        ((Button)zones.SnapControl).PerformClick();
        Assert.Equal(strTable, zones.ZoneFile);
        Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), ((Bitmap)zones.SnapControl.BackgroundImage).GetPixel(0, 0).ToArgb());
    }

    [Fact]
    public void PatternEditControlClickAndPaintReachTheHost()
    {
        FakeAdapter adapter = new FakeAdapter();
        PatternEditControl pattern = new PatternEditControl { Width = 100 };
        new ToolForm(null, adapter).Showing(pattern);
        Button button = (Button)pattern.SnapControl;
        button.Refresh();
        Assert.Equal("None", button.Text);
        // Until a pattern is chosen, the button reads None and painting makes no RenderPattern
        // call.
        Assert.DoesNotContain("RenderPattern", adapter.Calls);

        adapter.ColourAnswer = 2 << 24 | 0xFF0000;
        button.PerformClick();
        button.Refresh();
        Assert.Contains("bPatternGui", adapter.Calls);
        // The last paint call passes the button's Bottom and Right less 2, then 3 and the colour
        // the adapter answered.
        Assert.Equal(new object[] { 2, button.Bottom - 2, button.Right - 2, 2, 3, 2 << 24 | 0xFF0000 }, adapter.Last);
    }
}
