/*
 * A single-name dialog from frmSelectGJ, relabelled to enter an equipment name.
 */
using System;
using System.Windows.Forms;

namespace PelteDor.Story
{
    /// <summary>
    /// 管道设备：输入设备名称
    /// </summary>
    public class frmPipeSB : frmSelectGJ
    {
        public frmPipeSB()
            : base("frmPipeSB", "管道设备", "设备名称：")
        {
        }
    }
}
