/*
 * Writes DXF group-code records for hatch pattern data, POINT entities and polyface meshes,
 * passing each code and value to AddRecord, so the order of the calls is the order of the codes in
 * the output. addpattern emits the pattern type, angle, scale, pattern definition lines and a seed
 * point for a hatch. The entity writers come in pairs: one uses addcommonproperties with subclass
 * names, and the "12" form uses addcommonproperties12. The polyface writers emit a POLYLINE
 * header, one VERTEX per point, one face-record VERTEX per five-entry group of FaceList and a
 * closing SEQEND, taking new handles from MainDoc for each sub-record.
 */
using System;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using MiviTro.DrawElements;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes the pattern part of a hatch for the given pattern name and hatch properties.
        /// Three kinds are told apart by name: SOLID (code 76 = 1), _USER (76 = 0) and any other
        /// name (76 = 2).
        /// </summary>
        private void addpattern(string name, vdHatchProperties myhatch)
        {
            Matrix mx=new Matrix();
            // Upper-casing makes the name tests case-insensitive, so "solid" or "_user" take the
            // same branches as their upper-case forms.
            name = name.ToUpper();
            AddRecord(75, "0");//hatch odd parity
            //FLAG76
            if (name == "SOLID")
                AddRecord(76, "1");
            else if (name == "_USER")
                AddRecord(76, "0");
            else
                AddRecord(76, "2");

            // SOLID writes no angle, scale or definition lines and goes straight to the seed point
            // at the end.
            if (name != "SOLID")
            {
                // HatchAngle is in radians and is written in degrees; for example 0.5236 gives
                // about 30.
                double myangle = myhatch.HatchAngle * 180 / 3.1415926535898; // degrees
                AddRecord(52, myangle);
                AddRecord(41, myhatch.HatchScale);

                // For _USER the fill mode selects a fixed set of lines. Each case rotates a fixed
                // offset vector about Z by HatchAngle, then writes 77 (double flag), 78 (line
                // count) and, per line, 53 angle, 43/44 base point at the origin, 45/46 the
                // rotated offset and 79 with zero dashes, which gives continuous lines.
                if (name == "_USER")
                { // User defined
                    switch (myhatch.FillMode)
                    {
                        // One line at a written angle of 45 degrees. Only the offset vector is
                        // turned by HatchAngle; with HatchAngle 0 it is written unchanged.
                        case VdConstFill.VdFillModeHatchBDiagonal:
                            mx = new Matrix();
                            mx.RotateZMatrix(myhatch.HatchAngle);
                            gPoint mgepoint = new gPoint(-0.219938493220264003, 0.21993849322026301, 0);
                            mgepoint = mx.Transform(mgepoint);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 45);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, mgepoint.x);
                            AddRecord(46, mgepoint.y);
                            AddRecord(79, "0");
                            break;
                        // Cross writes two lines, at 0 and 90 degrees, with double flag 1. Their
                        // offsets (0, d) and (-d, 0) are both turned by the same matrix.
                        case VdConstFill.VdFillModeHatchCross:
                            mx = new Matrix();
                            mx.RotateZMatrix(myhatch.HatchAngle);
                            gPoint mgepoint1 = new gPoint(0, 0.31103999999999998, 0);
                            mgepoint1 = mx.Transform(mgepoint1);

                            AddRecord(77, "1");
                            AddRecord(78, "2");
                            AddRecord(53, 0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, mgepoint1.x);
                            AddRecord(46, mgepoint1.y);
                            AddRecord(79, "0");
                            mgepoint1 = new gPoint(-0.31103999999999998, 0, 0);
                            mgepoint1 = mx.Transform(mgepoint1);
                            AddRecord(53, 90);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, mgepoint1.x);
                            AddRecord(46, mgepoint1.y);
                            AddRecord(79, "0");
                            break;
                        // Two diagonal lines at 45 and 135 degrees, each with an offset
                        // perpendicular to its own direction.
                        case VdConstFill.VdFillModeHatchDiagCross:
                            mx = new Matrix();
                            mx.RotateZMatrix(myhatch.HatchAngle);
                            gPoint mgepoint3 = new gPoint(-0.219938493220264003, 0.21993849322026301, 0);
                            mgepoint3 = mx.Transform(mgepoint3);
                            AddRecord(77, "1");
                            AddRecord(78, "2");
                            AddRecord(53, 45);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, mgepoint3.x);
                            AddRecord(46, mgepoint3.y);
                            // The second offset reuses mx, so both lines are rotated by the same
                            // HatchAngle.
                            mgepoint3 = new gPoint(-0.21993849322026301, -0.219938493220264003, 0);
                            mgepoint3 = mx.Transform(mgepoint3);
                            AddRecord(79, "0");
                            AddRecord(53, 135);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, mgepoint3.x);
                            AddRecord(46, mgepoint3.y);
                            AddRecord(79, "0");
                            break;
                        // A single line at 135 degrees, with its offset rotated like the other
                        // cases.
                        case VdConstFill.VdFillModeHatchFDiagonal:
                            mx = new Matrix();
                            mx.RotateZMatrix(myhatch.HatchAngle);
                            gPoint mgepoint2 = new gPoint(-0.21993849322026202, -0.219938493220265002, 0);
                            mgepoint2 = mx.Transform(mgepoint2);

                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 135);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, mgepoint2.x);
                            AddRecord(46, mgepoint2.y);
                            AddRecord(79, "0");
                            break;
                        // A single 0-degree line. Its offset points straight up before rotation.
                        case VdConstFill.VdFillModeHatchHorizontal:
                            mx = new Matrix();
                            mx.RotateZMatrix(myhatch.HatchAngle);
                            mgepoint2 = new gPoint(0, 0.31103999999999998, 0);
                            mgepoint2 = mx.Transform(mgepoint2);

                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 0);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, mgepoint2.x);
                            AddRecord(46, mgepoint2.y);
                            AddRecord(79, "0");
                            break;
                        // A single 90-degree line. Its offset points left before rotation.
                        case VdConstFill.VdFillModeHatchVertical:
                            mx = new Matrix();
                            mx.RotateZMatrix(myhatch.HatchAngle);
                            mgepoint2 = new gPoint(-0.31103999999999998, -1.1e-15, 0);
                            mgepoint2 = mx.Transform(mgepoint2);

                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 90);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, mgepoint2.x);
                            AddRecord(46, mgepoint2.y);
                            AddRecord(79, "0");
                            break;
                        // Image, and any mode not listed, writes no 77/78 or line records, so only
                        // 52 and 41 come before the seed point.
                        case VdConstFill.VdFillModeImage:
                            break;

                        // Here the line angle in code 53 follows HatchAngle itself instead of a
                        // fixed value. For example, HatchAngle π/6 writes 30 for both 52 and 53.
                        case VdConstFill.VdFillModeSingleHatch:
                            mx = new Matrix();
                            mx.RotateZMatrix(myhatch.HatchAngle);
                            gPoint pnt = new gPoint(-1.638304088577984, 1.1471528727020921, 0);
                            pnt = mx.Transform(pnt);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            myangle = myhatch.HatchAngle * 180 / 3.1415926535898;
                            AddRecord(53, myangle);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, pnt.x);
                            AddRecord(46, pnt.y);
                            AddRecord(79, "0");
                            break;
                        // Two lines, the first at HatchAngle and the second 90 degrees more. Their
                        // offsets (0, 1) and (-1, 0) are rotated by HatchAngle. With HatchAngle 0
                        // this writes angles 0 and 90 and the offsets unchanged.
                        case VdConstFill.VdFillModeDoubleHatch:
                            mx = new Matrix();
                            mx.RotateZMatrix(myhatch.HatchAngle);
                            gPoint pnt1 = new gPoint(0, 1, 0);
                            pnt1 = mx.Transform(pnt1);
                            AddRecord(77, "1");
                            AddRecord(78, "2");
                            myangle = myhatch.HatchAngle * 180 / 3.1415926535898;
                            AddRecord(53, myangle);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, pnt1.x);
                            AddRecord(46, pnt1.y);
                            AddRecord(79, "0");
                            pnt1 = new gPoint(-1, 0, 0);
                            pnt1 = mx.Transform(pnt1);
                            myangle = myhatch.HatchAngle * 180 / 3.1415926535898 + 90;
                            AddRecord(53, myangle);
                            AddRecord(43, 0);
                            AddRecord(44, 0);
                            AddRecord(45, pnt1.x);
                            AddRecord(46, pnt1.y);
                            AddRecord(79, "0");
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Named pattern branch: definition lines come from the hatch's own pattern
                    // object, not from a fixed table.
                    int isdouble = (myhatch.FillMode == VdConstFill.VdFillModeDoubleHatch) ? 1 : 0;
                    // Only the Pattern fill mode writes definition lines here. Other fill modes
                    // with a custom name write only 52 and 41.
                    if (myhatch.FillMode == VdConstFill.VdFillModePattern)
                    {
                        int patternCount = myhatch.HatchPattern.PatternLines.Count;
                        AddRecord(77, isdouble.ToString());
                        // Code 78 carries the number of PatternLines, so a reader knows how many
                        // line groups follow; the loop writes exactly that many.
                        AddRecord(78, patternCount.ToString());
                        foreach (grPatternLine gln in myhatch.HatchPattern.PatternLines)
                        {
                            Matrix pm = new Matrix();
                            pm.RotateZMatrix(gln.Angle);
                            // The offset is copied into a new point and written as 45/46 without
                            // rotation.
                            gPoint origin = new gPoint(gln.Offset);
                            // Each line's angle is converted from radians to degrees the same way
                            // as the overall hatch angle.
                            double myang = gln.Angle * 180 / 3.1415926535898;
                            AddRecord(53, myang);
                            // The base point comes from the line's Origin; only x and y are
                            // written.
                            AddRecord(43, gln.Origin.x);
                            AddRecord(44, gln.Origin.y);
                            AddRecord(45, origin.x);
                            AddRecord(46, origin.y);
                            // When there are dashes, code 79 carries their count, followed by one
                            // 49 record per dash length. A null or empty list writes 79 = 0, which
                            // means a continuous line.
                            if (gln.Dashes != null && gln.Dashes.Count != 0)
                            {
                                AddRecord(79, gln.Dashes.Count.ToString());
                                foreach (double dd in gln.Dashes)
                                    AddRecord(49, dd);
                            }
                            else
                                AddRecord(79, "0");
                        }
                    }
                }
            }
            // Every pattern, SOLID included, ends with exactly one seed point (98 = 1) placed at
            // 0,0.
            AddRecord(98, "1");
            AddRecord(10, 0d);
            AddRecord(20, 0d);
        }

        /// <summary>
        /// Writes a POINT entity. The entity is cast with "as", so a figure that is not a vdPoint
        /// gives null and fails with NullReferenceException once InsertionPoint is read.
        /// </summary>
        private void AddPoint(vdFigure entity, string owner, bool add67)
        {
            vdPoint mypoint = entity as vdPoint;
            AddRecord(0, "POINT");
            addcommonproperties(mypoint, owner, "AcDbPoint", add67, "");
            gPoint pnt = mypoint.InsertionPoint;
            // The insertion point goes out as 10/20/30, with z included.
            AddRecord(10, pnt.x);
            AddRecord(20, pnt.y);
            AddRecord(30, pnt.z);

            Vector vec = mypoint.ExtrusionVector;
            // The extrusion is written only when it differs from (0,0,1). For example, (0,0,1) is
            // omitted and readers use the default, while (0,0,-1) is written.
            if (vec.x != 0 || vec.y != 0 || vec.z != 1)
            {
                AddRecord(210, vec.x);

                AddRecord(220, vec.y);

                AddRecord(230, vec.z);
            }
            // Optional trailing data: XProperties only when there are any, URL/tooltip when either
            // one is non-empty, and extra parameters when the label is non-empty or the pen width
            // is not zero.
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0)
                AddVDEXTRAPARAM(entity, owner, add67);

        }
        /// <summary>
        /// Same records as AddPoint. The difference is that the common properties go through
        /// addcommonproperties12, which takes no subclass name or extra string.
        /// </summary>
        private void AddPoint12(vdFigure entity, string owner, bool add67)
        {
            vdPoint mypoint = entity as vdPoint;
            AddRecord(0, "POINT");
            addcommonproperties12(mypoint, owner, add67);
            gPoint pnt = mypoint.InsertionPoint;
            AddRecord(10, pnt.x);
            AddRecord(20, pnt.y);
            AddRecord(30, pnt.z);

            Vector vec = mypoint.ExtrusionVector;
            if (vec.x != 0 || vec.y != 0 || vec.z != 1)
            {
                AddRecord(210, vec.x);

                AddRecord(220, vec.y);

                AddRecord(230, vec.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0)
                AddVDEXTRAPARAM(entity, owner, add67);

        }

        /// <summary>
        /// Writes a polyface mesh as a POLYLINE followed by a vertex sequence. When VertexList is
        /// empty nothing at all is written, even if FaceList has entries.
        /// </summary>
        private void AddPolyface(vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdPolyface spline = entity as MiviTro.Professional.vdFigures.vdPolyface;
            MiviTro.Geometry.gPoints vertlist = spline.VertexList;
            MiviTro.Geometry.Int32Array vindexlist = spline.FaceList;
            if (vertlist.Count != 0)
            {
                // The header's elevation is taken from the first vertex's z, while its x and y are
                // written as zero.
                double startz = vertlist[0].z;
                //Polyline header.
                AddRecord(0, "POLYLINE");
                addcommonproperties(spline, owner, "AcDbPolyFaceMesh", add67, "");
                // Code 66 = 1 signals that VERTEX records follow the header, up to the SEQEND.
                AddRecord(66, "1");
                AddRecord(10, 0d);
                AddRecord(20, 0d);
                AddRecord(30, startz);
                // 70 = 64 flags a polyface mesh. 71 gives the vertex count and 72 the face count,
                // which is FaceList.Count / 5 because each face takes five integers; 20 entries
                // give 4 faces.
                AddRecord(70, "64");
                AddRecord(71, vertlist.Count.ToString());
                AddRecord(72, (vindexlist.Count / 5).ToString());

                // The optional extra data is attached to the header, before any vertex.
                if (entity.XProperties.Count != 0)
                    Addxproperties(entity);
                if (entity.URL != "" || entity.ToolTip != "")
                    AddURLTool(entity);
                if (entity.Label != "" || entity.PenWidth != 0)
                    AddVDEXTRAPARAM(entity, owner, add67);
                //Polyline vertices

                MiviTro.Geometry.gPoint pt2 = null;
                // One VERTEX per mesh point. Each gets a fresh handle from
                // MainDoc.CreateNewHandle, and code 330 names the polyface's handle as its owner.
                for (int i = 0; i < vertlist.Count; i++)
                {

                    AddRecord(0, "VERTEX");
                    AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                    AddRecord(330, spline.Handle.ToStringValue());

                    AddRecord(100, "AcDbEntity");
                    AddRecord(8, spline.Layer.Name);

                    AddRecord(100, "AcDbVertex");
                    AddRecord(100, "AcDbPolyFaceMeshVertex");
                    pt2 = new MiviTro.Geometry.gPoint(vertlist[i]);
                    AddRecord(10, pt2.x);
                    AddRecord(20, pt2.y);
                    AddRecord(30, pt2.z);

                    // 192 is 128 + 64, which marks this as a polyface mesh coordinate vertex
                    // rather than a face record.
                    AddRecord(70, "192");
                }


                //Polyline vertices
                for (int i = 0; i < vindexlist.Count; i += 5)
                {
                    // One face-record VERTEX per group of five: entries i to i+3 are the corner
                    // indices and i+4 is the color entry.
                    AddRecord(0, "VERTEX");
                    AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                    AddRecord(330, spline.Handle.ToStringValue());
                    AddRecord(100, "AcDbEntity");
                    AddRecord(8, spline.Layer.Name);

                    // The color entry is only tested against -1. A value of -1 writes color 0; any
                    // other value writes the entity's pen color through fixColor, not the stored
                    // number.
                    int colorindexhere = vindexlist[i + 4];
                    if (colorindexhere != -1)
                    {
                        string colorh = fixColor(spline.PenColor);
                        AddRecord(62, colorh);
                    }
                    else
                        AddRecord(62, "0");

                    AddRecord(100, "AcDbFaceRecord");
                    //unused vertex
                    AddRecord(10, 0d);
                    AddRecord(20, 0d);
                    AddRecord(30, 0d);

                    // Flag 128 alone marks a face record. The zero coordinates written before it
                    // carry no geometry.
                    AddRecord(70, "128");
                    // The indices are written exactly as stored, so FaceList must already use the
                    // DXF form: 1-based, with a negative value meaning a hidden edge.
                    AddRecord(71, vindexlist[i].ToString());
                    AddRecord(72, vindexlist[i + 1].ToString());
                    AddRecord(73, vindexlist[i + 2].ToString());
                    AddRecord(74, vindexlist[i + 3].ToString());

                }
                //polyline end
                AddRecord(0, "SEQEND");
                // SEQEND closes the vertex sequence. It gets its own new handle and is owned by
                // the polyface; here the layer name passes through StringToDXF, while the vertices
                // use the raw name.
                AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, spline.Handle.ToStringValue());
                AddRecord(100, "AcDbEntity");
                AddRecord(8, StringToDXF(spline.Layer.Name));

            }

        }
        /// <summary>
        /// Same sequence as AddPolyface, but the vertices, face records and SEQEND carry no 330
        /// owner or 100 subclass markers, and the header uses addcommonproperties12.
        /// </summary>
        private void AddPolyface12(vdFigure entity, string owner, bool add67)
        {
            MiviTro.Professional.vdFigures.vdPolyface spline = entity as MiviTro.Professional.vdFigures.vdPolyface;
            MiviTro.Geometry.gPoints vertlist = spline.VertexList;
            MiviTro.Geometry.Int32Array vindexlist = spline.FaceList;
            if (vertlist.Count != 0)
            {
                double startz = vertlist[0].z;
                //Polyline header.
                AddRecord(0, "POLYLINE");
                addcommonproperties12(spline, owner, add67);
                AddRecord(66, "1");
                AddRecord(10, 0d);
                AddRecord(20, 0d);
                AddRecord(30, startz);
                AddRecord(70, "64");
                AddRecord(71, vertlist.Count.ToString());
                // The face count is again FaceList.Count / 5, matching the stride of the face loop
                // below.
                AddRecord(72, (vindexlist.Count / 5).ToString());

                if (entity.XProperties.Count != 0)
                    Addxproperties(entity);
                if (entity.URL != "" || entity.ToolTip != "")
                    AddURLTool(entity);
                if (entity.Label != "" || entity.PenWidth != 0)
                    AddVDEXTRAPARAM(entity, owner, add67);
                //Polyline vertices

                MiviTro.Geometry.gPoint pt2 = null;
                for (int i = 0; i < vertlist.Count; i++)
                {

                    AddRecord(0, "VERTEX");
                    AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                    // Vertices in this form carry only a handle and a layer before the coordinates
                    // and the 192 flag.
                    AddRecord(8, spline.Layer.Name);

                    pt2 = new MiviTro.Geometry.gPoint(vertlist[i]);
                    AddRecord(10, pt2.x);
                    AddRecord(20, pt2.y);
                    AddRecord(30, pt2.z);

                    AddRecord(70, "192");
                }


                //Polyline vertices
                for (int i = 0; i < vindexlist.Count; i += 5)
                {
                    AddRecord(0, "VERTEX");
                    AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                    AddRecord(8, spline.Layer.Name);

                    // Same color rule as AddPolyface: -1 gives 0, and anything else gives the
                    // entity's pen color.
                    int colorindexhere = vindexlist[i + 4];
                    if (colorindexhere != -1)
                    {
                        string colorh = fixColor(spline.PenColor);
                        AddRecord(62, colorh);
                    }
                    else
                        AddRecord(62, "0");

                    //unused vertex
                    AddRecord(10, 0d);
                    AddRecord(20, 0d);
                    AddRecord(30, 0d);

                    AddRecord(70, "128");
                    AddRecord(71, vindexlist[i].ToString());
                    AddRecord(72, vindexlist[i + 1].ToString());
                    AddRecord(73, vindexlist[i + 2].ToString());
                    AddRecord(74, vindexlist[i + 3].ToString());

                }
                //polyline end
                AddRecord(0, "SEQEND");
                AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                // The SEQEND layer name is written without StringToDXF in this form.
                AddRecord(8, spline.Layer.Name);
                if (entity.XProperties.Count != 0)
                    Addxproperties(entity);
                if (entity.URL != "" || entity.ToolTip != "")
                    AddURLTool(entity);
                if (entity.Label != "" || entity.PenWidth != 0)
                    AddVDEXTRAPARAM(entity, owner, add67);
            }

        }
    }
}
