/*
 * Shared test helpers: a concrete tool form that lays out and shows given controls, an adapter
 * double that answers file, colour and pattern dialogs from test fields, and static helpers for
 * temp folders, modal dialogs, control lookup, clicks and error-provider text. Tests share
 * Application.OpenForms, WinForms timers, CPROJ documents and the current directory, so test
 * parallelization is turned off for the whole assembly. WhenOpen must be armed before the call
 * that opens a modal dialog, because the dialog's own message loop is what runs the timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GX.GUIService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A tool dialog as a caller derives it; Init runs the form's parameter loading.</summary>
class ToolForm : BaseForm
{
    /// <summary>
    /// When no adapter is given, a new APIAdapter is used. The storage is passed on as given,
    /// including null.
    /// </summary>
    public ToolForm(IParamStorage storage = null, IAPIAdapter adapter = null) : base(storage, adapter ?? new APIAdapter()) { }

    public ToolForm(IntPtr pGeo) : base(pGeo) { }

    /// <summary>
    /// InitializeForm is protected, so tests reach it through this wrapper.
    /// </summary>
    public void Init() { InitializeForm(); }

    /// <summary>Adds the controls top to bottom and shows the form.</summary>
    public ToolForm Showing(params Control[] controls)
    {
        // Controls are stacked from y = 10 with 6-pixel gaps, keeping their Left. For example, one
        // control 23 high gets Top 10 and Bottom 33, so y becomes 39 and the client height 49.
        int y = 10;
        foreach (Control control in controls)
        {
            control.Top = y;
            Controls.Add(control);
            y = control.Bottom + 6;
        }
        ClientSize = new System.Drawing.Size(300, y + 10);
        Show();
        // DoEvents runs pending window messages so handles and layout exist before the test
        // asserts.
        Application.DoEvents();
        return this;
    }
}

/// <summary>IAPIAdapter double: dialogs answer from the test, the rest goes to the GUI service stand-in.</summary>
class FakeAdapter : IAPIAdapter
{
    /// <summary>
    /// Every call that is not a dialog is passed to this real adapter unchanged.
    /// </summary>
    private readonly APIAdapter m_Host = new APIAdapter();
    /// <summary>
    /// When this is null, each file dialog reports cancel and leaves the ref result untouched;
    /// otherwise this path is returned.
    /// </summary>
    public string FileAnswer;
    /// <summary>
    /// A value of -1 makes the colour dialog report cancel.
    /// </summary>
    public int ColourAnswer = -1;
    /// <summary>
    /// Call names are kept in order. Last is overwritten by each call that records arguments.
    /// </summary>
    public readonly List<string> Calls = new List<string>();
    public object[] Last;

    /// <summary>
    /// Records the call and its arguments before answering, so even a cancelled dialog is logged.
    /// </summary>
    private bool Dialog(string strCall, ref string strReturn, params object[] args)
    {
        Calls.Add(strCall);
        Last = args;
        if (FileAnswer == null)
            return false;
        strReturn = FileAnswer;
        return true;
    }

    /// <summary>
    /// Each dialog drops the window and forwards title, filter(s), directory and then the prompt
    /// flag in that order, so Last[0] is always the title.
    /// </summary>
    public bool bDirectoryOpen(IWin32Window w, string t, string d, ref string r) { return Dialog("bDirectoryOpen", ref r, t, d); }
    public bool bImageOpen(IWin32Window w, string t, string d, ref string r) { return Dialog("bImageOpen", ref r, t, d); }
    public bool bGridOpen(IWin32Window w, string t, string d, ref string r) { return Dialog("bGridOpen", ref r, t, d); }
    public bool bDatOpen(IWin32Window w, string t, string d, ref string r) { return Dialog("bDatOpen", ref r, t, d); }
    public bool bFileOpen(IWin32Window w, string t, FileFilters f, string d, ref string r) { return Dialog("bFileOpen", ref r, t, f, d); }
    public bool bFileOpen(IWin32Window w, string t, FileFilters[] f, string d, ref string r) { return Dialog("bFileOpen", ref r, t, f, d); }
    public bool bImageSave(IWin32Window w, string t, string d, ref string r, bool p) { return Dialog("bImageSave", ref r, t, d, p); }
    public bool bGridSave(IWin32Window w, string t, string d, ref string r, bool p) { return Dialog("bGridSave", ref r, t, d, p); }
    public bool bDatSave(IWin32Window w, string t, string d, ref string r, bool p) { return Dialog("bDatSave", ref r, t, d, p); }
    public bool bFileSave(IWin32Window w, string t, FileFilters f, string d, ref string r, bool p) { return Dialog("bFileSave", ref r, t, f, d, p); }
    public bool bFileSave(IWin32Window w, string t, FileFilters[] f, string d, ref string r, bool p) { return Dialog("bFileSave", ref r, t, f, d, p); }
    public bool bMultiImageOpen(IWin32Window w, string t, string d, ref string r) { return Dialog("bMultiImageOpen", ref r, t, d); }
    public bool bMultiGridOpen(IWin32Window w, string t, string d, ref string r) { return Dialog("bMultiGridOpen", ref r, t, d); }
    public bool bMultiDatOpen(IWin32Window w, string t, string d, ref string r) { return Dialog("bMultiDatOpen", ref r, t, d); }
    public bool bMultiFileOpen(IWin32Window w, string t, FileFilters f, string d, ref string r) { return Dialog("bMultiFileOpen", ref r, t, f, d); }
    public bool bMultiFileOpen(IWin32Window w, string t, FileFilters[] f, string d, ref string r) { return Dialog("bMultiFileOpen", ref r, t, f, d); }
    public bool bMultiImageSave(IWin32Window w, string t, string d, ref string r, bool p) { return Dialog("bMultiImageSave", ref r, t, d, p); }
    public bool bMultiGridSave(IWin32Window w, string t, string d, ref string r, bool p) { return Dialog("bMultiGridSave", ref r, t, d, p); }
    public bool bMultiDatSave(IWin32Window w, string t, string d, ref string r, bool p) { return Dialog("bMultiDatSave", ref r, t, d, p); }
    public bool bMultiFileSave(IWin32Window w, string t, FileFilters f, string d, ref string r, bool p) { return Dialog("bMultiFileSave", ref r, t, f, d, p); }
    public bool bMultiFileSave(IWin32Window w, string t, FileFilters[] f, string d, ref string r, bool p) { return Dialog("bMultiFileSave", ref r, t, f, d, p); }

    public bool bColorGui(ref int iColor, bool bAskTransparent)
    {
        Calls.Add("bColorGui");
        // The incoming colour and flag are recorded before any answer replaces the colour.
        Last = new object[] { iColor, bAskTransparent };
        if (ColourAnswer == -1)
            return false;
        iColor = ColourAnswer;
        return true;
    }

    /// <summary>
    /// Always succeeds with pattern 3 and ColourAnswer as the colour, even when that is -1. It
    /// leaves the other refs and Last untouched.
    /// </summary>
    public bool bPatternGui(ref int iPatNum, ref double dPatSize, ref int iPatThickness, ref double dPatDensity, ref int iPatColor, ref int iPatBackColor)
    {
        Calls.Add("bPatternGui");
        iPatNum = 3;
        iPatColor = ColourAnswer;
        return true;
    }

    /// <summary>
    /// Draws nothing; only the corners, pattern number and foreground colour are kept for the test
    /// to check.
    /// </summary>
    public void RenderPattern(int iDC, int iLeft, int iBottom, int iRight, int iTop, int iPatNum, double dPatSize, int iThick, double dDensity, int iForeCol, int iBackCol, bool bControlEnabled, bool bButton, bool bSelected)
    {
        Calls.Add("RenderPattern");
        Last = new object[] { iLeft, iBottom, iRight, iTop, iPatNum, iForeCol };
    }

    public Dictionary<string, string> GetFontList(int fontType) { return m_Host.GetFontList(fontType); }
    public string strGetGlobal(string strParam) { return m_Host.strGetGlobal(strParam); }
    public bool bInteractive() { return m_Host.bInteractive(); }
    public void Abort(string strMessage) { m_Host.Abort(strMessage); }
    public List<string> GetDocumentsList(string strType) { return m_Host.GetDocumentsList(strType); }
    public void GetDATDefaults(int iType, bool bOpen, ref string strExt, ref string strQual) { m_Host.GetDATDefaults(iType, bOpen, ref strExt, ref strQual); }
    public void GetFileFilter(int iFilter, ref string f, ref string m, ref string e, ref int d) { m_Host.GetFileFilter(iFilter, ref f, ref m, ref e, ref d); }
    public bool bGeoFindPath(string strFile, int iSearchPath, int iGeoDir, ref string strFoundPath) { return m_Host.bGeoFindPath(strFile, iSearchPath, iGeoDir, ref strFoundPath); }
    public void GeoGetDirectory(int iGeoDir, ref string strFolder) { m_Host.GeoGetDirectory(iGeoDir, ref strFolder); }
}

static class Testing
{
    /// <summary>A new empty folder, ending without a separator.</summary>
    public static string NewFolder()
    {
        // The "N" GUID format gives 32 hex digits with no hyphens, so each folder name is new.
        string strDir = Path.Combine(Path.GetTempPath(), "gxcontrols-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(strDir);
        return strDir;
    }

    /// <summary>Runs the action once the next modal dialog of type T is open.</summary>
    public static void WhenOpen<T>(Action<T> action) where T : Form
    {
        // A WinForms timer ticks on the UI thread, so it keeps firing inside a modal dialog's
        // message loop, polling every 50 ms.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // The last open modal form of type T is picked; until one appears, the tick does
            // nothing.
            T dialog = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Modal);
            if (dialog == null)
                return;
            // The timer stops before the action, so the action runs only once even if it opens
            // further dialogs.
            timer.Stop();
            action(dialog);
        };
        timer.Start();
    }

    /// <summary>
    /// Depth-first search that checks each child before its descendants and returns the first match
    /// passing the optional test, or null.
    /// </summary>
    public static T Find<T>(Control parent, Func<T, bool> test = null) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            T found = child as T;
            if (found != null && (test == null || test(found)))
                return found;
            found = Find(child, test);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>Clicks a control as the mouse does.</summary>
    public static void Click(Control control)
    {
        // OnClick is protected and is called by reflection, which raises Click without any mouse
        // down or up messages.
        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }

    public static string Error(BaseForm form, Control control)
    {
        // Returns the text the form's error provider shows next to the control, empty when none is
        // set.
        return form.ControlErrorProvider.GetError(control);
    }
}
