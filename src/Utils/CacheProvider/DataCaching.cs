using System;
using System.Runtime.Caching;

namespace Utils.CacheProvider
{
    /// <summary>
    /// The process's one cache; entries expire a given number of minutes after they are inserted.
    /// </summary>
    public class DataCaching
    {
        public static readonly DataCaching Instance = new DataCaching();

        public readonly int OneDayExpire = 1440;
        public readonly int FiveMinuteExpire = 5;

        private readonly MemoryCache cache = MemoryCache.Default;

        public object GetCache(string key)
        {
            return cache.Get(key);
        }

        public void InsertCache(string key, object value, int minutes)
        {
            cache.Set(key, value, DateTimeOffset.Now.AddMinutes(minutes));
        }

        public void RemoveCache(string key)
        {
            cache.Remove(key);
        }
    }
}
