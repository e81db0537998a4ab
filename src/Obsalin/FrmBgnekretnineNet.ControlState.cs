/*
 * Switches the form's controls between a running scrape and an idle state. InitOtherComponents
 * resumes a run when the session's last process is "proses": it locks the options, shows progress,
 * sets Stop as the button text, starts both save timers and calls GetDetail. StopScrape undoes
 * this, clears the processing flags, stamps the stop time and saves the session. UpdateProgres
 * moves the progress bar on by one per call.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Obsalin.Shared;
using Obsalin.Web;
using Newtonsoft.Json;
using Sunny.UI;

namespace Obsalin
{
  public partial class FrmBgnekretnineNet : FrmWithCallBack
  {
    private void InitOtherComponents()
    {
      BtnContinue.Visible = false;
      if (Session.LastProcess == "proses")
      {
        Category.Enabled = false;
        LimitResults.Enabled = false;
        SaveToList.Enabled = false;
        BtnOtherOptions.Enabled = false;
        BtnActions.Enabled = false;
        Progres.Visible = true;
        BtnExportToExcel.Visible = false;
        Session.IsProcessing = true;
        Session.IsStopScroll = true;
        BtnProses.Text = CT.Current.Stop;
        BtnProses.Enabled = true;
        timerSaveSetting.Enabled = true;
        timerSaveToDb.Enabled = true;
        GetDetail();
      }
    }

    private void StopWaiting()
    {
      TimerWaiting.Stop();
      Waiting.Visible = false;
    }

    private void InitFilterUrl()
    {
      if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
      {
        // StringSplitOptions.None keeps empty entries, so "a||b" or a trailing "|" passes empty
        // filter strings on.
        var filterUrls = Session.Cfg.FilterUrls.Split("|", StringSplitOptions.None);
        Browser.InitFilterUrl(filterUrls, CoreWebView2WebResourceContext.All);
      }
    }

    private void StopScrape()
    {
      Session.IsStopScroll = true;
      Session.IsProcessing = false;

      Category.Enabled = true;
      LimitResults.Enabled = true;
      SaveToList.Enabled = true;

      BtnAddList.Enabled = true;
      BtnRefreshList.Enabled = true;

      BtnOtherOptions.Enabled = true;
      BtnActions.Enabled = true;

      BtnProses.Text = CT.Current.Start;
      BtnProses.Enabled = true;
      Progres.Visible = false;
      // Export is offered only when at least one result row exists.
      BtnExportToExcel.Visible = Result.Datas.Count > 0;
      timerSaveSetting.Enabled = false;
      timerSaveToDb.Enabled = false;

      // The stamp is set before saving, so the saved session holds the stop time.
      Session.LastUpdate = DateTime.UtcNow;
      SaveSession(false);
    }

    private void UpdateProgres()
    {
      Progres.Value = Progres.Value + 1;
    }
  }
}
