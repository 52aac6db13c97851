using System;
using System.Collections.Generic;
using Ixritra.GX.Controls.Helpers;
using System.Windows.Forms;


namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A GUI interface that allows Ixritra objects to render themselves.
    /// </summary>
    public interface IAPIAdapter
    {
        /// <summary>
        /// Directory Open Dialog.
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string.</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bDirectoryOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn);

        /// <summary>
        /// Image Open Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bImageOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn);

        /// <summary>
        /// Grid File Open Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bGridOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn);

        /// <summary>
        /// DAT File Open Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bDatOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn);

        /// <summary>
        /// Single File Select Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="eFileFilter">File type filter <see cref="Ixritra.GX.Controls.Helpers.FileFilters" />.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bFileOpen(IWin32Window ipWin, string strTitle, FileFilters eFileFilter, string strDefault, ref string strReturn);

        /// <summary>
        /// Single File Select Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="eaFileFilters">File type filters <see cref="Ixritra.GX.Controls.Helpers.FileFilters" />.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bFileOpen(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn);

        /// <summary>
        /// Image File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bImageSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// Grid File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bGridSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// DAT File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bDatSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// Single File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="eFileFilter">File type filter <see cref="Ixritra.GX.Controls.Helpers.FileFilters" />.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bFileSave(IWin32Window ipWin, string strTitle, FileFilters eFileFilter, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// Single File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="eaFileFilters">File type filters <see cref="Ixritra.GX.Controls.Helpers.FileFilters" />.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bFileSave(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// Image File Select Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiImageOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn);

        /// <summary>
        /// Grid File Select Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiGridOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn);

        /// <summary>
        /// DAT File Select Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiDatOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn);

        /// <summary>
        /// File Select Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="eFileFilter">File type filter <see cref="Ixritra.GX.Controls.Helpers.FileFilters" />.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiFileOpen(IWin32Window ipWin, string strTitle, FileFilters eFileFilter, string strDefault, ref string strReturn);

        /// <summary>
        /// File Select Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="eaFileFilters">File type filters <see cref="Ixritra.GX.Controls.Helpers.FileFilters" />.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiFileOpen(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn);

        /// <summary>
        /// Image File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiImageSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// Grid File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiGridSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// DAT File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiDatSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="eFileFilter">File type filter <see cref="Ixritra.GX.Controls.Helpers.FileFilters" />.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiFileSave(IWin32Window ipWin, string strTitle, FileFilters eFileFilter, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// File Save Dialog
        /// </summary>
        /// <param name="ipWin">Dialog parent window or control.</param>
        /// <param name="strTitle">Dialog title.</param>
        /// <param name="eaFileFilters">File type filters <see cref="Ixritra.GX.Controls.Helpers.FileFilters" />.</param>
        /// <param name="strDefault">Default selection or empty string</param>
        /// <param name="strReturn">Return value out.</param>
        /// <param name="bPromptOverwrite">True to prompt overwrite on save.</param>
        /// <returns>
        /// Method return status.
        /// <param>
        /// The returned status based on user action:
        ///     <para> True - [Ok] </para>
        ///     <para> False - [Cancel] </para>
        /// </param>
        /// </returns>
        bool bMultiFileSave(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn, bool bPromptOverwrite);

        /// <summary>
        /// Brings up a GUI with an embedded color chooser and returns
        /// the chosen color as an integer value in the IXRITRA color format
        /// to the Ixritra script code.
        /// </summary>
        /// <param name="iColor">Base IXRITRA RGB color</param>
        /// <param name="bAskTransparent">True to offer a transparent color choice.</param>
        /// <returns>Returned successfully.</returns>
        bool bColorGui(ref int iColor, bool bAskTransparent);

        /// <summary>
        /// Allows the user to select a Pattern.  When the user makes
        /// a selection any pertantive parameters are passed back to the
        /// Ixritra script code through the Ixritra script compatible
        /// parameters.
        /// </summary>
        /// <param name="iPatNum">The pattern number selected.
        ///                       Refer to 'Pattern List' help topic to see value</param>
        /// <param name="dPatSize">The pattern size.</param>
        /// <param name="iPatThickness">User supplied thickness of lines used to make pattern.
        ///                             This number is added to preferred thickness and can be negative.</param>
        /// <param name="dPatDensity">User supplied density.  This number is added to
        ///                         preferred density and can be negative.</param>
        /// <param name="iPatColor">The pattern color, as a IXRITRA RGB color value.</param>
        /// <param name="iPatBackColor">The pattern background color, as a IXRITRA RGB
        ///                                 color value.</param>
        /// <returns>Returned successfully.</returns>
        bool bPatternGui(ref int iPatNum, ref double dPatSize, ref int iPatThickness, ref double dPatDensity, ref int iPatColor, ref int iPatBackColor);

        /// <summary>
        /// Renders the pattern of reclangle specified.
        /// </summary>
        /// <param name="iDC">The device context to render to.</param>
        /// <param name="iLeft">The left side of rectangle.</param>
        /// <param name="iBottom">The bottom of rectangle.</param>
        /// <param name="iRight">The right of rectangle.</param>
        /// <param name="iTop">The top of rectangle.</param>
        /// <param name="iPatNum">The pattern number.</param>
        /// <param name="dPatSize">The pattern size.</param>
        /// <param name="iThick">The pattern thickness.</param>
        /// <param name="dDensity">The pattern density.</param>
        /// <param name="iForeCol">The foreground color.</param>
        /// <param name="iBackCol">The background color.</param>
        /// <param name="bControlEnabled">The state of the inclosing control.</param>
        /// <param name="bButton">True if pattern is being rendered to a button.</param>
        /// <param name="bSelected">True if control being rendered is selected.</param>
        void RenderPattern(int iDC, int iLeft, int iBottom, int iRight, int iTop,
                            int iPatNum, double dPatSize, int iThick, double dDensity, int iForeCol, int iBackCol,
                            bool bControlEnabled, bool bButton, bool bSelected);

        /// <summary>
        /// Gets a dictionary of font names by system.
        /// </summary>
        /// <param name="fontType">Font Type
        ///     <para>0 - Ixritra_font</para>
        ///     <para>1 - System_font</para>
        /// </param>
        /// <returns>Dictionary. Index[name] = internal_font_name.</returns>
        Dictionary<string, string> GetFontList(int fontType);

        /// <summary>
        /// Returns a global GUI parameter value.
        /// </summary>
        /// <param name="strParam">Parameter name:
        /// <para>"APPID"  - Application ID.</para>
        /// <para>"MONOFONT"  - System fixed (monospaced) font.</para>
        /// <para>"SYSFONT"   - System font.</para>
        /// <para>"GEOFONT"   - System Ixritra truetype font.</para>
        /// <para>"AUTORUN"   - The current AutoRun control file if script is AutoRun.</para>
        /// <para>"PARENT_APP"   - The current parent App as composite string.</para>
        /// <para>"PARAM"     - The 'inifile' parameter of the current system component if set.</para>
        /// <para>"USERNAME" - Retrieves the General/User USER_NAME parameter.</para>
        /// <para>"USERID" - Retrieves the General/User USER_ID parameter.</para>
        /// <para>"USERINIT" - Retrieves the General/User USER_INITIALS parameter.</para>
        /// <para>"DIR.COMMON" - Retrieves COMMON dircetory string.</para>
        /// <para>"DIR.GAPI" - Retrieves GAPI dircetory string.</para>
        /// <para>"DIR.STARTUP" - Retrieves the Startup dircetory string.,</para>
        /// <para>"DIR.PREFERENCES" - Retrieves the preferences directory.</para>
        /// <para>"DIR.PROJECT" - Retrieves the Get Project dircetory string.</para>
        /// <para>"PROJECT_NAME" - The project name as composite string.</para>
        /// </param>
        /// <returns>The parameter value.</returns>
        string strGetGlobal(string strParam);

        /// <summary>
        /// Gets a flag indicating whether the GUI is operating in interactive mode
        /// or not.
        /// </summary>
        /// <returns>True if interactive.</returns>
        bool bInteractive();

        /// <summary>
        /// Abort script.
        /// </summary>
        /// <param name="strMessage">The abort message.</param>
        void Abort(string strMessage);

        /// <summary>
        /// Retrieves a list of documents.
        /// </summary>
        /// <param name="strType">The document type:
        /// <para>"grid": Grid documents</para>
        /// <para>"image": Image documents</para>
        /// <para>"map": Map documents</para>
        /// <para>"projection": Projection documents</para>
        /// <para>"database": Database documents</para>
        /// <para>"3dview": 3dview documents</para>
        /// <para>"output": Output view documents</para>
        /// </param>
        List<string> GetDocumentsList(string strType);

        /// <summary>
        /// Returns default database generation surfer file extensions and qualifiers
        /// given find type or open/save.
        /// </summary>
        /// <param name="iType">Data type: 0 = Ixritra, 1 = XYZ, 2 = Grid (GS7 .GRD).</param>
        /// <param name="bOpen">True to open, False to save.</param>
        /// <param name="strExt">DAT file identification extensions, semi colon delimited (i.e. ".XYZ;.XYZ;.PAK").</param>
        /// <param name="strQual">DAT file qualifier (i.e. "SURFER/20/XYZ,DEL/1").</param>
        void GetDATDefaults(int iType, bool bOpen, ref string strExt, ref string strQual);

        /// <summary>
        /// Gets information on file the watcher.
        /// </summary>
        /// <param name="iFilter">File filter id.</param>
        /// <param name="strFilter">Returned filter description.</param>
        /// <param name="strMask">Returned filter file mask.</param>
        /// <param name="strExt">Returned filter file extension.</param>
        /// <param name="iDirectory">True if a directory watcher.</param>
        void GetFileFilter(int iFilter, ref string strFilter, ref string strMask, ref string strExt, ref int iDirectory);

        /// <summary>
        /// Searches for a specified filespec in Ixritra system paths.
        /// </summary>
        /// <param name="strFile">File name to find (without path).</param>
        /// <param name="iSearchPath">If -1, only the current path from gs_file_path.  If 0,
        ///                                         pathnames set in gs_file_path only will be searched.
        ///                                         If 1, pathnames set in gs_file_path and all directories
        ///                                         below will be searched.</param>
        /// <param name="iGeoDir">GEO directory from GeoDir</param>
        /// <param name="strFoundPath">Found path.</param>
        /// <returns>True if the file is found.</returns>
        bool bGeoFindPath(string strFile, int iSearchPath, int iGeoDir, ref string strFoundPath);

        /// <summary>
        /// Return one of the Ixritra folders.
        /// </summary>
        /// <param name="iGeoDir">Directory selector.</param>
        /// <param name="strFolder">Retured folder value.</param>
        void GeoGetDirectory(int iGeoDir, ref string strFolder);
    }
}
