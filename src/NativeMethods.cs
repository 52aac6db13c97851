/*
 * Declares the gdi32 entry points for selecting an object into a device context, deleting a GDI
 * object and reading a context's font metrics, plus the TEXTMETRIC layout that GetTextMetrics
 * fills.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// The gdi32 calls the designer utilities make.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(HandleRef hDC, HandleRef hObject);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(HandleRef hObject);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetTextMetrics(HandleRef hDC, [In, Out] TEXTMETRIC lptm);

        /// <summary>
        /// Being a class passed with [In, Out], the marshaller fills it in place; field order and
        /// types must match the native TEXTMETRIC exactly, and CharSet.Auto keeps the char fields
        /// two bytes wide, matching the Unicode GetTextMetrics that the same setting selects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class TEXTMETRIC
        {
            public int tmHeight;
            public int tmAscent;
            public int tmDescent;
            public int tmInternalLeading;
            public int tmExternalLeading;
            public int tmAveCharWidth;
            public int tmMaxCharWidth;
            public int tmWeight;
            public int tmOverhang;
            public int tmDigitizedAspectX;
            public int tmDigitizedAspectY;
            public char tmFirstChar;
            public char tmLastChar;
            public char tmDefaultChar;
            public char tmBreakChar;
            public byte tmItalic;
            public byte tmUnderlined;
            public byte tmStruckOut;
            public byte tmPitchAndFamily;
            public byte tmCharSet;
        }
    }
}
