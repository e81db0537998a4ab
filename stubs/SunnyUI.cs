// Stand-in for Sunny.UI (a WinForms UI library no registry serves here): thin subclasses of the
// WinForms controls, with only the members this plug-in uses.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Sunny.UI
{
    public enum UIStyle { Blue, Orange }

    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }

    public class UIProcessBar : ProgressBar
    {
        public new int Value { get => base.Value; set => base.Value = Math.Min(value, Maximum); }
    }

    /// <summary>A tree of checkable nodes whose Text is the checked nodes' texts.</summary>
    public class UIComboTreeView : TreeView
    {
        public UIComboTreeView() { CheckBoxes = true; }

        public override string Text
        {
            get => string.Join("; ", Obsalin.TreeviewHelper.Descendants(Nodes).Where(n => n.Checked).Select(n => n.Text));
            set => base.Text = value;
        }
    }

    /// <summary>A dialog with OK and Cancel; IsOK tells that OK closed it.</summary>
    public class UIEditForm : Form
    {
        public event EventHandler ButtonOkClick;
        public bool IsOK { get; private set; }
        public UIStyle Style { get; set; }

        public UIEditForm()
        {
            var ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => { ButtonOkClick?.Invoke(this, e); IsOK = true; };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(bar);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public void Render() => BackColor = Style == UIStyle.Orange ? Color.OldLace : SystemColors.Control;
    }

    public static class UIMessageTip
    {
        public static void Show(string text) => Z.Services.Toast.ShortInfo(Form.ActiveForm, text);
    }

    /// <summary>Config singleton: read from "T.json" beside the program when that file exists, else defaults.</summary>
    public class BaseConfig<T> where T : BaseConfig<T>, new()
    {
        private static T current;

        public static T Current => current ??= Load();

        private static T Load()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(T).Name + ".json");
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : new T();
        }
    }
}
