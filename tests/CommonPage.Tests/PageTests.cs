/*
 * Requests pages from the running site over HTTP and checks the rendered HTML. It covers the home
 * page title and download link for each user agent, the ranking table, and the error view when an
 * action fails. The expected settings are read through WebInfoDataService from the same SQLite
 * file the site uses, so the constructor points DataDirectory at App_Data first.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using CommonPage.DAL;
using Xunit;

namespace CommonPage.Tests
{
    public class PageTests
    {
        static readonly HttpClient Client = new HttpClient();

        public PageTests()
        {
            Site.UseAppData();
        }

        /// <summary>
        /// Sends a desktop Linux user agent unless a test passes another one;
        /// TryAddWithoutValidation puts the string in exactly as written.
        /// </summary>
        static Task<HttpResponseMessage> Get(string path, string userAgent = "Mozilla/5.0 (X11; Linux x86_64)")
        {
            var request = new HttpRequestMessage(HttpMethod.Get, Site.Url + path);
            request.Headers.TryAddWithoutValidation("User-Agent", userAgent);
            return Client.SendAsync(request);
        }

        /// <summary>
        /// Each row pairs a user agent with the setting whose URL the download link must carry:
        /// iPhone, Android, and a desktop agent that matches neither.
        /// </summary>
        [Theory]
        [InlineData("Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X)", "ITUNE_Url")]
        [InlineData("Mozilla/5.0 (Linux; Android 14; Pixel 8)", "GOOGLEPLAY_Url")]
        [InlineData("Mozilla/5.0 (Windows NT 10.0; Win64; x64)", "APK_URL")]
        public async Task HomePageShowsTheSettingsTitleAndTheDownloadLinkForTheUserAgent(string userAgent, string link)
        {
            var response = await Get("/", userAgent);
            var html = await response.Content.ReadAsStringAsync();

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("<title>" + WebInfoDataService.GetInfoByAll("WebTitle").Data + "</title>", html);
            Assert.Contains("id=\"download\" href=\"" + WebInfoDataService.GetInfoByAll(link).Data + "\"", html);
        }

        [Fact]
        public async Task RankingPageListsTheTopTenWithTheGoldTable()
        {
            var html = await (await Get("/Home/Ranking")).Content.ReadAsStringAsync();

            Assert.Contains("<tr><td>1</td><td>S3</td><td>Ivo</td>", html);
            Assert.Contains("<tr><td>10</td>", html);
            Assert.Contains("<td>White Crane</td><td>Ivo</td><td>250000</td>", html);
        }

        [Fact]
        public async Task FailingActionShowsTheErrorView()
        {
            // Without the gold list from the game API, RankingData's view gets no list and fails.
            var gold = Path.Combine(Site.Root, "stubs/gameapi/gold/2026-12-01_2026-12-31.json");
            // The file is renamed rather than deleted. The finally block renames it back even when
            // an assertion fails, so later tests that read it still find it.
            File.Move(gold, gold + ".away");
            try
            {
                var response = await Get("/Home/RankingData");
                var html = await response.Content.ReadAsStringAsync();

                Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
                Assert.Contains("<h1>Error</h1>", html);
                // The error view must not show exception details.
                Assert.DoesNotContain("Exception", html);
            }
            finally
            {
                File.Move(gold + ".away", gold);
            }
        }
    }
}
