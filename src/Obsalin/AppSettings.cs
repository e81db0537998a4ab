/*
 * Holds the user's settings: login, phone filter and format, blocked URL patterns and three
 * min-max waiting intervals. On the settings form, the controls carry the same names as these
 * properties.
 */
namespace Obsalin
{
    public class AppSettings
    {
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";
        public bool IsSaveOnlyHasPhone { get; set; }
        public string PhoneFormat { get; set; } = "";
        public string FilterPhoneInitial { get; set; } = "";
        /// <summary>
        /// The defaults keep each pair's Min below its Max: 5-20, 2-10 and 3-15.
        /// </summary>
        public int IntervalListMin { get; set; } = 5;
        public int IntervalListMax { get; set; } = 20;
        public int IntervalNextPageMin { get; set; } = 2;
        public int IntervalNextPageMax { get; set; } = 10;
        public int IntervalDetailMin { get; set; } = 3;
        public int IntervalDetailMax { get; set; } = 15;
        public string FilterUrls { get; set; } = "";
    }
}
