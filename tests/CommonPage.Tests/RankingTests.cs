/*
 * Checks the rankings that GameAPiService builds from the game API: power, gold and guild
 * rankings, with their order and server names.
 */
using System.Linq;
using WebGame.Services;
using Xunit;

namespace CommonPage.Tests
{
    /// <summary>
    /// Against the game API stand-in in stubs/gameapi, where server 1000 is below ServersRemove.
    /// </summary>
    public class RankingTests
    {
        [Fact]
        public void PowerRankingIsTheTopTenOfTheKeptServers()
        {
            var top = GameAPiService.RankData(1, 49);

            Assert.Equal(10, top.Count);
            // The ranking must come back sorted by power, highest first; power is a string, so it
            // is compared as a number.
            Assert.Equal(top.OrderByDescending(x => long.Parse(x.power)), top);
            Assert.DoesNotContain(top, x => x.serverid == "1000");
            // Each display name is S followed by the server id minus 1000, e.g. 1003 shows as S3.
            Assert.All(top, x => Assert.Equal("S" + (int.Parse(x.serverid) - 1000), x.serverDisplay));
            Assert.Equal("Ivo", top[0].rolename);
        }

        [Fact]
        public void GoldRankingIsJoinedToServerNames()
        {
            var gold = GameAPiService.GetTopGoldAllSever();

            Assert.Equal(new[] { "Ivo", "Ares", "Elva", "Mira" }, gold.Select(x => x.rolename));
            Assert.Equal(new[] { "White Crane", "Red Dragon", "Blue Tiger", "Black Turtle" }, gold.Select(x => x.servername));
        }

        [Fact]
        public void GuildRankingOverAllServersAndForOne()
        {
            // -1 asks for the guilds of all servers, which come back ordered by army level from 10
            // down to 3.
            var all = GameAPiService.GetRankBHByServerId(-1);
            Assert.Equal(new[] { 10, 9, 8, 7, 6, 5, 4, 3 }, all.Select(x => x.army_level));

            var one = GameAPiService.GetRankBHByServerId(1003);
            Assert.Equal(new[] { "Frost", "Mist" }, one.Select(x => x.army_name));
            Assert.All(GameAPiService.GetRankBHData(1001), x => Assert.Equal("Red Dragon", x.servername));
        }
    }
}
