/*
 * Builds in code a small fixed dialog, centred on screen, with a progress bar and a label beneath
 * it that starts at 0%. Both controls are public fields, so callers set the bar's value and the
 * label's text directly; the form has no members of its own to update them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Public
{
    /// <summary>
    /// 进度条窗口：导入、导出时显示进度，_进度条 显示百分比文字
    /// </summary>
    public class FrmProgressBar : Form
    {
        public Label _进度条;
        public ProgressBar progressBar1;

        public FrmProgressBar()
        {
            this.progressBar1 = new ProgressBar();
            this._进度条 = new Label();
            // Layout is held off while controls are placed; ResumeLayout(false) below lifts it
            // without forcing an immediate layout pass.
            this.SuspendLayout();
            this.progressBar1.Location = new Point(12, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(300, 23);
            this._进度条.Location = new Point(12, 42);
            this._进度条.Name = "_进度条";
            this._进度条.Size = new Size(300, 20);
            this._进度条.Text = "0%";
            this._进度条.TextAlign = ContentAlignment.MiddleCenter;
            this.ClientSize = new Size(324, 72);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this._进度条);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no control box the title bar has no close button, so the user cannot close the
            // dialog from there.
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "FrmProgressBar";
            this.Text = "请稍候";
            this.ResumeLayout(false);
        }
    }
}
