/*
 * Saves, opens, copies and deletes drawing files for the drawing control passed in, each named by
 * a picture id under the current project's folder. Every file path is built the same way, as
 * ProjectPath + "\vdrawfile\vdrawpic\" + id + the global extension; for id "12" that is
 * ProjectPath\vdrawfile\vdrawpic\12 followed by the extension. ImportDraw puts an external drawing
 * into a block named "myblock" on a locked "底图" layer, saves it under the id and reopens it. Open
 * later reloads that block's external reference. Open and ImportDraw change the process-wide
 * current directory so that the block's relative reference path resolves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Serialize;
using PelteDor.PicManage;
using CProjectManage;

namespace PelteDor.Story
{
    /// <summary>
    /// 图形管理保存功能
    /// </summary>
    public class StoryPic
    {
        /// <summary>
        /// 当前工程路径　－　只读
        /// </summary>
        private string ProjectPath
        {
            get
            {
                // Read on each access, so a change of project in ProjectManage takes effect
                // without rebuilding this object.
                return ProjectManage.ProjectNameWithPath;
            }
        }
        /// <summary>
        /// 扩展名
        /// </summary>
        string m_fileType = WelmeDex.GGlobal.m_FileType;

        /// <summary>
        /// 图形存储路径　－　只读
        /// </summary>
        string m_PicPath = "\\vdrawfile\\vdrawpic\\";

        MiviTroBaseControl vDraw = null;
        /// <summary>
        /// 图形数据访问类构造函数
        /// </summary>
        public StoryPic(MiviTroBaseControl vdraw)
        {
            vDraw = vdraw;
        }
        /// <summary>
        /// 增加新层
        /// </summary>
        /// <param name="LayerName">层名称</param>
        /// <param name="add">增加新层标志</param>
        /// <returns></returns>
        public vdLayer FindLayerByName(string LayerName, bool add)
        {
            // Returns null when the layer is missing and add is false. A layer that is found or
            // created is always unfrozen before it is returned.
            vdLayer layer = null;
            layer = vDraw.ActiveDocument.Layers.FindName(LayerName);
            if (add)
            {
                if (layer == null) layer = vDraw.ActiveDocument.Layers.Add(LayerName);
            }
            if (layer != null) layer.Frozen = false;
            return layer;
        }
        /// <summary>
        /// 删除相关文件
        /// </summary>
        private void DelRefPic(vdBlock vb)
        {
            if (vb == null) return;
            // Read before the external document is changed. A relative path here is resolved by
            // File.Exists against the current directory set by ImportDraw or Open.
            string picName = vb.ExternalReferencePath;
            StringBuilder strb = new StringBuilder();
            vdDocument extDoc = vb.ExternalReference;
            int i = 0;
            if (extDoc == null) return;
            // Only image files that still exist on disk are collected, joined with '*' into one
            // string for the delete loop below.
            for (i = 0; i < extDoc.Images.Count; i++)
            {
                string filename = extDoc.Images[i].FileName;
                if (File.Exists(filename))
                {
                    strb.Append(filename);
                    strb.Append("*");
                }
            }
            // The images are removed and the external drawing is saved over its own file before
            // any image file is deleted, so the saved drawing no longer lists them.
            extDoc.Images.RemoveAll();
            extDoc.SaveAs(extDoc.FileName, null);
            string[] filenames = strb.ToString().Split(new char[] { '*' });
            foreach (string name in filenames)
            {
                try
                {
                    // Splitting "a*b*" gives a trailing empty entry, which this check skips; a
                    // failed delete is ignored so the remaining files are still tried.
                    if (name != "") File.Delete(name);
                }
                catch
                {
                }
            }
            if (File.Exists(picName)) File.Delete(picName);
        }
        /// <summary>
        /// 导入图形文件
        /// </summary>
        /// <param name="picId">图形ID</param>
        public void ImportDraw(string picId)
        {
            string path = ProjectPath + m_PicPath;
            vdBlock vb = null;
            vdLayer layer = null;
            frmDrawingImport impfrm = new frmDrawingImport();
            //导入新的外部图形
            if (impfrm.ShowDialog() == DialogResult.OK)
            {//如果存在基础图形，需询问是否重置基础图。
                double scale;
                // A scale that does not parse ends the import silently without changing the
                // drawing.
                if (!double.TryParse(impfrm.textBoxItem1.TextBox.Text, out scale))
                {
                    impfrm.Dispose();
                    return;
                }
                layer = vDraw.ActiveDocument.Layers.FindName("底图");
                if (layer != null)
                {
                    if (MessageBox.Show("新底图将会替换原有底图，是否继续？",
                                   "系统信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) !=
                                   DialogResult.OK)
                    {
                        impfrm.Dispose();
                        return;
                    }
                }
                // Creates the base layer on first import, or returns the existing one unfrozen so
                // the new figure can be placed on it.
                layer = FindLayerByName("底图", true);
                //新建块，存放插入的图形

                if (vDraw.ActiveDocument.Blocks.FindName("myblock") != null)
                {
                    vdBlock block = null;
                    block = vDraw.ActiveDocument.Blocks.FindName("myblock");
                    // Any earlier import is removed together with its image files and referenced
                    // drawing before the block name is reused.
                    DelRefPic(block);
                    vDraw.ActiveDocument.Blocks.RemoveItem(block);
                }
                vb = vDraw.ActiveDocument.Blocks.Add("myblock");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                //变更工作目录
                Environment.CurrentDirectory = path;
                //计算相对路径
                string refpath = "..\\";
                // With the current directory at ProjectPath\vdrawfile\vdrawpic\, the reference
                // "..\refpic\a.dwg" resolves to ProjectPath\vdrawfile\refpic\a.dwg. Only the file
                // name of newfile is kept.
                refpath = refpath + "refpic\\" + Path.GetFileName(impfrm.newfile);
                vb.ExternalReferencePath = refpath;
                //以比例打开
                vDraw.ActiveDocument.CommandAction.CmdInsert(vb.Name,
                    impfrm.LeftDownPoint,
                                  scale, scale, 0.0);
                // Takes the last entity of the active layout as the insert just made by CmdInsert,
                // so nothing may add entities between these two steps.
                vdFigure fig = vDraw.ActiveDocument.ActiveLayOut.
                    Entities[vDraw.ActiveDocument.ActiveLayOut.Entities.Count - 1];
                fig.Layer = layer;
                vDraw.ActiveDocument.ActiveLayOut.Entities.
                                              ChangeOrder(fig, true);
                // Locked after the figure is moved onto it, so the base drawing cannot be edited
                // along with other entities.
                layer.Lock = true;
                vDraw.ActiveDocument.CommandAction.Zoom("E", "USER", "USER");
                //保存为指定名称
                string vdrwfile = path + picId + m_fileType;
                // Saves to the same path as vdrwfile and then reopens that file, so the control
                // holds the saved copy.
                Save(picId);
                vDraw.ActiveDocument.Open(vdrwfile);
                //继承主文档的字形
                if (vb != null && vb.ExternalReference != null)
                {
                    // Only text styles with a matching name in the main document receive the
                    // referenced drawing's font files and width factor; other styles are left
                    // alone.
                    foreach (vdTextstyle sty in vb.ExternalReference.TextStyles)
                    {
                        vdTextstyle fsty = vDraw.ActiveDocument.TextStyles.FindName(sty.Name);
                        if (fsty != null)
                        {
                            fsty.FontFile = sty.FontFile;
                            fsty.BigFontFile = sty.BigFontFile;
                            fsty.WidthFactor = sty.WidthFactor;
                        }
                    }
                }
            }
            impfrm.Dispose();
        }
        /// <summary>
        /// 图形文件初始化
        /// </summary>
        /// <returns></returns>
        public bool New()
        {
            //如果图形控件没有对象新建一个对象。
            if (vDraw.ActiveDocument == null) vDraw.EnsureDocument();
            //清除当前图形的所有状态参数
            vDraw.ActiveDocument.ClearAll();
            //清楚已经删除项目
            vDraw.ActiveDocument.ClearEraseItems();
            //增加默认的层，文字样式，线型etc.
            vDraw.ActiveDocument.EnsureDefaults();
            //设置字形的路径
            vDraw.ActiveDocument.SupportPath = Path.GetDirectoryName
                            (Application.ExecutablePath) + "\\fonts;";
            //设置绘图代码页
            vDraw.ActiveDocument.FileProperties.DefaultDrawingCodePage =
                        MiviTro.Render.grTextStyle.VdConstCodePage.CHINESEBIG5_CHARSET;
            //增加默认的文字样式
            vdTextstyle textStyle = vDraw.ActiveDocument.TextStyles.Add("dralavoTextStyle");//已经存在的话直接返回原有的文字样式
            // These fonts are found through the SupportPath set above, the fonts folder beside the
            // executable.
            textStyle.FontFile = "Tssdeng.shx";
            textStyle.WidthFactor = 0.8;
            textStyle.BigFontFile = "Tssdchn.shx";//采用了双字形支持
            vDraw.ActiveDocument.ActiveTextStyle = textStyle;
            vDraw.ActiveDocument.ToolTipDispProps.FontStyle = vDraw.Parent.Font;
            vDraw.ActiveDocument.ToolTipDispProps.ToolTipAligment =
                                        StringAlignment.Near;
            // Fixed at 20000 for every new drawing, and undo history is turned off before
            // returning; the method always returns true.
            vDraw.ActiveDocument.ViewSize = 20000;
            vDraw.ActiveDocument.EnableAutoFocus = false;
            vDraw.ActiveDocument.Redraw(true);
            vDraw.ActiveDocument.UndoHistory.PushEnable(false);
            System.GC.Collect();
            System.GC.Collect();
            return true;
        }
        /// <summary>
        /// 保存图形文件
        /// </summary>
        /// <param name="picId">图形ID</param>
        /// <returns></returns>
        public bool Save(string picId)
        {
            // Same path rule as Open, Copy and DelPicFiles, so an id saved here can be reopened by
            // Open.
            string fileName = ProjectPath + m_PicPath
                            + picId + m_fileType;

            string path = Path.GetDirectoryName(fileName);

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Overwrites an existing file with that id. Errors from SaveAs are not caught and
            // reach the caller, since the method otherwise always returns true.
            vDraw.ActiveDocument.SaveAs(fileName);

            return true;
        }

        /// <summary>
        /// 打开图形文件
        /// </summary>
        /// <param name="picId">图形ID</param>
        /// <returns></returns>
        public bool Open(string picId)
        {
            string picName = ProjectPath + m_PicPath
                            + picId + m_fileType;
            // A missing file returns false before the control or the current directory is touched.
            if (!File.Exists(picName)) return false;
            //如果图形控件没有对象新建一个对象。
            if (vDraw.ActiveDocument == null) vDraw.EnsureDocument();
            // Must be set before Open so that the relative reference of "myblock" resolves against
            // the picture folder.
            Environment.CurrentDirectory = ProjectPath + m_PicPath;
            vDraw.ActiveDocument.Open(picName);
            vDraw.ActiveDocument.ToolTipDispProps.FontStyle = vDraw.Parent.Font;
            vDraw.ActiveDocument.ToolTipDispProps.ToolTipAligment =
                                        StringAlignment.Near;
            vDraw.ActiveDocument.SupportPath = Path.GetDirectoryName
                            (Application.ExecutablePath) + "\\fonts;";
            vdBlock vb = vDraw.ActiveDocument.Blocks.FindName("myblock");
            if (vb != null && vb.ExternalReference != null)
            {
                vdDocument extdoc = vb.ExternalReference;
                StringArray srecordbigshxs = extdoc.GetBigSHXFonts();//获取支持字体的集合
                StringArray srecordshxs = extdoc.GetSHXFonts();		 //获取支持字体的集合

                foreach (vdTextstyle textstyle in extdoc.TextStyles)
                {
                    string fontsfile = textstyle.FontFile;
                    // For an SHX style, a font file missing from the referenced drawing's SHX list
                    // falls back to Tssdeng.shx, and an empty big font is filled with Tssdchn.shx.
                    if (fontsfile.EndsWith(".shx", true, null))//检测是否是SHX字体
                    {
                        //如果不带路径，查找字形表无文件名就更改文字样式为TssdenG.shx字体
                        //加载主文档的shx字体并不影响当前图形
                        if (srecordshxs.Contains(fontsfile, true) == false)
                            textstyle.FontFile = "Tssdeng.shx";

                        fontsfile = textstyle.BigFontFile;
                        if (fontsfile == "")
                            textstyle.BigFontFile = "Tssdchn.shx";
                    }


                    // Checked for every style, SHX or not: a non-empty big font missing from the
                    // big-font list is replaced with Tssdchn.shx.
                    fontsfile = textstyle.BigFontFile;
                    if (fontsfile != "")
                    {
                        //如果不带路径，查找字形表无文件名就更改文字样式为TssdenG.shx字体
                        //加载主文档的shx字体并不影响当前图形
                        if (srecordbigshxs.Contains(fontsfile, true) == false)
                            textstyle.BigFontFile = "Tssdchn.shx";
                    }
                    textstyle.Update();
                }
            }
            return true;
        }

        /// <summary>
        /// 复制图形文件
        /// </summary>
        /// <param name="spicId">原图形文件名</param>
        /// <param name="dpicId">新图形文件名</param>
        /// <returns></returns>
        public bool Copy(string spicId,string dpicId)
        {
            bool copyok = false;
            string s_picName = ProjectPath + m_PicPath
                            + spicId + m_fileType;
            string d_picName = ProjectPath + m_PicPath
                            + dpicId + m_fileType;
            try
            {
                if (File.Exists(s_picName))
                {
                    // File.Delete does not throw for a missing target, so copying to a new id
                    // works. Any IO error is swallowed and the method returns false, which is also
                    // the result when the source does not exist.
                    File.Delete(d_picName);
                    File.Copy(s_picName, d_picName);
                    copyok = true;
                }
            }
            catch{ }
            return copyok;
        }

        /// <summary>
        /// 删除多余文件
        /// </summary>
        public void DelPicFiles(List<string> tmpList)
        {
            string picName = string.Empty;
            // Ids whose file is missing are skipped. Delete errors are not caught, so one failure
            // stops the loop and reaches the caller.
            foreach(string item in tmpList)
            {
                picName = ProjectPath + m_PicPath
                                + item + m_fileType;
                if (File.Exists(picName))
                {
                    File.Delete(picName);
                }
            }
        }
    }
}
