/*
 * Serves the home and ranking pages. Index and Ranking set SEO defaults through RenderSeo, and
 * Ranking passes data from GameAPiService.RankData to its view.
 */
using System;
using System.Web;
using System.Web.Mvc;
using WebGame.Models;
using WebGame.Lib;
using Utils;
using WebGame.Services;

namespace CommonPage.Controllers
{
    public class HomeController : BaseController
    {
        // GET: /Home/
        public ActionResult Index()
        {
            RenderSeo();
            return View();
        }
        public ActionResult Ranking()
        {
            var data = GameAPiService.RankData(1, 49);
            RenderSeo();
            return View(data);
        }
        public ActionResult RankingData()
        {
            // Returns only a partial view, so RenderSeo is not called here.
            var data = GameAPiService.GetTopGoldAllSever();
            return PartialView(data);
        }
    }
}
