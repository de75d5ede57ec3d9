/*
 * Opens or creates the SQLite database and builds the DAOs that every view reads through. Only
 * when the file was missing beforehand are tables made for each model type that
 * NssUtils.ListNssModel lists for Desmear.Fw, and the seed SQL run; an existing file is used as it
 * is. All DAOs share one Nss over one open connection, are built so that each one is created after
 * the DAOs it holds, and only then get AfterPropertiesSet.
 */
using System.IO;
using Mono.Data.Sqlite;
using Desmear.Fw.DAO;
using Floware.SQL;

namespace Desmear.Fw.SQL
{
    /// <summary>
    /// Opens the SQLite database file and joins the DAOs. A file that does not exist yet is made
    /// with the tables of every model and filled from the seed SQL file.
    /// </summary>
    public class SqlManager
    {
        public Nss Nss { get; set; }
        public AppConfigDao AppConfig { get; set; }
        public CarrierDao Carrier { get; set; }
        public HisScheduleDao HisSchedule { get; set; }
        public IScheduleDao ISchedule { get; set; }
        public MachineDao Machine { get; set; }
        public MaterialDao Material { get; set; }
        public RecipeDao Recipe { get; set; }
        public RecipeGroupDao RecipeGroup { get; set; }
        public TankDao Tank { get; set; }

        public SqlManager(string dbFile, string seedFile)
        {
            // Checked before Open, because opening a SQLite connection creates a missing file;
            // checked afterwards, a new database would look like an existing one and never get its
            // tables or seed.
            bool isNew = !File.Exists(dbFile);
            var conn = new SqliteConnection("Data Source=" + dbFile);
            conn.Open();
            Nss = new Nss(conn);

            if (isNew)
            {
                foreach (var t in NssUtils.ListNssModel("Desmear.Fw"))
                    Nss.TableAdd(t);
                // The seed holds several statements, run as one command in one transaction.
                Nss.Batch(() => Nss.Exec(File.ReadAllText(seedFile)));
            }

            // Each DAO is built after the DAOs its initializer names (Recipe after Tank, Carrier
            // and RecipeGroup; ISchedule after Recipe and HisSchedule); built earlier, it would be
            // handed null.
            AppConfig = new AppConfigDao { Nss = Nss };
            Tank = new TankDao { Nss = Nss, AppConfigDao = AppConfig };
            Carrier = new CarrierDao { Nss = Nss, TankDao = Tank, AppConfigDao = AppConfig };
            RecipeGroup = new RecipeGroupDao { Nss = Nss };
            Recipe = new RecipeDao { Nss = Nss, TankDao = Tank, CarrierDao = Carrier, RecipeGroupDao = RecipeGroup };
            HisSchedule = new HisScheduleDao { Nss = Nss, AppConfigDao = AppConfig };
            ISchedule = new IScheduleDao { Nss = Nss, TankDao = Tank, RecipeDao = Recipe, CarrierDao = Carrier, AppConfigDao = AppConfig, HisScheduleDao = HisSchedule };
            Machine = new MachineDao { Nss = Nss };
            Material = new MaterialDao { Nss = Nss };

            // Runs only after every DAO exists and is wired, in the same order as construction, so
            // each DAO's AfterPropertiesSet comes after that of every DAO it holds.
            AppConfig.AfterPropertiesSet();
            Tank.AfterPropertiesSet();
            Carrier.AfterPropertiesSet();
            RecipeGroup.AfterPropertiesSet();
            Recipe.AfterPropertiesSet();
            HisSchedule.AfterPropertiesSet();
            ISchedule.AfterPropertiesSet();
            Machine.AfterPropertiesSet();
            Material.AfterPropertiesSet();
        }
    }
}
