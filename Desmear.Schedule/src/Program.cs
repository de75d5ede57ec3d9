/*
 * The entry point builds the database, the PLC client and the views, then runs the message loop on
 * the window that Start returns. Start has to set the static FormEvent members before any view
 * loads, because FormEvent.OnLoad subscribes to FormEvent.plc and the views read FormEvent.sql.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Ask.Forms;
using Desmear.Fw.SQL;
using Desmear.Schedule.Forms;
using Desmear.Schedule.Forms.Common;
using Desmear.Schedule.Forms.Report;
using Desmear.Schedule.Forms.Setting;
using Floware.PLC.SLMP;

namespace Desmear.Schedule
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The DB_FILE app setting names the database file. The seed path in Start is fixed and
            // relative, so it is resolved against the working directory.
            Application.Run(Start(ConfigurationManager.AppSettings["DB_FILE"]));
        }

        /// <summary>
        /// Opens the database (seeded when new), creates the PLC client and every named view, and
        /// returns the main window, which connects the PLC when it loads.
        /// </summary>
        public static FormBoot Start(string dbFile)
        {
            SqlManager sql = new SqlManager(dbFile, @"Config\Seed_Desmear.sql");
            SlmpManager plc = new SlmpManager();

            FormBoot boot = new FormBoot { sql = sql, plc = plc };
            FormEvent.sql = sql;
            FormEvent.plc = plc;
            FormEvent.formBoot = boot;

            // Views are only created and registered in AskViews here. Their names are the keys
            // used to find them again, so a renamed key has to change wherever that name is looked
            // up.
            AskViews.Add("formMain", new FormMain());
            AskViews.Add("formDesmear", new FormDesmear());
            AskViews.Add("formSetting", new FormSetting { sql = sql, plc = plc });
            AskViews.Add("formReport", new FormReport { sql = sql, plc = plc });
            AskViews.Add("formGroup", new FormGroup());
            AskViews.Add("formProc", new FormProc());
            AskViews.Add("formTank", new FormTank());
            AskViews.Add("formPassword", new FormPassword());
            AskViews.Add("formConfig", new FormConfig());
            AskViews.Add("formCarrier", new FormCarrier());
            AskViews.Add("formIOMonitor", new FormIOMonitor());
            AskViews.Add("formHistory", new FormHistory());
            return boot;
        }
    }
}
