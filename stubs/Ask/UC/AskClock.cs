// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. The clock label of the Ask frame's top bar.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ask.UC
{
    /// <summary>A label showing the current date and time, refreshed every second by a timer.</summary>
    public class AskClock : Label
    {
        private readonly Timer timer = new Timer { Interval = 1000 };

        public AskClock()
        {
            TextAlign = ContentAlignment.MiddleCenter;
            timer.Tick += (s, e) => Tick();
        }

        private void Tick()
        {
            Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Tick();
            timer.Start();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            timer.Stop();
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
