using System.Web;

namespace Utils
{
    public class XUtils
    {
        /// <summary>
        /// The address of the client of the current request.
        /// </summary>
        public static string GetClientIP()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }
    }
}
