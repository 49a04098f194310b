using System;
using System.Drawing;
using stdole;
using Microsoft.Office.Interop.Excel;

namespace com.ibm.wbimonitor.addin.excel
{
    /// <summary>
    /// Common class used by Winform and VSTO menu RibbonExtensions
    /// </summary>
    class ImageConverter : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// AxHost's protected static GetIPictureDispFromPicture is only reachable from a subclass,
        /// so this class derives from it and only exposes the static Convert.
        /// </summary>
        private ImageConverter() : base(null) // Prevent instantiation: static class
        {
        }

        /// <summary>
        /// Turns a System.Drawing image into the OLE picture type that Office ribbon callbacks
        /// expect for icons.
        /// </summary>
        public static IPictureDisp Convert(Image image)
        {
            return (IPictureDisp) GetIPictureDispFromPicture(image);
        }
    }
}
