/*
 * Finds every occurrence of a user-picked group of figures (the template) inside a background
 * drawing, in plain or X-mirrored orientation, and can turn the template into unit-size blocks.
 * GetModalShape records each picked figure with its world matrix, and SetRecBox can limit the
 * search to a window. BaseFigureStackItem picks an anchor figure, and BrowserFigures scans the
 * exploded, pre-filtered background for figures whose size metrics fit that anchor.
 * GetConvertMatrix turns each candidate into a template-to-occurrence transform, and FindedFigures
 * confirms that every other template figure lands on a background figure. FindNext and FindPrev
 * step through results one at a time, while FindAllShapes gathers them all in one pass. Results,
 * the 1-based cursor, cached base figures, symmetry flags and Deleted flags on the exploded
 * background are shared state, and ClearAll resets them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;
using MiviTro.Actions;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;

namespace PelteDor.Recognise
{
    internal class ShapeRecognize
    {
        /// <summary>
        /// Progress callback. The first argument is the total and the second the 1-based count
        /// handled so far. It is raised per scanned background figure inside BrowserFigures and
        /// again per candidate in FindAllShapes and FindAllMirrorShapes.
        /// </summary>
        public delegate void Process(int allCount,int cIndex);
        /// <summary>
        /// Document that receives every clone, supplies layer "0" and gets the generated blocks.
        /// Templates are also picked from it.
        /// </summary>
        private MiviTro.Professional.vdObjects.vdDocument Document;
        /// <summary>
        /// Block reference holding the background drawing. Its external reference layout is
        /// exploded for the search, and its ECSMatrix places the copies in drawing space. The
        /// search entry points read backGroundDoc.ECSMatrix directly, so they need this reference
        /// to be set.
        /// </summary>
        private MiviTro.Professional.vdFigures.vdInsert backGroundDoc = null;
        /// <summary>
        /// Optional progress callback, handed to every BrowserFigures built here. It has only a
        /// setter and is kept across ClearAll.
        /// </summary>
        private Process processFigs = null;
        public Process ProcessFigs
        {
            set { processFigs = value; }
        }
        /// <summary>
        /// Search window in drawing coordinates. Null means BrowserFigures applies no window
        /// filter.
        /// </summary>
        private MiviTro.Geometry.Box rectBox = null;
        /// <summary>
        /// Base point of the generated block. It stays null until the InsertPoint getter computes
        /// it from the template bounds or the setter assigns it.
        /// </summary>
        private MiviTro.Geometry.gPoint insertPoint = null;
        /// <summary>
        /// Template as figure and world-matrix pairs, in pick order. It is null when nothing was
        /// picked, and every search method assumes it is set.
        /// </summary>
        private MiviTro.Render.FigureStackItem[] ModalShape;
        /// <summary>
        /// Parallel to ModalShape: the same figures at each index, with the matrix post-multiplied
        /// by an X flip, so a mirrored occurrence becomes an ordinary rigid transform of this set.
        /// </summary>
        private MiviTro.Render.FigureStackItem[] MirrorModalShape;
        private string newBlockName = "";
        private string newMirrorBlockName = "";
        /// <summary>
        /// Scale of the generated unit block, written by the InsertPoint getter and by
        /// CreatePointBlock.
        /// </summary>
        private double bSize = 0;
        /// <summary>
        /// 1-based cursor into Finded used by FindNext, FindPrev and CurFigures.
        /// </summary>
        private int curFindIndex = 0;
        /// <summary>
        /// True when the mirrored template maps onto the plain one, which suppresses every mirrored
        /// search and the mirrored block.
        /// </summary>
        private bool AreEqualMirror = false;
        /// <summary>
        /// True when the template maps onto itself under a quarter turn. GetConvertMatrix then
        /// rejects rotations of 90 degrees or more.
        /// </summary>
        private bool AreEqual45 = false;
        /// <summary>
        /// FindResult objects in discovery order. FindNext appends to it, and FindAllShapes clears
        /// and refills it.
        /// </summary>
        private ArrayList Finded = new ArrayList();
        /// <summary>
        /// Background figures that survive the signature filter of GetVaildEnt. Setting it to null
        /// makes BKEntities rebuild it from AbkEntities.
        /// </summary>
        private MiviTro.Professional.vdCollections.vdEntities bkEntities = null;
        /// <summary>
        /// Full exploded background, built once by BKEntities and never rebuilt. ClearAll and
        /// FindAllShapes only reset its Deleted flags.
        /// </summary>
        private MiviTro.Professional.vdCollections.vdEntities AbkEntities = null;
        /// <summary>
        /// Scanner for step-by-step search. Null makes the next findNext create a fresh one from
        /// the current base figure.
        /// </summary>
        private BrowserFigures browserFigures = null;
        /// <summary>
        /// 比较时的精度
        /// </summary>
        public static double Equality = 3;

        /// <summary>
        /// Only stores the two references. No template exists until GetModalShape runs.
        /// </summary>
        public ShapeRecognize(MiviTro.Professional.vdObjects.vdDocument baseDoc, MiviTro.Professional.vdFigures.vdInsert bkDoc)
        {
            Document = baseDoc;
            backGroundDoc = bkDoc;
        }
        /// <summary>
        /// 设置范围框
        /// </summary>
        public void SetRecBox()
        {
            // Runs before prompting, so setting a window drops every earlier result. Because
            // ClearAll also clears the symmetry flags, a window set after picking leaves
            // AreEqualMirror and AreEqual45 false until GetModalShape runs again.
            ClearAll();
            MiviTro.Geometry.gPoint gPTStart;
            StatusCode sc = Document.ActionUtility.getUserPoint(out gPTStart);
            // Cancel or empty input leaves rectBox null, meaning the whole background is searched.
            if (sc == StatusCode._Cancel || sc == StatusCode._None) return;
            MiviTro.Geometry.gPoint gPTEnd;
            vdSelection ss;
            // Starts a rubber-band rectangle anchored at the first point. On OK, the cursor
            // position at release becomes the opposite corner.
            if (Document.ActionUtility.getUserStartWindowSelection(gPTStart, out ss) == StatusCode._OK)
            {
                gPTEnd = Document.CCS_CursorPos();
            }
            else
            {
                // Rectangle cancelled: the earlier ClearAll has already left rectBox null, so the
                // search is unrestricted.
                return;
            }
            // Box normalises the two corners, so the drag direction does not matter.
            Box bx = new Box();
            bx.AddPoint(gPTStart);
            bx.AddPoint(gPTEnd);
            rectBox = bx;
        }
        /// <summary>
        /// 获取基准形状列表
        /// </summary>
        /// <param name="Doc"></param>
        public MiviTro.Professional.vdPrimaries.vdFigure[] GetModalShape(MiviTro.Professional.vdObjects.vdDocument Doc)
        {
            // ClearAll also nulls rectBox, so a search window must be set with SetRecBox after the
            // template is picked, not before. Picking reads the Document field, and Doc only owns
            // the returned preview clones.
            ClearAll();
            ArrayList list = getModalShape(Document);
            if (list.Count != 0)
            {
                // Returned figures are world-space copies meant for preview. ModalShape keeps the
                // original block entities untouched with their matrices.
                MiviTro.Professional.vdPrimaries.vdFigure[] Figs = new MiviTro.Professional.vdPrimaries.vdFigure[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    FigureStackItem it = list[i] as FigureStackItem;
                    // Cloned into Doc, so the caller can add these copies to another document
                    // without touching the picked entities.
                    Figs[i] = (it.mFigure as vdFigure).Clone(Doc) as vdFigure;
                    Figs[i].Transformby(it.mMatrix);
                    // Transforming by a mirroring matrix reverses the direction in which the
                    // polyline is traversed, so the bulge signs are flipped to keep the arcs
                    // curving the same way. The same step appears in the block builders.
                    if (it.mMatrix.Properties.isMirrorAngles() && Figs[i] is vdPolyline)
                    {
                        foreach (var item in (Figs[i] as vdPolyline).VertexList)
                        {
                            item.Bulge *= -1;
                        }
                    }
                }
                // The template keeps each picked figure with its world matrix. The mirrored copy
                // adds a flip in X (scale -1, 1, 1), so mirrored occurrences can be found as
                // ordinary transforms.
                ModalShape =(MiviTro.Render.FigureStackItem[]) (list.ToArray(typeof(MiviTro.Render.FigureStackItem)));
                MirrorModalShape = new FigureStackItem[ModalShape.Length];
                MiviTro.Geometry.Matrix mirro = new Matrix();
                mirro.ScaleMatrix(-1, 1, 1);
                for (int i = 0; i < ModalShape.Length; i++)
                {
                    FigureStackItem it = ModalShape[i];
                    MirrorModalShape[i] = new FigureStackItem(it.mFigure, it.mMatrix * mirro);
                }
                // Symmetry checks need at least two figures. A single figure keeps both flags
                // false.
                if (ModalShape.Length > 1)
                {
                    // The mirror check runs first while AreEqual45 is still false from ClearAll,
                    // so GetConvertMatrix does not reject rotated transforms during that test.
                    AreEqualMirror = CheckAreEqualMirror();
                    AreEqual45 = CheckAreEqual45();
                }
                return Figs;
            }
            else
            {
                // No picks: both templates are cleared, and BaseFigureStackItem will return null
                // afterwards.
                ModalShape = null;
                MirrorModalShape = null;
                return null;
            }
        }
        /// <summary>
        /// 是否两组形状可以相匹配
        /// </summary>
        private bool CheckAreEqualMirror()
        {
            // Each mirrored item is tried as a candidate against the plain base figure.
            // GetConvertMatrix returns null for a candidate of another type, which is skipped.
            foreach (MiviTro.Render.FigureStackItem objectitem in MirrorModalShape)
            {
                // Looks for a base figure in the mirrored template whose transform maps the whole
                // original template onto the mirrored one. If one is found, mirrored occurrences
                // are equal to plain ones and need no separate search.
                Matrix mat1 = GetConvertMatrix(objectitem, false);
                if (mat1 == null) continue;
                // Counts template figures that found a partner under the current transform.
                // Reaching ModalShape.Length means full coverage.
                int i = 0;
                bool isfound = false;
                foreach (MiviTro.Render.FigureStackItem it1 in ModalShape)
                {
                    isfound = false;
                    // Each template figure is cloned, placed in world space and then moved by the
                    // candidate transform before it is compared with every mirrored figure in
                    // world space.
                    vdFigure tmpfig = (it1.mFigure as vdFigure).Clone(Document) as vdFigure;
                    tmpfig.Transformby(it1.mMatrix);
                    tmpfig.Transformby(mat1);
                    foreach (MiviTro.Render.FigureStackItem shape in MirrorModalShape)
                    {
                        vdFigure fig = (shape.mFigure as vdFigure).Clone(Document) as vdFigure;
                        fig.Transformby(shape.mMatrix);
                        // The first mirrored figure that passes CheckEqual is accepted for this
                        // template figure, and the search moves on to the next one.
                        if (CheckEqual(tmpfig, fig))
                        {
                            i++;
                            isfound = true;
                            break;
                        }
                    }
                    if (!isfound)
                    {
                        // One unmatched template figure ends this candidate early. The outer loop
                        // then tries the next mirrored item.
                        break;
                    }
                }
                if (i == ModalShape.Length)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 是否两组形状可以相匹配
        /// </summary>
        private bool CheckAreEqual45()
        {
            // Cleared first because GetConvertMatrix reads this flag, and a stale value could
            // reject the transforms tested here.
            AreEqual45 = false;

            // Rotated copy of the template, built index for index like MirrorModalShape.
            MiviTro.Render.FigureStackItem[] fmatrix = new FigureStackItem[ModalShape.Length];
            vdEntities eentities = new vdEntities();
            foreach (MiviTro.Render.FigureStackItem copy in ModalShape)
            {
                vdFigure fig = (copy.mFigure as vdFigure).Clone(Document) as vdFigure;
                fig.Transformby(copy.mMatrix);
                eentities.AddItem(fig);
            }
            // Centre of the template's combined world bounding box, used as the pivot of the
            // quarter turn.
            gPoint meidpoint = eentities.GetBoundingBox(false, true).MidPoint;
            Matrix matrix = new Matrix();
            // Rotation by 90 degrees about the centre of the template's bounding box. If every
            // figure still finds a partner, the template has quarter-turn symmetry.
            matrix.TranslateMatrix(-meidpoint.x, -meidpoint.y, -meidpoint.z);
            matrix.RotateZMatrix(Math.PI/2);
            matrix.TranslateMatrix(meidpoint);
            // Each item's world matrix is followed by the quarter-turn matrix, so the rotated
            // figure is the world figure turned about the pivot.
            for (int i = 0; i < ModalShape.Length; i++)
            {
                FigureStackItem it = ModalShape[i];
                fmatrix[i] = new FigureStackItem(it.mFigure, it.mMatrix * matrix);
            }
            // j counts template figures whose rotated partner exists. It must reach
            // ModalShape.Length for symmetry.
            int j = 0;
            bool isfound = false;
                foreach (MiviTro.Render.FigureStackItem it1 in ModalShape)
                {
                    isfound = false;
                    vdFigure tmpfig = (it1.mFigure as vdFigure).Clone(Document) as vdFigure;
                    tmpfig.Transformby(it1.mMatrix);
                    foreach (MiviTro.Render.FigureStackItem shape in fmatrix)
                    {
                        vdFigure fig = (shape.mFigure as vdFigure).Clone(Document) as vdFigure;
                        fig.Transformby(shape.mMatrix);
                        if (CheckEqual(tmpfig, fig))
                        {
                            j++;
                            isfound = true;
                            break;
                        }
                    }
                    if (!isfound)
                    {
                        break;
                    }
                }
                if (j == ModalShape.Length)
                {
                    return true;
                }
            return false;
        }
        /// <summary>
        /// 重置查找的数据
        /// </summary>
        private void ClearAll()
        {
            // Also resets the cached base figures, the symmetry flags and the window. Deleted
            // flags on the exploded background are cleared so that every figure can match again.
            Finded.Clear();
            curFindIndex = 0;
            curFig = null;
            rectBox = null;
            insertPoint = null;
            browserFigures = null;
            findMirror = false;
            AreEqualMirror = false;
            AreEqual45 = false;
            BaseFigureItem = null;
            BaseFigureItemMirror = null;
            bkEntities = null;
            // The exploded background itself is kept, because rebuilding it means exploding the
            // block again. Only the Deleted flags from earlier matches are undone.
            if (AbkEntities != null)
            {
                foreach (vdFigure item in AbkEntities)
                {
                    item.Deleted = false;
                }
            }
        }
        /// <summary>
        /// 当前查找到的匹配实体
        /// </summary>
        public FindResult CurFigures
        {
            get
            {
                // curFindIndex is 1-based. Zero means nothing has been shown yet.
                if (Finded.Count > 0 && curFindIndex <= Finded.Count && curFindIndex > 0)
                {
                    // Example: with three results and curFindIndex 2, the second entry, Finded[1],
                    // is returned.
                    return Finded[curFindIndex - 1] as FindResult;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 从图形中选择需要多查找实体
        /// </summary>
        /// <param name="baseDoc"></param>
        /// <returns></returns>
        private ArrayList getModalShape(MiviTro.Professional.vdObjects.vdDocument baseDoc)
        {
            // Each click toggles one figure in or out of the selection. A click that hits nothing
            // or hits an unsupported type starts a window instead. Picking ends on cancel or empty
            // input, and the accumulated list is returned.
            ArrayList list = new ArrayList();
            gPoint pt1;
            StatusCode sc;
            MiviTro.Geometry.Matrix mat;
            vdFigure tmp;
            Point p;
            int Extent;
            vdFigure fig;
            bool isfound;
            object obj;
            FigureStackItem fs1;
            FigureStackItem fs2;
            gPoint pt2;
            vdSelection ss = null;
            ArrayList figlist;
            ArrayList matlist;
            int i;
            vdArray<vdFigure> figs;
            vdArray<MiviTro.Geometry.Matrix> mats;
            int j;
            vdFigure fig2;
            try
            {
                while (true)
                {
                    // Cancel or empty input is the normal way to finish picking. The finally block
                    // still clears highlights before the list is returned.
                    sc = baseDoc.ActionUtility.getUserPoint(out pt1);
                    if (sc == StatusCode._Cancel || sc == StatusCode._None)
                    {
                        return list;
                    }
                    else
                    {
                        // The world point is converted to a pixel, and the render's PickSize is
                        // the aperture around it in pixels.
                        p = baseDoc.ActiveActionRender.View2PixelI(pt1);
                        Extent = baseDoc.ActionLayout.Render.GlobalProperties.PickSize;
                        // Returns the innermost figure under the cursor, its accumulated world
                        // matrix in mat and the top-level container in tmp.
                        fig = baseDoc.ActionLayout.GetInnerEntityFromPoint(out mat, out tmp, p, Extent, false);
                        if (fig != null)
                        {
                            // Only figures nested inside a block reference are taken, which
                            // excludes loose entities. Unsupported types fall through to window
                            // selection.
                            if (!(tmp is MiviTro.Professional.vdFigures.vdInsert))
                            {
                                // A hit on a loose top-level figure is ignored outright, and no
                                // window selection follows.
                                continue;
                            }
                            else if (fig is MiviTro.Professional.vdFigures.vdLine || fig is MiviTro.Professional.vdFigures.vdPolyline || fig is MiviTro.Professional.vdFigures.vdRect || fig is MiviTro.Professional.vdFigures.vdEllipse ||
                                fig is MiviTro.Professional.vdFigures.vdText || fig is MiviTro.Professional.vdFigures.vdArc || fig is MiviTro.Professional.vdFigures.vdCircle || fig is MiviTro.Professional.vdFigures.vdMText)
                            {
                                isfound = false;
                                foreach (object item in list)
                                {
                                    obj = item;
                                    fs1 = obj as FigureStackItem;
                                    // A figure and matrix pair identifies one placement, so one
                                    // block entity used by two inserts gives two separate template
                                    // items.
                                    if (fs1.mFigure.Equals(fig) && fs1.mMatrix.Equals(mat))
                                    {
                                        isfound = true;
                                        (fs1.mFigure as vdFigure).HighLight = false;
                                        (fs1.mFigure as vdFigure).Update();
                                        // Picking an already selected placement again removes it
                                        // and its highlight, so clicks toggle.
                                        list.Remove(obj);
                                        break;
                                    }
                                }
                                if (!isfound)
                                {
                                    // Highlight marks the figure as part of the template while
                                    // picking. The finally block removes it.
                                    fig.HighLight = true;
                                    fig.Update();
                                    fs2 = new FigureStackItem(fig, mat);
                                    list.Add(fs2);
                                }
                                baseDoc.Redraw(true);
                                continue;
                            }
                        }
                        // Reached when the click hit nothing or hit a type the template does not
                        // support. The point becomes the first corner of a window.
                        if (baseDoc.ActionUtility.getUserStartWindowSelection(pt1, out ss) == StatusCode._OK)
                        {
                            pt2 = baseDoc.CCS_CursorPos();
                        }
                        else
                        {
                            return list;
                        }
                        // A null entity list makes the helper walk the background insert when one
                        // exists, or the layout entities when not. The pick margin is 0.
                        GetInnerEntitiesListsFromPointEx(baseDoc, null, pt1, pt2, 0, out figlist, out matlist);
                        // Walks backwards, removing entries with empty lists and repeats of an
                        // earlier figure and matrix pair, so each placement toggles once per
                        // window.
                        for (i = figlist.Count - 1; i >= 0; i--)
                        {
                            figs = figlist[i] as vdArray<vdFigure>;
                            mats = matlist[i] as vdArray<MiviTro.Geometry.Matrix>;
                            if (figs != null && figs.Count > 0)
                            {
                                fig = figs[0];
                                // Attribute definitions are left in the lists here and simply
                                // skipped again by the toggle pass below.
                                if (fig is MiviTro.Professional.vdFigures.vdAttribDef)
                                {
                                    continue;
                                }
                                isfound = false;
                                // Only earlier indices are compared. Removals happen at i while
                                // walking down, so those indices stay valid.
                                for (j = 0; j < i; j++)
                                {
                                    fig2 = (figlist[j] as vdArray<vdFigure>)[0];
                                    if (fig2.Equals(fig) && mats[0].Equals((matlist[j] as vdArray<MiviTro.Geometry.Matrix>)[0]))
                                    {
                                        isfound = true;
                                        break;
                                    }
                                }
                                if (isfound)
                                {
                                    figlist.RemoveAt(i);
                                    matlist.RemoveAt(i);
                                }
                            }
                            else
                            {
                                figlist.RemoveAt(i);
                                matlist.RemoveAt(i);
                            }
                        }
                        // Every remaining placement of a supported type toggles, exactly as a
                        // single click would.
                        for (i = 0; i < figlist.Count; i++)
                        {
                            figs = figlist[i] as vdArray<vdFigure>;
                            mats = matlist[i] as vdArray<MiviTro.Geometry.Matrix>;
                            if (figs != null && figs.Count > 0)
                            {
                                fig = figs[0];
                                if (fig is MiviTro.Professional.vdFigures.vdAttribDef)
                                {
                                    continue;
                                }
                                if (fig is MiviTro.Professional.vdFigures.vdLine || fig is MiviTro.Professional.vdFigures.vdPolyline || fig is MiviTro.Professional.vdFigures.vdRect || fig is MiviTro.Professional.vdFigures.vdEllipse ||
                                    fig is MiviTro.Professional.vdFigures.vdText || fig is MiviTro.Professional.vdFigures.vdArc || fig is MiviTro.Professional.vdFigures.vdCircle || fig is MiviTro.Professional.vdFigures.vdMText)
                                {
                                    isfound = false;
                                    foreach (object item in list)
                                    {
                                        obj = item;
                                        fs1 = obj as FigureStackItem;
                                        if (fs1.mFigure.Equals(fig) && fs1.mMatrix.Equals(mats[0]))
                                        {
                                            isfound = true;
                                            (fs1.mFigure as vdFigure).HighLight = false;
                                            (fs1.mFigure as vdFigure).Update();
                                            list.Remove(obj);
                                            break;
                                        }
                                    }
                                    if (!isfound)
                                    {
                                        fig.HighLight = true;
                                        fig.Update();
                                        fs2 = new FigureStackItem(fig, mats[0]);
                                        list.Add(fs2);
                                    }
                                }
                            }
                        }
                        // One redraw per window, after all toggles of that window have been
                        // applied.
                        baseDoc.Redraw(true);
                    }
                }
            }
            finally
            {
                // Runs on every exit from the picking loop, including exceptions, so no picked
                // figure stays highlighted. The list still holds the items.
                foreach (object item in list)
                {
                    obj = item;
                    fig = (obj as FigureStackItem).mFigure as vdFigure;
                    fig.HighLight = false;
                    fig.Update();
                }
                baseDoc.Redraw(true);
            }
        }
        /// <summary>
        /// Filtered background used for matching. Reading it needs ModalShape to be set, because
        /// GetVaildEnt builds its signatures from the template.
        /// </summary>
        private MiviTro.Professional.vdCollections.vdEntities BKEntities
        {
            get
            {
                if (AbkEntities == null)
                {
                    AbkEntities = new vdEntities();
                    // Explodes the background once and caches it. bkEntities is rebuilt from this
                    // cache whenever it is nulled.
                    if (backGroundDoc != null && backGroundDoc.Block.Document != null)
                    {
                        // The entities come from the external reference's active layout, not from
                        // Block.Entities, so the layout contents are what gets searched.
                        vdEntities Sent = backGroundDoc.Block.ExternalReference.ActionLayout.Entities;
                        ExplodeBK(Sent, AbkEntities);
                    }
                }
                if (bkEntities == null)
                {
                    bkEntities = new vdEntities();
                    // The filtered set holds the same figure objects as AbkEntities. Deleted flags
                    // set through either collection are therefore visible in both.
                    GetVaildEnt(AbkEntities, bkEntities);
                }
                return bkEntities;
            }
        }
        /// <summary>
        /// 分解块
        /// </summary>
        /// <param name="Sent"></param>
        /// <param name="ents"></param>
        private void ExplodeBK(vdEntities Sent, vdEntities ents)
        {
            // A null collection adds nothing, which lets the recursion pass on whatever Explode
            // returns.
            if (Sent == null) return;
            foreach (vdFigure fig in Sent)
            {
                // Nested inserts are exploded and walked again, so the output contains no inserts
                // at all. This is why the flattened scanners walk only one level.
                if (fig is vdInsert)
                {
                    vdEntities subEnts = (fig as vdInsert).Explode();
                    ExplodeBK(subEnts, ents);
                }
                else
                {
                    vdFigure copyFigure = fig.Clone(Document) as vdFigure;
                    // Copies are moved onto layer "0" and transformed by the background insert
                    // matrix, so the search works in drawing space and ignores the source layers.
                    copyFigure.Layer = Document.Layers.FindName("0");
                    // Every copy, nested pieces included, is multiplied by the background insert's
                    // ECSMatrix. The same drawing-space frame is used for templates and results.
                    copyFigure.Transformby(backGroundDoc.ECSMatrix);
                    ents.AddItem(copyFigure);
                }
            }
        }
        /// <summary>
        /// 根据需要查找的块筛选要查找的实体
        /// </summary>
        /// <param name="All"></param>
        /// <param name="S"></param>
        private void GetVaildEnt(vdEntities All, vdEntities S)
        {
            // Builds a signature of type and rounded length (two decimals, or the text itself) for
            // each template figure. Background figures whose signature appears nowhere in it are
            // dropped before matching. For example, a line of length 10.004 gives "L-10.00,".
            string TypeLenth = "";
            //所需要查找的几何信息
            foreach (FigureStackItem obj in ModalShape)
            {
                // The template entity is cloned before transforming, so the picked source figure
                // keeps its geometry.
                vdFigure Fig = obj.mFigure as vdFigure;
                Fig = Fig.Clone(Document) as vdFigure;
                Fig.Transformby(obj.mMatrix);
                if (Fig is vdLine)
                {
                    TypeLenth += "L-" + (Fig as vdLine).Length().ToString("#0.00") + ",";
                }
                else if (Fig is vdPolyline)
                {
                    TypeLenth += "P-" + (Fig as vdPolyline).Length().ToString("#0.00") + ",";
                }
                else if (Fig is vdRect)
                {
                    TypeLenth += "R-" + (Fig as vdRect).Length().ToString("#0.00") + ",";
                }
                else if (Fig is vdEllipse)
                {
                    TypeLenth += "E-" + (Fig as vdEllipse).Length().ToString("#0.00") + ",";
                }
                else if (Fig is vdText)
                {
                    // Text signatures use the raw string without rounding, so a text matches only
                    // when its content is identical.
                    TypeLenth += "T-" + (Fig as vdText).TextString + ",";
                }
                else if (Fig is vdArc)
                {
                    TypeLenth += "A-" + (Fig as vdArc).Length().ToString("#0.00") + ",";
                }
                else if (Fig is vdCircle)
                {
                    TypeLenth += "C-" + (Fig as vdCircle).Length().ToString("#0.00") + ",";
                }
                else if (Fig is vdMText)
                {
                    // Multiline text is signed by its exploded plain text, the same key used by
                    // both CheckEqual methods.
                    TypeLenth += "M-" + GetMTextString(Fig as vdMText) + ",";
                }
                else
                {
                    //不定形状，略去
                }
            }
            //从所有实体中筛选出需要查找的图元
            string tepStr;
            // Example: template signature "L-10.00,C-31.42,". A circle of circumference 31.4159
            // gives "C-31.42," and is kept. A line of length 12 gives "L-12.00," and is dropped.
            foreach (vdFigure fig in All)
            {
                tepStr = FigToStr(fig);
                // An empty signature means a type outside the supported set, such as a hatch, and
                // that figure is never searched.
                if (tepStr == "") continue;
                // This is a substring test, so an unlisted figure can still slip through when its
                // signature text is contained in a longer entry. Text figures containing commas
                // behave the same way.
                if (TypeLenth.IndexOf(tepStr) < 0) continue;
                S.AddItem(fig);
            }
        }

        /// <summary>
        /// Produces the signature of one background figure in the same format GetVaildEnt builds
        /// for the template. Rounding to two decimals makes lengths that differ only in the third
        /// decimal collide.
        /// </summary>
        private string FigToStr(vdFigure fig)
        {
            string TypeLenth = "";
            if (fig is vdLine)
            {
                TypeLenth = "L-" + (fig as vdLine).Length().ToString("#0.00") + ",";
                return TypeLenth;
            }
            else if (fig is vdPolyline)
            {
                TypeLenth = "P-" + (fig as vdPolyline).Length().ToString("#0.00") + ",";
                return TypeLenth;
            }
            else if (fig is vdRect)
            {
                TypeLenth = "R-" + (fig as vdRect).Length().ToString("#0.00") + ",";
                return TypeLenth;
            }
            else if (fig is vdEllipse)
            {
                TypeLenth = "E-" + (fig as vdEllipse).Length().ToString("#0.00") + ",";
                return TypeLenth;
            }
            else if (fig is vdAttribDef)
            {
                // Attribute definitions are signed by their value string under the text prefix, so
                // they can match a template text with the same content.
                TypeLenth = "T-" + (fig as vdAttribDef).ValueString + ",";
                return TypeLenth;
            }
            else if (fig is vdText)
            {
                TypeLenth = "T-" + (fig as vdText).TextString + ",";
                return TypeLenth;
            }
            else if (fig is vdArc)
            {
                TypeLenth = "A-" + (fig as vdArc).Length().ToString("#0.00") + ",";
                return TypeLenth;
            }
            else if (fig is vdCircle)
            {
                TypeLenth = "C-" + (fig as vdCircle).Length().ToString("#0.00") + ",";
                return TypeLenth;
            }
            else if (fig is vdMText)
            {
                TypeLenth = "M-" + GetMTextString(fig as vdMText) + ",";
                return TypeLenth;
            }
            else
            {
                // Any other type returns the empty string, which GetVaildEnt treats as a reason to
                // drop the figure.
                return TypeLenth;
            }
        }

        /// <summary>
        /// 选择视窗中的所有图元
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="entities">要选择图元的集合，一般为块及图面上的图元（不包括块中的图元）</param>
        /// <param name="sp"></param>
        /// <param name="ep"></param>
        /// <param name="Extent"></param>
        /// <param name="InnerEntitiesList">图元列表</param>
        /// <param name="InnerMatrixLists">对应全局矩阵列表</param>
        private void GetInnerEntitiesListsFromPoint_old(MiviTro.Professional.vdObjects.vdDocument Document, MiviTro.Professional.vdCollections.vdEntities entities, gPoint sp, gPoint ep, int Extent, out ArrayList InnerEntitiesList, out ArrayList InnerMatrixLists)
        {
            // Used below as a mask against the document's lock method, to decide whether figures
            // on locked layers still take part.
            MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum lockMethod = MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.LockCommands;

            InnerEntitiesList = new ArrayList();
            InnerMatrixLists = new ArrayList();

            // With a background present, the filtered flattened set is walked here instead of the
            // insert, so only figures that passed the signature filter can be returned.
            if (entities == null)
            {
                if (backGroundDoc != null)
                {
                    entities = BKEntities;
                }
                else
                    entities = Document.ActionLayout.LayoutOrViewPortEntities();
            }
            gPoint center = gPoint.MidPoint(sp, ep);
            // The select render copies the active render settings. Drawing a figure into it
            // records any hit inside the pixel area.
            RenderSelect render = new RenderSelect(Document.ActiveActionRender);
            // The pick area is the window size in pixels plus Extent of margin on each axis.
            render.Width = (int)Math.Ceiling((Math.Abs(sp.x - ep.x) / Document.ActiveActionRender.PixelSize)) + Extent;
            render.Height = (int)Math.Ceiling(Math.Abs(sp.y - ep.y) / Document.ActiveActionRender.PixelSize) + Extent;
            render.ViewCenter = center;
            // ViewSize comes from the height only, so the selection area follows the window's
            // vertical extent.
            render.ViewSize = render.Height * Document.ActiveActionRender.PixelSize;
            render.SelectedObjectType = typeof(vdFigure);
            int Count = entities.Count;

            // Active section clips are copied in, so geometry cut away in the view is not
            // selectable.
            SelectSectionClipMatrixes(Document, render);

            // Walks from the last entity to the first. Figures outside the render's clip box are
            // not drawn at all.
            for (int i = Count - 1; i >= 0; i--)
            {
                vdFigure fig = entities[i];
                // On locked layers figures are drawn only when the document's lock method includes
                // LockCommands.
                if (fig.IsVisible() && ((Document.LockLayerMethod & lockMethod) != 0 || fig.Layer == null || !fig.Layer.Lock) && render.IsBoundaryClip(fig.BoundingBox))
                {
                    fig.Draw(render);
                }
            }

            // Inverse of world-to-view, used to turn the render's view-space matrices back into
            // world matrices.
            MiviTro.Geometry.Matrix mat2 = Document.ActionLayout.World2ViewMatrix.GetInvertion();

            Count = render.SelectedObjects.Count;
            vdFigure tmpfig = null;
            for (int i = Count - 1; i >= 0; i--)
            {
                vdSelection SS = new vdSelection();
                SS.FreezeEvents = true;
                vdArray<MiviTro.Professional.vdPrimaries.vdFigure> Ent1 = new vdArray<vdFigure>();
                vdArray<MiviTro.Geometry.Matrix> AMatrix = new vdArray<MiviTro.Geometry.Matrix>();
                RenterSelectObject RenterobjA = render.SelectedObjects[i] as RenterSelectObject;
                tmpfig = RenterobjA.obj as vdFigure;
                if (!SS.FindItem(tmpfig) && tmpfig != null)
                {
                    // Render matrices are in view space. Multiplying by the inverted world-to-view
                    // matrix returns them to world coordinates.
                    MiviTro.Render.FigureStackItem fsi = new FigureStackItem(tmpfig, RenterobjA.mat * mat2);
                    // The stack lists the containers the hit was drawn through. Each is added with
                    // its own world matrix before the hit figure itself.
                    int Count2 = RenterobjA.mFigStackItem.Length;
                    for (int k = Count2 - 1; k >= 0; k--)
                    {
                        MiviTro.Render.FigureStackItem fs2 = RenterobjA.mFigStackItem.GetValue(k) as MiviTro.Render.FigureStackItem;
                        if (fs2 != null)
                        {
                            vdFigure fig2 = fs2.mFigure as vdFigure;
                            if (fig2 != null && !SS.FindItem(fig2))
                            {
                                SS.AddItem(fig2, false, vdSelection.AddItemCheck.Nochecking);
                                Ent1.AddItem(fig2);
                                AMatrix.AddItem(fs2.mMatrix * mat2);
                            }
                        }
                    }
                    // The hit figure is appended last, so after the reversal below it sits at
                    // index 0 with its world matrix.
                    if (!SS.FindItem(fsi.mFigure as vdFigure))
                    {
                        SS.AddItem(fsi.mFigure as vdFigure, false, vdSelection.AddItemCheck.Nochecking);
                        Ent1.AddItem(fsi.mFigure as vdFigure);
                        AMatrix.AddItem(fsi.mMatrix);
                    }
                    // Reversed so that index 0 holds the selected figure itself and the outer
                    // containers follow.
                    Ent1.Reverse();
                    AMatrix.Reverse();
                    InnerEntitiesList.Add(Ent1);
                    InnerMatrixLists.Add(AMatrix);
                }
            }
        }

        /// <summary>
        /// Recursively draws each entity into the select render with the accumulated block-to-world
        /// matrix mat1. Every figure that sets IsClipping is recorded as a one-element list with
        /// its matrix.
        /// </summary>
        private void GetInner(MiviTro.Professional.vdObjects.vdDocument Document, MiviTro.Professional.vdCollections.vdEntities entities, MiviTro.Render.RenderSelect render, ArrayList InnerEntitiesList, ArrayList InnerMatrixLists, MiviTro.Geometry.Matrix mat1)
        {
            int Count = entities.Count;
            for (int i = Count - 1; i >= 0; i--)
            {
                vdFigure fig = entities[i];
                // The bounding box is in the entity's own block coordinates and needs mat1 before
                // the view transform.
                Box box = new Box(fig.BoundingBox);
                // Boxes are moved to view space because the select render clips in view
                // coordinates.
                box.TransformBy(mat1);
                box.TransformBy(Document.ActionLayout.World2ViewMatrix);

                if (fig is vdInsert)
                {
                    if (fig.IsVisible() && render.IsBoundaryClip(box))
                    {
                        // The child matrix combines the insert's own transform with the parent
                        // chain, so nested block contents are drawn and recorded in world space.
                        MiviTro.Geometry.Matrix mat = fig.ECSMatrix.Clone() as MiviTro.Geometry.Matrix;
                        mat.Multiply(mat1);
                        GetInner(Document, (fig as vdInsert).Block.Entities, render, InnerEntitiesList, InnerMatrixLists, mat);
                        // Attributes belong to the insert, not to its block, so they are drawn
                        // separately after the block contents.
                        foreach (vdAttrib att in (fig as vdInsert).Attributes)
                        {
                            if (att.InVisibleMode)
                            {
                                continue;
                            }
                            if (att.IsVisible() && render.IsBoundaryClip(box))
                            {
                                // IsClipping is cleared before each draw, and the render sets it
                                // when drawn geometry falls in the selection area. Reading it
                                // afterwards tells whether this figure was hit.
                                render.IsClipping = false;
                                // PushMatrix places block-local geometry in world space for this
                                // draw only. PopMatrix restores the stack for the next entity.
                                render.PushMatrix(mat1);
                                att.Draw(render);
                                render.PopMatrix();
                                if (render.IsClipping)
                                {
                                    vdArray<vdFigure> Ent1 = new vdArray<vdFigure>();
                                    vdArray<MiviTro.Geometry.Matrix> AMatrix = new vdArray<MiviTro.Geometry.Matrix>();
                                    Ent1.AddItem(att);
                                    // The attribute is recorded with the same matrix it was drawn
                                    // with.
                                    AMatrix.AddItem(mat1);
                                    InnerEntitiesList.Add(Ent1);
                                    InnerMatrixLists.Add(AMatrix);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (fig.IsVisible() && render.IsBoundaryClip(box))
                    {
                        render.IsClipping = false;
                        render.PushMatrix(mat1);
                        fig.Draw(render);
                        render.PopMatrix();
                        if (render.IsClipping)
                        {
                            // Each hit becomes a one-element list, so index 0 is always the figure
                            // that was hit.
                            vdArray<vdFigure> Ent1 = new vdArray<vdFigure>();
                            vdArray<MiviTro.Geometry.Matrix> AMatrix = new vdArray<MiviTro.Geometry.Matrix>();
                            Ent1.AddItem(fig);
                            AMatrix.AddItem(mat1);
                            InnerEntitiesList.Add(Ent1);
                            InnerMatrixLists.Add(AMatrix);
                        }
                    }
                }
            }
        }

        private void GetInnerEntitiesListsFromPoint(MiviTro.Professional.vdObjects.vdDocument Document, MiviTro.Professional.vdCollections.vdEntities entities, gPoint sp, gPoint ep, int Extent, out ArrayList InnerEntitiesList, out ArrayList InnerMatrixLists)
        {
            InnerEntitiesList = new ArrayList();
            InnerMatrixLists = new ArrayList();

            // With a background present, only the background insert is walked, so window picks
            // inside the background see its nested contents with full matrices.
            if (entities == null)
            {
                if (backGroundDoc != null)
                {
                    entities = new vdEntities();
                    entities.AddItem(backGroundDoc);
                }
                else
                    entities = Document.ActionLayout.LayoutOrViewPortEntities();
            }
            gPoint center = gPoint.MidPoint(sp, ep);
            RenderSelect render = new RenderSelect(Document.ActiveActionRender);
            // The pixel size is truncated rather than rounded up. Example: 99.8 units at PixelSize
            // 0.5 gives 199 pixels plus Extent.
            render.Width = (int)(Math.Abs(sp.x - ep.x) / Document.ActiveActionRender.PixelSize) + Extent;
            render.Height = (int)(Math.Abs(sp.y - ep.y) / Document.ActiveActionRender.PixelSize) + Extent;
            render.ViewCenter = center;
            // The view size uses the larger side in pixels, so the whole window fits without
            // clipping.
            render.ViewSize = Math.Max(render.Height, render.Width) * Document.ActiveActionRender.PixelSize;
            render.SelectedObjectType = typeof(vdFigure);
            int Count = entities.Count;
            MiviTro.Geometry.Matrix mat = new MiviTro.Geometry.Matrix();
            // The walk starts from identity, so top-level entities keep their own coordinates as
            // world coordinates.
            mat.IdentityMatrix();
            GetInner(Document, entities, render, InnerEntitiesList, InnerMatrixLists, mat);
        }

        private void GetInnerEntitiesListsFromPointEx(MiviTro.Professional.vdObjects.vdDocument Document, MiviTro.Professional.vdCollections.vdEntities entities, gPoint sp, gPoint ep, int Extent, out ArrayList InnerEntitiesList, out ArrayList InnerMatrixLists)
        {
            GetInnerEntitiesListsFromPoint(Document, entities, sp, ep, Extent, out InnerEntitiesList, out InnerMatrixLists);
            // Dragging left to right gives window selection: only figures whose world box lies
            // completely inside are kept. Dragging right to left keeps everything that the render
            // touched.
            if (ep.x > sp.x)
            {
                Box windowBox = new Box();
                windowBox.AddPoint(sp);
                windowBox.AddPoint(ep);
                for (int i = InnerEntitiesList.Count - 1; i >= 0; i--)
                {
                    vdArray<vdFigure> Figs = InnerEntitiesList[i] as vdArray<vdFigure>;
                    vdArray<MiviTro.Geometry.Matrix> Matrixs = InnerMatrixLists[i] as vdArray<MiviTro.Geometry.Matrix>;
                    if (Figs != null && Figs.Count > 0)
                    {
                        vdFigure fig = Figs[0];
                        MiviTro.Geometry.Matrix mat = Matrixs[0];
                        // The figure is cloned and placed in world space so its bounding box can
                        // be tested against the window without moving the original.
                        vdFigure fg = fig.Clone(Document) as vdFigure;
                        fg.Transformby(mat);
                        if (!(fg.BoundingBox.BoxInBox(windowBox)))
                        {
                            InnerEntitiesList.RemoveAt(i);
                            InnerMatrixLists.RemoveAt(i);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 视窗中特性的处理
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="render"></param>
        private void SelectSectionClipMatrixes(MiviTro.Professional.vdObjects.vdDocument Document, MiviTro.Render.RenderSelect render)
        {
            // Clip matrices from an earlier use of the render are removed first.
            render.ClearSectionClipMatrixes();
            if (Document.ActiveRender.SupportSectionClips)
            {
                vdArray<MiviTro.Geometry.Matrix> Mats = new vdArray<Matrix>();
                foreach (vdSectionClip item in Document.GetActiveSections())
                {
                    // Deleted or disabled section clips are ignored.
                    if (!item.Deleted && item.Enable)
                    {
                        render.AddSectionClipMatrix(item.OriginPoint, item.Direction);
                    }
                }
            }
        }
        /// <summary>
        /// True once the step-by-step search has moved on to the mirrored template. ClearAll resets
        /// it.
        /// </summary>
        bool findMirror = false;

        /// <summary>
        /// 获取匹配形状的列表
        /// </summary>
        /// <param name="isMirror">是否找镜像的形状</param>
        /// <returns></returns>
        private FindResult findNext(bool isMirror)
        {
            if (browserFigures == null)
            {
                // The base figure is cloned into its own document and placed in world space, where
                // the background copies also live.
                vdFigure tmpFig = (BaseFigureStackItem(isMirror).mFigure as vdFigure).Clone((BaseFigureStackItem(isMirror).mFigure as vdFigure).Document) as vdFigure;
                tmpFig.Transformby(BaseFigureStackItem(isMirror).mMatrix);
                // Forces the filtered background to be rebuilt, which brings back figures removed
                // in an earlier pass.
                bkEntities = null;
                browserFigures = new BrowserFigures(tmpFig, rectBox, BKEntities, new Matrix());
                browserFigures.RecFigs = processFigs;
            }
            // Resets the resume path, so each call scans from the first entity again. Figures
            // matched before are skipped only because they were flagged Deleted. The flagging for
            // a single figure happens below and for multiple figures in FindedFigures.
            browserFigures.curFigStr = "";
            while (true)
            {
                FigureStackItem fs = browserFigures.FindNext(backGroundDoc.ECSMatrix);
                if (fs != null)
                {
                    // Records the latest candidate returned by the scanner.
                    curFig = fs;
                    // For a multi-figure template, a base figure candidate that cannot be
                    // completed into a full match is skipped and the search goes on.
                    if (ModalShape.Length > 1)
                    {
                        FindResult fr = FindedFigures(fs, isMirror);
                        if (fr == null)
                        {
                            // Within one call, the scanner resumes after this rejected candidate,
                            // because curFigStr now holds its path.
                            continue;
                        }
                        return fr;
                    }
                    else
                    {
                        // A single-figure template needs no confirmation. The transform alone
                        // locates the occurrence.
                        Matrix mat = GetConvertMatrix(fs, isMirror);
                        FindResult fr = new FindResult(new FigureStackItem[1] { fs }, mat,isMirror);
                        (fs.mFigure as vdFigure).Deleted = true;
                        return fr;
                    }
                }
                else
                {
                    // The scanner found no further fitting figure in this pass.
                    return null;
                }
            }
        }

        /// <summary>
        /// 查找上一个找到的图元
        /// </summary>
        /// <returns></returns>
        public FindResult FindPrev()
        {
            // Stays on the first result and does not wrap around.
            if (curFindIndex <= 1)
            {
                return null;
            }
            else
            {
                // Example: with curFindIndex 3, the cursor moves to 2 and Finded[1], the second
                // result, is returned.
                curFindIndex--;
                return Finded[curFindIndex - 1] as FindResult;
            }
        }
        /// <summary>
        /// Collects every occurrence in one run, plain first and then mirrored, and returns Finded
        /// itself. ModalShape must be set. curFindIndex is left as it was, so stepping afterwards
        /// starts from the old cursor position.
        /// </summary>
        public ArrayList FindAllShapes()
        {
            //清除所有已删除图元删除状态
            if (AbkEntities != null)
            {
                foreach (vdFigure item in AbkEntities)
                {
                    item.Deleted = false;
                }
            }

            // Previous results are discarded before the new run.
            Finded.Clear();
            // The base figure is placed in world space so BrowserFigures can compare it with the
            // drawing-space background.
            vdFigure tmpFig = (BaseFigureStackItem(false).mFigure as vdFigure).Clone((BaseFigureStackItem(false).mFigure as vdFigure).Document) as vdFigure;
            tmpFig.Transformby(BaseFigureStackItem(false).mMatrix);
            bkEntities = null;
            browserFigures = new BrowserFigures(tmpFig, rectBox, BKEntities, new Matrix());
            browserFigures.RecFigs = processFigs;
            // Lists every background figure whose size metrics fit the base figure. Each one is
            // then confirmed or rejected below.
            ArrayList allfigs = browserFigures.FindAll(backGroundDoc.ECSMatrix);
            // i is the candidate count, used with j as the second progress report after the
            // scanner's own.
            int i = allfigs.Count;
            int j = 0;
            // Nulled so that FindedFigures does not remove matches from a collection that is about
            // to be rebuilt. The mirror pass rebuilds it through BKEntities.
            bkEntities = null;
            foreach (object item in allfigs)
            {
                j++;
                if (processFigs != null)
                {
                    processFigs(i, j);
                }
                // Skipped because it already belongs to an earlier match.
                if (((item as FigureStackItem).mFigure as vdFigure).Deleted) continue;
                if (ModalShape.Length > 1)
                {
                    FigureStackItem fs = item as FigureStackItem;
                    FindResult fr = FindedFigures(fs, false);
                    // Only complete matches are stored. FindedFigures flags the matched figures,
                    // and later candidates among them are skipped.
                    if (fr != null) Finded.Add(fr);
                }
                else
                {
                    // The only template figure is the base, so its transform is stored without
                    // further checks.
                    Matrix mat = GetConvertMatrix(item as FigureStackItem, false);
                    FindResult fr = new FindResult(new FigureStackItem[1] { item as FigureStackItem }, mat, false);
                    ((item as FigureStackItem).mFigure as vdFigure).Deleted = true;
                    Finded.Add(fr);
                }
            }
            // A mirror-symmetric template would only find the same occurrences again, so the
            // mirrored pass is skipped.
            if (!AreEqualMirror) FindAllMirrorShapes();
            return Finded;
        }
        void FindAllMirrorShapes()
        {
            // Uses the mirrored base figure, chosen from MirrorModalShape with the same type
            // order.
            vdFigure tmpFig = (BaseFigureStackItem(true).mFigure as vdFigure).Clone((BaseFigureStackItem(true).mFigure as vdFigure).Document) as vdFigure;
            tmpFig.Transformby(BaseFigureStackItem(true).mMatrix);
            // Reading BKEntities rebuilds the filtered set if it was cleared. Deleted flags from
            // the plain pass are not reset, so those figures are skipped as candidates below.
            browserFigures = new BrowserFigures(tmpFig, rectBox, BKEntities, new Matrix());
            browserFigures.RecFigs = processFigs;
            ArrayList allfigs = browserFigures.FindAll(backGroundDoc.ECSMatrix);
            int i = allfigs.Count;
            int j = 0;
            foreach (object item in allfigs)
            {
                j++;
                if (processFigs != null)
                {
                    processFigs(i, j);
                }
                if (((item as FigureStackItem).mFigure as vdFigure).Deleted) continue;
                if (ModalShape.Length > 1)
                {
                    FigureStackItem fs = item as FigureStackItem;
                    FindResult fr = FindedFigures(fs, true);
                    if (fr != null) Finded.Add(fr);
                }
                else
                {
                    Matrix mat = GetConvertMatrix(item as FigureStackItem, true);
                    FindResult fr = new FindResult(new FigureStackItem[1] { item as FigureStackItem }, mat, true);
                    ((item as FigureStackItem).mFigure as vdFigure).Deleted = true;
                    Finded.Add(fr);
                }
            }
        }
        private FindResult FindedFigures(FigureStackItem Item, bool isMirror)
        {
            // Null when the candidate's type differs from the base figure, or when the
            // quarter-turn rule rejects its rotation.
            Matrix mat = GetConvertMatrix(Item, isMirror);
            if (mat == null) return null;
            // The template's bounding box is mapped onto the candidate location, and only
            // background figures inside it are compared. This keeps each check local to one
            // occurrence.
            Box box = GetBaseFiguresBox(new Matrix(), isMirror);
            box.TransformBy(mat);
            // Gathers background figures near the mapped template box with their world matrices.
            // Only these are compared, which keeps each check cheap.
            FigureStackItem[] fss = GetFiguresByBox(box);
            // Filled in template order, so showmen[k] is the partner of template item k.
            FigureStackItem[] showmen = new FigureStackItem[ModalShape.Length];
            int indexOfConv = 0;
            bool isfound = false;
            // The mirrored branch walks MirrorModalShape, whose base figure produced mat, so the
            // transform and the template agree.
            if (!isMirror)
            {
                foreach (MiviTro.Render.FigureStackItem it1 in ModalShape)
                {
                    isfound = false;
                    vdFigure tmpfig = (it1.mFigure as vdFigure).Clone(Document) as vdFigure;
                    tmpfig.Transformby(it1.mMatrix);
                    tmpfig.Transformby(mat);
                    foreach (MiviTro.Render.FigureStackItem shape in fss)
                    {
                        vdFigure fig = (shape.mFigure as vdFigure).Clone(Document) as vdFigure;
                        fig.Transformby(shape.mMatrix);
                        // The first background figure that fits is taken for this template figure.
                        if (CheckEqual(tmpfig, fig))
                        {
                            showmen[indexOfConv] = (shape);
                            indexOfConv++;
                            isfound = true;
                            break;
                        }
                    }
                    if (!isfound) return null;
                }
            }
            else
            {
                foreach (MiviTro.Render.FigureStackItem it1 in MirrorModalShape)
                {
                    isfound = false;
                    vdFigure tmpfig = (it1.mFigure as vdFigure).Clone(Document) as vdFigure;
                    tmpfig.Transformby(it1.mMatrix);
                    tmpfig.Transformby(mat);
                    foreach (MiviTro.Render.FigureStackItem shape in fss)
                    {
                        vdFigure fig = (shape.mFigure as vdFigure).Clone(Document) as vdFigure;
                        fig.Transformby(shape.mMatrix);
                        if (CheckEqual(tmpfig, fig))
                        {
                            showmen[indexOfConv] = shape;
                            indexOfConv++;
                            isfound = true;
                            break;
                        }
                    }
                    if (!isfound) return null;
                }
            }
            // Every template figure must have found a partner. Each loop above already returns
            // null on the first miss.
            if (indexOfConv == ModalShape.Length)
            {
                if (bkEntities != null)
                {
                    foreach (FigureStackItem item in showmen)
                    {
                        // Matched background figures are taken out of the filtered set and flagged
                        // as Deleted, so later searches in the same run skip them and no figure
                        // belongs to two matches. ClearAll and FindAllShapes reset the flags.
                        bkEntities.RemoveItem(item.mFigure);
                        (item.mFigure as vdFigure).Deleted = true;
                    }
                }
                // Holds the matched background items in template order, the template-to-occurrence
                // transform and the orientation.
                return new FindResult(showmen, mat, isMirror);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Precise world-space comparison: positions, sizes and angles within Equality (or 0.001
        /// rad for angles), text by content. The second argument's type selects the rule.
        /// </summary>
        private bool CheckEqual(vdFigure tmpfig, vdFigure f2)
        {
#region 文字比较
            string str1 = null;
            string str2 = null;
            if (tmpfig is vdAttrib)
            {
                str1 = (tmpfig as vdAttrib).ValueString;
            }
            else if (tmpfig is vdAttribDef)
            {
                str1 = (tmpfig as vdAttribDef).ValueString;
            }
            else if (tmpfig is vdText)
            {
                str1 = (tmpfig as vdText).TextString;
            }
            else if (tmpfig is vdMText)
            {
                str1 = GetMTextString(tmpfig as vdMText);
            }
            if (f2 is vdAttrib)
            {
                str2 = (f2 as vdAttrib).ValueString;
            }
            else if (f2 is vdAttribDef)
            {
                str2 = (f2 as vdAttribDef).ValueString;
            }
            else if (f2 is vdText)
            {
                str2 = (f2 as vdText).TextString;
            }
            else if (f2 is vdMText)
            {
                str2 = GetMTextString(f2 as vdMText);
            }
            // Text-like figures are compared by their string alone. Matching strings are equal
            // wherever they sit, and differing strings are unequal. Only when at most one side
            // carries text does the type check below decide.
            if (str1 == str2 && str1 != null) return true;
            if (str1 != str2 && str1 != null && str2 != null) return false;
            // Geometry of different runtime types never matches.
            if (tmpfig.GetType() != f2.GetType()) return false;
#endregion
            if (f2 is vdLine)
            {
                vdLine line1 = tmpfig as vdLine;
                vdLine line2 = f2 as vdLine;
                // Start is compared to start and end to end, so a line drawn in the opposite
                // direction does not match.
                return line1.StartPoint.AreEqual(line2.StartPoint, Equality)
                    && line1.EndPoint.AreEqual(line2.EndPoint, Equality);
            }
            else if (f2 is vdAttrib)
            {
                vdAttrib att1 = tmpfig as vdAttrib;
                vdAttrib att2 = f2 as vdAttrib;
                return att1.TextString == att2.TextString;
            }
            else if (f2 is vdText)
            {
                vdText txt1 = tmpfig as vdText;
                vdText txt2 = f2 as vdText;
                return txt1.TextString == txt2.TextString;
            }
            else if (f2 is vdMText)
            {
                vdMText mtxt1 = tmpfig as vdMText;
                vdMText mtxt2 = f2 as vdMText;
                return GetMTextString(mtxt1) == GetMTextString(mtxt2);
            }
            else if (f2 is vdArc)
            {
                vdArc Arc1 = tmpfig as vdArc;
                vdArc Arc2 = f2 as vdArc;
                // Angles are compared modulo a full turn, so a difference of almost 2π also counts
                // as equal.
                return Arc1.Center.AreEqual(Arc2.Center, Equality)
                    && (Math.Abs(Globals.FixAngle(Arc1.StartAngle - Arc2.StartAngle)) < 0.001 || Math.Abs(Globals.FixAngle(Arc1.StartAngle - Arc2.StartAngle) - Math.PI * 2) < 0.001)
                    && (Math.Abs(Globals.FixAngle(Arc1.EndAngle - Arc2.EndAngle)) < 0.001 || Math.Abs(Globals.FixAngle(Arc1.EndAngle - Arc2.EndAngle) - Math.PI * 2) < 0.001)
                    && Math.Abs(Arc1.Radius - Arc2.Radius) < Equality;
            }
            else if (f2 is vdPolyline)
            {
                vdPolyline poly1 = tmpfig as vdPolyline;
                vdPolyline poly2 = f2 as vdPolyline;
                if (poly1.VertexList.Count != poly2.VertexList.Count) return false;
                for (int i = 0; i < poly1.VertexList.Count; i++)
                {
                    // Vertices are compared in order with the same tolerance, so a polyline drawn
                    // in reverse does not match.
                    if (!poly1.VertexList[i].AreEqual(poly2.VertexList[i], Equality)) return false;
                }
                return true;
            }
            else if (f2 is vdRect)
            {
                vdRect rect1 = tmpfig as vdRect;
                vdRect rect2 = f2 as vdRect;

                // The rectangle's rotation is compared directly within 0.001 radians, together
                // with corner and size.
                return rect1.InsertionPoint.AreEqual(rect2.InsertionPoint, Equality)
                    && Math.Abs(rect1.Height - rect2.Height) < Equality
                    && Math.Abs(rect1.Width - rect2.Width) < Equality
                    && Math.Abs(rect1.Rotation - rect2.Rotation) < 0.001;
            }
            else if (f2 is vdCircle)
            {
                vdCircle cir1 = tmpfig as vdCircle;
                vdCircle cir2 = f2 as vdCircle;
                // Circles match on centre and radius alone. Start angle does not exist for them.
                return cir1.Center.AreEqual(cir2.Center, Equality)
                    && Math.Abs(cir1.Radius - cir2.Radius) < Equality;
            }
            else if (f2 is vdInsert)
            {
                vdInsert ins1 = tmpfig as vdInsert;
                vdInsert ins2 = f2 as vdInsert;
                // Block references match only when they use the very same block object at the same
                // point and rotation.
                return ins1.Block == ins2.Block
                    && ins1.InsertionPoint.AreEqual(ins2.InsertionPoint, Equality)
                    && Math.Abs(ins1.Rotation - ins2.Rotation) < 0.001;
            }
            else if (f2 is vdEllipse)
            {
                vdEllipse ell1 = tmpfig as vdEllipse;
                vdEllipse ell2 = f2 as vdEllipse;
                // Major angle within 0.001 radians, both axis lengths and the centre within
                // Equality.
                return Math.Abs(ell1.MajorAngle - ell2.MajorAngle) < 0.001
                    && Math.Abs(ell1.MajorLength - ell2.MajorLength) < Equality
                    && Math.Abs(ell1.MinorLength - ell2.MinorLength) < Equality
                    && ell1.Center.AreEqual(ell2.Center, Equality);
            }
            else
            {
                // Other types count as equal when they intersect in at least two points.
                gPoints gPTSIntersect = new gPoints();
                if (tmpfig.IntersectWith(f2, VdConstInters.VdIntOnBothOperands, gPTSIntersect))
                {
                    if (gPTSIntersect.Count >=2)
                        return true;
                }
                return false;
            }
        }
        Box GetBaseFiguresBox(Matrix mat, bool isMirror)
        {
            // Text figures are kept apart so their boxes can be merged after the margin is added
            // to the geometry box.
            vdEntities ents = new vdEntities();
            vdEntities Textents = new vdEntities();
            if (!isMirror)
            {
                foreach (MiviTro.Render.FigureStackItem item in ModalShape)
                {
                    vdFigure fig = (item.mFigure as vdFigure).Clone(Document) as vdFigure;
                    fig.Transformby(item.mMatrix);
                    // mat is applied after the world matrix. FindedFigures passes identity and
                    // transforms the finished box instead.
                    fig.Transformby(mat);
                    if (fig is vdText)
                        Textents.AddItem(fig);
                    else
                        ents.AddItem(fig);
                }
            }
            else
            {
                foreach (MiviTro.Render.FigureStackItem item in MirrorModalShape)
                {
                    vdFigure fig = (item.mFigure as vdFigure).Clone(Document) as vdFigure;
                    fig.Transformby(item.mMatrix);
                    fig.Transformby(mat);
                    if (fig is vdText)
                        Textents.AddItem(fig);
                    else
                        ents.AddItem(fig);
                }
            }
            MiviTro.Geometry.Box box = ents.GetBoundingBox(false, true);
            // Text extents can fall short of the rendered glyphs, so when texts are present the
            // non-text box is widened by a tenth of its width plus height. For example, 100 by 50
            // adds 15 before the text boxes are merged in.
            if (Textents.Count > 0)
                box.AddWidth((box.Width + box.Height) / 10);
            box.AddBox(Textents.GetBoundingBox(false, true));
            return box;
        }
        FigureStackItem[] GetFiguresByBox(Box box)
        {
            ArrayList InnerEntitiesList = null;
            ArrayList InnerMatrixLists = null;
            // The corners are passed lower-right first, so the x span runs right to left. The
            // caller below therefore gets a crossing-style selection, not the strict containment
            // filter.
            GetInnerEntitiesListsFromPoint_old(Document, null, box.LowerRight, box.UpperLeft, 5, out InnerEntitiesList, out InnerMatrixLists);
            // Slots whose figure list is empty stay null in the returned array.
            FigureStackItem[] fss = new FigureStackItem[InnerEntitiesList.Count];
            // Each returned entry pairs the hit figure with its world matrix, taken from index 0
            // of each list.
            for (int i = 0; i < InnerEntitiesList.Count; i++)
            {
                vdArray<vdFigure> Figs = InnerEntitiesList[i] as vdArray<vdFigure>;
                vdArray<MiviTro.Geometry.Matrix> Matrixs = InnerMatrixLists[i] as vdArray<MiviTro.Geometry.Matrix>;
                if (Figs != null && Figs.Count > 0)
                {
                    fss[i] = new FigureStackItem(Figs[0], Matrixs[0]);
                }
            }
            return fss;
        }

        /// <summary>
        /// 用于计算图形的基准点
        /// </summary>
        private MiviTro.Render.FigureStackItem BaseFigureItem = null;
        /// <summary>
        /// 用于计算图形的基准点
        /// </summary>
        private MiviTro.Render.FigureStackItem BaseFigureItemMirror = null;
        /// <summary>
        /// 找出座扩图形的基准点
        /// </summary>
        /// <param name="isMirror"></param>
        /// <returns></returns>
        public MiviTro.Render.FigureStackItem BaseFigureStackItem(bool isMirror)
        {
            // The base figure anchors every match transform, so the order prefers figures whose
            // position and direction are fixed. Arc, ellipse, polyline, rect and line come first,
            // then circle, and the first item is the fallback. The choice is cached until ClearAll
            // runs. Null is returned only when no template exists.
            if (!isMirror)
            {
                if (BaseFigureItem != null) return BaseFigureItem;
                if (ModalShape == null || ModalShape.Length == 0) return null;
                foreach (MiviTro.Render.FigureStackItem figitem in ModalShape)
                {
                    if (figitem.mFigure is vdArc)
                    {
                        BaseFigureItem = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in ModalShape)
                {
                    if (figitem.mFigure is vdEllipse)
                    {
                        BaseFigureItem = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in ModalShape)
                {
                    if (figitem.mFigure is vdPolyline)
                    {
                        BaseFigureItem = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in ModalShape)
                {
                    if (figitem.mFigure is vdRect)
                    {
                        BaseFigureItem = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in ModalShape)
                {
                    if (figitem.mFigure is vdLine)
                    {
                        BaseFigureItem = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in ModalShape)
                {
                    if (figitem.mFigure is vdCircle)
                    {
                        BaseFigureItem = figitem;
                        return figitem;
                    }
                }
                // Fallback for templates made only of text and other types without a ranked rule.
                BaseFigureItem = ModalShape[0];
                return ModalShape[0];
            }
            else
            {
                // The mirrored choice is cached separately, so the plain and mirrored bases can be
                // different figures.
                if (BaseFigureItemMirror != null) return BaseFigureItemMirror;
                if (MirrorModalShape == null || MirrorModalShape.Length == 0) return null;
                foreach (MiviTro.Render.FigureStackItem figitem in MirrorModalShape)
                {
                    if (figitem.mFigure is vdArc)
                    {
                        BaseFigureItemMirror = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in MirrorModalShape)
                {
                    if (figitem.mFigure is vdEllipse)
                    {
                        BaseFigureItemMirror = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in MirrorModalShape)
                {
                    if (figitem.mFigure is vdPolyline)
                    {
                        BaseFigureItemMirror = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in MirrorModalShape)
                {
                    if (figitem.mFigure is vdRect)
                    {
                        BaseFigureItemMirror = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in MirrorModalShape)
                {
                    if (figitem.mFigure is vdLine)
                    {
                        BaseFigureItemMirror = figitem;
                        return figitem;
                    }
                }
                foreach (MiviTro.Render.FigureStackItem figitem in MirrorModalShape)
                {
                    if (figitem.mFigure is vdCircle)
                    {
                        BaseFigureItemMirror = figitem;
                        return figitem;
                    }
                }
                BaseFigureItemMirror = MirrorModalShape[0];
                return MirrorModalShape[0];
            }
        }

        /// <summary>
        /// 查找下一个图元
        /// </summary>
        /// <returns></returns>
        public FindResult FindNext()
        {
            // Navigation stays within results that were already found while the cursor is behind
            // the end. Only when it reaches the end does a new search run. When the plain search
            // is exhausted, the search switches once to the mirrored template unless the template
            // is mirror-symmetric.
            if (Finded.Count == curFindIndex)
            {
                FindResult fr = findNext(findMirror);
                if (fr != null)
                {
                    // The cursor advances only on success, so while searching it stays equal to
                    // Finded.Count.
                    curFindIndex++;
                    Finded.Add(fr);
                }
                else if (!findMirror && !AreEqualMirror)
                {
                    // Dropping the browser forces a new one built from the mirrored base figure.
                    browserFigures = null;
                    findMirror = true;
                    // Recursion happens at most once, because findMirror is now true and this
                    // branch cannot be taken again.
                    return FindNext();
                }
                return fr;
            }
            else
            {
                // Example: with five results and the cursor at 2, this returns Finded[2], the
                // third result, without searching.
                curFindIndex++;
                return Finded[curFindIndex - 1] as FindResult;
            }
        }
        /// <summary>
        /// 找到的匹配图形
        /// </summary>
        public class FindResult
        {
            /// <summary>
            /// Matched background figures with their world matrices, in template order.
            /// </summary>
            FigureStackItem[] findedSharp = null;
            public FigureStackItem[] FindedSharp
            {
                get { return findedSharp; }
                set { findedSharp = value; }
            }
            /// <summary>
            /// Transform from the template's world position to this occurrence. With IsMirror it is
            /// relative to the mirrored template.
            /// </summary>
            MiviTro.Geometry.Matrix convMatrix = null;
            public MiviTro.Geometry.Matrix ConvMatrix
            {
                get { return convMatrix; }
                set { convMatrix = value; }
            }
            /// <summary>
            /// Tells which template, and therefore which generated block, fits this occurrence.
            /// </summary>
            bool isMirror;
            public bool IsMirror
            {
                get { return isMirror; }
                set { isMirror = value; }
            }
            public FindResult(FigureStackItem[] s, MiviTro.Geometry.Matrix m, bool i)
            {
                findedSharp = s; convMatrix = m; isMirror = i;
            }
        }
        /// <summary>
        /// 在背景图元中逐个查找与基准图元相符的图元
        /// </summary>
        private class BrowserFigures
        {
            /// <summary>
            /// Anchor figure already in world space, compared against every background figure.
            /// </summary>
            private vdFigure baseFig;
            /// <summary>
            /// Window for the scan. A null value disables window filtering.
            /// </summary>
            private Box rectEntities;
            /// <summary>
            /// The collection scanned, normally the filtered flattened background.
            /// </summary>
            private vdEntities bkEntities;
            public vdFigure BaseFig
            {
                get { return baseFig; }
                set { baseFig = value; }
            }
            public Box RectEntities
            {
                get { return rectEntities; }
                set { rectEntities = value; }
            }
            /// <summary>
            /// Total for progress reports, counted once at construction.
            /// </summary>
            private int AllCount = 0;
            public Process RecFigs = null;
            /// <summary>
            /// Running progress counter, reset by FindAll.
            /// </summary>
            private int curFigIndex = 0;
            /// <summary>
            /// Path of the last hit, built as "/" followed by the figure id. The empty string means
            /// start from the beginning.
            /// </summary>
            public string curFigStr = "";
            private FigureStackItem curFig = null;
            /// <summary>
            /// False while the scan is still looking for the previous hit.
            /// </summary>
            private bool findcurfig = false;
            /// <summary>
            /// Copied when the browser is built, so a later change to ShapeRecognize.Equality
            /// affects only browsers created afterwards.
            /// </summary>
            private double Equality = ShapeRecognize.Equality;

            public BrowserFigures(vdFigure BaseFig, Box RectEntities, vdEntities BKEntities, Matrix mat)
            {
                baseFig = BaseFig;
                rectEntities = RectEntities;
                bkEntities = BKEntities;
                AllCount = GetAllFigCount(bkEntities, mat);
                curFigIndex = 0;
            }

            /// <summary>
            /// Counts figures inside the window, descending into block references with their
            /// combined matrices.
            /// </summary>
            private int GetAllFigCount(vdEntities ent, Matrix mat)
            {
                int count = 0;
                foreach (vdFigure fig in ent)
                {
                    // Window filtering uses the midpoint of each figure's bounding box, so a
                    // figure counts as inside when its centre is inside even if it sticks out.
                    if (rectEntities != null && !(fig is vdInsert))
                    {
                        Box box = new Box(fig.BoundingBox);
                        box.TransformBy(mat);
                        if (!rectEntities.PointInBox(box.MidPoint))
                        {
                            continue;
                        }
                    }
                    // Figures inside a block reference count individually, with the insert
                    // transform applied before their window test.
                    if (fig is vdInsert && (fig as vdInsert).Block != null)
                        count += GetAllFigCount((fig as vdInsert).Block.Entities, fig.ECSMatrix * mat);
                    else
                        count++;
                }
                return count;
            }

            /// <summary>
            /// The matrix argument is not used. Traversal always starts from identity because the
            /// background entities were already moved into drawing space.
            /// </summary>
            public FigureStackItem FindNext(Matrix mat)
            {
                // Empty path: matching is allowed from the first entity. Otherwise it waits until
                // the previous hit has been passed.
                if (curFigStr == "")
                    findcurfig = true;
                else
                    findcurfig = false;
                return BrowserFigNew(bkEntities, new Matrix(), "");
            }

            private FigureStackItem BrowserFig(vdEntities entities, Matrix mat, string path)
            {
                foreach (vdFigure fig in entities)
                {
                    if (!fig.IsVisible())
                    {
                        continue;
                    }
                    if (rectEntities != null && !(fig is vdInsert))
                    {
                        Box box = new Box(fig.BoundingBox);
                        box.TransformBy(mat);
                        if (!rectEntities.PointInBox(box.MidPoint))
                        {
                            continue;
                        }
                    }
                    if (!findcurfig && path + "/" + fig.Id.ToString() == curFigStr)
                    {
                        findcurfig = true;
                        continue;
                    }
                    if (fig is vdInsert && (fig as vdInsert).Attributes.Count > 0)
                    {
                        foreach (vdAttrib att in (fig as vdInsert).Attributes)
                        {
                            if (att.InVisibleMode)
                            {
                                continue;
                            }
                            vdFigure attFig = att.Clone(fig.Document) as vdFigure;
                            attFig.Transformby(mat);
                            if (findcurfig && CheckEqual(baseFig, attFig))
                            {
                                curFigStr = path + "/" + att.Id.ToString();
                                FigureStackItem attItem = new FigureStackItem(att, mat);
                                return attItem;
                            }
                        }
                    }
                    if (fig is vdInsert)
                    {
                        vdInsert ins = fig as vdInsert;
                        Matrix insMat = ins.ECSMatrix.Clone() as Matrix;
                        insMat.Multiply(mat);
                        FigureStackItem found = BrowserFig(ins.Block.Entities, insMat, path + "/" + fig.Id.ToString());
                        if (found == null)
                        {
                            continue;
                        }
                        return found;
                    }
                    vdFigure copyFig = fig.Clone(fig.Document) as vdFigure;
                    copyFig.Transformby(mat);
                    if (findcurfig && CheckEqual(baseFig, copyFig))
                    {
                        curFigStr = path + "/" + fig.Id.ToString();
                        FigureStackItem item = new FigureStackItem(fig, mat);
                        return item;
                    }
                }
                return null;
            }

            /// <summary>
            /// The flattened background holds no inserts, so this variant walks a single level and
            /// builds paths from ids alone.
            /// </summary>
            private FigureStackItem BrowserFigNew(vdEntities entities, Matrix mat, string path)
            {
                // Single-level scan in collection order. It returns the first figure after the
                // previous hit that fits the base figure.
                foreach (vdFigure fig in entities)
                {
                    if (!fig.IsVisible())
                    {
                        continue;
                    }
                    if (rectEntities != null && !(fig is vdInsert))
                    {
                        Box box = new Box(fig.BoundingBox);
                        box.TransformBy(mat);
                        if (!rectEntities.PointInBox(box.MidPoint))
                        {
                            continue;
                        }
                    }
                    // Resumes after the last returned figure: entities are skipped until the
                    // stored path of the previous hit is seen again. An empty curFigStr means
                    // starting from the beginning.
                    if (!findcurfig && path + "/" + fig.Id.ToString() == curFigStr)
                    {
                        findcurfig = true;
                        continue;
                    }
                    // A clone is compared so the background figure itself is not moved. With
                    // identity it equals the original geometry.
                    vdFigure copyFig = fig.Clone(fig.Document) as vdFigure;
                    copyFig.Transformby(mat);
                    if (findcurfig && CheckEqual(baseFig, copyFig))
                    {
                        curFigStr = path + "/" + fig.Id.ToString();
                        FigureStackItem item = new FigureStackItem(fig, mat);
                        return item;
                    }
                }
                return null;
            }

            public ArrayList FindAll(Matrix mat)
            {
                // Resets progress before a full scan. Resume state is not used by FindAll.
                curFigIndex = 0;
                return BrowserAllFigNew(bkEntities, new Matrix());
            }

            private ArrayList BrowserAllFig(vdEntities entities, Matrix mat)
            {
                ArrayList list = new ArrayList();
                foreach (vdFigure fig in entities)
                {
                    if (rectEntities != null && !(fig is vdInsert))
                    {
                        Box box = new Box(fig.BoundingBox);
                        box.TransformBy(mat);
                        if (!rectEntities.PointInBox(box.MidPoint))
                        {
                            continue;
                        }
                    }
                    if (fig is vdInsert && (fig as vdInsert).Attributes.Count > 0)
                    {
                        foreach (vdAttrib att in (fig as vdInsert).Attributes)
                        {
                            if (att.InVisibleMode)
                            {
                                continue;
                            }
                            vdFigure attFig = att.Clone(fig.Document) as vdFigure;
                            attFig.Transformby(mat);
                            if (CheckEqual(baseFig, attFig))
                            {
                                list.Add(new FigureStackItem(att, mat));
                            }
                        }
                    }
                    if (fig is vdInsert)
                    {
                        vdInsert ins = fig as vdInsert;
                        Matrix insMat = ins.ECSMatrix.Clone() as Matrix;
                        insMat.Multiply(mat);
                        ArrayList subList = BrowserAllFig(ins.Block.Entities, insMat);
                        if (subList.Count != 0) list.AddRange(subList);
                    }
                    else
                    {
                        curFigIndex++;
                        if (RecFigs != null)
                        {
                            RecFigs(AllCount, curFigIndex);
                        }
                        vdFigure copyFig = fig.Clone(fig.Document) as vdFigure;
                        copyFig.Transformby(mat);
                        if (CheckEqual(baseFig, copyFig))
                        {
                            list.Add(new FigureStackItem(fig, mat));
                        }
                    }
                }
                return list;
            }

            private ArrayList BrowserAllFigNew(vdEntities entities, Matrix mat)
            {
                ArrayList list = new ArrayList();
                foreach (vdFigure fig in entities)
                {
                    if (rectEntities != null && !(fig is vdInsert))
                    {
                        Box box = new Box(fig.BoundingBox);
                        box.TransformBy(mat);
                        if (!rectEntities.PointInBox(box.MidPoint))
                        {
                            continue;
                        }
                    }
                    // Progress is reported once for each figure that passes the window test, so
                    // the count can stay below AllCount, which also includes nested block
                    // contents.
                    curFigIndex++;
                    if (RecFigs != null)
                    {
                        RecFigs(AllCount, curFigIndex);
                    }
                    vdFigure copyFig = fig.Clone(fig.Document) as vdFigure;
                    copyFig.Transformby(mat);
                    // Every fitting figure is collected. No resume path is involved, so the result
                    // is in collection order.
                    if (CheckEqual(baseFig, copyFig))
                    {
                        list.Add(new FigureStackItem(fig, mat));
                    }
                }
                return list;
            }

            /// <summary>
            /// Loose, position-free test used to find candidates for the base figure. Text is
            /// compared by content, and geometry by size metrics within Equality.
            /// </summary>
            private bool CheckEqual(vdFigure baseFigure, vdFigure fig)
            {
                string str1 = null;
                string str2 = null;
                if (baseFigure is vdAttrib)
                {
                    str1 = (baseFigure as vdAttrib).ValueString;
                }
                else if (baseFigure is vdAttribDef)
                {
                    str1 = (baseFigure as vdAttribDef).ValueString;
                }
                else if (baseFigure is vdText)
                {
                    str1 = (baseFigure as vdText).TextString;
                }
                else if (baseFigure is vdMText)
                {
                    str1 = ShapeRecognize.GetMTextString(baseFigure as vdMText);
                }
                if (fig is vdAttrib)
                {
                    str2 = (fig as vdAttrib).ValueString;
                }
                else if (fig is vdAttribDef)
                {
                    str2 = (fig as vdAttribDef).ValueString;
                }
                else if (fig is vdText)
                {
                    str2 = (fig as vdText).TextString;
                }
                else if (fig is vdMText)
                {
                    str2 = ShapeRecognize.GetMTextString(fig as vdMText);
                }
                // This loose pre-filter compares shape metrics that do not depend on position:
                // lengths, radii, sizes, swept angle and area. The precise positional check
                // happens later in the outer CheckEqual.
                if (str1 == str2 && str1 != null) return true;
                if (str1 != str2 && str1 != null && str2 != null) return false;
                // Different runtime types never pass, except texts already decided above by
                // content.
                if (fig.GetType() != baseFigure.GetType()) return false;
                if (fig is vdLine)
                {
                    vdLine line1 = baseFigure as vdLine;
                    vdLine line2 = fig as vdLine;
                    // Example: base length 10 and candidate 12.5 differ by 2.5, which is below the
                    // default 3, so the candidate passes.
                    return Math.Abs(line1.Length() - line2.Length()) < Equality;
                }
                else if (fig is vdText)
                {
                    vdText txt1 = baseFigure as vdText;
                    vdText txt2 = fig as vdText;
                    return txt1.TextString == txt2.TextString;
                }
                else if (fig is vdMText)
                {
                    vdMText mtxt1 = baseFigure as vdMText;
                    vdMText mtxt2 = fig as vdMText;
                    return ShapeRecognize.GetMTextString(mtxt1) == ShapeRecognize.GetMTextString(mtxt2);
                }
                else if (fig is vdArc)
                {
                    vdArc Arc1 = baseFigure as vdArc;
                    vdArc Arc2 = fig as vdArc;
                    double angle1 = Arc1.EndAngle - Arc1.StartAngle;
                    while (angle1 > Math.PI * 2) angle1 -= Math.PI * 2;
                    while (angle1 < 0) angle1 += Math.PI * 2;
                    double angle2 = Arc2.EndAngle - Arc2.StartAngle;
                    while (angle2 > Math.PI * 2) angle2 -= Math.PI * 2;
                    while (angle2 < 0) angle2 += Math.PI * 2;
                    // The swept angle is in radians yet compared against the length tolerance
                    // (default 3). In practice almost any arc of the right radius passes this
                    // step.
                    return Math.Abs(angle1 - angle2) < Equality
                        && Math.Abs(Arc1.Radius - Arc2.Radius) < Equality;
                }
                else if (fig is vdPolyline)
                {
                    vdPolyline poly1 = baseFigure as vdPolyline;
                    vdPolyline poly2 = fig as vdPolyline;
                    // A polyline with a single vertex never passes. This keeps the
                    // first-two-vertex frame in GetConvertMatrix defined.
                    return poly1.VertexList.Count == poly2.VertexList.Count
                        && poly1.VertexList.Count > 1
                        && Math.Abs(poly1.Length() - poly2.Length()) < Equality
                        && Math.Abs(poly1.VertexList.Area() - poly2.VertexList.Area()) < Equality;
                }
                else if (fig is vdRect)
                {
                    vdRect rect1 = baseFigure as vdRect;
                    vdRect rect2 = fig as vdRect;
                    // Width and height are compared in order, so a 10 by 20 rectangle does not fit
                    // a 20 by 10 one.
                    return Math.Abs(rect1.Height - rect2.Height) < Equality
                        && Math.Abs(rect1.Width - rect2.Width) < Equality;
                }
                else if (fig is vdCircle)
                {
                    vdCircle cir1 = baseFigure as vdCircle;
                    vdCircle cir2 = fig as vdCircle;
                    // Only the radius counts, so any circle within Equality of the radius is a
                    // candidate.
                    return Math.Abs(cir1.Radius - cir2.Radius) < Equality;
                }
                else if (fig is vdEllipse)
                {
                    vdEllipse ell1 = baseFigure as vdEllipse;
                    vdEllipse ell2 = fig as vdEllipse;
                    // Both axis lengths must fit, and orientation is left to the precise check.
                    return Math.Abs(ell2.MajorLength - ell1.MajorLength) < Equality
                        && Math.Abs(ell2.MinorLength - ell1.MinorLength) < Equality;
                }
                else
                {
                    // Types without a metric rule never match here, so they cannot act as a base
                    // figure.
                    return false;
                }
            }
        }
        /// <summary>
        /// Meaningful only after InsertPoint has been read or set, which runs CreatePointBlock.
        /// </summary>
        public double BlockSize
        {
            get
            {
                return bSize;
            }
        }
        /// <summary>
        /// Both names stay empty until InsertPoint is read or set. The mirrored name also stays
        /// empty when AreEqualMirror is true.
        /// </summary>
        public string NewBlockName(bool isMirror)
        {
            if (!isMirror)
                return newBlockName;
            else
                return newMirrorBlockName;
        }
        public gPoint InsertPoint
        {
            get
            {
                // The point is cached, so the block is built on the first read only. The setter
                // rebuilds it each time.
                if (insertPoint != null) return insertPoint;
                vdEntities ents = new vdEntities();
                foreach (FigureStackItem item in ModalShape)
                {
                    vdFigure fig = (item.mFigure as vdFigure).Clone(Document) as vdFigure;
                    fig.Transformby(item.mMatrix);
                    ents.AddItem(fig);
                }
                // Bounding box of the template in world space. Its centre becomes the default base
                // point.
                Box box = ents.GetBoundingBox(false, true);
                // The block size is the distance from the box centre to its corner. It is the
                // scale for the unit block, so inserting at scale bSize restores the original
                // size.
                bSize = box.MidPoint.Distance2D(box.Max);
                insertPoint = box.MidPoint;
                // The block is built at the same time, and the returned GUID becomes the plain
                // block name.
                newBlockName = CreatePointBlock();
                return insertPoint;
            }
            set
            {
                // A clone is stored, so later changes to the caller's point do not move the base
                // point. Each assignment creates a new block under a new name.
                insertPoint = value.Clone() as gPoint;
                newBlockName = CreatePointBlock();
            }
        }
        private string CreatePointBlock()
        {
            vdEntities ents = new vdEntities();
            foreach (FigureStackItem item in ModalShape)
            {
                vdFigure fig = (item.mFigure as vdFigure).Clone(Document) as vdFigure;
                fig.Transformby(item.mMatrix);
                // The bulge flip keeps arcs curving the same way after a mirroring world matrix.
                if (item.mMatrix.Properties.isMirrorAngles() && fig is vdPolyline)
                {
                    foreach (Vertex v in (fig as vdPolyline).VertexList)
                    {
                        v.Bulge *= -1;
                    }
                }
                ents.AddItem(fig);
            }
            MiviTro.Geometry.Matrix mat1 = new Matrix();
            Box box = ents.GetBoundingBox(false, true);
            // Figures are normalised by moving the insert point to the origin and scaling by 1/s,
            // giving a unit-size block. A fresh GUID name avoids collisions between runs.
            double s = insertPoint.Distance2D(box.Max);
            bSize = s;
            // Scale then translate, inverted: points are first moved by minus the insert point and
            // then divided by s.
            mat1.ScaleMatrix(s, s, s);
            mat1.TranslateMatrix(insertPoint);
            mat1 = mat1.GetInvertion();
            string blockname = System.Guid.NewGuid().ToString();
            vdSelection item1 = new vdSelection();
            foreach (vdFigure fig in ents)
            {
                fig.Transformby(mat1);
                // ByBlock colour lets each insert of the block decide the colour. Layer "0" keeps
                // the parts neutral.
                fig.PenColor.ColorFlag = MiviTro.Professional.vdObjects.vdColor.ColorType.ByBlock;
                fig.Layer = Document.Layers.FindName("0");
            }
            item1.AddRange(ents, vdSelection.AddItemCheck.Nochecking);
            // The block's base point is the origin, which after normalising is where the insert
            // point ended up.
            Document.CommandAction.CmdMakeBlock(blockname, new gPoint(), item1);
            // Building the mirrored block here keeps both blocks on the same insert point and
            // scale.
            if (!AreEqualMirror)
                CreateMirrorBlock();
            return blockname;
        }
        private void CreateMirrorBlock()
        {
            vdEntities ents = new vdEntities();
            foreach (FigureStackItem item in MirrorModalShape)
            {
                vdFigure fig = (item.mFigure as vdFigure).Clone(Document) as vdFigure;
                fig.Transformby(item.mMatrix);
                if (item.mMatrix.Properties.isMirrorAngles() && fig is vdPolyline)
                {
                    foreach (Vertex v in (fig as vdPolyline).VertexList)
                    {
                        v.Bulge *= -1;
                    }
                }
                // Mirroring flips attribute text, so it is turned back by half a turn.
                if (fig is vdAttrib) (fig as vdAttrib).Rotation -= Math.PI;
                ents.AddItem(fig);
            }
            MiviTro.Geometry.Matrix mat1 = new Matrix();
            // The X flip also places the mirrored base point. The same matrix is applied to the
            // plain insert point below.
            mat1.ScaleMatrix(-1, 1, 1);
            // Reading InsertPoint may rebuild both blocks if insertPoint is not yet set. The
            // mirrored base point is the plain one flipped in X.
            gPoint point = mat1.Transform(InsertPoint);
            MiviTro.Geometry.Matrix mat2 = new Matrix();
            Box box = ents.GetBoundingBox(false, true);
            // The plain block's scale is reused, so inserting either block at bSize gives the
            // original size.
            double s = bSize;
            mat2.ScaleMatrix(s, s, s);
            mat2.TranslateMatrix(point);
            mat2 = mat2.GetInvertion();
            newMirrorBlockName = System.Guid.NewGuid().ToString();
            vdSelection item1 = new vdSelection();
            foreach (vdFigure fig in ents)
            {
                fig.Transformby(mat2);
                fig.PenColor.ColorFlag = MiviTro.Professional.vdObjects.vdColor.ColorType.ByBlock;
                fig.Layer = Document.Layers.FindName("0");
            }
            item1.AddRange(ents, vdSelection.AddItemCheck.Nochecking);
            // The mirrored block gets its own GUID name, read through NewBlockName(true).
            Document.CommandAction.CmdMakeBlock(newMirrorBlockName, new gPoint(), item1);
        }

        private FigureStackItem curFig = null;

        /// <summary>
        /// 根据图元获取转换矩阵
        /// </summary>
        /// <param name="curFigure"></param>
        /// <returns></returns>
        Matrix GetConvertMatrix(FigureStackItem curFigure, bool isMirror)
        {
            // Two texts may differ in runtime type and still be paired. Every other pair must be
            // of exactly the same type, or there is no transform and null is returned.
            if (!((curFigure.mFigure is vdText) && (BaseFigureStackItem(isMirror).mFigure is vdText)))
                if (BaseFigureStackItem(isMirror).mFigure.GetType() != curFigure.mFigure.GetType()) return null;
            // Both figures are cloned and placed in world space, so frames are built from drawing
            // coordinates.
            vdFigure baseFigure = (BaseFigureStackItem(isMirror).mFigure as vdFigure).Clone(Document) as vdFigure;
            baseFigure.Transformby(BaseFigureStackItem(isMirror).mMatrix);
            vdFigure fig = (curFigure.mFigure as vdFigure).Clone(Document) as vdFigure;
            fig.Transformby(curFigure.mMatrix);
            Matrix baseMat = new Matrix();
            Matrix curMat = new Matrix();
            if (fig is vdLine)
            {
                vdLine li1 = baseFigure as vdLine;
                vdLine li2 = fig as vdLine;
                // Frame of a line: rotation to its direction, then a move to its start point.
                // Example: base (0,0)-(10,0) and candidate (5,5)-(5,15) give a 90 degree turn and
                // a move to (5,5). The base end (10,0) then lands on (5,15).
                baseMat.RotateZMatrix(li1.StartPoint.GetAngle(li1.EndPoint));
                baseMat.TranslateMatrix(li1.StartPoint);
                curMat.RotateZMatrix(li2.StartPoint.GetAngle(li2.EndPoint));
                curMat.TranslateMatrix(li2.StartPoint);
            }
            if (fig is vdText)
            {
                vdText te1 = baseFigure as vdText;
                vdText te2 = fig as vdText;
                // Text frames use the insertion point and the text rotation.
                baseMat.RotateZMatrix(te1.Rotation);
                baseMat.TranslateMatrix(te1.InsertionPoint);
                curMat.RotateZMatrix(te2.Rotation);
                curMat.TranslateMatrix(te2.InsertionPoint);
            }
            if (fig is vdMText)
            {
                vdMText te1 = baseFigure as vdMText;
                vdMText te2 = fig as vdMText;
                baseMat.RotateZMatrix(te1.Rotation);
                baseMat.TranslateMatrix(te1.InsertionPoint);
                curMat.RotateZMatrix(te2.Rotation);
                curMat.TranslateMatrix(te2.InsertionPoint);
            }
            if (fig is vdArc)
            {
                vdArc ar1 = baseFigure as vdArc;
                vdArc ar2 = fig as vdArc;
                double angle1 = ar1.EndAngle - ar1.StartAngle;
                while (angle1 > Math.PI * 2) angle1 -= Math.PI * 2;
                while (angle1 < 0) angle1 += Math.PI * 2;
                double angle2 = ar2.EndAngle - ar2.StartAngle;
                while (angle2 > Math.PI * 2) angle2 -= Math.PI * 2;
                while (angle2 < 0) angle2 += Math.PI * 2;
                // An arc's frame is its start angle about its center. The swept angles computed
                // above feed into no further step.
                baseMat.RotateZMatrix(ar1.StartAngle);
                baseMat.TranslateMatrix(ar1.Center);
                curMat.RotateZMatrix(ar2.StartAngle);
                curMat.TranslateMatrix(ar2.Center);
            }
            if (fig is vdPolyline)
            {
                vdPolyline pl1 = baseFigure as vdPolyline;
                vdPolyline pl2 = fig as vdPolyline;
                // The polyline frame is taken from its first two vertices, so a polyline with
                // fewer than two vertices cannot yield a frame here.
                double angle = pl1.VertexList[0].GetAngle(pl1.VertexList[1]);
                while (angle > Math.PI * 2) angle -= Math.PI * 2;
                while (angle < 0) angle += Math.PI * 2;
                baseMat.RotateZMatrix(angle);
                baseMat.TranslateMatrix(pl1.VertexList[0]);
                angle = pl2.VertexList[0].GetAngle(pl2.VertexList[1]);
                while (angle > Math.PI * 2) angle -= Math.PI * 2;
                while (angle < 0) angle += Math.PI * 2;
                curMat.RotateZMatrix(angle);
                curMat.TranslateMatrix(pl2.VertexList[0]);
            }
            if (fig is vdRect)
            {
                vdRect rt1 = baseFigure as vdRect;
                vdRect rt2 = fig as vdRect;
                // Rectangle frames use the insertion point and the stored rotation.
                baseMat.RotateZMatrix(rt1.Rotation);
                baseMat.TranslateMatrix(rt1.InsertionPoint);
                curMat.RotateZMatrix(rt2.Rotation);
                curMat.TranslateMatrix(rt2.InsertionPoint);
            }
            if (fig is vdCircle)
            {
                vdCircle ci1 = baseFigure as vdCircle;
                vdCircle ci2 = fig as vdCircle;
                // A circle has no direction, so only translation is derived. A rotated
                // multi-figure match can only be found through another base figure, which is why
                // circles rank last among the typed figures in BaseFigureStackItem.
                baseMat.TranslateMatrix(ci1.Center);
                curMat.TranslateMatrix(ci2.Center);
            }
            if (fig is vdEllipse)
            {
                vdEllipse el1 = baseFigure as vdEllipse;
                vdEllipse el2 = fig as vdEllipse;
                // Ellipse frames use the centre and the major-axis angle.
                baseMat.RotateZMatrix(el1.MajorAngle);
                baseMat.TranslateMatrix(el1.Center);
                curMat.RotateZMatrix(el2.MajorAngle);
                curMat.TranslateMatrix(el2.Center);
            }
            // The result maps the template's base figure frame onto the candidate's frame:
            // inverse(baseMat) then curMat. Applying it to every template figure should land each
            // one on its counterpart in the background.
            MiviTro.Geometry.Matrix mat = baseMat.Clone() as MiviTro.Geometry.Matrix;
            mat.Invert();
            mat.Multiply(curMat);
            if (AreEqual45)
            {
                // Converts the Z rotation of the candidate-to-template transform to degrees in [0,
                // 360). When the template maps onto itself under a 90 degree turn, any candidate
                // at 90 degrees or more is rejected, so each symmetric occurrence is reported once
                // and not once per equivalent rotation. For example, a square of four lines
                // matched at 0, 90, 180 and 270 degrees keeps only the 0 degree match.
                double zAngle = Globals.FixAngle(mat.Properties.Zangle) / 3.1415926535898 * 180;
                if (zAngle - 90 > -0.0001)
                {
                    return null;
                }
            }
            return mat;
        }
        /// <summary>
        /// 获取mtext中的字符串
        /// </summary>
        /// <param name="mtext"></param>
        /// <returns></returns>
        public static string GetMTextString(vdMText mtext)
        {
            //运用mtext的分解方法来实现
            string txt = "";
            // The text is collected by exploding the MText and joining the plain text pieces in
            // their order, so formatting codes do not affect comparisons.
            vdEntities ents = mtext.Explode();
            // Only text pieces are joined. Other parts produced by exploding the MText are
            // ignored.
            foreach (vdFigure item in ents)
            {
                if (item is vdText)
                    txt += (item as vdText).TextString;
            }
            return txt;
        }

    }
}
