// Stand-in for the host program and its shared library (the maker's, not to be had): the account,
// the plug-in contract, the template form, the host menu with its lead lists, the models, the grid
// control and the helpers this plug-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp.Html.Parser;
using Newtonsoft.Json;
using PuppeteerSharp;
using WebView2.DevTools.Dom;

namespace Obsalin.Shared
{
    public class Account
    {
        public string Code { get; set; }
        public int Id { get; set; }
    }

    public interface IPlugin2
    {
        string Name();
        FrmTemplate PluginForm();
        Task Start();
        void Stop();
        void ResetCount();
    }

    /// <summary>The host's window around a plug-in form.</summary>
    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, object frmMenu, Form pluginForm)
        {
            Text = account.Code;
            ClientSize = pluginForm.ClientSize;
            pluginForm.TopLevel = false;
            pluginForm.FormBorderStyle = FormBorderStyle.None;
            pluginForm.Dock = DockStyle.Fill;
            Controls.Add(pluginForm);
            pluginForm.Show();
        }
    }

    /// <summary>The host's menu: each account's lead lists, kept in memory, and the info line.</summary>
    public class HostMenu
    {
        private readonly Dictionary<string, Dictionary<string, string>> lists = new();
        private readonly Dictionary<string, List<Lead>> leads = new();

        public string Info { get; private set; } = "";

        /// <summary>The account's lists (id → name) whose names contain filter.</summary>
        public Dictionary<string, string> MuatSettingList(Account account, string filter) =>
            Lists(account).Where(l => l.Value.Contains(filter)).ToDictionary(l => l.Key, l => l.Value);

        public string AddList(Account account, string name)
        {
            var id = (leads.Count + 1).ToString();
            Lists(account)[id] = name;
            leads[id] = new List<Lead>();
            return id;
        }

        /// <summary>Saves into a list; answers how many were inserted, updated (same URL) and ignored (no URL or no such list).</summary>
        public int[] SaveLeads(Account account, string listId, List<Lead> items)
        {
            var counts = new int[3];
            foreach (var lead in items)
            {
                if (!Lists(account).ContainsKey(listId) || string.IsNullOrEmpty(lead.Url)) { counts[2]++; continue; }
                var list = leads[listId];
                int i = list.FindIndex(l => l.Url == lead.Url);
                if (i < 0) { list.Add(lead); counts[0]++; } else { list[i] = lead; counts[1]++; }
            }
            return counts;
        }

        public void AddInfo(Account account, string info)
        {
            Info = info;
            Console.WriteLine($"[{account.Code}] {info}");
        }

        private Dictionary<string, string> Lists(Account account) =>
            lists.TryGetValue(account.Code, out var l) ? l : lists[account.Code] = new Dictionary<string, string>();
    }
}

namespace Obsalin
{
    public static class App
    {
        public static readonly List<Form> TranslateForms = new();

        public static void Debug(string message, string source) => Console.Error.WriteLine($"[{source}] {message}");
    }

    public class Lead
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string Location { get; set; }
    }

    public class LeadTarget
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }

    public class Log
    {
        public DateTime Time { get; set; }
        public string Type { get; set; }
        public string Message { get; set; }
    }

    /// <summary>A grid over Datas; AdaPerubahan ("there are changes") has it redrawn on its next tick.</summary>
    public class GridControl<T> : DataGridView
    {
        private readonly Timer timer = new() { Interval = 500, Enabled = true };

        public List<T> Datas { get; set { field = value; AdaPerubahan = true; } } = new();
        public bool AdaPerubahan { get; set; }

        public GridControl()
        {
            ReadOnly = true;
            timer.Tick += (s, e) =>
            {
                if (!AdaPerubahan) return;
                AdaPerubahan = false;
                DataSource = null;
                DataSource = Datas;
            };
        }

        public void ClearData()
        {
            Datas.Clear();
            AdaPerubahan = true;
        }

        public void Translate()
        {
            foreach (DataGridViewColumn column in Columns) column.HeaderText = column.DataPropertyName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }

    public static class Useful
    {
        /// <summary>Looks selector up in the form's page source; value gets its outer HTML or the named attribute.</summary>
        public static bool TryToFindElement(FrmWithCallBack form, string selector, string attribute, ref string value)
        {
            var element = new HtmlParser().ParseDocument(form.PageSource).QuerySelector(selector);
            if (element == null) return false;
            value = attribute == "outerhtml" ? element.OuterHtml : element.GetAttribute(attribute);
            return true;
        }

        /// <summary>Undoes the JSON string quoting that ExecuteScriptAsync puts around a string result.</summary>
        public static string UnescapeJson(string json) =>
            json.StartsWith("\"") ? JsonConvert.DeserializeObject<string>(json) : json;
    }

    public static class TreeviewHelper
    {
        public static IEnumerable<TreeNode> Descendants(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Descendants(n.Nodes)));
    }

    public class RandomGenerator
    {
        private static readonly Random random = new();

        public int RandomNumber(int min, int max) => random.Next(min, max + 1);
    }

    public static class StringHelper
    {
        public static string Right(string text, int length) => text.Length <= length ? text : text.Substring(text.Length - length);

        public static string Left(string text, int length) => text.Length <= length ? text : text.Substring(0, length);

        /// <summary>The text from start, start included, up to end.</summary>
        public static string GetBetween(string text, string start, string end)
        {
            int from = text.IndexOf(start);
            if (from < 0) return "";
            int to = text.IndexOf(end, from + start.Length);
            return to < 0 ? "" : text.Substring(from, to - from);
        }
    }

    public static class WebView2Helper
    {
        /// <summary>The first element at xpath, or null; with wait it waits up to 10 s for one.</summary>
        public static async Task<IElementHandle> FindElementSafe(WebView2DevToolsContext driver, string xpath, bool wait)
        {
            try
            {
                var page = driver?.Page;
                if (page == null) return null;
                return wait
                    ? await page.WaitForSelectorAsync("xpath/" + xpath, new WaitForSelectorOptions { Timeout = 10000 })
                    : await page.QuerySelectorAsync("xpath/" + xpath);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
