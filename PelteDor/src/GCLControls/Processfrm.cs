/*
 * Progress window shown while a report is generated; it sets the label and title text and exposes
 * the progress bar as pBar.
 */
using System.Windows.Forms;
using PelteDor.Calculate;

namespace GCLControls
{
    /// <summary>
    /// 生成报表时的进度窗口
    /// </summary>
    public class Processfrm : frmProcess
    {
        public ProgressBar pBar { get { return progressBar; } }

        public Processfrm()
        {
            this.label1.Text = "正在生成报表，请稍候……";
            this.Name = "Processfrm";
            this.Text = "报表";
        }
    }
}
