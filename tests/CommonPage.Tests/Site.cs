using System;
using System.IO;
using Xunit;

// The page tests move a stand-in file away for a moment; the other tests read it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonPage.Tests
{
    /// <summary>
    /// The site that deploy/start runs, and its files.
    /// </summary>
    static class Site
    {
        public const string Url = "http://127.0.0.1:8080";

        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        /// <summary>
        /// Points |DataDirectory| of the SQLite connection string at the site's App_Data, as the host does.
        /// </summary>
        public static void UseAppData()
        {
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(Root, "src/CommonPage/App_Data"));
        }
    }
}
