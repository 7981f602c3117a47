/*
 * Reads and writes SystemConfig rows through WebInfoContext, keeping the whole list cached for a
 * day under one key. Lookups by id or name filter the list from GetAll. Writes save to the
 * database and then remove the cache entry so the next GetAll reloads it. Writes return 1 on
 * success and -1 when an exception is thrown.
 */
using System.Collections.Generic;
using System.Linq;
using Utils.CacheProvider;
using CommonPage.Models;

namespace CommonPage.DAL
{
    public class WebInfoDataService
    {
        private static readonly string CacheKey = "webConfigAll";
        public static List<SystemConfig> GetAll()
        {
            object objInfo = DataCaching.Instance.GetCache(CacheKey);
            if (objInfo != null)
            {
                return (List<SystemConfig>)objInfo;
            }
            var lst = new List<SystemConfig>();
            using (WebInfoContext db = new WebInfoContext())
            {
                lst = db.SystemConfigs.ToList();

            }
            // An empty list is not cached, so an empty table is queried again on every call.
            if (lst.Count > 0)
            {
                DataCaching.Instance.InsertCache(CacheKey, lst, DataCaching.Instance.OneDayExpire);
            }

            return lst;
        }
        public static SystemConfig GetInfo(int id)
        {
            // SingleOrDefault returns null when nothing matches and throws when two rows share the
            // id; GetInfoByAll behaves the same by name.
            return GetAll().SingleOrDefault(x => x.Id == id);
        }
        public static SystemConfig GetInfoByAll(string name)
        {
            return GetAll().SingleOrDefault(x => x.Name == name);
        }
        public static int AddOrUpdate(SystemConfig info)
        {
            try
            {
                using (WebInfoContext db = new WebInfoContext())
                {
                    // An Id above zero updates the stored row's Name and Data; zero or less
                    // inserts info as a new row.
                    if (info.Id > 0)
                    {
                        var _item = db.SystemConfigs.SingleOrDefault(x => x.Id == info.Id);
                        _item.Name = info.Name;
                        _item.Data = info.Data;
                        db.SaveChanges();
                        DataCaching.Instance.RemoveCache(CacheKey);
                    }
                    else
                    {
                        db.SystemConfigs.Add(info);
                        db.SaveChanges();
                        DataCaching.Instance.RemoveCache(CacheKey);
                    }
                    return 1;


                }
            }
            catch { return -1; }
        }
        public static int Delete(int id)
        {
            try
            {
                using (WebInfoContext db = new WebInfoContext())
                {
                    // The cache is removed only after SaveChanges succeeds; any exception before
                    // that returns -1.
                    db.SystemConfigs.Remove(db.SystemConfigs.SingleOrDefault(a => a.Id == id));
                    db.SaveChanges();
                    DataCaching.Instance.RemoveCache(CacheKey);
                    return 1;
                }
            }
            catch { return -1; }
        }
    }
}
