/*
 * Finds repeated groups of figures inside a background block insert, using groups the user picks
 * as templates. SetRecBox clears earlier work and can set a rectangle that limits the search. Each
 * GetModalShape call records one template in Finded as a FindResult, with an X-flipped copy unless
 * the template matches its own mirror. FindAllShapes then lets BrowserFigures list every figure
 * that resembles one base figure of the template whatever its position and rotation. For each hit,
 * a frame-to-frame matrix moves the template there, and the other figures are checked in that area
 * within the tolerance Equality. Each confirmed occurrence adds a Box to FindResult.Result;
 * Document, backGroundDoc, rectBox and Finded are the state these steps share.
 */
using System;
using System.Collections.Generic;

using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;

using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Serialize;
using MiviTro.Actions;
using MiviTro.Render;

using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace PelteDor.Recognise
{
    /// <summary>
    /// Holds the search state between calls, so the order is SetRecBox (optional, and it clears
    /// everything), then one or more GetModalShape calls, then FindAllShapes.
    /// </summary>
    class RecoNumbs
    {
        /// <summary>
        /// One template group together with what the search found for it, kept in the Finded list
        /// until ClearAll.
        /// </summary>
        public class FindResult
        {
            /// <summary>
            /// Template items as picked, each a figure plus the matrix that carried it from its
            /// block into drawing coordinates.
            /// </summary>
            FigureStackItem[] modalshap = null;
            /// <summary>
            /// Flipped copy of the template, searched as a second shape; CheckAreEqualMirror sets
            /// it to null when the flip matches the template itself.
            /// </summary>
            FigureStackItem[] mirrorshap = null;
            /// <summary>
            /// Starts at 1 and is replaced by GetNumb when the template is recorded.
            /// </summary>
            int numb = 1;
            /// <summary>
            /// Boxes of the found occurrences, set by FindAllShapes; stays null until then, or
            /// after FindAllBox meets an empty template.
            /// </summary>
            public ArrayList result = null;
            ArrayList findedline = new ArrayList();

            public FindResult(FigureStackItem[] s)
            {
                modalshap = s;
            }
            public FigureStackItem[] Modalshap
            {
                get { return modalshap; }
                set { modalshap = value; }
            }
            public FigureStackItem[] Mirrorshap
            {
                get { return mirrorshap; }
                set { mirrorshap = value; }
            }
            public int Numb
            {
                get { return numb; }
                set { numb = value; }
            }
            public ArrayList Result
            {
                get { return result; }
                set { result = value; }
            }
            public ArrayList FindedLine
            {
                get { return findedline; }
                set { findedline = value; }
            }
        }

        /// <summary>
        /// Drawing that supplies user input, rendering and cloning for every query in this class.
        /// </summary>
        vdDocument Document ;
        /// <summary>
        /// Insert whose block entities are searched; when set, it is also the only entity that
        /// window queries walk.
        /// </summary>
        vdInsert backGroundDoc = null;
        /// <summary>
        /// Optional search limit in drawing coordinates; when null, BrowserFigures checks every
        /// figure in the background block.
        /// </summary>
        Box rectBox = null;

        /// <summary>
        /// Optional progress display; FindAllBox and FindMAllBox each reset its Maximum to their
        /// candidate count and step it once per candidate.
        /// </summary>
        public ProgressBar bar = null;

        /// <summary>
        /// FindResult objects in the order the templates were picked.
        /// </summary>
        ArrayList Finded = new ArrayList();
        BrowserFigures browserFigures = null;

        /// <summary>
        /// Only stores the drawing and the background insert; no user input happens until SetRecBox
        /// or GetModalShape is called.
        /// </summary>
        public RecoNumbs(vdDocument baseDoc, vdInsert bkDoc)
        {
            Document = baseDoc;
            backGroundDoc = bkDoc;
        }
        /// <summary>
        /// Always discards earlier templates first, so a user who cancels is left with no templates
        /// and a null rectBox, which means no search limit.
        /// </summary>
        public void SetRecBox()
        {
            ClearAll();
            gPoint sp;
            StatusCode sc = Document.ActionUtility.getUserPoint(out sp);
            if (sc == StatusCode.Cancel || sc == StatusCode.None)
                return;
            vdSelection ss;
            gPoint ep;
            // The window starts at the first point, and its other corner is the cursor position at
            // the moment the window selection ends.
            if (Document.ActionUtility.getUserStartWindowSelection(sp, out ss) == StatusCode.Done)
            {
                ep = Document.CCS_CursorPos();
            }
            else
                return;
            // A Box built from two corners, so the order in which the corners were dragged makes
            // no difference to the limit.
            Box b = new Box();
            b.AddPoint(sp);
            b.AddPoint(ep);
            this.rectBox = b;
        }
        /// <summary>
        /// Runs the interactive pick, stores the result in Finded and returns it; returns null and
        /// stores nothing when the user picked nothing.
        /// </summary>
        public FindResult GetModalShape()
        {
            ArrayList res = getModalShape(Document);
            if (res == null || res.Count == 0)
                return null;
            FindResult fr = new FindResult((FigureStackItem[])res.ToArray(typeof(FigureStackItem)));
            // Numb comes from a numeric text in the picked group when there is one, otherwise from
            // how many items were picked.
            fr.Numb = GetNumb(res);
            Finded.Add(fr);
            FigureStackItem[] ss = new FigureStackItem[fr.Modalshap.Length];
            // Every item's matrix is combined with a scale of -1 on X, so the mirrored template
            // keeps the same figures and only their placement is flipped.
            Matrix m = new Matrix();
            m.ScaleMatrix(-1,1,1);
            for (int i = 0; i < fr.Modalshap.Length;i++ )
            {
                FigureStackItem fig = fr.Modalshap[i];
                ss[i] = new FigureStackItem(fig.mFigure,fig.mMatrix*m);
            }
            fr.Mirrorshap = ss;
            // Must run after Mirrorshap is set, because it tests the flipped copy and may clear
            // it.
            CheckAreEqualMirror(fr);
            return fr;
        }
        /// <summary>
        /// Clears Mirrorshap when the template moved onto some mirrored figure matches the whole
        /// mirror, so a symmetric template is not searched for twice.
        /// </summary>
        void CheckAreEqualMirror(FindResult res)
        {
            // Uses the same rule as FindAllBox for the base figure: the first line, or the first
            // item when there is no line.
            FigureStackItem baseFig = null;
            foreach (FigureStackItem fig in res.Modalshap)
            {
                if (fig.mFigure is vdLine)
                {
                    baseFig = fig;
                    break;
                }
            }
            // With no line in the template, the base is item 0, which requires a non-empty
            // template; GetModalShape only calls this when res has items.
            if (baseFig == null)
                baseFig = res.Modalshap[0];

            foreach (FigureStackItem curFig in res.Mirrorshap)
            {
                // Each mirrored item of the same type as the base gives a candidate placement;
                // items of other types get a null matrix and are skipped.
                Matrix m = GetConvertMatrix(curFig, baseFig);
                if (m == null)
                    continue;

                int  iequals = 0;
                bool bequal = false;
                // Every template figure is moved by its own matrix and then by m, and must
                // coincide with some mirrored figure under CheckEqual.
                foreach (FigureStackItem tmp in res.Modalshap)
                {
                    bequal = false;
                    vdFigure tmpfig = tmp.mFigure.Clone(Document) as vdFigure;
                    tmpfig.Transformby(tmp.mMatrix);
                    tmpfig.Transformby(m);

                    foreach (FigureStackItem fime in res.Mirrorshap)
                    {
                        vdFigure ffig = fime.mFigure.Clone(Document) as vdFigure;
                        ffig.Transformby(fime.mMatrix);
                        if (CheckEqual(tmpfig, ffig))
                        {
                            iequals++;
                            bequal = true;
                            break;
                        }
                    }//foreach
                    // The first template figure without a partner rules this placement out, so
                    // iequals stays below the template length.
                    if (bequal == false)
                    {
                        break;
                    }
                }//foreach

                if (iequals == res.Modalshap.Length)
                {
                    res.Mirrorshap = null;
                    return;
                }
            }//foreach
        }
        /// <summary>
        /// Returns the first text figure whose string parses as an int, so a group of a line, a
        /// circle and the text "12" gives 12; with no numeric text, three items give 3.
        /// </summary>
        int GetNumb(ArrayList res)
        {
            foreach (Object item in res)
            {
                if ((item as FigureStackItem).mFigure is vdText)
                {
                    string strnumb = ((item as FigureStackItem).mFigure as vdText).TextString;
                    int numb; 
                    if (int.TryParse(strnumb, out numb))
                        return numb;
                }
            }
            return res.Count;
        }
        /// <summary>
        /// Resets templates, search limit and browser together, so a later FindAllShapes sees none
        /// of the earlier work.
        /// </summary>
        public void ClearAll()
        {
            Finded.Clear();
            rectBox = null;
            browserFigures = null;
        }

        /// <summary>
        /// Loops over user picks until a cancel or an empty answer and toggles figures in and out
        /// of the result, highlighting those that are in; each item keeps the matrix that placed
        /// it.
        /// </summary>
        private ArrayList getModalShape(vdDocument baseDoc)
        {
            ArrayList res = new ArrayList();
            try
            {
                while (true)
                {
                    gPoint sp, ep;
                    // Cancel or None is the only normal way out of the loop; the finally block
                    // still runs, and the gathered items are returned.
                    StatusCode sc = baseDoc.ActionUtility.getUserPoint(out sp);
                    if (sc == StatusCode.Cancel || sc == StatusCode.None)
                        return res;

                    // The picked point is turned into pixels and searched with the renderer's pick
                    // size, so the hit area stays the same on screen at any zoom.
                    Point pt = baseDoc.ActiveActionRender.View2PixelI(sp);
                    int Ext = baseDoc.ActionLayout.Render.GlobalProperties.PickSize;
                    Matrix mat;
                    vdFigure ownerFig;
                    // Finds the nested figure under the cursor, giving its accumulated matrix and
                    // the top-level owner it was reached through.
                    vdFigure innerEntity = baseDoc.ActionLayout.GetInnerEntityFromPoint(out mat, out ownerFig, pt, Ext, false);
                    if (innerEntity != null)
                    {
                        // Only figures reached through an insert count; a hit on a top-level
                        // figure asks for the next point without opening a window.
                        if (!(ownerFig is vdInsert))
                            continue;
                        // Only these figure types can be part of a template; a hit on any other
                        // type falls through and opens a window selection from the same point.
                        if (innerEntity is vdLine ||
                            innerEntity is vdPolyline ||
                            innerEntity is vdRect ||
                            innerEntity is vdEllipse ||
                            innerEntity is vdText ||
                            innerEntity is vdArc ||
                            innerEntity is vdCircle ||
                            innerEntity is vdMText)
                        {
                            bool find = false;
                            foreach (Object item in res)
                            {
                                Object tt = item;
                                FigureStackItem fig = tt as FigureStackItem;
                                // A figure counts as already picked only when both the figure and
                                // its matrix match, so one block figure reached through two
                                // inserts can be picked twice.
                                if (fig.mFigure.Equals(innerEntity) && fig.mMatrix.Equals(mat))
                                {
                                    find = true;
                                    (fig.mFigure as vdFigure).HighLight = false;
                                    (fig.mFigure as vdFigure).Update();
                                    res.Remove(tt);
                                    break;
                                }
                            }
                            if (!find)
                            {
                                innerEntity.HighLight = true;
                                innerEntity.Update();
                                FigureStackItem fItem = new FigureStackItem(innerEntity, mat);
                                res.Add(fItem);
                            }
                            // Redraws so the highlight change shows before the next pick.
                            baseDoc.Redraw(true);
                            continue;
                        }
                    }
                    {
                        vdSelection ss;
                        gPoint ep1;
                        // The window's far corner is read from the cursor; if the user does not
                        // finish the window, the picks so far are returned.
                        if (baseDoc.ActionUtility.getUserStartWindowSelection(sp, out ss) == StatusCode.Done)
                        {
                            ep1 = baseDoc.CCS_CursorPos();
                        }
                        else
                            return res;
                        ArrayList InnerEntitiesList;
                        ArrayList InnerMatrixLists;
                        // Passing null entities makes the query walk the background insert, or the
                        // layout when there is none; a left-to-right drag keeps only enclosed
                        // figures.
                        GetInnerEntitiesListsFromPointEx(baseDoc, null, sp, ep1, 0, out InnerEntitiesList, out InnerMatrixLists);


                        // Walks backwards so that RemoveAt keeps the lower indices valid: an entry
                        // equal to an earlier one in figure and matrix is dropped, leaving the
                        // first of each pair, and empty entries are dropped.
                        for (int i = InnerEntitiesList.Count - 1; i >= 0; i--)
                        {
                            vdArray<vdFigure> li1 = InnerEntitiesList[i] as vdArray<vdFigure>;
                            vdArray<Matrix> li2 = InnerMatrixLists[i] as vdArray<Matrix>;
                            if (li1 != null && li1.Count > 0)
                            {
                                innerEntity = li1[0];
                                // Attribute definitions are skipped here and left in the lists;
                                // the second pass skips them too.
                                if (innerEntity is vdAttribDef)
                                    continue;

                                bool find = false;
                                for (int j = 0; j < i; j++)
                                {
                                    vdFigure figure = (InnerEntitiesList[j] as vdArray<vdFigure>)[0];
                                    if (figure.Equals(innerEntity) && li2[0].Equals((InnerMatrixLists[j] as vdArray<Matrix>)[0]))
                                    {
                                        find = true;
                                        break;
                                    }
                                }
                                if (find)
                                {
                                    InnerEntitiesList.RemoveAt(i);
                                    InnerMatrixLists.RemoveAt(i);
                                }
                            }
                            else
                            {
                                InnerEntitiesList.RemoveAt(i);
                                InnerMatrixLists.RemoveAt(i);
                            }
                        }//for

                        // Same toggle rule as a single pick, applied to each remaining window hit,
                        // so dragging over figures already picked removes them again.
                        for (int i = 0; i < InnerEntitiesList.Count; i++)
                        {
                            vdArray<vdFigure> li1 = InnerEntitiesList[i] as vdArray<vdFigure>;
                            vdArray<Matrix> li2 = InnerMatrixLists[i] as vdArray<Matrix>;

                            if (li1 != null && li1.Count > 0)
                            {
                                innerEntity = li1[0];
                                if (innerEntity is vdAttribDef)
                                    continue;

                                if (innerEntity is vdLine ||
                                    innerEntity is vdPolyline ||
                                    innerEntity is vdRect ||
                                    innerEntity is vdEllipse ||
                                    innerEntity is vdText ||
                                    innerEntity is vdArc ||
                                    innerEntity is vdCircle ||
                                    innerEntity is vdMText)
                                {
                                    bool find = false;
                                    foreach (Object item in res)
                                    {
                                        Object tt = item;
                                        FigureStackItem fig = tt as FigureStackItem;
                                        if (fig.mFigure.Equals(innerEntity) && fig.mMatrix.Equals(li2[0]))
                                        {
                                            find = true;
                                            (fig.mFigure as vdFigure).HighLight = false;
                                            (fig.mFigure as vdFigure).Update();
                                            res.Remove(tt);
                                            break;
                                        }
                                    }
                                    if (!find)
                                    {
                                        innerEntity.HighLight = true;
                                        innerEntity.Update();
                                        FigureStackItem fItem = new FigureStackItem(innerEntity, li2[0]);
                                        res.Add(fItem);
                                    }
                                }
                            }
                        }

                        baseDoc.Redraw(true);
                    }
                }//while
            }
            finally
            {
                // Runs on every exit, including exceptions, and turns off the highlight on every
                // gathered figure, so the returned items are no longer shown as selected.
                foreach (Object item in res)
                {
                    Object tt = item;
                    vdFigure fig = (tt as FigureStackItem).mFigure as vdFigure;
                    fig.HighLight = false;
                    fig.Update();
                }
                baseDoc.Redraw(true);
            }
            return res;
        }
        /// <summary>
        /// Walks the entities from last to first, recursing into visible inserts with their
        /// accumulated matrix, and appends each figure that the select renderer reports as drawn
        /// inside its window.
        /// </summary>
        private void GetInner(vdDocument Document, vdEntities entities, RenderSelect render, ArrayList InnerEntitiesList, ArrayList InnerMatrixLists, Matrix mat1)
        {
            for (int i = entities.Count - 1; i >= 0; i--)
            {
                vdFigure entity = entities[i];
                // The entity's box is moved into drawing space by the accumulated matrix and then
                // into view space, so that IsBoundaryClip can reject entities far from the window
                // cheaply.
                Box entityBox = new Box(entity.BoundingBox);
                entityBox.TransformBy(mat1);
                entityBox.TransformBy(Document.ActionLayout.World2ViewMatrix);

                if (entity is vdInsert)
                {
                    if (entity.IsVisible() && render.IsBoundaryClip(entityBox))
                    {
                        // The insert's own ECS matrix is combined with the outer matrix, so
                        // figures several blocks deep carry one matrix from block space to the
                        // drawing.
                        Matrix morg = (Matrix)entity.ECSMatrix.Clone();
                        morg.Multiply(mat1);
                        GetInner(Document, (entity as vdInsert).Block.Entities, render, InnerEntitiesList, InnerMatrixLists, morg);

                        // Attributes are tested separately because they belong to the insert and
                        // not to its block entities; hidden ones are skipped.
                        foreach (vdAttrib attr in (entity as vdInsert).Attributes)
                        {
                            if (attr.InVisibleMode)
                                continue;
                            if (attr.IsVisible() && render.IsBoundaryClip(entityBox))
                            {
                                // IsClipping works as a hit flag: it is cleared, the figure is
                                // drawn through the select renderer under the current matrix, and
                                // then read.
                                render.IsClipping = false;
                                render.PushMatrix(mat1);
                                attr.Draw(render);
                                render.PopMatrix();

                                if (render.IsClipping)
                                {
                                    // Each hit becomes two one-element arrays at the same index in
                                    // the two lists, so later code always reads element 0 of each.
                                    vdArray<vdFigure> entityArr = new vdArray<vdFigure>();
                                    vdArray<Matrix> matrixArr = new vdArray<Matrix>();
                                    entityArr.AddItem(attr);
                                    matrixArr.AddItem(mat1);
                                    InnerEntitiesList.Add(entityArr);
                                    InnerMatrixLists.Add(matrixArr);
                                }
                            }
                        }
                    }
                }
                else if (entity.IsVisible() && render.IsBoundaryClip(entityBox))
                {
                    render.IsClipping = false;
                    render.PushMatrix(mat1);
                    entity.Draw(render);
                    render.PopMatrix();

                    if (render.IsClipping)
                    {
                        vdArray<vdFigure> entityArr = new vdArray<vdFigure>();
                        vdArray<Matrix> matrixArr = new vdArray<Matrix>();
                        entityArr.AddItem(entity);
                        matrixArr.AddItem(mat1);
                        InnerEntitiesList.Add(entityArr);
                        InnerMatrixLists.Add(matrixArr);
                    }
                }
            }
        }
        /// <summary>
        /// Builds a select renderer whose view is the rectangle between sp and ep, grown by Extent
        /// pixels, and collects every figure drawn inside it together with its matrix.
        /// </summary>
        private void GetInnerEntitiesListsFromPoint(vdDocument Document, vdEntities entities, gPoint sp, gPoint ep, int Extent, out ArrayList InnerEntitiesList, out ArrayList InnerMatrixLists)
        {

            InnerEntitiesList = new ArrayList();
            InnerMatrixLists = new ArrayList();

            // With no entity list given, the background insert is the only root when it exists,
            // otherwise the layout or viewport entities are walked.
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
            gPoint CenterP = gPoint.MidPoint(sp, ep);
            RenderSelect r = new RenderSelect(Document.ActiveActionRender);
            // Width and height are in pixels: for sp (0,0), ep (100,50), pixel size 0.5 and Extent
            // 0, Width is 200 and Height 100, and ViewSize becomes 200 times 0.5, which is 100
            // drawing units.
            r.Width = (int)(Math.Abs(sp.x - ep.x) / Document.ActiveActionRender.PixelSize) + Extent;
            r.Height = (int)(Math.Abs(sp.y - ep.y) / Document.ActiveActionRender.PixelSize) + Extent;
            r.ViewCenter = CenterP;
            r.ViewSize = Math.Max(r.Height, r.Width) * Document.ActiveActionRender.PixelSize;
            // Restricts hits to vdFigure objects.
            r.SelectedObjectType = typeof(vdFigure);
            int number = entities.Count;

            // The walk starts from an identity matrix, so top-level entities are tested in their
            // own coordinates.
            Matrix mat1 = new Matrix();
            mat1.IdentityMatrix();
            GetInner(Document, entities, r, InnerEntitiesList, InnerMatrixLists, mat1);
        }
        /// <summary>
        /// Adds a drag-direction rule on top of the plain window query: a left-to-right drag keeps
        /// only figures inside the rectangle, any other drag keeps every figure it touches.
        /// </summary>
        private void GetInnerEntitiesListsFromPointEx(vdDocument Document , vdEntities entities, gPoint sp, gPoint ep, int Extent, out ArrayList InnerEntitiesList, out ArrayList InnerMatrixLists)
        {
            GetInnerEntitiesListsFromPoint(Document, entities, sp, ep, Extent, out InnerEntitiesList, out InnerMatrixLists);
            // A left-to-right drag means ep.x is greater than sp.x; equal x values count as the
            // touching kind.
            if (ep.x > sp.x)
            {
                Box rectBox = new Box();
                rectBox.AddPoint(sp);
                rectBox.AddPoint(ep);
                for (int i = InnerEntitiesList.Count - 1; i >= 0; i--)
                {
                    vdArray<vdFigure> li1 = InnerEntitiesList[i] as vdArray<vdFigure>;
                    vdArray<Matrix> li2 = InnerMatrixLists[i] as vdArray<Matrix>;
                    if (li1 != null && li1.Count > 0)
                    {
                        vdFigure innerEntity = li1[0];
                        Matrix mat = li2[0];
                        // A clone is moved into drawing space so its box can be compared with the
                        // rectangle without changing the figure itself.
                        vdFigure fig = innerEntity.Clone(Document) as vdFigure;
                        fig.Transformby(mat);
                        // Entries whose moved box fails BoxInBox against the dragged rectangle are
                        // removed; walking backwards keeps both lists aligned.
                        if (!fig.BoundingBox.BoxInBox(rectBox))
                        {
                            InnerEntitiesList.RemoveAt(i);
                            InnerMatrixLists.RemoveAt(i);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears the renderer's section clips and then, when the active render supports them, adds
        /// origin and direction for each section that is enabled and not deleted.
        /// </summary>
        private void SelectSectionClipMatrixes(vdDocument Document, RenderSelect render)
        {
            render.ClearSectionClipMatrixes();
            if (Document.ActiveRender.SupportSectionClips)
            {
                vdArray<Matrix> _matrices = new vdArray<Matrix>();
                foreach (vdSectionClip sect in Document.GetActiveSections())
                {
                    if (!sect.Deleted && sect.Enable)
                    {
                        render.AddSectionClipMatrix(sect.OriginPoint, sect.Direction);
                    }
                }
            }
        }

        /// <summary>
        /// Runs FindAllBox for every recorded template in pick order and returns the same Finded
        /// list, now with Result filled in.
        /// </summary>
        public ArrayList FindAllShapes()
        {
            foreach (Object FindTmp in Finded)
            {
                FindResult fr = FindTmp as FindResult;
                    fr.Result = FindAllBox(fr);
            }
            return Finded;
        }
        /// <summary>
        /// Finds every occurrence of one template and returns their boxes, followed by the boxes of
        /// the mirrored search when Mirrorshap is not null; returns null for an empty template.
        /// </summary>
        private ArrayList FindAllBox(FindResult fr)
        {
            FigureStackItem[] farr = fr.Modalshap;
            if (farr.Length == 0)
                return null;

            FigureStackItem curFigure = null;
            // A line is preferred as the base because it fixes both position and direction in
            // GetConvertMatrix; otherwise item 0 is used.
            foreach (FigureStackItem fig in farr)
            {
                if (fig.mFigure is vdLine)
                {
                    curFigure = fig;
                    break;
                }
            }
            if (curFigure == null)
                curFigure = farr[0];

            // The base is cloned and moved into drawing space, so BrowserFigures compares it with
            // other figures moved the same way.
            vdFigure baseFig = curFigure.mFigure.Clone(curFigure.mFigure.Document) as vdFigure;
            baseFig.Transformby(curFigure.mMatrix);
            // Requires backGroundDoc to be set: its block entities are what is searched, and its
            // ECS matrix is the starting transform.
            browserFigures = new BrowserFigures(baseFig, rectBox, backGroundDoc.Block.Entities, backGroundDoc.ECSMatrix);

            ArrayList findeds = browserFigures.FindAll(backGroundDoc.ECSMatrix);// 查找所有与该匹配图元集相同的图元集。
            ArrayList AllBox = new ArrayList();
            if (bar != null)
            {
                bar.Maximum = findeds.Count;
                bar.Value = 0;
            }
            // The template's box in its picked position, computed once and copied for each
            // candidate.
            Box tmpep = GetBaseFiguresBox(new Matrix(), farr);
            foreach (object ep in findeds)
            {
                // Groups of several figures need each member confirmed; a single figure is
                // accepted once BrowserFigures has matched it.
                if (farr.Length > 1)
                {
                    FigureStackItem currentEnts = ep as FigureStackItem;
                    Box box = new Box(tmpep);
                    Box boX = FindedFigures(currentEnts, curFigure, box, farr);
                    if (boX != null)
                        AllBox.Add(boX);
                }
                else
                {
                    // For one figure, the template box is moved onto the candidate by the
                    // frame-to-frame matrix; the candidate has the base's type, so the matrix is
                    // not null.
                    Matrix mati = GetConvertMatrix(ep as FigureStackItem, curFigure);
                    Box box = new Box(tmpep);
                    box.TransformBy(mati);
                    AllBox.Add(box);
                }

                if (bar != null)
                {
                    bar.Value += 1;
                    bar.Update();
                }
            } //foreach
            // The mirrored search reuses the same candidates, because BrowserFigures compares only
            // values that a flip does not change, such as lengths, radii and text.
            if (fr.Mirrorshap != null)
                AllBox.AddRange(FindMAllBox(fr.Mirrorshap,findeds));
            return AllBox;
        }
        /// <summary>
        /// Does for the mirrored template what FindAllBox does for the template, using the
        /// candidate list given in res instead of browsing again.
        /// </summary>
        private ArrayList FindMAllBox(FigureStackItem[] modal, ArrayList res)
        {
            FigureStackItem[] farr = modal;
            if (farr.Length == 0)
                return null;

            FigureStackItem curFigure = null;
            foreach (FigureStackItem fig in farr)
            {
                if (fig.mFigure is vdLine)
                {
                    curFigure = fig;
                    break;
                }
            }
            if (curFigure == null)
                curFigure = farr[0];

            ArrayList findeds = new ArrayList();
            if (bar != null)
            {
                bar.Maximum = res.Count;
                bar.Value = 0;
            }
            // Box of the mirrored template, copied for each candidate as in FindAllBox.
            Box tmpep = GetBaseFiguresBox(new Matrix(), farr);
            foreach (object ep in res)
            {
                if (farr.Length > 1)
                {
                    FigureStackItem currentEnts = ep as FigureStackItem;
                    Box box = new Box(tmpep);
                    Box boX = FindedFigures(currentEnts, curFigure, box, farr);
                    if (boX != null)
                        findeds.Add(boX);
                }
                else
                {
                    // For a one-figure mirror, the candidate's own bounding box, moved by its
                    // matrix, is the occurrence.
                    Box box = new Box( ((ep as FigureStackItem).mFigure as vdFigure).BoundingBox);
                    box.TransformBy((ep as FigureStackItem).mMatrix);
                    findeds.Add(box);
                }

                if (bar != null)
                {
                    bar.Value += 1;
                    bar.Update();
                }
            } //foreach
            return findeds;
        }

        /// <summary>
        /// Moves the template onto one candidate and returns the box of the matching figures around
        /// it, or null when the types differ or any template figure has no partner.
        /// </summary>
        private Box FindedFigures(FigureStackItem Item, FigureStackItem baseItem, Box box, FigureStackItem[] ModalShape)
        {
            // The matrix carries the template's base frame onto the candidate; null means the two
            // figures have different types.
            Matrix m = GetConvertMatrix(Item, baseItem);
            if (m == null)
                return null;

            box.TransformBy(m);
            // Only figures inside the moved template box, plus a 5-pixel margin, are compared,
            // which keeps the work per candidate small.
            FigureStackItem[] stacklist = GetFiguresByBox(box);

            vdEntities equals = new vdEntities();
            int iequals = 0;
            bool bequal = false;
            // Each template figure is moved into drawing space and then onto the candidate; the
            // first one without an equal figure nearby rejects the candidate.
            foreach (FigureStackItem tmp in ModalShape)
            {
                bequal = false;
                vdFigure tmpfig = tmp.mFigure.Clone(Document) as vdFigure;
                tmpfig.Transformby(tmp.mMatrix);
                tmpfig.Transformby(m);

                foreach (FigureStackItem fime in stacklist)
                {
                    vdFigure ffig = fime.mFigure.Clone(Document) as vdFigure;
                    ffig.Transformby(fime.mMatrix);
                    if (CheckEqual(tmpfig, ffig))
                    {
                        // Stores the matched copy in drawing coordinates, so the returned box
                        // covers what was actually found and not the template's prediction.
                        equals.AddItem(ffig);
                        iequals++;
                        bequal = true;
                        break;
                    }
                }//foreach
                if (bequal == false)
                {
                    return null;
                }
            }//foreach

            if (iequals == ModalShape.Length)
            {
                return equals.GetBoundingBox(true,true);
            }
            else
                return null;
        }
        /// <summary>
        /// Decides whether two figures in drawing coordinates coincide, using the point and length
        /// tolerance Equality and 0.001 radians for angles.
        /// </summary>
        bool CheckEqual(vdFigure tmpfig, vdFigure f2)
        {
            string s1 = null;
            string s2 = null;

            // Text is read from both sides first, because text matches on content alone.
            if (tmpfig is vdText)
            {
                s1 = (tmpfig as vdText).TextString;
            }
            else if (tmpfig is vdMText)
            {
                s1 = GetMTextString(tmpfig as vdMText);
            }
            if (f2 is vdText)
            {
                s2 = (f2 as vdText).TextString;
            }
            else if (f2 is vdMText)
            {
                s2 = GetMTextString(f2 as vdMText);
            }
            // Two texts with the same string match wherever they are; for example, "A1" at two
            // different points still counts as equal.
            if (s1 == s2 && s1 != null)
                return true;
            // Two texts with different strings never match; when only one side is text, the type
            // check below rejects the pair.
            if (s1 != s2 && s1 != null && s2 != null)
                return false;

            // Figures of different types never match, apart from the text case handled above.
            if (!(tmpfig.GetType() == f2.GetType()))
                return false;
            if (f2 is vdLine)
            {
                vdLine l1 = tmpfig as vdLine;
                vdLine l2 = f2 as vdLine;

                // Start matches start and end matches end, so the same line stored in reverse
                // direction does not match.
                return l1.StartPoint.AreEqual(l2.StartPoint, Equality) && l1.EndPoint.AreEqual(l2.EndPoint, Equality);
            }
            else if (f2 is vdAttrib)
            {
                vdAttrib l1 = tmpfig as vdAttrib;
                vdAttrib l2 = f2 as vdAttrib;
                return l1.TextString == l2.TextString;
            }
            else if (f2 is vdText)
            {
                vdText l1 = tmpfig as vdText;
                vdText l2 = f2 as vdText;
                return l1.TextString == l2.TextString;
            }
            else if (f2 is vdMText)
            {
                vdMText l1 = tmpfig as vdMText;
                vdMText l2 = f2 as vdMText;
                return GetMTextString(l1) == GetMTextString(l2);
            }
            else if (f2 is vdArc)
            {
                vdArc l1 = tmpfig as vdArc;
                vdArc l2 = f2 as vdArc;
                // Angles are compared after FixAngle, and a difference close to 2π is also
                // accepted, so a start angle just above 0 matches one just below 2π.
                return l1.Center.AreEqual(l2.Center, Equality) &&
                    (Math.Abs(Globals.FixAngle(l1.StartAngle - l2.StartAngle)) < 0.001 ||
                    Math.Abs(Globals.FixAngle(l1.StartAngle - l2.StartAngle) - Math.PI * 2) < 0.001) &&

                    (Math.Abs(Globals.FixAngle(l1.EndAngle - l2.EndAngle)) < 0.001 ||
                     Math.Abs(Globals.FixAngle(l1.EndAngle - l2.EndAngle) - Math.PI * 2) < 0.001) &&
                    Math.Abs(l1.Radius - l2.Radius) < Equality;
            }
            else if (f2 is vdPolyline)
            {
                vdPolyline l1 = tmpfig as vdPolyline;
                vdPolyline l2 = f2 as vdPolyline;

                // Polylines need the same vertex count and each vertex close to the vertex at the
                // same index, so a reversed vertex order does not match.
                if (!(l1.VertexList.Count == l2.VertexList.Count))
                    return false;
                for (int i = 0; i < l1.VertexList.Count; i++)
                {
                    if (!l1.VertexList[i].AreEqual(l2.VertexList[i], Equality))
                        return false;
                }
                return true;
            }
            else if (f2 is vdRect)
            {
                vdRect l1 = tmpfig as vdRect;
                vdRect l2 = f2 as vdRect;
                // Rectangles need a close insertion point, width and height, and a rotation within
                // 0.001 radians; for example, widths 20 and 22.5 differ by 2.5 and pass with a
                // tolerance of 3.
                return l1.InsertionPoint.AreEqual(l2.InsertionPoint, Equality) && Math.Abs(l1.Height - l2.Height) < Equality &&
                    Math.Abs(l1.Width - l2.Width) < Equality && Math.Abs(l1.Rotation - l2.Rotation) < 0.001;
            }
            else if (f2 is vdCircle)
            {
                vdCircle l1 = tmpfig as vdCircle;
                vdCircle l2 = f2 as vdCircle;
                return l1.Center.AreEqual(l2.Center, Equality) && Math.Abs(l1.Radius - l2.Radius) < Equality;
            }
            else if (f2 is vdInsert)
            {
                vdInsert l1 = tmpfig as vdInsert;
                vdInsert l2 = f2 as vdInsert;
                // Inserts match only when they refer to the same block object and have a close
                // insertion point and rotation.
                return l1.Block == l2.Block && l1.InsertionPoint.AreEqual(l2.InsertionPoint, Equality) &&
                Math.Abs(l1.Rotation - l2.Rotation) < 0.001;
            }
            else if (f2 is vdEllipse)
            {
                vdEllipse l1 = tmpfig as vdEllipse;
                vdEllipse l2 = f2 as vdEllipse;
                return Math.Abs(l1.MajorAngle - l2.MajorAngle) < 0.001 &&
                    Math.Abs(l1.MajorLength - l2.MajorLength) < Equality &&
                    Math.Abs(l1.MinorLength - l2.MinorLength) < Equality &&
                    l1.Center.AreEqual(l2.Center, Equality);
            }
            else
            {
                // Any other type matches when the two figures meet in at least two points.
                gPoints gp = new gPoints();
                if (tmpfig.IntersectWith(f2, VdConstInters.VdIntOnBothOperands, gp))
                {
                    if (gp.Count >= 2)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Same comparison as CheckEqual, and also reports through istxtSame when the figures
        /// matched only because their text is equal.
        /// </summary>
        bool CheckEqual2(vdFigure tmpfig, vdFigure f2, out bool istxtSame)
        {
            istxtSame = false;
            string s1 = null;
            string s2 = null;

            if (tmpfig is vdText)
            {
                s1 = (tmpfig as vdText).TextString;
            }
            else if (tmpfig is vdMText)
            {
                s1 = GetMTextString(tmpfig as vdMText);
            }
            if (f2 is vdText)
            {
                s2 = (f2 as vdText).TextString;
            }
            else if (f2 is vdMText)
            {
                s2 = GetMTextString(f2 as vdMText);
            }
            // This is the only path that sets istxtSame; text figures matched in the type branches
            // below leave it false.
            if (s1 == s2 && s1 != null)
            {
                istxtSame = true;
                return true;
            }
            if (s1 != s2 && s1 != null && s2 != null)
                return false;

            if (!(tmpfig.GetType() == f2.GetType()))
                return false;
            if (f2 is vdLine)
            {
                vdLine l1 = tmpfig as vdLine;
                vdLine l2 = f2 as vdLine;

                return l1.StartPoint.AreEqual(l2.StartPoint, Equality) && l1.EndPoint.AreEqual(l2.EndPoint, Equality);
            }
            else if (f2 is vdAttrib)
            {
                vdAttrib l1 = tmpfig as vdAttrib;
                vdAttrib l2 = f2 as vdAttrib;
                return l1.TextString == l2.TextString;
            }
            else if (f2 is vdText)
            {
                vdText l1 = tmpfig as vdText;
                vdText l2 = f2 as vdText;
                return l1.TextString == l2.TextString;
            }
            else if (f2 is vdMText)
            {
                vdMText l1 = tmpfig as vdMText;
                vdMText l2 = f2 as vdMText;
                return GetMTextString(l1) == GetMTextString(l2);
            }
            else if (f2 is vdArc)
            {
                vdArc l1 = tmpfig as vdArc;
                vdArc l2 = f2 as vdArc;
                return l1.Center.AreEqual(l2.Center, Equality) &&
                    (Math.Abs(Globals.FixAngle(l1.StartAngle - l2.StartAngle)) < 0.001 ||
                    Math.Abs(Globals.FixAngle(l1.StartAngle - l2.StartAngle) - Math.PI * 2) < 0.001) &&

                    (Math.Abs(Globals.FixAngle(l1.EndAngle - l2.EndAngle)) < 0.001 ||
                     Math.Abs(Globals.FixAngle(l1.EndAngle - l2.EndAngle) - Math.PI * 2) < 0.001) &&
                    Math.Abs(l1.Radius - l2.Radius) < Equality;
            }
            else if (f2 is vdPolyline)
            {
                vdPolyline l1 = tmpfig as vdPolyline;
                vdPolyline l2 = f2 as vdPolyline;

                if (!(l1.VertexList.Count == l2.VertexList.Count))
                    return false;
                for (int i = 0; i < l1.VertexList.Count; i++)
                {
                    if (!l1.VertexList[i].AreEqual(l2.VertexList[i], Equality))
                        return false;
                }
                return true;
            }
            else if (f2 is vdRect)
            {
                vdRect l1 = tmpfig as vdRect;
                vdRect l2 = f2 as vdRect;
                return l1.InsertionPoint.AreEqual(l2.InsertionPoint, Equality) && Math.Abs(l1.Height - l2.Height) < Equality &&
                    Math.Abs(l1.Width - l2.Width) < Equality && Math.Abs(l1.Rotation - l2.Rotation) < 0.001;
            }
            else if (f2 is vdCircle)
            {
                vdCircle l1 = tmpfig as vdCircle;
                vdCircle l2 = f2 as vdCircle;
                return l1.Center.AreEqual(l2.Center, Equality) && Math.Abs(l1.Radius - l2.Radius) < Equality;
            }
            else if (f2 is vdInsert)
            {
                vdInsert l1 = tmpfig as vdInsert;
                vdInsert l2 = f2 as vdInsert;
                return l1.Block == l2.Block && l1.InsertionPoint.AreEqual(l2.InsertionPoint, Equality) &&
                Math.Abs(l1.Rotation - l2.Rotation) < 0.001;
            }
            else if (f2 is vdEllipse)
            {
                vdEllipse l1 = tmpfig as vdEllipse;
                vdEllipse l2 = f2 as vdEllipse;
                return Math.Abs(l1.MajorAngle - l2.MajorAngle) < 0.001 &&
                    Math.Abs(l1.MajorLength - l2.MajorLength) < Equality &&
                    Math.Abs(l1.MinorLength - l2.MinorLength) < Equality &&
                    l1.Center.AreEqual(l2.Center, Equality);
            }
            else
            {
                gPoints gp = new gPoints();
                if (tmpfig.IntersectWith(f2, VdConstInters.VdIntOnBothOperands, gp))
                {
                    if (gp.Count >= 2)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Returns the drawing-space box of the template moved by mat, with extra room added when
        /// it contains text.
        /// </summary>
        private Box GetBaseFiguresBox(Matrix mat, FigureStackItem[] ModalShape)
        {
            vdEntities fig = new vdEntities();
            vdEntities txt = new vdEntities();
            foreach (FigureStackItem Item in ModalShape)
            {
                vdFigure cur = Item.mFigure.Clone(Document) as vdFigure;
                cur.Transformby(Item.mMatrix);
                cur.Transformby(mat);

                // Only vdText goes to the text list; vdMText and every other type add to the main
                // box directly.
                if (cur is vdText)
                    txt.AddItem(cur);
                else
                    fig.AddItem(cur);
            }
            Box baseFigBox = fig.GetBoundingBox(true,true);
            // With text present, the main box is widened by half the sum of its width and height
            // before the text box is added; for a 40 by 20 box, that is AddWidth(30).
            if (txt.Count > 0)
                baseFigBox.AddWidth((baseFigBox.Width + baseFigBox.Height) / 2);
            baseFigBox.AddBox(txt.GetBoundingBox(true, true)); 
            return baseFigBox;
        }
        /// <summary>
        /// Lists every figure the select renderer finds inside the box, reached through the
        /// background insert when it is set, as figure and matrix pairs.
        /// </summary>
        private FigureStackItem[] GetFiguresByBox(Box box)
        {
            ArrayList InnerEntitiesList;
            ArrayList InnerMatrixLists;

            // The corners are passed as lower right and upper left; the window query uses their
            // midpoint and absolute differences, so it covers the whole box.
            GetInnerEntitiesListsFromPoint(Document, null, box.LowerRight, box.UpperLeft, 5, out InnerEntitiesList, out InnerMatrixLists);

            // Each entry from GetInner holds exactly one figure, so every slot of the array is
            // filled.
            FigureStackItem[] stacklist = new FigureStackItem[InnerEntitiesList.Count];
            for (int i = 0; i < InnerEntitiesList.Count; i++)
            {
                vdArray<vdFigure> li1 = InnerEntitiesList[i] as vdArray<vdFigure>;
                vdArray<Matrix> li2 = InnerMatrixLists[i] as vdArray<Matrix>;
                if (li1 != null && li1.Count > 0)
                {
                    stacklist[i] = new FigureStackItem(li1[0], li2[0]);
                }
            }//foreach

            return stacklist;
        }
        /// <summary>
        /// Returns the matrix that moves the frame of modalItem onto the frame of curFigure, or
        /// null when their figure types differ.
        /// </summary>
        private Matrix GetConvertMatrix(FigureStackItem curFigure, FigureStackItem modalItem)
        {
            // A null result here is what FindedFigures and CheckAreEqualMirror use to skip figures
            // of a different type.
            if (!(modalItem.mFigure.GetType() == curFigure.mFigure.GetType()))
                return null;
            vdFigure modal = modalItem.mFigure.Clone(Document) as vdFigure;
            modal.Transformby(modalItem.mMatrix);

            vdFigure cur = curFigure.mFigure.Clone(Document) as vdFigure;
            cur.Transformby(curFigure.mMatrix);
            Matrix m1 = new Matrix();
            Matrix m2 = new Matrix();

            #region set sc
            // Each type gives its frame as a rotation about Z plus a translation to an anchor
            // point; the line uses its start point and its start-to-end direction.
            if (cur is vdLine)
            {
                vdLine l1 = modal as vdLine;
                vdLine l2 = cur as vdLine;
                m1.RotateZMatrix(l1.StartPoint.GetAngle(l1.EndPoint));
                m1.TranslateMatrix(l1.StartPoint);

                m2.RotateZMatrix(l2.StartPoint.GetAngle(l2.EndPoint));
                m2.TranslateMatrix(l2.StartPoint);
            }
            if (cur is vdText)
            {
                vdText l1 = modal as vdText;
                vdText l2 = cur as vdText;
                m1.RotateZMatrix(l1.Rotation);
                m1.TranslateMatrix(l1.InsertionPoint);

                m2.RotateZMatrix(l2.Rotation);
                m2.TranslateMatrix(l2.InsertionPoint);
            }
            if (cur is vdMText)
            {
                vdMText l1 = modal as vdMText;
                vdMText l2 = cur as vdMText;
                m1.RotateZMatrix(l1.Rotation);
                m1.TranslateMatrix(l1.InsertionPoint);

                m2.RotateZMatrix(l2.Rotation);
                m2.TranslateMatrix(l2.InsertionPoint);
            }

            // Arcs use their start angle and centre as the frame.
            if (cur is vdArc)
            {
                vdArc l1 = modal as vdArc;
                vdArc l2 = cur as vdArc;
                double dangle1 = l1.EndAngle - l1.StartAngle;
                while (dangle1 > Math.PI * 2)
                    dangle1 -= Math.PI * 2;
                while (dangle1 < 0)
                    dangle1 += Math.PI * 2;
                double dangle2 = l2.EndAngle - l2.StartAngle;
                while (dangle2 > Math.PI * 2)
                    dangle2 -= Math.PI * 2;
                while (dangle2 < 0)
                    dangle2 += Math.PI * 2;
                    m1.RotateZMatrix(l1.StartAngle);
                    m1.TranslateMatrix(l1.Center);

                    m2.RotateZMatrix(l2.StartAngle);
                    m2.TranslateMatrix(l2.Center);
            }
            // Polylines use the direction of their first segment, folded into the range 0 to 2π,
            // and their first vertex, so at least two vertices are needed.
            if (cur is vdPolyline)
            {
                vdPolyline l1 = modal as vdPolyline;
                vdPolyline l2 = cur as vdPolyline;
                    double dangle1 = l1.VertexList[0].GetAngle(l1.VertexList[1]);
                    while (dangle1 > Math.PI * 2)
                        dangle1 -= Math.PI * 2;
                    while (dangle1 < 0)
                        dangle1 += Math.PI * 2;
                    m1.RotateZMatrix(dangle1);
                    m1.TranslateMatrix(l1.VertexList[0]);

                    dangle1 = l2.VertexList[0].GetAngle(l2.VertexList[1]);
                    while (dangle1 > Math.PI * 2)
                        dangle1 -= Math.PI * 2;
                    while (dangle1 < 0)
                        dangle1 += Math.PI * 2;
                    m2.RotateZMatrix(dangle1);
                    m2.TranslateMatrix(l2.VertexList[0]);
            }
            if (cur is vdRect)
            {
                vdRect l1 = modal as vdRect;
                vdRect l2 = cur as vdRect;
                m1.RotateZMatrix(l1.Rotation);
                m1.TranslateMatrix(l1.InsertionPoint);

                m2.RotateZMatrix(l2.Rotation);
                m2.TranslateMatrix(l2.InsertionPoint);
            }
            // Circles give only a translation, so with a circle as base the template is moved
            // without rotation.
            if (cur is vdCircle)
            {
                vdCircle l1 = modal as vdCircle;
                vdCircle l2 = cur as vdCircle;
                m1.TranslateMatrix(l1.Center);

                m2.TranslateMatrix(l2.Center);
            }
            if (cur is vdEllipse)
            {
                vdEllipse l1 = modal as vdEllipse;
                vdEllipse l2 = cur as vdEllipse;
                m1.RotateZMatrix(l1.MajorAngle);
                m1.TranslateMatrix(l1.Center);

                m2.RotateZMatrix(l2.MajorAngle);
                m2.TranslateMatrix(l2.Center);
            }
            #endregion

            // The inverse of the template frame followed by the candidate frame: a template line
            // (0,0)-(10,0) and a candidate (100,50)-(100,60) give a matrix that sends (10,0) to
            // (100,60).
            Matrix mat = (Matrix)m1.Clone();
            mat.Invert();
            mat.Multiply( m2);

            return mat;
        }
        /// <summary>
        /// Concatenates, in order, the strings of the vdText pieces that the exploded MText
        /// produces; pieces of other types add nothing.
        /// </summary>
        public static string GetMTextString(vdMText mtext)
        {
            string result = "";
            vdEntities exploded = mtext.Explode();
            foreach (vdFigure item in exploded)
            {
                if (item is vdText)
                    result += (item as vdText).TextString;
            }
            return result;
        }

        /// <summary>
        /// Shared tolerance, in drawing units, for point distances, lengths and radii in the
        /// comparisons above; public static, so changing it affects every later search.
        /// </summary>
        public static double Equality = 3.0;


        /// <summary>
        /// Walks the background block recursively and collects every figure that resembles one base
        /// figure in values unchanged by moving and turning, keeping the matrix that placed it.
        /// </summary>
        class BrowserFigures
        {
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
            vdFigure baseFig;
            Box rectEntities = null;
            vdEntities bkEntities;

            FigureStackItem curFig = null;
            bool findcurfig = false;
            /// <summary>
            /// Stores the base figure, the optional limit box and the block entities; the transform
            /// is passed again to FindAll.
            /// </summary>
            public BrowserFigures(vdFigure BaseFig, Box RectEntities, vdEntities BKEntities, Matrix mat)
            {
                this.baseFig = BaseFig;
                this.rectEntities = RectEntities;
                this.bkEntities = BKEntities;
            }
            /// <summary>
            /// The tolerance comes from ShapeRecognize.Equality and not from the field in
            /// RecoNumbs.
            /// </summary>
            double Equality = ShapeRecognize.Equality;
            public ArrayList FindAll(Matrix mat)
            {

                return BrowserAllFig(bkEntities, mat);

            }
            /// <summary>
            /// Returns a FigureStackItem for each match, holding the original figure together with
            /// the accumulated matrix, found in insert attributes and at every nesting level of the
            /// blocks.
            /// </summary>
            private ArrayList BrowserAllFig(vdEntities entities, Matrix mat)
            {
                ArrayList ar = new ArrayList();
                foreach (vdFigure fig in entities)
                {
                    // Non-insert figures are kept only when the midpoint of their moved box lies
                    // in the limit; inserts themselves are never filtered, so their contents are
                    // still searched.
                    if (rectEntities != null && !(fig is vdInsert))
                    {
                        Box figbox = new Box(fig.BoundingBox);
                        figbox.TransformBy(mat);

                        if (!rectEntities.PointInBox(figbox.MidPoint))
                        {
                            continue;
                        }
                    }
                    // Visible attributes are compared using the outer matrix, and a match stores
                    // the attribute with that same matrix.
                    if (fig is vdInsert && (fig as vdInsert).Attributes.Count > 0)
                    {
                        foreach (vdAttrib att in (fig as vdInsert).Attributes)
                        {
                            if (att.InVisibleMode)
                                continue;
                            vdFigure fig1 = att.Clone(fig.Document) as vdFigure;
                            fig1.Transformby(mat);
                            if (CheckEqual(baseFig, fig1))
                            {
                                ar.Add(new FigureStackItem(att, mat));
                            }


                        }
                    }
                    // Inserts are searched again inside their block, with the matrix that includes
                    // the insert, so nested occurrences carry a full drawing-space matrix.
                    if (fig is vdInsert)
                    {
                        vdInsert f1 = fig as vdInsert;
                        Matrix m = (Matrix)f1.ECSMatrix.Clone();
                        m.Multiply(mat);
                        ArrayList findLst = BrowserAllFig(f1.Block.Entities, m);
                        if (findLst.Count != 0)
                            ar.AddRange(findLst);
                    }
                    else
                    {
                        // Comparison works on a moved clone, but the stored item keeps the
                        // original figure and matrix so later steps can move it again themselves.
                        vdFigure fig1 = fig.Clone(fig.Document) as vdFigure;
                        
                        fig1.Transformby(mat);
                        if (CheckEqual(baseFig, fig1))
                        {
                            ar.Add(new FigureStackItem(fig, mat));
                        }
                    }


                }
                return ar;
            }

            /// <summary>
            /// Compares properties unchanged by rotation and translation: lengths, radii, sizes and
            /// text. Arcs compare their span folded into the range 0 to 2π, using 0.001 radians as the
            /// tolerance. Polylines need the same vertex count, at least two vertices, and close
            /// length and area. Any other type never matches.
            /// </summary>
            bool CheckEqual(vdFigure baseFigure, vdFigure fig)
            {
                if (!(fig.GetType() == baseFigure.GetType()))
                    return false;
                // Lines match on length only, so a line of length 10 matches one of 12.9 in any
                // position and direction when the tolerance is 3.
                if (fig is vdLine)
                {
                    vdLine l1 = baseFigure as vdLine;
                    vdLine l2 = fig as vdLine;
                    return Math.Abs(l1.Length() - l2.Length()) < Equality;
                }
                else if (fig is vdText)
                {
                    vdText l1 = baseFigure as vdText;
                    vdText l2 = fig as vdText;
                    return l1.TextString == l2.TextString;
                }
                else if (fig is vdMText)
                {
                    vdMText l1 = baseFigure as vdMText;
                    vdMText l2 = fig as vdMText;
                    return GetMTextString(l1) == GetMTextString(l2);
                }
                else if (fig is vdArc)
                {
                    vdArc l1 = baseFigure as vdArc;
                    vdArc l2 = fig as vdArc;
                    // Span example: start 6.109 and end 0.1745 radians give -5.934, which becomes
                    // 0.349 after adding 2π, so an arc that crosses angle zero still compares
                    // correctly.
                    double dangle1 = l1.EndAngle - l1.StartAngle;
                    while (dangle1 > Math.PI * 2)
                        dangle1 -= Math.PI * 2;
                    while (dangle1 < 0)
                        dangle1 += Math.PI * 2;
                    double dangle2 = l2.EndAngle - l2.StartAngle;
                    while (dangle2 > Math.PI * 2)
                        dangle2 -= Math.PI * 2;
                    while (dangle2 < 0)
                        dangle2 += Math.PI * 2;
                    return Math.Abs(dangle1 - dangle2) < 0.001 &&
                        Math.Abs(l1.Radius - l2.Radius) < Equality;
                }
                else if (fig is vdPolyline)
                {
                    vdPolyline l1 = baseFigure as vdPolyline;
                    vdPolyline l2 = fig as vdPolyline;
                    return l1.VertexList.Count == l2.VertexList.Count && l1.VertexList.Count > 1 &&
                        Math.Abs(l1.Length() - l2.Length()) < Equality && Math.Abs(l1.VertexList.Area() - l2.VertexList.Area()) < Equality;
                }
                else if (fig is vdRect)
                {
                    vdRect l1 = baseFigure as vdRect;
                    vdRect l2 = fig as vdRect;
                    // Rotation is not compared, so a rectangle turned by any angle still matches
                    // when its width and height are close.
                    return Math.Abs(l1.Height - l2.Height) < Equality &&
                        Math.Abs(l1.Width - l2.Width) < Equality;
                }
                else if (fig is vdCircle)
                {
                    vdCircle l1 = baseFigure as vdCircle;
                    vdCircle l2 = fig as vdCircle;
                    return Math.Abs(l1.Radius - l2.Radius) < Equality;
                }
                else if (fig is vdEllipse)
                {
                    vdEllipse l1 = baseFigure as vdEllipse;
                    vdEllipse l2 = fig as vdEllipse;
                    return Math.Abs(l2.MajorLength - l1.MajorLength) < Equality
                        && Math.Abs(l2.MinorLength - l1.MinorLength) < Equality;
                }
                else
                    return false;
            }
        }
    }
}
