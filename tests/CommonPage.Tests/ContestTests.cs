/*
 * Checks the contest services against a live database: listing and lookup of entries, a full
 * update read back, vote totals and the login count for a user. The rows are shared across runs,
 * so the assertions compare against values read first rather than fixed totals.
 */
using System;
using CommonPage.DAL;
using WebGame.Services;
using Xunit;

namespace CommonPage.Tests
{
    /// <summary>
    /// Against the MariaDB database that deploy/start prepares from App_Data/contest.sql.
    /// </summary>
    public class ContestTests
    {
        [Fact]
        public void ListAndInfo()
        {
            var list = RapperService.GetList();

            Assert.True(list.Count >= 3);
            Assert.Equal(list[0].name, RapperService.GetInfo(list[0].id).name);
            Assert.Null(RapperService.GetInfo(-1));
        }

        [Fact]
        public void UpdateWritesEveryField()
        {
            var info = RapperService.GetInfo(2);
            // The tick count gives each run new URLs, so the read-back cannot pass on values an
            // earlier run left.
            var stamp = DateTime.Now.Ticks;
            info.totalVote += 1;
            info.imageUrl = "/images/rapper/2.jpg?v=" + stamp;
            info.imageUrlMobile = "/images/rapper/2m.jpg?v=" + stamp;
            info.videoUrl = "https://video.example.com/2?v=" + stamp;

            Assert.Equal(1, RapperService.Update(info));
            var read = RapperService.GetInfo(2);
            Assert.Equal((info.name, info.totalVote, info.imageUrl, info.imageUrlMobile, info.videoUrl),
                (read.name, read.totalVote, read.imageUrl, read.imageUrlMobile, read.videoUrl));
        }

        [Fact]
        public void EachVoteRaisesTheTotalByOne()
        {
            var before = RapperService.GetInfo(1).totalVote;

            Assert.Equal(before + 1, RapperService.Vote(1, 42));
            Assert.Equal(before + 2, RapperService.Vote(1, 42));
            // An unknown id gives -1 instead of a total.
            Assert.Equal(-1, RapperService.Vote(-1, 42));
        }

        [Fact]
        public void LoginOfANewThenAReturningUser()
        {
            // Ticks give an id no earlier run used, so the first login counts as new (1) and the
            // second as returning (2).
            var userId = DateTime.Now.Ticks;

            Assert.Equal(1, GameAPiService.Login(userId, "player"));
            Assert.Equal(2, GameAPiService.Login(userId, "player"));
        }
    }
}
