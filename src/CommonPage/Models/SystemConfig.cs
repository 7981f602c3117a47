namespace CommonPage.Models
{
    /// <summary>
    /// One site setting: a named value such as WebTitle or APK_URL.
    /// </summary>
    public class SystemConfig
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
    }
}
