/*
 * Opens the setting dialog twice through BtnSetting, filling and reading its fields from Ui.When
 * handlers. OK stores the values into Session.Cfg, including a URL filter that the browser then
 * refuses. Reset shows the defaults, and Cancel keeps the stored values.
 */
using System.Windows.Forms;
using Obsalin;
using Xunit;

namespace Tests
{
    public class SettingTests
    {
        private const string Estates = "https://600subotica.rs/bgnekretnine/sr/estates";

        [Fact]
        public void OkStoresTheSettingsReopenShowsThemResetRestoresDefaultsFilterBlocksTheBrowser() => Ui.Run(ui =>
        {
            var form = ui.Started();
            Ui.When(f => f is FrmBgnekretnineNetSetting, f =>
            {
                // An empty field is stored as 5, and the trailing comma of the filter list is
                // dropped.
                Ui.Find(f, "IntervalListMin").Text = "";
                Ui.Find(f, "IntervalDetailMax").Text = "30";
                Ui.Find(f, "FilterUrls").Text = "*estates*,";
                // The password is not stored as typed, yet the dialog shows it back as typed.
                Ui.Find(f, "Password").Text = "secret";
                ((Button)Ui.Find(f, "btnOK")).PerformClick();
            });
            form.BtnSetting.PerformClick();
            var cfg = form.Session.Cfg;
            Assert.Equal(5, cfg.IntervalListMin);
            Assert.Equal(30, cfg.IntervalDetailMax);
            Assert.Equal("*estates*", cfg.FilterUrls);
            Assert.NotEqual("secret", cfg.Password);
            Assert.Contains(form.Log.Datas, l => l.Message == CT.Current.SessionSaved);

            // The estates URL matches *estates* and fails to load, while the city URL, which does
            // not match, loads.
            var blocked = form.Browser.NavigateAndWaitAsync(Estates, 30000);
            Ui.Until(() => blocked.IsCompleted);
            Assert.False(blocked.Result);
            var city = form.Browser.NavigateAndWaitAsync("https://600subotica.rs/bgnekretnine/sr/svi-oglasi/grad/1", 30000);
            Ui.Until(() => city.IsCompleted);
            Assert.True(city.Result);

            string password = null, preview = null, max = null, url = null;
            Ui.When(f => f is FrmBgnekretnineNetSetting, f =>
            {
                password = Ui.Find(f, "Password").Text;
                ((ComboBox)Ui.Find(f, "PhoneFormat")).SelectedIndex = 0;
                // With the first phone format, 381 · 385 previews as [+381]·[+385].
                Ui.Find(f, "FilterPhoneInitial").Text = "381 · 385";
                preview = Ui.Find(f, "FilterPhoneInitialInfo").Text;
                ((Button)Ui.Find(f, "BtnReset")).PerformClick();
                max = Ui.Find(f, "IntervalDetailMax").Text;
                url = Ui.Find(f, "FilterUrls").Text;
                ((Button)Ui.Find(f, "btnCancel")).PerformClick();
            });
            form.BtnSetting.PerformClick();
            Assert.Equal("secret", password);
            Assert.StartsWith("[+381]·[+385]", preview);
            Assert.Equal("15", max);
            Assert.Equal("", url);
            Assert.Equal(30, cfg.IntervalDetailMax);
        });
    }
}
