// Stand-in for the DevComponents DotNetBar control library, which is not served here.
// Thin subclasses of the WinForms controls under the type names the program uses; the
// WinForms controls do all the work.
using System.Collections.Generic;
using System.Linq;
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

    public class DataGridViewX : DataGridView
    {
        /// <summary>
        /// Mono's DataGridView takes a removed row of a bound grid out of the grid alone and keeps
        /// its list item, so the grid and its list fall out of step. Here the list item goes, and
        /// the other selected rows stay selected, as on .NET.
        /// </summary>
        protected override DataGridViewRowCollection CreateRowsInstance()
        {
            return new BoundRows(this);
        }

        private class BoundRows : DataGridViewRowCollection
        {
            public BoundRows(DataGridView grid) : base(grid) { }

            public override void Remove(DataGridViewRow dataGridViewRow)
            {
                DataGridView grid = DataGridView;
                if (grid.DataSource == null)
                {
                    base.Remove(dataGridViewRow);
                    return;
                }
                int index = dataGridViewRow.Index;
                List<int> selected = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                    .Where(i => i != index).Select(i => i > index ? i - 1 : i).ToList();
                ((CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember]).RemoveAt(index);
                grid.ClearSelection();
                selected.ForEach(i => this[i].Selected = true);
            }
        }
    }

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
