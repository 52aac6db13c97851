// A tool dialog as a caller builds it: parameters from the file named on the command line, the
// host's GUI services from the stand-in, and OK validating the dialog.
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixritra.GX.Controls;
using Ixritra.GX.DotNetServer;
using Ixritra.GX.GUIService;

/// <summary>
/// Each edit control is a field so that the OK handler can read its value after validation; its
/// Name is used both as its label text and as the key printed with its value.
/// </summary>
class ExampleDialog : BaseForm
{
    private readonly EditStringControl m_Title = new EditStringControl { Name = "TITLE", Required = true };
    private readonly EditIntControl m_Count = new EditIntControl { Name = "COUNT", MinimumValue = 1, MaximumValue = 10 };
    private readonly FileEditControl m_File = new FileEditControl { Name = "FILE", Required = false };
    private readonly ColorEditControl m_Colour = new ColorEditControl { Name = "COLOUR" };
    private readonly CheckBoxControl m_Shade = new CheckBoxControl { Name = "SHADE", Text = "Shade (advanced)" };

    /// <summary>
    /// The parameters come from a ParamStorage built from the given file name, and the host GUI
    /// services come from a new APIAdapter, both handed to BaseForm.
    /// </summary>
    private ExampleDialog(string strParameters) : base(new ParamStorage(strParameters), new APIAdapter())
    {
        Text = "Example";
        ClientSize = new Size(380, 214);
        PanelControl panel = new PanelControl { Width = 380 };
        ButtonControl btnOK = new ButtonControl { Text = "OK", Location = new Point(280, 12) };
        btnOK.Click += new EventHandler(this.btnOK_Click);
        panel.Controls.Add(new AdvancedButtonControl { Location = new Point(12, 12) });
        panel.Controls.Add(btnOK);
        // Rows stack from y = 14: each row's top is the previous top plus its height plus 6, and
        // the panel row adds 4 more. For example, a 20-pixel title row moves y to 40.
        int y = 14;
        foreach (Control control in new Control[] { m_Title, m_Count, m_File, m_Colour, panel, m_Shade })
        {
            // Every control except the panel gets a label at x = 12, three pixels lower, and a
            // fixed width of 250; the panel starts at x = 0.
            if (control != panel)
            {
                Controls.Add(new Label { Text = control.Name, Location = new Point(12, y + 3), AutoSize = true });
                control.Width = 250;
            }
            control.Location = new Point(control == panel ? 0 : 100, y);
            Controls.Add(control);
            y += control.Height + 6 + (control == panel ? 4 : 0);
        }
        new INI(this, "EXAMPLE");
        InitializeForm();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        string strErrors = string.Empty;
        // On failure the collected errors are shown and the dialog stays open.
        if (!bValidateDialog(ref strErrors, true))
        {
            MessageBox.Show(this, strErrors, Text);
            return;
        }
        // Values are written as NAME=value lines only after validation passes; the colour is read
        // through GetColor.
        Console.WriteLine("TITLE={0}", m_Title.CurrentValue());
        Console.WriteLine("COUNT={0}", m_Count.CurrentValue());
        Console.WriteLine("FILE={0}", m_File.CurrentValue());
        string strColour = string.Empty;
        m_Colour.GetColor(ref strColour);
        Console.WriteLine("COLOUR={0}", strColour);
        Console.WriteLine("SHADE={0}", m_Shade.CurrentValue());
        Close();
    }

    /// <summary>
    /// Windows Forms dialogs need a single-threaded apartment.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        // Without an argument, the parameters come from example.ini.
        Application.Run(new ExampleDialog(args.Length > 0 ? args[0] : "example.ini"));
    }
}
