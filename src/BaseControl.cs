using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// Base class of the edit controls: validation, error provider redirection and the host's GUI
    /// services of the form that holds the control.
    /// </summary>
    [Translation("core", "GX/Controls")]
    [ToolboxItem(false)]
    public class BaseControl : ConstrainControl
    {
        private bool m_bDoValidation = true;

        /// <summary>
        /// Verify that the control is in a valid state.
        /// </summary>
        /// <param name="strError">String indicating error if there is one as an output.</param>
        /// <returns>True if the control is in a valid state, otherwise False.</returns>
        internal virtual bool bIsValid(ref string strError)
        {
            strError = "";
            return true;
        }

        /// <summary>
        /// The control that carries the error provider's glyph instead of this control; null for this control.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public Control ErrorProviderBuddy { get; set; }

        /// <summary>
        /// Whether the control's contents are checked on validation.
        /// </summary>
        [Category("GX_Parameters")]
        [DefaultValue(true)]
        [Description("Whether the control's contents are checked on validation.")]
        public bool DoValidation
        {
            get { return m_bDoValidation; }
            set { m_bDoValidation = value; }
        }

        /// <summary>
        /// Formats an error of this control the way the form reports invalid parameters.
        /// </summary>
        /// <param name="strError">The error.</param>
        /// <returns>"Invalid value for {name} : {error}".</returns>
        protected string FormatINIErrorString(string strError)
        {
            return string.Format(_n("Invalid value for {0} : {1}"), Name, strError);
        }

        /// <summary>
        /// Converts an Ixritra colour string to an Ixritra colour.
        /// </summary>
        protected int iGetColor(string strColor)
        {
            return CMVIEW.iColor(strColor);
        }

        /// <summary>
        /// Converts an Ixritra colour to an Ixritra colour string.
        /// </summary>
        protected string strGetColor(int iColor)
        {
            string strColor = string.Empty;
            CMVIEW.ColorDescr(iColor, ref strColor);
            return strColor;
        }

        #region Host GUI services
        /// <summary>
        /// The GUI services of the form holding this control; null when there is none.
        /// </summary>
        private IAPIAdapter APIAdapter
        {
            get
            {
                IAdapterProperties properties = ParentForm as IAdapterProperties;
                return properties == null ? null : properties.APIAdapter;
            }
        }

        /// <inheritdoc cref="IAPIAdapter.bColorGui"/>
        protected bool bColorGui(ref int iColor, bool bAskTransparent)
        {
            return APIAdapter != null && APIAdapter.bColorGui(ref iColor, bAskTransparent);
        }

        /// <inheritdoc cref="IAPIAdapter.bPatternGui"/>
        protected bool bPatternGui(ref int iPatNum, ref double dPatSize, ref int iPatThickness, ref double dPatDensity, ref int iPatColor, ref int iPatBackColor)
        {
            return APIAdapter != null && APIAdapter.bPatternGui(ref iPatNum, ref dPatSize, ref iPatThickness, ref dPatDensity, ref iPatColor, ref iPatBackColor);
        }

        /// <inheritdoc cref="IAPIAdapter.RenderPattern"/>
        protected void RenderPattern(int iDC, int iLeft, int iBottom, int iRight, int iTop,
                            int iPatNum, double dPatSize, int iThick, double dDensity, int iForeCol, int iBackCol,
                            bool bControlEnabled, bool bButton, bool bSelected)
        {
            if (APIAdapter != null)
                APIAdapter.RenderPattern(iDC, iLeft, iBottom, iRight, iTop, iPatNum, dPatSize, iThick, dDensity, iForeCol, iBackCol, bControlEnabled, bButton, bSelected);
        }

        /// <inheritdoc cref="IAPIAdapter.bFileOpen(IWin32Window, string, FileFilters[], string, ref string)"/>
        protected bool bFileOpen(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn)
        {
            return APIAdapter != null && APIAdapter.bFileOpen(ipWin, strTitle, eaFileFilters, strDefault, ref strReturn);
        }

        /// <inheritdoc cref="IAPIAdapter.bMultiFileOpen(IWin32Window, string, FileFilters[], string, ref string)"/>
        protected bool bMultiFileOpen(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn)
        {
            return APIAdapter != null && APIAdapter.bMultiFileOpen(ipWin, strTitle, eaFileFilters, strDefault, ref strReturn);
        }

        /// <inheritdoc cref="IAPIAdapter.bFileSave(IWin32Window, string, FileFilters[], string, ref string, bool)"/>
        protected bool bFileSave(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn, bool bPromptOverwrite)
        {
            return APIAdapter != null && APIAdapter.bFileSave(ipWin, strTitle, eaFileFilters, strDefault, ref strReturn, bPromptOverwrite);
        }

        /// <inheritdoc cref="IAPIAdapter.bMultiFileSave(IWin32Window, string, FileFilters[], string, ref string, bool)"/>
        protected bool bMultiFileSave(IWin32Window ipWin, string strTitle, FileFilters[] eaFileFilters, string strDefault, ref string strReturn, bool bPromptOverwrite)
        {
            return APIAdapter != null && APIAdapter.bMultiFileSave(ipWin, strTitle, eaFileFilters, strDefault, ref strReturn, bPromptOverwrite);
        }

        /// <inheritdoc cref="IAPIAdapter.bGridOpen"/>
        protected bool bGridOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn)
        {
            return APIAdapter != null && APIAdapter.bGridOpen(ipWin, strTitle, strDefault, ref strReturn);
        }

        /// <inheritdoc cref="IAPIAdapter.bMultiGridOpen"/>
        protected bool bMultiGridOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn)
        {
            return APIAdapter != null && APIAdapter.bMultiGridOpen(ipWin, strTitle, strDefault, ref strReturn);
        }

        /// <inheritdoc cref="IAPIAdapter.bImageOpen"/>
        protected bool bImageOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn)
        {
            return APIAdapter != null && APIAdapter.bImageOpen(ipWin, strTitle, strDefault, ref strReturn);
        }

        /// <inheritdoc cref="IAPIAdapter.bMultiImageOpen"/>
        protected bool bMultiImageOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn)
        {
            return APIAdapter != null && APIAdapter.bMultiImageOpen(ipWin, strTitle, strDefault, ref strReturn);
        }

        /// <inheritdoc cref="IAPIAdapter.bDatOpen"/>
        protected bool bDatOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn)
        {
            return APIAdapter != null && APIAdapter.bDatOpen(ipWin, strTitle, strDefault, ref strReturn);
        }

        /// <inheritdoc cref="IAPIAdapter.bMultiDatOpen"/>
        protected bool bMultiDatOpen(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn)
        {
            return APIAdapter != null && APIAdapter.bMultiDatOpen(ipWin, strTitle, strDefault, ref strReturn);
        }

        /// <inheritdoc cref="IAPIAdapter.bGridSave"/>
        protected bool bGridSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite)
        {
            return APIAdapter != null && APIAdapter.bGridSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite);
        }

        /// <inheritdoc cref="IAPIAdapter.bMultiGridSave"/>
        protected bool bMultiGridSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite)
        {
            return APIAdapter != null && APIAdapter.bMultiGridSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite);
        }

        /// <inheritdoc cref="IAPIAdapter.bImageSave"/>
        protected bool bImageSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite)
        {
            return APIAdapter != null && APIAdapter.bImageSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite);
        }

        /// <inheritdoc cref="IAPIAdapter.bMultiImageSave"/>
        protected bool bMultiImageSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite)
        {
            return APIAdapter != null && APIAdapter.bMultiImageSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite);
        }

        /// <inheritdoc cref="IAPIAdapter.bDatSave"/>
        protected bool bDatSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite)
        {
            return APIAdapter != null && APIAdapter.bDatSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite);
        }

        /// <inheritdoc cref="IAPIAdapter.bMultiDatSave"/>
        protected bool bMultiDatSave(IWin32Window ipWin, string strTitle, string strDefault, ref string strReturn, bool bPromptOverwrite)
        {
            return APIAdapter != null && APIAdapter.bMultiDatSave(ipWin, strTitle, strDefault, ref strReturn, bPromptOverwrite);
        }

        /// <inheritdoc cref="IAPIAdapter.GetDATDefaults"/>
        protected void GetDATDefaults(int iType, bool bOpen, ref string strExt, ref string strQual)
        {
            if (APIAdapter != null)
                APIAdapter.GetDATDefaults(iType, bOpen, ref strExt, ref strQual);
        }

        /// <inheritdoc cref="IAPIAdapter.GetFileFilter"/>
        protected void GetFileFilter(int iFilter, ref string strFilter, ref string strMask, ref string strExt, ref int iDirectory)
        {
            if (APIAdapter != null)
                APIAdapter.GetFileFilter(iFilter, ref strFilter, ref strMask, ref strExt, ref iDirectory);
        }

        /// <inheritdoc cref="IAPIAdapter.GeoGetDirectory"/>
        protected void GeoGetDirectory(int iGeoDir, ref string strFolder)
        {
            if (APIAdapter != null)
                APIAdapter.GeoGetDirectory(iGeoDir, ref strFolder);
        }

        /// <inheritdoc cref="IAPIAdapter.bGeoFindPath"/>
        protected bool bGeoFindPath(string strFile, int iSearchPath, int iGeoDir, ref string strFoundPath)
        {
            return APIAdapter != null && APIAdapter.bGeoFindPath(strFile, iSearchPath, iGeoDir, ref strFoundPath);
        }

        /// <inheritdoc cref="IAPIAdapter.strGetGlobal"/>
        protected string strGetGlobal(string strParam)
        {
            return APIAdapter == null ? null : APIAdapter.strGetGlobal(strParam);
        }

        /// <inheritdoc cref="IAPIAdapter.bInteractive"/>
        protected bool bInteractive()
        {
            return APIAdapter != null && APIAdapter.bInteractive();
        }

        /// <inheritdoc cref="IAPIAdapter.GetDocumentsList"/>
        protected List<string> GetDocumentsList(string strType)
        {
            return APIAdapter == null ? new List<string>() : APIAdapter.GetDocumentsList(strType);
        }
        #endregion
    }
}
