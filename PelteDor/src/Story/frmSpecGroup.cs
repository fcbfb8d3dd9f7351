/*
 * A single-name dialog from frmSelectGJ, relabelled to enter a special component group name.
 */
using System;
using System.Windows.Forms;

namespace PelteDor.Story
{
    /// <summary>
    /// 特殊构件组：输入构件组名称
    /// </summary>
    public class frmSpecGroup : frmSelectGJ
    {
        public frmSpecGroup()
            : base("frmSpecGroup", "特殊构件组", "特殊构件组名称：")
        {
        }
    }
}
