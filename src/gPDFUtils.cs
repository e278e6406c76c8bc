using System;
using System.Collections;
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
    }
}
