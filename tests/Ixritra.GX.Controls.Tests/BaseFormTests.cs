/*
 * Tests BaseForm and ToolForm the way a tool dialog uses them: validation across nested controls,
 * loading saved parameters, the More/Less expander, adding outputs to the project, the host parent
 * window and GX start-up. Each test builds controls, shows them through ToolForm.Showing or adds
 * them directly, acts by setting values or clicking, and then checks the form's state. The project
 * document list, the parent window and IXRITRA_INTERACTIVE are static host state. The tests that
 * touch them use unique paths, or check values against ones they set themselves.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.Desktop.GXNet;
using Ixritra.GX.Controls;
using Ixritra.GX.DotNetServer;
using Ixritra.GX.GUIService;
using Xunit;

public class BaseFormTests
{
    [Fact]
    public void ValidationMarksInvalidControlsAndJoinsTheirMessages()
    {
        // Only COUNT and SCALE should fail. COUNT is required but never set, and SCALE is given 2
        // against a maximum of 1; TITLE is also required, but it gets "Survey".
        EditIntControl count = new EditIntControl { Name = "COUNT", Required = true };
        EditStringControl title = new EditStringControl { Name = "TITLE", Required = true };
        Label buddy = new Label();
        // ErrorProviderBuddy sends SCALE's error to the label, so the check below reads it from
        // buddy rather than from SCALE.
        EditRealControl scale = new EditRealControl { Name = "SCALE", MaximumValue = 1, ErrorProviderBuddy = buddy };
        Panel nested = new Panel { Height = 60 };
        nested.Controls.Add(count);
        nested.Controls.Add(scale);
        // Moves scale down inside the 60-high panel so it does not lie over count at the top left.
        scale.Top = 30;
        ToolForm form = new ToolForm().Showing(title, nested, buddy);
        title.SetValue("Survey");
        scale.SetValue(2);

        string strError = string.Empty;
        Assert.False(form.bValidateDialog(ref strError, true));
        // Each failure reads "Invalid value for NAME : reason", and the failures are joined by a
        // newline with COUNT's first.
        Assert.Equal("Invalid value for COUNT : A value is required.\nInvalid value for SCALE : A value less than or equal to 1 is required.", strError);
        Assert.Equal("A value is required.", Testing.Error(form, count));
        Assert.Equal("A value less than or equal to 1 is required.", ((ErrorProvider)form.ControlErrorProvider).GetError(buddy));
        Assert.Equal("", Testing.Error(form, title));

        count.SetValue(4);
        scale.SetValue(0.5);
        // Once both values are valid, validating again also clears the marks left by the failing
        // run.
        Assert.True(form.bValidateDialog());
        Assert.Equal("", Testing.Error(form, count));
        Assert.Equal("", Testing.Error(form, scale));
        form.Close();
    }

    [Fact]
    public void IniLoadsTheParametersOfItsGroupIntoTheControls()
    {
        string strFile = Path.Combine(Testing.NewFolder(), "tool.ini");
        // Keys read GROUP.NAME. OTHER.LABEL is outside the TOOL group, so label keeps its default,
        // while COLOUR still reaches the control nested in a panel.
        File.WriteAllLines(strFile, new[] { "TOOL.COUNT=7", "TOOL.SCALE=0.25", "TOOL.TITLE=Survey", "TOOL.SHADE=1", "TOOL.COLOUR=R255G0B0", "OTHER.LABEL=x" });
        EditIntControl count = new EditIntControl { Name = "COUNT" };
        EditRealControl scale = new EditRealControl { Name = "SCALE" };
        EditStringControl title = new EditStringControl { Name = "TITLE" };
        EditStringControl label = new EditStringControl { Name = "LABEL", DefaultValue = "unchanged" };
        CheckBoxControl shade = new CheckBoxControl { Name = "SHADE" };
        ColorEditControl colour = new ColorEditControl { Name = "COLOUR" };
        Panel nested = new Panel();
        nested.Controls.Add(colour);
        ToolForm form = new ToolForm(new ParamStorage(strFile));
        form.Controls.AddRange(new Control[] { count, scale, title, label, shade, nested });
        // The INI is tied to the form and the TOOL group before Init, and in this test it is Init
        // that fills the controls.
        new INI(form, "TOOL");

        form.Init();

        Assert.Equal(7, count.CurrentValue());
        Assert.Equal(0.25, scale.CurrentValue());
        Assert.Equal("Survey", title.CurrentValue());
        Assert.Equal("unchanged", label.CurrentValue());
        Assert.Equal(1, shade.CurrentValue());
        Assert.Equal(Color.Red.ToArgb(), colour.CurrentValue().ToArgb());
    }

    [Fact]
    public void MoreAndLessShowAndHideTheControlsBelowThePanel()
    {
        EditStringControl top = new EditStringControl();
        PanelControl panel = new PanelControl { Width = 300 };
        AdvancedButtonControl advanced = new AdvancedButtonControl { Location = new Point(10, 10) };
        panel.Controls.Add(advanced);
        EditStringControl below = new EditStringControl();
        Panel options = new Panel { Height = 50 };
        CollapsePanelButtonControl collapse = new CollapsePanelButtonControl { CollapsePanel = options };
        ToolForm form = new ToolForm().Showing(top, panel, below, collapse, options);
        Button more = Testing.Find<ButtonControl>(advanced);

        Assert.False(below.Visible);
        Assert.Equal("More", more.Text);
        int iCollapsedHeight = form.Height;
        // When collapsed, the client area ends exactly at the panel's bottom; Height minus
        // ClientSize.Height is the border and caption.
        Assert.Equal(panel.Bottom + form.Height - form.ClientSize.Height, iCollapsedHeight);

        more.PerformClick();
        Assert.True(below.Visible);
        Assert.True(options.Visible);
        Assert.Equal("Less", more.Text);
        int iExpandedHeight = form.Height;
        Assert.True(iExpandedHeight > options.Bottom);

        // Collapsing sets the options panel's height to 0, so the next expanded height is 50 less,
        // the height the panel had.
        collapse.PerformClick();
        Assert.Equal(0, options.Height);
        more.PerformClick();
        Assert.False(below.Visible);
        Assert.Equal(iCollapsedHeight, form.Height);
        more.PerformClick();
        Assert.Equal(iExpandedHeight - 50, form.Height);
        form.Close();
    }

    [Fact]
    public void OutputsJoinTheProjectOnlyWhenInteractive()
    {
        // The names are random because CPROJ keeps its documents in a static list that is never
        // cleared.
        string strGrid = "/data/" + Guid.NewGuid() + ".grd";
        string strVoxel = "/data/" + Guid.NewGuid() + ".vox";
        BaseForm form = new BaseForm();
        // The form is disposed first, so adding documents is expected to work without a live
        // window.
        form.Dispose();
        APIAdapter host = new APIAdapter();

        form.AddGridToProjectExplorer(strGrid);
        form.AddVoxelToProjectExplorer(strVoxel);
        Assert.Contains(strGrid, host.GetDocumentsList("Grid"));
        Assert.Contains(strVoxel, host.GetDocumentsList("Voxel"));

        // With the variable at 0, CSYS.iInteractive returns 0 and the grid must not be added; the
        // finally removes the variable so that later tests run interactive again.
        Environment.SetEnvironmentVariable("IXRITRA_INTERACTIVE", "0");
        try
        {
            form.AddGridToProjectExplorer(strGrid + "2");
            Assert.DoesNotContain(strGrid + "2", host.GetDocumentsList("Grid"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("IXRITRA_INTERACTIVE", null);
        }
    }

    [Fact]
    public void FormWithGxPointerIsTheHostParentWhileItsHandleLives()
    {
        CGUI.SetParentWND(7);
        // With a zero GX pointer, creating the handle leaves the host parent at 7.
        ToolForm gui = new ToolForm(IntPtr.Zero);
        Assert.NotEqual(IntPtr.Zero, gui.Handle);
        Assert.Equal(7, CGUI.GetParentWND());
        gui.Dispose();

        // A non-zero pointer makes the form the parent through a new CGUI wrapper, numbered from 1
        // upward and so not 0; disposing it puts 7 back.
        ToolForm tool = new ToolForm(new IntPtr(1));
        Assert.NotEqual(IntPtr.Zero, tool.Handle);
        Assert.NotEqual(7, CGUI.GetParentWND());
        Assert.NotEqual(0, CGUI.GetParentWND());
        tool.Dispose();
        Assert.Equal(7, CGUI.GetParentWND());
    }

    [Fact]
    public void ExternalAppMainFormStartsTheGxApiWithItsOptions()
    {
        BaseForm form = new BaseForm { ExternalAppMainForm = true, UseOwnDir = true, SuppressGuiProgress = true };
        Assert.NotEqual(IntPtr.Zero, form.Handle);
        // The flags are 131 with both options and 1 without, so UseOwnDir and SuppressGuiProgress
        // add 130 between them; Dispose clears GxNet.
        Assert.Equal(131, Assert.IsType<CGX_NET>(form.GxNet).Flags);
        form.Dispose();
        Assert.Null(form.GxNet);

        form = new BaseForm { ExternalAppMainForm = true };
        Assert.NotEqual(IntPtr.Zero, form.Handle);
        Assert.Equal(1, ((CGX_NET)form.GxNet).Flags);
        form.Dispose();
    }
}
