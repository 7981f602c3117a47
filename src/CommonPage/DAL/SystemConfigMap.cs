/*
 * Maps SystemConfig to the SystemConfigs table for Entity Framework, requiring Id and Name while
 * letting Data be null.
 */
using System.Data.Entity.ModelConfiguration;
using CommonPage.Models;

namespace CommonPage.DAL
{
    public class SystemConfigMap : EntityTypeConfiguration<SystemConfig>
    {
        public SystemConfigMap()
        {
            ToTable("SystemConfigs");
            Property(p => p.Id).IsRequired();
            Property(p => p.Name).IsRequired();
            Property(p => p.Data).IsOptional();
        }
    }
}
