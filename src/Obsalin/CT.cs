/*
 * Holds each text the forms show as a public field named after the control or message that uses
 * it. The forms read them through the inherited CT.Current, so English is only the default. Fields
 * holding a slot are meant for string.Format, except SessionNotCompleted. Its {name} is a named
 * token that string.Format cannot fill, so that text needs its own replacement.
 */
using Sunny.UI;

namespace Obsalin
{
    /// <summary>The forms' texts, in English; a CT.json beside the program replaces them.</summary>
    public class CT : BaseConfig<CT>
    {
        /// <summary>
        /// The Category combo holds city names, so its label reads City.
        /// </summary>
        public string Category = "City";
        public string LimitResults = "Limit results";
        public string Data = "Data";
        public string SaveToList = "Save to list";
        public string Options = "Options";
        public string IsDebug = "Debug";
        public string IsLoadImages = "Load images";
        public string Start = "Start";
        public string Stop = "Stop";
        public string Continue = "Continue";
        /// <summary>
        /// The export behind this label writes a CSV file.
        /// </summary>
        public string ExportToExcel = "Export";
        public string OtherOptions = "Other options";
        public string Actions = "Actions";
        public string ClearCache = "Clear cache";
        public string Test = "Test";
        public string Process = "Process";
        public string Results = "Results";
        public string Logs = "Logs";
        public string ReadyToStart = "Ready to start";
        public string SessionNotCompleted = "The last session of {name} was not completed. Continue it?";
        public string NoResultStop = "No results, stopped";
        public string SelectListBeforeStart = "Select a list to save to before starting";
        public string Starting = "Starting";
        public string Filters = "Filters";
        public string Login = "Login";
        public string Username = "Username";
        public string Password = "Password";
        public string IsSaveOnlyHasPhone = "Save only leads with a phone";
        public string Interval = "Interval";
        public string GetList = "Get list";
        public string GetDetail = "Get detail";
        public string NextPage = "Next page";
        public string Seconds = "seconds";
        public string FilterBlockedUrls = "Blocked URLs (patterns with *, separated by |)";
        public string ResetDefault = "Reset to default";
        /// <summary>
        /// The separator is a middle dot, not a comma.
        /// </summary>
        public string PhoneInitial = "Phone initials, separated by ·";
        public string SessionSaved = "Session saved";
        /// <summary>
        /// Filled in the order insert, update, ignored, the totals timerSaveToDb_Tick passes after
        /// each save.
        /// </summary>
        public string SavedCounts = "Inserted {0}, updated {1}, ignored {2}";
        /// <summary>
        /// Receives the full path of the written CSV file.
        /// </summary>
        public string ExportedTo = "Exported to {0}";
        /// <summary>
        /// The prompt of the input box that BtnAddList_Click shows.
        /// </summary>
        public string NewListName = "Name of the new list";
        /// <summary>
        /// Logged after MnClearCache_Click has cleared the browser.
        /// </summary>
        public string CacheCleared = "Cache and cookies cleared";
    }
}
