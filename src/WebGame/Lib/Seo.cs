using System.Text.RegularExpressions;

namespace WebGame.Lib
{
    /// <summary>
    /// Text for the page's meta tags.
    /// </summary>
    public class Seo
    {
        public static string ConvertTitle(string text)
        {
            return PlainText(text);
        }

        public static string ConvertDesc(string text)
        {
            return PlainText(text);
        }

        public static string ConvertKeyword(string text)
        {
            return PlainText(text);
        }

        public static string ConvertUrl(string url)
        {
            return Absolute(url);
        }

        public static string ConvertImage(string url)
        {
            return Absolute(url);
        }

        /// <summary>
        /// HTML tags removed and white space collapsed; null gives "".
        /// </summary>
        private static string PlainText(string text)
        {
            if (text == null)
            {
                return "";
            }
            text = Regex.Replace(text, "<[^>]*>", " ");
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        /// <summary>
        /// A path of this site gets the current domain in front; anything else stays as it is.
        /// </summary>
        private static string Absolute(string url)
        {
            return url != null && url.StartsWith("/") ? LibUtil.CurrentDomain + url : url;
        }
    }
}
