/*
 * Builds a city listing URL from the chosen category and sends the embedded browser there, logging
 * any failure with the last step reached.
 */
using AngleSharp;
using System;
using Obsalin;
using Mapster;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmBgnekretnineNet : FrmWithCallBack
    {
        /// <summary>
        /// Callers cannot await this method, so SetDataList(true) finishes after it returns.
        /// </summary>
        private async void LoadDataListWithRefs()
        {
            await SetDataList(true);
        }

        private async void btnStart_Click(object sender, EventArgs e)
        {
            // The step counter goes into the error log to show which step threw.
            int chek = 0;
            try
            {
                chek = 1;
                Session.Category = Category.Text;
                chek = 2;
                string categoryId = GetCategoryId(Session.Category);
                chek = 3;
                string url = UrlUtama + "svi-oglasi/grad/" + categoryId;
                chek = 4;
                if (Browser == null)
                    return;
                // Any page still loading is stopped before the new navigation starts.
                Browser.WebView.Stop();
                await Browser.NavigateAndWaitAsync(url, 30000);
            }
            catch (Exception e2)
            {
                AddLog($@"{chek}: {e2.Message}", "ERROR", true);
            }
        }
    }
}
