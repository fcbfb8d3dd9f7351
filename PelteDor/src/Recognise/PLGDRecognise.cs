/*
 * Builds sprinkler pipes from an externally referenced drawing, sizing each pipe by how many heads
 * it feeds. CreatPLGD reads the size table from the dialog, has the user pick a pipe line, a
 * sprinkler head and an inlet point, collects all same-layer pipe segments and all matching heads
 * in host coordinates, and hands them to PipeNet. PipeNet splits the segments into a graph of
 * nodes and edges, attaches heads to nearby nodes, grows a breadth-first tree from the inlet and
 * counts the heads downstream of each edge. Each reached edge is drawn with the component of the
 * smallest table row that covers its count, and the count is written at its midpoint as red text
 * kept in aideTexts until ClearAideLine removes it. ShowForm has to run first, because the table
 * and height are read from its window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;
using CGCLDataService;
using PelteDor.Story;

namespace PelteDor.Recognise
{
    /// <summary>
    /// 喷淋管识别：拾取底图中的喷淋管线和喷头，指定进水点后沿管网计算每段管道下游的喷头数，
    /// 按窗口表格（喷头数 → 喷淋管构件）选管径生成管道，并在各段中点标注喷头数（辅助标注）。
    /// </summary>
    public class PLGDRecognise
    {
        /// <summary>
        /// 管线端点、交点视为同一结点的距离
        /// </summary>
        private const double m_NodeTol = 10;
        /// <summary>
        /// 喷头连到最近管网结点的最大距离
        /// </summary>
        private const double m_HeadTol = 500;

        private MiviTroBaseControl vDraw = null;
        private ManualDrawEntity manualDrawEntity = null;
        private CadOperate cadOperate = null;
        private GCLDataSet userData = null;
        private frmPLGDRec frmPLGD = null;
        /// <summary>
        /// Labels added by the last run, kept so ClearAideLine removes exactly those entities.
        /// </summary>
        private List<vdText> aideTexts = new List<vdText>();

        public PLGDRecognise(MiviTroBaseControl vdraw, ManualDrawEntity mDraw, CadOperate cadOp, GCLDataSet data)
        {
            vDraw = vdraw;
            manualDrawEntity = mDraw;
            cadOperate = cadOp;
            userData = data;
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowForm()
        {
            // The window is reused while open and rebuilt only after it has been closed and
            // disposed.
            if (frmPLGD == null || frmPLGD.IsDisposed)
                frmPLGD = new frmPLGDRec(this, userData);
            frmPLGD.Show();
        }

        /// <summary>
        /// 生成喷淋管
        /// </summary>
        public void CreatPLGD()
        {
            // 表格：喷头数（升序）及对应构件
            List<KeyValuePair<int, GCLDataSet.UBaseDataRow>> sizes = GetSizeTable();
            // Null means a row lacked a count or a component; the message has already been shown.
            if (sizes == null) return;

            vdDocument refDoc;
            Matrix bkMatrix;
            cadOperate.ShowText("提示:请选择底图中的喷淋管线");
            vdFigure pipe = PickRefFigure(out refDoc, out bkMatrix, false);
            // Only lines and polylines count as pipes, since the graph needs straight segments.
            if (pipe == null || !(pipe is vdLine || pipe is vdPolyline))
            {
                cadOperate.ShowText("");
                MessageBox.Show("请选择底图中的喷淋管线！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Every line and polyline on the picked pipe's layer becomes segments, not just the
            // one picked.
            List<gPoint[]> segments = GetPipeSegments(refDoc, pipe, bkMatrix);

            cadOperate.ShowText("提示:请选择底图中的喷头");
            vdDocument headDoc;
            Matrix headMatrix;
            vdFigure head = PickRefFigure(out headDoc, out headMatrix, true);
            // The head must come from the same reference document as the pipe.
            if (head == null || headDoc != refDoc)
            {
                cadOperate.ShowText("");
                MessageBox.Show("请选择底图中的喷头！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            List<gPoint> heads = GetHeadPoints(refDoc, head, bkMatrix);

            cadOperate.ShowText("提示:请指定进水点");
            gPoint inlet;
            // The inlet need not lie on a pipe; PipeNet roots the tree at the node nearest to it.
            StatusCode sc = vDraw.ActiveDocument.ActionUtility.getUserPoint(out inlet);
            cadOperate.ShowText("");
            if (sc != StatusCode.Success) return;

            PipeNet net = new PipeNet(segments, heads, inlet);
            double height = 0;
            // TryParse leaves 0 when the text is not a number, so the pipes then go at elevation
            // zero.
            double.TryParse(frmPLGD.CombHeight.Text, out height);
            // Labels from an earlier run are removed before new ones are added.
            ClearAideLine();
            vDraw.ActiveDocument.UndoHistory.PushEnable(true);
            // The pipes and their labels are added between these markers so they share one undo
            // group.
            vDraw.ActiveDocument.CommandAction.Undo("begin");
            foreach (PipeNet.Edge edge in net.Edges)
            {
                if (edge.Heads < 0) continue;   // 与进水点不连通的管段
                // The first row in ascending order whose count is at least the edge's count wins,
                // and the largest row is the fallback; with rows 2, 5 and 10, an edge feeding 3
                // heads gets row 5, one feeding 12 gets row 10 and one feeding 0 gets row 2.
                GCLDataSet.UBaseDataRow row = sizes[sizes.Count - 1].Value;
                foreach (KeyValuePair<int, GCLDataSet.UBaseDataRow> size in sizes)
                {
                    if (size.Key >= edge.Heads) { row = size.Value; break; }
                }
                gPoints pts = new gPoints();
                // PipeNet's points are flat (z 0), so the height from the form is applied here.
                pts.Add(new gPoint(edge.Start.x, edge.Start.y, height));
                pts.Add(new gPoint(edge.End.x, edge.End.y, height));
                manualDrawEntity.InsertBaseLine(pts, row);
                AddAideText(edge, height);
            }
            vDraw.ActiveDocument.CommandAction.Undo("end");
            vDraw.ActiveDocument.UndoHistory.PopEnable();
            vDraw.Redraw();
            // The count reported is every matching head found, including heads too far from any
            // pipe to be counted on an edge.
            MessageBox.Show("完成识别！共" + heads.Count.ToString() + "个喷头。", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 清除辅助标注
        /// </summary>
        public void ClearAideLine()
        {
            foreach (vdText txt in aideTexts)
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(txt);
            aideTexts.Clear();
            vDraw.Redraw();
        }

        /// <summary>
        /// 表格中的喷头数和构件，按喷头数升序；有未配构件的行时提示并返回null
        /// </summary>
        private List<KeyValuePair<int, GCLDataSet.UBaseDataRow>> GetSizeTable()
        {
            List<KeyValuePair<int, GCLDataSet.UBaseDataRow>> sizes = new List<KeyValuePair<int, GCLDataSet.UBaseDataRow>>();
            // Reading starts at row 1, so row 0 is never read as data; the same index numbers the
            // warning.
            for (int i = 1; i < frmPLGD.Grid.Rows.Count; i++)
            {
                int numb;
                string compId = frmPLGD.Grid.GetDataString(i, "CompID");
                // An empty CompID gives no match; otherwise the component is looked up by ID and
                // the first matching row is used.
                GCLDataSet.UBaseDataRow[] rows = compId == "" ? new GCLDataSet.UBaseDataRow[0] : (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("ID=" + compId);
                // A missing integer count or a missing component stops the whole run.
                if (!int.TryParse(frmPLGD.Grid.GetDataString(i, "Numb"), out numb) || rows.Length == 0)
                {
                    MessageBox.Show("请为第" + i.ToString() + "行配置喷淋管！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return null;
                }
                sizes.Add(new KeyValuePair<int, GCLDataSet.UBaseDataRow>(numb, rows[0]));
            }
            // Ascending order lets CreatPLGD take the first row that covers a count; rows with
            // equal counts keep no guaranteed order, since List.Sort is not stable.
            sizes.Sort(delegate(KeyValuePair<int, GCLDataSet.UBaseDataRow> a, KeyValuePair<int, GCLDataSet.UBaseDataRow> b) { return a.Key.CompareTo(b.Key); });
            return sizes;
        }

        /// <summary>
        /// 拾取底图（外部参照）中的实体；asBlock时取所在的块参照
        /// </summary>
        private vdFigure PickRefFigure(out vdDocument refDoc, out Matrix bkMatrix, bool asBlock)
        {
            refDoc = null;
            // Both outputs are null on every early return.
            bkMatrix = null;
            gPoint pt;
            if (vDraw.ActiveDocument.ActionUtility.getUserPoint(out pt) != StatusCode.Success) return null;
            vdArray<vdFigure> Figures;
            vdArray<Matrix> Matrixs;
            vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null, vDraw.ActiveDocument.ActiveActionRender.View2PixelI(pt), vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, out Figures, out Matrixs, false);
            // At least two entries are needed: the entity hit and the outer insert of the
            // reference that holds it.
            if (Figures.Count < 2 || !(Figures[Figures.Count - 1] is vdInsert)) return null;
            vdInsert xref = (vdInsert)Figures[Figures.Count - 1];
            refDoc = xref.Block.ExternalReference;
            if (refDoc == null) return null;
            bkMatrix = xref.ECSMatrix;
            // 最后一项是底图本身，其前一项是底图中最外层的实体
            if (asBlock && Figures.Count > 2 && Figures[Figures.Count - 2] is vdInsert)
                return Figures[Figures.Count - 2];
            // Without asBlock, or when the entity directly inside the reference is not an insert,
            // the innermost hit is returned; GetHeadPoints then matches such a head by type and
            // layer.
            return Figures[0];
        }

        /// <summary>
        /// 与所拾取管线同图层的直线和多段线各段，已转到主图坐标
        /// </summary>
        private List<gPoint[]> GetPipeSegments(vdDocument refDoc, vdFigure pipe, Matrix bkMatrix)
        {
            List<gPoint[]> segments = new List<gPoint[]>();
            foreach (vdFigure figure in refDoc.ActionLayout.Entities)
            {
                // Layers are compared as objects; arcs on that layer are left out.
                if (figure.Layer != pipe.Layer || !(figure is vdLine || figure is vdPolyline)) continue;
                vdFigure clone = (vdFigure)figure.Clone(vDraw.ActiveDocument);
                // Each clone is moved into host coordinates, so every segment shares one
                // coordinate system with the inlet point.
                clone.Transformby(bkMatrix);
                if (clone is vdLine)
                {
                    segments.Add(new gPoint[] { ((vdLine)clone).StartPoint, ((vdLine)clone).EndPoint });
                }
                else
                {
                    Vertexes vertexes = ((vdPolyline)clone).VertexList;
                    // A polyline with n vertices gives n-1 straight segments; vertex bulges are
                    // not read, so arc segments become chords.
                    for (int i = 0; i < vertexes.Count - 1; i++)
                        segments.Add(new gPoint[] { vertexes[i], vertexes[i + 1] });
                }
            }
            return segments;
        }

        /// <summary>
        /// 与所拾取喷头相同的块参照（或同类型同图层的实体）的中心点，已转到主图坐标
        /// </summary>
        private List<gPoint> GetHeadPoints(vdDocument refDoc, vdFigure head, Matrix bkMatrix)
        {
            List<gPoint> heads = new List<gPoint>();
            foreach (vdFigure figure in refDoc.ActionLayout.Entities)
            {
                // Block references match by block, anything else by entity type name and layer.
                bool same = head is vdInsert
                    ? figure is vdInsert && ((vdInsert)figure).Block == ((vdInsert)head).Block
                    : figure._TypeName == head._TypeName && figure.Layer == head.Layer;
                if (!same) continue;
                Box box = new Box(figure.BoundingBox);
                box.TransformBy(bkMatrix);
                // A head's position is the centre of its bounding box after the move into host
                // coordinates.
                heads.Add(box.MidPoint);
            }
            return heads;
        }

        private void AddAideText(PipeNet.Edge edge, double height)
        {
            vdText txt = new vdText();
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(txt);
            txt.SetUnRegisterDocument(vDraw.ActiveDocument);
            txt.InitializeProperties();
            txt.setDocumentDefaults();
            // The label sits at the midpoint of the edge, at the pipe height.
            txt.InsertionPoint = new gPoint((edge.Start.x + edge.End.x) / 2, (edge.Start.y + edge.End.y) / 2, height);
            // Text height comes from a global setting, not from the drawing.
            txt.Height = WelmeDex.GGlobal.TextHeight;
            txt.TextString = edge.Heads.ToString();
            txt.PenColor = new vdColor(Color.Red);
            txt.Update();
            aideTexts.Add(txt);
        }

        /// <summary>
        /// 管网：管段在端点、T接点和交叉点处断开，从进水点出发成树，
        /// 每段的Heads为其下游喷头数（不连通的段为-1）
        /// </summary>
        public class PipeNet
        {
            /// <summary>
            /// Start and End are the cut points on the source segment; From and To are the node
            /// indices those points snapped to, and Heads stays -1 until the edge is reached from
            /// the inlet.
            /// </summary>
            public class Edge
            {
                public gPoint Start;
                public gPoint End;
                public int From;
                public int To;
                public int Heads = -1;
            }

            /// <summary>
            /// A new point within m_NodeTol of an existing node reuses that node, so shared ends
            /// and crossings join the graph.
            /// </summary>
            private List<gPoint> nodes = new List<gPoint>();
            public List<Edge> Edges = new List<Edge>();

            public PipeNet(List<gPoint[]> segments, List<gPoint> heads, gPoint inlet)
            {
                // 1. 各段上的断点：本段端点、落在本段上的其它段端点、与其它段的交点
                foreach (gPoint[] seg in segments)
                {
                    // Cut positions are parameters along the segment; 0 and 1 keep its own ends.
                    List<double> cuts = new List<double>();
                    cuts.Add(0);
                    cuts.Add(1);
                    foreach (gPoint[] other in segments)
                    {
                        // Only the same array is skipped, so a second segment with equal
                        // coordinates still counts as another one.
                        if (other == seg) continue;
                        // Another segment's end lying on this one is a T-junction; a crossing of
                        // the interiors is a cross joint.
                        AddCut(cuts, seg, Param(seg, other[0]));
                        AddCut(cuts, seg, Param(seg, other[1]));
                        AddCut(cuts, seg, Cross(seg, other));
                    }
                    // Sorted cuts give consecutive pieces; a repeated cut makes a zero-length
                    // piece that the length test drops.
                    cuts.Sort();
                    for (int i = 0; i < cuts.Count - 1; i++)
                    {
                        gPoint a = At(seg, cuts[i]);
                        gPoint b = At(seg, cuts[i + 1]);
                        // Pieces shorter than the tolerance are dropped; cuts at 0.5 and 0.502 on
                        // a 1000-long segment give a 2-unit piece.
                        if (gPoint.Distance2D(a, b) < m_NodeTol) continue;
                        Edge edge = new Edge();
                        edge.Start = a;
                        edge.End = b;
                        edge.From = NodeOf(a);
                        edge.To = NodeOf(b);
                        // Both ends snapping to one node would form a loop on a single node, so
                        // the piece is skipped.
                        if (edge.From != edge.To) Edges.Add(edge);
                    }
                }
                // No edges means no nodes, so every count and every later index step is skipped.
                if (nodes.Count == 0) return;

                // 2. 喷头归到最近的结点
                int[] nodeHeads = new int[nodes.Count];
                foreach (gPoint head in heads)
                {
                    int near = Nearest(head);
                    // A head farther than m_HeadTol from its nearest node is counted on no edge.
                    if (gPoint.Distance2D(head, nodes[near]) <= m_HeadTol) nodeHeads[near]++;
                }

                // 3. 从最近进水点的结点广度优先成树，再自下而上累计喷头数
                int[] parentEdge = new int[nodes.Count];
                bool[] visited = new bool[nodes.Count];
                List<int> order = new List<int>();
                // The root is the node nearest the inlet at any distance.
                int root = Nearest(inlet);
                visited[root] = true;
                parentEdge[root] = -1;
                order.Add(root);
                // The order list doubles as the breadth-first queue and grows while it is read;
                // each pass scans all edges.
                for (int k = 0; k < order.Count; k++)
                {
                    int n = order[k];
                    for (int e = 0; e < Edges.Count; e++)
                    {
                        int next = Edges[e].From == n ? Edges[e].To : (Edges[e].To == n ? Edges[e].From : -1);
                        // The first edge that reaches a node becomes its tree edge; later edges to
                        // it are left for the loop pass.
                        if (next < 0 || visited[next]) continue;
                        visited[next] = true;
                        parentEdge[next] = e;
                        order.Add(next);
                    }
                }
                int[] subHeads = (int[])nodeHeads.Clone();
                // Walking the order backwards visits each node after all of its descendants; the
                // loop stops before k = 0 because the root has no parent edge. With inlet A, then
                // B, then C, two heads at B and one at C, edge B-C gets 1 and edge A-B gets 3.
                for (int k = order.Count - 1; k > 0; k--)
                {
                    int n = order[k];
                    Edge edge = Edges[parentEdge[n]];
                    edge.Heads = subHeads[n];
                    subHeads[edge.From == n ? edge.To : edge.From] += subHeads[n];
                }
                // 成环的管段（两端都已在树中）按两端较小的下游喷头数计
                foreach (Edge edge in Edges)
                {
                    // Edges whose ends are both reached but not in the tree close loops; edges not
                    // reached keep -1 and CreatPLGD skips them.
                    if (edge.Heads < 0 && visited[edge.From] && visited[edge.To])
                        edge.Heads = Math.Min(subHeads[edge.From], subHeads[edge.To]);
                }
            }

            private static gPoint At(gPoint[] seg, double t)
            {
                // Points are linear interpolations with z fixed at 0.
                return new gPoint(seg[0].x + (seg[1].x - seg[0].x) * t, seg[0].y + (seg[1].y - seg[0].y) * t, 0);
            }

            /// <summary>
            /// 点在段上的位置参数（0..1）；不在段上时为-1
            /// </summary>
            private static double Param(gPoint[] seg, gPoint p)
            {
                double dx = seg[1].x - seg[0].x, dy = seg[1].y - seg[0].y;
                double len2 = dx * dx + dy * dy;
                // A zero-length segment has no position parameter.
                if (len2 == 0) return -1;
                // Projects p onto the line through the segment; with segment (0,0)-(100,0) and p
                // at (30,5), t is 0.3 and the 5-unit gap is within tolerance, so 0.3 is returned.
                double t = ((p.x - seg[0].x) * dx + (p.y - seg[0].y) * dy) / len2;
                if (t < 0 || t > 1) return -1;
                return gPoint.Distance2D(At(seg, t), p) <= m_NodeTol ? t : -1;
            }

            /// <summary>
            /// 两段交点在seg上的位置参数；不相交时为-1
            /// </summary>
            private static double Cross(gPoint[] seg, gPoint[] other)
            {
                double rx = seg[1].x - seg[0].x, ry = seg[1].y - seg[0].y;
                double sx = other[1].x - other[0].x, sy = other[1].y - other[0].y;
                // Parallel and collinear segments give a near-zero denominator and no crossing;
                // collinear contact is still caught by the endpoint tests.
                double den = rx * sy - ry * sx;
                if (Math.Abs(den) < 1e-9) return -1;
                double qx = other[0].x - seg[0].x, qy = other[0].y - seg[0].y;
                double t = (qx * sy - qy * sx) / den;
                double u = (qx * ry - qy * rx) / den;
                // t is the position on seg and u the position on other; both must lie within 0..1.
                return t >= 0 && t <= 1 && u >= 0 && u <= 1 ? t : -1;
            }

            private static void AddCut(List<double> cuts, gPoint[] seg, double t)
            {
                // Ends are already present as 0 and 1, so only interior cuts are added, and -1 is
                // ignored.
                if (t > 0 && t < 1) cuts.Add(t);
            }

            private int Nearest(gPoint p)
            {
                // Starts from node 0, so callers must ensure the list is not empty, as the
                // constructor's early return does.
                int near = 0;
                for (int i = 1; i < nodes.Count; i++)
                {
                    if (gPoint.Distance2D(p, nodes[i]) < gPoint.Distance2D(p, nodes[near])) near = i;
                }
                return near;
            }

            private int NodeOf(gPoint p)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    // Takes the first node within tolerance, not necessarily the closest one.
                    if (gPoint.Distance2D(p, nodes[i]) < m_NodeTol) return i;
                }
                nodes.Add(p);
                return nodes.Count - 1;
            }
        }
    }
}
