using System.Configuration;

namespace GameService.Core
{
    public class Config
    {
        /// <summary>
        /// The contest and login database: the "ConnectString" entry of the config.
        /// </summary>
        public static string ConnectString
        {
            get { return ConfigurationManager.ConnectionStrings["ConnectString"].ConnectionString; }
        }
    }
}
