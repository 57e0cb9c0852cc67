/*
 * Turns PDF or plain-text reports into comma-separated text. PDF text is pulled out by a
 * PDF-to-text converter for a page range, trying the stored passwords first, then the one passed
 * in, then one typed into a dialog. The lines then go through processExtractedTextAndReturnCSText,
 * driven by the TBL rows of a processing-code table: each row's table keywords mark where a table
 * starts, its end keywords where it stops, and its column widths say where commas go. Outside a
 * table, runs of two or more spaces become commas. The active row's parsed keywords, widths and
 * zero-fill positions live in instance fields, so fillTableKeywordsAndColWidths must run before
 * any matching, and one instance should not convert two files at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;

namespace IxviVex
{
    /// <summary>
    /// Keeps the parse state for one processing-code row at a time; the row in use is advanced
    /// through the l_codesToUse reference as tables end.
    /// </summary>
    public class sProcessFiles
    {
        /// <summary>
        /// Keywords from the DefTable cell, up to the first colon and split on commas; a line
        /// starts a table only when it contains every one, and an empty keyword always counts as
        /// matched.
        /// </summary>
        String[] p_tableKeywords;
        /// <summary>
        /// One integer per comma-separated ColumnWidth entry, with any ":..." suffix dropped.
        /// Positive values are positions where the next space becomes a comma, negative values
        /// select a processString mode, and -1010 also turns on blanking of a lone 'D'. A -1003
        /// entry is overwritten with a position found from a keyword.
        /// </summary>
        int[] p_columnWidths;
        /// <summary>
        /// Per-column positions where a blank six-character window gets a "0"; reset to null when a
        /// table ends.
        /// </summary>
        int[] p_columnNumbersToPutZero;
        /// <summary>
        /// Keywords from the DefEndTable cell; a line ends the table only when it contains all of
        /// them.
        /// </summary>
        String[] p_EndTableKeywords;
        /// <summary>
        /// Number after the colon in DefTable, or 0 when absent; it widens the block of lines
        /// scanned for header positions.
        /// </summary>
        int p_numOfRowsAfterStart;
        /// <summary>
        /// TBL rows in table order; l_codesToUse indexes into this array.
        /// </summary>
        DataRow[] p_ProcessingCodes;
        DataTable p_tblProcessingCodes;
        /// <summary>
        /// Comma-separated list tried before any other password; the empty entry after a trailing
        /// comma is tried as well.
        /// </summary>
        String p_passwords;
        /// <summary>
        /// Holds the TBL row index before and after each processing call.
        /// </summary>
        int p_currTblDefLine;

        #region Properties
        public String PDFPassword
        {
            get { return this.p_passwords; }
            set { this.p_passwords = value; }
        }
        #endregion
        #region Common PDF Functions
        /// <summary>
        /// Returns the first non-null text, also writing it as ASCII to l_outputFile when one is
        /// given. Order of attempts: each stored password, then l_password, then a password from
        /// the dialog, which is shown only when the l_password attempt throws. If that attempt
        /// returns null without throwing, null is returned.
        /// </summary>
        public String ExtractTextFromPDF(String l_fileName, String l_password, String l_outputFile, int startPageNumber,  int endPageNumber)
        {
            // convert the PDF to text file
            System.Text.Encoding encoding = System.Text.Encoding.ASCII;
            bool retainPageBreaks = true;
            Winnovative.PdfToTextConverter textConverter = new Winnovative.PdfToTextConverter();
            textConverter.LicenseKey = "";
            // Physical layout keeps the column positions that the fixed-width comma placement
            // later depends on.
            textConverter.TextLayout = Winnovative.TextLayout.PhysicalLayout;
            textConverter.StartPageNumber = startPageNumber;
            textConverter.EndPageNumber = endPageNumber;
            textConverter.RetainPageBreaksInText = retainPageBreaks;
            String extractedTxt = null;
            String[] pdfPasswords = null;

            // Check if the p_passwords is not null and
            // Try to extract text with each password until it succeeds
            if (p_passwords != null)
            {
                // Split keeps empty entries, so "a,b," gives three attempts, the last with an
                // empty password.
                pdfPasswords = p_passwords.Split(',');
                foreach (String passwd in pdfPasswords)
                {
                    textConverter.OpenPassword = passwd;
                    try
                    {
                        extractedTxt = textConverter.ConvertToText(l_fileName);
                        if (extractedTxt != null)
                        {
                            if (l_outputFile != null)
                                File.WriteAllText(l_outputFile, extractedTxt, encoding);
                            return extractedTxt;
                        }
                    }
                    catch (Exception)
                    {
                        // A password that makes the converter throw is skipped and the next one is
                        // tried.
                        continue;
                    }
                }
            }

            // Unable to extract text with any of the passwords
            if (extractedTxt == null)
            {
                //Try with the one provided
                try 
                { 
                    textConverter.OpenPassword = l_password;
                    extractedTxt = textConverter.ConvertToText(l_fileName);
                    if (extractedTxt != null)
                    {
                        if (l_outputFile != null)
                            File.WriteAllText(l_outputFile, extractedTxt, encoding);
                        return extractedTxt;
                    }
                }
                catch
                {
                    try
                    {
                        // Got pdf exception, provide passwords and try again
                        fPDFPassword fPass = new fPDFPassword(null);
                        fPass.ShowDialog();

                        // Second attempt to extract
                        textConverter.OpenPassword = fPass.PDFPassword;
                        extractedTxt = textConverter.ConvertToText(l_fileName);
                        if (extractedTxt != null)
                        {
                            if (l_outputFile != null)
                                File.WriteAllText(l_outputFile, extractedTxt, encoding);
                            //All passwords that exceeded the length of 4 shuld put back at the
                            // 4th position.
                            if (pdfPasswords != null && pdfPasswords.Length >= 5)
                            {
                                p_passwords = pdfPasswords[4] + "," + fPass.PDFPassword + ",";
                            }
                            else
                            {
                                p_passwords = p_passwords + fPass.PDFPassword + ",";
                            }
                            return extractedTxt;
                        }
                    }
                    catch (Exception excep)
                    {
                        // Any failure on the prompted path is rethrown as a plain Exception,
                        // keeping only the message.
                        throw new Exception(excep.Message + ", password could be incorrect");
                    }

                }

            }


            return extractedTxt;
        } 
        #endregion
        #region Processing PDF and Text functions
        /// <summary>
        /// Rewrites extractLines in place and concatenates them. Table lines get commas at
        /// configured positions; other lines get commas for runs of two or more spaces.
        /// l_codesToUse comes back advanced past every table that ended, so the next page goes on
        /// with the right row.
        /// </summary>
        String processExtractedTextAndReturnCSText(String[] extractLines, Boolean l_addEndOfLine, DataRow[] l_ProcessingCodes, ref int l_codesToUse)
        {
            String l_csFileText = null;
            p_ProcessingCodes = l_ProcessingCodes;

            int startTableFoundAtLine = 0;
            fillTableKeywordsAndColWidths(l_codesToUse);

            bool bStartofTableFound = false;
            int restOfTableKeywordsMatchCount = 0;

            // Copy the lines of text to a temporary string
            string[] extractLinesTemp = new string[extractLines.Length];
            // The copy keeps the original commas and spacing, so header positions are measured on
            // unaltered text.
            Array.Copy(extractLines, extractLinesTemp, extractLines.Length);

            for (int i = 0; i < extractLines.Length; i++)
            {
                // Commas already in the text are removed so that only inserted commas split
                // fields.
                extractLines[i] = extractLines[i].Replace(",", "");
                if (p_tableKeywords != null)
                {
                    if (!bStartofTableFound)
                    {
                        // A header match loads zero-fill positions from the block that starts two
                        // lines above the header and is p_numOfRowsAfterStart + 2 lines long,
                        // widened to at least five.
                        if (checkIfStartOfTable(extractLines[i]))
                        {
                            bStartofTableFound = true;
                            if (l_codesToUse < p_ProcessingCodes.Length)
                                fillColumnNumbersToPutZero(l_codesToUse,extractLinesTemp, i - 2, p_numOfRowsAfterStart + 2);
                            startTableFoundAtLine = i;
                        }
                    }
                    else
                    {
                        // An empty end keyword never counts, so an empty DefEndTable cell (split
                        // into one empty string) never matches and the table runs to the end of
                        // the input.
                        restOfTableKeywordsMatchCount = 0;
                        foreach (String keyword in p_EndTableKeywords)
                        {
                            if (keyword.Length > 0 && extractLines[i].Contains(keyword))
                                restOfTableKeywordsMatchCount++;
                        }
                        if (restOfTableKeywordsMatchCount == p_EndTableKeywords.Length)
                        {
                            bStartofTableFound = false;
                            //Change p_columnNumbersToPutZero
                            p_columnNumbersToPutZero = null;
                            if (l_codesToUse + 1 < p_ProcessingCodes.Length)
                            {
                                l_codesToUse++;
                                fillTableKeywordsAndColWidths(l_codesToUse);
                                // Steps back so the same line is checked again against the next
                                // row's start keywords, letting one line end a table and start the
                                // next. With no next row the table stays closed and the remaining
                                // lines use the two-space rule.
                                i--;
                                continue;
                            }
                        }
                    }
                }
                // Covers the header line itself and every line after it until the end keywords
                // match.
                if (bStartofTableFound && i >= startTableFoundAtLine)
                {
                    //Do the special processing of columns.
                    putZerosInRequireColumns(ref extractLines[i]);

                    if (l_codesToUse < p_ProcessingCodes.Length)
                    {
                        // A repeated header inside the table, such as one on a new page, refreshes
                        // the zero-fill positions.
                        if (checkIfStartOfTable(extractLines[i]))
                            fillColumnNumbersToPutZero(l_codesToUse,extractLinesTemp, i - 2, p_numOfRowsAfterStart + 2);
                    }
                    int l_fromCol = 0;
                    int l_diffinWidthbyMove = 0;
                    // Widths are applied left to right. l_fromCol holds the position of the last
                    // comma placed, and l_diffinWidthbyMove adds up the characters processString
                    // removed, so later fixed positions shift left by that much.
                    foreach (int l_col in p_columnWidths)
                    {
                        int l_col_temp = l_col;
                        if (l_col < 0)
                        {
                            extractLines[i] = processString(-l_col, extractLines[i], ref l_fromCol, ref l_diffinWidthbyMove);
                            l_col_temp = l_col - l_diffinWidthbyMove;
                        }
                        else if ((extractLines[i].Length > l_col_temp))
                        {
                            // Example: width 20 with 3 characters removed earlier starts at
                            // position 17, scans right to the first space and turns it into a
                            // comma. If no space comes before the end of the line, no comma is
                            // added.
                            l_col_temp = l_col - l_diffinWidthbyMove;
                            if (l_col_temp > 0)
                            {
                                int t = l_col_temp;
                                for (; (extractLines[i].Length > t) && extractLines[i][t] != ' '; t++) ;
                                l_col_temp = t;
                                if (extractLines[i].Length > l_col_temp)
                                    extractLines[i] = extractLines[i].Remove(l_col_temp, 1);
                                if (extractLines[i].Length > l_col_temp)
                                    extractLines[i] = extractLines[i].Insert(l_col_temp, ",");
                            }
                        }
                        // Only positive widths move l_fromCol here; negative ones move it inside
                        // processString.
                        if (l_col > 0 && l_col_temp > 0)
                        {
                            l_fromCol = l_col_temp;
                        }
                    }
                }
                else
                {
                    //replace two or more spaces with comma
                    Regex reg_2 = new Regex("[^\\S\\r\\n]{2,}");
                    extractLines[i] = reg_2.Replace(extractLines[i], ",");
                }
                //Add End of line
                if (l_addEndOfLine)
                {
                    // Splitting on '\n' removed the line ends, so they are put back here. Empty
                    // lines get none and vanish from the result. Without l_addEndOfLine the lines
                    // are joined with no separator.
                    if (extractLines[i].Length > 0)
                    {
                        if (!extractLines[i][extractLines[i].Length - 1].Equals('\n'))
                        {
                            extractLines[i] = extractLines[i].Insert(extractLines[i].Length, "\n");
                        }
                    }
                }
            }
            l_csFileText = string.Concat(extractLines);
            return l_csFileText;
        }
        /// <summary>
        /// Chooses by the first cell of the first row: an empty table, "SP" or "TBL" converts all
        /// pages in one pass, and "MP" converts page by page. Any other value throws. The row-count
        /// check comes first, so an empty table never reads Rows[0].
        /// </summary>
        public String ConvertPDFToCSText(String l_filename, Boolean l_addNewLine, DataTable l_tblProcessingCodes)
        {
            p_tblProcessingCodes = l_tblProcessingCodes;
            if (l_tblProcessingCodes.Rows.Count == 0 || l_tblProcessingCodes.Rows[0][0].ToString().Equals("SP") || l_tblProcessingCodes.Rows[0][0].ToString().Equals("TBL"))
            {
                return convertSinglePageFormat(l_filename, l_addNewLine, l_tblProcessingCodes);
            }
            else if (l_tblProcessingCodes.Rows[0][0].ToString().Equals("MP"))
            {
                return convertMultiPageFormat(l_filename, l_addNewLine, l_tblProcessingCodes);
            }
            else
            {
                throw new Exception("Unrecognized codes in table defination:");
            }
        }
        /// <summary>
        /// A first cell of "PIPE" swaps pipes for commas. Otherwise the file's lines are read as
        /// ASCII and run through the TBL rows from the first one. Errors are rethrown with the
        /// message only.
        /// </summary>
        public String ConvertTXTToCSText(String l_filename, Boolean l_addNewLine, DataTable l_tblProcessingCodes)
        {
            String l_csFileText = null;
            System.Text.Encoding encoding = System.Text.Encoding.ASCII;
            try
            {
                if (l_tblProcessingCodes.Rows.Count != 0 && l_tblProcessingCodes.Rows[0][0].ToString().Equals("PIPE"))
                    return convertPipeToCST(l_filename, l_tblProcessingCodes);
                else
                {
                    String[] extractLines = File.ReadAllLines(l_filename, encoding);
                    DataRow[] l_TblProcessingCodes = l_tblProcessingCodes.Select(l_tblProcessingCodes.Columns[0].ColumnName + " = 'TBL'");
                    int i = 0;
                    p_currTblDefLine = 0;
                    l_csFileText = processExtractedTextAndReturnCSText(extractLines, l_addNewLine, l_TblProcessingCodes,ref i);
                    p_currTblDefLine = i;
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return l_csFileText;
        }
        private String convertPipeToCST(String l_fileName, DataTable l_tblProcessingCodes)
        {
            // Every '|' becomes ',' with no quoting, so a comma already in a field adds an extra
            // field.
            String l_csFileText = File.ReadAllText(l_fileName);
            l_csFileText = l_csFileText.Replace('|', ',');
            return l_csFileText;
        }
        /// <summary>
        /// Loops once per TBL row and takes one page each time. When the row index reached so far
        /// is the last row, extraction runs from the current page with end page 0 to take the rest.
        /// Example with three rows: pages 1 and 2 alone, then pages 3 onward, if processing has
        /// reached row 2 by then. Empty or null text stops the loop.
        /// </summary>
        private String convertMultiPageFormat(String l_fileName, Boolean l_addNewLine, DataTable l_tblProcessingCodes)
        {
            //Extract entire Text at once pase by page
            String extractedText = null;
            String l_csFileText = null;
            try
            {
                int pageno = 1;
                int currentLine = 0;
                DataRow[] l_TblProcessingCodes = l_tblProcessingCodes.Select(l_tblProcessingCodes.Columns[0].ColumnName + " = 'TBL'");
                foreach (DataRow proRow in l_TblProcessingCodes)
                {
                    extractedText = null;
                    try
                    {
                        if (currentLine == l_TblProcessingCodes.Length - 1)
                        {
                            extractedText = ExtractTextFromPDF(l_fileName, null, null, pageno, 0);
                        }
                        else
                        {
                            extractedText = ExtractTextFromPDF(l_fileName, null, null, pageno, pageno);
                        }
                    }
                    catch (Exception excep)
                    {
                        // Extraction errors are rewrapped with a "pdftotext:" prefix and the inner
                        // exception text.
                        throw new Exception("pdftotext:" + excep.Message + "\r\n" + excep.InnerException);
                    }
                    if (extractedText == null || extractedText.Length <= 0)
                        break;
                    String[] extractLines = extractedText.Split('\n');
                    p_currTblDefLine = currentLine;
                    l_csFileText += processExtractedTextAndReturnCSText(extractLines, l_addNewLine, l_TblProcessingCodes, ref currentLine);
                    p_currTblDefLine = currentLine;
                    pageno++;
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return l_csFileText;
        }
        /// <summary>
        /// Extracts from page 1 with end page 0 in one call and processes all the lines once. Null
        /// text makes Split throw, which comes back as a "pdftotext:" exception.
        /// </summary>
        private String convertSinglePageFormat(String l_fileName, Boolean l_addNewLine, DataTable l_tblProcessingCodes)
        {
            //Extract entire Text at once pase by page
            String extractedText = null;
            String l_csFileText = null;
            try
            {
                int pageno = 1;
                int currentLine = 0;
                DataRow[] l_TblProcessingCodes = l_tblProcessingCodes.Select(l_tblProcessingCodes.Columns[0].ColumnName + " = 'TBL'");
                extractedText = ExtractTextFromPDF(l_fileName, null, null, pageno, 0);
                String[] extractLines = extractedText.Split('\n');
                p_currTblDefLine = currentLine;
                l_csFileText = processExtractedTextAndReturnCSText(extractLines, l_addNewLine, l_TblProcessingCodes, ref currentLine);
                p_currTblDefLine = currentLine;
            }
            catch (Exception excep)
            {
                throw new Exception("pdftotext:" + excep.Message + "\r\n" + excep.InnerException);
            }
            return l_csFileText;
        }
        #endregion
        #region Liner processing function
        /// <summary>
        /// Scans header lines in two passes. Pass one: a "-1003:kw:off" entry sets that column's
        /// width to the end of kw plus off, searching right of the previous match; "Amount" at 30
        /// with off 2 gives 30+6+2 = 38. Pass two: "w:text" sets the zero-fill position to the
        /// middle of text ("Debit" at 40 gives 42). "w:a:b[:n]" sets it to the midpoint between the
        /// start of a and the end of b, plus n. Later lines overwrite earlier ones. Errors are
        /// swallowed.
        /// </summary>
        void fillColumnNumbersToPutZero(int l_row_id, String[] l_entireLines, int l_startLine, int l_numberOfLines)
        {
            try
            {
                DataRow[] l_processingCodes = p_ProcessingCodes;
                if (l_row_id >= l_processingCodes.Length)
                    return;

                if (l_numberOfLines < 5)
                    l_numberOfLines = 5;

                String l_columnWidths = l_processingCodes[l_row_id][(int)Define.ColumnWidth].ToString();
                String[] l_arrColumnWidth = l_columnWidths.Split(',');
                // Within one table the array is reused across header lines and only created when
                // null or empty.
                if (p_columnNumbersToPutZero == null || p_columnNumbersToPutZero.Length == 0)
                    p_columnNumbersToPutZero = new int[l_arrColumnWidth.Length];

                for (int i = Math.Max(l_startLine, 0); (i < l_startLine + l_numberOfLines) && i < l_entireLines.Length; i++)
                {
                    int l_col = 0, k, prevIndex = 0;
                    String l_Line = l_entireLines[i];

                    foreach (String l_strColWidth in l_arrColumnWidth)
                    {
                        String[] keyValue = l_strColWidth.Split(':');
                        //Check for -X which indicates Keywords are present.
                        if (keyValue.Length > 1)
                        {
                            int.TryParse(keyValue[0], out k);
                            if (k == -1003 && keyValue.Length == 3)
                            {
                                k = l_Line.IndexOf(keyValue[1], prevIndex);
                                if (k >= 0)
                                {
                                    prevIndex = k;
                                    k = 0;
                                    int.TryParse(keyValue[2],out k);
                                    p_columnWidths[l_col] = k + prevIndex + keyValue[1].Length;
                                }
                            }
                        }
                        l_col++;
                    }

                    l_col = 0;
                    prevIndex = 0;
                    foreach (String l_strColWidth in l_arrColumnWidth)
                    {
                        k = l_strColWidth.IndexOf(':');
                        String l_tempStr = l_strColWidth;
                        if (k > 0)
                        {
                            l_tempStr = l_strColWidth.Substring(k + 1, l_strColWidth.Length - k - 1);
                            String[] keyValue = l_tempStr.Split(':');
                            if (keyValue.Length == 1)
                            {
                                k = l_entireLines[i].IndexOf(l_tempStr, prevIndex);
                                if (k > 0)
                                {
                                    prevIndex = k + l_tempStr.Length / 2;
                                    p_columnNumbersToPutZero[l_col] = prevIndex;
                                }
                            }
                            else if (keyValue.Length >= 2)
                            {
                                int j = 0;
                                k = l_entireLines[i].IndexOf(keyValue[0], prevIndex);
                                if (keyValue[1].Length > 0)
                                {
                                    j = l_entireLines[i].IndexOf(keyValue[1], prevIndex);
                                    if (k > 0 && j > 0)
                                    {
                                        prevIndex = (k + j + keyValue[1].Length) / 2;
                                        if (keyValue.Length == 3)
                                        {
                                            int num = 0;
                                            if (int.TryParse(keyValue[2], out num))
                                                prevIndex = prevIndex + num;
                                        }
                                        p_columnNumbersToPutZero[l_col] = prevIndex;
                                    }
                                }
                            }
                        }
                        l_col++;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// An empty keyword list entry always matches, so an empty DefTable cell makes every line a
        /// table start.
        /// </summary>
        Boolean checkIfStartOfTable(String l_inStr)
        {
            int matchCount = 0;
            foreach (String keyword in p_tableKeywords)
            {
                if (l_inStr.Contains(keyword) || keyword.Length == 0)
                    matchCount++;
            }
            if (matchCount == p_tableKeywords.Length)
                return true;
            return false;

        }
        /// <summary>
        /// For each zero-fill position: when that column's width is -1010, a 'D' with a space on
        /// both sides in the six characters from the position is blanked. Then, if the six
        /// characters starting one before the position are all whitespace, the character at the
        /// position becomes '0'. Example: position 10 with characters 9 to 14 blank gives a '0' at
        /// 10. Blanking first lets a lone 'D' column get a zero.
        /// </summary>
        void putZerosInRequireColumns(ref String l_inStr)
        {
            int l_position = 0;
            int currPosition;
            String l_TmpStr;

            foreach (int l_col in p_columnNumbersToPutZero)
            {
                // Requiring the position to be below Length - 6 keeps currPosition + 1 inside the
                // string.
                if (p_columnWidths[l_position] == (-1010) && (l_col > 0 && l_col < l_inStr.Length - 6))
                {
                    for (currPosition = l_col; currPosition < l_col + 6; currPosition++)
                    {
                        char l_ch = l_inStr[currPosition - 1];
                        if (l_ch.Equals(' '))
                        {
                            char l_ch1 = l_inStr[currPosition];
                            if (l_ch1.Equals('D'))
                            {
                                if ((l_inStr[currPosition + 1]).Equals(' '))
                                {
                                    l_inStr = l_inStr.Remove(currPosition, 1);
                                    l_inStr = l_inStr.Insert(currPosition, " ");

                                }
                            }
                        }
                    }
                }
                if (l_col > 0 && l_col < l_inStr.Length - 5)
                {
                    l_TmpStr = l_inStr.Substring(l_col - 1, 6);
                    if ((l_TmpStr.Trim()).Length == 0)
                    {
                        l_inStr = l_inStr.Remove(l_col, 1);
                        l_inStr = l_inStr.Insert(l_col, "0");
                    }
                }
                l_position++;
            }
        }
        /// <summary>
        /// Parses one TBL row. DefTable "kw1,kw2:3" gives keywords kw1 and kw2 and 3 rows after
        /// start. ColumnWidth "10,-1002,25:Total" gives widths 10, -1002 and 25. Text that is not a
        /// number becomes 0. An out-of-range row leaves the earlier keywords and widths in place;
        /// parse errors are swallowed.
        /// </summary>
        void fillTableKeywordsAndColWidths(int l_row_id)
        {
            p_numOfRowsAfterStart = 0;
            try
            {
                DataRow[] l_processingCodes = p_ProcessingCodes;
                if (l_row_id >= l_processingCodes.Length)
                    return;
                String l_tableKeyword = l_processingCodes[l_row_id][(int)Define.DefTable].ToString();
                String[] arrTblKeywords = l_tableKeyword.Split(':');
                p_tableKeywords = arrTblKeywords[0].Split(',');
                if (arrTblKeywords.Length > 1)
                    int.TryParse(arrTblKeywords[1], out p_numOfRowsAfterStart);
                String l_columnWidths = l_processingCodes[l_row_id][(int)Define.ColumnWidth].ToString();
                String[] l_arrColumnWidth = l_columnWidths.Split(',');
                p_columnWidths = new int[l_arrColumnWidth.Length];
                int l_col = 0;
                foreach (String l_strColWidth in l_arrColumnWidth)
                {
                    int k;
                    k = l_strColWidth.IndexOf(':');
                    String l_tmpColWidth = l_strColWidth;
                    if (k > 0)
                    {
                        l_tmpColWidth = l_strColWidth.Remove(k);
                    }
                    int.TryParse(l_tmpColWidth, out p_columnWidths[l_col]);
                    l_col++;
                }

                String l_EndtableKeyword = l_processingCodes[l_row_id][(int)Define.DefEndTable].ToString();
                p_EndTableKeywords = l_EndtableKeyword.Split(',');
            }
            catch { }
        }
        /// <summary>
        /// Modes 1001 and 1010 replace the first run of one or more spaces after l_fromCol with a
        /// comma; mode 1002 needs two or more. Leading spaces are trimmed first, and the characters
        /// removed are added to o_diff. Example: l_fromCol 4, "abcd,  12 345", mode 1001, gives
        /// "abcd,12,345" with o_diff up 2 and l_fromCol 7. With no gap found, l_fromCol stays the
        /// same.
        /// </summary>
        String processString(int l_type, String l_str, ref int l_fromCol, ref int o_diff)
        {
            if (l_type == 1001 || l_type == 1010)
            {
                if (l_str.Length > l_fromCol + 1)
                {
                    String strNotprocessed = l_str.Substring(0, l_fromCol + 1);
                    String strprocess = l_str.Substring(l_fromCol + 1, l_str.Length - l_fromCol - 1);
                    //Trim the starting space
                    strprocess = strprocess.TrimStart();
                    Regex reg = new Regex("[^\\S\\r\\n]{1,}");
                    int start_len = strprocess.Length;
                    strprocess = reg.Replace(strprocess, ",", 1);
                    o_diff +=  (start_len - strprocess.Length);
                    l_fromCol = strNotprocessed.Length + strprocess.IndexOf(',');
                    return strNotprocessed + strprocess;
                }
            }
            else if (l_type == 1002)
            {
                if (l_str.Length > l_fromCol + 1)
                {
                    String strNotprocessed = l_str.Substring(0, l_fromCol + 1);
                    String strprocess = l_str.Substring(l_fromCol + 1, l_str.Length - l_fromCol - 1);
                    //Trim the starting space
                    strprocess = strprocess.TrimStart();
                    Regex reg = new Regex("[^\\S\\r\\n]{2,}");
                    int start_len = strprocess.Length;
                    strprocess = reg.Replace(strprocess, ",", 1);
                    o_diff +=  (start_len - strprocess.Length);
                    l_fromCol = strNotprocessed.Length + strprocess.IndexOf(',');
                    return strNotprocessed + strprocess;
                }
            }
            // Other codes, and lines too short to hold text after l_fromCol, come back unchanged.
            return l_str;
        }
        #endregion
    }
}
