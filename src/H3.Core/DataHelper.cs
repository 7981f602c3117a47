using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace H3.Core
{
    /// <summary>
    /// Runs SQL and stored procedures through the ADO.NET provider that the config names beside the
    /// connection string, and fills objects from the rows by column name.
    /// </summary>
    public class DataHelper
    {
        /// <summary>
        /// The reader closes its connection when it is closed.
        /// </summary>
        public static IDataReader ExecuteReader(string connectString, string sql)
        {
            var cmd = OpenCommand(connectString, sql, CommandType.Text, new SqlParameter[0]);
            try
            {
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                cmd.Connection.Dispose();
                throw;
            }
        }

        public static int ExecuteNonQuery(string connectString, string procedure, SqlParameter[] parameters)
        {
            var cmd = OpenCommand(connectString, procedure, CommandType.StoredProcedure, parameters);
            using (cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string connectString, string procedure, SqlParameter[] parameters)
        {
            var cmd = OpenCommand(connectString, procedure, CommandType.StoredProcedure, parameters);
            using (cmd.Connection)
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Every row of the reader, which is closed afterwards.
        /// </summary>
        public static List<T> GetList<T>(IDataReader reader) where T : new()
        {
            using (reader)
            {
                var list = new List<T>();
                while (reader.Read())
                {
                    list.Add(Fill<T>(reader));
                }
                return list;
            }
        }

        /// <summary>
        /// The first row of the reader, or null when it has none; the reader is closed afterwards.
        /// </summary>
        public static T GetInfo<T>(IDataReader reader) where T : new()
        {
            using (reader)
            {
                return reader.Read() ? Fill<T>(reader) : default(T);
            }
        }

        /// <summary>
        /// Sets each property that has a column of the same name, in any case; the others stay unset.
        /// </summary>
        private static T Fill<T>(IDataRecord record) where T : new()
        {
            var item = new T();
            for (int i = 0; i < record.FieldCount; i++)
            {
                var property = typeof(T).GetProperty(record.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null && property.CanWrite && !record.IsDBNull(i))
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, Convert.ChangeType(record.GetValue(i), type));
                }
            }
            return item;
        }

        private static DbCommand OpenCommand(string connectString, string text, CommandType type, SqlParameter[] parameters)
        {
            var settings = ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>()
                .First(x => x.ConnectionString == connectString);
            var conn = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
            conn.ConnectionString = connectString;
            var cmd = conn.CreateCommand();
            cmd.CommandText = text;
            cmd.CommandType = type;
            foreach (var p in parameters)
            {
                var parameter = cmd.CreateParameter();
                parameter.ParameterName = p.ParameterName;
                parameter.Value = p.Value ?? DBNull.Value;
                cmd.Parameters.Add(parameter);
            }
            conn.Open();
            return cmd;
        }
    }
}
