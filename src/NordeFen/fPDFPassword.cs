/*
 * Builds in code a fixed-size dialog that asks for a PDF password and hands the typed text back
 * through PDFPassword. The caller reads that property after the dialog closes. When the dialog is
 * shown with ShowDialog, Enter or a click on OK closes it with DialogResult.OK, because OK is both
 * the accept button and carries that result.
 */
using System;
using System.Windows.Forms;

namespace IxviVex
{
    // Asks for the password of a PDF file
    public class fPDFPassword : Form
    {
        TextBox p_txtPassword;

        public fPDFPassword(Form l_owner)
        {
            Owner = l_owner;
            Text = "PDF Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(300, 68);

            Label l_lblPassword = new Label();
            l_lblPassword.Text = "Password of the PDF file:";
            l_lblPassword.Dock = DockStyle.Top;
            p_txtPassword = new TextBox();
            p_txtPassword.PasswordChar = '*';
            p_txtPassword.Dock = DockStyle.Top;
            Button l_btnOK = new Button();
            l_btnOK.Text = "OK";
            l_btnOK.DialogResult = DialogResult.OK;
            l_btnOK.Dock = DockStyle.Top;
            AcceptButton = l_btnOK;
            // Docked from the last one up: the label stands on top
            Controls.AddRange(new Control[] { l_btnOK, p_txtPassword, l_lblPassword });
            // The masked box takes focus at once, so the password can be typed without a click.
            ActiveControl = p_txtPassword;
        }

        public String PDFPassword
        {
            get { return p_txtPassword.Text; }
        }
    }
}
