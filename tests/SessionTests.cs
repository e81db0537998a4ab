/*
 * Starts the plug-in three times on one account and HostMenu. The first run saves into the host's
 * list, the second start finds its session unfinished and resumes it, and the third is answered No
 * and starts clean. Each start's question dialog is answered through Ui.When, armed before the
 * start.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Shared;
using Xunit;

namespace Tests
{
    public class SessionTests
    {
        [Fact]
        public void ResultsReachTheHostListsAndARunCutShortIsResumedOrDropped() => Ui.Run(ui =>
        {
            var account = Ui.NewAccount();
            var host = new HostMenu();
            var listId = host.AddList(account, "Leads");
            // Seeding URL 101 makes that listing an update, since SaveLeads replaces a lead with
            // the same URL: 4 inserted, 1 updated, 0 ignored.
            host.SaveLeads(account, listId, new List<Lead> { new() { Url = "https://600subotica.rs/bgnekretnine/sr/oglas/101" } });
            var first = ui.Start(account, host);
            var form = first.FrmPlugin;
            form.Session.Cfg.IntervalListMin = form.Session.Cfg.IntervalListMax = 0;
            form.SaveToList.Nodes[0].Checked = true;
            form.BtnProses.PerformClick();
            Ui.Until(() => form.Session.JmlInsert + form.Session.JmlUpdate == 5);
            Assert.Equal(new[] { 4, 1, 0 }, new[] { form.Session.JmlInsert, form.Session.JmlUpdate, form.Session.JmlIgnored });
            Assert.Equal(string.Format(CT.Current.SavedCounts, 4, 1, 0), host.Info);
            Ui.Pump(2500);
            // The next start reports this as an unfinished session, because the plug-in is stopped
            // here rather than the run.
            first.Stop();

            string asked = null;
            Ui.When(f => f.Text == FrmWithCallBack.WARNING, f => { asked = f.Controls[0].Text; f.DialogResult = DialogResult.Yes; });
            var second = ui.Start(account, host);
            var resumed = second.FrmPlugin;
            Assert.Equal(CT.Current.SessionNotCompleted.Replace("{name}", "Bgnekretnine"), asked);
            Assert.True(resumed.BtnContinue.Visible);
            Assert.Equal(5, resumed.Result.Datas.Count);
            Assert.True(resumed.SaveToList.Nodes[0].Checked);
            // Continue goes straight back into processing, to the step named proses.
            resumed.BtnContinue.PerformClick();
            Assert.Equal("proses", resumed.Session.LastProcess);
            Assert.True(resumed.Session.IsProcessing);
            Assert.Equal("Stop", resumed.BtnProses.Text);
            second.Stop();

            // Answering No drops the session.
            Ui.When(f => f.Text == FrmWithCallBack.WARNING, f => f.DialogResult = DialogResult.No);
            var clean = ui.Start(account, host).FrmPlugin;
            Assert.False(clean.BtnContinue.Visible);
            Assert.Empty(clean.Result.Datas);
            Assert.False(clean.Session.IsProcessing);
        });
    }
}
