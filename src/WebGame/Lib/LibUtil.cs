using System;
using System.Web;

namespace WebGame.Lib
{
    public class LibUtil
    {
        /// <summary>
        /// Scheme, host and port of the current request, e.g. http://127.0.0.1:8080
        /// </summary>
        public static string CurrentDomain
        {
            get { return HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority); }
        }
    }
}
