/*
 * Base MVC controller for the site's pages. On initialization it puts the current domain and a
 * mobile-detection flag into ViewBag. RenderSeo fills ViewBag's SEO fields from its arguments, or
 * from the cached site configuration when an argument is empty, and derived actions call it before
 * returning a view.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Utils;
using Utils.CacheProvider;
using H3.Core;
using CommonPage.DAL;
using WebGame.Lib;
using WebGame.Models;

namespace CommonPage.Controllers
{
    public class BaseController : Controller
    {
        public bool IsMobile;
        /// <summary>
        /// Runs before any action method, so IsMobile and the ViewBag values are already set when
        /// an action runs; base.Initialize is called first so the controller context exists.
        /// </summary>
        protected override void Initialize(RequestContext requestContext)
        {
            base.Initialize(requestContext);

            ViewBag.UrlDomain = LibUtil.CurrentDomain;
            IsMobile = UrlTools.CheckMobile();
            ViewBag.IsMobile = IsMobile;
        }
        /// <summary>
        /// Each null or empty argument is replaced by a named config entry; content falls back to
        /// WebDescription, the same entry as description. For example, RenderSeo("Ranking") keeps
        /// the title and takes the rest from configuration.
        /// </summary>
        protected void RenderSeo(string title = "", string description = "", string keyword = "", string content = "", string image = "")
        {
            var listCfg = WebInfoDataService.GetAll();
            if (string.IsNullOrEmpty(title))
            {
                title = listCfg.GetDataConfig("WebTitle");
            }
            if (string.IsNullOrEmpty(description))
            {
                description = listCfg.GetDataConfig("WebDescription");
            }
            if (string.IsNullOrEmpty(keyword))
            {
                keyword = listCfg.GetDataConfig("WebKeywords");
            }
            if (string.IsNullOrEmpty(content))
            {
                content = listCfg.GetDataConfig("WebDescription");
            }
            if (string.IsNullOrEmpty(image))
            {
                image = listCfg.GetDataConfig("WebImage");
            }
            ViewBag.Title = Seo.ConvertTitle(title);
            ViewBag.Description = Seo.ConvertDesc(description);
            ViewBag.Keyword = Seo.ConvertKeyword(keyword);
            ViewBag.Content = (string.IsNullOrEmpty(content)) ? Seo.ConvertDesc(description) : content;
            // The URL is not a parameter; it always comes from the current request.
            ViewBag.Url = Seo.ConvertUrl(Request.Url.ToString());
            ViewBag.Image = Seo.ConvertImage(image);

        }
    }
}
