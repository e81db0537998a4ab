/*
 * Starts a scrape run when the process button is pressed. It checks that a list is selected,
 * copies the form's category, limit and options into Session, clears the log, results and targets,
 * locks the inputs and resets the page, scroll and counters. It then starts the save timers, saves
 * the session, waits for the browser driver and hands off to btnStart_Click. Any exception is
 * logged with the last step reached and the run is ended through StopScrape.
 */
using AngleSharp.Dom;
using AngleSharp;
using Sunny.UI;
using System.Windows.Forms;
using System;
using System.Linq;
using Newtonsoft.Json;
using Obsalin.Shared;

namespace Obsalin
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public partial class FrmBgnekretnineNet : FrmWithCallBack
    {
        private async void btnProses_Click()
        {
            // Step marker written into the error log, so a failure can be traced to the block it
            // happened in.
            int lastProcess = 0;
            try
            {
                lastProcess = 1;
                if (string.IsNullOrEmpty(SaveToList.Text))
                {
                    ShowWarningDialog(CT.Current.SelectListBeforeStart, false);
                    // Returns before the button is disabled, so the form stays usable when no list
                    // is selected.
                    return;
                }
                lastProcess = 2;
                this.BtnProses.Enabled = false;

                lastProcess = 3;
                Session.Category = Category.Text;
                // Convert.ToInt32 throws on non-numeric text, which lands in the catch with step 3
                // logged.
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                Session.IsDebug = IsDebug.Checked;
                Session.IsLoadImage = IsLoadImages.Checked;
                lastProcess = 4;
                Session.LastProcess = "";
                AddLog(CT.Current.Starting, "START", true);

                FrmMenu.MuatSettingList(Account, "");
                Log.ClearData();
                Result.ClearData();
                Session.Targets.Clear();
                // A limit of 0 becomes 1000000, which acts as no limit, and TargetLimit is read
                // again below so it gets this value instead of 0.
                if (LimitResults.Text == "0") { LimitResults.Text = "1000000"; }
                Session.SearchKeyword = "";
                Session.Category = Category.Text;
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                // Both lists come from the same checked nodes in the same order, Name here and
                // Text next, so they line up by index.
                Session.ListIds = TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Name).ToList();
                Session.ListIdsStr = TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Text).ToList();
                Session.IsDebug = IsDebug.Checked;

                this.Category.Enabled = false;
                this.LimitResults.Enabled = false;
                this.SaveToList.Enabled = false;
                this.BtnAddList.Enabled = false;
                this.BtnRefreshList.Enabled = false;
                this.BtnOtherOptions.Enabled = false;
                this.BtnActions.Enabled = false;

                this.Progres.Visible = false;
                this.BtnExportToExcel.Visible = (Result.Datas.Count > 0);
                Session.Page = 1;
                Session.ScrollKe = 1;
                Session.IsProcessing = true;
                Session.IsStopScroll = false;
                this.BtnProses.Text = CT.Current.Stop;
                Session.JmlInsert = 0;
                Session.JmlUpdate = 0;
                Session.JmlIgnored = 0;

                lastProcess = 5;
                this.timerSaveSetting.Enabled = true;
                this.timerSaveToDb.Enabled = true;
                Session.LastUpdate = DateTime.UtcNow;

                SaveSession(false);

                lastProcess = 6;
                await Browser.InitDriver("");
                // Re-enabled only once the driver is ready, now showing Stop.
                this.BtnProses.Enabled = true;
                btnStart_Click(this, EventArgs.Empty);
                StartDelay.Enabled = true;
            }
            catch (Exception ex)
            {
                AddLog(lastProcess + "\n" + ex.Message, "ERROR Btn Click", true);
                StopScrape();
            }
        }
    }
}
