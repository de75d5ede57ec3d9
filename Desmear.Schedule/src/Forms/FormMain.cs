namespace Desmear.Schedule.Forms
{
    /// <summary>
    /// The MAIN view, FormBoot's first child. It holds only the program's title.
    /// </summary>
    public class FormMain : FormContentBase
    {
        public FormMain()
        {
            this.lblTitle.Text = "Desmear Schedule";
            this.Name = "FormMain";
            this.Text = "FormMain";
        }
    }
}
