/*
 * Clicks through whole runs on the shared UI thread: a full city run that is stopped and exported,
 * starts refused without a checked list or with a non-numeric limit, a city with no results, and a
 * results limit. Each form comes from Ui.Started, with one list and no list-page waits. Ui.Until
 * and Ui.Pump keep pumping messages so the run's awaits can go on.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Xunit;

namespace Tests
{
    public class RunTests
    {
        [Fact]
        public void StartCollectsTheCityListingsStopUnlocksExportWritesThem() => Ui.Run(ui =>
        {
            var form = ui.Started();
            // Checking the first node makes the account's only list the destination.
            form.SaveToList.Nodes[0].Checked = true;
            form.BtnProses.PerformClick();
            Ui.Until(() => form.Result.Datas.Count == 5);
            Assert.Equal("Stop", form.BtnProses.Text);
            Assert.False(form.Category.Enabled);
            // Only the last URL segment is compared, and it is sorted first, so the order in which
            // leads arrive does not matter.
            Assert.Equal(new[] { "101", "102", "103", "104", "105" }, form.Result.Datas.Select(l => l.Url.Split('/').Last()).OrderBy(u => u));
            Assert.Equal("Subotica, Palić", form.Result.Datas.Single(l => l.Url.EndsWith("102")).Location);
            Ui.Until(() => form.Log.Datas.Any(l => l.Message == "Selesai"));
            // Pumping 1.5 s more shows that the finish message is logged once and not again after
            // the run is over.
            Ui.Pump(1500);
            Assert.Single(form.Log.Datas, l => l.Message == "Selesai");

            // A second click, while the button reads Stop, ends the run and unlocks the category.
            form.BtnProses.PerformClick();
            Assert.False(form.Session.IsProcessing);
            Assert.True(form.Category.Enabled);
            Assert.Equal("Start", form.BtnProses.Text);

            form.BtnExportToExcel.PerformClick();
            // The export path is read back from the last log line, after its prefix.
            var file = form.Log.Datas.Last().Message.Substring("Exported to ".Length);
            var lines = File.ReadAllLines(file);
            Assert.Equal(6, lines.Length);
            Assert.Contains("\"Kuća sa dvorištem\",\"https://600subotica.rs/bgnekretnine/sr/oglas/102\",\"Subotica, Palić\"", lines);
        });

        [Fact]
        public void StartWithNoListCheckedOrABadLimitStartsNothing() => Ui.Run(ui =>
        {
            var form = ui.Started();
            string warned = null;
            // When must be armed before the click. The modal warning keeps PerformClick from
            // returning until OK closes it.
            Ui.When(f => f.Text == FrmWithCallBack.WARNING, f => { warned = f.Controls[0].Text; f.DialogResult = DialogResult.OK; });
            form.BtnProses.PerformClick();
            Assert.Equal(CT.Current.SelectListBeforeStart, warned);
            Assert.False(form.Session.IsProcessing);
            Assert.True(form.Category.Enabled);
            Assert.Equal("Start", form.BtnProses.Text);

            form.SaveToList.Nodes[0].Checked = true;
            // A limit of "ten" is not a number, so no run starts.
            form.LimitResults.Text = "ten";
            form.BtnProses.PerformClick();
            Assert.True(form.BtnProses.Enabled);
            Assert.False(form.Session.IsProcessing);
        });

        [Fact]
        public void CityWithNoResultsStopsTheRun() => Ui.Run(ui =>
        {
            var form = ui.Started();
            form.SaveToList.Nodes[0].Checked = true;
            // Novi Sad is expected to yield no listings, so the run ends by itself.
            form.Category.SelectedItem = "Novi Sad";
            form.BtnProses.PerformClick();
            Ui.Until(() => !form.Session.IsProcessing);
            Assert.Empty(form.Result.Datas);
            Assert.Contains(form.Log.Datas, l => l.Message == CT.Current.NoResultStop);
            Assert.True(form.Category.Enabled);
        });

        [Fact]
        public void RunStopsAtTheLimit() => Ui.Run(ui =>
        {
            var form = ui.Started();
            form.SaveToList.Nodes[0].Checked = true;
            form.LimitResults.Text = "2";
            form.BtnProses.PerformClick();
            Ui.Until(() => !form.Session.IsProcessing);
            // The extra 3 s shows that no lead arrives past the limit of 2.
            Ui.Pump(3000);
            Assert.Equal(2, form.Result.Datas.Count);
            Assert.Equal(2, form.Session.Targets.Count);
            Assert.Equal("Start", form.BtnProses.Text);
        });
    }
}
