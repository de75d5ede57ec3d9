/*
 * Runs the settings screen, a sub-menu form whose body panel switches between six child forms
 * registered by name at load, plus two commands that clear stored data. Buttons 1 to 6 each need
 * an OK from FormPassword, then show the child indexed by FORM and record the clicked button in
 * SelectedBtn. SelectedBtn is the shared state: every cancel, and both clear commands,
 * re-highlight it, so the highlight follows the shown form rather than the last click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ask;
using Ask.Forms;

using Floware;
using Floware.Concurrent;
using Floware.LINQ;
using Floware.PLC;
using Floware.PLC.MEW;
using Floware.SQL;
using Floware.Utils;

using Desmear.Fw;
using Desmear.Fw.MODEL;
using Desmear.Fw.MODEL.ENUM;

using Desmear.Schedule.Forms.Common;
using Desmear.Schedule.Logic.PLC;
using Desmear.Fw.SQL;

namespace Desmear.Schedule.Forms
{
    /// <summary>
    /// Settings shell. Buttons 1 to 6 open a child form in pnlBody after a password check. Buttons
    /// 7 and 8 ask Yes/No and then clear data.
    /// </summary>
    public class FormSetting : AskFormSubMenu
    {
        /// <summary>
        /// Read by both clear commands for their Clean calls, so it must be set from outside before
        /// either button is pressed.
        /// </summary>
        public SqlManager sql { get; set; }

        /// <summary>
        /// Show is passed a member's int value. The members are listed in the same order as the
        /// child names given to AddChild, so reordering either list changes which form opens.
        /// </summary>
        enum FORM
        {
            Config,
            Carrier,
            Group,
            Process,
            Tank,
            IoMonitor
        }

        /// <summary>
        /// Starts as btnMenu3 in OnLoad and changes only after a passed password check; buttons 7
        /// and 8 never change it.
        /// </summary>
        public Button SelectedBtn = null;

        private IContainer components = null;

        public FormSetting()
        {
            InitializeComponent();

            // Set after InitializeComponent, which also gives every menu button black text.
            this.OrgForeColor = Color.Black;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The position of each name is the index Show takes. For example, FORM.Tank is 4, and
            // the fifth name is formTank.
            AddChild(this.pnlBody, "formConfig", "formCarrier", "formGroup", "formProc", "formTank", "formIOMonitor");

            // The form opens on Group with btnMenu3 highlighted, and no password is asked at load.
            Show((int)FORM.Group);
            SelectedBtn = this.btnMenu3;
            SelectBtn(SelectedBtn, AskSelectBtnColor);
        }

        private void btnMenu1_Click(object sender, EventArgs e)
        {
            FormPassword fp = Get("formPassword") as FormPassword;
            fp.Owner = this;
            // ShowDialog blocks until the password form closes, and only DialogResult.OK lets the
            // switch go ahead.
            DialogResult confirm = fp.ShowDialog();

            // On cancel, the highlight returns to the button of the form still shown. SelectedBtn
            // changes only after OK.
            if (confirm != DialogResult.OK)
            {
                ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
                return;
            }

            this.Show((int)FORM.Config);
            SelectedBtn = sender as Button;
        }

        private void btnMenu2_Click(object sender, EventArgs e)
        {
            FormPassword fp = Get("formPassword") as FormPassword;
            fp.Owner = this;
            DialogResult confirm = fp.ShowDialog();

            // Example: Group is shown, and the user presses Carrier and then cancels. SelectedBtn
            // is still btnMenu3, so btnMenu3 is highlighted again and formGroup stays in pnlBody.
            if (confirm != DialogResult.OK)
            {
                ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
                return;
            }

            this.Show((int)FORM.Carrier);
            SelectedBtn = sender as Button;
        }

        private void btnMenu3_Click(object sender, EventArgs e)
        {
            FormPassword fp = Get("formPassword") as FormPassword;
            fp.Owner = this;
            DialogResult confirm = fp.ShowDialog();

            if (confirm != DialogResult.OK)
            {
                ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
                return;
            }

            // Pressing btnMenu3 while Group is already shown still asks for the password before
            // showing it again.
            this.Show((int)FORM.Group);
            SelectedBtn = sender as Button;
        }

        /// <summary>
        /// Buttons 4 to 6 repeat the same password gate. Only the FORM member differs.
        /// </summary>
        private void btnMenu4_Click(object sender, EventArgs e)
        {
            FormPassword fp = Get("formPassword") as FormPassword;
            fp.Owner = this;
            DialogResult confirm = fp.ShowDialog();

            if (confirm != DialogResult.OK)
            {
                ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
                return;
            }

            this.Show((int)FORM.Process);
            SelectedBtn = sender as Button;
        }        

        private void btnMenu5_Click(object sender, EventArgs e)
        {
            FormPassword fp = Get("formPassword") as FormPassword;
            fp.Owner = this;
            DialogResult confirm = fp.ShowDialog();

            if (confirm != DialogResult.OK)
            {
                ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
                return;
            }

            this.Show((int)FORM.Tank);
            SelectedBtn = sender as Button;
        }

        private void btnMenu6_Click(object sender, EventArgs e)
        {
            FormPassword fp = Get("formPassword") as FormPassword;
            fp.Owner = this;
            DialogResult confirm = fp.ShowDialog();

            if (confirm != DialogResult.OK)
            {
                ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
                return;
            }

            // IoMonitor is 5, which matches formIOMonitor, the last name passed to AddChild.
            this.Show((int)FORM.IoMonitor);
            SelectedBtn = sender as Button;
        }

        private void btnMenu7_Click(object sender, EventArgs e)
        {
            // Same clearing as ScheduleAllClear, with a Yes/No prompt instead of a password.
            // History is kept.
            DialogResult Confirm = MessageBox.Show("Schedule을 정리 할까요?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (Confirm != DialogResult.Yes)
            {
                ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
                return;
            }

            sql.ISchedule.Clean();
            sql.Tank.CleanAllStatus();
            sql.Material.Clean();

            // Runs only after the three Clean calls. If any of them throws, no CHART_INIT block
            // reaches plc and the highlight is not restored.
            plc.FakeBitChgd(new MewBitBlock { Name = "CHART_INIT", IsBitOn = true, KindE = PlcKind.FAKED });

            // Clear opens no form, so the highlight goes back to the button of the form still
            // shown.
            ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
        }

        private void btnMenu8_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes restores the highlight and leaves the history table
            // untouched.
            DialogResult Confirm = MessageBox.Show("History 을 정리 할까요?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (Confirm != DialogResult.Yes)
            {
                ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
                return;
            }

            // Only history is removed. Schedules, tanks and materials stay as they are.
            sql.HisSchedule.Clean();

            // SelectedBtn is never changed in this handler, so the form that was shown keeps its
            // button highlighted.
            ThreadUtils.InvokeEx<Button, Color>(SelectBtn, SelectedBtn, AskSelectBtnColor);
        }

        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit dispose and only when it exists. Base
            // disposal runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while buttons 1 to 8 get their text, colours and Click handlers,
        /// then resumed without forcing a layout pass. btnMenu9 and btnMenu10 get only colours.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMenu.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMenu3
            // 
            this.btnMenu3.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu3.ForeColor = System.Drawing.Color.Black;
            this.btnMenu3.Text = "Group 관리";
            this.btnMenu3.Click += new System.EventHandler(this.btnMenu3_Click);
            // 
            // btnMenu2
            // 
            this.btnMenu2.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu2.ForeColor = System.Drawing.Color.Black;
            this.btnMenu2.Text = "Carrier 관리";
            this.btnMenu2.Click += new System.EventHandler(this.btnMenu2_Click);
            // 
            // btnMenu1
            // 
            this.btnMenu1.BackColor = System.Drawing.SystemColors.Control;
            this.btnMenu1.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu1.ForeColor = System.Drawing.Color.Black;
            this.btnMenu1.Text = "Config 관리";
            this.btnMenu1.Click += new System.EventHandler(this.btnMenu1_Click);
            // 
            // btnMenu5
            // 
            this.btnMenu5.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu5.ForeColor = System.Drawing.Color.Black;
            this.btnMenu5.Text = "Tank 관리";
            this.btnMenu5.Visible = true;
            this.btnMenu5.Click += new System.EventHandler(this.btnMenu5_Click);
            //
            // btnMenu4
            //
            this.btnMenu4.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu4.ForeColor = System.Drawing.Color.Black;
            this.btnMenu4.Text = "Process 관리";
            this.btnMenu4.Visible = true;
            this.btnMenu4.Click += new System.EventHandler(this.btnMenu4_Click);
            // 
            // btnMenu10
            // 
            this.btnMenu10.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu10.ForeColor = System.Drawing.Color.Black;
            // 
            // btnMenu9
            // 
            this.btnMenu9.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu9.ForeColor = System.Drawing.Color.Black;
            // 
            // btnMenu8
            // 
            this.btnMenu8.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu8.ForeColor = System.Drawing.Color.Black;
            this.btnMenu8.Text = "History Clear";
            this.btnMenu8.Click += new System.EventHandler(this.btnMenu8_Click);
            //
            // btnMenu7
            //
            this.btnMenu7.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu7.ForeColor = System.Drawing.Color.Black;
            this.btnMenu7.Text = "Clear";
            this.btnMenu7.Visible = true;
            this.btnMenu7.Click += new System.EventHandler(this.btnMenu7_Click);
            // 
            // btnMenu6
            // 
            this.btnMenu6.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnMenu6.ForeColor = System.Drawing.Color.Black;
            this.btnMenu6.Text = "IOMonitor";
            this.btnMenu6.Visible = true;
            this.btnMenu6.Click += new System.EventHandler(this.btnMenu6_Click);
            // 
            // pnlMenu
            // 
            this.pnlMenu.BackColor = System.Drawing.SystemColors.ControlLightLight;
            // 
            // pnlRight
            // 
            this.pnlRight.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRight.ForeColor = System.Drawing.SystemColors.MenuText;
            // 
            // FormSetting
            // 
            this.AskSelectBtnFontColor = Color.Black;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(952, 667);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Name = "FormSetting";
            this.Text = "FormSetting";
            this.pnlMenu.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
