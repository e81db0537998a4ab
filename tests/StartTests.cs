/*
 * Plays the host's sequence through Ui.Start and checks the plug-in's name, its template, its
 * first state, ResetCount and Stop.
 */
using Obsalin;
using Obsalin.Shared;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void HostCreatesShowsStartsAndStopsThePlugin() => Ui.Run(ui =>
        {
            // Id 42 lets the name be checked as the account code, then something between, then the
            // id.
            var account = new Account { Code = Ui.NewAccount().Code, Id = 42 };
            var plugin = ui.Start(account, new HostMenu());
            var form = plugin.FrmPlugin;

            var name = plugin.Name();
            Assert.StartsWith(account.Code, name);
            Assert.EndsWith("42", name);
            Assert.True(name.Length > account.Code.Length + 2);
            // The template's first control is the plug-in form itself.
            Assert.Same(form, plugin.PluginForm().Controls[0]);
            Assert.True(form.BtnProses.Enabled);
            Assert.True(form.BtnActions.Enabled);
            Assert.Equal("Start", form.BtnProses.Text);
            Assert.Equal("Results", form.TabResult.Text);
            Assert.Contains(form.Log.Datas, l => l.Message == CT.Current.ReadyToStart);

            form.Session.JmlInsert = 3;
            form.Session.JmlUpdate = 2;
            // ResetCount zeroes all three counts.
            plugin.ResetCount();
            Assert.Equal(0, form.Session.JmlInsert + form.Session.JmlUpdate + form.Session.JmlIgnored);

            // Stop disposes the plug-in form.
            plugin.Stop();
            Assert.True(form.IsDisposed);
        });
    }
}
