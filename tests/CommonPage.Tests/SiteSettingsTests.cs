/*
 * Checks adding, reading, updating and deleting a site setting through WebInfoDataService and
 * ConfigLocal. After each write, the reads must see the new value rather than a stale cached one.
 */
using System;
using CommonPage.DAL;
using CommonPage.Models;
using WebGame.Models;
using Xunit;

namespace CommonPage.Tests
{
    public class SiteSettingsTests
    {
        public SiteSettingsTests()
        {
            Site.UseAppData();
        }

        [Fact]
        public void AddedSettingIsReadUpdatedAndDeletedThroughTheCache()
        {
            // A new GUID name keeps the test from colliding with real settings or with earlier
            // runs.
            var name = "Test_" + Guid.NewGuid().ToString("N");
            // Loading all settings before the writes means the later reads start from a list
            // already in place, and they must still see each change.
            WebInfoDataService.GetAll();

            Assert.Equal(1, WebInfoDataService.AddOrUpdate(new SystemConfig { Name = name, Data = "first" }));
            var added = WebInfoDataService.GetInfoByAll(name);
            Assert.Equal("first", WebInfoDataService.GetInfo(added.Id).Data);

            Assert.Equal(1, WebInfoDataService.AddOrUpdate(new SystemConfig { Id = added.Id, Name = name, Data = "second" }));
            Assert.Equal("second", ConfigLocal.GetConfigByName(name));

            Assert.Equal(1, WebInfoDataService.Delete(added.Id));
            Assert.Null(WebInfoDataService.GetInfo(added.Id));
            // Once the setting is gone, GetConfigByName falls back to "#".
            Assert.Equal("#", ConfigLocal.GetConfigByName(name));
        }

        [Fact]
        public void WritesToAnUnknownIdFail()
        {
            Assert.Equal(-1, WebInfoDataService.AddOrUpdate(new SystemConfig { Id = int.MaxValue, Name = "Unknown", Data = "x" }));
            Assert.Equal(-1, WebInfoDataService.Delete(int.MaxValue));
        }
    }
}
