/*
 * Drives an embedded browser page of paged property listings and collects links from each page.
 * GetList clears the list area, runs MainJsCode, saves the parsed links into HardWork and clicks
 * the last pagination entry. ScrollAndNextPage repeats this until the pagination block shows a
 * 'preview' page or comes back empty. The two methods call each other: the loop awaits GetList,
 * and GetList calls the loop again without awaiting it. HardWork, the isScrolling flag and the
 * StartDelay timer are the state they share.
 */
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Io;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace Obsalin
{
    public partial class FrmBgnekretnineNet : FrmWithCallBack
    {
        /// <summary>
        /// Copies captions from CT.Current onto labels, checkboxes, buttons, menu items and tabs.
        /// Log and Result use null-conditional calls, so each is skipped when it is null.
        /// </summary>
        public void TranslateForm()
        {
            var TXT = CT.Current;
            this.LblCategory.Text = TXT.Category;
            this.LblLimitResults.Text = TXT.LimitResults;
            this.LblData.Text = TXT.Data;
            this.LblSaveToList.Text = TXT.SaveToList;
            this.LblOptions.Text = TXT.Options;
            this.IsDebug.Text = TXT.IsDebug;
            this.IsLoadImages.Text = TXT.IsLoadImages;
            this.BtnProses.Text = TXT.Start;
            this.BtnContinue.Text = TXT.Continue;
            this.BtnExportToExcel.Text = TXT.ExportToExcel;
            this.BtnOtherOptions.Text = TXT.OtherOptions;
            this.BtnActions.Text = TXT.Actions;
            this.MnClearCache.Text = TXT.ClearCache;
            this.MnTest.Text = TXT.Test;
            this.TabProcess.Text = TXT.Process;
            this.TabResult.Text = TXT.Results;
            this.TabLogs.Text = TXT.Logs;
            Log?.Translate();
            Result?.Translate();
        }
        /// <summary>
        /// Loops until a break: it stops only when the pagination block is found and is either a
        /// final "preview" page or empty. If the block is not found at all, it clicks onward and
        /// collects again. Only one loop runs at a time.
        /// </summary>
        public async void ScrollAndNextPage()
        {
            // A second call while the loop runs returns at once. The flag is cleared only when the
            // loop exits through one of its breaks.
            if (isScrolling) return;
            isScrolling = true;
            string NEXT_PAGE_SELECTOR = null;
            do
            {
                // The ref variable receives the outer HTML of the pagination block. It is reused
                // for the '._callLoad' lookup further down.
                if (Useful.TryToFindElement(this, ".nav-pagination", "outerhtml", ref NEXT_PAGE_SELECTOR))
                {
                    if (!string.IsNullOrEmpty(NEXT_PAGE_SELECTOR))
                    {
                        // A non-empty block containing 'preview' ends the run and brings back the
                        // normal buttons. The export button appears only when IsDebug is checked.
                        if (NEXT_PAGE_SELECTOR.Contains("preview"))
                        {
                            WriteLog($"Selesai");
                            this.BtnContinue.Visible = false;
                            this.BtnProses.Visible = true;
                            this.BtnActions.Visible = true;
                            this.BtnOtherOptions.Visible = true;
                            if (IsDebug.Checked) this.BtnExportToExcel.Visible = true;
                            break;
                        }
                    }
                    else
                    {
                        // A block that is found but empty ends the run with only the Continue
                        // button visible.
                        WriteLog($"Terperangkap di suatu link");
                        WriteLog($"Coba tekan tombol '{this.BtnContinue.Text}'");
                        this.BtnContinue.Visible = true;
                        this.BtnProses.Visible = false;
                        this.BtnActions.Visible = false;
                        this.BtnOtherOptions.Visible = false;
                        this.BtnExportToExcel.Visible = false;
                        break;
                    }
                }
                // Reached when the block is missing, or is present without 'preview'. The fixed
                // next-page URL is clicked and HardWork.Items is cleared before GetList collects
                // the new page.
                this.ClickElementWhenExists("https://600subotica.rs/bgnekretnine/sr/estates?bath=&bd=&condition=&date=&garage=&n_pages=1&pg=next&pg_lmt=9&pool=&purpose=0&rent=&s_item_id=0&s_item_lmt=9&s_item_price_to=0&sq=&surface_from=&surface_to=&type=0");
                HardWork.Items.Clear();
                // GetList rethrows when no pagination block exists. That exception is logged here
                // and ends the loop.
                try { await this.GetList(); }
                catch (Exception ex) { AddLog(ex.Message, "ScrollAndNextPage", true); break; }
                // The variable is seeded with the selector text before the lookup. A '._callLoad'
                // element with non-empty outer HTML sets NEXT_LINK to 'undefined' before the next
                // pass.
                NEXT_PAGE_SELECTOR = "._callLoad";
                if (Useful.TryToFindElement(this, "._callLoad", "outerhtml", ref NEXT_PAGE_SELECTOR))
                {
                    if (!string.IsNullOrEmpty(NEXT_PAGE_SELECTOR))
                    {
                        WriteLog($"Lanjut lihat listing selanjutnya...");
                        HardWork.NEXT_LINK = "undefined";
                    }
                }

            } while (true);
            isScrolling = false;
        }
        public async Task GetList()
        {
            __(() =>
            {
                SetFlag("start_collecting_links");
            });
            try
            {
                string RESULT;
                // The busy wait gets a callback that removes the loader's 'loader_section_loaded'
                // class and then empties '.property-list'. A false result returns without
                // collecting anything.
                if (!await this.WaitWhileBusy("GetList", () =>
                {
                    this.ExecuteScript($"document.querySelector('#loadingContainer .loading').classList.remove('loader_section_loaded');", () =>
                    {
                        this.ExecuteScript($"document.querySelector('.property-list').innerHTML = '';", InvokeScript);
                    });
                }))
                {
                    return;
                }
                HardWork.NamedMeasurements["CollectionBySearch"] = true;
                SetProps("window.__", "scrape_list_properties", this.PageSource);
                _(() => Z.Services.Toast.ShortInfo(this, while_loading_get_data));
                // The script result is cast to string. A null result, or text containing
                // 'undefined', returns before any link is saved.
                string json = (string)await this.BrowserExecuteScriptWhatsoeverAsync(MainJsCode);
                _(() => Z.Services.Toast.ShortInfo(this, load_is_complete));
                __(() =>
                {
                    HardWork.NEXT_LINK = null;
                });
                if (json is null) return;
                if (json.Contains("undefined")) return;
                json = Useful.UnescapeJson(json);
                string NEXT_PAGE_SELECTOR = null;
                // Polls NEXT_LINK at most five times. The first non-null answer ends polling:
                // 'undefined' returns, and the answer is stored only when it contains
                // '600.subotica'.
                for (int i = 0; i < 5; i++)
                {
                    RESULT = await this.WaitUntilVarNotNull("NEXT_LINK");
                    if (RESULT != null)
                    {
                        if (RESULT.Contains("undefined")) return;
                        if (RESULT.Contains("600.subotica"))
                        {
                            HardWork.NEXT_LINK = RESULT;
                        }
                        break;
                    }
                }
                string EMPTY_PAGE_SELECTOR = null;
                RESULT = null;
                // EMPTY wins over NEXT_NT. Both lookups always run, but the second sets RESULT
                // only while it is still null. So a page with both '.no-results' and a pagination
                // block is treated as empty.
                if (Useful.TryToFindElement(this, ".no-results", "outerhtml", ref EMPTY_PAGE_SELECTOR) && RESULT is null) RESULT = "EMPTY";
                if (Useful.TryToFindElement(this, ".nav-pagination li:last-child", "outerhtml", ref NEXT_PAGE_SELECTOR) && RESULT is null) RESULT = "NEXT_NT";
                if (!string.IsNullOrEmpty(RESULT))
                {
                    switch (RESULT)
                    {
                        case "NEXT_NT":
                            string IS_PREVIEW_PAGE = null;
                            if (Useful.TryToFindElement(this, ".nav-pagination li:last-child a", "href", ref IS_PREVIEW_PAGE))
                            {
                                // An href containing 'preview' on the last pagination link marks
                                // the final page. NEXT_LINK is cleared and the switch ends without
                                // saving or clicking.
                                if (IS_PREVIEW_PAGE.Contains("preview"))
                                {
                                    HardWork.NEXT_LINK = null;
                                    break;
                                }
                            }
                            // Otherwise the delay timer is armed at 5000, and the parsed JSON is
                            // saved into HardWork. The last pagination item then loses its active
                            // class before its anchor is clicked.
                            StartDelay.Interval = 5000;
                            StartDelay.Enabled = true;
                            var JsonParse = Z.Web.Json.Parse(json);
                            this.WriteLog($"Mengambil text links dari halaman (PAGE_SECRET)");
                            SaveItData.SavingLinks(HardWork, JsonParse, this);
                            this.ClickElement("document.querySelector('.nav-pagination li:last-child').classList.remove('active');", $"Goto next page (PAGE_SECRET)");
                            this.ClickElement($"document.querySelector('.nav-pagination li:last-child a').click();", $"Goto next page");
                            // This is not awaited because ScrollAndNextPage is async void, so
                            // GetList can finish while the next page is being handled. When the
                            // loop already runs, it goes on with the next page and none is added.
                            this.ScrollAndNextPage();
                            break;
                        case "EMPTY":
                            // With zero links on the page, the exit script runs directly.
                            // Otherwise the button is hidden and the driver stopped. The exit
                            // script's callback then shows linksOnPage against linksOnMachine,
                            // e.g. '(12 = 15)'.
                            if (HardWork.linksOnPage == 0)
                            {
                                this.ExecuteScript(ExitApp);
                            }
                            else
                            {
                                this.BtnOtherOptions.Visible = false;
                                this.StopAndDisposeDriver();
                                this.ExecuteScript(ExitApp, () =>
                                {
                                    this._(() =>
                                    {
                                        UIMessageTip.Show($"{this.JumlahHasilTidakSesuaiDenganHasilDiMesin} ({HardWork.linksOnPage} = {HardWork.linksOnMachine}){Environment.NewLine}{design_for_suit_plz}");
                                    });
                                });
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Looks for the pagination block again to decide how to handle the error.
                string NEXT_PAGE_SELECTOR = null;
                // Without a pagination block the error is rethrown around the original one.
                if (!Useful.TryToFindElement(this, ".nav-pagination", "outerhtml", ref NEXT_PAGE_SELECTOR)) throw new Exception($"System Error: {ex.Message}", ex);
                // With a pagination block present, the error is only logged. A 'preview' block
                // shows the export button, any other non-empty block stops the driver, and an
                // empty one does nothing more.
                AddLog(ex.Message, "GetList", true);
                if (!string.IsNullOrEmpty(NEXT_PAGE_SELECTOR))
                {
                    if (NEXT_PAGE_SELECTOR.Contains("preview"))
                    {
                        BtnExportToExcel.Visible = true;
                    }
                    else
                    {
                        StopAndDisposeDriver();
                    }
                }
            }
        }
        /// <summary>
        /// Callers cannot await this async void method. It ignores the busy wait's result, updates
        /// progress and runs MainJsCode. If a last pagination item exists, it clicks it and
        /// restarts the delay timer at 5000.
        /// </summary>
        public async void GetDetail()
        {
            string RESULT = null;
            await this.WaitWhileBusy("GetDetail");
            UpdateProgres();
            string json = (string)await this.BrowserExecuteScriptWhatsoeverAsync(MainJsCode);
            string NEXT_PAGE_SELECTOR = null;
            if (Useful.TryToFindElement(this, ".nav-pagination li:last-child", "outerhtml", ref NEXT_PAGE_SELECTOR)) RESULT = "NEXT";
            if (!string.IsNullOrEmpty(RESULT))
            {
                switch (RESULT)
                {
                    case "NEXT":
                        this.ClickElement("document.querySelector('.nav-pagination li:last-child').click();", "Next page");
                        StartDelay.Interval = 5000;
                        StartDelay.Enabled = true;
                        break;
                }
            }
        }
        /// <summary>
        /// The designer's components container is released only on explicit disposal. The base form
        /// then releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
