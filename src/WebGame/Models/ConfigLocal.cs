/*
 * Resolves site links from settings and holds the JSON shapes used by the game ranking service.
 * Download links come from SystemConfig rows, loaded through WebInfoContext or WebInfoDataService
 * and looked up by Name, with "#" standing in when the list or a row is missing. The device is
 * read from the current request's user agent, so GetGameUrlDownload needs a live HttpContext. The
 * other classes are property bags that Json.NET fills from game API responses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CommonPage.DAL;
using CommonPage.Models;

namespace WebGame.Models
{
    public static class ConfigLocal
    {
        /// <summary>
        /// Read from appSettings on every access; null if the WebStart key is absent.
        /// </summary>
        public static string WebStart
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["WebStart"]; }
        }

        /// <summary>
        /// Lấy Url game tùy theo UserAgent
        /// </summary>
        /// <returns></returns>
        public static string GetGameUrlDownload()
        {
            // get useragent to direct ios, android, windows
            string ua = (HttpContext.Current.Request.UserAgent ?? string.Empty).ToLower();

            // "#" is the fallback link, kept when the config load fails before a value is
            // assigned.
            var UrlItuneGame = "#";
            var UrlGooglePlayGame = "#";
            var UrlApkGame = "#";

            // Any failure opening the database or reading rows is swallowed, so the method still
            // returns a link, possibly "#".
            try
            {
                using (var webContext = new WebInfoContext())
                {
                    // Loads all rows once and searches them in memory for each of the three names.
                    var configs = webContext.SystemConfigs.ToList();
                    UrlItuneGame = GetDataConfig(configs, "ITUNE_Url");
                    UrlGooglePlayGame = GetDataConfig(configs, "GOOGLEPLAY_Url");
                    UrlApkGame = GetDataConfig(configs, "APK_URL");
                }
            }
            catch
            {
            }

            string result;
            // Apple devices are checked before Android, and anything else, including an empty
            // agent, falls through to the APK link. For example "mozilla/5.0 (linux; android 13)"
            // contains android and gets GOOGLEPLAY_Url.
            if (ua.Contains("ipad") || ua.Contains("iphone") || ua.Contains("ipod"))
            {
                result = UrlItuneGame;
            }
            else if (ua.Contains("android"))
            {
                result = UrlGooglePlayGame;
            }
            else
            {
                result = UrlApkGame;
            }

            return result;
        }

        /// <summary>
        /// Extension lookup by exact, case-sensitive Name. Returns "#" for a null or empty list or
        /// no match, and otherwise the row's Data, which may be null because Data is optional in
        /// SystemConfigMap. SingleOrDefault throws if two rows share the name.
        /// </summary>
        public static string GetDataConfig(this List<SystemConfig> data, string name)
        {
            if (data == null || data.Count == 0)
            {
                return "#";
            }

            var config = data.SingleOrDefault(x => x.Name == name);
            if (config == null)
            {
                return "#";
            }

            return config.Data;
        }


        /// <summary>
        /// Same lookup rules as GetDataConfig, but over the list returned by
        /// WebInfoDataService.GetAll instead of one passed in.
        /// </summary>
        public static string GetConfigByName(string name)
        {
            var data = WebInfoDataService.GetAll();

            if (data == null || data.Count == 0)
            {
                return "#";
            }

            var config = data.SingleOrDefault(x => x.Name == name);
            if (config == null)
            {
                return "#";
            }

            return config.Data;
        }
    }

    public class ResponseModel
    {
        public int code { set; get; }
        public string message { set; get; }
    }

    /// <summary>
    /// One entry of the game server list JSON; GameAPiService compares serverid with ServersRemove
    /// and joins it to ranking data.
    /// </summary>
    public class ServerModel
    {
        public Int32 serverid { set; get; }

        public string servername { set; get; }
        public string serverDisplay { set; get; }
    }

    public class RankTopListInGame
    {
        public Int32 server_id { set; get; }

        public string servername { set; get; }

        public Int32 position { set; get; }

        public string rolename { set; get; }

        public long combat { set; get; }

        public int level { set; get; }

        public int vip { set; get; }
        public string role_id { set; get; }
    }

    /// <summary>
    /// Envelope of the per-server ranking API; RankData reads only data and skips the server when
    /// it is null or empty.
    /// </summary>
    public class ResponseAPI
    {
        public int error_code { set; get; }
        public bool status { set; get; }
        public List<DataResponse> data { get; set; }
    }

    /// <summary>
    /// Every field stays as text; RankData parses power to Int64 for sorting and serverid to an
    /// integer to build serverDisplay.
    /// </summary>
    public class DataResponse
    {
        public string position { set; get; }

        public string roleid { set; get; }

        public string rolename { set; get; }

        public string serverid { set; get; }

        public string power { set; get; }

        public string level { set; get; }

        public string vip { set; get; }

        public string times { set; get; }

        public string serverDisplay { set; get; }
    }


    public class InforRankInGame
    {
        public string accountID { set; get; }
        public Int32 idx { set; get; }

        public string key { set; get; }
        public Int32 level { set; get; }
        public string name { set; get; }
        public string serverName { set; get; }

        public Int32 vip { set; get; }
        public string role_id { set; get; }
    }

    public class GetTopRankResponse1
    {
        public string status { set; get; }
        public string code { set; get; }
        public string info { set; get; }
        public string totalCount { set; get; }

        public List<RankTopListInGame> dataList { set; get; }
    }

    public class GetTopRankResponse
    {
        public string servername { set; get; }
        public string role_id { set; get; }
        public string rolename { set; get; }

        public int combat { set; get; }
        public string level { set; get; }

        public string vip { set; get; }
    }

    /// <summary>
    /// Guild ranking row; GetRankBHData sets servername itself, and RankDataBH rebuilds each row
    /// with server_id and a per-server position.
    /// </summary>
    public class GetTopRankBHResponse
    {
        public Int32 server_id { set; get; }

        public string servername { set; get; }
        public string army_name { set; get; }
        public int army_capacity { set; get; }
        public int army_level { set; get; }
        public string leader_name { set; get; }

        public Int32 position { set; get; }
    }

    /// <summary>
    /// Gold ranking row; serverid arrives as text and must parse as an integer to be joined to the
    /// server list.
    /// </summary>
    public class GetRankGold
    {
        public string serverid { set; get; }

        public string servername { set; get; }

        public string roleid { set; get; }

        public string rolename { set; get; }

        public int gold { set; get; }

        public string ttimes { set; get; }

        public string position { set; get; }
    }


    /// <summary>
    /// Envelope of the gold ranking API, generic over its data payload.
    /// </summary>
    public class JsonModelGold<T>
    {
        public int error_code { set; get; }
        public bool status { set; get; }
        public T data { set; get; }
    }
}
