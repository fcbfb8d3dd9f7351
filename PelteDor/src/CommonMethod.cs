/*
 * Static helpers for a drawing of lines, bridges and points. Some look up design rows and group
 * rows in a shared dataset, using the TypeID or GroupID read from a figure. One copies global
 * display settings onto every entity of the active layout. Another sets the bulge of a line's
 * first vertex, and another loads a group list from XML once and caches it. The dataset must be
 * assigned through UserData before any row lookup runs.
 */
using System.Windows.Forms;
using System.Data;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using CFigureBase;
using CProjectManage;
using WelmeDex;
using DevComponents.DotNetBar;
namespace PelteDor
{
    public static class CommonMethod
    {
        /// <summary>
        /// Shared by both row lookups and stays null until UserData is assigned.
        /// </summary>
        static CGCLDataService.GCLDataSet userDataSet = null;
        /// <summary>
        /// Cache for GetGroupList; it is built on the first call and reused afterwards.
        /// </summary>
        static PelteDor.CompGroup.GroupList groupList = null;

        /// <summary>
        /// 设置公共数据集
        /// </summary>
        public static CGCLDataService.GCLDataSet UserData
        {
            set { userDataSet = value; }
        }
        /// <summary>
        /// 获取设计节点信息
        /// </summary>
        /// <param name="compID"></param>
        /// <returns></returns>
        public static CGCLDataService.GCLDataSet.UBaseDataRow GetUBaseRow(string compID)
        {
            // An empty ID returns null before the filter runs, so "ID=" is never built without a
            // value.
            if (compID == "") return null;
            CGCLDataService.GCLDataSet.UBaseDataRow[] dtRows =
                (CGCLDataService.GCLDataSet.UBaseDataRow[])userDataSet.UBaseData.Select("ID=" + compID);
            // When several rows match, only the first is returned.
            if (dtRows.Length == 0) return null;
            return dtRows[0];
        }
        /// <summary>
        /// 获取设计节点信息
        /// </summary>
        /// <param name="vdf"></param>
        /// <returns></returns>
        public static CGCLDataService.GCLDataSet.UBaseDataRow GetUBaseRow(MiviTro.Professional.vdPrimaries.vdFigure vdf)
        {
            string compID = "";
            // Only BaseLine, Bridge and PointClass carry a TypeID here; any other figure keeps the
            // empty ID and gets null.
            if (vdf is BaseLine)
            {
				compID = ((BaseLine)vdf).TypeID.ToString();
            }
            else if (vdf is Bridge)
            {
                compID = ((Bridge)vdf).TypeID.ToString();
            }
            else if (vdf is PointClass)
            {
				compID = ((PointClass)vdf).TypeID.ToString();
            }
			if (compID == "")
				return null;
			else
				return GetUBaseRow(compID);
        }
        /// <summary>
        /// 判断Id是否是组信息
        /// </summary>
        /// <param name="gid"></param>
        /// <returns></returns>
        public static bool IsValidGroup(string gid)
        {
            // An empty group ID counts as invalid without querying the group table.
            if (gid == "") return false;
            CGCLDataService.GCLDataSet.UCompGroupRow[] dtRows =
                (CGCLDataService.GCLDataSet.UCompGroupRow[])userDataSet.UCompGroup.Select("ID=" + gid);
            if (dtRows.Length == 0) return false;
            CGCLDataService.GCLDataSet.UCompGroupRow dr = dtRows[0];
            // A group is valid exactly when at least one UCompGroup row has its ID.
            if (dr == null) return false;
            return true;
        }
        /// <summary>
        /// 判断图元的组属性是否有效
        /// </summary>
        /// <param name="vdf"></param>
        /// <returns></returns>
        public static bool IsValidGroup(MiviTro.Professional.vdPrimaries.vdFigure vdf)
        {
            string gid = "";
            bool IsG = false;
            bool IsValid = false;
            if (vdf is BaseLine)
            {
                gid = ((BaseLine)vdf).GroupID.ToString();
                IsG = ((BaseLine)vdf).IsGroup;
            }
            else if (vdf is Bridge)
            {
                gid = ((Bridge)vdf).GroupID.ToString();
                IsG = ((Bridge)vdf).IsGroup;
            }
            else if (vdf is PointClass)
            {
                gid = ((PointClass)vdf).GroupID.ToString();
                IsG = ((PointClass)vdf).IsGroup;
            }
            // A figure not flagged as grouped is always valid. A grouped figure needs a matching
            // group row: IsGroup true with GroupID 5 and no row 5 gives false, while IsGroup false
            // gives true whatever the GroupID.
            if (IsG)
            {
                if (gid == "")
                    IsValid = false;
                else
                {
                    IsValid = IsValidGroup(gid);
                }
            }
            else
                IsValid = true;
            return IsValid;
        }

        /// <summary>
        /// Pushes the current GGlobal settings onto every entity so that a settings change shows at
        /// once.
        /// </summary>
        public static void ReDrawAll(MiviTro.Professional.Control.MiviTroBaseControl vDraw)
        {
            foreach (MiviTro.Professional.vdPrimaries.vdFigure vdf in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                // Bridge is tested before BaseLine, so bridges also get the wire duct width as
                // Distance besides the line display flags.
                if (vdf is Bridge)
                {
                    ((BaseLine)vdf).ShowLen = GGlobal.IsShowLen;
                    ((BaseLine)vdf).ShowText = GGlobal.IsShowText;
                    ((Bridge)vdf).Distance = GGlobal.WireDuctWidth;
                    ((Bridge)vdf).TextHeight = GGlobal.TextHeight;
                }
                else if (vdf is BaseLine)
                {
                    ((BaseLine)vdf).ShowLen = GGlobal.IsShowLen;
                    ((BaseLine)vdf).ShowText = GGlobal.IsShowText;
                    ((BaseLine)vdf).TextHeight = GGlobal.TextHeight;
                }
                else if (vdf is PointClass)
                {
                    ((PointClass)vdf).ShowText = GGlobal.IsShowText;
                    ((PointClass)vdf).TextHeight = GGlobal.TextHeight;
                }
                else if (vdf is vdText)
                {
                    ((vdText)vdf).Height = GGlobal.TextHeight;
                }
                // Each figure is updated right after its properties change, so the new text height
                // and flags take effect.
                vdf.Update();
            }
            // Axis size applies to the whole render rather than to each entity, so it is set once
            // after the loop.
            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = GGlobal.AxisSize;
        }

        public static void SetBaseLineBulge(MiviTro.Professional.vdPrimaries.vdFigure curvdf, double bulge)
        {
            if (curvdf == null)
                return;
            // A zero bulge returns early and leaves the existing bulge unchanged.
            if (bulge == 0)
                return;
            if (curvdf is BaseLine)
            {
                BaseLine bl = (BaseLine)curvdf;
                // Only the first vertex's bulge is set, so the line must hold at least one vertex.
                Vertex ver = bl.VertexList[0];
                ver.Bulge = bulge;
                bl.Update();
            }
        }
        public static CompGroup.GroupList GetGroupList()
        {
            if (groupList == null)
            {
                groupList = new CompGroup.GroupList();
                // If the template file is missing, the empty list is still cached and the file is
                // not checked again.
                if (System.IO.File.Exists(ProjectManage.ExePath + @"\template\GroupList.xml"))
                {
                    groupList.ReadXml(ProjectManage.ExePath + @"\template\GroupList.xml");
                }
            }
            return groupList;
        }
    }
}
