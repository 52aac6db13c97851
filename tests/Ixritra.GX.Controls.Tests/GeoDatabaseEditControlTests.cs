/*
 * Tests for the geodatabase box and its browse dialog: it checks whether a geodatabase is present
 * or may be created, fills a companion combo with the datasets it finds, and turns the combo
 * selection back into a dataset. Geodatabase creates a folder in the test's temp folder and writes
 * the given lines into its datasets.txt. The first test expects lines such as "Table Samples" to
 * show up in the combo as "Table: Samples". Error reads the message bIsValid writes, as in the
 * file tests.
 */
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using Ixritra.GX.Controls;
using Xunit;

public class GeoDatabaseEditControlTests
{
    private readonly string m_strDir = Testing.NewFolder();

    /// <summary>
    /// Called with no listing, this makes a geodatabase folder with an empty datasets.txt.
    /// </summary>
    private string Geodatabase(string strName, params string[] listing)
    {
        string strPath = Path.Combine(m_strDir, strName);
        Directory.CreateDirectory(strPath);
        File.WriteAllLines(Path.Combine(strPath, "datasets.txt"), listing);
        return strPath;
    }

    private static string Error(GeoDatabaseEditControl geodatabase)
    {
        string strError = null;
        geodatabase.bIsValid(ref strError);
        return strError;
    }

    [Fact]
    public void GeoDatabaseEditControlListsTheDatasetsOfTheChosenGeodatabase()
    {
        string strGdb = Geodatabase("survey.gdb", "Table Samples", "FeatureClass Stations");
        GeoDatabaseEditControl geodatabase = new GeoDatabaseEditControl { Name = "GDB" };
        ComboBoxControl datasets = new ComboBoxControl();
        ToolForm form = new ToolForm().Showing(geodatabase, datasets);
        // An empty required box fails; turning Required off clears the error.
        Assert.Equal("A Geodatabase is required.", Error(geodatabase));
        geodatabase.Required = false;
        Assert.Equal("", Error(geodatabase));
        geodatabase.Required = true;

        // The handler is armed before the click so that the modal browse dialog gets the path and
        // is closed with OK.
        Testing.WhenOpen<BrowseGeoDatabase>(dialog =>
        {
            dialog.GeodatabaseLocation = strGdb;
            Testing.Find<Button>(dialog, b => b.Text == "OK").PerformClick();
        });
        Testing.Find<ButtonControl>(geodatabase).PerformClick();
        // CurrentValue holds the full path, while the box shows only the folder name.
        Assert.Equal(strGdb, geodatabase.CurrentValue());
        Assert.Equal("survey.gdb", geodatabase.SnapControl.Text);
        Assert.Equal("", Error(geodatabase));

        string strError = null;
        Assert.True(geodatabase.FillComboAndValidateGeodatabaseConnection(ref strError, true, datasets, true));
        Assert.True(datasets.Enabled);
        // Stations comes first here even though it is listed second, so index 1 is the Samples
        // table.
        Assert.Equal("Feature Class: Stations", datasets.strGetName());
        ((ComboBox)datasets.SnapControl).SelectedIndex = 1;
        Assert.Equal("Table: Samples", datasets.strGetName());
        // The dataset returned follows the combo's current selection.
        IDataset dataset = geodatabase.GetDataSetFromComboSelection(datasets);
        Assert.Equal("Samples", dataset.Name);

        geodatabase.SnapControl.Text = "empty.gdb";
        // A bare typed name is resolved against the folder of the previous location.
        Assert.Equal(Path.Combine(m_strDir, "empty.gdb"), geodatabase.GeodatabaseLocation);
        // This geodatabase has no datasets, so filling fails, and the same message is also set on
        // the form's error provider.
        Geodatabase("empty.gdb");
        Assert.False(geodatabase.FillComboAndValidateGeodatabaseConnection(ref strError, true, datasets, true));
        Assert.Equal("No suitable datasets found in Geodatabase to import.", strError);
        Assert.Equal(strError, Testing.Error(form, geodatabase));
        // A failed fill leaves the dataset combo disabled.
        Assert.False(datasets.Enabled);
    }

    [Fact]
    public void ConnectionNeedsAGeodatabaseThere()
    {
        GeoDatabaseEditControl geodatabase = new GeoDatabaseEditControl { GeodatabaseLocation = Path.Combine(m_strDir, "none.gdb") };
        ComboBoxControl datasets = new ComboBoxControl();
        new ToolForm().Showing(geodatabase, datasets);
        string strError = null;
        Assert.False(geodatabase.FillComboAndValidateGeodatabaseConnection(ref strError, false, datasets, true));
        Assert.Equal("No valid Geodatabase at \"" + geodatabase.GeodatabaseLocation + "\".", strError);
        // The connection error ("No valid Geodatabase") and the validation error ("does not
        // exist") use different wording for the same missing path.
        Assert.Equal("A Geodatabase does not exist at \"" + geodatabase.GeodatabaseLocation + "\".", Error(geodatabase));
        // With nothing in the combo, no dataset comes back.
        Assert.Null(geodatabase.GetDataSetFromComboSelection(datasets));

        string strMdb = Path.Combine(m_strDir, "personal.mdb");
        // Here the geodatabase is a single .mdb file, not a folder. Lines is nested inside the
        // Roads feature dataset.
        File.WriteAllLines(strMdb, new[] { "FeatureDataset Roads", "FeatureClass Roads/Lines", "Table Gauges" });
        geodatabase.GeodatabaseLocation = strMdb;
        Assert.True(geodatabase.FillComboAndValidateGeodatabaseConnection(ref strError, false, datasets, true));
        // The combo gets only two entries, because the Roads feature dataset is not listed on its
        // own. The nested class is shown as "Roads\Lines", while the dataset returned is named
        // just "Lines".
        Assert.Equal(2, ((ComboBox)datasets.SnapControl).Items.Count);
        Assert.Equal("Feature Class: Roads\\Lines", datasets.strGetName());
        Assert.Equal("Lines", geodatabase.GetDataSetFromComboSelection(datasets).Name);
    }

    [Fact]
    public void CreationModeTakesANewNameButNotAFile()
    {
        GeoDatabaseEditControl geodatabase = new GeoDatabaseEditControl { AllowGeodatabaseCreation = true };
        geodatabase.GeodatabaseLocation = Path.Combine(m_strDir, "new.gdb");
        // In creation mode a path that does not exist yet is accepted.
        Assert.Equal("", Error(geodatabase));

        File.WriteAllText(Path.Combine(m_strDir, "file.gdb"), "");
        geodatabase.GeodatabaseLocation = Path.Combine(m_strDir, "file.gdb");
        Assert.Equal("A file already exists at \"" + geodatabase.GeodatabaseLocation + "\", cannot create a File Geodatabase in that location.", Error(geodatabase));

        geodatabase.GeodatabaseLocation = Directory.GetCurrentDirectory();
        // An existing folder that is not a geodatabase is refused with a request for a name.
        Assert.Equal("Please input Geodatabase name.", Error(geodatabase));
    }

    [Fact]
    public void BrowseRefusesANewGeodatabaseWithoutCreation()
    {
        // This starts as OK, so reading None afterwards proves that the first OK click set the
        // result to None.
        DialogResult refused = DialogResult.OK;
        using (BrowseGeoDatabase dialog = new BrowseGeoDatabase(false))
        {
            dialog.GeodatabaseLocation = Path.Combine(m_strDir, "new.gdb");
            Testing.WhenOpen<BrowseGeoDatabase>(d =>
            {
                // Without creation, OK on a path that does not exist leaves the dialog open with a
                // result of None. The second OK, on the existing old.gdb, closes it.
                Testing.Find<Button>(d, b => b.Text == "OK").PerformClick();
                refused = d.DialogResult;
                d.GeodatabaseLocation = Geodatabase("old.gdb");
                Testing.Find<Button>(d, b => b.Text == "OK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
        }
        Assert.Equal(DialogResult.None, refused);
        // Creation is allowed but only file geodatabases are shown, so the existing .mdb is
        // refused and the new .gdb name is accepted.
        using (BrowseGeoDatabase dialog = new BrowseGeoDatabase(true) { ShowOnlyFileGeodatabases = true })
        {
            File.WriteAllText(Path.Combine(m_strDir, "p.mdb"), "");
            dialog.GeodatabaseLocation = Path.Combine(m_strDir, "p.mdb");
            Testing.WhenOpen<BrowseGeoDatabase>(d =>
            {
                Testing.Find<Button>(d, b => b.Text == "OK").PerformClick();
                refused = d.DialogResult;
                d.GeodatabaseLocation = Path.Combine(m_strDir, "brand-new.gdb");
                Testing.Find<Button>(d, b => b.Text == "OK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
        }
        Assert.Equal(DialogResult.None, refused);
    }
}
