using System;
using System.Data;
using System.IO;

namespace IxviVex
{
    // Usage: Example.exe FILE [DEFINITIONS] [PASSWORDS]
    // Prints the comma-separated text of a PDF or text file, cut by the table definitions
    // of the DEFINITIONS file: one row a line, fields split on '|'.
    class Example
    {
        [STAThread]
        static void Main(String[] args)
        {
            // Code comes first so that each later column sits at the index its Define value names.
            DataTable l_tblProcessingCodes = new DataTable();
            l_tblProcessingCodes.Columns.Add("Code");
            foreach (String l_column in Enum.GetNames(typeof(Define)))
                l_tblProcessingCodes.Columns.Add(l_column);
            if (args.Length > 1)
            {
                // A line with more than four fields makes Rows.Add throw; with fewer, the
                // remaining columns stay DBNull.
                foreach (String l_line in File.ReadAllLines(args[1]))
                    l_tblProcessingCodes.Rows.Add(l_line.Split('|'));
            }

            sProcessFiles l_processFiles = new sProcessFiles();
            if (args.Length > 2)
                l_processFiles.PDFPassword = args[2];
            // Any other extension, or none, is read as text.
            if (args[0].EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                Console.Write(l_processFiles.ConvertPDFToCSText(args[0], true, l_tblProcessingCodes));
            else
                Console.Write(l_processFiles.ConvertTXTToCSText(args[0], true, l_tblProcessingCodes));
        }
    }
}
