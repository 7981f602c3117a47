using System;

namespace Utils.Logs
{
    /// <summary>
    /// Writes to standard error, which the host keeps as its log.
    /// </summary>
    public class Logger
    {
        public static void Error(Exception ex)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, ex);
        }
    }
}
