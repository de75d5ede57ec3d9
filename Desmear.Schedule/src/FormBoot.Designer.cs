namespace Desmear.Schedule
{
    partial class FormBoot
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBoot));
            this.pnlQR = new System.Windows.Forms.Panel();
            this.tbQR = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelState5.SuspendLayout();
            this.panelState4.SuspendLayout();
            this.panelState6.SuspendLayout();
            this.panelState3.SuspendLayout();
            this.panelState1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoBox)).BeginInit();
            this.panelState8.SuspendLayout();
            this.panelState2.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelState7.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlQR.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTopStateTitle5
            // 
            this.lblTopStateTitle5.BackColor = System.Drawing.Color.Gray;
            this.lblTopStateTitle5.Text = "DUMMY 투입 준비완료";
            // 
            // lblTopStateTitle4
            // 
            this.lblTopStateTitle4.BackColor = System.Drawing.Color.Gray;
            this.lblTopStateTitle4.Text = "PANEL 투입 준비완료";
            // 
            // lblTopStateTitle6
            // 
            this.lblTopStateTitle6.BackColor = System.Drawing.Color.Gray;
            this.lblTopStateTitle6.Text = "투입 대기시간";
            // 
            // lblTopStateTitle8
            // 
            this.lblTopStateTitle8.BackColor = System.Drawing.Color.Gray;
            // 
            // panelState6
            // 
            this.panelState6.Visible = true;
            // 
            // lblTopStateTitle3
            // 
            this.lblTopStateTitle3.BackColor = System.Drawing.Color.Gray;
            this.lblTopStateTitle3.Text = "투입 가능 여부";
            // 
            // lblTopStateTitle1
            // 
            this.lblTopStateTitle1.BackColor = System.Drawing.Color.Gray;
            this.lblTopStateTitle1.Text = "PLC CONNECT";
            // 
            // pbLogoBox
            // 
            this.pbLogoBox.Image = global::Desmear.Schedule.Properties.Resources.logo;
            // 
            // lblTopStateTitle2
            // 
            this.lblTopStateTitle2.BackColor = System.Drawing.Color.Gray;
            this.lblTopStateTitle2.Text = "MACHINE STATE";
            // 
            // AskBottomB8
            // 
            this.AskBottomB8.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomB8.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            // 
            // AskBottomB7
            // 
            this.AskBottomB7.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomB7.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            // 
            // AskBottomB6
            // 
            this.AskBottomB6.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomB6.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            // 
            // lblTopStateTitle7
            // 
            this.lblTopStateTitle7.BackColor = System.Drawing.Color.Gray;
            // 
            // AskBottomB5
            // 
            this.AskBottomB5.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomB5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.SystemColors.Control;
            // 
            // AskBottomB4
            // 
            this.AskBottomB4.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomB4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.AskBottomB4.Image = global::Desmear.Schedule.Properties.Resources.REPORT;
            this.AskBottomB4.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.AskBottomB4.Text = "REPORT";
            this.AskBottomB4.Visible = true;
            this.AskBottomB4.Click += new System.EventHandler(this.AskBottomB4_Click);
            // 
            // AskBottomB3
            // 
            this.AskBottomB3.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomB3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.AskBottomB3.Image = global::Desmear.Schedule.Properties.Resources.Setup;
            this.AskBottomB3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.AskBottomB3.Text = "SETTING";
            this.AskBottomB3.Visible = true;
            this.AskBottomB3.Click += new System.EventHandler(this.AskBottomB3_Click);
            // 
            // AskBottomB2
            // 
            this.AskBottomB2.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomB2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.AskBottomB2.Image = global::Desmear.Schedule.Properties.Resources.chart;
            this.AskBottomB2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.AskBottomB2.Text = "SCHEDULE";
            this.AskBottomB2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.AskBottomB2.Click += new System.EventHandler(this.AskBottomB2_Click);
            // 
            // AskBottomBLogin
            // 
            this.AskBottomBLogin.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomBLogin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.AskBottomBLogin.ForeColor = System.Drawing.Color.Black;
            // 
            // AskBottomBExit
            // 
            this.AskBottomBExit.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomBExit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.AskBottomBExit.ForeColor = System.Drawing.Color.Black;
            this.AskBottomBExit.Image = global::Desmear.Schedule.Properties.Resources.Exit;
            this.AskBottomBExit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.AskBottomBExit.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // AskBottomB1
            // 
            this.AskBottomB1.BackColor = System.Drawing.Color.Tomato;
            this.AskBottomB1.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.AskBottomB1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.AskBottomB1.Image = global::Desmear.Schedule.Properties.Resources.Terminal;
            this.AskBottomB1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.AskBottomB1.Text = "MAIN";
            this.AskBottomB1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.AskBottomB1.Click += new System.EventHandler(this.AskBottomB1_Click);
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.SystemColors.Control;
            this.panelTop.Controls.Add(this.pnlQR);
            this.panelTop.Controls.SetChildIndex(this.pbLogoBox, 0);
            this.panelTop.Controls.SetChildIndex(this.panelState1, 0);
            this.panelTop.Controls.SetChildIndex(this.panelState2, 0);
            this.panelTop.Controls.SetChildIndex(this.panelState3, 0);
            this.panelTop.Controls.SetChildIndex(this.panelState4, 0);
            this.panelTop.Controls.SetChildIndex(this.panelState5, 0);
            this.panelTop.Controls.SetChildIndex(this.panelState6, 0);
            this.panelTop.Controls.SetChildIndex(this.panelState8, 0);
            this.panelTop.Controls.SetChildIndex(this.panelState7, 0);
            this.panelTop.Controls.SetChildIndex(this.panel1, 0);
            this.panelTop.Controls.SetChildIndex(this.panel2, 0);
            this.panelTop.Controls.SetChildIndex(this.pnlQR, 0);
            // 
            // askDefineState1
            // 
            this.askDefineState1.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState1.AskState"))));
            this.askDefineState1.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState1.AskState1"))));
            this.askDefineState1.AskTagName = "FAKE_PLC_COMM_B";
            // 
            // askDefineState5
            // 
            this.askDefineState5.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState5.AskState"))));
            this.askDefineState5.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState5.AskState1"))));
            this.askDefineState5.AskTagName = "EQP_LOAD_INPUT_READY_DUMMY";
            // 
            // askDefineState4
            // 
            this.askDefineState4.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState4.AskState"))));
            this.askDefineState4.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState4.AskState1"))));
            this.askDefineState4.AskTagName = "EQP_LOAD_INPUT_READY_PANEL";
            // 
            // askDefineState3
            // 
            this.askDefineState3.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState3.AskState"))));
            this.askDefineState3.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState3.AskState1"))));
            this.askDefineState3.AskTagName = "EQP_LOAD_INPUT_ENABLE";
            // 
            // askDefineState2
            // 
            this.askDefineState2.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState2.AskState"))));
            this.askDefineState2.AskState.Add(((Ask.UC.AskUserState)(resources.GetObject("askDefineState2.AskState1"))));
            this.askDefineState2.AskTagName = "EQP_MAIN_EQ_STATUS";
            // 
            // askClock1
            // 
            this.askClock1.Text = "2025-07-16 오후 1:16:18";
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(38, 75);
            // 
            // askDefineState9
            // 
            this.askDefineState9.Size = new System.Drawing.Size(32, 46);
            // 
            // lblTopStateTitle10
            // 
            this.lblTopStateTitle10.BackColor = System.Drawing.Color.Gray;
            this.lblTopStateTitle10.Size = new System.Drawing.Size(32, 23);
            // 
            // lblTopStateTitle9
            // 
            this.lblTopStateTitle9.BackColor = System.Drawing.Color.Gray;
            // 
            // pnlQR
            // 
            this.pnlQR.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlQR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlQR.Controls.Add(this.panel3);
            this.pnlQR.Controls.Add(this.tbQR);
            this.pnlQR.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlQR.Location = new System.Drawing.Point(1348, 0);
            this.pnlQR.Name = "pnlQR";
            this.pnlQR.Size = new System.Drawing.Size(72, 75);
            this.pnlQR.TabIndex = 40;
            // 
            // tbQR
            // 
            this.tbQR.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbQR.Location = new System.Drawing.Point(0, 52);
            this.tbQR.Name = "tbQR";
            this.tbQR.Size = new System.Drawing.Size(70, 21);
            this.tbQR.TabIndex = 0;
            this.tbQR.Click += new System.EventHandler(this.tbQR_Click);
            this.tbQR.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbQR_KeyPress);
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::Desmear.Schedule.Properties.Resources.QR;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(70, 52);
            this.panel3.TabIndex = 1;
            // 
            // FormBoot
            // 
            this.AskSelectBtnFontColor = System.Drawing.Color.Black;
            this.AskThema = Ask.Const.AskEnum.AskSkinColor.Gray;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1545, 986);
            this.ForeColor = System.Drawing.SystemColors.MenuText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormBoot";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormBoot_Load);
            this.panelState5.ResumeLayout(false);
            this.panelState4.ResumeLayout(false);
            this.panelState6.ResumeLayout(false);
            this.panelState3.ResumeLayout(false);
            this.panelState1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoBox)).EndInit();
            this.panelState8.ResumeLayout(false);
            this.panelState2.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelState7.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlQR.ResumeLayout(false);
            this.pnlQR.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlQR;
        private System.Windows.Forms.TextBox tbQR;
        private System.Windows.Forms.Panel panel3;
    }
}
