/*
 * Shows a small fixed tool window, centred on screen, with a wait message above two endlessly
 * scrolling progress bars. Callers change the message through SetWholeProgressInfo and can hide
 * the second bar through IsBothProgressBar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GuageEquipment
{
    /// <summary>
    /// 等待窗体,加载时显示进度信息.
    /// </summary>
    public class FrmGuage : Form
    {
        private Label vLabel_Info;
        private ProgressBar vProgressBar_Whole;
        private ProgressBar vProgressBar_Part;
        /// <summary>
        /// Starts true because the part bar starts visible, and the setter keeps the two in step.
        /// </summary>
        private bool vIsBothProgressBar = true;

        public FrmGuage()
        {
            vLabel_Info = new Label();
            vLabel_Info.Dock = DockStyle.Fill;
            vLabel_Info.TextAlign = ContentAlignment.MiddleCenter;
            vProgressBar_Whole = new ProgressBar();
            vProgressBar_Whole.Dock = DockStyle.Bottom;
            // Marquee bars animate without a Value, so this form tracks no step counts.
            vProgressBar_Whole.Style = ProgressBarStyle.Marquee;
            vProgressBar_Part = new ProgressBar();
            vProgressBar_Part.Dock = DockStyle.Bottom;
            vProgressBar_Part.Style = ProgressBarStyle.Marquee;
            Controls.Add(vLabel_Info);
            Controls.Add(vProgressBar_Whole);
            Controls.Add(vProgressBar_Part);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 90);
        }

        /// <summary>
        /// 是否同时显示整体进度和分步进度两个进度条.
        /// </summary>
        public bool IsBothProgressBar
        {
            get { return vIsBothProgressBar; }
            set
            {
                vIsBothProgressBar = value;
                // Only the part bar is shown or hidden. The whole bar stays visible either way.
                vProgressBar_Part.Visible = value;
            }
        }

        /// <summary>
        /// 显示整体进度信息.
        /// </summary>
        public void SetWholeProgressInfo(string info)
        {
            vLabel_Info.Text = info;
            // Refresh redraws the label at once, so the new text appears even while the caller
            // keeps the UI thread busy loading.
            vLabel_Info.Refresh();
        }
    }
}
