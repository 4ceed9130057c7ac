// Stand-in for a printer: on a machine with no printer installed (PrintDocument.Print then throws
// InvalidPrinterException), each page of the document is drawn on an A4 bitmap and saved as a PNG file
// in the Print folder of the current directory: <name>.png, then <name>_2.png, ... for further pages.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace DordaVik.Forms
{
    internal static class PngPrinter
    {
        /// <summary>打印：有打印机时交给打印机，否则输出为PNG，返回第一页的文件（打印机时为空）</summary>
        public static string Print(PrintDocument doc, PrintPageEventHandler printPage, string name)
        {
            doc.PrintPage += printPage;
            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                doc.Print();
                return "";
            }
            string dir = Path.Combine(Environment.CurrentDirectory, "Print");
            Directory.CreateDirectory(dir);
            // A4，单位 1/100 英寸（与打印机的页面坐标相同），四边留 0.5 英寸
            Rectangle page = new Rectangle(0, 0, 827, 1169);
            string first = "";
            bool more = true;
            for (int n = 1; more; n++)
            {
                using (Bitmap bmp = new Bitmap(page.Width, page.Height))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    PrintPageEventArgs e = new PrintPageEventArgs(g, Rectangle.Inflate(page, -50, -50), page, new PageSettings());
                    printPage(doc, e);
                    more = e.HasMorePages && !e.Cancel;
                    string file = Path.Combine(dir, name + (n == 1 ? "" : "_" + n) + ".png");
                    bmp.Save(file, ImageFormat.Png);
                    if (n == 1) first = file;
                }
            }
            return first;
        }
    }
}
