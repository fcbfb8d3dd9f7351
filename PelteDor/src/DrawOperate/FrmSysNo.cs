/*
 * Adds result reporting to the frmSystemNo selection dialog. After OK, pSysNo looks up the name of
 * the selected ID in SysCode; otherwise it returns the value assigned before the dialog opened.
 */
using System.Windows.Forms;
using CGCLDataService;
using PelteDor.SystemNo;

namespace PelteDor.DrawOperate
{
    /// <summary>
    /// 为生成管件选择系统编号
    /// </summary>
    public class FrmSysNo : frmSystemNo
    {
        private GCLDataSet userData = null;
        private string m_sysNo = "";

        /// <summary>
        /// 系统编号名称：传入当前值，确定后为选中的系统编号
        /// </summary>
        public string pSysNo
        {
            get
            {
                // 确定后返回选中系统编号的名称
                string id = CurSysnoId;
                // The ID is joined into the filter unquoted, so it has to be a numeric ID string.
                // If no row matches, the earlier value is kept.
                if (this.DialogResult == DialogResult.OK && id != "")
                {
                    GCLDataSet.SysCodeRow[] rows = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("ID=" + id);
                    if (rows.Length > 0) m_sysNo = rows[0].Name;
                }
                return m_sysNo;
            }
            set { m_sysNo = value; }
        }

        /// <summary>
        /// 选中的系统编号ID
        /// </summary>
        public string pSysNoId { get { return CurSysnoId; } }

        public FrmSysNo(GCLDataSet ds) : base(ds)
        {
            userData = ds;
            this.Name = "FrmSysNo";
            this.Text = "选择系统编号";
        }
    }
}
