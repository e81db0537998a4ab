// Stand-in for the host library's base form of browser plug-ins: the browser plumbing that its forms
// call on themselves (scripts, waits, clicks, page source, dialogs), over the browser stand-in.
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin.Web;
using Sunny.UI;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public class FrmWithCallBack : Form
    {
        public const string WARNING = "Warning";

        private int scripts;

        public WebView2Browser Browser { get; protected set; }

        public WebView2DevToolsContext Driver => Browser?.Driver;

        /// <summary>The page's HTML as last read, after a load or a script.</summary>
        public string PageSource => Browser?.Html ?? "";

        /// <summary>Runs action on the form's thread.</summary>
        public void _(Action action)
        {
            if (InvokeRequired) Invoke(action); else action();
        }

        /// <summary>Runs action, logging instead of throwing.</summary>
        public void __(Action action)
        {
            try { action(); }
            catch (Exception ex) { App.Debug(ex.Message, Name); }
        }

        /// <summary>Runs js in the page, then callback; the form counts as busy until both are done.</summary>
        public async void ExecuteScript(string js, Action callback = null)
        {
            scripts++;
            try
            {
                if (Browser != null) await Browser.ExecuteScriptAsync(js);
                callback?.Invoke();
            }
            finally { scripts--; }
        }

        /// <summary>The script's result as JSON text, or null, whatever the page is doing.</summary>
        public async Task<object> BrowserExecuteScriptWhatsoeverAsync(string js)
        {
            var result = Browser == null ? null : await Browser.ExecuteScriptAsync(js);
            return result == "null" ? null : result;
        }

        /// <summary>Waits until no page load or script is running, runs action and waits again; false after 30 s.</summary>
        public async Task<bool> WaitWhileBusy(string name, Action action = null)
        {
            if (!await Idle(name)) return false;
            action?.Invoke();
            return await Idle(name);
        }

        private async Task<bool> Idle(string name)
        {
            await Task.Delay(500);
            for (int i = 0; i < 300; i++)
            {
                if (Browser != null && scripts == 0 && !Browser.IsBusy) return true;
                await Task.Delay(100);
            }
            App.Debug("still busy after 30 s", name);
            return false;
        }

        /// <summary>The page's window[name] as text once it is set; null when it stays unset for a second.</summary>
        public async Task<string> WaitUntilVarNotNull(string name)
        {
            for (int i = 0; i < 10; i++)
            {
                var value = (string)await BrowserExecuteScriptWhatsoeverAsync("window." + name);
                if (value != null) return Useful.UnescapeJson(value);
                await Task.Delay(100);
            }
            return null;
        }

        public void ClickElement(string js, string description)
        {
            App.Debug(description, Name);
            ExecuteScript(js);
        }

        /// <summary>Clicks the page's link to href when the page has one.</summary>
        public void ClickElementWhenExists(string href) =>
            ExecuteScript($"[...document.links].find(a => a.href == {JsonConvert.SerializeObject(href)})?.click();");

        public void SetProps(string target, string name, string value) =>
            ExecuteScript($"{target} = {target} || {{}}; {target}[{JsonConvert.SerializeObject(name)}] = {JsonConvert.SerializeObject(value)};");

        public void SetFlag(string name) => ExecuteScript($"window[{JsonConvert.SerializeObject(name)}] = true;");

        public bool ShowAskDialog(string title, string text, UIStyle style = UIStyle.Blue, bool addLog = false) =>
            Dialog(title, text, addLog, DialogResult.No, DialogResult.Yes) == DialogResult.Yes;

        public void ShowWarningDialog(string text, bool addLog) => Dialog(WARNING, text, addLog, DialogResult.OK);

        private static DialogResult Dialog(string title, string text, bool addLog, params DialogResult[] answers)
        {
            if (addLog) App.Debug(text, title);
            using var form = new Form { Text = title, Width = 420, Height = 180 };
            form.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill });
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            foreach (var answer in answers) bar.Controls.Add(new Button { Text = answer.ToString(), DialogResult = answer });
            form.Controls.Add(bar);
            return form.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Browser?.DisposeBrowser();
            base.Dispose(disposing);
        }
    }
}
