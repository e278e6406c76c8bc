using System;
using System.Collections;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace BaseCode6
{
    internal static class gPDFUtils
    {
        /// <summary>Writes the pages of the PDF files, in list order, into one new PDF file. True when it was saved.</summary>
        internal static bool CombineFiles(ArrayList filePaths, string outputPath)
        {
            try
            {
                using (var output = new PdfDocument())
                {
                    foreach (object item in filePaths)
                    {
                        using (PdfDocument input = PdfReader.Open(Convert.ToString(item), PdfDocumentOpenMode.Import))
                        {
                            foreach (PdfPage page in input.Pages)
                                output.AddPage(page);
                        }
                    }
                    if (output.PageCount == 0)
                        return false;
                    output.Save(outputPath);
                }
                return true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "Unable to combine the PDF files.");
                return false;
            }
        }

        /// <summary>
        /// Draws the pages of a print document (as the print preview shows them) into a new PDF
        /// file, one page image a PDF page of the paper's size. True when it was saved.
        /// </summary>
        internal static bool SavePrintDocument(PrintDocument doc, string outputPath)
        {
            PrintController oldController = doc.PrintController;
            var preview = new PreviewPrintController();
            try
            {
                doc.PrintController = preview;
                doc.Print();
                PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
                using (var output = new PdfDocument())
                {
                    foreach (PreviewPageInfo info in pages)
                    {
                        PdfPage page = output.AddPage();
                        // the paper's size is in hundredths of an inch, PDF points are 1/72 inch
                        page.Width = XUnit.FromPoint(info.PhysicalSize.Width * 0.72);
                        page.Height = XUnit.FromPoint(info.PhysicalSize.Height * 0.72);
                        using (var ms = new MemoryStream())
                        {
                            info.Image.Save(ms, ImageFormat.Png);
                            ms.Position = 0;
                            using (XImage img = XImage.FromStream(ms))
                            using (XGraphics gfx = XGraphics.FromPdfPage(page))
                                gfx.DrawImage(img, 0, 0, page.Width.Point, page.Height.Point);
                        }
                        info.Image.Dispose();
                    }
                    if (output.PageCount == 0)
                        return false;
                    output.Save(outputPath);
                }
                return true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "Unable to save the document as a PDF file.");
                return false;
            }
            finally
            {
                doc.PrintController = oldController;
            }
        }
    }
}
