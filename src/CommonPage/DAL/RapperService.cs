/*
 * Reads and writes rapper contest entries in SQL Server through DataHelper, using
 * Config.ConnectString for every call. RapperInfo is both the row type filled from select *
 * queries and the posted form model, so its Required attributes validate input and its upload
 * fields carry files. Each RapperService method catches any exception, logs it and returns a
 * sentinel: null for the two reads, -1 for Update and Vote.
 */
using H3.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using GameService.Core;
using Utils.Logs;

namespace CommonPage.DAL
{
    public class RapperInfo
    {
        public int id { get; set; }

        [Required(ErrorMessage = "Bạn cần nhập tên")]
        public string name { get; set; }

        public int totalVote { get; set; }

        public string imageUrl { get; set; }

        public string imageUrlMobile { get; set; }

        /// <summary>
        /// The upload fields are not passed to usp_RapperInfo_Update; only the imageUrl and
        /// imageUrlMobile strings are stored.
        /// </summary>
        public HttpPostedFileBase imageFile { get; set; }

        public HttpPostedFileBase imageFileMobile { get; set; }

        [Required(ErrorMessage = "Bạn cần nhập videoUrl")]
        public string videoUrl { get; set; }
    }

    public class RapperService
    {
        /// <summary>
        /// Returns every contest entry, or null on any failure, which is logged. Reader disposal is
        /// left to DataHelper.
        /// </summary>
        public static List<RapperInfo> GetList()
        {
            try
            {
                string sql = "select * from RapperInfo";
                var rd = DataHelper.ExecuteReader(Config.ConnectString, sql);
                return DataHelper.GetList<RapperInfo>(rd);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Appends the integer id to the SQL text and hands the reader to DataHelper.GetInfo;
        /// returns null after logging if anything throws.
        /// </summary>
        public static RapperInfo GetInfo(int id)
        {
            try
            {
                string sql = "select * from RapperInfo where id=" + id;
                var rd = DataHelper.ExecuteReader(Config.ConnectString, sql);
                return DataHelper.GetInfo<RapperInfo>(rd);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public static int Update(RapperInfo info)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@id", info.id),
                    new SqlParameter("@name", info.name),
                    new SqlParameter("@totalVote", info.totalVote),
                    new SqlParameter("@imageUrl", info.imageUrl),
                    new SqlParameter("@imageUrlMobile", info.imageUrlMobile),
                    new SqlParameter("@videoUrl", info.videoUrl)
                };

                // Returns whatever ExecuteNonQuery yields for the procedure; the catch block's -1
                // marks an exception.
                return DataHelper.ExecuteNonQuery(Config.ConnectString, "usp_RapperInfo_Update", parameters);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return -1;
            }
        }

        /// <summary>
        /// Records one vote by userId for rapper id through usp_Rapper_Vote and returns the
        /// procedure's scalar parsed as a long. A null or non-numeric scalar makes the parse throw,
        /// which is logged and turned into -1.
        /// </summary>
        public static long Vote(int id, long userId)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@rapperId", id),
                    new SqlParameter("@userId", userId),
                };

                var result = DataHelper.ExecuteScalar(Config.ConnectString, "usp_Rapper_Vote", parameters);
                return long.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return -1;
            }
        }
    }
}
