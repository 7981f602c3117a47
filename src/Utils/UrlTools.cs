using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace Utils
{
    public class UrlTools
    {
        static readonly string[] MobileMarkers = { "iphone", "ipad", "ipod", "android", "mobile" };

        /// <summary>
        /// True when the current request's user agent names a phone or a tablet.
        /// </summary>
        public static bool CheckMobile()
        {
            string ua = (HttpContext.Current.Request.UserAgent ?? string.Empty).ToLower();
            return MobileMarkers.Any(ua.Contains);
        }

        /// <summary>
        /// HTTP GET of the url; returns the body as text.
        /// </summary>
        public static string CallUrl(string url)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }
    }
}
