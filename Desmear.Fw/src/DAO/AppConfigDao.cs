/*
 * Keeps an in-memory dictionary of AppConfig records keyed by ID on top of NssTemplate. Init runs
 * from AfterPropertiesSet: it seeds the three GRP_NORMAL_NAME entries if they are missing, then
 * rebuilds the dictionary from base.All. GetK and GetKeyVal read only that dictionary. ChgValue
 * passes the change to ChgK and then replaces the cached entry.
 */
using System.Collections.Generic;
using System.Linq;
using Desmear.Fw.MODEL;
using Floware.SQL;

namespace Desmear.Fw.DAO
{
    public class AppConfigDao : NssTemplate<AppConfig>
    {
        Dictionary<string, AppConfig> cache = new Dictionary<string, AppConfig>();

        /// <summary>
        /// Init runs only after the base setup, because it relies on HasK, AddN and base.All.
        /// </summary>
        public override void AfterPropertiesSet()
        {
            base.AfterPropertiesSet();            
            Init();            
        }

        public void Init()
        {
            cache.Clear();

            // Each default entry has an empty Value and is passed to AddN only when HasK returns
            // false for that ID, so calling Init again adds no duplicate.
            if (!HasK(AppConfig.ID_NAME.GRP_NORMAL_NAME_1.ToString()))
                AddN(new AppConfig { ID = AppConfig.ID_NAME.GRP_NORMAL_NAME_1.ToString(), Section = "NORMAL VALID", Description = "NORMAL 판단조건, 문자열 포함", MinValue = 0, Unit = "레시피이름", Value = string.Empty });
            if (!HasK(AppConfig.ID_NAME.GRP_NORMAL_NAME_2.ToString()))
                AddN(new AppConfig { ID = AppConfig.ID_NAME.GRP_NORMAL_NAME_2.ToString(), Section = "NORMAL VALID", Description = "NORMAL 판단조건, 문자열 포함", MinValue = 0, Unit = "레시피이름", Value = string.Empty });
            if (!HasK(AppConfig.ID_NAME.GRP_NORMAL_NAME_3.ToString()))
                AddN(new AppConfig { ID = AppConfig.ID_NAME.GRP_NORMAL_NAME_3.ToString(), Section = "NORMAL VALID", Description = "NORMAL 판단조건, 문자열 포함", MinValue = 0, Unit = "레시피이름", Value = string.Empty });


            // ToDictionary throws if base.All holds two records with the same ID.
            cache = base.All.ToList().ToDictionary(x => x.ID);
        }

    
        protected override AppConfig GetK(object key)
        {
            // An ID missing from the cache raises KeyNotFoundException; calling ToString lets an
            // ID_NAME value serve as the key.
            return cache[key.ToString()];
        }

        public Dictionary<string, AppConfig> GetKeyVal()
        {
            // Returns the live cache itself, so changes made by callers alter it.
            return cache;
        }

        public void ChgValue(AppConfig app)
        {
            ChgK(app.ID, x => x.Value == app.Value);
            // The cache then holds the caller's own instance.
            cache[app.ID] = app;
        }


    }
}
