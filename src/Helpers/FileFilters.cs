using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Ixritra.GX.Controls.Helpers
{
    /// <summary>
    /// Ixritra direct access file filters.
    /// </summary>
    public enum FileFilters
    {
        /// <summary>
        /// All files
        /// </summary>
        AllFiles,
        /// <summary>
        /// Scripts
        /// </summary>
        Scripts,
        /// <summary>
        /// Drivers
        /// </summary>
        Drivers,
        /// <summary>
        /// Databases
        /// </summary>
        Databases,
        /// <summary>
        /// Ixritra grids
        /// </summary>
        Grid,
        /// <summary>
        /// Ixritra images
        /// </summary>
        Image,
        /// <summary>
        /// Back-Ground Color File
        /// </summary>
        BackgroundColorFile,
        /// <summary>
        /// Image Color File
        /// </summary>
        ImageColorFile,
        /// <summary>
        /// Image Mask File
        /// </summary>
        ImageMask,
        /// <summary>
        /// Channel Selection file
        /// </summary>
        ChannelSelect,
        /// <summary>
        /// Plot Control File
        /// </summary>
        PlotControl,
        /// <summary>
        /// Symbol Table File
        /// </summary>
        SymbolTable,
        /// <summary>
        /// Polygon Contact record
        /// </summary>
        PolygonRecord,
        /// <summary>
        /// Polygon Contact record without comments
        /// </summary>
        PolygonNoCommRecord,
        /// <summary>
        /// Dip and Strike Contact Record
        /// </summary>
        DipStrikeRecord,
        /// <summary>
        /// Detail Contact Record
        /// </summary>
        DetailRecord,
        /// <summary>
        /// Ascii Database Format
        /// </summary>
        AsciiIxritraDB,
        /// <summary>
        /// Ellipse Parameter File
        /// </summary>
        EllipseParameter,
        /// <summary>
        /// Map2D Control File
        /// </summary>
        Map2D,
        /// <summary>
        /// Krigging PAW Parameter File
        /// </summary>
        KriggingPawParam,
        /// <summary>
        /// Ixritra Project file
        /// </summary>
        Project,
        /// <summary>
        /// Ixritra Named Views file,
        /// </summary>
        NamedViews,
        /// <summary>
        /// Map2D Profiler Control file,
        /// </summary>
        Map2DProfiler,
        /// <summary>
        /// Model 2D Control file,
        /// </summary>
        Model2D,
        /// <summary>
        /// OceanModel Control file,
        /// </summary>
        OceanModel,
        /// <summary>
        /// Drape File
        /// </summary>
        Drape,
        /// <summary>
        /// Response File
        /// </summary>
        Response,

        /// <summary>
        /// Petrology File
        /// </summary>
        Petrology,
        /// <summary>
        /// Digitize macro File
        /// </summary>
        DigitizeMacro,

        /// <summary>
        /// Locate File
        /// </summary>
        Locate,
        /// <summary>
        /// Stack File
        /// </summary>
        Stack,
        /// <summary>
        /// Line Extraction File
        /// </summary>
        LineExtractor,
        /// <summary>
        /// Line Definition File
        /// </summary>
        LineDefinition,
        /// <summary>
        /// MILL User file
        /// </summary>
        MillUserFile,
        /// <summary>
        /// MILL Property File
        /// </summary>
        MillProperty,
        /// <summary>
        /// Query validation file (*.qval)
        /// </summary>
        GDBQuery,
        /// <summary>
        /// Swath Line Definition File
        /// </summary>
        SwathLine,
        /// <summary>
        /// Ixritra Map Document File
        /// </summary>
        Map,
        /// <summary>
        /// Ixritra XML single input file.
        /// </summary>
        XmlSingle,
        /// <summary>
        /// Ixritra Server XML single input file.
        /// </summary>
        XmlServerSingle,
        /// <summary>
        /// Ixritra XML multi input file.
        /// </summary>
        XmlMulti,
        /// <summary>
        /// Ixritra Server XML multi input file.
        /// </summary>
        XmlServerMulti,
        /// <summary>
        /// Ixritra 3D Group file (*.gro) or Grid Partition File (*.gpt)
        /// for Voxel creation.
        /// </summary>
        Group,
        /// <summary>
        /// Voxel grid files (odv-gdb; odv; gdb; idx)
        /// </summary>
        VoxelGrid,
        /// <summary>
        /// GDB Database files (idx; gdb)
        /// </summary>
        GDB,
        /// <summary>
        /// Python script (.py; gxpy) - uses EXTERN function and should be avoided.
        /// </summary>
        PythonScript,
        /// <summary>
        /// Profile Control (*.profc)
        /// </summary>
        ProfileControl,
        /// <summary>
        /// Grid files, with the DAT defaults for grids
        /// </summary>
        GridFilters,
        /// <summary>
        /// Image files, with the DAT defaults for images
        /// </summary>
        ImageFilters,
        /// <summary>
        /// Grid and image files
        /// </summary>
        GridAndImageFilters,
        /// <summary>
        /// ER Mapper grid
        /// </summary>
        ERS,
        /// <summary>
        /// ECW compressed image
        /// </summary>
        ECW,
        /// <summary>
        /// Bitmap image
        /// </summary>
        BMP,
        /// <summary>
        /// JPEG image
        /// </summary>
        JPG,
        /// <summary>
        /// PCX image
        /// </summary>
        PCX,
        /// <summary>
        /// GIF image
        /// </summary>
        GIF,
        /// <summary>
        /// Encapsulated PostScript
        /// </summary>
        EPS,
        /// <summary>
        /// JPEG 2000 codestream
        /// </summary>
        J2K,
        /// <summary>
        /// JPEG 2000 image
        /// </summary>
        JP2,
        /// <summary>
        /// PNG image
        /// </summary>
        PNG,
        /// <summary>
        /// TIFF image
        /// </summary>
        TIF,
        /// <summary>
        /// Colour table
        /// </summary>
        TBL,
        /// <summary>
        /// Colour zone file
        /// </summary>
        ZON,
        /// <summary>
        /// Image transform file
        /// </summary>
        ITR,
        /// <summary>
        /// Lookup table
        /// </summary>
        LUT,
        /// <summary>
        /// ArcGIS map document
        /// </summary>
        ARGIS_MXD,
        /// <summary>
        /// Map template
        /// </summary>
        MAPTEMPLATE,
        /// <summary>
        /// Voxel
        /// </summary>
        VOXEL,
        /// <summary>
        /// Vector voxel
        /// </summary>
        VECTORVOXEL,
        /// <summary>
        /// Voxel inversion
        /// </summary>
        VOXEL_INVERSION,
        /// <summary>
        /// 2D gravity and magnetic model
        /// </summary>
        GMS2D,
        /// <summary>
        /// 3D gravity and magnetic model
        /// </summary>
        GMS3D
    }
}
