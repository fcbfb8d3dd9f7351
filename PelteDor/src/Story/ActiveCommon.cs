/*
 * Builds the property text for selected drawing figures and applies property edits back onto the
 * drawing. It also controls layer and background-picture visibility. Display text comes from the
 * component record in the shared GCLDataSet that matches a figure's TypeID or "CompID" XProperty,
 * plus the figure's own fields and the records of its attached items. Edits made in a property
 * grid are pushed to every entity whose TypeID equals the edited record's ID. The background
 * picture is a block named "myblock" whose external reference holds the image document; its layer
 * colours can be greyed and later restored from values saved in layout XProperties. DataSet must
 * be set before any method that reads userDataSet.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Generics;
using MiviTro.Geometry;

using PelteDor.Story;
using CGCLDataService;
using CFigureBase;
using System.Drawing;

namespace PelteDor.Story
{
    /// <summary>
    /// 显示属性的主要操作类
    /// </summary>
    public class ActiveCommon
    {
        /// <summary>
        /// Holds the component and system-number tables; it is set only through the write-only
        /// DataSet property. ShowGJInfo(vdFigure), FindSysNo and the system-number dialog read it,
        /// so member access on it fails until it is assigned.
        /// </summary>
        GCLDataSet userDataSet = null;

        /// <summary>
        /// The drawing control whose ActiveDocument every entity and layer walk below uses; it is
        /// set once in the constructor.
        /// </summary>
        MiviTroBaseControl vDraw = null;
        //需要过滤的属性 管线参数的名字符串
        private string PropertyCodes = "propLength^propLenExp^propEdit^propEditExp^ppLineWidth^ppSize^ppColor^propNum^propNumExp";

        //分割线
        private string m_Cutline = "--------------------------";

        /// <summary>
        /// Write-only: there is no getter, so this class never hands the dataset back out.
        /// </summary>
        public GCLDataSet DataSet
        {
            set
            {
                userDataSet = value;
            }
        }

        //虚拟图元的操作对象
        private CompProperty compProperty;
        /// <summary>
        /// The CompProperty built here shares the same control and is used by ShowPic and HidePic
        /// to look up the "底图" layer.
        /// </summary>
        public ActiveCommon(MiviTroBaseControl vdraw)
        {
            this.vDraw = vdraw;

            compProperty = new CompProperty(vdraw);
        }

    
        /// <summary>
        /// 编号管线或坡度线
        /// </summary>
        /// <param name="vds">图形集合</param>
        public bool  UpdateCompSysNo(vdSelection vds)
        {
            // The dialog's IsUpdate value is returned whether or not the user pressed OK, so the
            // caller can refresh after edits made inside the dialog even if nothing was numbered.
            bool isUpdate = false;
            PelteDor.SystemNo.frmSystemNo frm = new PelteDor.SystemNo.frmSystemNo(this.userDataSet);

            // curId stays empty unless the dialog closes with OK, and the empty id makes the
            // method return before touching any figure.
            string curId = "";
            if (frm.ShowDialog() == DialogResult.OK)
            {
                  curId= frm.CurSysnoId;
            }
            isUpdate = frm.IsUpdate;
            frm.Dispose();

            if (curId == "") return isUpdate ;

            // Only PointClass, CLine and BaseLine figures receive the number; any other figure in
            // the selection is left alone. The type tests run in this order and only the first
            // match is assigned.
            foreach (vdFigure vdf in vds)
            {
                if (vdf is CFigureBase.PointClass)
                {
                    ((CFigureBase.PointClass)vdf).SysNo = curId;
                }
                else if (vdf is CFigureBase.CLine)
                {
                    ((CLine)vdf).SysNo = curId;
                }
                else if (vdf is CFigureBase.BaseLine)
                {
                    ((BaseLine)vdf).SysNo = curId;
                }
              
            }
            return isUpdate;
        }

        /// <summary>
        /// 取消编号
        /// </summary>
        /// <param name="vds"></param>
        public void CancelCompSysNo(vdSelection vds)
        {
            // Clearing writes the empty string, which the GetPrivatePropertys overloads treat as
            // "no number" and skip the lookup for.
            foreach (vdFigure vdf in vds)
            {
                if (vdf is CFigureBase.PointClass)
                {
                    ((CFigureBase.PointClass)vdf).SysNo = "";
                }
                else if (vdf is CFigureBase.CLine)
                {
                    ((CLine)vdf).SysNo = "";
                }
                else if (vdf is CFigureBase.BaseLine)
                {

                    ((BaseLine)vdf).SysNo = "";
                }

            }

        }

        /// <summary>
        /// 显示所有
        /// </summary>
        /// <returns></returns>
        public bool DisplayAll()
        {

            // Only the three figure kinds that carry a system number are forced visible; deleted
            // entities and every other figure keep their current visibility.
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf.Deleted)
                {
                    continue;
                }

                if (vdf is CFigureBase.BaseLine ||
                    vdf is CFigureBase.PointClass ||
                    vdf is CFigureBase.CLine)
                {

                    vdf.visibility = vdFigure.VisibilityEnum.Visible;
                    vdf.Update();
                }
            }
            return true;
        }

        /// <summary>
        /// 按编号显示管线或点
        /// </summary>
        /// <param name="sysNoId"></param>
        /// <returns></returns>
        public bool DisplayBySysNo(string sysNoId)
        {

            // Each BaseLine, PointClass or CLine is shown if its SysNo equals sysNoId exactly and
            // hidden otherwise; for example "12" shows only figures numbered "12", while "" shows
            // only unnumbered figures.
            string curSysNo = "";
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf.Deleted)
                {
                    continue;
                }

                if (vdf is CFigureBase.BaseLine ||
                    vdf is CFigureBase.PointClass ||
                    vdf is CFigureBase.CLine)
                {
                    // Reset for every figure so a value read from the previous figure cannot leak
                    // into this comparison.
                    curSysNo = "";
                    //管线
                    if (vdf is CFigureBase.CLine)
                        curSysNo = ((CLine)vdf).SysNo;
                    else if (vdf is CFigureBase.BaseLine)
                        curSysNo = ((CFigureBase.BaseLine)vdf).SysNo;
                    else if (vdf is CFigureBase.PointClass)
                        curSysNo = ((CFigureBase.PointClass)vdf).SysNo;

                    if (curSysNo == sysNoId)
                    {

                        vdf.visibility = vdFigure.VisibilityEnum.Visible;
                    }
                    else
                    {

                        vdf.visibility = vdFigure.VisibilityEnum.Invisible;
                    }

                    // Update is called for both outcomes so the new visibility is redrawn.
                    vdf.Update();
                }

            }
            return true;
        }



        #region    显示构件属性
        /// <summary>
        /// 显示图形属性
        /// </summary>
        /// <param name="vdf"></param>
        public string ShowGJInfo(CFigureBase.PointClass vdf)
        {
            // The result is three sections joined by '\n': base record, own fields and attached
            // items. A '\n' is appended before each later section even when that section is empty.
            string strShow = "";
            string compId = vdf.TypeID.ToString();

            GCLDataSet.UBaseDataRow baseRow = GetUBaseRow(compId);
            // A point whose TypeID has no component record yields no text at all.
            if (baseRow == null) return "";
            //显示本图元属性
            strShow = GetBasePropertys(baseRow);
            //显示私有属性
            strShow = strShow + '\n' + GetPrivatePropertys(vdf);

            //显示关联构件属性
            strShow = strShow + '\n' + GetGJGroupItemInfo(vdf);
            return strShow;
        }


        /// <summary>
        /// 返回图元的私有属性
        ///
        /// </summary>
        /// <param name="vdf"></param>
        private string GetPrivatePropertys(CFigureBase.PointClass vdf)
        {
            // The quantity line is always first for a point; the system-number line follows only
            // when SysNo resolves to a non-blank name in the SysCode table.
            string strProp = "";

            if (strProp == "") strProp = "数量：" + vdf.Nums;
            else
                strProp = strProp + '\n' + "数量：" + vdf.Nums;

            //获取编号
            string sysNo = vdf.SysNo.ToString();
            string sysNoName = "";
            // An empty SysNo skips the table lookup and leaves sysNoName empty, which suppresses
            // the line below.
            if (sysNo != "") sysNoName = this.FindSysNo(sysNo);

            if (sysNoName.Trim() != "")
                strProp = strProp + '\n' + "系统编号：" + sysNoName;

            return strProp;
        }

        /// <summary>
        /// 返回图元的关联构件属性
        /// </summary>
        /// <param name="vdf"></param>
        private string GetGJGroupItemInfo(CFigureBase.PointClass vdf)
        {
            string strProp = "";
            //坡度线或管线---flag=1

            vdArray<CFigureBase.XDItem> arrayGJS = vdf.AttachedGJS;
            // A point with no attached items contributes an empty section.
            if (arrayGJS == null || arrayGJS.Count == 0) return "";

            // Shape type 1 marks the main figure as a point. The length "0" suppresses the plain
            // length line, so only attached vertical items get a length, computed from their
            // elevations.
            strProp = GetAttachedGj(arrayGJS, 1, "0");
            return strProp;
        }

        /// <summary>
        /// 找到关联图元的显示文字
        /// </summary>
        /// <param name="vdArray">图元LINE的列表</param>
        /// <param name="mainShapeType">选中图元的类型</param>
        /// <param name="length">选中图元的长度</param>
        /// <returns></returns>
        private string GetAttachedGj(vdArray<CFigureBase.XDItem> vdArray, int mainShapeType, string length)
        {
            // Each attached item becomes a block prefixed by the separator line. Items whose
            // TypeID has no component record are skipped without leaving an empty block.
            string strGjs = "";

            foreach (CFigureBase.LineItem item in vdArray)
            {
                string compId = item.TypeID.ToString();
                GCLDataSet.UBaseDataRow bRow = GetUBaseRow(compId);
                if (bRow == null)
                    continue;
                string strTemp = GetBasePropertys(bRow);
                strTemp = strTemp + "\n" + "数量：" + item.Num.ToString();
                // The main figure's length is added to every attached item's block; "0" is the
                // value that means no length is available.
                if (length != "0")
                    strTemp = strTemp + '\n' + "长度：" + length;
                // Reserved length is shown unless it is exactly the text "0".
                if (item.m_YLLength != "0")
                    strTemp = strTemp + '\n' + "预留长度：" + item.m_YLLength.ToString();

                // An attached item of shape type 2 on a point (main type 1) gets its length from
                // its two elevations. For example, Z_StartPT "4.5" and Z_EndPT "1.5" give "长度：3".
                if (bRow.CompTemplateRow.shapeType == 2 && mainShapeType == 1)
                {
                    ///如果是立管的话
                    strTemp = strTemp + '\n' + "长度：" + GetVLength(item.Z_StartPT, item.Z_EndPT);
                }

                if (strGjs == "")
                    strGjs = this.m_Cutline + '\n' + strTemp;
                else
                    strGjs = strGjs + '\n' + this.m_Cutline + '\n' + strTemp;

            }
            return strGjs;
        }

        /// <summary>
        /// 得到立管的长度
        /// </summary>
        /// <param name="spt">起点高程点</param>
        /// <param name="ept">终点高程点</param>
        /// <returns></returns>
        private string GetVLength(string spt, string ept)
        {
            // Unparsable elevation text counts as 0, and the result is the absolute difference.
            // For example, "" and "2.5" give "2.5", and "1" and "3" give "2".
            double tTemp;
            double dStart = 0;
            double dEnd = 0;
            string vLength = "0";
            if (double.TryParse(spt, out tTemp))
                dStart = tTemp;
            if (double.TryParse(ept, out tTemp))
                dEnd = tTemp;

            if (dStart > dEnd)
                tTemp = dStart - dEnd;
            else
                tTemp = dEnd - dStart;

            vLength = tTemp.ToString();
            return vLength;
        }


        /// <summary>
        /// 显示管线的配件属性
        /// </summary>
        /// <param name="vdf"></param>
        public string ShowGJInfo(CFigureBase.CLine vdf)
        {
            return "";
        }

        /// <summary>
        /// 显示管线的配件属性
        /// </summary>
        /// <param name="vdf"></param>
        public string ShowGJInfo(CFigureBase.BaseLine vdf)
        {
            // Mirrors the point overload but resolves to the BaseLine helpers, whose own-field
            // section includes the line length and elevations.
            string strShow = "";
            string compId = vdf.TypeID.ToString();

            GCLDataSet.UBaseDataRow baseRow = GetUBaseRow(compId);
            if (baseRow == null) return "";
            //显示本图元属性
            strShow = GetBasePropertys(baseRow);
            //显示私有属性
            strShow = strShow + '\n' + GetPrivatePropertys(vdf);

            //显示关联构件属性
            strShow = strShow + '\n' + GetGJGroupItemInfo(vdf);
            return strShow;
        }


        private string GetPrivatePropertys(CFigureBase.BaseLine vdf)
        {
            // Lines are added in this order: length to three decimals, quantity, reserved length,
            // system number, then start and end elevations for vertical pipes. For example, a
            // length of 12.34567 prints as "长度：12.346".
            string strProp = "";

            //获取编号
            string sysNo = vdf.SysNo.ToString();
            string sysNoName = "";
            if (sysNo != "") sysNoName = this.FindSysNo(sysNo);

            if (strProp == "") strProp = "长度：" + vdf.Length.ToString("0.000");
            else
                strProp = strProp + '\n' + "长度：" + vdf.Length.ToString("0.000");

            if (strProp == "") strProp = "数量：" + vdf.Nums;
            else
                strProp = strProp + '\n' + "数量：" + vdf.Nums;

            // Reserved length is skipped when it is "0" or empty; any other text, such as "0.0",
            // is shown as is.
            if (vdf.YLLength != "0" && vdf.YLLength != "")
            {
                if (strProp == "")
                {
                    strProp = "预留长度：" + vdf.YLLength;
                }
                else
                {
                    strProp = strProp + '\n' + "预留长度：" + vdf.YLLength;
                }
            }

            if (sysNoName.Trim() != "")
                strProp = strProp + '\n' + "系统编号：" + sysNoName;

            //坡度
            if (vdf.IsVecPipe)
            {
                string vHeight = "";
                // Reads the first and last vertex, so a vertical pipe must have at least one
                // vertex.
                vHeight = "起点标高：" + vdf.VertexList[0].z.ToString() + "\n终点标高：" + vdf.VertexList.Last().z.ToString();
                strProp = strProp + '\n' + vHeight;
            }
            return strProp;
        }

        /// <summary>
        /// 返回图元的关联构件属性
        /// </summary>
        /// <param name="vdf"></param>
        private string GetGJGroupItemInfo(CFigureBase.BaseLine vdf)
        {
            string strProp = "";

            vdArray<CFigureBase.XDItem> arrayGJS = vdf.AttachedGJS;
            // A line with no attached items contributes an empty section.
            if (arrayGJS == null || arrayGJS.Count == 0) return "";
            {
                // The line's own length is passed formatted to three decimals, so every attached
                // item block repeats it; for example, a 5.2 m line shows "长度：5.200" under each
                // item. Shape type 2 means the vertical-item branch in GetAttachedGj is not taken
                // here.
                strProp = GetAttachedGj(arrayGJS, 2, vdf.Length.ToString("0.000"));
                return strProp;
            }
        }
        #endregion



        /// <summary>
        /// 显示其属性
        /// </summary>
        /// <returns></returns>
        public string ShowGJInfo(vdFigure vdf)
        {
            // For generic figures the component id comes from the "CompID" XProperty rather than a
            // TypeID field, and the record is read from userDataSet directly.
            string showInfo = "";

            if (vdf.XProperties.Count == 0)
            {
                return "";
            }

            //找id属性
            string id = GetXPropertieValue(vdf.XProperties, "CompID");
            // No "CompID" property means no text.
            if (id == "") return "";

            // The id is concatenated into a DataTable filter expression, so it must be valid
            // filter syntax, such as a numeric id. Only the first matching row is used.
            GCLDataSet.UBaseDataRow[] rows = (GCLDataSet.UBaseDataRow[])this.userDataSet.UBaseData.Select("ID=" + id);

            if (rows.Length == 0) return "";

            GCLDataSet.UBaseDataRow baseRow = rows[0];


            if (baseRow == null) return "";
            //显示本图元属性
            showInfo = GetBasePropertys(baseRow);
            //显示属性
            showInfo = showInfo + '\n' + GetPrivatePropertys(vdf);

            //关联构件属性
            showInfo = showInfo + '\n' + GetGJGroupItemInfo(vdf);
            return showInfo;
        }

        /// <summary>
        /// Produces two lines: "名称：" with the value of the ppName property, and "特征属性:" with the
        /// values of all remaining properties joined by commas. Property names are not printed.
        /// </summary>
        private string GetBasePropertys(GCLDataSet.UBaseDataRow baseRow)
        {
            string nameProp = "";
            string tempProp = "";
            string basePropString = "";
            if (baseRow == null)
                return tempProp;

            // Uses the child UCompProperty rows of this record.
            GCLDataSet.UCompPropertyRow[] uProp =
                 baseRow.GetUCompPropertyRows();

            foreach (GCLDataSet.UCompPropertyRow propRow in uProp)
            {

                if (propRow.Name == "ppName")
                {
                    // ppName only feeds the name line and is kept out of the feature list.
                    nameProp = propRow.Value.ToString();
                    continue;
                }
                //屏蔽已经标注的参数，显示其他的参数，以防止出现递归。

                if (this.PropertyCodes.IndexOf(propRow.Name.ToString()) >= 0)
                {
                    // Filtering is a substring test on the caret-joined list. A property name is
                    // dropped if it appears anywhere in PropertyCodes; for example, "propLen"
                    // would match inside "propLength".
                    continue;
                }
                if (basePropString == "")
                    basePropString = propRow.Value.ToString();
                else
                    basePropString = basePropString + "," + propRow.Value.ToString();
            }

            // A record without ppName still yields "名称：" with nothing after it, and a record with
            // no other values yields an empty feature list.
            tempProp = "名称：" + nameProp + "\n" + "特征属性:" + basePropString;
            return tempProp;
        }

        /// <summary>
        /// 返回的内容包括：扣减，预留量，其他的参数等。
        /// </summary>
        /// <param name="vdf"></param>
        private string GetGJGroupItemInfo(vdFigure vdf)
        {
            return "";
        }

        /// <summary>
        /// 找到图元的私有属性
        /// </summary>
        /// <param name="vdf"></param>
        /// <returns></returns>
        private string GetPrivatePropertys(vdFigure vdf)
        {
            // Built only from XProperties. A figure without any XProperties gives no text, even if
            // it has typed fields.
            string strProp = "";

            vdXProperties xvdfs = vdf.XProperties;

            if (xvdfs == null || xvdfs.Count == 0)
            {
                return "";
            }

            //获取编号
            string kId = GetXPropertieValue(xvdfs, "SysNoId");
            string sysNoName = "";
            if (kId != "") sysNoName = this.FindSysNo(kId);

            //如果是点
            if (vdf is CFigureBase.PointClass)
            {
                // For a point, only the system-number line can appear.
                if (sysNoName.Trim() != "")
                    strProp = "系统编号：" + sysNoName;
            }
            else//线
            {
                //扣减
                string keValue = "";

                //扣减
                keValue = GetXPropertieValue(xvdfs, "kj");
                // Every non-point figure takes this branch, which later casts the figure to
                // BaseLine for its length. Any other figure type therefore throws
                // InvalidCastException when that length line is built.
                if (keValue.Trim() != "" && keValue.Trim() != "0")
                    strProp = "扣减:" + keValue;
                //预留量
                keValue = GetXPropertieValue(xvdfs, "propYLValue");
                if (keValue.Trim() != "" && keValue.Trim() != "0")
                {
                    if (strProp == "")
                        strProp = "预留量:" + keValue;
                    else
                        strProp = strProp + "\n" + "预留量:" + keValue;
                }
                //垂直高度
                keValue = GetXPropertieValue(xvdfs, "propHeight");
                if (keValue.Trim() != "" && keValue.Trim() != "0")
                {
                    if (strProp == "")
                        strProp = "垂直高度:" + keValue;
                    else
                        strProp = strProp + "\n" + "垂直高度:" + keValue;
                }
                //手工调整值
                keValue = GetXPropertieValue(xvdfs, "propEdit");
                if (keValue.Trim() != "" && keValue.Trim() != "0")
                {
                    if (strProp == "")
                        strProp = "手动调整值:" + keValue;
                    else
                        strProp = strProp + "\n" + "手动调整值:" + keValue;
                }
                 //数量
                keValue = GetXPropertieValue(xvdfs, "propNum");
                // After these optional lines the length is always added, then the system number if
                // it resolves to a name.
                if (keValue.Trim() != "" && keValue.Trim() != "0")
                {
                    if (strProp == "")
                        strProp = "数量:" + keValue;
                    else
                        strProp = strProp + "\n" + "数量:" + keValue;
                }
              

                //长度
                if (strProp == "") strProp = "长度：" + ((BaseLine)vdf).Length.ToString("0.000");
                else
                    strProp = strProp + '\n' + "长度：" + ((BaseLine)vdf).Length.ToString("0.000");


                //系统编号
                if (sysNoName.Trim() != "")
                    strProp = strProp + '\n' + "系统编号：" + sysNoName;
            }
            return strProp;
        }

        /// <summary>
        /// 字符属性值
        /// </summary>
        /// <param name="vdxps"></param>
        /// <param name="vdxpName"></param>
        /// <returns></returns>
        private string GetXPropertieValue(vdXProperties vdxps, string vdxpName)
        {
            // A missing property gives "", which callers use as "not set".
            vdXProperty vdxp = vdxps.FindName(vdxpName);
            if (vdxp == null) return "";
            return vdxp.PropValue.ToString();
        }

        /// <summary>
        /// 根据控件的 Object找到属性名对应的属性值
        /// </summary>
        /// <param name="vdf"></param>
        /// <param name="propName"></param>
        /// <returns></returns>
        private string GetPropertyValue(vdFigure vdf, string propName)
        {
            if (vdf is CFigureBase.PointClass)
            {
               
            }
            else if(vdf is CFigureBase.CLine)
            {
            }
            else if (vdf is CFigureBase.BaseLine)
            {
            }
            return "";
        }

        /// <summary>
        /// 查找编号
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string FindSysNo(string id)
        {
            // A blank id returns "" without touching the dataset.
            if (id.Trim() == "") return "";
            // The id is placed into a filter expression, so it must be valid filter syntax; the
            // first matching SysCode row supplies the display name.
            GCLDataSet.SysCodeRow[] rows = (GCLDataSet.SysCodeRow[])this.userDataSet.SysCode.Select("ID=" + id);

            if (rows.Length == 0) return "";
            GCLDataSet.SysCodeRow row = rows[0];
            if (row == null) return "";

            return row.Name.ToString();
        }

        #region  更新构件
        /// <summary>
        /// 属性改动时的公共改变办法
        /// 更改1、当前选中构件
        /// 2、管理属性对应的每一个构件实体；
        /// </summary>
        /// <param name="propName">改动的构件属性</param>
        /// <param name="propValue">改动后的属性值</param>
        /// <param name="baseRow">改动构件的数据库记录</param>
        public void PropertyGridValueChanged(string propName,
            string propValue,
            GCLDataSet.UBaseDataRow baseRow)
        {
            //更新对应构件
            string ubaseID;
            string compCode;


            // The record's ID is matched against entity TypeIDs and layer names in the update
            // helpers.
            ubaseID = baseRow.ID.ToString();
            // The template code decides in UpdateVdfSpec whether a spec change affects drawn
            // width, so the record must have a parent CompTemplate row.
            compCode = baseRow.CompTemplateRow.Code.ToString();

            //更新视图中所有实体
            switch (propName)
            {
                // Cases are keyed on the grid's display labels, so a changed label falls through
                // silently. "型号" and "备注" deliberately change nothing in the drawing.
                case "规格":
                    this.UpdateVdfSpec(compCode, ubaseID, propValue);
                    break;

                case "型号":

                    break;

                case "颜色":
                    this.UpdateVdfColor(ubaseID, propValue);
                    break;

                case "名称":
                    this.UpdateVdfName(ubaseID, propValue);
                    break;

                case "构件大小":
                    this.UpdateVdfSize(ubaseID, propValue);
                    break;

                case "线宽":
                    this.UpdateVdfPenWidth(ubaseID, propValue);
                    break;

                case "备注":

                    break;
            }

        }

        /// <summary>
        /// 更改颜色
        /// </summary>
        /// <param name="compId"></param>
        /// <param name="colorValue"></param>
        private void UpdateVdfColor(string compId, string colorValue)
        {
            // Colour is applied to the layer named after the component id, not to individual
            // entities; if no such layer exists nothing changes.
            if (this.vDraw.ActiveDocument.Layers.FindName(compId) != null)
            {
                int m_r;
                // The value must be an integer string or int.Parse throws FormatException to the
                // caller.
                m_r = int.Parse(colorValue);

                // FromWin32 reads the value as 0x00BBGGRR, so 255 gives red and 16711680 gives
                // blue.
                this.vDraw.ActiveDocument.Layers.FindName(compId).PenColor.SystemColor = System.Drawing.ColorTranslator.FromWin32(m_r);
            }
           
        }

        /// <summary>
        /// 更改构件规格
        /// 1、只有管线才能改规格
        /// 2、管线从规格中提取管线的内径属性
        /// </summary>
        /// <param name="compCode"></param>
        /// <param name="compId"></param>
        /// <param name="specValue"></param>
        private void UpdateVdfSpec(string compCode, string compId, string specValue)
        {
           
            // Only the two component codes handled in GetPipeWidth react to a spec change; any
            // other code leaves the drawing as is.
            if (compCode == "A03002001" || compCode == "A03002002")
            {
                foreach (vdFigure vdf in this.vDraw.ActiveDocument.ActiveLayOut.Entities)
                {
                    string ubaseId = GetUCompId(vdf);
                    if (ubaseId == "") continue;

                    if (ubaseId != compId.ToString()) continue;

                    // Only CLine entities of the matching component get the new width; other
                    // matching figures are skipped.
                    if (vdf is CFigureBase.CLine)
                    {
                        ((CFigureBase.CLine)vdf).Width = GetPipeWidth(compCode, specValue);
                        vdf.Update();

                    }
                }
            }
        }

        /// <summary>
        /// 得到管线宽度
        /// </summary>
        /// <returns></returns>
        private double GetPipeWidth(string code, string ppSpec)
        {
            // 150 is the fallback width when the spec cannot be parsed. For the first code the
            // spec's first character is dropped, e.g. "D200" gives 200; for the second the part
            // before '*' is used, e.g. "400*300" gives 400. An empty spec gives the fallback width.
            double dw = 150;
            double td = 0;

            switch (code)
            {
                case "A03002001"://建筑模块间管道

                    // Dropping the first character means a one-character spec becomes "" and fails
                    // to parse, so it keeps the fallback width.
                    string sspec = string.IsNullOrEmpty(ppSpec) ? "" : ppSpec.Substring(1, ppSpec.Length - 1);
                    if (double.TryParse(sspec, out td))
                        dw = td;
                    break;

                case "A03002002": //管沟名称

                    string[] ss = ppSpec.Split('*');
                    if (double.TryParse(ss[0], out td))
                        dw = td;

                    break;
            }
      

            // Any code other than the two cases also returns 150.
            return dw;
        }


        /// <summary>
        /// 更改，构件的线宽
        /// </summary>
        /// <param name="compId"></param>
        /// <param name="penWidth"></param>
        private void UpdateVdfPenWidth(string compId, string penWidth)
        {
            // A non-numeric width or any error during the walk is swallowed. Entities already
            // changed before the error keep their new values.
            try
            {
                double d = double.Parse(penWidth);

                foreach (vdFigure vdf in this.vDraw.ActiveDocument.ActionLayout.Entities)
                {
                    string ubaseId = GetUCompId(vdf);
                    if (ubaseId == "") continue;

                    if (ubaseId != compId.ToString()) continue;

                    // The StandPointClass test comes first, so a StandPointClass gets half the
                    // width as its radius; for example, 6 gives a radius of 3. Base lines get the
                    // full value as pen width.
                    if (vdf is CFigureBase.StandPointClass)
                    {
                        ((CFigureBase.StandPointClass)vdf).Radius = d /2;
                    }
                    else if (vdf is CFigureBase.BaseLine)
                    {
                        ((CFigureBase.BaseLine)vdf).PenWidth = d;
                    }

                }
            }
            catch
            {
            }
           
        }


        /// <summary>
        /// 更改图元的大小
        /// </summary>
        /// <param name="compId"></param>
        /// <param name="ppSize"></param>
        private void UpdateVdfSize(string compId, string ppSize)
        {
            // Not wrapped in try, so a non-numeric size throws to the caller before any entity
            // changes.
            double d = double.Parse(ppSize);

            foreach (vdFigure vdf in this.vDraw.ActiveDocument.ActionLayout.Entities)
            {
                string ubaseId = GetUCompId(vdf);
                if (ubaseId == "") continue;

                if (ubaseId != compId.ToString()) continue;

                // Both radii on a point get the same value.
                if (vdf is CFigureBase.PointClass)
                {
                    ((CFigureBase.PointClass)vdf).Radius = d;
                    ((CFigureBase.PointClass)vdf).XDRadius = d;
                }
            }
        }

        /// <summary>
        /// 更改名字，点，管线，坡度线
        /// </summary>
        /// <param name="compId"></param>
        /// <param name="ppName"></param>
        private void UpdateVdfName(string compId, string ppName)
        {
            // Renames every entity whose TypeID equals the component id; each matching entity is
            // updated even if none of the type branches applied.
            foreach (vdFigure vdf in this.vDraw.ActiveDocument.ActionLayout.Entities)
            {
                string ubaseId = GetUCompId(vdf);
                if (ubaseId == "") continue;

                //定位图号
                if (ubaseId != compId.ToString()) continue;

                // Only figures that GetUCompId recognises as PointClass or BaseLine reach these
                // tests. The first matching branch sets the text, so the more specific types are
                // tested before their broader ones.
                if (vdf is CFigureBase.StandPointClass)
                    ((CFigureBase.StandPointClass)vdf).TextString = ppName;
                else if (vdf is CFigureBase.PointClass)
                    ((CFigureBase.PointClass)vdf).TextString = ppName;
                else if (vdf is Bridge)
                    ((Bridge)vdf).Text = ppName;
                else if (vdf is CLine)
                {
                    ((CLine)vdf).Text = ppName;
                }
                else if (vdf is CFigureBase.BaseLine)
                {
                    ((CFigureBase.BaseLine)vdf).Text = ppName;
                }
                vdf.Update();
            }
        }

        /// <summary>
        /// //获取构件的编号
        /// </summary>
        /// <returns></returns>
        private string GetUCompId(vdFigure vdf)
        {
            //点
            if (vdf is CFigureBase.PointClass)
                return ((CFigureBase.PointClass)vdf).TypeID;
            else if (vdf is CFigureBase.BaseLine)
                return ((CFigureBase.BaseLine)vdf).TypeID;
            else
                return "";
        }

        /// <summary>
        /// 按构件Id查找构件行
        /// </summary>
        /// <param name="compID"></param>
        /// <returns></returns>
        private GCLDataSet.UBaseDataRow GetUBaseRow(string compID)
        {
            // The lookup goes through CommonMethod rather than the userDataSet field.
            return CommonMethod.GetUBaseRow(compID);
        }
        #endregion

        #region 图层隐藏操作
        /// <summary>
        /// 图层管理
        /// </summary>
        public void LayerManage()
        {
            Story.frmLayer frm = new frmLayer();
            // Mode 1 manages the drawing's own layers and also receives the component dataset.
            frm.ShowType = 1;
            frm.DataSet = this.userDataSet;
            frm.Layers = this.vDraw.ActiveDocument.Layers;
            frm.ShowDialog();
            frm.Dispose();
        }


        /// <summary>
        /// 底图管理
        /// </summary>
        public void DTLayerManage()
        {
            // The background picture lives in the external reference of the "myblock" block.
            // Without that block or its reference there is nothing to manage.
            MiviTro.Professional.vdPrimaries.vdBlock bPic = this.vDraw.ActiveDocument.Blocks.FindName("myblock");
            if (bPic == null) return;

            vdDocument curPng = bPic.ExternalReference;

            if (curPng == null) return;

            Story.frmLayer frm = new frmLayer();
            // Mode 2 manages the picture document's layers and gets no dataset.
            frm.ShowType = 2;
            frm.Layers = curPng.Layers;
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// 隐藏图层
        /// </summary>
        public void SetLayerInVisible()
        {
            // The axis display is turned off while the user picks an entity and restored on every
            // exit path below.
            int axis = this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            vdFigure curentity = null;
            this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;

            gPoint dummy;
            this.vDraw.ActiveDocument.ActionUtility.getUserEntity(out curentity, out dummy);

            if (curentity == null)
            {
                this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = axis;
                return;
            }

            GCLDataSet.UBaseDataRow dataRow = null;

            //判断，是否是图层0上的底图，找到最顶层底图
            if (curentity.Layer.Name != "底图")
            {
                // Layer names of component layers are component ids, so the record supplies the
                // readable name shown in the prompt.
                dataRow = this.GetUBaseRow(curentity.Layer.Name.ToString());
            }
            else
            {
                vdArray<vdFigure> vds;
                vdArray<Matrix> insertPath;
                // A pick on the background layer is resolved to the entities nested under the pick
                // point inside the block reference.
                this.vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null, this.vDraw.ActiveDocument.ActiveActionRender.View2PixelI(dummy),
                    this.vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, out vds, out insertPath, false);

                //至少包含底图，图层，对象
                if (vds.Count < 2)
                {
                    this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = axis;
                    return;
                }

                if (vds.Count > 2)
                    curentity = vds[vds.Count - 2];
                else
                    curentity = vds[0];
            }

            string curLayer = "";
            // Shows the component name when the layer maps to a record, otherwise the raw layer
            // name.
            if (dataRow != null)
                curLayer = dataRow.Name.ToString();
            else
                curLayer = curentity.Layer.Name.ToString();
            //图层为0
            if (curLayer == "0")
            {
                this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = axis;
                return;
            }


            if (System.Windows.Forms.MessageBox.Show("是否隐藏图层'" + curLayer + "'？",
                        "提示：",
                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    vdLayer curLayer1 = curentity.Layer;

                    try
                    {
                        // The active layer is switched to "0" before freezing. This has its own
                        // try so that a failure here does not stop the freeze.
                        this.vDraw.ActiveDocument.ActiveLayer = this.vDraw.ActiveDocument.Layers.FindName("0");
                    }
                    catch { }

                    // Any failure while freezing is swallowed and the layer may stay visible.
                    curLayer1.Frozen = true;
                }
                catch { }
            }

            this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = axis;
        }

        /// <summary>
        /// 隐藏其他图层
        /// </summary>
        public void SetLayerVisible()
        {
            int axis = this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            vdFigure curentity = null;
            this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;

            gPoint dummy;
            this.vDraw.ActiveDocument.ActionUtility.getUserEntity(out curentity, out dummy);


            if (curentity == null)
            {
                this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = axis;
                return;
            }

            // Picking the background picture cancels the operation.
            if (curentity.Layer.Name == "底图")
            {
                this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = axis;
                return;
            }
            GCLDataSet.UBaseDataRow dataRow = null;

            dataRow = this.GetUBaseRow(curentity.Layer.Name.ToString());

            // Only layers that map to a component record can be kept alone.
            if (dataRow == null)
            {
                this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = axis;
                return;
            }


            string curLayer = dataRow.Name.ToString();

            //hide layers
            if (System.Windows.Forms.MessageBox.Show("是否隐藏除'" + curLayer + "'以外的其它图层？",
                      "提示：",
                      System.Windows.Forms.MessageBoxButtons.OKCancel,
                       System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
            {
                foreach (vdLayer layer1 in vDraw.ActiveDocument.Layers)
                {
                    try
                    {
                        // Every layer except the picked one and the background layer is frozen;
                        // each layer has its own try, so one failure does not stop the rest.
                        if (layer1.Name != curentity.Layer.Name && layer1.Name != "底图")
                        {
                            layer1.Frozen = true;
                        }
                    }
                    catch { }
                }
            }

            this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = axis;
        }

        /// <summary>
        /// 置所有图层为可见
        /// </summary>
        public void ShowAllLayer()
        {
            foreach (vdLayer lay1 in vDraw.ActiveDocument.Layers)
            {
                // Layer "0" and the background layer are left as they are. Background visibility
                // is handled only by ShowPic and HidePic.
                if (lay1.Name == "0" || lay1.Name == "底图") continue;

                lay1.Frozen = false;
            }
        }
        #endregion

        #region 底图操作

        public void ShowPic()
        {
            // Does nothing if the background layer does not exist.
            MiviTro.Professional.vdPrimaries.vdLayer curLayer = compProperty.FindLayerByName("底图");
            if (curLayer != null)
                curLayer.Frozen = false;
        }

        public void HidePic()
        {
            MiviTro.Professional.vdPrimaries.vdLayer curLayer = compProperty.FindLayerByName("底图");

            if (curLayer != null)
                curLayer.Frozen = true;
        }

        public void DelPic()
        {
            // Nothing is removed unless the user confirms.
            if (System.Windows.Forms.MessageBox.Show("是否删除底图？",
                   "提示：",
                   System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.OK)
                return;

            // Entities are removed while the loop walks a copy of the collection; the try below does
            // not cover this loop.
            foreach (vdFigure aItem in this.vDraw.ActiveDocument.ActionLayout.Entities.Cast<vdFigure>().ToArray())
            {
                // Null entries in the collection are skipped.
                if (aItem != null)
                {
                    if (aItem.Layer.Name == "底图")
                    {
                        vDraw.ActiveDocument.ActionLayout.Entities.RemoveItem(aItem);
                    }
                }
              
            }

            try
            {
                // The steps run in order: files of the picture block, then the block, then the
                // layer. An exception skips the remaining steps and is swallowed.
                vdBlock mb = null;
                //图片操作，会生成一个myblock
                mb = this.vDraw.ActiveDocument.Blocks.FindName("myblock");

                this.DelRefPic(mb);

                if (mb != null)
                    vDraw.ActiveDocument.Blocks.RemoveItem(mb);


                vdLayer pLayer = vDraw.ActiveDocument.Layers.FindName("底图");
                if (pLayer != null)
                {
                    vDraw.ActiveDocument.Layers.RemoveItem(pLayer);
                }
            }
            catch { }
            
        }

        private void DelRefPic(vdBlock vb)
        {
            // A missing block or a block without a loaded reference leaves all files untouched.
            if (vb == null) return;

            // The reference path is read before the document is altered and is deleted last.
            string bpath = vb.ExternalReferencePath;

            StringBuilder sp = new StringBuilder();
            vdDocument dvb = vb.ExternalReference;

            if (dvb == null) return;

            //删除原文件
            for (int i = 0; i < dvb.Images.Count; i++)
            {
                string picPath = dvb.Images[i].FileName;
                if (System.IO.File.Exists(picPath))
                {
                    sp.Append(picPath);
                    sp.Append("*");
                }
            }

            //删除各图片
            dvb.Images.RemoveAll();
            // The images are cleared and the document is saved under its own name before the image
            // files are deleted.
            dvb.SaveAs(dvb.FileName, null);


            // The trailing separator leaves an empty last entry. For example, "a.png*b.png*"
            // splits into "a.png", "b.png" and "", and the empty entry is skipped below.
            string[] picPaths = sp.ToString().Split('*');
            foreach (string p1 in picPaths)
            {
                // Each image deletion has its own try, so one locked file does not stop the rest.
                try
                {
                    if (p1 != "")
                        File.Delete(p1);
                }
                catch { }
            }

            // This deletion is not guarded here; a failure propagates to the catch in DelPic.
            if (File.Exists(bpath))
                File.Delete(bpath);

        }

        /// <summary>
        /// 操作底图中图层颜色
        /// </summary>
        /// <param name="operateStyle">0-还原底图颜色；1-设置底图灰色</param>
        public void OperateDTPicColor(int operateStyle)
        {

            vdBlock bPic = this.vDraw.ActiveDocument.Blocks.FindName("myblock");
            if (bPic == null) return;

            vdDocument curPng = bPic.ExternalReference;

            if (curPng == null) return;

            // 0 restores the saved colours; any other value greys the picture.
            if (operateStyle == 0)//还原底图
            {
                this.ComeBackDTColor(curPng);
            }
            else//设置灰色
            {
                this.SetDTPicToGray(curPng);
            }
        }

        /// <summary>
        /// 再现底图原属性颜色
        /// </summary>
        /// <param name="curDoc"></param>
        private void ComeBackDTColor(vdDocument curDoc)
        {

            //RGB颜色转换为windows.绘图颜色
            if (curDoc.ActiveLayOut.XProperties.FindName("DTPicColor") != null)
            {
                foreach (vdLayer curLayer in curDoc.Layers)
                {
                    try
                    {
                        // The stored values come from Color.ToArgb, so FromArgb reproduces the
                        // original colour; for example, opaque red is stored as -65536.
                        string rgbColor = this.GetDTColorValue(curDoc, curLayer.Name.ToString(), "DTPicColor");

                        // "no" marks a layer that has no saved entry, such as one added after the
                        // colours were saved.
                        if (rgbColor == "no")
                        {
                            continue;
                        }
                        int colorValue;

                        try
                        {
                            // An unparsable value skips this layer only.
                            colorValue = int.Parse(rgbColor);
                            curLayer.PenColor.SystemColor = System.Drawing.Color.FromArgb(colorValue);

                            curLayer.Update();
                        }
                        catch
                        {
                            continue;
                        }

                    }
                    catch { }
                }

            }


            //修改标注样式
            if (curDoc.ActiveLayOut.XProperties.FindName("DTPicDimColor") != null)
            {
                foreach (vdDimstyle curLayer in curDoc.DimStyles)
                {
                    try
                    {
                        string rgbColor = this.GetDTColorValue(curDoc, curLayer.Name.ToString(), "DTPicDimColor");

                        if (rgbColor == "no")
                        {
                            continue;
                        }
                        int colorValue;

                        try
                        {
                            colorValue = int.Parse(rgbColor);
                            curLayer.DimLineColor.SystemColor = System.Drawing.Color.FromArgb(colorValue);

                            curLayer.Update();
                        }
                        catch
                        {
                            continue;
                        }
                    }
                    catch { }
                }

            }

        }

        /// <summary>
        /// 从对应属性中，读出指定构件的颜色配置
        /// </summary>
        /// <param name="curDoc"></param>
        /// <param name="curName"></param>
        /// <param name="styleName">属性名</param>
        /// <returns></returns>
        private string GetDTColorValue(vdDocument curDoc, string curName, string styleName)
        {
            // The property holds "name,argb" entries joined by '^'. The text after the first comma
            // of the first entry whose name matches is returned; for example,
            // "0,-16777216^Walls,-65536" with "Walls" gives "-65536".
            string rgbValue = "no";
            vdXProperty picProperty = null;
            picProperty = curDoc.ActiveLayOut.XProperties.FindName(styleName);
            // "no" is returned both when the property is missing and when no entry matches.
            if (picProperty == null) return "no";

            string allValue = picProperty.PropValue.ToString();

            string[] allColors = allValue.Split('^');
            foreach (string dt in allColors)
            {
                // An entry without a comma makes Substring throw; the callers' try blocks absorb
                // this and skip that layer.
                int i = dt.IndexOf(",");

                string dl = dt.Substring(0, i);
                i++;
                if (dl == curName)
                {
                    rgbValue = dt.Substring(i, dt.Length - i);
                    break;
                }
            }

            return rgbValue;
        }

        /// <summary>
        /// 底图变灰色
        /// </summary>
        /// <param name="curDoc"></param>
        private void SetDTPicToGray(vdDocument curDoc)
        {
            // Colours are saved only when a saved set is missing, so greying twice does not
            // overwrite the originals with grey.
            if (curDoc.ActiveLayOut.XProperties.FindName("DTPicColor") == null
                || curDoc.ActiveLayOut.XProperties.FindName("DTPicDimColor") == null)
                SavePicColor(curDoc);

            //设置图层颜色
            if (curDoc.ActiveLayOut.XProperties.FindName("DTPicColor") != null)
            {
                foreach (vdLayer curLayer in curDoc.Layers)
                {
                    try
                    {
                        curLayer.PenColor = new vdColor(System.Drawing.Color.Gray);
                    }
                    catch { }
                }
            }

            if (curDoc.ActiveLayOut.XProperties.FindName("DTPicDimColor") != null)
            {
                foreach (vdDimstyle curLayer in curDoc.DimStyles)
                {
                    try
                    {
                        curLayer.DimLineColor = new vdColor(System.Drawing.Color.Gray);
                    }
                    catch { }
                }

            }
        }

        /// <summary>
        /// 保存底图属性的的颜色，到X前
        /// </summary>
        /// <param name="curDoc"></param>
        private void SavePicColor(vdDocument curDoc)
        {
            // Builds "name,argb" entries joined by '^', skipping any layer whose colour cannot be
            // read.
            string allLayColors = "";
            string rgbColor;
             int c;

            vdXProperty picProperty = null;
            foreach (vdLayer curLayer in curDoc.Layers)
            {
                try
                {
                    string layName = curLayer.Name.ToString();
                    c = curLayer.PenColor.SystemColor.ToArgb();
                    rgbColor = c.ToString();

                    if (allLayColors == "")
                        allLayColors = layName + "," + rgbColor;
                    else
                        allLayColors = allLayColors + "^" + layName + "," + rgbColor;
                   
                }
                catch { }
            }

            // The property is created if missing but only written when at least one layer was
            // recorded.
            picProperty = curDoc.ActiveLayOut.XProperties.FindName("DTPicColor");
            if (picProperty == null)
                picProperty = curDoc.ActiveLayOut.XProperties.Add("DTPicColor");
            if (allLayColors != "")
                picProperty.PropValue = allLayColors;

            // Dimension styles are saved in the same format under a separate property.
            string allDimStyles = "";
            foreach (vdDimstyle curLayer in curDoc.DimStyles)
            {
                try
                {
                    string layName = curLayer.Name.ToString();
                     c = curLayer.DimLineColor.SystemColor.ToArgb();
                    rgbColor = c.ToString();

                    if (allDimStyles == "")
                        allDimStyles = layName + "," + rgbColor;
                    else
                        allDimStyles = allDimStyles + "^" + layName + "," + rgbColor;
                   
                }
                catch { }
            }

            picProperty = null;
            picProperty = curDoc.ActiveLayOut.XProperties.FindName("DTPicDimColor");
            if (picProperty == null)
                picProperty = curDoc.ActiveLayOut.XProperties.Add("DTPicDimColor");
            if (allDimStyles != "")
                picProperty.PropValue = allDimStyles;
        }
        #endregion


        #region 批量改变高度
        /// <summary>
        /// 改变高度（单个）
        /// </summary>
        /// <param name="vdf"></param>
        public void UpdateHeight(vdFigure vdf )
        {
            // Nothing happens for a null figure.
            if (vdf == null) return;

            frmHeight pFrmHeight = new frmHeight();

            // Points prefill their origin height, and Bridge and CLine prefill their last vertex
            // height. Base lines prefill both start and end heights in the vertical form. Any
            // other figure opens the dialog with its defaults and nothing is applied on OK.
            string temp = "0";

            if (vdf is CFigureBase.PointClass)
            {
              temp = ((PointClass)vdf).Origin.z.ToString();
              pFrmHeight.StartHeight = temp;
              pFrmHeight.FormStyle = frmHeight.ShowType.enCommon;
              pFrmHeight.OperStyle = frmHeight.OperType.enPoint;
            }
            else if (vdf is CFigureBase.Bridge)
            {
                temp = ((Bridge)vdf).VertexList.Last().z.ToString();
                
                pFrmHeight.StartHeight = temp;
                pFrmHeight.FormStyle = frmHeight.ShowType.enCommon;
                pFrmHeight.OperStyle = frmHeight.OperType.enPoint;
            }
            else if (vdf is CFigureBase.CLine)//勇于封堵圈
            {
                temp = ((CLine)vdf).VertexList.Last().z.ToString();

                pFrmHeight.StartHeight = temp;
                pFrmHeight.FormStyle = frmHeight.ShowType.enCommon;
                pFrmHeight.OperStyle = frmHeight.OperType.enPoint;

            }
            else if (vdf is CFigureBase.BaseLine)
            {

                pFrmHeight.StartHeight = ((BaseLine)vdf).VertexList[0].z.ToString();
                pFrmHeight.EndHeight = ((BaseLine)vdf).VertexList.Last().z.ToString();
                pFrmHeight.FormStyle = frmHeight.ShowType.enVertical;
                pFrmHeight.OperStyle = frmHeight.OperType.enLine;
            }
     

            pFrmHeight.IsShortCutButton = true;
            // Heights are read back with double.Parse, so the dialog must return numeric text or
            // the call throws.
            if (pFrmHeight.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                if (vdf is CFigureBase.PointClass)
                {
                    ((PointClass)vdf).Origin.z = double.Parse(pFrmHeight.StartHeight);
                }
                else if (vdf is CFigureBase.Bridge)
                {
                    // A single height is written to every vertex, flattening the figure; for
                    // example, vertices at 1, 2 and 3 all become 2.5 if 2.5 is entered.
                    foreach (Vertex ve in ((Bridge)vdf).VertexList)
                    {
                        ve.z = double.Parse(pFrmHeight.StartHeight);
                    }
                    vdf.Update();
                }
                else if (vdf is CFigureBase.CLine)//围堰封堵圈
                {
                    foreach (Vertex ve in ((CLine)vdf).VertexList)
                    {
                        ve.z = double.Parse(pFrmHeight.StartHeight);
                    }
                    vdf.Update();
                }
                else if (vdf is CFigureBase.BaseLine)
                {
                    ((BaseLine)vdf).VertexList[0].z = double.Parse(pFrmHeight.StartHeight);
                    ((BaseLine)vdf).VertexList.Last().z = double.Parse(pFrmHeight.EndHeight);
                }
            }
            // Disposed after OK or Cancel once the values have been applied.
            pFrmHeight.Dispose();
        }

       #endregion



    }
}
