// Stand-in for Winnovative's PDF-to-text converter, a commercial library that no package registry serves:
// it holds only the members that NordeFen calls and does the work through pdftotext from poppler-utils.
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace Winnovative
{
    public enum TextLayout
    {
        PhysicalLayout
    }

    public class PdfToTextConverter
    {
        /// <summary>
        /// This stub never reads the key, so conversion needs none, unlike Winnovative, which uses
        /// it to license the library.
        /// </summary>
        public String LicenseKey { get; set; }
        public TextLayout TextLayout { get; set; }
        public int StartPageNumber { get; set; }
        public int EndPageNumber { get; set; }
        public bool RetainPageBreaksInText { get; set; }
        public String OpenPassword { get; set; }

        public String ConvertToText(String fileName)
        {
            StringBuilder l_arguments = new StringBuilder("-f " + StartPageNumber);
            if (TextLayout == TextLayout.PhysicalLayout)
                l_arguments.Append(" -layout");
            if (EndPageNumber > 0)
                l_arguments.Append(" -l " + EndPageNumber);
            if (!RetainPageBreaksInText)
                l_arguments.Append(" -nopgbrk");
            if (!String.IsNullOrEmpty(OpenPassword))
                l_arguments.Append(" -opw \"" + OpenPassword + "\" -upw \"" + OpenPassword + "\"");
            l_arguments.Append(" \"" + fileName + "\" -");

            ProcessStartInfo l_startInfo = new ProcessStartInfo("pdftotext", l_arguments.ToString());
            l_startInfo.UseShellExecute = false;
            l_startInfo.RedirectStandardOutput = true;
            l_startInfo.RedirectStandardError = true;
            l_startInfo.StandardOutputEncoding = Encoding.UTF8;
            using (Process l_process = Process.Start(l_startInfo))
            {
                Task<String> l_error = l_process.StandardError.ReadToEndAsync();
                String l_text = l_process.StandardOutput.ReadToEnd();
                l_process.WaitForExit();
                if (l_process.ExitCode == 0)
                    return l_text;
                // A page range that holds no page
                if (l_error.Result.Contains("Wrong page range"))
                    return "";
                throw new Exception("pdftotext: " + l_error.Result.Trim());
            }
        }
    }
}
