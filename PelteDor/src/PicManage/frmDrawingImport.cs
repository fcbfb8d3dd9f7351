/*
 * Loads a drawing or image file chosen by the user into the embedded drawing control and cleans it
 * up: splines are turned off, wide text is narrowed, dimension units are set to decimal, missing
 * SHX fonts are replaced and layers are unlocked. It can then crop the drawing to a picked region.
 * On OK it saves the result under a GUID name in the project's refpic folder and exposes that path
 * in newfile. The Move, Explode, SelZone and Return toolbar actions queue private message ids
 * through PostMessage, which are then run by DefWndProc after the click handler returns. The
 * stream field holds a snapshot taken just before a crop so Return can restore it, and layer and
 * dimension-style colors travel with the drawing as XProperties on the active layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelmeDex;
using MiviTro.Professional.CommandLines;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Control;
using MiviTro.Professional.Dialogs;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Geometry;
using System.IO;
using System.Runtime.InteropServices;
using CProjectManage;
using PelteDor.PropertyGrid;

namespace PelteDor.PicManage
{
    public partial class frmDrawingImport : WelmeDex.FormBase
    {
        /// <summary>
        /// Read once per form instance. It is appended as the extension of the file saved in
        /// SureClick and of the provisional newfile set in ImportFile.
        /// </summary>
        private string m_fileType = GGlobal.m_FileType;
        /// <summary>
        /// Set by ImportFile for image imports and overwritten by SureClick with the GUID-named
        /// saved file, so after an OK result it names the file just written.
        /// </summary>
        public string newfile = "";
        /// <summary>
        /// Private message ids dispatched by DefWndProc; any other id falls through to the base
        /// implementation.
        /// </summary>
        private const int WM_Move = 0x2B11;
        private const int WM_Explode = 0x2B12;
        private const int WM_SelZone = 0x2B13;
        private const int WM_Return = 0x2B14;

        /// <summary>
        /// Not the Win32 call: the form is recovered with Control.FromHandle and cast, so hWnd must
        /// be the handle of a frmDrawingImport. BeginInvoke queues a delegate that builds the
        /// Message and calls DefWndProc directly, bypassing WndProc. The return value is true
        /// regardless of whether the id is handled.
        /// </summary>
        private static bool PostMessage(int hWnd, int Msg, int wParam, int lParam)
        {
            frmDrawingImport target = (frmDrawingImport)Control.FromHandle(new System.IntPtr(hWnd));
            target.BeginInvoke((MethodInvoker)delegate { System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(target.Handle, Msg, (System.IntPtr)wParam, (System.IntPtr)lParam); target.DefWndProc(ref m); });
            return true;
        }

        /// <summary>
        /// Snapshot of the whole document taken by ExcuteSelZone before a crop. ExcuteReturn loads
        /// and closes it, and FormClosing closes it.
        /// </summary>
        private System.IO.MemoryStream stream;

        public frmDrawingImport()
        {
            InitializeComponent();
            // Clears the placeholder text set in the designer so the prompt label stays empty
            // until vdraw_Prompt writes to it.
            label_cmd.Text = "";
        }
        
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // SureClick returns false without saving when the action layout has no entities, so an
            // empty import ends the dialog as Cancel and no file is written.
            if (!SureClick())
                DialogResult = DialogResult.Cancel;
            else
            {
                vdraw.ActiveDocument.CommandAction.Cancel();
                DialogResult = DialogResult.OK;
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Ends any interactive command still waiting for picks before the dialog result closes
            // the form.
            vdraw.ActiveDocument.CommandAction.Cancel();
            DialogResult = DialogResult.Cancel;
        }
        private void ImportFile()
        {
            // Stops a pending command before New discards the document it is working on.
            vdraw.ActiveDocument.CommandAction.Cancel();

            OpenFileDialog openfile = new OpenFileDialog();

            string filters = "图形文件 (*.DWG;*.DXF;*.JPG;*.PNG;*.BMP;*.VDML)|*.dwg;*.dxf;*.jpg;*.png;*.bmp;*.vdml|AutoCad Files (*.DWG)|*.dwg|Microstation Files (*.DGN)|*.dgn|DXF Files (*.DXF)|*.dxf|vdf图形文件 (*.VDF)|*.vdf|vdi图形文件 (*.VDI)|*.vdi|vdp图形文件 (*.VDP)|*.vdp|vdml图形文件 (*.VDML)|*.vdml|Enhached Metafile (*.EMF)|*.emf|Windows Metafile (*.WMF)|*.wmf|Bitmap (*.BMP)|*.bmp|GIF (*.GIF)|*.gif|JPG (*.JPG)|*.jpg|TIF (*.TIF)|*.tif|TGA (*.TGA)|*.tga|PNG (*.PNG)|*.png";
            openfile.Filter = filters;
            if (openfile.ShowDialog() == DialogResult.OK)
            {
                try 
                {
                    // Both dialog buttons stay disabled during the load. The finally block
                    // re-enables them, including on the early returns inside the try.
                    btn_OK.Enabled = false;
                    btn_Cancel.Enabled = false;

                    // The label and the form are repainted explicitly because the load below
                    // blocks the UI thread and no paint message would run first.
                    this.label1.Text = "正在处理图形，请稍候……";
                    this.label1.Refresh();
                    Refresh(); 

                    vdraw.EnsureDocument();
                    // Each import starts from an empty document, so a second import replaces the
                    // first rather than adding to it.
                    vdraw.ActiveDocument.New();
                    vdraw.ActiveDocument.PointStyleMode = PointStyle.Show_DocumentSizePixel;
                    #region
                    GC.Collect();
                    GC.Collect();
                    // The refpic folder receives both the copied image files below and the drawing
                    // saved by SureClick.
                    if (!Directory.Exists(ProjectManage.ProjectNameWithPath + @"\vdrawfile\refpic"))
                    {
                        Directory.CreateDirectory(ProjectManage.ProjectNameWithPath + @"\vdrawfile\refpic");
                    }
                    // The extension is lower-cased so the comparison is case-insensitive:
                    // "PLAN.DWG" takes the vector branch, while ".jpg", ".emf" or any unlisted
                    // extension is inserted as an image.
                    string strExt = Path.GetExtension(openfile.FileName).ToLower();
                    if (strExt == ".vdf" || strExt == ".vdi" || strExt == ".vdp" || strExt == ".dxf" || strExt == ".vdcl" || strExt == ".vdml" || strExt == ".dwg" || strExt == ".dgn" || strExt == ".dwf")
                    {
                        // Block mode loads the file as a block definition and inserts it at the
                        // origin with scale 1 and rotation 0. It then explodes that insert and
                        // marks both the insert and the block as deleted, so only loose entities
                        // remain in the layout.
                        if (chk_Block.Checked)
                        {
                            vdBlock blk = null;
                            try
                            {
                                blk = vdraw.ActiveDocument.Blocks.AddFromFile(openfile.FileName, true);
                            }
                            catch
                            {
                                MessageBox.Show("导入图形出错！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            if (blk == null)
                            {
                                MessageBox.Show("导入图形失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            bool ret = vdraw.ActiveDocument.CommandAction.CmdInsert(blk.Name, new gPoint(), 1.0, 1.0, 0.0);
                            // Takes the last entity of the active layout as the insert that
                            // CmdInsert just added.
                            vdFigure fig = vdraw.ActiveDocument.ActiveLayOut.Entities[vdraw.ActiveDocument.ActiveLayOut.Entities.Count - 1];
                            vdEntities ens = fig.Explode();
                            fig.Deleted = true;
                            blk.Deleted = true;
                            // Removes the insert and block flagged Deleted above before the
                            // exploded parts are added back.
                            vdraw.ActiveDocument.ClearEraseItems();
                            if (ens != null)
                            {
                                foreach (vdFigure fg in ens)
                                {
                                    // Viewports from the explode are dropped, attribute
                                    // definitions are replaced by plain text copying their
                                    // properties, and every other figure is added unchanged.
                                    if (fg is vdViewport)
                                    { 
                                    
                                    }
                                    else if (fg is vdAttribDef)
                                    {
                                        vdText txt = new vdText();
                                        txt.MatchProperties(fg, vdraw.ActiveDocument);
                                        vdraw.ActiveDocument.ActiveLayOut.Entities.AddItem(txt);
                                    }
                                    else
                                    {
                                        vdraw.ActiveDocument.ActiveLayOut.Entities.AddItem(fg);
                                    }
                                }
                            }  
                        }
                        else
                        {
                            // Without block mode, the file is opened as the document itself.
                            if (!vdraw.ActiveDocument.Open(openfile.FileName))
                            { 
                                MessageBox.Show("导入图形失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        
                        
                    }
                    else
                    {
                        // This provisional path is replaced by SureClick when the user confirms.
                        newfile = ProjectManage.ProjectNameWithPath + @"\vdrawfile\refpic\" + Path.GetFileNameWithoutExtension(openfile.FileName) + this.m_fileType;
                        string FileExtension = Path.GetExtension(openfile.FileName);
                        // A GUID suffix keeps copies unique, e.g. "site.jpg" becomes
                        // "site-<guid>.jpg". Without it, File.Copy would throw on a second import
                        // of the same file because it does not overwrite.
                        string new_name = CreateFileName(Path.GetFileNameWithoutExtension(openfile.FileName));
                        File.Copy(openfile.FileName, ProjectManage.ProjectNameWithPath + @"\vdrawfile\refpic\" + new_name + FileExtension);
                        // The image entity is inserted at the origin and references the copy in
                        // refpic, not the file the user picked.
                        vdraw.ActiveDocument.CommandAction.CmdImage(ProjectManage.ProjectNameWithPath + @"\vdrawfile\refpic\" + new_name + FileExtension, new gPoint());
                    }

                    // Layer and dimension colors are recorded before Purge and the font changes.
                    // SurelClick's save then carries them in the file.
                    SavePicColor(vdraw.ActiveDocument);

                    // Top-level entities: polylines lose spline fitting and text is passed to
                    // ProcText for the width cap.
                    foreach (vdFigure fig in vdraw.ActiveDocument.ActionLayout.Entities)
                    {
                        if (fig == null)
                            continue;
                        if (fig is vdPolyline)
                        {
                            (fig as vdPolyline).SPlineFlag = VdConstSplineFlag.splineNone;
                        }
                        ProcText(fig);
                    }

                    // Applies the same polyline change inside every block definition.
                    // ProcText(blk) recurses through the block's entities for text and attributes.
                    foreach (vdBlock blk in vdraw.ActiveDocument.Blocks)
                    {
                        if (blk == null)
                            continue;
                        foreach (vdFigure fig in blk.Entities)
                        {
                            if (fig == null)
                                continue;
                            if (fig is vdPolyline)
                                (fig as vdPolyline).SPlineFlag = VdConstSplineFlag.splineNone;
                        }
                        ProcText(blk);
                    }
                    // Each style is set to decimal units in its own try, so a style that rejects
                    // the change does not stop the others.
                    foreach (vdDimstyle dm in vdraw.ActiveDocument.DimStyles)
                    {
                        try
                        {
                            dm.DimLunit = MiviTro.Geometry.LUnits.LUnitType.Decimal;
                            dm.DimZin = MiviTro.Geometry.LUnits.LZeroSuppression.Feet_and_inches;
                        }
                        catch
                        { }
                    }

                    vdraw.ActiveDocument.Purge();

                    // The code page is set to UTF-8 while the fonts folder next to the executable
                    // is put on the support path. It is then set to Chinese, which is the value
                    // left in effect before the available SHX and big fonts are listed.
                    vdraw.ActiveDocument.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.vdCPUTF8;
                    vdraw.ActiveDocument.SupportPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\fonts;";
                    vdraw.ActiveDocument.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.vdCPChinese;
                    StringArray bigfnts = vdraw.ActiveDocument.GetBigSHXFonts();
                    StringArray shxfnts = vdraw.ActiveDocument.GetSHXFonts();

                    // A style using an SHX font not found in the list gets the fallback SHX font,
                    // and an SHX style without a big font gets the fallback big font. Any
                    // non-empty big font not found is also replaced. For example, a missing
                    // "romans.shx" with an empty big font has both replaced. Update applies the
                    // changes.
                    foreach (vdTextstyle txt in vdraw.ActiveDocument.TextStyles)
                    {
                        string fontname = txt.FontFile;

                        if (fontname.EndsWith(".shx", true, null))
                        {
                            if (!shxfnts.Contains(fontname, true))
                            {
                                txt.FontFile = "Tssdeng.shx";
                            }

                            fontname = txt.BigFontFile;
                            if (fontname == "")
                            {
                                txt.BigFontFile = "Tssdchn.shx";
                            }
                        }

                        fontname = txt.BigFontFile;
                        if (fontname != "")
                        {
                            if (!bigfnts.Contains(fontname, true))
                            {
                                txt.BigFontFile = "Tssdchn.shx";
                            }
                        }
                        txt.Update();
                    }
                    // Every layer is unlocked so that crop, explode and move can act on all
                    // imported entities.
                    foreach (vdLayer lay in vdraw.ActiveDocument.Layers)
                    {
                        if (lay.Lock)
                            lay.Lock = false;
                    }
                    vdraw.Redraw();
                    #endregion
                }
                finally
                {
                    // Runs on success, on the early returns and on exceptions, so the status text
                    // is always cleared.
                    this.label1.Text = "";
                    btn_OK.Enabled = true;
                    btn_Cancel.Enabled = true;
                }  
            }
        }

        /// <summary>
        /// Builds the name for the copied image, e.g. "plan" becomes "plan-" followed by a
        /// 36-character GUID string.
        /// </summary>
        private string CreateFileName(string oldname)
        {
            string newname;
            string netGUID = System.Guid.NewGuid().ToString();
            //refpic文件名称后加了"-"
            newname = oldname + "-" + netGUID;
            return newname;
        }
        


        /// <summary>
        /// Recursive: text with a WidthFactor above 1 is set to 0.8 (1.2 becomes 0.8, while 1.0 and
        /// 0.5 are unchanged). Inserts recurse into their attributes and blocks into their
        /// entities, so inserts nested in blocks have their attributes visited too.
        /// </summary>
        private void ProcText(object fig)
        {
            if (fig is vdText)
            {
                if ((fig as vdText).WidthFactor > 1)
                    (fig as vdText).WidthFactor = 0.8;
            }

            if (fig is vdInsert)
            {
                foreach (vdAttrib attr in (fig as vdInsert).Attributes)
                {
                    ProcText(attr);
                }
            }
            if (fig is vdBlock)
            {
                foreach (vdFigure fg in (fig as vdBlock).Entities)
                {
                    ProcText(fg);
                }
            }
        }

        /// <summary>
        /// Computes the bounding box of the active layout's entities and scales it uniformly by the
        /// number typed in textBoxItem1. It returns the negated lower-left corner, i.e. the offset
        /// that moves the scaled drawing to the origin. With a scale of 2 and a box corner of (10,
        /// 5), the result is (-20, -10). double.Parse throws on non-numeric text.
        /// </summary>
        public gPoint LeftDownPoint
        {
            get
            {
                Box box = vdraw.ActiveDocument.ActiveLayOut.Entities.GetBoundingBox(true, false);
                Matrix mtx = new Matrix();
                mtx.ScaleMatrix(double.Parse(textBoxItem1.TextBox.Text), double.Parse(textBoxItem1.TextBox.Text), double.Parse(textBoxItem1.TextBox.Text));
                box.TransformBy(mtx);
                if (box != null)
                    return new gPoint(-box.Left, -box.Bottom);
                else
                    return new gPoint();
            }
        }

        /// <summary>
        /// The bar shows only for values strictly between 0 and 100, so the int cast only sees
        /// 1–99. Both 0 and 100 hide it.
        /// </summary>
        private void vdraw_Progress(object sender, long percent, string jobDescription)
        {
            if (percent > 0 && percent < 100)
            {
                process.Visible = true;
                process.Value = (int)percent;
                process.Refresh();
            }
            else
            {
                process.Visible = false;
                process.Refresh();
            }
        }

        private void buttonZJ_Click(object sender, EventArgs e)
        {
            // The document's ortho flag always mirrors the button's checked state after a click.
            buttonZJ.Checked = !buttonZJ.Checked;
            vdraw.ActiveDocument.OrthoMode = buttonZJ.Checked;
        }

        private void buttonSnap_Click(object sender, EventArgs e)
        {
            // This button is hidden in the designer; when clicked it keeps snap preserve in step
            // with its checked state.
            buttonSnap.Checked = !buttonSnap.Checked;
            vdraw.ActiveDocument.OsnapModePreserve = buttonSnap.Checked;
        }

        /// <summary>
        /// Copies the user's selection to the clipboard, starts a new document and pastes the
        /// selection at the origin. The two color XProperties are read first and added again
        /// afterwards because New discards them. It follows the same steps as ExcuteSelZone but
        /// takes no snapshot for Return.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (vdraw.ActiveDocument.CommandAction.CmdClipCopy(null))
            {
                string DTPicColor = "";
                string DTPicDimColor = "";
                vdXProperty xp = vdraw.ActiveDocument.ActiveLayOut.XProperties.FindName("DTPicColor");
                if (xp != null)
                    DTPicColor = xp.PropValue as string;
                xp = vdraw.ActiveDocument.ActiveLayOut.XProperties.FindName("DTPicDimColor");
                if (xp != null)
                    DTPicDimColor = xp.PropValue as string;
                vdraw.ActiveDocument.New();
                vdraw.ActiveDocument.PointStyleMode = PointStyle.Show_DocumentSizePixel;
                vdraw.ActiveDocument.CommandAction.CmdClipPaste(new gPoint());
                // When the paste yields exactly one entity, that entity is exploded into its
                // parts.
                if (vdraw.ActiveDocument.ActionLayout.Entities.Count == 1)
                    vdraw.ActiveDocument.CommandAction.CmdExplode(vdraw.ActiveDocument.ActionLayout.Entities[0]);
                if (DTPicColor != "")
                    vdraw.ActiveDocument.ActiveLayOut.XProperties.Add("DTPicColor").PropValue = DTPicColor;
                if (DTPicDimColor != "")
                    vdraw.ActiveDocument.ActiveLayOut.XProperties.Add("DTPicDimColor").PropValue = DTPicDimColor;
                vdraw.ActiveDocument.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.vdCPUTF8;
                vdraw.ActiveDocument.SupportPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\fonts;";
                vdraw.ActiveDocument.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.vdCPChinese;
                StringArray bigfnts = vdraw.ActiveDocument.GetBigSHXFonts();
                StringArray shxfnts = vdraw.ActiveDocument.GetSHXFonts();

                foreach (vdTextstyle txt in vdraw.ActiveDocument.TextStyles)
                {
                    string fontname = txt.FontFile;

                    if (fontname.EndsWith(".shx", true, null))
                    {
                        if (!shxfnts.Contains(fontname, true))
                        {
                            txt.FontFile = "Tssdeng.shx";
                        }

                        fontname = txt.BigFontFile;
                        if (fontname == "")
                        {
                            txt.BigFontFile = "Tssdchn.shx";
                        }
                    }

                    fontname = txt.BigFontFile;
                    if (fontname != "")
                    {
                        if (!bigfnts.Contains(fontname, true))
                        {
                            txt.BigFontFile = "Tssdchn.shx";
                        }
                    }
                    txt.Update();
                }
                vdraw.ActiveDocument.CommandAction.Zoom("E", null, null);
            }
        }

        /// <summary>
        /// Cancels any active command first so its unfinished state is not saved with the document.
        /// </summary>
        private bool SureClick()
        {
            vdraw.ActiveDocument.CommandAction.Cancel();
            if (vdraw.ActiveDocument.ActionLayout.Entities.Count == 0)
            {
                return false; ;
            }
            
            // A fresh GUID on every confirmation means each saved drawing gets its own file and
            // none overwrites another.
            newfile = ProjectManage.ProjectNameWithPath + @"\vdrawfile\refpic\" + System.Guid.NewGuid().ToString() + this.m_fileType;
            vdraw.ActiveDocument.SaveAs(newfile);   
            return true;            
        }
        /// <summary>
        /// Stores "name,argb" pairs joined by "^" as signed decimal ARGB, e.g.
        /// "0,-16777216^Walls,-65536". A layer or style whose name or color throws is skipped. When
        /// nothing is collected, an existing property keeps its old value.
        /// </summary>
        private void SavePicColor(vdDocument curDoc)
        {
            string DTPicColor = "";
            int t;
            string s;
            vdXProperty xp = null;
            foreach (vdLayer lay in curDoc.Layers)
            {
                try
                {
                    string LayName = lay.Name.ToString();
                    t = lay.PenColor.SystemColor.ToArgb();
                    s = t.ToString();
                    if (DTPicColor == "")
                        DTPicColor = LayName + "," + s;
                    else
                        DTPicColor = DTPicColor + "^" + LayName + "," + s;
                }
                catch { }
            }
            xp = curDoc.ActiveLayOut.XProperties.FindName("DTPicColor");
            if (xp == null)
                xp = curDoc.ActiveLayOut.XProperties.Add("DTPicColor");
            if (DTPicColor != "")
                xp.PropValue = DTPicColor;
            // Same format for dimension styles, using each style's dimension line color.
            string DTPicDimColor = "";
            foreach (vdDimstyle dim in curDoc.DimStyles)
            {
                try
                {
                    string LayName = dim.Name.ToString();
                    t = dim.DimLineColor.SystemColor.ToArgb();
                    s = t.ToString();
                    if (DTPicDimColor == "")
                        DTPicDimColor = LayName + "," + s;
                    else
                        DTPicDimColor = DTPicDimColor + "^" + LayName + "," + s;
                }
                catch { }
            }
            xp = null;
            xp = curDoc.ActiveLayOut.XProperties.FindName("DTPicDimColor");
            if (xp == null)
                xp = curDoc.ActiveLayOut.XProperties.Add("DTPicDimColor");
            if (DTPicDimColor != "")
                xp.PropValue = DTPicDimColor;
        }

        private void btn_选择_Click(object sender, EventArgs e)
        {
            // Only ends the active command, returning the control to plain selection.
            vdraw.ActiveDocument.CommandAction.Cancel();
        }

        private void frmDrawingImport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Ends any running command and releases the crop snapshot, if one was taken.
            vdraw.ActiveDocument.CommandAction.Cancel();
            if (stream != null)
                stream.Close();
        }

        private void btn_炸开_Click(object sender, EventArgs e)
        {
            Explode();
        }

        /// <summary>
        /// When the size option is checked, every dimension in the action layout gets an arrow size
        /// of 0. RegenAll then rebuilds the display, including when the option was off.
        /// </summary>
        private void btn_其他_Click(object sender, EventArgs e)
        {
            frmOtherSet fos = new frmOtherSet();
            if (fos.ShowDialog() == DialogResult.OK)
            {
                if (fos.chk_Size.Checked)
                {
                    foreach (vdFigure fig in vdraw.ActiveDocument.ActionLayout.Entities)
                    {
                        if (fig is vdDimension)
                        {
                            ((vdDimension)fig).ArrowSize = 0;
                        }
                    }
                }
                vdraw.ActiveDocument.CommandAction.RegenAll();
            }
            fos.Dispose();
        }
        private void btn_导入_Click(object sender, EventArgs e)
        {
            ImportFile();
            // The toolbar toggles are resynced because the import replaced the document whose
            // ortho and snap flags they reflect.
            buttonZJ.Checked = vdraw.ActiveDocument.OrthoMode;
            buttonSnap.Checked = vdraw.ActiveDocument.OsnapModePreserve;
        }

        private void btn_捕捉设置_Click(object sender, EventArgs e)
        {
            // Modal snap settings dialog that works on this form's drawing control.
            frmSnapSet snapSet = new frmSnapSet();
            snapSet.VDraw = vdraw;
            snapSet.ShowDialog(this);
        }

        private void btn_回退_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void buttonItem3_MouseDown(object sender, MouseEventArgs e)
        {
            // The measuring tool is modeless and bound to the control and to the scale box read by
            // LeftDownPoint. Focus moves to the drawing so the user can pick points at once.
            frmSelScale selScale = new frmSelScale();
            selScale.VDraw = vdraw;
            selScale.TextBox = textBoxItem1;
            selScale.Show(this);
            selScale.VDraw.Focus();
        }

        private void ExcuteExplode()
        {
            // Shows the instruction, then runs explode on a user-picked window; a false result
            // gives a notice.
            ShowText("请框选要炸开的区域,右键确认!");
            if (!vdraw.ActiveDocument.CommandAction.CmdExplode("USER"))
                MessageBox.Show("炸开失败！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
            ShowText("");
        }

        /// <summary>
        /// Copies a user-picked region, snapshots the whole drawing, then replaces the document
        /// with only the pasted region. Colors and fonts get the same treatment as in ImportFile.
        /// Any exception shows a failure notice, and finally clears the prompt.
        /// </summary>
        private void ExcuteSelZone()
        {
            try
            {
                ShowText("请框选区域,右键确认!");
                if (vdraw.ActiveDocument.CommandAction.CmdClipCopy(null))
                {
                    // Return is enabled only after a crop has actually copied something.
                    btn_回退.Enabled = true;
                    // Taken before New. Each crop replaces the previous snapshot, so Return
                    // restores the state before the latest crop only.
                    stream = vdraw.ActiveDocument.ToStream();
                    string DTPicColor = "";
                    string DTPicDimColor = "";
                    vdXProperty xp = vdraw.ActiveDocument.ActiveLayOut.XProperties.FindName("DTPicColor");
                    if (xp != null)
                        DTPicColor = xp.PropValue as string;
                    xp = vdraw.ActiveDocument.ActiveLayOut.XProperties.FindName("DTPicDimColor");
                    if (xp != null)
                        DTPicDimColor = xp.PropValue as string;
                    // New discards the layout's XProperties, so the two color strings were read
                    // into locals just above.
                    vdraw.ActiveDocument.New();
                    vdraw.ActiveDocument.PointStyleMode = PointStyle.Show_DocumentSizePixel;
                    vdraw.ActiveDocument.CommandAction.CmdClipPaste(new gPoint());
                    // When the paste yields exactly one entity, that entity is exploded into its
                    // parts.
                    if (vdraw.ActiveDocument.ActionLayout.Entities.Count == 1)
                        vdraw.ActiveDocument.CommandAction.CmdExplode(vdraw.ActiveDocument.ActionLayout.Entities[0]);
                    if (DTPicColor != "")
                        vdraw.ActiveDocument.ActiveLayOut.XProperties.Add("DTPicColor").PropValue = DTPicColor;
                    if (DTPicDimColor != "")
                        vdraw.ActiveDocument.ActiveLayOut.XProperties.Add("DTPicDimColor").PropValue = DTPicDimColor;
                    vdraw.ActiveDocument.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.vdCPUTF8;
                    vdraw.ActiveDocument.SupportPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\fonts;";
                    vdraw.ActiveDocument.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.vdCPChinese;
                    StringArray bigfnts = vdraw.ActiveDocument.GetBigSHXFonts();
                    StringArray shxfnts = vdraw.ActiveDocument.GetSHXFonts();

                    foreach (vdTextstyle txt in vdraw.ActiveDocument.TextStyles)
                    {
                        string fontname = txt.FontFile;

                        if (fontname.EndsWith(".shx", true, null))
                        {
                            if (!shxfnts.Contains(fontname, true))
                            {
                                txt.FontFile = "Tssdeng.shx";
                            }

                            fontname = txt.BigFontFile;
                            if (fontname == "")
                            {
                                txt.BigFontFile = "Tssdchn.shx";
                            }
                        }

                        fontname = txt.BigFontFile;
                        if (fontname != "")
                        {
                            if (!bigfnts.Contains(fontname, true))
                            {
                                txt.BigFontFile = "Tssdchn.shx";
                            }
                        }
                        txt.Update();
                    }
                    // Zooms to the extents of the cropped content.
                    vdraw.ActiveDocument.CommandAction.Zoom("E", null, null);
                }
            }
            catch
            {
                MessageBox.Show("设置底图区域失败！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                ShowText("");
            }
        }

        /// <summary>
        /// Disabling the button first makes Return usable once per crop. The snapshot is loaded
        /// back and closed.
        /// </summary>
        private void ExcuteReturn()
        {
            btn_回退.Enabled = false;
            if (stream != null)
            {
                vdraw.ActiveDocument.LoadFromMemory(stream);
                stream.Close();
            }
        }

        /// <summary>
        /// Guards against a call before the control has a document.
        /// </summary>
        private void ShowText(string str)
        {
            if (vdraw.ActiveDocument != null)
                vdraw.ActiveDocument.Prompt(str);
        }

        private void vdraw_Prompt(object sender, ref string promptstr)
        {
            // The generic selection prompt is ignored so the label keeps the instruction shown by
            // ShowText during explode and crop.
            if (promptstr == "Select entities:")
                return;
            label_cmd.Text = promptstr;
        }

        private void Move()
        {
            // Each action goes through PostMessage so the command starts on a later UI-loop pass,
            // after the button click has returned.
            PostMessage(this.Handle.ToInt32(), WM_Move, 0, 0);
        }
        private void Explode()
        {
            PostMessage(this.Handle.ToInt32(), WM_Explode, 0, 0);
        }
        private void SelZone()
        {
            PostMessage(this.Handle.ToInt32(), WM_SelZone, 0, 0);
        }
        private void Return()
        {
            PostMessage(this.Handle.ToInt32(), WM_Return, 0, 0);
        }

        /// <summary>
        /// Creates a document when none exists. Each private id cancels the current command first,
        /// then starts its action; Move starts an interactive pan.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            if (vdraw.ActiveDocument == null)
                vdraw.EnsureDocument();
            switch (m.Msg)
            {
                case WM_Move:
                    vdraw.ActiveDocument.CommandAction.Cancel();
                    vdraw.ActiveDocument.CommandAction.Pan();
                    break;
                case WM_Explode:
                    vdraw.ActiveDocument.CommandAction.Cancel();
                    ExcuteExplode();
                    break;
                case WM_SelZone:
                    vdraw.ActiveDocument.CommandAction.Cancel();
                    ExcuteSelZone();
                    break;
                case WM_Return:
                    vdraw.ActiveDocument.CommandAction.Cancel();
                    ExcuteReturn();
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        private void btn_移动_Click(object sender, EventArgs e)
        {
            // Queues the pan command via WM_Move.
            Move();
        }

        private void btn_设置底图区域_Click(object sender, EventArgs e)
        {
            // Queues the region crop handled by ExcuteSelZone.
            SelZone();
        }

        private void btn_回退_Click(object sender, EventArgs e)
        {
            // Queues the restore of the pre-crop snapshot.
            Return();
        }
    }
}
