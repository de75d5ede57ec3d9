/*
 * A submenu screen that hosts one child view, named "formHistory", inside the body panel and shows
 * it both on load and when the first menu button is clicked. The menu buttons and panels it styles
 * are inherited from AskFormSubMenu, since none are declared in this class. InitializeComponent
 * recolours them, labels only the first button "History", hides buttons two and three, and wires
 * click handlers for buttons one to six.
 */
namespace Desmear.Schedule.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Ask;
    using Ask.Forms;
    using Desmear.Fw.SQL;

    public class FormReport : AskFormSubMenu
    {
        /// <summary>
        /// Its single member has the value 0; it is cast to int and passed to the inherited Show
        /// method by OnLoad and btnMenu1_Click.
        /// </summary>
        private enum FORM { History }

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and the check in Dispose skips
        /// disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SqlManager sql { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public FormReport()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent and sets the inherited OrgForeColor to black, the
            // same colour the designer gives every menu button's ForeColor.
            this.OrgForeColor = Color.Black;
        }

        /// <summary>
        /// Load시 호출함수
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad ( EventArgs e )
        {
            base.OnLoad( e );

            // Registers the body panel under the name "formHistory" before Show is called with the
            // History index.
            this.AddChild( this.pnlBody , "formHistory" );

            // Shows index 0 on load so the History view appears without a click.
            this.Show( ( int )FORM.History );
        }

        private void btnMenu1_Click ( object sender , EventArgs e )
        {
            // Repeats the call from OnLoad, so clicking the History button returns to that view.
            this.Show( ( int )FORM.History );
        }

        private void btnMenu2_Click ( object sender , EventArgs e )
        {

        }

        private void btnMenu3_Click ( object sender , EventArgs e )
        {

        }

        private void btnMenu4_Click ( object sender , EventArgs e )
        {

        }

        private void btnMenu5_Click ( object sender , EventArgs e )
        {

        }

        private void btnMenu6_Click ( object sender , EventArgs e )
        {

        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose ( bool disposing )
        {
            // Managed components are released only on the explicit disposing path. The base call
            // below runs in both cases.
            if( disposing && ( this.components != null ) )
            {
                this.components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent ()
        {
            // Layout is suspended on both panels and on the form while properties change. It is
            // resumed at the end, so the changes do not trigger a layout pass after each property.
            this.pnlMenu.SuspendLayout( );
            this.pnlRight.SuspendLayout( );
            this.SuspendLayout( );
            // 
            // btnMenu3
            // 
            this.btnMenu3.FlatAppearance.BorderColor = Color.White;
            this.btnMenu3.ForeColor = Color.Black;
            this.btnMenu3.Text = "";
            // Buttons two and three are hidden. Buttons four to six keep their inherited
            // visibility with empty text.
            this.btnMenu3.Visible = false;
            this.btnMenu3.Click += new System.EventHandler( this.btnMenu3_Click );
            // 
            // btnMenu2
            // 
            this.btnMenu2.FlatAppearance.BorderColor = Color.White;
            this.btnMenu2.ForeColor = Color.Black;
            this.btnMenu2.Text = "";
            this.btnMenu2.Visible = false;
            this.btnMenu2.Click += new System.EventHandler( this.btnMenu2_Click );
            // 
            // btnMenu1
            // 
            this.btnMenu1.BackColor = SystemColors.Control;
            this.btnMenu1.FlatAppearance.BorderColor = Color.White;
            this.btnMenu1.ForeColor = Color.Black;
            this.btnMenu1.Text = "History";
            this.btnMenu1.Click += new System.EventHandler( this.btnMenu1_Click );
            // 
            // btnMenu5
            // 
            this.btnMenu5.FlatAppearance.BorderColor = Color.White;
            this.btnMenu5.ForeColor = Color.Black;
            this.btnMenu5.Text = "";
            this.btnMenu5.Click += new System.EventHandler( this.btnMenu5_Click );
            // 
            // btnMenu4
            // 
            this.btnMenu4.FlatAppearance.BorderColor = Color.White;
            this.btnMenu4.ForeColor = Color.Black;
            this.btnMenu4.Text = "";
            this.btnMenu4.Click += new System.EventHandler( this.btnMenu4_Click );
            // 
            // btnMenu10
            // 
            this.btnMenu10.FlatAppearance.BorderColor = Color.White;
            // Buttons seven to ten get only colours here; no Click handler is attached to them in
            // this class.
            this.btnMenu10.ForeColor = Color.Black;
            // 
            // btnMenu9
            // 
            this.btnMenu9.FlatAppearance.BorderColor = Color.White;
            this.btnMenu9.ForeColor = Color.Black;
            // 
            // btnMenu8
            // 
            this.btnMenu8.FlatAppearance.BorderColor = Color.White;
            this.btnMenu8.ForeColor = Color.Black;
            // 
            // btnMenu7
            // 
            this.btnMenu7.FlatAppearance.BorderColor = Color.White;
            this.btnMenu7.ForeColor = Color.Black;
            // 
            // btnMenu6
            // 
            this.btnMenu6.FlatAppearance.BorderColor = Color.White;
            this.btnMenu6.ForeColor = Color.Black;
            this.btnMenu6.Text = "";
            this.btnMenu6.Click += new System.EventHandler( this.btnMenu6_Click );
            // 
            // pnlMenu
            // 
            this.pnlMenu.BackColor = SystemColors.ControlLightLight;
            // 
            // pnlRight
            // 
            this.pnlRight.BackColor = SystemColors.Control;
            this.pnlRight.ForeColor = SystemColors.MenuText;
            // 
            // AskSelectBtnFontColor
            // 
            this.AskSelectBtnFontColor = Color.Black;
            // 
            // FormReport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size( 952 , 667 );
            this.ForeColor = SystemColors.ActiveCaptionText;
            this.Name = "FormReport";
            this.Text = "FormSetting";
            // Passing false resumes layout without forcing an immediate layout pass for the
            // pending changes.
            this.pnlMenu.ResumeLayout( false );
            this.pnlRight.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #endregion
    }
}
