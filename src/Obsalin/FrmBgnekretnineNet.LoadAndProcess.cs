/*
 * Partial form code that prepares the data list and the embedded browser, then runs one scraping
 * step. InitDataAndBrowser loads the list, waits for the Browser object to exist and initialises
 * it. AskTodo pauses for a random configured interval, checks the page for the "Nekretnine" menu
 * link, fetches the target list and moves on to details or stops. Both methods are async void, so
 * each catches its own exceptions and logs the last debug point reached.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement

namespace Obsalin
{
    public partial class FrmBgnekretnineNet : FrmWithCallBack
    {
 
        private async void InitDataAndBrowser()
        {
            int debugInt = 0;
            try
            {
                debugInt = 1;
                await SetDataList(false);
                debugInt = 2;
                // Polls every 100 ms, at most 10000 / 100 = 100 times, so it waits about 10
                // seconds for Browser to be assigned.
                int timeout = 10000;
                int counter = 0;
                while (counter < timeout / 100)
                {
                    if (Browser is not null) break;
                    await Task.Delay(100);
                    counter++;
                }

                debugInt = 3;
                await Browser.InitBrowser();
            }
            catch (Exception ex)
            {
                AddLog(string.Format("Debug point {0}, {1}", debugInt, ex.Message),
                    "LoadData", true);
            }
        }

        private async void AskTodo()
        {
            int debugInt = 0;
            try
            {
                debugInt = 1;
                Session.LastProcess = "OnMyselfAgenda";
                debugInt = 2;
                // The random value is used as seconds, since it is multiplied by 1000 for
                // Task.Delay.
                int menuDelay = new RandomGenerator().RandomNumber(Session.Cfg.IntervalListMin, Session.Cfg.IntervalListMax);
                ShowWaiting(menuDelay);
                await Task.Delay(menuDelay * 1000);
                debugInt = 6;
                var ele = await WebView2Helper.FindElementSafe(Driver, "//li[@class='nav-item']//a[contains(text(),'Nekretnine')]", true);
                // A missing menu link means the expected page is not loaded, so scraping stops and
                // the user is warned.
                if (ele is null)
                {
                    debugInt = 7;
                    StopScrape();
                    AddLog(Sunny.UI.BaseConfig<CT>.Current.NoResultStop, "Ne nalazim Nekretinine", true);
                    this.ShowWarningDialog(Sunny.UI.BaseConfig<CT>.Current.NoResultStop, true);
                    return;
                }

                debugInt = 7;
                await GetList();
                debugInt = 8;
                if (Session.Targets.Count > 0)
                {
                    // Processing may have been stopped while GetList ran; in that case details are
                    // not fetched.
                    if (Session.IsProcessing == false) return;
                    GetDetail();
                }
                else
                {
                    Session.IsStopScroll = true;
                    AddLog(Sunny.UI.BaseConfig<CT>.Current.NoResultStop, "Nema rezultata", true);
                    StopScrape();
                }
            }
            catch (Exception ex)
            {
                AddLog(string.Format("Debug point {0}, {1}", debugInt, ex.Message),
                    "ProcessData", true);
                StopScrape();
            }
        }
    }
}
