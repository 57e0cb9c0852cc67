/*
 * Runs sProcessFiles on data files read from the test's base directory and compares the
 * comma-separated text it returns with expected strings. Each test builds a definitions table the
 * way Example.Main does: a Code column followed by Define's columns, with each row split on '|'.
 * The codes used are TBL, PIPE, SP, MP and an unknown one.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace IxviVex
{
    public class sProcessFilesTests
    {
        /// <summary>
        /// By position, the fields fill Code, DefTable, ColumnWidth and DefEndTable, so the table
        /// starts at the Date,Description header and ends at "Closing balance".
        /// </summary>
        const String PAGE_1_DEFINITION = "TBL|Date,Description|10,-1002,-1002:Amount,-1002|Closing balance";
        const String PAGE_2_DEFINITION = "TBL|Posted,Merchant|10,-1002,-1002:Card,-1002|Total";
        const String PAGE_1 = "ACME BANK,Statement of Account\nAccount: 12345678\nDate      ,Description,Amount,Balance\n"
            + "01/03/2026,Opening balance,0,1000.00\n02/03/2026,Coffee shop,-4.50,995.50\n"
            + "05/03/2026,Salary March,2500.00,3495.50\nClosing balance,3495.50\n";

        /// <summary>
        /// statement.txt and the PDFs must sit in the test output directory, or every test that
        /// uses this fails.
        /// </summary>
        static String dataFile(String l_name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, l_name);
        }

        // One row a definition, fields split on '|', the columns in Define's order
        static DataTable definitions(params String[] l_rows)
        {
            DataTable l_tblProcessingCodes = new DataTable();
            l_tblProcessingCodes.Columns.Add("Code");
            foreach (String l_column in Enum.GetNames(typeof(Define)))
                l_tblProcessingCodes.Columns.Add(l_column);
            // A row with fewer fields than columns, such as "SP" or "MP", leaves the remaining
            // columns DBNull, while more fields than columns make Rows.Add throw.
            foreach (String l_row in l_rows)
                l_tblProcessingCodes.Rows.Add(l_row.Split('|'));
            return l_tblProcessingCodes;
        }

        [Fact]
        public void TextTableIsCutByTheTblDefinition()
        {
            String l_csText = new sProcessFiles().ConvertTXTToCSText(dataFile("statement.txt"), true, definitions(PAGE_1_DEFINITION));
            // The text file yields exactly the first PDF page's expected output, including the
            // header's first field padded to ten characters ("Date" plus six spaces).
            Assert.Equal(PAGE_1, l_csText);
        }

        [Fact]
        public void PipeTurnsBarsIntoCommas()
        {
            String l_fileName = Path.GetTempFileName();
            File.WriteAllText(l_fileName, "01/03/2026|Coffee shop|-4.50\n");
            Assert.Equal("01/03/2026,Coffee shop,-4.50\n", new sProcessFiles().ConvertTXTToCSText(l_fileName, true, definitions("PIPE")));
        }

        [Fact]
        public void PdfWithAnUnknownCodeIsRefused()
        {
            Exception l_excep = Assert.Throws<Exception>(() => new sProcessFiles().ConvertPDFToCSText(dataFile("statement.pdf"), true, definitions("XX")));
            Assert.StartsWith("Unrecognized codes", l_excep.Message);
        }

        [Fact]
        public void SinglePageFormatCutsTheWholeDocumentAtOnce()
        {
            String l_csText = new sProcessFiles().ConvertPDFToCSText(dataFile("statement.pdf"), true, definitions("SP", PAGE_1_DEFINITION));
            // Under SP the second page follows the form feed straight away and is not cut by its
            // own definition. The Railway row therefore keeps only three fields, and the Posted
            // header stays unpadded.
            Assert.Equal(PAGE_1 + "\fCard transactions\nPosted,Merchant,Card,Amount\n03/03/2026,Book store,**** 4321,-12.00\n"
                + "04/03/2026,Railway,-8.40\n06/03/2026,Grocer,**** 4321,-35.20\nTotal,-55.60\n\f\n", l_csText);
        }

        [Fact]
        public void MultiPageFormatCutsEachPageByItsOwnDefinition()
        {
            // Under page 2's own definition, a blank line follows the form feed and "Posted" is
            // padded to ten characters. The Railway row, which has no card, gets 0 in that field,
            // so it has four fields like its neighbours.
            String l_pages = PAGE_1 + "\f\nCard transactions\nPosted    ,Merchant,Card,Amount\n03/03/2026,Book store,**** 4321,-12.00\n"
                + "04/03/2026,Railway,0,-8.40\n06/03/2026,Grocer,**** 4321,-35.20\nTotal,-55.60\n\f\n";
            Assert.Equal(l_pages, new sProcessFiles().ConvertPDFToCSText(dataFile("statement.pdf"), true, definitions("MP", PAGE_1_DEFINITION, PAGE_2_DEFINITION)));
            // A definition for a page past the last one ends the document
            Assert.Equal(l_pages, new sProcessFiles().ConvertPDFToCSText(dataFile("statement.pdf"), true, definitions("MP", PAGE_1_DEFINITION, PAGE_2_DEFINITION, PAGE_2_DEFINITION)));
            // A page with no table of its own leaves its definition to the next page
            Assert.EndsWith(l_pages.Substring(PAGE_1.Length), new sProcessFiles().ConvertPDFToCSText(dataFile("statement.pdf"), true, definitions("MP", PAGE_2_DEFINITION, PAGE_1_DEFINITION)));
        }

        [Fact]
        public void LockedPdfOpensWithAPasswordFromTheListOrTheGivenOne()
        {
            sProcessFiles l_processFiles = new sProcessFiles();
            // This string holds two candidates separated by a comma, and the second one is the
            // password the last assertion passes on its own. The extraction here therefore shows
            // that the list is split and tried past its first entry.
            l_processFiles.PDFPassword = "wrong,secret";
            String l_outputFile = Path.GetTempFileName();
            String l_text = l_processFiles.ExtractTextFromPDF(dataFile("statement-locked.pdf"), null, l_outputFile, 1, 0);
            Assert.StartsWith("ACME BANK", l_text);
            Assert.Contains("Total", l_text);
            // Besides returning the text, the call writes that same text to the output file passed
            // as third argument.
            Assert.Equal(l_text, File.ReadAllText(l_outputFile));

            // A password passed directly, with a null output file, gives back the same text.
            Assert.Equal(l_text, new sProcessFiles().ExtractTextFromPDF(dataFile("statement-locked.pdf"), "secret", null, 1, 0));
        }
    }
}
