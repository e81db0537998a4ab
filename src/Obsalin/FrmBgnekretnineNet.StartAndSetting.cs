/*
 * Starts a session on this form and handles its settings dialog. Start either resumes the stored
 * session, rebinding its logs and results to the Log and Result views, or clears the session
 * state. In both cases it then enables timerSaveSetting and initializes the browser driver. The
 * settings handler saves the session after a confirmed dialog and rebuilds the browser only when
 * Session.Cfg.FilterUrls has changed.
 */
using System;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmBgnekretnineNet : FrmWithCallBack
    {
        #region Start Session
        /// <summary>
        /// The resume-or-reset branch runs only while IsLastSessionNotCompleted is set. The flag is
        /// cleared before the prompt, so a later call does not prompt again unless the flag is set
        /// again.
        /// </summary>
        internal async void Start()
        {
            // Enable buttons
            BtnProses.Enabled = true;
            BtnActions.Enabled = true;

            // Log
            AddLog(BaseConfig<CT>.Current.ReadyToStart, Module1.SERT("략랒랚랓", 1282127868), true);

            // If Last Session Not Completed
            if (IsLastSessionNotCompleted)
            {
                // Reset 
                IsLastSessionNotCompleted = false;

                // Ask dialog
                if (ShowAskDialog(WARNING, BaseConfig<CT>.Current.SessionNotCompleted.Replace("{name}", ToolName), style: UIStyle.Orange, addLog: true))
                {
                    // Enabled Continue Button
                    BtnContinue.Visible = true;

                    // Get Logs
                    Log.Datas = Session.Logs;
                    Log.AdaPerubahan = true;

                    // Get Result
                    Result.Datas = Session.Results;
                    Result.AdaPerubahan = true;

                    // Log
                    FrmMenu.AddInfo(Account, Result.Datas.Count.ToString());

                    // Start Timer Save Session
                    timerSaveSetting.Enabled = true;

                    // Init Driver
                    await Browser.InitDriver();

                    // Returning here skips the reset below, so the stored Page, ScrollKe and
                    // Targets are kept for BtnContinue.
                    return;
                }
                // Continue
                else
                {
                    BtnContinue.Visible = false;
                }

                // Setup Session
                Session.Page = 1;
                // Paging and scroll position restart at 1, and both flags are cleared before the
                // lists are emptied.
                Session.ScrollKe = 1;
                Session.IsProcessing = false;
                Session.IsStopScroll = false;
                Session.Targets = [];
                Session.Logs = [];
                Session.Results = [];

                // Get Logs
                Log.Datas = Session.Logs;
                // The views are rebound to the emptied session lists, so they stop showing what
                // they held before.
                Log.AdaPerubahan = true;

                // Get Result
                Result.Datas = Session.Results;
                Result.AdaPerubahan = true;

                // Last Update
                Session.LastUpdate = DateTime.UtcNow;

                // Start Timer Save Session
                timerSaveSetting.Enabled = true;

                // Init Driver
                await Browser.InitDriver();
            }
        }
        #endregion

        #region "Setting"

        private async void BtnSetting_Click(object sender, EventArgs e)
        {
            // The filter value is captured before the dialog so it can be compared with the value
            // after saving.
            var cfg1 = Session.Cfg.FilterUrls;
            using var frm = new FrmBgnekretnineNetSetting(Session);

            frm.Render();
            frm.ShowDialog();

            if (frm.IsOK)
            {
                // Save to Session
                SaveSession(true);

                var cfg2 = Session.Cfg.FilterUrls;

                // Reset?
                if (cfg1 != cfg2)
                {
                    // A changed filter value disposes the driver and browser and builds a new one.
                    // Other setting changes keep the running browser.
                    Driver?.DisposeAsync();
                    Browser?.DisposeBrowser();

                    SetupBrowser();

                    await Browser.InitBrowser();
                }
            }
        }
        #endregion
    }
}
