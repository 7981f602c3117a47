using System.Data.Common;
using System.Data.Entity;
using System.Configuration;
using CommonPage.Models;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.ModelConfiguration;

namespace CommonPage.DAL
{
    public class WebInfoContext : DbContext
    {
        /// <summary>
        /// The second base argument is true, so the context owns the connection and disposes it
        /// with itself.
        /// </summary>
        public WebInfoContext()
            : base(GetConnection(), true)
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Table names stay singular unless a map names them, as SystemConfigMap does.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>(); // tat them "s" vao ten bang
            modelBuilder.Configurations.Add(new SystemConfigMap());
            base.OnModelCreating(modelBuilder);
        }

        #region DbSet

        public DbSet<SystemConfig> SystemConfigs { get; set; }

        #endregion
        /// <summary>
        /// Builds the connection through the provider named in the "SQLiteConnection" entry; if
        /// that entry is missing, settings is null and this throws.
        /// </summary>
        public static DbConnection GetConnection()
        {
            var settings = ConfigurationManager.ConnectionStrings["SQLiteConnection"];
            var factory = DbProviderFactories.GetFactory(settings.ProviderName);//get FactoryName Sqlite
            var conn = factory.CreateConnection();
            conn.ConnectionString = settings.ConnectionString;

            return conn;
        }
    }
}
