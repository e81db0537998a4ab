using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmBgnekretnineNet
    {
        private IContainer components = null;
        internal UITabControl TabMain;
        internal TabPage TabProcess;
        internal TabPage TabResult;
        internal TabPage TabLogs;
        internal UILabel LblCategory;
        internal UIComboBox Category;
        internal UILabel LblLimitResults;
        internal UITextBox LimitResults;
        internal UILabel LblData;
        internal UILabel LblSaveToList;
        internal UIComboTreeView SaveToList;
        internal UISymbolButton BtnAddList;
        internal UISymbolButton BtnRefreshList;
        internal UILabel LblOptions;
        internal UICheckBox IsDebug;
        internal UICheckBox IsLoadImages;
        internal UISymbolButton BtnProses;
        internal UISymbolButton BtnContinue;
        internal UISymbolButton BtnExportToExcel;
        internal UISymbolButton BtnOtherOptions;
        internal UISymbolButton BtnActions;
        internal UISymbolButton BtnSetting;
        internal UIProcessBar Progres;
        internal UILabel Waiting;
        internal GridControl<Lead> Result;
        internal GridControl<Log> Log;
        internal ContextMenuStrip MenuOtherOptions;
        internal ToolStripMenuItem MnClearCache;
        internal ContextMenuStrip MenuActions;
        internal ToolStripMenuItem MnTest;
        internal Timer StartDelay;
        internal Timer TimerWaiting;
        internal Timer timerSaveSetting;
        internal Timer timerSaveToDb;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.TabMain = new UITabControl { Dock = DockStyle.Fill };
            this.TabProcess = new TabPage();
            this.TabResult = new TabPage();
            this.TabLogs = new TabPage();
            this.LblCategory = new UILabel { Location = new Point(12, 15), Size = new Size(120, 23) };
            this.Category = new UIComboBox { Location = new Point(140, 12), Size = new Size(200, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            this.LblLimitResults = new UILabel { Location = new Point(12, 45), Size = new Size(120, 23) };
            this.LimitResults = new UITextBox { Location = new Point(140, 42), Size = new Size(80, 23), Text = "10" };
            this.LblData = new UILabel { Location = new Point(12, 80), Size = new Size(120, 23) };
            this.LblSaveToList = new UILabel { Location = new Point(12, 105), Size = new Size(120, 23) };
            this.SaveToList = new UIComboTreeView { Location = new Point(140, 105), Size = new Size(200, 90) };
            this.BtnAddList = new UISymbolButton { Location = new Point(350, 105), Size = new Size(80, 26), Text = "Add list" };
            this.BtnRefreshList = new UISymbolButton { Location = new Point(350, 135), Size = new Size(80, 26), Text = "Refresh" };
            this.LblOptions = new UILabel { Location = new Point(12, 205), Size = new Size(120, 23) };
            this.IsDebug = new UICheckBox { Location = new Point(140, 205), Size = new Size(120, 23) };
            this.IsLoadImages = new UICheckBox { Location = new Point(260, 205), Size = new Size(120, 23) };
            this.BtnProses = new UISymbolButton { Location = new Point(12, 245), Size = new Size(100, 30), Enabled = false };
            this.BtnContinue = new UISymbolButton { Location = new Point(118, 245), Size = new Size(100, 30), Visible = false };
            this.BtnExportToExcel = new UISymbolButton { Location = new Point(224, 245), Size = new Size(100, 30), Visible = false };
            this.BtnOtherOptions = new UISymbolButton { Location = new Point(12, 281), Size = new Size(100, 30) };
            this.BtnActions = new UISymbolButton { Location = new Point(118, 281), Size = new Size(100, 30), Enabled = false };
            this.BtnSetting = new UISymbolButton { Location = new Point(224, 281), Size = new Size(100, 30), Text = "Settings" };
            this.Progres = new UIProcessBar { Location = new Point(12, 320), Size = new Size(312, 20), Visible = false };
            this.Waiting = new UILabel { Location = new Point(330, 250), Size = new Size(60, 23), Visible = false };
            this.Result = new GridControl<Lead> { Dock = DockStyle.Fill };
            this.Log = new GridControl<Log> { Dock = DockStyle.Fill };
            this.MenuOtherOptions = new ContextMenuStrip(this.components);
            this.MnClearCache = new ToolStripMenuItem();
            this.MenuActions = new ContextMenuStrip(this.components);
            this.MnTest = new ToolStripMenuItem();
            this.StartDelay = new Timer(this.components) { Interval = 1000 };
            this.TimerWaiting = new Timer(this.components) { Interval = 1000 };
            this.timerSaveSetting = new Timer(this.components) { Interval = 2000 };
            this.timerSaveToDb = new Timer(this.components) { Interval = 2000 };

            this.Category.Items.AddRange(new object[] { "Subotica", "Novi Sad" });
            this.MenuOtherOptions.Items.Add(this.MnClearCache);
            this.MenuActions.Items.Add(this.MnTest);
            this.TabProcess.Controls.AddRange(new Control[] { this.LblCategory, this.Category, this.LblLimitResults, this.LimitResults,
                this.LblData, this.LblSaveToList, this.SaveToList, this.BtnAddList, this.BtnRefreshList, this.LblOptions, this.IsDebug,
                this.IsLoadImages, this.BtnProses, this.BtnContinue, this.BtnExportToExcel, this.BtnOtherOptions, this.BtnActions,
                this.BtnSetting, this.Progres, this.Waiting });
            this.TabResult.Controls.Add(this.Result);
            this.TabLogs.Controls.Add(this.Log);
            this.TabMain.TabPages.AddRange(new[] { this.TabProcess, this.TabResult, this.TabLogs });
            this.Controls.Add(this.TabMain);
            this.ClientSize = new Size(640, 420);
            this.Name = "FrmBgnekretnineNet";

            this.BtnProses.Click += this.BtnProses_Click;
            this.BtnContinue.Click += this.BtnContinue_Click;
            this.BtnSetting.Click += this.BtnSetting_Click;
            this.BtnRefreshList.Click += (s, e) => this.LoadDataListWithRefs();
            this.BtnAddList.Click += this.BtnAddList_Click;
            this.BtnExportToExcel.Click += this.BtnExportToExcel_Click;
            this.BtnOtherOptions.Click += (s, e) => this.MenuOtherOptions.Show(this.BtnOtherOptions, 0, this.BtnOtherOptions.Height);
            this.BtnActions.Click += (s, e) => this.MenuActions.Show(this.BtnActions, 0, this.BtnActions.Height);
            this.MnTest.Click += this.btnStart_Click;
            this.MnClearCache.Click += this.MnClearCache_Click;
            this.StartDelay.Tick += this.StartDelay_Tick;
            this.TimerWaiting.Tick += this.TimerWaiting_Tick;
            this.timerSaveSetting.Tick += (s, e) => this.SaveSession(false);
            this.timerSaveToDb.Tick += this.timerSaveToDb_Tick;
        }
    }
}
