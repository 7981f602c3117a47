/*
 * Builds ranking lists for the game site by calling the game's HTTP APIs, merging their JSON per
 * server and caching results in DataCaching. GetListServer supplies the server list that RankData,
 * RankDataBH and GetRankBHData walk, fetching one server's ranking per request and tagging rows
 * with server data. Those results are cached only when non-empty, so an empty or failed fetch is
 * retried on the next call. Login runs a stored procedure, and the gold list joins a date-bounded
 * gold ranking to the server list.
 */
using H3.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Utils;
using Utils.CacheProvider;
using WebGame.Models;
using Utils.Logs;
using GameService.Core;
using System.Configuration;

namespace WebGame.Services
{
    public class GameAPiService
    {
        /// <summary>
        /// Read from appSettings once, when the type is first used. The URL settings are used as
        /// format strings: the two per-server rank URLs take the server id as {0}, and
        /// GameRankListUrl takes FromDate and ToDate.
        /// </summary>
        static string GameServerListUrl = System.Configuration.ConfigurationManager.AppSettings["GameServerListUrl"];
        static string GameRankListUrl = System.Configuration.ConfigurationManager.AppSettings["GameRankListUrl"];
        static string GameRankListUrlHGH = System.Configuration.ConfigurationManager.AppSettings["GameRankListUrlHGH"];
        static string GameRankBHListUrl = System.Configuration.ConfigurationManager.AppSettings["GameRankBHListUrl"];
        /// <summary>
        /// ServersRemove is a minimum server id, below which servers are dropped; ServersConvert is
        /// an offset subtracted from a server id to build its display name. Both are read through
        /// ConvertUtility.ToInt32.
        /// </summary>
        static string ServersRemove = System.Configuration.ConfigurationManager.AppSettings["ServersRemove"];
        static string ServersConvert = System.Configuration.ConfigurationManager.AppSettings["ServersConvert"];
        static string FromDate = System.Configuration.ConfigurationManager.AppSettings["FromDate"];
        static string ToDate = System.Configuration.ConfigurationManager.AppSettings["ToDate"];
        static int ServerHGH = 0;

        #region api luong

        /// <summary>
        /// Returns the cached list or fetches GameServerListUrl, keeps servers whose id is at least
        /// ServersRemove, and caches that for twice FiveMinuteExpire. With ServersRemove 5 and ids
        /// 3, 5, 8, the list keeps 5 and 8. An empty result is returned uncached; an exception,
        /// including a null deserialization, yields null.
        /// </summary>
        public static List<ServerModel> GetListServer(int from = 1, int to = 49)
        {
            try
            {
                string key = "listservergame21";
                var res = DataCaching.Instance.GetCache(key);
                List<ServerModel> serverList = new List<ServerModel>();
                if (res != null)
                {
                    serverList = (List<ServerModel>)res;
                }
                else
                {
                    string result = UrlTools.CallUrl(GameServerListUrl);

                    List<ServerModel> _lst = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ServerModel>>(result);

                    if (_lst.Count > 0)
                    {
                        _lst = _lst.Where(x => x.serverid >= ConvertUtility.ToInt32(ServersRemove)).ToList();
                        if (_lst != null && _lst.Count > 0)
                        {
                            DataCaching.Instance.InsertCache(key, _lst, DataCaching.Instance.FiveMinuteExpire * 2);
                            serverList = _lst;
                        }
                    }
                }

                return serverList;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Get bang xep hang
        /// </summary>
        /// <returns></returns>
        public static List<DataResponse> RankData(int from = 1, int to = 49)
        {
            // The key includes from and to, e.g. ranktopx_1_49 for the defaults.
            var keyCache = string.Format("ranktopx_{0}_{1}", from, to);
            var rp = DataCaching.Instance.GetCache(keyCache);
            if (rp != null)
            {
                return (List<DataResponse>)rp;
            }

            // Makes one ranking request per server in server list order, so an uncached call grows
            // with the number of servers.
            List<ServerModel> listServer = GetListServer(from, to);
            var dataReturn = new List<DataResponse>();
            if (listServer != null && listServer.Count > 0)
            {
                foreach (var item in listServer)
                {
                    ResponseAPI rankResponse =
                        GetRankData(item.serverid);

                    if (rankResponse != null && rankResponse.data != null && rankResponse.data.Count > 0)
                    {
                        // position restarts at 1 for each server, so it holds the entry's place in
                        // its own server's list, not in the merged result.
                        int powerNumber = 1;
                        foreach (var rank in rankResponse.data)
                        {
                            // serverDisplay subtracts ServersConvert from the server id: id 1005
                            // with ServersConvert 1000 gives "S5".
                            dataReturn.Add(new DataResponse
                                {
                                    position = powerNumber.ToString(),
                                    roleid = rank.roleid,
                                    rolename = rank.rolename,
                                    serverid = rank.serverid,
                                    power = rank.power,
                                    level = rank.level,
                                    vip = rank.vip,
                                    times = rank.times,
                                    serverDisplay = "S" + ((ConvertUtility.ToInt32(rank.serverid) -
                                                            ConvertUtility.ToInt32(ServersConvert)).ToString())
                                }
                            );
                            powerNumber++;
                        }
                    }
                }
                //Order by
                dataReturn = dataReturn.OrderByDescending(l => Convert.ToInt64(l.power)).Take(10).ToList();
                // The merge across servers is sorted by power as a 64-bit number and cut to the
                // top ten; a non-empty top ten is cached for twice FiveMinuteExpire.
                if (dataReturn != null && dataReturn.Count > 0)
                {
                    DataCaching.Instance.InsertCache(keyCache, dataReturn,
                        DataCaching.Instance.FiveMinuteExpire * 2);
                }
            }
            // An empty list comes back, uncached, when the server list is null or empty or no
            // server returned rows.
            return dataReturn;
        }

        /// <summary>
        /// Get rank bang hoi cho trang khuyen mai
        /// </summary>
        /// <returns></returns>
        public static List<GetTopRankBHResponse> RankDataBH(int from = 1, int to = 49)
        {
            // Cached separately for each from and to pair, e.g. ranktopbhx_1_49.
            var keyCache = string.Format("ranktopbhx_{0}_{1}", from, to);
            var rp = DataCaching.Instance.GetCache(keyCache);
            if (rp != null)
            {
                return (List<GetTopRankBHResponse>)rp;
            }

            List<ServerModel> listServer = GetListServer(from, to);
            var lst = new List<GetTopRankBHResponse>();
            if (listServer != null && listServer.Count > 0)
            {
                foreach (var itemServer in listServer)
                {
                    List<GetTopRankBHResponse> rListRank =
                        GetRankBHData(itemServer.serverid);
                    if (rListRank != null && rListRank.Count > 0)
                    {
                        // idx restarts per server and follows the order the guild API returned, so
                        // it is a per-server position.
                        int idx = 1;
                        foreach (var rs in rListRank)
                        {
                            // server_id and servername are taken from the server list entry, not
                            // from the guild row.
                            lst.Add(new GetTopRankBHResponse()
                            {
                                server_id = itemServer.serverid,
                                servername = itemServer.servername,
                                army_name = rs.army_name,
                                army_capacity = rs.army_capacity,
                                position = idx,
                                army_level = rs.army_level,
                                leader_name = rs.leader_name
                            });
                            idx++;
                        }
                    }
                }
                // Guilds from all servers are kept unsorted and uncut; GetRankBHByServerId sorts
                // and trims them.
                if (lst != null && lst.Count > 0)
                {
                    DataCaching.Instance.InsertCache(keyCache, lst,
                        DataCaching.Instance.FiveMinuteExpire * 2);
                }
            }
            return lst;
        }

        /// <summary>
        /// Fills the GameRankListUrlHGH template with the server id and parses the reply; null on
        /// any request or JSON failure, which RankData treats as no data.
        /// </summary>
        private static ResponseAPI GetRankData(int serverid)
        {
            try
            {
                string url = string.Format(GameRankListUrlHGH, serverid);
                string result = UrlTools.CallUrl(url);
                return JsonConvert.DeserializeObject<ResponseAPI>(result);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns one server's guild ranking, cached for FiveMinuteExpire under rankBHByServer_
        /// plus the id, with servername set from the server list or "" if the server is not listed.
        /// A null or empty reply is returned uncached; any exception, such as duplicate server ids
        /// in SingleOrDefault, returns null.
        /// </summary>
        public static List<GetTopRankBHResponse> GetRankBHData(int serverid)
        {
            try
            {
                // GetListServer is called before the cache check, so it runs even when this
                // server's ranking is already cached.
                var lstServer = GetListServer(1, 99999);
                var cacheKey = "rankBHByServer_" + serverid;

                object objCache = DataCaching.Instance.GetCache(cacheKey);
                if (objCache != null)
                    return (List<GetTopRankBHResponse>)objCache;

                string url = string.Format(GameRankBHListUrl, serverid);
                string result = UrlTools.CallUrl(url);
                List<GetTopRankBHResponse> json = Newtonsoft.Json.JsonConvert.DeserializeObject<List<GetTopRankBHResponse>>(result);
                if (json != null && json.Count > 0)
                {
                    foreach (var item in json)
                    {
                        var serverName = "";
                        var sv = lstServer.SingleOrDefault(x => x.serverid == serverid);
                        if (sv != null)
                        {
                            serverName = sv.servername;
                        }

                        item.servername = serverName;
                    }

                    DataCaching.Instance.InsertCache(cacheKey, json, DataCaching.Instance.FiveMinuteExpire);
                }

                return json;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// serverId -1 means all servers: the top 20 guilds by army_level across the merged list.
        /// Any other id returns all of that server's guilds sorted by army_level, possibly none. An
        /// empty merged list is returned as it is.
        /// </summary>
        public static List<GetTopRankBHResponse> GetRankBHByServerId(int serverId, int from = 1, int to = 49)
        {
            var rList = new List<GetTopRankBHResponse>();
            var lstRank = RankDataBH(from, to);
            if (lstRank != null && lstRank.Count > 0)
            {
                if (serverId == -1)
                {
                    return lstRank.OrderByDescending(x => x.army_level).Take(20).ToList();
                }
                else
                {
                    return lstRank.Where(x => x.server_id == serverId).OrderByDescending(x => x.army_level).ToList();
                }
            }

            return lstRank;
        }


        /// <summary>
        /// Runs usp_Users_Login with the user's id and name and returns ExecuteNonQuery's result,
        /// or -1 after logging an exception.
        /// </summary>
        public static int Login(Int64 userId, string userName)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@userId", userId),
                    new SqlParameter("@userName", userName)
                };
                return DataHelper.ExecuteNonQuery(Config.ConnectString, "usp_Users_Login", parameters);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return -1;
            }
        }

        /// <summary>
        /// Joins the gold ranking for the FromDate to ToDate window with the server list. Returns
        /// an empty list when either side is empty, and null after logging on any exception,
        /// including an unparsable serverid or a null data field.
        /// </summary>
        public static List<GetRankGold> GetTopGoldAllSever()
        {
            try
            {
                string cachekey = "listallserver_dsxq";
                // The server list comes from cache key listallserver_dsxq if present, otherwise
                // straight from GameServerListUrl without the ServersRemove filter.
                var res = DataCaching.Instance.GetCache(cachekey);
                List<ServerModel> serverList = new List<ServerModel>();
                List<GetRankGold> _lst = new List<GetRankGold>();
                if (res != null)
                {
                    serverList = (List<ServerModel>)res;
                }
                else
                {
                    string serverResult = UrlTools.CallUrl(GameServerListUrl);
                    serverList = JsonConvert.DeserializeObject<List<ServerModel>>(serverResult);
                }

                //top 20 player
                string redisUrlData = string.Format(GameRankListUrl, FromDate, ToDate);
                string goldResult = UrlTools.CallUrl(redisUrlData);
                JsonModelGold<List<GetRankGold>> jsonData = JsonConvert.DeserializeObject<JsonModelGold<List<GetRankGold>>>(goldResult);
                if (jsonData.data.Count > 0 && serverList.Count > 0)
                {
                    // The inner join on the parsed serverid drops gold rows whose server is not
                    // listed: a row with serverid "7" survives only if a server with id 7 exists.
                    _lst = (from golds in jsonData.data
                            join server in serverList on int.Parse(golds.serverid) equals server.serverid
                            select new GetRankGold
                            {
                                // serverid is rewritten from the matched server, so a gold row's
                                // "007" comes back as "7".
                                serverid = server.serverid.ToString(),
                                servername = server.servername,
                                roleid = golds.roleid,
                                rolename = golds.rolename,
                                gold = golds.gold,
                                ttimes = golds.ttimes,
                                position = golds.position
                            }
                                 ).ToList();
                }
                return _lst;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
        #endregion
    }
}
