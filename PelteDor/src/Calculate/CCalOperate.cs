/*
 * Maintains the rows that hang off a component's private property row in a shared GCLDataSet.
 * These are summary amount rows, built from selected expressions or as a zero placeholder, and
 * related info rows copied from preset norm rows with their parent/child links kept. Every add or
 * delete goes straight into the dataset's tables, so the dataset must be supplied through the
 * constructor or the UserData setter before any call. Helper readers flatten the component's
 * property rows into strings that are stamped onto each new row. Deletes remove child rows before
 * their property row, and the paste methods either re-point existing rows to a new PicID (cut) or
 * clone them (copy).
 */
using System;
using CGCLDataService;



namespace PelteDor.Calculate
{
    class CCalOperate
    {
        /// <summary>
        /// Names left out of GetCompPropertyValueStr, separated by carets. A name is excluded when
        /// IndexOf finds it anywhere in this text, not only as a whole entry.
        /// </summary>
        private string PropertyCodes = "propLength^propLenExp^propEdit^propEditExp^ppLineWidth^ppSize^ppColor";
        /// <summary>
        /// The dataset every method reads and writes. It stays null until the constructor or
        /// UserData sets it, and the methods use it without a null check.
        /// </summary>
        private GCLDataSet userData = null;
        /// <summary>
        /// Write-only: callers can swap the dataset but cannot read it back through this property.
        /// </summary>
        public GCLDataSet UserData
        {
            set { userData = value; }
        }
        public CCalOperate(GCLDataSet Data)
        {
            userData = Data;
        }
        /// <summary>
        /// 为组件的私有属性行添加汇总行:判断工料机表达式的选中状态
        /// </summary>
        /// <param name="pRow"></param>
        public void AddAmountRows(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // Only expression rows linked to this component's base data row are considered. If
            // none has Selected set, no amount row is added.
            GCLDataSet.UBaseDataRow baseRow = pRow.UBaseDataRow;
            GCLDataSet.UCompExpressionRow[] expressRows = baseRow.GetUCompExpressionRows();
            foreach (GCLDataSet.UCompExpressionRow expRow in expressRows)
            {
                if (expRow.Selected == true)
                {
                    AddExpressionToAmountRow(pRow, expRow);
                }
            }
        }
        /// <summary>
        /// 为组件的私有属性添加汇总行:把工料机的公式写入备份数据库有效表
        /// </summary>
        public void AddExpressionToAmountRow(GCLDataSet.UCompPrivatePropertyRow pRow, GCLDataSet.UCompExpressionRow expRow)
        {
            // Builds one amount row from the expression. A null name, expression or unit becomes
            // an empty string, Result and ResultExp are not set here, and Numb starts at 1.
            GCLDataSet.UCompAmountRow amountRow = (GCLDataSet.UCompAmountRow)userData.UCompAmount.NewRow();
            amountRow.Name = expRow.IsNameNull() == true ? "" : expRow.Name;
            amountRow.Formula = expRow.IsExpressionNull() == true ? "" : expRow.Expression;
            amountRow.ExpressID = expRow.ID;
            amountRow.ModalID = expRow.ModalID;
            amountRow.Unit = expRow.IsUnitNull() == true ? "" : expRow.Unit;
            // Property, remark and material/thickness are read as strings from the component's
            // property rows at this moment. Later edits to those properties do not change this
            // row.
            amountRow.Property = GetCompPropertyValueStr(pRow.UBaseDataRow);
            amountRow.Remark = GetUCompRemark(pRow.UBaseDataRow, "ppRemark");
            amountRow.MatThickness = GetUCompMatThickness(pRow.UBaseDataRow, "ppMat", "ppThickness");
            // PPID ties the row to its property row, and PicID is taken from the same property
            // row.
            amountRow.PPID = pRow.ID;
            amountRow.Numb = 1;
            amountRow.PicID = pRow.PicID;
            userData.UCompAmount.Rows.Add(amountRow);
        }

        /// <summary>
        /// 为组件的私有属性添加汇总行:添加的汇总行是叶子孩子, 在type=1选中状态为新建时使用
        /// </summary>
        public GCLDataSet.UCompAmountRow AddAmountRow(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // Adds a placeholder amount row with no expression behind it. Formula, Result and
            // ResultExp are all 0, ExpressID and ModalID are 0, and the row is returned so the
            // caller can edit it.
            GCLDataSet.UCompAmountRow amountRow = (GCLDataSet.UCompAmountRow)userData.UCompAmount.NewRow();
            amountRow.Name = pRow.UBaseDataRow.Name.ToString();
            amountRow.Formula = "0";
            amountRow.ExpressID = 0;
            amountRow.ModalID = 0;
            // The unit is "个" when the template's shapeType is 1, and "m" for any other shape
            // type.
            amountRow.Unit = pRow.UBaseDataRow.CompTemplateRow.shapeType == 1 ? "个" : "m";
            amountRow.Property = GetCompPropertyValueStr(pRow.UBaseDataRow);
            amountRow.Remark = GetUCompRemark(pRow.UBaseDataRow, "ppRemark");
            amountRow.MatThickness = GetUCompMatThickness(pRow.UBaseDataRow, "ppMat", "ppThickness");
            amountRow.Result = 0;
            amountRow.ResultExp = "0";
            amountRow.PPID = pRow.ID;
            amountRow.Numb = 1;
            amountRow.PicID = pRow.PicID;
            userData.UCompAmount.Rows.Add(amountRow);
            return amountRow;
        }

        /// <summary>
        /// 删除组件属性pRow及其所有相关数据
        /// </summary>
        /// <param name="picId"></param>
        public void DeletePrivatePropertyRows(int picId)
        {
            // Ids of 0 or below are ignored.
            if (picId > 0)
            {
                // Only Type=1 property rows with this PicID are removed. Each goes through
                // DeletePrivatePropertyRow, so its amount and related info rows are removed too.
                GCLDataSet.UCompPrivatePropertyRow[] propRows = (GCLDataSet.UCompPrivatePropertyRow[])userData.UCompPrivateProperty.Select("PicID=" + picId.ToString() + "and Type=1");
                foreach (GCLDataSet.UCompPrivatePropertyRow pRow in propRows)
                {
                    DeletePrivatePropertyRow(pRow);
                }
            }
        }

        /// <summary>
        /// 删除组件属性pRow及其所有相关数据
        /// </summary>
        /// <param name="pRow"></param>
        public void DeletePrivatePropertyRow(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // A null row is ignored.
            if (pRow != null)
            {
                // Children are looked up through pRow, so they are deleted while pRow is still a
                // current row. DataRow.Delete only marks rows that existed at the last
                // AcceptChanges; rows added since then are removed at once.
                GCLDataSet.UCompAmountRow[] amountRows = pRow.GetUCompAmountRows();
                foreach (GCLDataSet.UCompAmountRow amountRow in amountRows)
                {
                    DeleteAmountRow(amountRow);
                }
                GCLDataSet.RelateInfoRow[] rInfoRows = pRow.GetRelateInfoRows();
                foreach (GCLDataSet.RelateInfoRow rInfo in rInfoRows)
                {
                    DeleteRelateInfoRow(rInfo);
                }
                pRow.Delete();
            }
        }

        /// <summary>
        /// 删除汇总行,从UCompAmount表中
        /// </summary>
        /// <param name="amountRow"></param>
        public void DeleteAmountRow(GCLDataSet.UCompAmountRow amountRow)
        {
            if (amountRow != null)
                amountRow.Delete();
        }
        /// <summary>
        /// 删除相关信息行
        /// </summary>
        /// <param name="row"></param>
        public void DeleteRelateInfoRow(GCLDataSet.RelateInfoRow row)
        {
            if (row != null)
            {
                row.Delete();
            }
        }
        /// <summary>
        /// 选中一个组件时,在私有属性表中加入相关信息行
        /// </summary>
        /// <param name="pRow"></param>
        public void AddRelateInfoRows(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // ccid keeps the ID of the info row made for the current main norm, so that its
            // sub-norms can point at it. rinfoRow is reused for the children, which is why the ID
            // is saved first.
            int ccid = 0;
            GCLDataSet.RelateInfoRow rinfoRow = null;
            //得到组件相关主条目值
            GCLDataSet.RelateNormRow[] mRows = (GCLDataSet.RelateNormRow[])userData.RelateNorm.Select("CompID=" + pRow.CompID.ToString() + "and Type=1");
            // If the component has Type=1 norms, they are copied as a two-level tree. Otherwise
            // the base row's own related norms are copied flat, with no PID set.
            if (mRows.Length > 0)
            {
                foreach (GCLDataSet.RelateNormRow mRow in mRows)
                {
                    rinfoRow = AddRelateInfoRow(pRow, mRow);
                    // This is the ID the new info row carries after being added to the table, and
                    // it is used as the parent of the child rows below.
                    ccid = rinfoRow.ID;
                    //相关子条目
                    GCLDataSet.RelateNormRow[] cRows = (GCLDataSet.RelateNormRow[])userData.RelateNorm.Select("CompID=" + pRow.CompID.ToString() + "and PID=" + mRow.ID.ToString());
                    // Sub-norms are those of the same component whose PID is the main norm's ID.
                    // Each copy gets PID=ccid, so the info rows mirror the norm tree under new
                    // IDs. Example: main norm 7 with children 8 and 9 becomes info row N with two
                    // children whose PID is N.
                    foreach (GCLDataSet.RelateNormRow cRow in cRows)
                    {
                        rinfoRow = AddRelateInfoRow(pRow, cRow);
                        rinfoRow.PID = ccid;
                    }
                }
            }
            else
            {
                // Fallback: norms reached through the base data row's relation are added without
                // parent links.
                mRows = pRow.UBaseDataRow.GetRelateNormRows();
                foreach (GCLDataSet.RelateNormRow mRow in mRows)
                {
                    AddRelateInfoRow(pRow, mRow);
                }
            }


        }
        /// <summary>
        /// 私有属性表中加入相关信息行 
        /// </summary>
        /// <param name="pRow">组件的私有属性行</param>
        /// <param name="norRow">组件的预置相关行</param>
        public GCLDataSet.RelateInfoRow AddRelateInfoRow(GCLDataSet.UCompPrivatePropertyRow pRow, GCLDataSet.RelateNormRow norRow)
        {
            // Copies one norm into a new info row for pRow. Null text fields become empty strings
            // and a null Type becomes 2. RelateNormID keeps the link to the source norm, and
            // Property holds the component's current property string.
            GCLDataSet.RelateInfoRow rinfoRow = null;
            rinfoRow = userData.RelateInfo.NewRelateInfoRow();
            rinfoRow.PPID = pRow.ID;
            rinfoRow.Desc = norRow.IsDescNull() == true ? "" : norRow.Desc;
            rinfoRow.Formula = norRow.IsFormulaNull() == true ? "" : norRow.Formula;
            rinfoRow.Type = norRow.IsTypeNull() == true ? 2 : norRow.Type;
            rinfoRow.ModalNo = norRow.IsModalNoNull() == true ? "" : norRow.ModalNo;
            rinfoRow.ZYCode = norRow.IsZYCodeNull() == true ? "" : norRow.ZYCode;
            rinfoRow.Unit = norRow.IsUnitNull() == true ? "" : norRow.Unit;
            rinfoRow.RelateNormID = norRow.ID;
            rinfoRow.Property = GetCompPropertyValueStr(pRow.UBaseDataRow);
            rinfoRow.ItemID = norRow.ItemID;
            userData.RelateInfo.Rows.Add(rinfoRow);
            return rinfoRow;
        }
        /// <summary>
        /// 双击组合子条目时增加一条相关信息
        /// </summary>
        /// <param name="ppID"></param>
        /// <returns></returns>
        public GCLDataSet.RelateInfoRow AddNewRelateInfoRow(int ppID)
        {
            // Only PPID is filled. Every other column keeps the table's default until the caller
            // sets it.
            GCLDataSet.RelateInfoRow rinfoRow = null;
            rinfoRow = userData.RelateInfo.NewRelateInfoRow();
            rinfoRow.PPID = ppID;
            userData.RelateInfo.Rows.Add(rinfoRow);
            return rinfoRow;
        }
        /// <summary>
        /// 把除名称和数量以外的属性值写到一个string里
        /// </summary>
        /// <param name="baseRow"></param>
        /// <returns></returns>
        public string GetCompPropertyValueStr(GCLDataSet.UBaseDataRow baseRow)
        {
            // Joins the values of the component's property rows with commas, in row order,
            // skipping ppName and every name found in PropertyCodes. Example: ppName=A,
            // ppSpec=400*200, ppColor=255, ppMat=Steel gives "400*200,Steel". With nothing left,
            // the result is empty.
            string str = "";
            GCLDataSet.UCompPropertyRow[] propertyRows = baseRow.GetUCompPropertyRows();
            foreach (GCLDataSet.UCompPropertyRow prow in propertyRows)
            {
                if (prow.Name == "ppName")
                {
                    continue;
                }
                if (PropertyCodes.IndexOf(prow.Name.ToString()) < 0)
                {
                    if (str == "") str = prow.Value.ToString();
                    else str = str + "," + prow.Value.ToString();
                }

            }
            return str;
        }
        /// <summary>
        /// 得到组件的备注
        /// </summary>
        /// <param name="baseRow"></param>
        /// <returns></returns>
        public string GetUCompRemark(GCLDataSet.UBaseDataRow baseRow, string propName)
        {
            // Returns the value of the first property row named propName, or an empty string when
            // no row matches.
            string str = "";
            GCLDataSet.UCompPropertyRow[] propertyRows = baseRow.GetUCompPropertyRows();
            foreach (GCLDataSet.UCompPropertyRow prow in propertyRows)
            {
                if (prow.Name == propName)
                {
                    str = prow.Value.ToString();
                    break;
                }
            }
            return str;
        }

        /// <summary>
        /// 得到大管道的材质/壁厚
        /// </summary>
        /// <param name="baseRow"></param>
        /// <param name="propName1"></param>
        /// <param name="propName2"></param>
        /// <returns>材质/壁厚的形式返回</returns>
        private string GetUCompMatThickness(GCLDataSet.UBaseDataRow baseRow, string propName1, string propName2)
        {
            // Only base rows whose Code starts with "A03002" get a value. Any other code returns
            // an empty string.
            string str = "";
            string mat = "";
            string thick = "";
            // indx counts how many of the two properties have been found, so the loop stops once
            // both are seen.
            int indx = 0;
            if (baseRow.Code.StartsWith("A03002") == false) return str;
            GCLDataSet.UCompPropertyRow[] propertyRows = baseRow.GetUCompPropertyRows();
            foreach (GCLDataSet.UCompPropertyRow prow in propertyRows)
            {
                if (prow.Name.ToString() == propName1)
                {
                    mat = prow.Value.ToString(); indx++;
                }
                else if (prow.Name.ToString() == propName2)
                {
                    thick = prow.Value.ToString(); indx++;
                }
                if (indx == 2) break;
            }
            // The parts are always joined with a comma, even when one is missing. Material Steel
            // with thickness 3 gives "Steel,3"; if neither is found, the result is ",".
            str = mat + "," + thick;
            return str;
        }

        #region 剪切、粘贴操作
        /// <summary>
        /// 复制粘贴组件的组件属性及其子表
        /// </summary>
        /// <param name="pRow"></param>
        /// <param name="picId"></param>
        public void CopyToPastePrivatePropertyRow(GCLDataSet.UCompPrivatePropertyRow pRow, int picId)
        {
            // Clones the property row's values onto a new row for the target picId. The ID column
            // is not copied.
            GCLDataSet.UCompPrivatePropertyRow newRow = (GCLDataSet.UCompPrivatePropertyRow)userData.UCompPrivateProperty.NewRow();

            newRow.CompID = pRow.CompID;
            newRow.SysNoID = pRow.SysNoID;
            newRow.Height = pRow.Height;
            newRow.HeightExp = pRow.HeightExp;
            newRow.Length = pRow.Length;
            newRow.LengthExp = pRow.LengthExp;
            newRow.Numb = pRow.Numb;
            newRow.NumbExp = pRow.NumbExp;
            newRow.EditValue = pRow.EditValue;
            newRow.EditExp = pRow.EditExp;
            newRow.YLValue = pRow.YLValue;
            newRow.YLExp = pRow.YLExp;
            newRow.Type = pRow.Type;
            newRow.PicID = picId;

            // The new row goes into the table first, then each amount row of the source is cloned
            // with newRow.ID as its PPID. Related info rows are not cloned.
            userData.UCompPrivateProperty.Rows.Add(newRow);
            GCLDataSet.UCompAmountRow[] amountRows = pRow.GetUCompAmountRows();
            foreach (GCLDataSet.UCompAmountRow amountRow in amountRows)
            {
                CopyToPasteAmountRow(amountRow, newRow.ID, picId);
            }
            return;
        }
        /// <summary>
        /// 复制粘贴组件的组件属性的子表
        /// </summary>
        /// <param name="amountRow"></param>
        /// <param name="pRowId"></param>
        public void CopyToPasteAmountRow(GCLDataSet.UCompAmountRow amountRow, int pRowId, int picId)
        {
            GCLDataSet.UCompAmountRow newRow = null;
            // Copies every value except the links. PicID and PPID come from the parameters, so the
            // clone belongs to the pasted property row.
            newRow = (GCLDataSet.UCompAmountRow)userData.UCompAmount.NewRow();

            newRow.Property = amountRow.Property;
            newRow.Remark = amountRow.Remark;
            newRow.Name = amountRow.Name;
            newRow.Unit = amountRow.Unit;
            newRow.Numb = amountRow.Numb;
            newRow.Formula = amountRow.Formula;
            newRow.Result = amountRow.Result;
            newRow.ResultExp = amountRow.ResultExp;
            newRow.ExpressID = amountRow.ExpressID;
            newRow.ModalID = amountRow.ModalID;
            newRow.MatThickness = amountRow.MatThickness;
            newRow.PicID = picId;
            newRow.PPID = pRowId;

            userData.UCompAmount.Rows.Add(newRow);
        }
        /// <summary>
        /// 剪切/粘贴组件时的操作
        /// </summary>
        /// <param name="pRow"></param>
        /// <param name="picId"></param>
        public void CutToPastePrivatePropertyRow(GCLDataSet.UCompPrivatePropertyRow pRow, int picId)
        {
            // Cut/paste moves rather than clones: the same row gets the new PicID inside one edit
            // and keeps its ID.
            pRow.BeginEdit();
            pRow.PicID = picId;
            pRow.EndEdit();
            GCLDataSet.UCompAmountRow[] amountRows = pRow.GetUCompAmountRows();
            foreach (GCLDataSet.UCompAmountRow amountRow in amountRows)
            {
                // pRow.ID is unchanged by the move, so PPID is rewritten with the same value and
                // only PicID really changes. Related info rows are left as they are.
                CutToPasteAmountRow(amountRow, pRow.ID, picId);
            }
            return; 
        }
        /// <summary>
        /// 剪切/粘贴组件时的操作
        /// </summary>
        /// <param name="amountRow"></param>
        /// <param name="targetId"></param>
        public void CutToPasteAmountRow(GCLDataSet.UCompAmountRow amountRow, int targetId, int picId)
        {
            // Re-points an amount row to targetId and picId in one edit, leaving all other values
            // alone.
            amountRow.BeginEdit();
            amountRow.PPID = targetId;
            amountRow.PicID = picId;
            amountRow.EndEdit();
        }
        #endregion
    }
}
