using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin;

public partial class FrmBgnekretnineNetSetting
{
    private void InitializeComponent()
    {
        Tab1 = new UITabControl { Location = new Point(8, 8), Size = new Size(470, 330) };
        TabOptions = new TabPage();
        TabFilters = new TabPage();
        LblLogin = new UILabel { Location = new Point(10, 10), Size = new Size(200, 20) };
        LblUsername = new UILabel { Location = new Point(10, 35), Size = new Size(120, 20) };
        Username = new UITextBox { Name = "Username", Location = new Point(140, 32), Size = new Size(200, 23) };
        LblPassword = new UILabel { Location = new Point(10, 63), Size = new Size(120, 20) };
        Password = new UITextBox { Name = "Password", Location = new Point(140, 60), Size = new Size(200, 23), UseSystemPasswordChar = true };
        LblOptions = new UILabel { Location = new Point(10, 95), Size = new Size(200, 20) };
        IsSaveOnlyHasPhone = new UICheckBox { Name = "IsSaveOnlyHasPhone", Location = new Point(10, 118), Size = new Size(300, 23) };
        LblInterval = new UILabel { Location = new Point(10, 150), Size = new Size(200, 20) };
        LblIntervalList = new UILabel { Location = new Point(10, 178), Size = new Size(120, 20) };
        IntervalListMin = new UITextBox { Name = "IntervalListMin", Location = new Point(140, 175), Size = new Size(50, 23) };
        uiLabel11 = new UILabel { Location = new Point(195, 178), Size = new Size(15, 20), Text = "-" };
        IntervalListMax = new UITextBox { Name = "IntervalListMax", Location = new Point(212, 175), Size = new Size(50, 23) };
        LblSecond1 = new UILabel { Location = new Point(270, 178), Size = new Size(80, 20) };
        LblIntervalNextPage = new UILabel { Location = new Point(10, 206), Size = new Size(120, 20) };
        IntervalNextPageMin = new UITextBox { Name = "IntervalNextPageMin", Location = new Point(140, 203), Size = new Size(50, 23) };
        uiLabel7 = new UILabel { Location = new Point(195, 206), Size = new Size(15, 20), Text = "-" };
        IntervalNextPageMax = new UITextBox { Name = "IntervalNextPageMax", Location = new Point(212, 203), Size = new Size(50, 23) };
        LblSecond2 = new UILabel { Location = new Point(270, 206), Size = new Size(80, 20) };
        LblIntervalDetail = new UILabel { Location = new Point(10, 234), Size = new Size(120, 20) };
        IntervalDetailMin = new UITextBox { Name = "IntervalDetailMin", Location = new Point(140, 231), Size = new Size(50, 23) };
        uiLabel1 = new UILabel { Location = new Point(195, 234), Size = new Size(15, 20), Text = "-" };
        IntervalDetailMax = new UITextBox { Name = "IntervalDetailMax", Location = new Point(212, 231), Size = new Size(50, 23) };
        LblSecond3 = new UILabel { Location = new Point(270, 234), Size = new Size(80, 20) };
        BtnReset = new UISymbolButton { Name = "BtnReset", Location = new Point(10, 265), Size = new Size(150, 28) };
        LblFilterUrls = new UILabel { Location = new Point(10, 10), Size = new Size(440, 20) };
        FilterUrls = new UITextBox { Name = "FilterUrls", Location = new Point(10, 32), Size = new Size(440, 60), Multiline = true };
        LblPhoneFormat = new UILabel { Location = new Point(10, 105), Size = new Size(120, 20), Text = "Phone format" };
        PhoneFormat = new UIComboBox { Name = "PhoneFormat", Location = new Point(140, 102), Size = new Size(200, 23), DropDownStyle = ComboBoxStyle.DropDownList };
        LblFilterPhoneInitial = new UILabel { Location = new Point(10, 135), Size = new Size(120, 20), Text = "Phone initials" };
        FilterPhoneInitial = new UITextBox { Name = "FilterPhoneInitial", Location = new Point(140, 132), Size = new Size(200, 23) };
        FilterPhoneInitialInfo = new UILabel { Name = "FilterPhoneInitialInfo", Location = new Point(10, 165), Size = new Size(440, 80) };

        PhoneFormat.Items.AddRange(new object[] { "International [+]", "International [00]", "Local [0]" });
        TabOptions.Controls.AddRange(new Control[] { LblLogin, LblUsername, Username, LblPassword, Password, LblOptions,
            IsSaveOnlyHasPhone, LblInterval, LblIntervalList, IntervalListMin, uiLabel11, IntervalListMax, LblSecond1,
            LblIntervalNextPage, IntervalNextPageMin, uiLabel7, IntervalNextPageMax, LblSecond2, LblIntervalDetail,
            IntervalDetailMin, uiLabel1, IntervalDetailMax, LblSecond3, BtnReset });
        TabFilters.Controls.AddRange(new Control[] { LblFilterUrls, FilterUrls, LblPhoneFormat, PhoneFormat,
            LblFilterPhoneInitial, FilterPhoneInitial, FilterPhoneInitialInfo });
        Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });
        Controls.Add(Tab1);
        ClientSize = new Size(486, 384);
        Name = "FrmBgnekretnineNetSetting";

        Load += FrmBgnekretnineNetSetting_Load;
        ButtonOkClick += btnOK_Click;
        BtnReset.Click += BtnReset_Click;
        PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
        FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
        IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
    }
}
