/*
 * Reads display and size values for a component from its property rows and applies them to layers
 * of a MiviTro drawing control. Each getter scans the component's property rows for the first row
 * with the given name. If that row is missing, or its value cannot be parsed, the getter falls
 * back to a fixed default: the template name for the name, 255 for colour, 150 for size, 10 for
 * pen width, and empty or fixed text for the rest. The shape getters read the ppSpec text and
 * parse a diameter, width or height from it, returning 150 whenever parsing fails. SetLayerColor
 * puts a figure on a layer named after the component's ID, creating that layer on demand, and
 * colours the layer from ppColor.
 */
using System;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using CGCLDataService;
using System.Windows.Forms;


namespace PelteDor.Story
{
    public class CompProperty
    {
        /// <summary>
        /// The control whose active document holds the layers that FindLayerByName searches and
        /// creates.
        /// </summary>
        private MiviTroBaseControl vDraw = null;
        public CompProperty(MiviTroBaseControl vdraw)
        {
            this.vDraw = vdraw;
        }

        /// <summary>
        /// 得到组件名称
        /// </summary>
        /// <param name="CurBaseRow"></param>
        /// <returns></returns>
        public string GetUCompName(CGCLDataService.GCLDataSet.UBaseDataRow CurBaseRow, string propName)
        {
            // Starts from the template name and replaces it with the first property named
            // propName. A component without that property therefore shows its template name.
            string strValue = CurBaseRow.CompTemplateRow.Name.ToString();
            CGCLDataService.GCLDataSet.UCompPropertyRow[] r = CurBaseRow.GetUCompPropertyRows();
            foreach (CGCLDataService.GCLDataSet.UCompPropertyRow e in r)
            {
                if (e.Name == propName)
                {
                    strValue = e.Value.ToString();
                    break;
                }
            }
            return strValue;
        }

        /// <summary>
        /// 得到组件的颜色
        /// </summary>
        /// <returns></returns>
        public int GetUCompColor(CGCLDataService.GCLDataSet.UBaseDataRow CurBaseRow, string propName)
        {
            // 255 is kept when the property is missing or its value is not an integer.
            // SetLayerColor passes the result to ColorTranslator.FromWin32, which reads it as
            // 0x00BBGGRR, so 255 gives red.
            int lcolor = 255;
            CGCLDataService.GCLDataSet.UCompPropertyRow[] r = CurBaseRow.GetUCompPropertyRows();
            foreach (CGCLDataService.GCLDataSet.UCompPropertyRow e in r)
            {
                if (e.Name == propName)
                {
                    int lt = 0;
                    if (int.TryParse(e.Value.ToString(), out lt))
                        lcolor = int.Parse(e.Value.ToString());
                    break;
                }
            }
            return lcolor;
        }
        /// <summary>
        /// 得到组件的大小
        /// </summary>
        /// <returns></returns>
        public double GetUCompSize(CGCLDataService.GCLDataSet.UBaseDataRow CurBaseRow, string propName)
        {
            // 150 is kept when the property is missing or its value is not a number. Only the
            // first row with a matching name is checked.
            double dblsize = 150;
            CGCLDataService.GCLDataSet.UCompPropertyRow[] r = CurBaseRow.GetUCompPropertyRows();
            foreach (CGCLDataService.GCLDataSet.UCompPropertyRow e in r)
            {
                if (e.Name == propName)
                {
                    double lt = 0;
                    if (double.TryParse(e.Value.ToString(), out lt))
                        dblsize = double.Parse(e.Value.ToString());
                    break;
                }
            }
            return dblsize;
        }
        /// <summary>
        /// 得到组件的宽度
        /// </summary>
        /// <returns></returns>
        public double GetUCompPenWidth(CGCLDataService.GCLDataSet.UBaseDataRow CurBaseRow, string propName)
        {
            // Same lookup as GetUCompSize, but with 10 as the default.
            double dblsize = 10;
            CGCLDataService.GCLDataSet.UCompPropertyRow[] r = CurBaseRow.GetUCompPropertyRows();
            foreach (CGCLDataService.GCLDataSet.UCompPropertyRow e in r)
            {
                if (e.Name == propName)
                {
                    double lt = 0;
                    if (double.TryParse(e.Value.ToString(), out lt))
                        dblsize = double.Parse(e.Value.ToString());
                    break;
                }
            }
            return dblsize;
        }
        /// <summary>
        /// 得到组件的规格
        /// </summary>
        /// <param name="CurBaseRow"></param>
        /// <param name="propName"></param>
        /// <returns></returns>
        public string GetUCompSpec(CGCLDataService.GCLDataSet.UBaseDataRow CurBaseRow, string propName)
        {
            // Returns an empty string when no property named propName exists. The shape getters
            // below pass "ppSpec" and parse the result.
            string strValue = "";
            CGCLDataService.GCLDataSet.UCompPropertyRow[] r = CurBaseRow.GetUCompPropertyRows();
            foreach (CGCLDataService.GCLDataSet.UCompPropertyRow e in r)
            {
                if (e.Name == propName)
                {
                    strValue = e.Value.ToString();
                    break;
                }
            }
            return strValue;
        }
        /// <summary>
        /// 得到组件的材质
        /// </summary>
        /// <param name="CurBaseRow"></param>
        /// <param name="propName"></param>
        /// <returns></returns>
        public string GetUCompMat(CGCLDataService.GCLDataSet.UBaseDataRow CurBaseRow, string propName)
        {
            string strValue = "";
            CGCLDataService.GCLDataSet.UCompPropertyRow[] r = CurBaseRow.GetUCompPropertyRows();
            foreach (CGCLDataService.GCLDataSet.UCompPropertyRow e in r)
            {
                if (e.Name == propName)
                {
                    strValue = e.Value.ToString();
                    break;
                }
            }
            return strValue;
        }
        /// <summary>
        /// 得到组件的敷设方式
        /// </summary>
        /// <param name="CurBaseRow"></param>
        /// <param name="propName"></param>
        /// <returns></returns>
        public string GetUCompLay(CGCLDataService.GCLDataSet.UBaseDataRow CurBaseRow, string propName)
        {
            // Falls back to this fixed text when the component has no property named propName.
            string strValue = "穿导管敷设";
            CGCLDataService.GCLDataSet.UCompPropertyRow[] r = CurBaseRow.GetUCompPropertyRows();
            foreach (CGCLDataService.GCLDataSet.UCompPropertyRow e in r)
            {
                if (e.Name == propName)
                {
                    strValue = e.Value.ToString();
                    break;
                }
            }
            return strValue;
        }
        /// <summary>
        /// 设置图层属性
        /// </summary>
        public void SetLayerColor(vdFigure vdf, CGCLDataService.GCLDataSet.UBaseDataRow compRow)
        {
            // Each component gets its own layer, named by its base row ID and created if absent.
            // The colour from ppColor is set on the layer's pen, not on the figure.
            vdf.Layer = FindLayerByName(compRow.ID.ToString());
            if (vdf.Layer != null)
                vdf.Layer.PenColor.SystemColor = System.Drawing.ColorTranslator.FromWin32(GetUCompColor(compRow,"ppColor"));
        }

        /// <summary>
        /// 获取当前图层
        /// </summary>
        public vdLayer FindLayerByName(string layerName)
        {
            vdLayer layer = null;
            //查找用于组件显示的图层
            layer = vDraw.ActiveDocument.Layers.FindName(layerName);
            // A missing layer is added and set unfrozen, so the caller gets either the existing
            // layer or a new one.
            if (layer == null)
            {
                //如层不存在就创建
                layer = vDraw.ActiveDocument.Layers.Add(layerName);
                layer.Frozen = false;
            }
            return layer;
        }
        /// <summary>
        /// 方形参数
        /// </summary>
        /// <param name="tmpbaseRow"></param>
        /// <returns></returns>
        public double GetSquareWidth(CGCLDataService.GCLDataSet.UBaseDataRow tmpbaseRow)
        {
            // A null row gives 150. Otherwise the first number in ppSpec is used, parsed by
            // GetSquareValue with index 0.
            if (tmpbaseRow == null) return 150;
                string spec = GetUCompSpec(tmpbaseRow, "ppSpec");
               return GetSquareValue(spec , 0);
        }
        /// <summary>
        /// 圆形的直径
        /// </summary>
        /// <param name="tmpbaseRow"></param>
        /// <returns></returns>
        public double GetCircleDiameter(CGCLDataService.GCLDataSet.UBaseDataRow tmpbaseRow)
        {
            if (tmpbaseRow == null) return 150;
            string spec = GetUCompSpec(tmpbaseRow, "ppSpec");
            return GetDiameterValue(spec);
        }        

        /// <summary>
        /// 方形的高度
        /// </summary>
        /// <param name="tmpbaseRow"></param>
        /// <returns></returns>
        public double GetSquareHeight(CGCLDataService.GCLDataSet.UBaseDataRow tmpbaseRow)
        {
            // Same as GetSquareWidth, but takes the part after the first "*" (index 1).
            if (tmpbaseRow == null) return 150;
            string spec = GetUCompSpec(tmpbaseRow, "ppSpec");
            return GetSquareValue(spec, 1);
        }
        /// <summary>
        /// 圆形的直径
        /// </summary>
        /// <returns></returns>
        private double GetDiameterValue(string spec)
        {
            // Parses everything after the first "φ": "φ100" gives 100. A spec without "φ", or with
            // non-numeric text after it such as "φ100mm", gives 150.
            if (spec.Contains("φ"))
            {
                try
                {
                    string str = spec.Substring(spec.IndexOf("φ") + 1);
                    return double.Parse(str);
                }
                catch
                {
                    return 150;
                }
            }
            else
                return 150;
        }
        /// <summary>
        /// 功能：矩形的高度与长度
        /// </summary>
        /// <param name="localIndex">如果要求长度返回 0 宽度返回1</param>
        /// <returns></returns>
        private double GetSquareValue(string spec, int localIndex)
        {
            // With "*", the spec is split and part localIndex is parsed, so "400*200" gives 400
            // for index 0 and 200 for index 1. Without "*", the first character is dropped and the
            // rest is parsed, so "D300" gives 300. A missing part, an empty spec or a non-number
            // yields 150.
            if (spec.Contains("*"))
            {
                try
                {
                    string[] str = spec.Split('*');
                    return double.Parse(str[localIndex]);
                }
                catch
                {
                    return 150;
                }

            }
            else
            {
                try
                {
                    string str = spec.Substring(1, spec.Length - 1);
                    return double.Parse(str);
                }
                catch
                {
                    return 150;
                }
            }

        }
        /// <summary>
        /// FG宽度
        /// </summary>
        /// <param name="tmpbaseRow"></param>
        /// <returns></returns>
        public double GetFGWidth(CGCLDataService.GCLDataSet.UBaseDataRow tmpbaseRow)
        {
            // Reads ppSpec and passes it to the string overload below. A null row gives 150.
            if (tmpbaseRow == null) return 150;
            string spec = GetUCompSpec(tmpbaseRow, "ppSpec");
            return GetFGWidth(spec);
        }
        /// <summary>
        /// FG宽度
        /// </summary>
        /// <returns></returns>
        private double GetFGWidth(string spec)
        {
            // Same parsing as GetSquareValue with index 0. It returns the part before the first
            // "*", or the spec without its first character, or 150 on any failure.
            if (spec.Contains("*"))
            {
                try
                {
                    string[] str = spec.Split('*');
                    return double.Parse(str[0]);
                }
                catch
                {
                    return 150;
                }
            }
            else
            {
                try
                {
                    string str = spec.Substring(1, spec.Length - 1);
                    return double.Parse(str);
                }
                catch
                {
                    return 150;
                }
            }

        }
    }
}
