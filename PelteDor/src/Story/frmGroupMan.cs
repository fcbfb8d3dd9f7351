/*
 * A single-name dialog from frmSelectGJ, relabelled to enter a component group name.
 */
using System;
using System.Windows.Forms;

namespace PelteDor.Story
{
    /// <summary>
    /// 扩展为构件组：输入构件组名称
    /// </summary>
    public class frmGroupMan : frmSelectGJ
    {
        public frmGroupMan()
            : base("frmGroupMan", "构件组管理", "构件组名称：")
        {
        }
    }
}
