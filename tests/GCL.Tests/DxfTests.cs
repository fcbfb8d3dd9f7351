/*
 * Checks DXF reading and writing with small DXF texts held as pipe-separated code and value pairs.
 * Most tests write such a text into a fresh temporary folder and load it with vdDXFopen. Many then
 * save it with vdDXFSAVE at a chosen ExternalFileVersion and load the saved file again before
 * checking the entities. Read fails the test if loading fails; One requires exactly one figure of
 * an exact type on a given layer; At compares x and y. Some tests also scan the saved file two
 * lines at a time, as group code and value, to count markers. Every test deletes its folder in
 * finally.
 */
using System;
using System.IO;
using System.Linq;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using talveRia;
using Xunit;

namespace GCL.Tests
{
    /// <summary>DXF files read and written through talveRia, on the engine stand-in.</summary>
    public class DxfTests
    {
        /// <summary>Two layers, a block of a line and a circle, and a line, a closed polyline with a bulge, a circle, an arc, a text and an insert.</summary>
        private const string Plan =
            "0|SECTION|2|HEADER|9|$ACADVER|1|AC1015|0|ENDSEC|0|SECTION|2|TABLES|0|TABLE|2|LAYER|70|2" +
            "|0|LAYER|2|WALL|70|0|62|1|6|CONTINUOUS|0|LAYER|2|PIPE|70|0|62|5|6|CONTINUOUS|0|ENDTAB|0|ENDSEC" +
            "|0|SECTION|2|BLOCKS|0|BLOCK|8|0|2|VALVE|70|0|10|0|20|0|30|0|3|VALVE" +
            "|0|LINE|8|0|10|-5|20|0|30|0|11|5|21|0|31|0|0|CIRCLE|8|0|10|0|20|0|30|0|40|2.5|0|ENDBLK|8|0|0|ENDSEC" +
            "|0|SECTION|2|ENTITIES|0|LINE|8|WALL|10|0|20|0|30|0|11|100|21|50|31|0" +
            "|0|LWPOLYLINE|8|PIPE|90|3|70|1|10|0|20|0|42|0.5|10|40|20|0|10|40|20|30" +
            "|0|CIRCLE|8|WALL|10|200|20|100|30|0|40|25|0|ARC|8|PIPE|10|10|20|20|30|0|40|15|50|30|51|120" +
            "|0|TEXT|8|WALL|10|5|20|-10|30|0|40|2.5|1|Room 101" +
            "|0|INSERT|8|PIPE|2|VALVE|10|50|20|60|30|0|41|2|42|2|43|1|50|90|0|ENDSEC|0|EOF";

        private static vdDocument Read(string file)
        {
            // A new document for every read, so nothing carries over from an earlier load or save.
            vdDocument doc = new vdDocument();
            Assert.True(new vdDXFopen().LoadDXF(doc, file));
            return doc;
        }

        private static T One<T>(vdDocument doc, string layer) where T : vdFigure
        {
            // Matches the exact runtime type, not just OfType, so subclasses of T are not counted;
            // Assert.Single fails on zero figures or on several.
            T f = Assert.Single(doc.Model.Entities.OfType<T>().Where(e => e.GetType() == typeof(T)));
            // The layer name is compared without regard to case, so a layer read back as "wall"
            // still matches WALL.
            Assert.Equal(layer, f.Layer.Name, StringComparer.OrdinalIgnoreCase);
            return f;
        }

        private static void At(double x, double y, gPoint p)
        {
            // Only x and y are compared, to six decimal places; z is not checked.
            Assert.Equal(x, p.x, 6);
            Assert.Equal(y, p.y, 6);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("DXF2000")]
        [InlineData("DXF12")]
        public void PlanReadsAndRoundTrips(string version)
        {
            // A GUID in "N" form gives each run its own folder, so concurrent runs do not share
            // files.
            string dir = Path.Combine(Path.GetTempPath(), "dxf" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "plan.dxf");
                // Every pipe becomes CRLF and a final CRLF is added, so each group code and each
                // value sits on its own line as DXF text requires.
                File.WriteAllText(file, Plan.Replace("|", "\r\n") + "\r\n");
                vdDocument doc = Read(file);
                // A null version checks only the read; the other cases also save at that version
                // and reload the saved file before the same checks.
                if (version != null)
                {
                    doc.FileProperties.ExternalFileVersion = version;
                    string saved = Path.Combine(dir, "saved.dxf");
                    Assert.True(new vdDXFSAVE().SaveDXF(doc, saved));
                    // Lines are trimmed because group codes may be written padded with spaces, and
                    // the comparisons below use bare codes.
                    string[] l = File.ReadAllLines(saved).Select(s => s.Trim()).ToArray();
                    int follows = 0, seqends = 0;   // every entity flagged 66 = 1 ends with one SEQEND, and no other does
                    // Steps two lines at a time, treating even indexes as group codes and odd
                    // indexes as their values.
                    for (int i = 0; i + 1 < l.Length; i += 2)
                    {
                        if (l[i] == "66" && l[i + 1] == "1") follows++;
                        if (l[i] == "0" && l[i + 1] == "SEQEND") seqends++;
                    }
                    Assert.Equal(follows, seqends);
                    doc = Read(saved);
                }

                // The layers' group 62 colours 1 and 5 come back as ColorIndex 0 and 4; for both
                // layers the index read is one less than the value in the file.
                Assert.Equal(0, doc.Layers.FindName("WALL").PenColor.ColorIndex);
                Assert.Equal(4, doc.Layers.FindName("PIPE").PenColor.ColorIndex);
                // Six entities: the block's line and circle belong to the block, not to the model.
                Assert.Equal(6, doc.Model.Entities.Count);

                vdLine line = One<vdLine>(doc, "WALL");
                At(0, 0, line.StartPoint);
                At(100, 50, line.EndPoint);

                vdPolyline pl = One<vdPolyline>(doc, "PIPE");
                // Group 70 with value 1 on the LWPOLYLINE marks it closed.
                Assert.True(pl.Flag.HasFlag(MiviTro.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE));
                Assert.Equal(3, pl.VertexList.Count);
                At(0, 0, pl.VertexList[0]);
                // The group 42 value 0.5 follows the first vertex, so the bulge belongs to vertex
                // 0.
                Assert.Equal(0.5, pl.VertexList[0].Bulge, 6);
                At(40, 0, pl.VertexList[1]);
                At(40, 30, pl.VertexList[2]);

                vdCircle circle = One<vdCircle>(doc, "WALL");
                At(200, 100, circle.Center);
                Assert.Equal(25, circle.Radius, 6);

                vdArc arc = One<vdArc>(doc, "PIPE");
                At(10, 20, arc.Center);
                Assert.Equal(15, arc.Radius, 6);
                // DXF arc angles are in degrees: 30 becomes π/6 and 120 becomes 2π/3 radians.
                Assert.Equal(Math.PI / 6, arc.StartAngle, 6);
                Assert.Equal(Math.PI * 2 / 3, arc.EndAngle, 6);

                vdText text = One<vdText>(doc, "WALL");
                Assert.Equal("Room 101", text.TextString);
                At(5, -10, text.InsertionPoint);
                Assert.Equal(2.5, text.Height, 6);

                vdInsert ins = One<vdInsert>(doc, "PIPE");
                Assert.Equal("VALVE", ins.Block.Name, StringComparer.OrdinalIgnoreCase);
                At(50, 60, ins.InsertionPoint);
                Assert.Equal(2, ins.Xscale, 6);
                // The insert's rotation of 90 degrees is read as π/2.
                Assert.Equal(Math.PI / 2, ins.Rotation, 6);
                Assert.Equal(2, ins.Block.Entities.Count);
                // The block contents are read unscaled: the line ends at (5,0) and the circle
                // keeps radius 2.5, whatever scale the insert has.
                At(5, 0, ins.Block.Entities.OfType<vdLine>().Single().EndPoint);
                Assert.Equal(2.5, ins.Block.Entities.OfType<vdCircle>().Single().Radius, 6);
            }
            finally
            {
                // A recursive delete also removes the saved file.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EllipseSavedAsDxf12ComesBackAsItsOutline()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dxf" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "ellipse.dxf");
                // A full ellipse centred at (10,20) with major axis vector (8,0) and ratio 0.5, so
                // semi-axes 8 and 4, running through parameters 0 to 2π.
                File.WriteAllText(file, ("0|SECTION|2|HEADER|9|$ACADVER|1|AC1015|0|ENDSEC|0|SECTION|2|ENTITIES" +
                    "|0|ELLIPSE|8|0|10|10|20|20|30|0|11|8|21|0|31|0|40|0.5|41|0|42|6.283185307179586|0|ENDSEC|0|EOF").Replace("|", "\r\n") + "\r\n");
                vdDocument doc = Read(file);
                // The ellipse is saved at DXF12; the test expects it to come back as a polyline.
                doc.FileProperties.ExternalFileVersion = "DXF12";
                string saved = Path.Combine(dir, "saved.dxf");
                Assert.True(new vdDXFSAVE().SaveDXF(doc, saved));
                vdPolyline pl = One<vdPolyline>(Read(saved), "0");
                // More than four vertices, so the outline is traced and not reduced to a box.
                Assert.True(pl.VertexList.Count > 4);
                // Every vertex lies on the ellipse within six decimals; for example (18,20) gives
                // 1 + 0 = 1.
                Assert.All(pl.VertexList, v => Assert.Equal(1, Math.Pow((v.x - 10) / 8, 2) + Math.Pow((v.y - 20) / 4, 2), 6));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MTextAttachmentSetsJustificationAndRoundTrips()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dxf" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "mtext.dxf");
                // Group 71 attachment points 1, 5 and 9 are top-left, middle-centre and
                // bottom-right, and each text names the justification it should get.
                File.WriteAllText(file, ("0|SECTION|2|HEADER|9|$ACADVER|1|AC1015|0|ENDSEC|0|SECTION|2|TABLES|0|TABLE|2|STYLE|70|1" +
                    "|0|STYLE|2|STANDARD|70|0|40|0|41|1|50|0|71|0|42|2.5|3|txt|0|ENDTAB|0|ENDSEC|0|SECTION|2|ENTITIES" +
                    "|0|MTEXT|8|0|10|0|20|0|30|0|40|2.5|41|50|71|1|1|TL|0|MTEXT|8|0|10|0|20|0|30|0|40|2.5|41|50|71|5|1|MC" +
                    "|0|MTEXT|8|0|10|0|20|0|30|0|40|2.5|41|50|71|9|1|BR|0|ENDSEC|0|EOF").Replace("|", "\r\n") + "\r\n");
                vdDocument doc = Read(file);
                // Pass 0 checks the texts as read; pass 1 saves at DXF2000, reloads and repeats
                // the same checks.
                for (int pass = 0; pass < 2; pass++)
                {
                    if (pass == 1)
                    {
                        doc.FileProperties.ExternalFileVersion = "DXF2000";
                        string saved = Path.Combine(dir, "saved.dxf");
                        Assert.True(new vdDXFSAVE().SaveDXF(doc, saved));
                        doc = Read(saved);
                    }
                    vdMText[] m = doc.Model.Entities.OfType<vdMText>().ToArray();
                    Assert.Equal(3, m.Length);
                    // Each text is found by its string, so the order of entities in the file does
                    // not matter.
                    vdMText tl = m.Single(t => t.TextString == "TL"), mc = m.Single(t => t.TextString == "MC"), br = m.Single(t => t.TextString == "BR");
                    Assert.Equal(MiviTro.Professional.Constants.VdConstHorJust.Left, tl.HorJustify);
                    Assert.Equal(MiviTro.Professional.Constants.VdConstVerJust.Top, tl.VerJustify);
                    Assert.Equal(MiviTro.Professional.Constants.VdConstHorJust.Center, mc.HorJustify);
                    Assert.Equal(MiviTro.Professional.Constants.VdConstVerJust.Middle, mc.VerJustify);
                    Assert.Equal(MiviTro.Professional.Constants.VdConstHorJust.Right, br.HorJustify);
                    Assert.Equal(MiviTro.Professional.Constants.VdConstVerJust.Bottom, br.VerJustify);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AcadXPropertyLeavesAcadRegistered()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dxf" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "plan.dxf");
                File.WriteAllText(file, Plan.Replace("|", "\r\n") + "\r\n");
                vdDocument doc = Read(file);
                // The line gets an XProperty named ACAD before saving, while the writer also has
                // its own ACAD application entry.
                One<vdLine>(doc, "WALL").XProperties.Add("ACAD").PropValue = "x";
                doc.FileProperties.ExternalFileVersion = "DXF2000";
                string saved = Path.Combine(dir, "saved.dxf");
                Assert.True(new vdDXFSAVE().SaveDXF(doc, saved));
                string[] l = File.ReadAllLines(saved).Select(s => s.Trim()).ToArray();
                int acad = 0;
                for (int i = 0; i + 1 < l.Length; i += 2)
                {
                    // Only APPID records are examined; the scan skips code and value pairs until
                    // group 2, which holds the application name.
                    if (l[i] != "0" || l[i + 1] != "APPID") continue;
                    int j = i + 2;
                    while (l[j] != "2") j += 2;
                    if (l[j + 1] == "ACAD") acad++;
                }
                // Exactly one ACAD application entry is written: it is neither missing nor
                // duplicated.
                Assert.Equal(1, acad);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void HatchSplineEdgeWithoutWeightsKeepsItsPoints()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dxf" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "hatch.dxf");
                // A solid hatch with one boundary path of two edges: a degree-3 spline with knots
                // 0,0,0,0,1,1,1,1 and four control points but no weights, then a line from (40,0)
                // back to (0,0).
                File.WriteAllText(file, ("0|SECTION|2|HEADER|9|$ACADVER|1|AC1015|0|ENDSEC|0|SECTION|2|ENTITIES" +
                    "|0|HATCH|8|0|10|0|20|0|30|0|210|0|220|0|230|1|2|SOLID|70|1|71|0|91|1|92|1|93|2" +
                    "|72|4|94|3|73|0|74|0|95|8|96|4|40|0|40|0|40|0|40|0|40|1|40|1|40|1|40|1|10|0|20|0|10|10|20|20|10|30|20|20|10|40|20|0" +
                    "|72|1|10|40|20|0|11|0|21|0|97|0|75|0|76|1|98|0|0|ENDSEC|0|EOF").Replace("|", "\r\n") + "\r\n");
                vdPolyhatch hatch = One<vdPolyhatch>(Read(file), "0");
                // The path must come back as a single loop of two curves.
                vdCurves loop = Assert.Single(hatch.PolyCurves);
                Assert.Equal(2, loop.Count);
                // The spline edge is returned as a vdPolyline whose vertices are the four control
                // points exactly as written.
                vdPolyline spline = Assert.IsType<vdPolyline>(loop[0]);
                Assert.Equal(4, spline.VertexList.Count);
                At(0, 0, spline.VertexList[0]);
                At(10, 20, spline.VertexList[1]);
                At(30, 20, spline.VertexList[2]);
                At(40, 0, spline.VertexList[3]);
                vdLine line = Assert.IsType<vdLine>(loop[1]);
                At(40, 0, line.StartPoint);
                At(0, 0, line.EndPoint);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void HatchOfARectangleRoundTrips()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dxf" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                vdDocument doc = new vdDocument();
                vdPolyhatch hatch = new vdPolyhatch();
                // The hatch is attached to the document and given its defaults before its
                // properties are set, as Add does in the renderer tests.
                hatch.SetUnRegisterDocument(doc);
                hatch.setDocumentDefaults();
                hatch.HatchProperties = new vdHatchProperties();
                hatch.HatchProperties.FillMode = MiviTro.Professional.Constants.VdConstFill.VdFillModeSolid;
                vdCurves loop = new vdCurves();
                // A rectangle with insertion (10,20), width 30 and height 15, so its corners are
                // (10,20), (40,20), (40,35) and (10,35).
                loop.AddItem(new vdRect { InsertionPoint = new gPoint(10, 20, 0), Width = 30, Height = 15 });
                hatch.PolyCurves.AddItem(loop);
                doc.Model.Entities.AddItem(hatch);
                doc.FileProperties.ExternalFileVersion = "DXF2000";
                string saved = Path.Combine(dir, "saved.dxf");
                Assert.True(new vdDXFSAVE().SaveDXF(doc, saved));
                // After the save and reload the rectangle is a polyline, the only curve in the
                // only loop, with its corners starting at the insertion point and running
                // counterclockwise.
                vdPolyline pl = Assert.IsType<vdPolyline>(Assert.Single(Assert.Single(One<vdPolyhatch>(Read(saved), "0").PolyCurves)));
                At(10, 20, pl.VertexList[0]);
                At(40, 20, pl.VertexList[1]);
                At(40, 35, pl.VertexList[2]);
                At(10, 35, pl.VertexList[3]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
