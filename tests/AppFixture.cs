// The program started as Main starts it (Program.Start: SqlManager on a new seeded database,
// SlmpManager, FormBoot and the named views), on its own UI thread, with the PLC stand-in
// (stubs/PlcSim) on a loopback port that the PLC_PORT setting points at.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ask.Forms;
using Desmear.Fw.MODEL;
using Desmear.Fw.SQL;
using Desmear.Schedule;
using Desmear.Schedule.Forms;
using PlcSim;
using Xunit;

namespace Desmear.Tests
{
    public class AppFixture : IDisposable
    {
        public readonly PlcSimServer Sim;
        public FormBoot Boot;
        public SqlManager Sql => FormEvent.sql;
        readonly string db = Path.Combine(Path.GetTempPath(), "desmear_app_" + Guid.NewGuid().ToString("N") + ".db");

        public AppFixture()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Sim = new PlcSimServer(PlcSimServer.LoadMap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Map_Desmear.xlsx"))) { StepMs = 100 };
            Sim.Start(0);
            var loaded = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                Boot = Program.Start(db);
                AppConfig port = Boot.sql.AppConfig[AppConfig.ID_NAME.PLC_PORT];
                port.Value = Sim.Port.ToString();
                Boot.sql.AppConfig.ChgValue(port);
                Boot.Load += (s, e) => loaded.Set();
                Application.Run(Boot);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(loaded.WaitOne(60000), "FormBoot did not load");
            Assert.True(Until(() => Boot.plc.IsConnected, 10000), "PLC not connected");
        }

        public void Ui(Action action) { Boot.Invoke(action); }

        public T Ui<T>(Func<T> func) { return (T)Boot.Invoke(func); }

        public T View<T>(string name) where T : Form { return (T)AskViews.Get(name); }

        /// <summary>Sets a tag on the stand-in and waits until the program has had a monitor cycle to see it.</summary>
        public void Set(string name, object value)
        {
            Sim.Set(name, value.ToString());
            Thread.Sleep(600);
        }

        public static bool Until(Func<bool> cond, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!cond())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>
        /// Answers the modal dialogs the UI opens from now on, one step a dialog, in order: a step
        /// gets the dialog and acts on it (types, clicks). Call before the action that opens them.
        /// </summary>
        public void Answer(params Action<Form>[] steps)
        {
            int next = 0;
            Form last = null;
            Ui(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    if (next >= steps.Length) { timer.Stop(); return; }
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (dialog == null || dialog == last) return;
                    last = dialog;
                    Action<Form> step = steps[next++];
                    dialog.BeginInvoke(new Action(() => step(dialog)));   // a step may open the next dialog: not inside this tick
                };
                timer.Start();
            });
        }

        /// <summary>A dialog step that clicks the button with this text (message boxes: Yes, No, OK).</summary>
        public static Action<Form> Click(string text)
        {
            return f => Buttons(f).First(b => b.Text == text).PerformClick();
        }

        static Button[] Buttons(Control c)
        {
            return c.Controls.OfType<Button>().Concat(c.Controls.Cast<Control>().SelectMany(Buttons)).ToArray();
        }

        public void Dispose()
        {
            Ui(() => { View<Form>("formPassword").Dispose(); Boot.Close(); });
            Sim.Dispose();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
