/*
 * Holds application-wide static state and number helpers shared across the program. Value turns
 * any object into a double, falling back to 0. FormatString renders a number with a fixed count of
 * decimals and then trims trailing zeros. IsNumeric is a regex pre-check used by the string
 * overload. The remaining static properties are settings read and written from anywhere, with
 * defaults set in their field initializers. enumMajor gives each major several alias names on the
 * same three values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace WelmeDex
{
    public class GGlobal
    {
        /// <summary>
        /// Null or empty gives 0. Both branches end in double.TryParse with the current culture, so
        /// "12.5" gives 12.5, "abc" gives 0, and "1e3", rejected by IsNumeric, still parses to
        /// 1000.
        /// </summary>
        public static double Value(Object obj)
        {
            if (obj == null || obj.ToString() == "")
                return 0;
            string str = obj.ToString();
            if (IsNumeric(str))
            {
                double d = 0;
                return double.TryParse(str, out d) ? d : 0;
            }
            else
            {
                double f = 0;
                if (double.TryParse(str, out f))
                {
                    return f;
                }
                else
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// Formats with DigNum decimals and strips commas. Example with value 1234.5 and DigNum 2:
        /// "1,234.50" becomes "1234.50", which does not end in "00", so the loop finds one trailing
        /// "0" and returns "1234.5". For 3 and DigNum 2, "3.00" ends in "00", so the zeros and the
        /// separator go and "3" is returned.
        /// </summary>
        public static string FormatString(double value, int DigNum)
        {
            string strVal = value.ToString("N"+DigNum.ToString());
            strVal = strVal.Replace(",", "");
            string str3;
            string str2 = new string('0', DigNum);
            // Removing DigNum + 1 characters drops the zeros and the one-character decimal
            // separator together.
            if (DigNum > 0 && strVal.EndsWith(str2))
                return strVal.Remove(strVal.Length - DigNum - 1);
            // Tries the longest run of zeros first, shorter than DigNum since the full run was
            // handled above. With DigNum 0 the loop does not run and the integer text is returned
            // as is.
            for (int i = str2.Length; i > 0; i--)
            {
                str3 = new string('0', i);
                if (strVal.EndsWith(str3))
                    return strVal.Remove(strVal.Length - str3.Length);
            }

            return strVal;
        }
        /// <summary>
        /// Returns an empty string unless the text passes IsNumeric and parses. The regex accepts
        /// "", "." and "+", but those fail TryParse and also give "".
        /// </summary>
        public static string FormatString(string value, int DigNum)
        {
            double d = 0;
            if (GGlobal.IsNumeric(value) && double.TryParse(value, out d))
            {
                return GGlobal.FormatString(d, DigNum);
            }
            else
                return "";
        }     

        /// <summary>
        /// Matches an optional sign, digits, at most one dot and digits, all optional, so "-.5" and
        /// "" match while "1,000" and "1e3" do not. A null value makes Regex.IsMatch throw
        /// ArgumentNullException.
        /// </summary>
        public static bool IsNumeric(string value)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
        }

        public static bool IsDeModal
        {
            get
            {
                return isDeModal;
            }
            set
            {
                isDeModal = value;
            }
        }

        public static string m_FileType = ".vdcl";
        public static string DEDbName
        {
            get { return GGlobal.deDbName; }
            set { GGlobal.deDbName = value; }
        }
        private static bool isDeModal = true;
        /// <summary>
        /// Default for DEDbName until a caller assigns another name.
        /// </summary>
        private static string deDbName = "北京市建设工程预算定额(2001)";
        private static string blockPath ="";
        public static string BlockPath
        {
            get { return GGlobal.blockPath; }
            set { GGlobal.blockPath = value; }
        }
        private static string block3DPath = "";
        public static string Block3DPath
        {
            get { return GGlobal.block3DPath; }
            set { GGlobal.block3DPath = value; }
        }
        /// <summary>
        /// Backing fields for the settings properties below; each initializer is that setting's
        /// startup default.
        /// </summary>
        private static double textHeight = 150;
        private static int axisSize = 50;
        private static double wireDuctWidth = 60;
        private static bool showText = true;
        private static bool showLen = true;
        private static bool showGjInfo = false;
        private static bool showSetHeight = true;
        private static int calDecimals = 2;
        private static int saveInterval = 10;
        private static double storyHeight = 2800;//层高
        private static double verticalHeight = 2800;//垂直立管安装高度
        /// <summary>
        /// A single shared list; items added anywhere are seen by every user of GGlobal.
        /// </summary>
        public static List<string> DelPicCols = new List<string>();


        /// <summary>
        /// 图纸文字高度
        /// </summary>
        public static double TextHeight
        {
            get { return GGlobal.textHeight; }
            set { GGlobal.textHeight = value; }
        }
        /// <summary>
        /// 轴网轴号大小
        /// </summary>
        public static int AxisSize
        {
            get{ return GGlobal.axisSize;}
            set { GGlobal.axisSize = value; }
        }
        /// <summary>
        /// 风管线的宽度（绘制时使用）
        /// </summary>
        public static double WireDuctWidth
        {
            get{ return GGlobal.wireDuctWidth;}
            set { GGlobal.wireDuctWidth = value; }
        }        
        /// <summary>
        /// 在图中显示信息
        /// </summary>
        public static bool IsShowText
        {
            get{ return GGlobal.showText;}
            set { GGlobal.showText = value; }
        }
        /// <summary>
        /// 在图中显示长度
        /// </summary>
        public static bool IsShowLen
        {
            get{ return GGlobal.showLen;}
            set { GGlobal.showLen = value; }
        }
        /// <summary>
        /// 在图中显示工程量相关信息
        /// </summary>
        public static bool IsShowGjInfo
        {
            get { return GGlobal.showGjInfo; }
            set { GGlobal.showGjInfo = value; }
        }
        /// <summary>
        /// 在图中显示安装高度
        /// </summary>
        public static bool IsShowSetHeight
        {
            get { return GGlobal.showSetHeight; }
            set { GGlobal.showSetHeight = value; }
        }
        /// <summary>
        /// 计算面积的小数位数
        /// </summary>
        public static int CalDecimals
        {
            get { return GGlobal.calDecimals; }
            set { GGlobal.calDecimals = value; }
        }
        /// <summary>
        /// 保存服务器的时间间隔
        /// </summary>
        public static int SaveInterval
        {
            get { return GGlobal.saveInterval; }
            set { GGlobal.saveInterval = value; }
        }
        /// <summary>
        /// 层高（创建的图使用）
        /// </summary>
        public static double StoryHeight
        {
            get { return GGlobal.storyHeight; }
            set { GGlobal.storyHeight = value; }
        }
        /// <summary>
        /// 垂直立管安装高度（创建的图使用）
        /// </summary>
        public static double VerticalHeight
        {
            get { return GGlobal.verticalHeight; }
            set { GGlobal.verticalHeight = value; }
        }


    }
    /// <summary>
    /// 专业类型
    /// </summary>
    public enum enumMajor
    {
        /// <summary>
        /// Names share values, so enumMajor.DQDL equals enumMajor.eShui and casts from 1, 2 or 3
        /// work with any alias. Enum.ToString on a shared value may return any of its aliases.
        /// </summary>
        eShui=1 ,eDian=2 , eNuan=3,
        // The same three majors under the names the panels use (CCompGroup stores them as 1/2/3 in
        // UCompGroup.Major; FrmGroupTemplate maps the group combo's index 0/1/2 to DQDL/TXDL/TXTX).
        给排水 = 1, 强弱电 = 2, 暖通空调 = 3, enumMajor_water = 1, enumMajor_elec = 2, enumMajor_heat = 3,
        /// <summary>
        /// enumPipe shares 1 with the water names and 桥架 shares 2 with the electrical names.
        /// </summary>
        DQDL = 1, TXDL = 2, TXTX = 3, enumPipe = 1, 桥架 = 2
    }
}
