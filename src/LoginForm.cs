/*
 * Asks for an account, logs it in and, on success, saves the account details and closes.
 */
using System;
using System.Windows.Forms;

namespace TermCorrectWPS
{
    public partial class LoginForm : Form
    {
        public LoginForm()
        {
            InitializeComponent();
            this.Text = SelriVikCorrect.msgboxtitle;
            // Pre-fills the last saved user name, read from UITermsetting.ini at connection.
            textBox1.Text = SelriVikCorrect.username;
        }

        /// <summary>
        /// Logs in and keeps the account and token in UITermsetting.ini; a failed login has told
        /// why and leaves the form open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The user name is trimmed but the password is sent as typed.
            if (!SelriVikCorrectHttp.Login(textBox1.Text.Trim(), textBox2.Text, true))
            {
                return;
            }
            SelriVikCorrect.username = textBox1.Text.Trim();
            string setting = SelriVikCorrect.Addin_path + "UITermsetting.ini";
            // Writes pwd and token as SelriVikCorrect holds them once Login has returned true;
            // OnConnection reads the same keys back.
            SelriVikCorrectHttp.IniWriteValue(setting, "SelriVikCorrect", "username", SelriVikCorrect.username);
            SelriVikCorrectHttp.IniWriteValue(setting, "SelriVikCorrect", "pwd", SelriVikCorrect.pwd);
            SelriVikCorrectHttp.IniWriteValue(setting, "SelriVikCorrect", "token", SelriVikCorrect.token);
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
