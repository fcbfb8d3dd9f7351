/*
 * Adapts one component property row from a typed DataSet so it can appear in a property grid. The
 * row's parent definition supplies a numeric type code that chooses the value type, converter,
 * editor, display name and description. Edits flow through SetValue: the component-number property
 * gets a duplicate-name check with a rename dialog, and the other properties go through per-name
 * validation before the text is stored back into the row. Specification text is checked against a
 * format chosen by the prefix of the owning template's code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;
using WelmeDex;
using CGCLDataService;
using PelteDor.PropertyGrid;

namespace PelteDor.PropertyClass
{
    /// <summary>
    /// Reads and writes the Value column of a single UCompPropertyRow. The component argument
    /// passed to the overrides is ignored, so every call acts on the row given to the constructor.
    /// </summary>
    public class CompPropertyDesc : PropertyDesc
    {
        /// <summary>
        /// The property instance whose Value column this descriptor reads and writes.
        /// </summary>
        private GCLDataSet.UCompPropertyRow prop;
        /// <summary>
        /// Definition row of the property. Its Type code (0 to 3 are handled) selects the behaviour
        /// in GetValue, PropertyType, Converter and GetEditor.
        /// </summary>
        private GCLDataSet.CompPropertyRow mRow = null;
        /// <summary>
        /// The argument must be a UCompPropertyRow. Any other object makes the cast yield null, so
        /// reading Name in the base call throws before the body runs.
        /// </summary>
        public CompPropertyDesc(object cprop, Attribute[] attrs)
            : base((cprop as GCLDataSet.UCompPropertyRow).Name, null, attrs)
        {
            prop = cprop as GCLDataSet.UCompPropertyRow;
            // The definition row is cached once here. Later changes to the property's parent link
            // are not seen by this descriptor.
            mRow = prop.CompPropertyRow;
        }
        /// <summary>
        /// The stored text is returned as a double only for type code 0. Every other code returns
        /// the raw string.
        /// </summary>
        public override object GetValue(object component)
        {
            if (mRow.Type == 0)//基本型
            {
                double d;
                if (double.TryParse(prop.Value, out d))
                {
                    return d;
                }
                else
                {
                    // Text that is missing or not numeric, such as "abc", shows as zero instead of
                    // raising an error.
                    return 0;
                }
            }
            else
            {
                return prop.Value;
            }
        }
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Matches GetValue: code 0 is shown as a number and every other code as text.
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                if (mRow.Type == 0)
                    return typeof(Double);
                else
                    return typeof(string);
            }
        }
        public override void ResetValue(object component)
        {
        }
        /// <summary>
        /// A value that fails validation is dropped without any message, and the row keeps its old
        /// text.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            // Only the property named "ppName" goes through the uniqueness loop. All others go
            // through ChkValueValid.
            if (prop.Name != "ppName")
            {
                if (ChkValueValid(prop.Name, value))
                    prop.Value = value.ToString();
            }
            else//构件编号
            {
                string bName = value.ToString();
                // The loop repeats until the name is unused in the whole data set. Each pass shows
                // a fresh rename dialog filled with the last candidate, and the dialog is disposed
                // on both exits.
                while (CheckNameRepeat(prop.Table.DataSet as GCLDataSet, bName))
                {
                    frmRename f = new frmRename();
                    f.tbName.Text = bName;
                    // Cancelling leaves the row's current name untouched and ends the edit.
                    if (f.ShowDialog() != DialogResult.OK)
                    {
                        f.Dispose();
                        return;
                    }
                    else
                    {
                        // The trimmed text becomes the next candidate, and the while condition
                        // checks it again. A user who keeps entering taken names keeps seeing the
                        // dialog.
                        bName = f.tbName.Text.Trim();
                    }
                    f.Dispose();
                }
                prop.Value = bName;
            }
        }

        public override string Category
        {
            get
            {
                return "";
            }
        }
        #region 检查构件编号
        //检查构件编号
        private bool CheckNameRepeat(GCLDataSet dataSet, string bName)
        {
            // Single quotes are doubled so the name can sit inside the quoted Select filter, e.g.
            // A'1 becomes A''1. A null name is searched as the empty string.
            string name = bName == null ? "" : bName.Replace("'", "''");
            // This searches every ppName row in the UCompProperty table, whichever component it
            // belongs to.
            DataRow[] dr = dataSet.UCompProperty.Select("Name='ppName' and Value='" + name + "'");
            if (dr.Length == 0)
                return false;
            else
                return true;
        }
        #endregion
        #region 属性重载

        public override string DisplayName
        {
            get
            {
                // A null or empty display name in the definition row falls back to the base class
                // display name.
                string disName = mRow.IsDisplayNameNull() ? "" : mRow.DisplayName;
                if (disName != "")
                    return disName;
                else
                    return base.DisplayName;
            }
        }
        public override bool ShouldSerializeValue(object component)
        {
            
                // Returning false keeps the grid from treating any value as changed from a
                // default.
                return false;           
        }
        public override System.ComponentModel.TypeConverter Converter
        {
            get
            {
                // Code 1 rows get a combo-box converter from the base class. Other codes keep the
                // default converter for their PropertyType.
                if (mRow.Type == 1)//字典
                {
                    return GetComboboxConverter();
                }
                else
                {
                    return base.Converter;
                }
            }
        }
        public override object GetEditor(Type editorBaseType)
        {
            // Code 2 rows get a button editor and code 3 rows a colour editor. Codes 0 and 1 fall
            // through to the base editor.
            if (mRow.Type == 2)//文本对话框
            {
                return GetButtonEditor();
            }
            else if(mRow.Type==3)//颜色框
            {
                return GetColorEditor();
            }
            else 
            {
                return base.GetEditor(editorBaseType);
            }
        }
        public override string Description
        {
            get
            {
                return mRow.IsDescriptionNull() ? "" : mRow.Description;
            }
        }
        /// <summary>
        /// 获取下拉列表数据
        /// </summary>
        public override string[] DropDownValues
        {
            get
            {
                // The drop-down entries are the child rows of the definition row, and their order
                // is the order these related rows are returned. An entry with a null name shows as
                // an empty string.
                GCLDataSet.CompPropertyDropListContentRow[] dropContent = mRow.GetCompPropertyDropListContentRows();
                string[] ss = new string[dropContent.Length];
                for (int i = 0; i < dropContent.Length; i++)
                {
                    ss[i] = dropContent[i].IsNameNull() ? "" : dropContent[i].Name;
                }
                return ss;
            }
        }
        #endregion
        #region 检查属性值是否有效
        /// <summary>
        /// Only four property names are checked. Every other name is accepted as is, so free text
        /// passes for them.
        /// </summary>
        private bool ChkValueValid(string vName, object value)
        {
            bool ret = true;
            switch (vName)
            {
                // The colour must parse as an int, e.g. "255" passes while "255.0" does not.
                case "ppColor":
                    int color;
                    ret = int.TryParse(value.ToString(), out color);
                    break;
                case "ppXs":
                    // "ppXs" and "ppHeat" only need to parse as a double. There is no range check,
                    // so negative numbers pass.
                    double x;
                    ret = double.TryParse(value.ToString(), out x);
                    break;
                case "ppSpec":
                    ret = CheckppSpec(value.ToString());
                    break;
                case "ppHeat":
                    double h;
                    ret = double.TryParse(value.ToString(), out h);
                    break;
                default:
                    ret = true;
                    break;
            }
            return ret;
        }
        private bool CheckppSpec(string nValue)
        {
            // The expected format is chosen by the code prefix of the template behind this
            // property's base-data row. The branches are tested in order, and the first matching
            // prefix decides.
            string code = prop.UBaseDataRow.CompTemplateRow.Code;
            char[] sp = { '*' };
            //begin.......................................判断矩形管规格有效性
            if (code.StartsWith("A01001001")
                || code.StartsWith("A01001003")
                || code.StartsWith("A02001")
                || code.StartsWith("A03007003"))
            {
                // Exactly three numbers joined by '*' are needed: "100*50*3" splits into three
                // parsable parts and passes, while "100*50" or "100**3" fail.
                string[] ss = nValue.Split(sp);
                if (ss.Length != 3)
                    return false;
                foreach (string spec in ss)
                {
                    double d;
                    if (!double.TryParse(spec, out d))
                        return false;
                }
                return true;
            }
            //begin...................................判断圆钢管、波纹管规格有效性
            else if (code.StartsWith("A01001002") || code.StartsWith("A01001006"))
            {
                // A leading 'φ' followed by exactly two starred numbers is needed, e.g. "φ108*4".
                // A value without the prefix is rejected.
                if (nValue.StartsWith("φ"))//圆形
                {
                    nValue = nValue.Substring(1);
                    string[] ss = nValue.Split(sp);
                    if (ss.Length != 2)
                        return false;
                    foreach (string spec in ss)
                    {
                        double d;
                        if (!double.TryParse(spec, out d))
                            return false;
                    }
                    return true;
                }

                return false;
            }
            //begin...................................判断塑料管、钢套钢规格值有效性
            else if (code.StartsWith("A01001004") || code.StartsWith("A01001005") || code.StartsWith("A01008005"))
            {
                // Accepts 'φ' or a case-insensitive "DN" prefix, each followed by exactly two
                // starred numbers. For example, "dn100*4" becomes "100*4", which splits into two
                // numbers.
                if (nValue.StartsWith("φ"))//圆形
                {
                    nValue = nValue.Substring(1);
                    string[] ss = nValue.Split(sp);
                    if (ss.Length != 2)
                        return false;
                    foreach (string spec in ss)
                    {
                        double d;
                        if (!double.TryParse(spec, out d))
                            return false;
                    }
                    return true;
                }
                else if (nValue.StartsWith("DN", true, null))
                {
                    nValue = nValue.Substring(2);
                    string[] ss = nValue.Split(sp);
                    if (ss.Length != 2)
                        return false;
                    foreach (string spec in ss)
                    {
                        double d;
                        if (!double.TryParse(spec, out d))
                            return false;
                    }
                    return true;
                }
                return false;
            }
            //begin....................................压力管规格有效性
            else if (code.StartsWith("A01004"))
            {
                // Pressure pipe takes one number after 'φ', "DN" or "De", e.g. "De110" becomes
                // "110". A starred pair such as "DN100*4" fails to parse.
                if (nValue.StartsWith("φ"))//圆形
                {
                    nValue = nValue.Substring(1);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.StartsWith("DN", true, null) || nValue.StartsWith("De", true, null))
                {
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                return false;
            }
            else if (code.StartsWith("A02003") || code.StartsWith("A03002002") || code.StartsWith("A03007009"))
            {
                // Two or more starred numbers are needed, with no upper limit, so both "50*5" and
                // "50*50*5*5" pass.
                string[] ss = nValue.Split(sp);
                if (ss.Length < 2)
                    return false;
                foreach (string spec in ss)
                {
                    double d;
                    if (!double.TryParse(spec, out d))
                        return false;
                }
                return true;
            }
            else if (code.StartsWith("A02004001") || code.StartsWith("A02004002"))
            {
                // Accepts one number after a "DN", "TC" or "SC" prefix, ignoring case. For
                // example, "SC20" becomes "20".
                if (nValue.StartsWith("DN", true, null))
                {
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.StartsWith("TC", true, null))
                {
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.StartsWith("SC", true, null))
                {
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                return false;
            }
            else if (code.StartsWith("A02004003"))
            {
                if (nValue.StartsWith("DN", true, null))
                {
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.StartsWith("JDG", true, null))
                {
                    // "JDG" is three characters long, so three are stripped before parsing.
                    // "JDG25" leaves "25".
                    nValue = nValue.Substring(3);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                return false;
            }
            else if (code.StartsWith("A02004004"))
            {
                if (nValue.StartsWith("DN", true, null))
                {
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.StartsWith("PC", true, null))
                {
                    // "PVC" does not start with "PC", so it reaches its own branch below. There
                    // three characters are stripped, e.g. "PVC32" becomes "32".
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.StartsWith("PVC", true, null))
                {
                    nValue = nValue.Substring(3);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                return false;
            }
            else if (code.StartsWith("A02004006"))
            {
                // Accepts one number after "DN" or 'φ'.
                if (nValue.StartsWith("DN", true, null))
                {
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.StartsWith("φ"))
                {
                    nValue = nValue.Substring(1);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                return false;
            }
            else if (code.StartsWith("A02004005"))
            {
                if (nValue.StartsWith("DN", true, null))
                {
                    nValue = nValue.Substring(2);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.EndsWith("#"))
                {
                    // The trailing '#' is removed before parsing, so "25#" is checked as "25". A
                    // lone "#" leaves an empty string and fails.
                    nValue = nValue.Remove(nValue.Length - 1);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                else if (nValue.StartsWith("φ"))
                {
                    nValue = nValue.Substring(1);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                return false;
            }
            else if (code.StartsWith("A03002001"))
            {
                // Only the 'φ' form with a single number is accepted, e.g. "φ20".
                if (nValue.StartsWith("φ"))
                {
                    nValue = nValue.Substring(1);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                return false;
            }
            else if (code.StartsWith("A03007001") || code.StartsWith("A03007004"))
            {
                // A 'φ' value is checked as a single number. Any other value falls through to the
                // rule of at least two starred numbers, e.g. "40*4".
                if (nValue.StartsWith("φ"))
                {
                    nValue = nValue.Substring(1);
                    double d;
                    if (!double.TryParse(nValue, out d))
                        return false;
                    return true;
                }
                string[] ss = nValue.Split(sp);
                if (ss.Length < 2)
                    return false;
                foreach (string spec in ss)
                {
                    double d;
                    if (!double.TryParse(spec, out d))
                        return false;
                }
                return true;
            }
            else
            {
                // Templates whose code matches none of the prefixes accept any specification text.
                return true;
            }
        }
        #endregion
    }
}
