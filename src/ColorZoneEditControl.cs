/*
 * Shows a colour zone file as a button painted with the file's zone colours. Assigning ZoneFile,
 * whether directly, through SetCurrentValue or from the selection dialog, may first replace the
 * name with a default. It then reloads the zone table into a CITR, rebuilds the Color array and
 * redraws the button bitmap, in that order, because each step reads the previous step's result.
 * Brightness and Reversed re-run the colour rebuild and can be linked to an external track bar,
 * integer edit or check box, whose change events write back into those properties. Item is a
 * separate key/value pair whose ToString returns the value.
 */
using System;
using GeoEngine.Core.GXNet;
using GeoEngine.Core;
using System.ComponentModel;
using System.ComponentModel.Design;
using Ixritra.GX.Controls.Design;
using System.Drawing.Design;
using System.Drawing;
using Ixritra.GX.Controls.Helpers;
using System.Windows.Forms;
using System.IO;

namespace Ixritra.GX.Controls
{
  /// <summary>
  /// User control for selecting a zone file
  /// </summary>
  [Designer(typeof(Ixritra.GX.Controls.Design.DesignContainerControlDesigner))]
  [ToolboxItem(true)]
  [TranslationAttribute("core", "GX/Controls")]
  [ToolboxBitmap(typeof(ColorZoneEditControl), "ColorZoneEditControl.bmp")]
  public class ColorZoneEditControl : BaseControl, IDesignContainerControl, IStringControl, IIniParameterControl
  {
    #region Fields

    /// <summary>
    /// Holds the name as stored after any default replacement in the ZoneFile setter, not
    /// necessarily what the caller passed.
    /// </summary>
    private string zoneFile = string.Empty;
    private bool replaceFilenameByDefault = true;
    private bool reversed = false;
    /// <summary>
    /// Kept within -1 to 1 by the Brightness setter and shown on linked controls as a whole number
    /// scaled by 100.
    /// </summary>
    private double brightness = 0.0;
    /// <summary>
    /// Loaded zone table owned by this control; it is replaced in ReloadFile and disposed there and
    /// in Dispose, and stays null when no file could be found.
    /// </summary>
    private CITR itr;
    /// <summary>
    /// One entry per zone in table order, or null when no table is loaded, which leaves the button
    /// without a background image.
    /// </summary>
    private Color[] colors;
    /// <summary>
    /// Colour zone button
    /// </summary>
    private Button zonesButton;
    private System.ComponentModel.IContainer components;
    private ToolTip toolTipControl;

    #endregion

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public ColorZoneEditControl()
    {
      this.InitializeComponent();
    }

    #endregion

    #region Designer generated code
    /// <summary>
    /// Builds the child controls
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorZoneEditControl));
      this.zonesButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // zonesButton
      // 
      this.zonesButton.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.zonesButton, "zonesButton");
      this.zonesButton.ForeColor = System.Drawing.Color.Black;
      this.zonesButton.Name = "zonesButton";
      this.zonesButton.UseVisualStyleBackColor = false;
      this.zonesButton.Click += new System.EventHandler(this.m_btColor_Click);
      // 
      // ColorZoneEditControl
      // 
      this.Controls.Add(this.zonesButton);
      resources.ApplyResources(this, "$this");
      this.Name = "ColorZoneEditControl";
      this.ResumeLayout(false);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Sets the current colour zone file
    /// </summary>
    [Browsable(false)]
    [Category("GX_Parameters")]
    [Description("Sets the current colour zone file.")]
    public string ZoneFile
    {
      get
      {
        return this.zoneFile;
      }
      set
      {
        // Captured before any change so the event fires only when the stored string actually
        // differs; the reload and redraw below run even when it is the same.
        string original = this.zoneFile;
        // Replacement is skipped at design time so the designer keeps exactly what was typed.
        if (this.replaceFilenameByDefault && !this.DesignMode)
        {
          string sFT = value;
          if (string.IsNullOrEmpty(value))
          {
            // An empty or null name becomes the default table name, so ReplaceFilenameByDefault
            // never leaves the field empty through this path.
            sFT = ColorZoneEditControl.GetDefaultColorTableFileName();
          }
          else if (!File.Exists(value))
          {
            string sFileName = System.IO.Path.GetFileName(value);
            // A name that is not an existing path is looked up by its bare file name; a zero
            // result keeps just that file name, and any other result falls back to the default
            // table.
            if (CSYS.iFindPathEx(sFileName, 0, 5, ref sFileName) == 0)
            {
              sFT = System.IO.Path.GetFileName(value);
            }
            else
            {
              sFT = ColorZoneEditControl.GetDefaultColorTableFileName();
            }
          }
          value = sFT;
        }
        this.zoneFile = value;
        // ReloadFile must run before RefreshColors, since RefreshColors reads the table that
        // ReloadFile creates.
        this.ReloadFile();
        this.RefreshColors();
        if (!string.Equals(original, this.zoneFile))
          this.OnColorZoneFileChanged();
      }
    }
    /// <summary>
    /// Whether or not to replace a file name with a default if the file does not exist or is empty
    /// </summary>
    [Browsable(true)]
    [Category("GX_Parameters")]
    [DefaultValue(true)]
    [Description("Whether or not to replace a file name with a default if the file does not exist or is empty")]
    public bool ReplaceFilenameByDefault
    {
      get
      {
        return this.replaceFilenameByDefault;
      }
      set
      {
        this.replaceFilenameByDefault = value;
        // Reassigning the current name re-applies the default replacement, so switching this on
        // can change ZoneFile and raise ColorZoneFileChanged.
        if (this.replaceFilenameByDefault)
          ZoneFile = zoneFile;
      }
    }
    public static string GetDefaultColorTableFileName()
    {
      string sDef = string.Empty;
      // When the global lookup returns 1, the translated name colour.tbl is used instead of
      // whatever the lookup wrote into sDef.
      if (CSYS.IiGlobal("MONTAJ.DEFAULT_COLOUR", ref sDef) == 1)
        sDef = TranslateUserControl._n(@"colour.tbl");
      return sDef;
    }
    /// <summary>
    /// Whether to run zone file reversed
    /// </summary>
    [Browsable(false)]
    [Category("GX_Parameters")]
    [Description("Sets the current colour zone file.")]
    public bool Reversed
    {
      get
      {
        return this.reversed;
      }
      set
      {
        // An unchanged value returns early so the button is not redrawn needlessly.
        if (this.reversed == value) return;
        this.reversed = value;
        RefreshColors();
      }
    }
    /// <summary>
    /// ToolTip control to present the ZoneFile
    /// </summary>
    [Browsable(true)]
    [Category("GX_Parameters")]
    [Description("ToolTip control to show a filename on.")]
    [DefaultValue(null)]
    public ToolTip ToolTipControl
    {
      get { return this.toolTipControl; }
      set
      {
        this.toolTipControl = value;
        // Redrawn so the new tool tip immediately shows the current file name, or an empty tip
        // when no colours are loaded.
        RefreshColors();
      }
    }
    private TrackBar brightnessTrackBar;
    /// <summary>
    /// TrackBar for brightness control
    /// </summary>
    [Browsable(true)]
    [Category("GX_Parameters")]
    [Description("Trackbar control to use for brightness adjustment.")]
    [DefaultValue(null)]
    public TrackBar BrightnessTrackBar
    {
      get 
      {
        return this.brightnessTrackBar;
      }
      set
      {
        this.brightnessTrackBar = value;
        // The linked control starts in sync with the current brightness; for example 0.25 becomes
        // 25. The Scroll handler is attached on every assignment.
        this.brightnessTrackBar.Value = (int)Math.Round(this.brightness * 100);
        this.brightnessTrackBar.Scroll += new EventHandler(brightnessTrackBar_Scroll);
      }
    }
    private EditIntControl brightnessIntEdit;
    /// <summary>
    /// EditIntControl for brightness control
    /// </summary>
    [Browsable(true)]
    [Category("GX_Parameters")]
    [Description("Edit control to use for brightness adjustment.")]
    [DefaultValue(null)]
    public EditIntControl BrightnessIntEdit
    {
      get
      {
        return this.brightnessIntEdit;
      }
      set
      {
        this.brightnessIntEdit = value;
        // The same scaling as the track bar, written as text; for example -0.4 becomes "-40".
        this.brightnessIntEdit.Text = ((int)Math.Round(this.brightness * 100)).ToString();
        this.brightnessIntEdit.TextChanged += new EventHandler(brightnessIntEdit_TextChanged);
      }
    }
    private CheckBoxControl reverseCheckbox;
    /// <summary>
    /// CheckBoxControl for reversed control
    /// </summary>
    [Browsable(true)]
    [Category("GX_Parameters")]
    [Description("Checkbox control to use for color reversed order.")]
    [DefaultValue(null)]
    public CheckBoxControl ReverseCheckbox
    {
      get
      {
        return this.reverseCheckbox;
      }
      set
      {
        this.reverseCheckbox = value;
        this.reverseCheckbox.Checked = this.reversed;
        this.reverseCheckbox.CheckedChanged += new EventHandler(reverseCheckbox_CheckedChanged);
      }
    }
    /// <summary>
    /// Sets the current brightness (-1 (Black) 0 (Normal) 1 (White)
    /// </summary>
    [Browsable(false)]
    [Category("GX_Parameters")]
    [DefaultValue(0)]
    [Description("Sets the current brightness (-1 (Black) 0 (Normal) 1 (White).")]
    public double Brightness
    {
      get
      {
        return this.brightness;
      }
      set
      {
        // Out-of-range input is clamped; for example 1.5 is stored as 1 and shows as 100 on linked
        // controls.
        if (value < -1) value = -1;
        if (value > 1) value = 1;
        // Colours are rebuilt only on a real change, so when a linked control echoes back the same
        // value the button is not redrawn.
        if (this.brightness != value)
        {
          this.brightness = value;
          RefreshColors();
        }
        // Linked controls are updated even when the value did not change, so a clamped entry such
        // as 150 is shown back as 100.
        if (brightnessTrackBar != null)
          this.brightnessTrackBar.Value = (int)Math.Round(this.brightness * 100);
        if (brightnessIntEdit != null)
          this.brightnessIntEdit.SetValue((int)Math.Round(this.brightness * 100));
      }
    }
    #endregion
    #region IStringControl Members
    /// <summary>
    /// Retrieves the current value of an object that implements this
    /// interface as a string.
    /// </summary>
    /// <returns>A string value represnting the control.</returns>
    public string CurrentValue()
    {
      return this.ZoneFile;
    }

    /// <summary>
    /// Provides a value represented by a string to an object that implements
    /// this interface.
    /// </summary>
    /// <param name="newValue">New value of the control.</param>
    public void SetCurrentValue(string newValue)
    {
      this.ZoneFile = newValue;
    }

    #endregion

    #region Control overrides
    /// <summary>
    /// For clean up
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        // The zone table is released together with the designer components.
        if (this.itr != null) itr.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Private Functions
    /// <summary>
    /// Reloads the file into memory
    /// </summary>
    private void ReloadFile()
    {
      // The previous table is disposed and cleared first, so a missing file leaves itr null rather
      // than keeping the old table.
      if (this.itr != null)
      {
        this.itr.Dispose();
        this.itr = null;
      }
      if (!string.IsNullOrEmpty(this.ZoneFile))
      {
        string sFile = this.ZoneFile;
        // Find the actual colour table (first to an existing file, then the current path of montaj,
        // then the montaj path itself).
        CSYS.iFindPathEx(sFile, 0, 5, ref sFile);
        // If the search finds no file, no table is created and RefreshColors will clear the
        // colours.
        if(File.Exists(sFile))
          this.itr = CITR.CreateFile(sFile);
      }
    }
    /// <summary>
    /// Refreshes the colour zone presentation
    /// </summary>
    private void RefreshColors()
    {
      if (this.itr == null)
      {
        colors = null;
      }
      else
      {
        // Brightness is applied to the loaded table before its zone colours are read, so the array
        // reflects the current setting.
        itr.ChangeBrightness(this.brightness);

        int iSize = itr.iGetSize();
        this.colors = new Color[iSize];
        int iColor = 0;
        for (int i = 0; i < iSize; i++)
        {
          itr.GetZoneColor(i, ref iColor);
          int iRed = 0;
          int iGreen = 0;
          int iBlue = 0;
          // Each packed zone colour is split into red, green and blue parts and rebuilt as an
          // opaque Color.
          CMVIEW.Color2RGB(iColor, ref iRed, ref iGreen, ref iBlue);
          colors[i] = Color.FromArgb(iRed, iGreen, iBlue);
        }
      }
      SetColors();
    }
    /// <summary>
    /// Presents the current colour array on the zones button
    /// </summary>
    private void SetColors()
    {
      // The previous bitmap is disposed before it is replaced or removed.
      if (zonesButton.BackgroundImage != null)
        zonesButton.BackgroundImage.Dispose();
      if (colors == null || colors.Length == 0)
      {
        zonesButton.BackgroundImage = null;
        if (this.toolTipControl != null)
          toolTipControl.SetToolTip(zonesButton, "");
        return;
      }

      int iColors = this.colors.Length;
      Bitmap b = new Bitmap(this.zonesButton.Width, this.zonesButton.Height);
      // Maps each pixel column to a zone index. With 10 colours on a 100-pixel button the ratio is
      // 0.1, so column 57 gives index 5, and column 99 gives 9, the last zone.
      double dRatio = (double)iColors / this.zonesButton.Width;
      for (int w = 0; w < zonesButton.Width; w++)
      {
        int iCs = (int)(w * dRatio);
        if (Reversed)
          iCs = iColors - iCs - 1;
        for (int h = 0; h < zonesButton.Height; h++)
        {
          b.SetPixel(w, h, colors[iCs]);
        }
      }
      this.zonesButton.BackgroundImage = b;
      if (this.toolTipControl != null)
        toolTipControl.SetToolTip(zonesButton, System.IO.Path.GetFileName(this.zoneFile));
    }
    #endregion

    #region Control snap
    /// <summary>
    /// Control snapped on click
    /// </summary>
    public Control SnapControl
    {
      get
      {
        // Exposes the inner button as the control to snap to.
        return this.zonesButton;
      }
    }

    #endregion
    #region Event handlers

    /// <summary>
    /// Raized when the colour zone file has changed
    /// </summary>
    [Category("Property Changed")]
    [Description("Event fires when he colour zone file is changed")]
    public event EventHandler ColorZoneFileChanged;
    protected virtual void OnColorZoneFileChanged()
    {
      if (ColorZoneFileChanged != null)
        ColorZoneFileChanged(this, new EventArgs());
    }

    /// <summary>
    /// Called when the button is clicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void m_btColor_Click(object sender, EventArgs e)
    {
      // The dialog starts on the current file, and its result goes through the ZoneFile setter so
      // that default replacement, redraw and the change event all apply.
      SelectZoneFile dlg = new SelectZoneFile();
      dlg.ZoneFile = this.ZoneFile;
      dlg.Run();
      if (dlg.DialogResult == DialogResult.OK)
        this.ZoneFile = dlg.ZoneFile;
    }

    void brightnessTrackBar_Scroll(object sender, EventArgs e)
    {
      if(brightnessTrackBar == null) return;
      // Track bar units are hundredths; for example -50 sets Brightness to -0.5.
      this.Brightness = .01 * brightnessTrackBar.Value;        
    }

    void brightnessIntEdit_TextChanged(object sender, EventArgs e)
    {
      if(brightnessIntEdit == null) return;
      int iValue = brightnessIntEdit.iGetValue();
      // Do nothing when empty ... it seems this will set a value of iNuLL
      if (iValue == -2147483647) return;
      // Edit values use the same hundredths scale as the track bar.
      this.Brightness = .01 * iValue;
    }

    void reverseCheckbox_CheckedChanged(object sender, EventArgs e)
    {
      if (reverseCheckbox == null) return;
      // Routed through Reversed, so an unchanged state causes no redraw.
      this.Reversed = reverseCheckbox.Checked;
    }

    #endregion

    #region IIniParameterControl Members

    /// <summary>
    /// Explicit interface member that forwards to the control's own Name.
    /// </summary>
    string IIniParameterControl.Name
    {
      get
      {
        return this.Name;
      }
      set
      {
        this.Name = value;
      }
    }
    #endregion
  }

  /// <summary>
  /// Simple pair of a display value and a key.
  /// </summary>
  public struct Item
  {
    private string m_Value;
    private string m_Key;
    
    public string Value
    {
      get
      {
        return m_Value;
      }
      set
      {
        this.m_Value = value;
      }
    }
    public string Key
    {
      get { return m_Key; }
      set { m_Key = value; }
    }

    /// <summary>
    /// The parameter order is value first, then key.
    /// </summary>
    public Item(string value, string key)
    {
      m_Key = key;
      m_Value = value;
    }

    /// <summary>
    /// Returns the value, not the key, so anything that displays the item as text shows the value.
    /// </summary>
    public override string ToString()
    {
      return m_Value;
    }
  }
}
