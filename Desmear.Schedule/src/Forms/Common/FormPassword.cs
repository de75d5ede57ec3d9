/*
 * A modal password check. Each time the dialog is shown the box is cleared and focused. OK, or
 * Enter, compares the entry with the AppConfig PASSWORD value and sets DialogResult.OK only on an
 * exact match. Cancel, or Escape, closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Desmear.Fw.MODEL;

namespace Desmear.Schedule.Forms.Common
{
    /// <summary>
    /// Asks the settings password before a settings view opens. OK holds only when the text equals
    /// the AppConfig PASSWORD value; a wrong or empty entry is refused and the dialog stays open.
    /// </summary>
    public class FormPassword : Form
    {
        private TextBox tbPassword;
        private Button btnOk;
        private Button btnCancel;

        public FormPassword()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            tbPassword.Text = string.Empty;
            tbPassword.Focus();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string password = FormEvent.sql.AppConfig[AppConfig.ID_NAME.PASSWORD].Value;
            // An empty entry is refused whatever is stored. On any refusal the box is cleared and
            // no DialogResult is set, so the dialog stays open for another try.
            if (tbPassword.Text.Length == 0 || tbPassword.Text != password)
            {
                MessageBox.Show("비밀번호가 맞지 않습니다.", "Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbPassword.Text = string.Empty;
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(12, 12);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(216, 21);
            this.tbPassword.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(72, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(153, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // FormPassword
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(240, 81);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPassword";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
