/*
 * Holds the state of the current editing operation: a system number, whether a single component or
 * a component group is being worked on, and the data row for each case. It also passes through
 * drawing settings from WelmeDex.GGlobal.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Editors;

namespace PelteDor
{
    public class CommonControl
    {
        private string m_sysNo = "";
        /// <summary>
        /// Nothing here links this flag to the two rows: setting it clears neither CurBaseRow nor
        /// CurGroupRow, so callers decide which row to read.
        /// </summary>
        private bool m_curOperateIsGroup = false;
        private CGCLDataService.GCLDataSet.UBaseDataRow m_baseRow = null;
        private CGCLDataService.GCLDataSet.UCompGroupRow m_groupRow = null;

        public CommonControl() { }

        public double TextHeight
        {
            get { return WelmeDex.GGlobal.TextHeight; }
        }

        public string BlockPath
        {
            get
            {
                // An empty global block path falls back to a fixed local folder ending in a
                // backslash, so callers can append a file name directly.
                if (WelmeDex.GGlobal.BlockPath == "")
                    return "D:\\DoNet安装算量\\bin\\Block\\";
                else
                    return WelmeDex.GGlobal.BlockPath;
            }
        }

        public string StartStoryHeight
        {
            get { return WelmeDex.GGlobal.StoryHeight.ToString(); }
        }

        public string EndStoryHeight
        {
            // The top height is the story height plus the vertical height, turned into text; for
            // example 3000 + 600 gives "3600".
            get { return (WelmeDex.GGlobal.StoryHeight + WelmeDex.GGlobal.VerticalHeight).ToString(); }
        }

        /// <summary>
        /// 系统编号
        /// </summary>
        public string SysNo
        {
            get { return m_sysNo; }
            set { m_sysNo = value; }
        }
        /// <summary>
        /// 当前操作是否为集合
        /// </summary>
        public bool CurOperateIsGroup
        {
            get { return m_curOperateIsGroup; }
            set { m_curOperateIsGroup = value; }
        }
        /// <summary>
        /// 当前操作是单个构件的构件信息行
        /// </summary>
        public CGCLDataService.GCLDataSet.UBaseDataRow CurBaseRow
        {
            get { return m_baseRow; }
            set { m_baseRow = value; }
        }
        /// <summary>
        /// 当前操作是构件集合的构件信息行
        /// </summary>
        public CGCLDataService.GCLDataSet.UCompGroupRow CurGroupRow
        {
            get { return m_groupRow; }
            set { m_groupRow = value; }
        }
    }
}
