/*
 * Handles three jobs for the drawing surface. It restyles figures from global display settings and
 * their data rows, removes figures whose component, group or wall tag no longer applies, and
 * switches between a flat wireframe view and shaded or hidden 3D views. Figures are tied to data
 * through CommonMethod.GetUBaseRow, which returns the UBaseDataRow behind a figure or null. Tree
 * events for components and component groups all end in UCompChanged. UCompChanged updates the
 * current row, template and type fields that the drawing code reads, then pushes them to
 * commonControl. Every removal loop walks the entity list backwards, so RemoveAt never shifts an
 * index that is still to be visited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Xml.Serialization;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using DevComponents.DotNetBar.Controls;
using CFigureBase;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Generics;
using MiviTro.Actions;
using MiviTro.Render;
using MiviTro.Serialize;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Utilities;
using MiviTro.Professional.vdCommandLine;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.Components;
using MiviTro.Professional.Control;
using CGCLDataService;
using WelmeDex;
using PelteDor;
using PelteDor.Story;
using PelteDor.Component;
using PelteDor.Floor;
using PelteDor.CompGroup;
using PelteDor.SystemNo;
using PelteDor.Replace;
using CProjectManage;

namespace GCLControls
{
    public partial class ActiveStory : UserControl
    {
        /// <summary>
        /// Restyles every figure on the active layout of the given control, which shadows the vDraw
        /// property, from GGlobal settings and from the figure's data row. Each figure gets
        /// fig.Update() after its changes, and the axis size is set once after the loop.
        /// </summary>
        private void ReDrawAll(MiviTroBaseControl vDraw)
        {
            GCLDataSet.UBaseDataRow bRow = null;
            foreach (vdFigure fig in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                // bRow is null for figures with no linked row; such figures keep their own width,
                // size and layer colour.
                bRow = CommonMethod.GetUBaseRow(fig);
                if (!IsShowGjInfo)
                    fig.ToolTip = "";
                // The branches are tried in order and only the first match runs. So a figure that
                // is a CLine never reaches the generic BaseLine branch and gets its width from
                // GetFGWidth instead of a pen width.
                if (fig is Bridge)
                {
                    (fig as BaseLine).ShowLen = GGlobal.IsShowLen;
                    (fig as BaseLine).ShowText = GGlobal.IsShowText;
                    (fig as Bridge).Distance = GGlobal.WireDuctWidth;
                    (fig as BaseLine).TextHeight = GGlobal.TextHeight;
                }
                else if (fig is CFigureBase.CLine)
                {
                    (fig as BaseLine).TextHeight = GGlobal.TextHeight;
                    (fig as BaseLine).ShowLen = GGlobal.IsShowLen;
                    (fig as BaseLine).ShowText = GGlobal.IsShowText;
                    (fig as CLine).Width = compProperty.GetFGWidth(bRow);
                }
                else if (fig is CFigureBase.BaseLine)
                {
                    (fig as BaseLine).ShowLen = GGlobal.IsShowLen;
                    (fig as BaseLine).ShowText = GGlobal.IsShowText;
                    (fig as BaseLine).TextHeight = GGlobal.TextHeight;
                    // Pen width is only looked up when a row exists; without one the line keeps
                    // its current width.
                    if (bRow != null)
                        (fig as BaseLine).PenWidth = compProperty.GetUCompPenWidth(bRow, "ppLineWidth");
                }
                else if (fig is PointClass)
                {
                    (fig as PointClass).ShowText = GGlobal.IsShowText;
                    (fig as PointClass).TextHeight = GGlobal.TextHeight;
                    if (bRow != null)
                    {
                        // One looked-up size feeds both XDRadius and Radius, so the two radii
                        // always match after a redraw.
                        double newRadius = compProperty.GetUCompSize(bRow, "ppSize");
                        (fig as PointClass).XDRadius = newRadius;
                        (fig as PointClass).Radius = newRadius;
                    }
                }
                else if (fig is vdText)
                {
                    (fig as vdText).Height =  GGlobal.TextHeight;
                }
                
                if (bRow != null)
                {
                    // compProperty returns a Win32 colour integer (0x00BBGGRR), which FromWin32
                    // turns into a Color; for example, 255 becomes pure red. The colour is written
                    // to the figure's layer, not the figure. If several figures share a layer, the
                    // colour of the last one processed is what remains.
                    fig.Layer.PenColor.SystemColor = System.Drawing.ColorTranslator.FromWin32(compProperty.GetUCompColor(bRow, "ppColor"));
                }
                // Update is called for every figure, with or without a row, so the text, length
                // and size settings above take effect.
                fig.Update(); 
            }
			// AxisSize is a render-wide property, so it is set once after the loop rather than per
			// figure.
			vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = GGlobal.AxisSize;
        }

        /// <summary>
        /// Loads the member rows of one component group, ordered by ordID, and hands them to
        /// manualDrawEntity to redraw that group. The filter is built by concatenation; for
        /// example, groupId "12" gives "GroupID=12".
        /// </summary>
        private void UpdateGroupRedrawEvent(string groupId)
        {
            GCLDataSet.UCompGroupPropertyRow[] gRows =
                (GCLDataSet.UCompGroupPropertyRow[])useDataSet.UCompGroupProperty.Select("GroupID=" + groupId, "ordID");
            // A group with no member rows is left untouched and nothing is redrawn.
            if (gRows.Length == 0)
                return;
            manualDrawEntity.UpdateGroupRedrawEvent(groupId,gRows);
        }
        /// <summary>
        /// Removes from the drawing every figure whose data row has the given component ID, then
        /// redraws once.
        /// </summary>
        private void DelInvalidEntity(int compID)
        {
            vdFigure fig = null;
            GCLDataSet.UBaseDataRow bRow = null;
            int count = vDraw.ActiveDocument.ActionLayout.Entities.Count;
            // Walking from the end keeps removals from disturbing the rest of the loop. With 5
            // entities, removing index 2 shifts only indexes 3 and 4, which were already checked.
            for (int i = count - 1; i >= 0; i--)
            {
                // An exception while reading one entity is swallowed, and the loop goes on with
                // the next index.
                try
                {
                    fig = vDraw.ActiveDocument.ActionLayout.Entities[i];
                    bRow = CommonMethod.GetUBaseRow(fig);
                    // Figures without a linked row are never removed here, whatever their ID.
                    if (bRow == null)
                        continue;
                    if (bRow.ID != compID)
                        continue;
                    vDraw.ActiveDocument.ActionLayout.Entities.RemoveAt(i);
                }
                catch { }
            }
            // A single Redraw after the loop refreshes the view for all removals at once.
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Removes figures that have no data row from the given control, and does not redraw.
        /// Inserts of the block named "myblock" and non-insert figures labelled "otheraddWall" are
        /// kept, as is every figure that does have a row.
        /// </summary>
        private void DelInvalidEntitys(MiviTroBaseControl vDraw)
        {
            vdFigure fig = null;
            int count = vDraw.ActiveDocument.ActionLayout.Entities.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                try
                {
                    fig = vDraw.ActiveDocument.ActionLayout.Entities[i];
                    var bRow = CommonMethod.GetUBaseRow(fig);
                    if (bRow == null)
                    {
                        // Inserts are judged by their block name and other figures by their Label.
                        // The two kept kinds never overlap.
                        if (fig is vdInsert)
                        {
                            if ((fig as vdInsert).Block.Name == "myblock")
                                continue;
                            vDraw.ActiveDocument.ActionLayout.Entities.RemoveAt(i);
                        }
                        else
                        {
                            if (fig.Label == "otheraddWall")
                                continue;
                            vDraw.ActiveDocument.ActionLayout.Entities.RemoveAt(i);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Removes every grouped figure whose GroupID equals gid, then redraws. Only BaseLine,
        /// Bridge and PointClass figures can match.
        /// </summary>
        private void DelInvalidGroupEntity(string gid)
        {
            vdFigure fig = null;
            GCLDataSet.UBaseDataRow bRow = null;
            bool isGroup = false;
            string _gid = "";
            int count = vDraw.ActiveDocument.ActionLayout.Entities.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                // Both values are reset on each pass. A figure of another type then counts as
                // ungrouped instead of inheriting the previous figure's values.
                isGroup = false;
                _gid = "";
                try
                {
                    fig = vDraw.ActiveDocument.ActionLayout.Entities[i];
                    // BaseLine is tested before Bridge, so an entity that matches both reads its
                    // group data through the BaseLine cast.
                    if (fig is BaseLine)
                    {
                        isGroup = (fig as BaseLine).IsGroup;
                        _gid = (fig as BaseLine).GroupID;
                    }
                    else if (fig is Bridge)
                    {
                        isGroup = (fig as Bridge).IsGroup;
                        _gid = (fig as Bridge).GroupID;
                    }
                    else if (fig is PointClass)
                    {
                        isGroup = (fig as PointClass).IsGroup;
                        _gid = (fig as PointClass).GroupID;
                    }
                    if (isGroup && _gid == gid)
                    {
                        vDraw.ActiveDocument.ActionLayout.Entities.RemoveAt(i);
                    }
                }
                catch { }
            }
            vDraw.ActiveDocument.Redraw(true);

        }
        /// <summary>
        /// Removes every figure that CommonMethod.IsValidGroup rejects from the given control,
        /// without redrawing. Figures that throw during the check stay in place.
        /// </summary>
        private void DelInvalidGroupEntitys(MiviTroBaseControl vDraw)
        {
            vdFigure fig = null;
            int count = vDraw.ActiveDocument.ActionLayout.Entities.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                try
                {
                    fig = vDraw.ActiveDocument.ActionLayout.Entities[i];
                    if (!CommonMethod.IsValidGroup(fig))
                    {
                        vDraw.ActiveDocument.ActionLayout.Entities.RemoveAt(i);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns true as soon as one non-insert figure labelled "otheraddWall" is found, scanning
        /// from the end. An empty layout, or one with only inserts and other labels, returns false.
        /// </summary>
        private bool HasWallEntitys(MiviTroBaseControl vDraw)
        {
            vdFigure fig = null;
            int count = vDraw.ActiveDocument.ActionLayout.Entities.Count;
            int num = 0;
            bool isTrue = false;
            for (int i = count - 1; i >= 0; i--)
            {
                try
                {
                    fig = vDraw.ActiveDocument.ActionLayout.Entities[i];
                    if (fig is vdInsert)
                    {
                        continue;
                    }
                    else
                    {
                        if (fig.Label != "otheraddWall")
                        {
                            continue;
                        }
                        num++;
                    }
                }
                catch { continue; }
                // num only rises on a matching figure, so this break stops at the first wall. A
                // figure whose check threw skips straight to the next index through the catch's
                // continue.
                if (num > 0)
                {
                    isTrue = true;
                    break;
                }
            }
            return isTrue;
        }
        /// <summary>
        /// Removes every non-insert figure labelled "otheraddWall", the same set HasWallEntitys
        /// looks for. Inserts are never touched, and the view is not redrawn here.
        /// </summary>
        private void DelWallEntitys(MiviTroBaseControl vDraw)
        {
            vdFigure fig = null;
            int count = vDraw.ActiveDocument.ActionLayout.Entities.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                try
                {
                    fig = vDraw.ActiveDocument.ActionLayout.Entities[i];
                    if (fig is vdInsert)
                    {
                        continue;
                    }
                    else
                    {
                        if (fig.Label != "otheraddWall")
                        {
                            continue;
                        }
                        vDraw.ActiveDocument.ActionLayout.Entities.RemoveAt(i);
                    }
                }
                catch { }
            }
        }
      

        /// <summary>
        /// The flat-view button goes through ShowWire2d, which reloads the current picture before
        /// switching mode.
        /// </summary>
        private void mbtn_平面显示_Click(object sender, EventArgs e)
        {
            ShowWire2d();
        }

        /// <summary>
        /// Switches to the flat wireframe view unless it is already active. In that case it returns
        /// at once, so the picture is not reloaded twice.
        /// </summary>
        public void ShowWire2d()
        {
            if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Wire2d)
                return;
            // The current picture is opened again before the mode changes. The custom renderer
            // name is then cleared so the built-in Wire2d drawing is used instead of the OpenGL
            // list renderer set by the 3D views.
            OpenPic(CurPicId);
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderTypeName = "";
            vDraw.ActiveDocument.RenderMode = vdRender.Mode.Wire2d;

        }
        /// <summary>
        /// Switches to the flat wireframe view without reloading the picture. It sets each live
        /// figure to wireframe, selects Wire2d and then looks at the drawing from the top.
        /// </summary>
        public void ShowWire2d2()
        {
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderTypeName = "";
            if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Wire2d)
                return;
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderTypeName = "";
            foreach (vdFigure fig in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                // Figures flagged Deleted are skipped, so their view mode stays as it was.
                if (fig.Deleted)
                    continue;
                if (fig is PointClass)
                    (fig as PointClass).ViewModal = CFigureBase.ViewModal.wireFrame;
                if (fig is BaseLine)
                    (fig as BaseLine).ViewModal = CFigureBase.ViewModal.wireFrame;
                if (fig is CFigureBase.StandPointClass)
                    (fig as PointClass).ViewModal = CFigureBase.ViewModal.wireFrame;
            }
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderTypeName = "";
            vDraw.ActiveDocument.RenderMode = vdRender.Mode.Wire2d;
            // View3D("TOP") sets the top view, and Cancel then ends the active command so later
            // clicks are not taken by that view action.
            vDraw.ActiveDocument.CommandAction.View3D("TOP");
            vDraw.ActiveDocument.CommandAction.Cancel();
        }

        /// <summary>
        /// Raises PicSelectedChangedEvent with the current picture node and enables bar1 and bar5 for the flat view.
        /// </summary>
        void Show2DButtonEnable()
        {
           PicSelectedChangedEvent(CurPicNode);
            this.bar1.Enabled = true;
            this.bar5.Enabled = true;
        }
        /// <summary>
        /// Raises PicSelectedChangedEvent with null, disables bar1 and bar5, and closes open forms as on a tab change.
        /// </summary>
        void Show3DButtonEnable()
        {
            PicSelectedChangedEvent(null);
            this.bar1.Enabled = false;
            this.bar5.Enabled = false;
            ClosedOpenFormByProTabChanged();
        }

        /// <summary>
        /// Same steps as ShowThreeDModal without the Hide-to-Shade toggle at its start. It saves
        /// the flat picture if needed, sets live figures to Render, turns the default light off and
        /// enters shaded OpenGL rotation.
        /// </summary>
        public void ShowThreeDModalOLD()
        {
            if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Wire2d)
            {
                SavePic(CurPicNode);
            }
            foreach (vdFigure fig in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                if (fig.Deleted)
                    continue;
                if (fig is PointClass)
                    (fig as PointClass).ViewModal = ViewModal.Render;
                if (fig is BaseLine)
                    (fig as BaseLine).ViewModal = ViewModal.Render;
                if (fig is StandPointClass)
                    (fig as PointClass).ViewModal = ViewModal.Render;
            }
            vdLights vLights = vDraw.ActiveDocument.Lights;
            vdLight defLight = vLights.Default;
            defLight.Intensity = vdLight.LightIntensity.Off;
            vDraw.ActiveDocument.RenderMode = vdRender.Mode.Shade;
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderTypeName = "MiviTro.Render.opengllist#MiviTro.Professional.dll";
            vDraw.ActiveDocument.CommandAction.View3D("VROT");
            vDraw.ActiveDocument.CommandAction.Cancel();
        }

        
        public void ShowThreeDModal()
        {
            // Cancel runs first, so no running command is left holding the view while the mode
            // changes.
            if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Hide)
            {
                vDraw.ActiveDocument.CommandAction.Cancel();
                vDraw.ActiveDocument.RenderMode = vdRender.Mode.Shade;
                vDraw.ActiveDocument.Redraw(true);
                return;
            }
            
              // Only when leaving the flat view is the current picture passed to SavePic. This
              // happens before any figure is switched to Render.
              if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Wire2d)
            {
                SavePic(CurPicNode);
            }
              foreach (vdFigure fig in vDraw.ActiveDocument.ActionLayout.Entities)
              {
                  if (fig.Deleted)
                      continue;
                  if (fig is PointClass)
                      (fig as PointClass).ViewModal = ViewModal.Render;
                  if (fig is BaseLine)
                      (fig as BaseLine).ViewModal = ViewModal.Render;
                  if (fig is StandPointClass)
                      (fig as PointClass).ViewModal = ViewModal.Render;
              }
              // The default light is set to Off before shading starts.
              vdLights vLights = vDraw.ActiveDocument.Lights;
              vdLight defLight = vLights.Default;
              defLight.Intensity = vdLight.LightIntensity.Off;
            vDraw.ActiveDocument.RenderMode = vdRender.Mode.Shade;
            // The renderer is named as "type#assembly" and loaded from the MiviTro.Professional
            // assembly.
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderTypeName = "MiviTro.Render.opengllist#MiviTro.Professional.dll";
            // VROT starts the rotating 3D view, and Cancel then ends the command, leaving the view
            // in place.
            vDraw.ActiveDocument.CommandAction.View3D("VROT");
            vDraw.ActiveDocument.CommandAction.Cancel();
        }

        /// <summary>
        /// Mirror of ShowThreeDModal with Shade and Hide swapped. A shaded view turns into the
        /// hidden-line view, and any other mode goes through the full setup ending in Hide.
        /// </summary>
        public void ShowThreeDModal_1()
        {
            if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Shade)
            {
                vDraw.ActiveDocument.CommandAction.Cancel();
                vDraw.ActiveDocument.RenderMode = vdRender.Mode.Hide;
                vDraw.ActiveDocument.Redraw(true);
                return;
            }

            if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Wire2d)
            {
                SavePic(CurPicNode);
            }
            foreach (vdFigure fig in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                if (fig.Deleted)
                    continue;
                if (fig is PointClass)
                    (fig as PointClass).ViewModal = ViewModal.Render;
                if (fig is BaseLine)
                    (fig as BaseLine).ViewModal = ViewModal.Render;
                if (fig is StandPointClass)
                    (fig as PointClass).ViewModal = ViewModal.Render;
            }
            vdLights vLights = vDraw.ActiveDocument.Lights;
            vdLight defLight = vLights.Default;
            defLight.Intensity = vdLight.LightIntensity.Off;
            vDraw.ActiveDocument.RenderMode = vdRender.Mode.Hide;
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderTypeName = "MiviTro.Render.opengllist#MiviTro.Professional.dll";
            vDraw.ActiveDocument.CommandAction.View3D("VROT");
            vDraw.ActiveDocument.CommandAction.Cancel();
        }

        /// <summary>
        /// Behind the 3D orbit button. In any 3D mode it only restarts the rotating view; only from
        /// the flat view does it run the full ShowThreeDModal setup.
        /// </summary>
        public void ShowThreeDModal_2()
        {
            // In a 3D mode, a leading Cancel ends whatever command is running so that
            // View3D("VROT") can start, and the trailing Cancel ends that one.
            if (vDraw.ActiveDocument.RenderMode != vdRender.Mode.Wire2d)
            {
                vDraw.ActiveDocument.CommandAction.Cancel();
                vDraw.ActiveDocument.CommandAction.View3D("VROT");
                vDraw.ActiveDocument.CommandAction.Cancel();
                return;
            }
            ShowThreeDModal();
        }

        private void mbtn_三维动态观察_Click(object sender, EventArgs e)
        {
            ShowThreeDModal_2();
        }

        /// <summary>
        /// Lets only the digits 0–9 and backspace through unchanged. Any other character is
        /// replaced by (char)Keys.None, whose value is 0.
        /// </summary>
        private void comb_Numbers_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character code 8 is backspace, which must pass so digits can be deleted.
            if (8 == e.KeyChar)
                return;
            string PassWordChar = "0123456789";
            if (PassWordChar.IndexOf(e.KeyChar) < 0)
            {
                e.KeyChar = (char)Keys.None;
            }
 
        }

        /// <summary>
        /// Keeps the number box at a positive whole number. Text that does not parse, such as "" or
        /// pasted "abc", and values such as "0" or "-3" are all replaced by "1". Writing "1" raises
        /// this event again, but "1" parses as positive, so it stops there.
        /// </summary>
        private void comb_Numbers_TextChanged(object sender, EventArgs e)
        {
            string tempStr = comb_Numbers.Text.Trim();
            int compNum;
            if (int.TryParse(tempStr, out compNum))
            {
                if (compNum <= 0)
                    comb_Numbers.Text = "1";
            }
            else
            {
                comb_Numbers.Text = "1";
            }
        }

        private void mbtn_取消选定_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the batch replace form, passing the drawing control, manualDrawEntity and the
        /// working data set it needs.
        /// </summary>
        private void btn_按系统批量替换_Click(object sender, EventArgs e)
        {
            SysAllReplace sAll = new SysAllReplace(vDraw,manualDrawEntity,useDataSet);
            sAll.ShowForm();
        }
        #region
        /// <summary>
        /// Start height typed in frmHeight, as a number. It is 0 when that form is disposed or its
        /// text is not a number; for example, "3.5" gives 3.5 and "abc" gives 0.
        /// </summary>
        double StartHeight
        {
            get
            {
                if (frmHeight.IsDisposed)
                    return 0;
                double startHeigth;
                if (double.TryParse(frmHeight.StartHeight, out startHeigth))
                    return double.Parse(frmHeight.StartHeight);
                else return 0;
            }
        }
        /// <summary>
        /// End height, read the same way as StartHeight: 0 for a disposed form or text that does
        /// not parse.
        /// </summary>
        double EndHeight
        {
            get
            {
                if (frmHeight.IsDisposed)
                    return 0;
                double endHeigth;
                if (double.TryParse(frmHeight.EndHeight, out endHeigth))
                    return double.Parse(frmHeight.EndHeight);
                else return 0;

            }
        }
        #endregion

        /// <summary>
        /// Every parameterless method in this file reaches the drawing through this property, which
        /// always returns vDraw1. Methods that take a vDraw parameter shadow it.
        /// </summary>
        private MiviTroBaseControl vDraw
        {
            get
            {
                return vDraw1;
            }
        }

        private bool CurOperateIsGroup
        {
            get { return m_curOperateIsGroup; }
            set 
            { 
                m_curOperateIsGroup = value; 
            }
        }

        public GCLDataSet.CompTemplateRow CurCompTemplateRow
        {
            get { return m_compTemplateRow; }
            set { m_compTemplateRow = value; }
        }

        public int CurCompType
        {
            get { return m_curCompType; }
            set 
            {
                m_curCompType = value;
            }
        }

        public GCLDataSet.UBaseDataRow CurBaseRow
        {
            get { return m_baseRow; }
            set { m_baseRow = value; }
        }

        public GCLDataSet.UCompGroupRow CurGroupRow
        {
            get {  return m_groupRow; }
            set {  m_groupRow = value; }
        }

        private string CurSysNoId
        {
            get { return cSystemNo1.CurSysnoId; }
            set { m_curSysNoId = value; }
        }

        /// <summary>
        /// The current picture's ID and node are read live from the floor tree, not cached. A
        /// change of selection there is seen at the next read.
        /// </summary>
        private string CurPicId
        {
            get { return cFloorTree1.CurrentPicId; }
        }

        public TreeNode CurPicNode
        {
            get { return cFloorTree1.CurrentPicNode; }
        }

        /// <summary>
        /// These flags read GGlobal on every access, so a change there takes effect at the next
        /// ReDrawAll without further steps.
        /// </summary>
        bool IsShowText
        {
            get { return GGlobal.IsShowText; }
        }
        bool IsShowLen
        {
            get { return GGlobal.IsShowLen; }
        }
        bool IsShowGjInfo
        {
            get { return GGlobal.IsShowGjInfo; }
        }

        double TextHeight
        {
            get { return GGlobal.TextHeight; }
        }

        bool IsShowSetHeight
        {
            get { return GGlobal.IsShowSetHeight; }
        }
        /// <summary>
        /// Major of the component tree, read live from cComponent1. CurGroupMajor below reads the
        /// group tree instead.
        /// </summary>
        private WelmeDex.enumMajor CurMajor
        {
            get { return cComponent1.Major; }
        }
        private WelmeDex.enumMajor CurGroupMajor//工程专业分类
        {
            get { return cCompGroup1.Major; }
        }
        /// <summary>
        ///  获取编号数量
        /// </summary>
        private string CompNumber
        {
            // An empty or blank box counts as "1". Any other text is returned trimmed, with no
            // number check here.
            get { return comb_Numbers.Text.Trim() == "" ? "1" : comb_Numbers.Text.Trim(); }
        }

        /// <summary>
        /// Picks the drawing line type from the template code of the current component. Two codes
        /// give CirclePige, two others give SquarePige, and every other code gives CustomPige.
        /// </summary>
        private DrawLineType GetLineType()
        {

            DrawLineType type;
            // Needs CurBaseRow and its CompTemplateRow to be set. UCompChanged clears CurBaseRow
            // to null when nothing is selected.
            var curCode = CurBaseRow.CompTemplateRow.Code;
            switch (curCode)
            {
                case "A03002002":
                case "A03002001":
                    type = DrawLineType.CirclePige;
                    break;
                case "A02003001":
                case "A02003002":
                    type = DrawLineType.SquarePige;
                    break;
                default:
                    type = DrawLineType.CustomPige;
                    break;
            }
            return type;
        }


        #region 构件/构件组改变或删除事件

        /// <summary>
        /// 构件变化显示表格属性
        /// </summary>
        /// <param name="curNode">当前选择的构件节点</param>
        public void CompBaseRowChangedEvent( TreeNode curNode)
        {
            // A null node, or a node whose Tag is not a component row, passes null on, and
            // UCompChanged then clears the current selection.
            GCLDataSet.UBaseDataRow baseRow = null;
            if (curNode != null)
            {
                baseRow = curNode.Tag as GCLDataSet.UBaseDataRow;
            }
            UCompChanged(baseRow);
        }
        /// <summary>
        /// 构件删除事件
        /// </summary>
        /// <param name="curNode">当前选择的构件节点</param>
        /// <param name="cancel"></param>
        public void CompBaseRowDeleteEvent(TreeNode curNode, ref bool cancel)
        {
            // With a null node, cancel keeps the value the caller passed in.
            if (curNode == null)
                return;
            GCLDataSet.UBaseDataRow baseRow = null;
            if (curNode != null)
            {
                baseRow = curNode.Tag as GCLDataSet.UBaseDataRow;
            }
            // A node without a component row cancels the delete. So does a component that is still
            // a member of a group, or the user pressing Cancel in the confirmation box.
            if (baseRow == null)
            {
                cancel = true;
                return;
            }
            if (CheckCompInGroup(baseRow))
            {
                MessageBox.Show("此构件已在构件组中，请检查!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                cancel = true;
                return;
            }
            if (MessageBox.Show("删除此构件会将其他层的此构件一并删除,是否继续？", "提示：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                cancel = true;
                return; 
            }
            // Only the drawing figures for this ID are removed here. Leaving cancel unchanged lets
            // the caller go on with its own delete.
            DelInvalidEntity(baseRow.ID);
           
        }
        /// <summary>
        /// 构件组删除事件
        /// </summary>
        /// <param name="curNode">当前选择的构件组节点</param>
        /// <param name="cancel"></param>
        public void CompGroupRowDeleteEvent(TreeNode curNode, ref bool cancel)
        {
            // Same pattern as CompBaseRowDeleteEvent: a null node returns without touching cancel,
            // and a missing row or a declined confirmation sets cancel.
            if (curNode == null)
                return;
            GCLDataSet.UCompGroupRow curGroupRow = null;
            if (curNode != null)
            {
                curGroupRow = curNode.Tag as GCLDataSet.UCompGroupRow;
            }
            if (curGroupRow == null)
            {
                cancel = true;
                return;
            }
            if (MessageBox.Show("删除此构件组会将其他层的此构件组一并删除,是否继续？", "提示：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                cancel = true;
                return;
            }
            // The group ID is passed as text because DelInvalidGroupEntity compares it with each
            // figure's string GroupID.
            DelInvalidGroupEntity(curGroupRow.ID.ToString());
        }

        /// <summary>
        /// True when any group property row in the row's own data set refers to this component; for
        /// example, ID 7 is searched as "CompID=7".
        /// </summary>
        private bool CheckCompInGroup(GCLDataSet.UBaseDataRow cRow)
        {
            string cId = cRow.ID.ToString();
            GCLDataSet.UCompGroupPropertyRow[] pRows
                = (GCLDataSet.UCompGroupPropertyRow[])(cRow.Table.DataSet as GCLDataSet).UCompGroupProperty.Select("CompID=" + cId);
            if (pRows.Length > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 构件组变化显示表格属性
        /// </summary>
        /// <param name="curGroupNode">当前选择的构件组节点</param>
        public void CompGroupChangedEvent(TreeNode curGroupNode)
        {
            // The properties shown for a group are those of its first member by ordID. A group
            // with no members passes null, which clears the current component.
            GCLDataSet.UBaseDataRow baseRow = null;

            if (curGroupNode != null)
            {
                GCLDataSet.UCompGroupRow curGroup = curGroupNode.Tag as GCLDataSet.UCompGroupRow;
                // CurGroupRow changes only when a node is given. A null node leaves the previous
                // group row in place while the component is cleared.
                CurGroupRow = curGroup;
                GCLDataSet.UCompGroupPropertyRow[] curCompGroupProRows =
                     (GCLDataSet.UCompGroupPropertyRow[])(curGroup.Table.DataSet as GCLDataSet).UCompGroupProperty.Select(
                     "GroupID=" + curGroup.ID.ToString(), "ordID");
                if (curCompGroupProRows.Length == 0)
                    baseRow = null;
                else
                    baseRow = curCompGroupProRows[0].UBaseDataRow;

            }
            UCompChanged(baseRow);
        }

        /// <summary>
        /// 构件选择改变
        /// </summary>
        /// <param name="baseRow"></param>
        private void UCompChanged(GCLDataSet.UBaseDataRow baseRow)
        {
            // With a row, the type and template both come from its CompTemplateRow. Without one,
            // the type becomes -1 and both rows become null.
            if (baseRow != null)
            {
                CurBaseRow = baseRow;
                CurCompType = baseRow.CompTemplateRow.shapeType;
                CurCompTemplateRow = baseRow.CompTemplateRow;
            }
            else
            {
                CurCompType = -1;
                CurBaseRow = null;
                CurCompTemplateRow = null;
            }
            // The three calls below run while m_perCompType still holds the type from before this
            // change. It is updated only after them.
            SetDrawButtonVisible();
            SetDefaultDrawOperate();
            ShowFrmHeight();
            m_perCompType = m_curCompType;
            // Pushes the new selection to commonControl last, after all fields above are set.
            SetCommonControlValue(); 
        }

        /// <summary>
        /// 属性表合格变化
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        public void PropertyValueChangedEvent(object s, PropertyValueChangedEventArgs e)
        {

            // Any running draw command is cancelled before the property change is applied. The
            // grid's label and value go through as strings together with the current component row
            // m_baseRow.
            DrawCancel();
            activeCommon.PropertyGridValueChanged(e.ChangedItem.Label.ToString(), e.ChangedItem.Value.ToString(), m_baseRow);
            
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// 替换构件创建名称事件
        /// </summary>
        /// <param name="ppName"></param>
        public void CreatNameEvent(string ppName)
        {

            // A name created during replacement goes through the same path as a grid edit. The
            // fixed label is passed as the changed item, and the view is then redrawn.
            activeCommon.PropertyGridValueChanged("名称", ppName,m_baseRow);
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Returns the ID of the component on the node, but only if CommonMethod.GetUBaseRow finds
        /// it again by that ID. A null node, a non-component tag, a row without a template or a
        /// failed lookup all give "".
        /// </summary>
        private string GetPerCompNodeId(TreeNode node)
        {
            if (node == null)
                return "";
            var curBaseRow = node.Tag as GCLDataSet.UBaseDataRow;
            if (curBaseRow == null)
                return "";
            if (curBaseRow.CompTemplateRow == null)
                return "";
            string curId = "";
            try
            {
                curId = curBaseRow.ID.ToString();
            }
            catch { }
            curBaseRow = CommonMethod.GetUBaseRow(curId);
            if (curBaseRow == null)
                return "";
            return curBaseRow.ID.ToString();
        }

        /// <summary>
        /// Reacts to a switch of the component/group tab. Each branch loads that tree's selection,
        /// sets CurOperateIsGroup, and shows the matching property tab; the number panel is shown
        /// only for single components.
        /// </summary>
        private void GJTabChangedEvent()
        {
            TabItem item = tabControl_GJ.SelectedTab;
            if (item.Name == "tab_Comp")
            {
                // The selected node is taken before DataSet is assigned and selected again after,
                // so the tree shows the same component.
                TreeNode curTempNode = cComponent1.CurCompNode;
                cComponent1.DataSet = useDataSet;
                cComponent1.SetSelectedNode(curTempNode);
                CompBaseRowChangedEvent(cComponent1.CurCompNode);
                CurOperateIsGroup = false;
                tab_CompGroupItem.Visible = false;
                tab_GJProperty.Visible = true;
                tabControl6.SelectedTab = tab_GJProperty;
                panel7_Numb.Visible = true;
            }
            else if (item.Name == "tab_CompGroup")
            {
                CompGroupChangedEvent(cCompGroup1.CurCompGroupNode);
                CurOperateIsGroup = true;
                tab_GJProperty.Visible = false;
                tab_CompGroupItem.Visible = true;
                tabControl6.SelectedTab = tab_CompGroupItem;
                panel7_Numb.Visible = false;
            }
            // UCompChanged already pushed values, but before CurOperateIsGroup was set in the
            // branch. This final call carries the new flag, and also runs for a tab whose name
            // matches neither branch.
            SetCommonControlValue();
        }
        /// <summary>
        /// Copies the current component row, group row, system number and group flag to
        /// commonControl. When commonControl is null nothing happens.
        /// </summary>
        private void SetCommonControlValue()
        {
            if (commonControl != null)
            {
                commonControl.CurBaseRow = CurBaseRow;
                commonControl.CurGroupRow = CurGroupRow;
                commonControl.SysNo = CurSysNoId;
                commonControl.CurOperateIsGroup = CurOperateIsGroup;
            }
        }
        #endregion
    }
}
