/*
 * Tests for the file-name box: how it validates typed names, takes names from the browse button,
 * adds default extensions and qualifiers, asks before overwriting, and fills its browse list from
 * open project documents. Each test works in its own new temp folder. Touch creates empty files
 * there where only existence matters. Error reads back the message that bIsValid writes into its
 * ref string. Controls that need a live handle are first put on a shown ToolForm.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;
using Xunit;

public class FileEditControlTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so each test gets its own empty
    /// folder.
    /// </summary>
    private readonly string m_strDir = Testing.NewFolder();

    private string Touch(string strName)
    {
        string strPath = Path.Combine(m_strDir, strName);
        File.WriteAllText(strPath, "");
        return strPath;
    }

    /// <summary>
    /// The message starts as null, so an expected "" shows that bIsValid itself wrote an empty
    /// string on success.
    /// </summary>
    private static string Error(FileEditControl file)
    {
        string strError = null;
        file.bIsValid(ref strError);
        return strError;
    }

    [Fact]
    public void FileEditControlValidatesTypedNamesAndTakesBrowsedOnes()
    {
        // The fake answers every file dialog with the path of a.grd, which is created here, so the
        // browse button yields a file that exists.
        FakeAdapter adapter = new FakeAdapter { FileAnswer = Touch("a.grd") };
        FileEditControl file = new FileEditControl { Name = "GRID", Width = 250 };
        ToolForm form = new ToolForm(null, adapter).Showing(file);
        string strError = string.Empty;
        Assert.False(form.bValidateDialog(ref strError, true));
        // The form-level message is "Invalid value for ", then the control's Name, then " : ",
        // then the control's own error.
        Assert.Equal("Invalid value for GRID : A file name is required.", strError);

        // The first ButtonControl inside the control is its browse button; clicking it must reach
        // the adapter exactly once, through bFileOpen.
        Testing.Find<ButtonControl>(file).PerformClick();
        Assert.Equal("bFileOpen", adapter.Calls.Single());
        // Last holds the dialog arguments in the order the fake forwards them: the title first,
        // then the filter array.
        Assert.Equal("Select File(s)", adapter.Last[0]);
        Assert.Equal(new[] { FileFilters.AllFiles }, adapter.Last[1]);
        // The box shows only the bare name, while strFullFilePath gives back the whole browsed
        // path.
        Assert.Equal("a.grd", file.SnapControl.Text);
        Assert.Equal(adapter.FileAnswer, file.strFullFilePath());
        strError = string.Empty;
        Assert.True(form.bValidateDialog(ref strError, true));

        file.SnapControl.Text = "b.grd";
        // b.grd was never created, so the bare name fails the existence check.
        Assert.Equal("The specified file does not exist.", Error(file));
        file.SnapControl.Text = Path.Combine(m_strDir, "a.grd");
        Assert.Equal("", Error(file));
        // A typed full path to an existing file is checked and then cut down to its bare name in
        // the box.
        Assert.Equal("a.grd", file.SnapControl.Text);

        int iEnter = 0;
        file.EnterKeyPressed += (s, e) => iEnter++;
        // OnKeyDown is protected, so it is called through reflection on the inner text control;
        // one Enter must raise EnterKeyPressed exactly once.
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(file.SnapControl, new object[] { new KeyEventArgs(Keys.Enter) });
        Assert.Equal(1, iEnter);
    }

    [Fact]
    public void FileNameErrors()
    {
        FileEditControl file = new FileEditControl();
        file.SetFilePath("/no/such/folder/a.grd");
        // The message names the missing folder without a trailing separator.
        Assert.Equal("Directory \"/no/such/folder\" does not exist.", Error(file));

        file.SetFilePath(Path.Combine(m_strDir, "a.grd|b.grd"));
        // '|' separates several names, which is refused while MultipleFiles is off.
        Assert.Equal("Only a single file name is allowed here.", Error(file));
        file.SetFilePath(Path.Combine(m_strDir, ".grd"));
        // ".grd" holds an extension but no name; this message ends in a newline.
        Assert.Equal("The input text is missing a file name.\n", Error(file));

        file.MultipleFiles = true;
        file.SnapControl.Text = "x/a.grd|b.grd";
        // With one bad item the message is the singular form. With two or more, as in the next
        // case with x/a.grd and y/b.grd, the bad items are listed, separated by commas.
        Assert.Equal("The input text is not a valid file name.\nA filename cannot contain any of the following characters: \\ / : ? * \" < > |", Error(file));
        file.SnapControl.Text = "x/a.grd|y/b.grd|c.grd";
        Assert.Equal("The following items are invalid file names: x/a.grd, y/b.grd\nA filename cannot contain any of the following characters: \\ / : ? * \" < > |", Error(file));
        Touch("a.grd");
        file.SetFilePath(Path.Combine(m_strDir, "a.grd|b.grd|c.grd"));
        // Only a.grd exists, so the missing b.grd and c.grd are listed by bare name, without the
        // folder.
        Assert.Equal("The following files were not found: b.grd, c.grd", Error(file));
        file.Required = false;
        file.SetFilePath("");
        // Once Required is off, an empty path gives no error.
        Assert.Equal("", Error(file));
    }

    [Fact]
    public void MustExistAndReadOnly()
    {
        FileEditControl file = new FileEditControl { FileMustExist = FileMustExistEnum.No };
        file.SetFilePath(Path.Combine(m_strDir, "new.grd"));
        Assert.Equal("", Error(file));
        file.FileOpenSave = FileOpenSaveEnum.Save;
        file.FileMustExist = FileMustExistEnum.Yes;
        // The same path is checked again under the new settings, so validation reads the current
        // properties on every call.
        Assert.Equal("The specified file does not exist.", Error(file));

        string strLocked = Touch("locked.grd");
        File.SetAttributes(strLocked, FileAttributes.ReadOnly);
        file = new FileEditControl { FileMustBeWriteable = FileMustBeWriteableEnum.Yes };
        file.SetFilePath(strLocked);
        // The read-only attribute stays on this file in the temp folder.
        Assert.Equal("The specified file is read-only.", Error(file));
    }

    [Fact]
    public void SavingOverAnExistingFileAsksFirst()
    {
        Touch("out.grd");
        FileEditControl file = new FileEditControl { FileOpenSave = FileOpenSaveEnum.Save };
        new ToolForm().Showing(file);
        file.SetFilePath(Path.Combine(m_strDir, "out.grd"));
        // The timer is armed before validation opens its modal prompt. Answering No turns the
        // overwrite into an error that names the file.
        Testing.WhenOpen<Form>(box => box.DialogResult = DialogResult.No);
        Assert.Equal("The specified file will be overwritten: out.grd", Error(file));

        file.DisplayOverwritePromptgDuringValidation = DisplayOverwritePromptDuringValidationEnum.No;
        // The property name keeps its spelling as declared. With the prompt off, the existing file
        // is taken without asking.
        Assert.Equal("", Error(file));
    }

    [Fact]
    public void DefaultExtensionQualifiersAndRequiredExtension()
    {
        FileEditControl file = new FileEditControl { Filters = new[] { FileFilters.Grid }, FileOpenSave = FileOpenSaveEnum.Save, FileMustExist = FileMustExistEnum.No };
        new ToolForm().Showing(file);
        file.SetFilePath(Path.Combine(m_strDir, "c"));
        Assert.Equal("", Error(file));
        // With the Grid filter, the bare name "c" gets ".grd" plus the "(GRD)" qualifier, both in
        // the box and in the full path.
        Assert.Equal("c.grd(GRD)", file.SnapControl.Text);
        Assert.Equal(Path.Combine(m_strDir, "c.grd(GRD)"), file.strFullFilePath());

        file.Filters = new[] { FileFilters.TIF };
        file.SetFilePath(Path.Combine(m_strDir, "b.tif(IMG;t=tif)"));
        Assert.Equal("", Error(file));
        // A name that already carries an extension and a qualifier is kept exactly as typed.
        Assert.Equal(Path.Combine(m_strDir, "b.tif(IMG;t=tif)"), file.strFullFilePath());

        file.Filters = new[] { FileFilters.AllFiles };
        file.RequiredFileExtension = ".AXF";
        file.SetFilePath(Path.Combine(m_strDir, "x.tif"));
        // The required extension ".AXF" is added in lower case after the existing one: x.tif
        // becomes x.tif.axf.
        Assert.Equal(Path.Combine(m_strDir, "x.tif.axf"), file.strFullFilePath());

        Touch("d.grd");
        file = new FileEditControl { Filters = new[] { FileFilters.Grid } };
        new ToolForm().Showing(file);
        file.SetFilePath(Path.Combine(m_strDir, "d"));
        // In open mode "d" becomes d.grd because that file exists. "e" has no file, so it gets
        // only the qualifier and no extension.
        Assert.Equal(Path.Combine(m_strDir, "d.grd(GRD)"), file.strFullFilePath());
        file.SetFilePath(Path.Combine(m_strDir, "e"));
        Assert.Equal(Path.Combine(m_strDir, "e(GRD)"), file.strFullFilePath());
    }

    [Fact]
    public void GridDocumentsFillTheBrowseList()
    {
        string strHere = Path.Combine(Directory.GetCurrentDirectory(), "here.grd");
        // Two grid documents are registered through CPROJ: one in the current directory and one
        // elsewhere.
        CPROJ.iAddDocument(strHere, "Grid", 1);
        CPROJ.iAddDocument("/elsewhere/there.grd", "Grid", 1);
        FileEditControl file = new FileEditControl();
        new ToolForm().Showing(file);

        file.FillBrowseLST(FileFilters.Grid);
        SortedList<string, string> items = file.BrowseListItems;
        // The document in the current directory is keyed by its bare name and the other by its
        // full path; both values are full paths.
        Assert.Equal(strHere, items["here.grd"]);
        Assert.Equal("/elsewhere/there.grd", items["/elsewhere/there.grd"]);
        ComboBox combo = Testing.Find<ComboBox>(file);
        Assert.True(combo.Visible);
        Assert.Contains("here.grd", combo.Items.Cast<string>());

        // With the filter switched to all files, GetText returns the typed text unchanged, with no
        // extension or qualifier added.
        file.SetFileFiltersAndBrowseList(new[] { FileFilters.AllFiles }, null, 0);
        file.SnapControl.Text = "notes.txt";
        string strText = null;
        file.GetText(ref strText);
        Assert.Equal("notes.txt", strText);
    }
}
