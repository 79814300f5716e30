// Stand-in for the DevComponents DotNetBar control library, which is not served here.
// Thin subclasses of the WinForms controls under the type names the program uses; the
// WinForms controls do all the work.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007Form : Form { }

    /// <summary>The tab strip; its pages are SuperTabItem.</summary>
    public class SuperTabControl : TabControl
    {
        public int SelectedTabIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }
    }

    /// <summary>One tab of a SuperTabControl; it holds the tab's SuperTabControlPanel.</summary>
    public class SuperTabItem : TabPage { }

    public class SuperTabControlPanel : Panel { }

    public class PanelEx : Panel { }

    public class ButtonX : Button { }

    public class LabelX : Label { }

    public static class MessageBoxEx
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class GroupPanel : GroupBox { }

    public class TextBoxX : TextBox { }

    public class CheckBoxX : CheckBox { }

    public class ComboBoxEx : ComboBox { }

    public class DataGridViewX : DataGridView { }

    public class SwitchButton : CheckBox
    {
        public bool Value
        {
            get { return Checked; }
            set { Checked = value; }
        }
    }
}

namespace DevComponents.Editors
{
    public class IntegerInput : NumericUpDown
    {
        public new int Value
        {
            get { return (int)base.Value; }
            set { base.Value = value; }
        }
    }

    public class DoubleInput : NumericUpDown
    {
        public new double Value
        {
            get { return (double)base.Value; }
            set { base.Value = (decimal)value; }
        }
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    /// <summary>A date picker whose check box (ShowCheckBox) is LockUpdateChecked.</summary>
    public class DateTimeInput : DateTimePicker
    {
        public bool LockUpdateChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }
    }
}
