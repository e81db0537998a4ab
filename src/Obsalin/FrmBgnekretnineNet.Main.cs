/*
 * Drives the plug-in form that collects property listings for a chosen city. The constructor loads
 * the saved session, or a fresh one, from a JSON file named for the tool and account. It then
 * builds the controls and binds the log and result grids to the session's lists. Listings read
 * from the page arrive as JSON in SaveItData.SavingLinks, which turns new URLs into targets and
 * result rows until the session limit stops the run. A timer hands results not yet saved to the
 * host menu for each checked list and adds up the counts the host returns. The session is the
 * shared state, and SaveSession writes it back whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Mapster;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obsalin.Shared;
using Obsalin.Web;

namespace Obsalin
{
    public partial class FrmBgnekretnineNet
    {
        internal readonly Account Account;
        /// <summary>
        /// The host menu is bound late, so its members (MuatSettingList, AddList, SaveLeads,
        /// AddInfo) are resolved only when a call runs, and a mismatch fails there.
        /// </summary>
        internal readonly dynamic FrmMenu;
        internal AppSession Session;
        /// <summary>
        /// Read from the loaded session before anything changes it, so it tells whether the last
        /// run ended while still processing.
        /// </summary>
        internal bool IsLastSessionNotCompleted;
        internal readonly HardWork HardWork = new();
        private readonly HashSet<Lead> savedToDb = new();
        private bool isScrolling;

        internal string ToolName => "Bgnekretnine";
        private string UrlUtama => "https://600subotica.rs/bgnekretnine/sr/";
        private string ExitApp => "window.stop();";
        private string while_loading_get_data => "Loading the listings...";
        private string load_is_complete => "Listings loaded";
        private string JumlahHasilTidakSesuaiDenganHasilDiMesin => "The results saved do not match the results on the page";
        private string design_for_suit_plz => "The page design may have changed";

        /// <summary>
        /// Keys match the Category combo's items, so GetCategoryId finds the selected city; "Novi
        /// Sad" gives "2".
        /// </summary>
        private static readonly Dictionary<string, string> Cities = new() { ["Subotica"] = "1", ["Novi Sad"] = "2" };

        /// <summary>Returns the page's listings as JSON (DataList's fields) and sets window.NEXT_LINK.</summary>
        private string MainJsCode => @"(function () {
  var next = document.querySelector('.nav-pagination li:last-child a');
  window.NEXT_LINK = next ? next.href : location.href;
  return JSON.stringify(Array.from(document.querySelectorAll('.property-list > *'), function (item) {
    var link = item.querySelector('a'), title = item.querySelector('.title'), place = item.querySelector('.location');
    return { Name: (title || link).textContent.trim(), Url: link.href, Location: place ? place.textContent.trim() : '' };
  }));
})()";

        /// <summary>
        /// One file per tool and account beside the program; Code demo and Id 1 give
        /// Bgnekretnine-demo-1.session.json.
        /// </summary>
        private string SessionFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"{ToolName}-{Account.Code}-{Account.Id}.session.json");

        public FrmBgnekretnineNet(Account account, dynamic frmMenu)
        {
            Account = account;
            FrmMenu = frmMenu;
            // The session must exist before InitializeComponent, since the grids are bound to its
            // lists right after the controls are made.
            Session = File.Exists(SessionFile)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile))
                : new AppSession(account.Code, ToolName, new AppSettings());
            IsLastSessionNotCompleted = Session.IsProcessing;
            InitializeComponent();
            Log.Datas = Session.Logs;
            Result.Datas = Session.Results;
            // A saved city the combo doesn't hold gives a negative index, which Math.Max turns
            // into 0, the first city.
            Category.SelectedIndex = Math.Max(0, Category.FindStringExact(Session.Category));
            LimitResults.Text = Session.TargetLimit.ToString();
            TranslateForm();
            InitOtherComponents();
            SetupBrowser();
            InitDataAndBrowser();
        }

        internal void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
        }

        /// <summary>
        /// A city missing from Cities makes the indexer throw KeyNotFoundException.
        /// </summary>
        private string GetCategoryId(string city) => Cities[city];

        private void InvokeScript() => ExecuteScript("document.querySelector('._callLoad').click();");

        private void SetupBrowser()
        {
            Browser = new WebView2Browser();
            InitFilterUrl();
        }

        private Task SetDataList(bool withRefs)
        {
            // With withRefs the ticks now in the tree survive the rebuild; otherwise the session's
            // saved list ids decide them.
            var checkedIds = withRefs
                ? TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Name).ToList()
                : Session.ListIds;
            Dictionary<string, string> lists = FrmMenu.MuatSettingList(Account, "");
            // The tree is refilled from the host's answer. A ticked id the host no longer returns
            // is dropped. Each node's Name is the list id and its text is the list name.
            SaveToList.Nodes.Clear();
            foreach (var list in lists) SaveToList.Nodes.Add(list.Key, list.Value).Checked = checkedIds.Contains(list.Key);
            return Task.CompletedTask;
        }

        private void SaveSession(bool addLog)
        {
            // Overwrites the whole file; timerSaveSetting calls this with addLog false.
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, Formatting.Indented));
            if (addLog) AddLog(CT.Current.SessionSaved, "SAVE", true);
        }

        private void AddLog(string message, string type, bool refresh)
        {
            Log.Datas.Add(new Obsalin.Log { Time = DateTime.Now, Type = type, Message = message });
            // The |= keeps a refresh already asked for, so a call with refresh false never clears
            // it.
            Log.AdaPerubahan |= refresh;
        }

        private void WriteLog(string message) => AddLog(message, ToolName, true);

        private void ShowWaiting(int seconds)
        {
            Waiting.Text = seconds.ToString();
            Waiting.Visible = true;
            TimerWaiting.Start();
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            // Counts down one per tick: ShowWaiting(3) shows 2, 1, then 0 and stops on the third
            // tick. The label must hold a whole number, or int.Parse throws.
            int left = int.Parse(Waiting.Text) - 1;
            Waiting.Text = left.ToString();
            if (left <= 0) StopWaiting();
        }

        /// <summary>Ends the run and lets the driver go.</summary>
        private void StopAndDisposeDriver()
        {
            Driver?.DisposeAsync();
            StopScrape();
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            if (Session.IsProcessing) StopScrape(); else btnProses_Click();
        }

        private void StartDelay_Tick(object sender, EventArgs e)
        {
            // Disabled first so the delay fires once; the question is asked only while the session
            // is still processing.
            StartDelay.Enabled = false;
            if (Session.IsProcessing) AskTodo();
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            // Set before btnStart_Click so that the start already sees it.
            Session.LastProcess = "proses";
            btnStart_Click(sender, e);
            InitOtherComponents();
        }

        private void BtnAddList_Click(object sender, EventArgs e)
        {
            var name = Microsoft.VisualBasic.Interaction.InputBox(CT.Current.NewListName, ToolName);
            // InputBox gives an empty string on Cancel too, and then no list is added.
            if (name == "") return;
            FrmMenu.AddList(Account, name);
            LoadDataListWithRefs();
        }

        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            var file = Path.GetFullPath($"{ToolName}-{DateTime.Now:yyyyMMdd-HHmmss}.csv");
            // Every field is quoted, with inner quotes doubled and null written empty, so Ab"c
            // becomes "Ab""c".
            var rows = Result.Datas.Select(l => string.Join(",", new[] { l.Name, l.Url, l.Location }.Select(v => "\"" + (v ?? "").Replace("\"", "\"\"") + "\"")));
            // The file goes to the current directory and is named to the second, so two exports in
            // the same second write to the same file.
            File.WriteAllLines(file, new[] { "Name,Url,Location" }.Concat(rows), Encoding.UTF8);
            AddLog(string.Format(CT.Current.ExportedTo, file), "EXPORT", true);
        }

        private async void MnClearCache_Click(object sender, EventArgs e)
        {
            await Browser.ClearBrowsingDataAsync();
            AddLog(CT.Current.CacheCleared, "CACHE", true);
        }

        /// <summary>Hands the results not yet saved to the host for each checked list and counts its answers.</summary>
        private void timerSaveToDb_Tick(object sender, EventArgs e)
        {
            // HashSet.Add is true only the first time it sees a lead, so each result passes once,
            // at the first tick after it appears; ToList runs the filter a single time.
            var leads = Result.Datas.Where(savedToDb.Add).ToList();
            if (leads.Count == 0) return;
            foreach (var listId in Session.ListIds)
            {
                // The three counts (insert, update, ignored) add up over all checked lists, so two
                // lists each answering 3, 1, 0 add 6, 2 and 0.
                int[] counts = FrmMenu.SaveLeads(Account, listId, leads);
                Session.JmlInsert += counts[0];
                Session.JmlUpdate += counts[1];
                Session.JmlIgnored += counts[2];
            }
            FrmMenu.AddInfo(Account, string.Format(CT.Current.SavedCounts, Session.JmlInsert, Session.JmlUpdate, Session.JmlIgnored));
        }

        internal static class SaveItData
        {
            /// <summary>Each new listing becomes a result and a target; the run stops at the session's limit.</summary>
            public static void SavingLinks(HardWork work, JToken json, FrmBgnekretnineNet form)
            {
                var session = form.Session;
                // Every listing is kept in work.Items and counted in linksOnPage. A listing
                // becomes a target and a result row, counted in linksOnMachine, only while
                // processing and only if its URL is not yet a target.
                foreach (var item in json.ToObject<List<DataList>>())
                {
                    work.Items.Add(item);
                    work.linksOnPage++;
                    if (!session.IsProcessing || session.Targets.Any(t => t.Url == item.Url)) continue;
                    session.Targets.Add(item.Adapt<LeadTarget>());
                    form.Result.Datas.Add(item.Adapt<Lead>());
                    work.linksOnMachine++;
                    // With TargetLimit 10 and nine targets, the tenth new listing brings Count to
                    // 10 and calls StopScrape; >= also stops a session already past its limit.
                    if (session.Targets.Count >= session.TargetLimit) form.StopScrape();
                }
                form.Result.AdaPerubahan = true;
            }
        }
    }
}
