/*
 * Writes a drawing document out as a DXF text file and holds the helpers that the section writers
 * share. SaveDXF opens the output stream and stores the document and number format in fields. It
 * then picks an output version from the document's file properties and calls the section writers
 * in a fixed order, through SaveDXF12 for the R12 layout or an inline sequence otherwise. The
 * other methods map extended properties, colors and line type names to DXF values, clean vertex
 * lists, compute ellipse points and view parameters, classify figures and count the work for the
 * progress meter. Records written in this file all go through AddRecord.
 */
using System;
using System.IO;


namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes the R12 layout in order: header, then a TABLES section holding the viewport, line
        /// type, layer, text style, view/UCS, application id and dimension style tables, then
        /// blocks, model entities, a 999 comment and EOF. Unlike the newer path in SaveDXF, it
        /// writes no CLASSES section, no block record table and no dictionary. It returns true once
        /// every writer has run. An exception from any writer is not caught here and reaches the
        /// catch in SaveDXF.
        /// </summary>
        bool SaveDXF12()
        {
           

            AddHeader();
           

            // Every table writer below must run between StartTables and EndTables so that its
            // records fall inside the TABLES section.
            StartTables();
           

            Addvport12();
           

            AddLinetypes12();
           
            AddLayers12();
           

            AddTextStyles12();
          

            AddView_UCS12();
           

            AddAPPID12();
            

            AddDimStyles12();
            EndTables();
           

            AddBlocks12();
           

            // Model space entities are written after the blocks, because a DXF file places its
            // ENTITIES section after BLOCKS.
            addentities12(MainDoc.Model.Entities, generalhandle, true);
          
            // Group code 999 is a DXF comment. The text carries the version of the assembly that
            // contains this class, parsed from the assembly's full name.
            System.Reflection.AssemblyName ASName = new System.Reflection.AssemblyName(this.GetType().Assembly.FullName);
            AddRecord(999, "Created By MiviTro :" + ASName.Version.ToString());
            EndFile();

            return true;
        }

        /// <summary>
        /// Opens the TABLES section with a 0/SECTION record followed by a 2/TABLES name record.
        /// EndTables writes the matching 0/ENDSEC.
        /// </summary>
        private void StartTables()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "TABLES");
        }

        /// <summary>
        /// Closes the open section with 0/ENDSEC, so it must come after the last table writer.
        /// </summary>
        private void EndTables()
        {
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// Adds a layout named Layout1 and registers it under a newly created document handle, so a
        /// document with no layouts still has one to export.
        /// </summary>
        private void Create1Layout()
        {
            MiviTro.Professional.vdPrimaries.vdLayout xx = MainDoc.LayOuts.Add("Layout1");
            MainDoc.RegisterObjectHandle(xx, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()));
        }

        /// <summary>
        /// Writes the 0/EOF record that marks the end of the DXF data.
        /// </summary>
        private void EndFile()
        {
            AddRecord(0, "EOF");
        }
      
        /// <summary>
        /// Exports input_MainDoc to cFilename. It returns true on success and false when the chosen
        /// writer reports failure or when any exception is thrown inside the try. The stream is
        /// opened before the try, so a failure to create the file is not caught here and reaches
        /// the caller. An existing file is overwritten because the StreamWriter is opened with
        /// append set to false.
        /// </summary>
        public bool SaveDXF(MiviTro.Professional.vdObjects.vdDocument input_MainDoc, String cFilename)
        {
            // Builds the numeric format from the document's precision: a precision of 3 gives
            // "0.000", and a precision of 0 gives "0.".
            this.doubleformat = String.Format("0.{0}", new string('0', input_MainDoc.FileProperties.DoublePrecision));
            this.file = new StreamWriter(cFilename, false);

            try
            {
                this.MainDoc = input_MainDoc;
                // The image definition array is seeded with one record before any section is
                // written. That record carries a new handle and three empty strings.
                this.imagedefarray.AddItem(new ImageRecord(new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue(), "", "", ""));


                // Layout1 is added before the count is taken, so calcall includes it in the meter
                // total.
                if (MainDoc.LayOuts.Count == 0)
                    Create1Layout();

                long all = calcall();

                MainDoc.MeterProgress.start("Exporting Drawing", all);

                shxfonts = MainDoc.GetSHXFonts();
                ttffonts = MainDoc.GetTTFFonts();

                // Maps the requested format to one of the four version numbers the writers handle.
                // Every format up to DXF12 becomes 12, and DXF13 and DXF14 become 14. DXF2000
                // stays 2000, while DXF2004 and any other string, including an unknown name,
                // become 2004. The version field is set before any section writer runs.
                switch (input_MainDoc.FileProperties.ExternalFileVersion)
                {
                    case ("DXFMinimum"):
                        version = 12;
                        break;
                    case ("DXF10"):
                        version = 12;
                        break;
                    case ("DXF11"):
                        version = 12;
                        break;
                    case ("DXF12"):
                        version = 12;
                        break;
                    case ("DXF13"):
                        version = 14;
                        break;
                    case ("DXF14"):
                        version = 14;
                        break;
                    case ("DXF2000"):
                        version = 2000;
                        break;
                    case ("DXF2004"):
                        version = 2004;
                        break;
                    default: version = 2004; break;
                }


                bool save = true;
                if (version == 12)
                {
                    save = this.SaveDXF12();
                }
                else
                {
                    // The newer path writes, in call order, the header, classes, the TABLES
                    // section (which here includes block records), blocks, model entities, the
                    // dictionary, the 999 comment and EOF. Moving a call changes where its records
                    // land in the file.
                    AddHeader();

                    AddClasses();
                    StartTables();

                    Addvport();

                    AddLinetypes();

                    AddLayers();

                    AddTextStyles();

                    AddView_UCS();

                    AddAPPID();
                    AddBlockRecords();

                    AddDimStyles();
                    EndTables();

                    AddBlocks();

                    addentities(MainDoc.Model.Entities, generalhandle, true, true);
                    AddDictionary();
                    System.Reflection.AssemblyName ASName = new System.Reflection.AssemblyName(this.GetType().Assembly.FullName);
                    AddRecord(999, "Created By MiviTro :" + ASName.Version.ToString());

                    EndFile();
                }

                //write max handle 

                if (save)
                {
                    // The maximum handle is written and the meter stopped only when save is true.
                    // When save is false, the method returns false without either step.
                    AddMaxHandle_CloseFile();
                    MainDoc.MeterProgress.stop();

                    return true;
                }

                return false;
            }
            catch
            {
                // Any exception during export closes the writer and becomes a false result. The
                // exception itself is discarded.
                file.Close();

                return false;
            }

        }

        /// <summary>
        /// Writes a primary's extended properties as DXF extended data, and writes nothing for a
        /// null primary. Deleted properties are skipped before lastname is updated. A 1001 name
        /// record is therefore written only when a name differs from the previous non-deleted
        /// property. For example, names A, A, B give 1001 A, two value records, 1001 B and one
        /// value record. Each value then gets the group code for the kind chosen by getXpropType.
        /// </summary>
        private void Addxproperties(MiviTro.Professional.vdObjects.vdPrimary primary)
        {
            if (primary != null)
            {
                String lastname = "";
                foreach (MiviTro.Professional.vdObjects.vdXProperty prop in primary.XProperties)
                {
                    if (prop.Deleted)
                        continue;
                    if (lastname != prop.Name)
                        AddRecord(1001, prop.Name);
                    lastname = prop.Name;
                    MiviTro.Professional.Constants.VdConstXPropType type = getXpropType(prop);

                    // Group codes by kind: strings use 1000, handles 1005, byte arrays 1004 as hex
                    // text, plain doubles 1040, distances 1041 and scale factors 1042.
                    if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpString)
                    {
                        String st = prop.PropValue as String;
                        AddRecord(1000, st);
                    }
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpHandle)
                        AddRecord(1005, (prop.PropValue as MiviTro.Professional.vdObjects.vdHandle).ToString());
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpByteArray)
                    {
                        String st = (prop.PropValue as MiviTro.Geometry.ByteArray).ToHexString();
                        AddRecord(1004, st);
                    }
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpDouble)
                        AddRecord(1040, (double)prop.PropValue);
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpX)
                        AddRecord(1041, (double)prop.PropValue);
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpY)
                        AddRecord(1042, (double)prop.PropValue);
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpInt16)
                        AddRecord(1070, int.Parse(prop.PropValue.ToString()).ToString());
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpInt64)
                        AddRecord(1071, ((Int64)prop.PropValue).ToString());
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpPoint)
                    {
                        // Each point writes x, y and z under three codes that step by 10 from a
                        // base. The base is 1010 for a plain point, 1011 for a translation, 1012
                        // for a scale and 1013 for a rotation.
                        MiviTro.Geometry.gPoint pt = prop.PropValue as MiviTro.Geometry.gPoint;

                        AddRecord(1010, pt.x);
                        AddRecord(1020, pt.y);
                        AddRecord(1030, pt.z);
                    }
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpPointX)
                    {
                        MiviTro.Geometry.gPoint pt = prop.PropValue as MiviTro.Geometry.gPoint;

                        AddRecord(1011, pt.x);
                        AddRecord(1021, pt.y);
                        AddRecord(1031, pt.z);
                    }
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpPointY)
                    {
                        MiviTro.Geometry.gPoint pt = prop.PropValue as MiviTro.Geometry.gPoint;

                        AddRecord(1012, pt.x);
                        AddRecord(1022, pt.y);
                        AddRecord(1032, pt.z);
                    }
                    else if (type == MiviTro.Professional.Constants.VdConstXPropType.vdxpPointZ)
                    {
                        MiviTro.Geometry.gPoint pt = prop.PropValue as MiviTro.Geometry.gPoint;

                        AddRecord(1013, pt.x);
                        AddRecord(1023, pt.y);
                        AddRecord(1033, pt.z);
                    }
                    else
                        AddRecord(1000, "ERROR");
                }
            }
        }

        /// <summary>
        /// Picks the extended data kind from the runtime type of PropValue. Types are tested in the
        /// order string, int or short, long, handle, byte array, double, point. For doubles,
        /// TransformID Distance gives X and ScaleFactor gives Y. For points, Translation gives
        /// PointX, Scale gives PointY and Rotation gives PointZ. Any other transform falls back to
        /// the plain kind. A null or unmatched value gives vdxpNone.
        /// </summary>
        MiviTro.Professional.Constants.VdConstXPropType getXpropType(MiviTro.Professional.vdObjects.vdXProperty prop)
        {
            if (prop.PropValue is String)
                return MiviTro.Professional.Constants.VdConstXPropType.vdxpString;
            else if (prop.PropValue is int || prop.PropValue is short)
                return MiviTro.Professional.Constants.VdConstXPropType.vdxpInt16;
            else if (prop.PropValue is Int64)
                return MiviTro.Professional.Constants.VdConstXPropType.vdxpInt64;
            else if (prop.PropValue is MiviTro.Professional.vdObjects.vdHandle)
                return MiviTro.Professional.Constants.VdConstXPropType.vdxpHandle;
            else if (prop.PropValue is MiviTro.Geometry.ByteArray)
                return MiviTro.Professional.Constants.VdConstXPropType.vdxpByteArray;
            else if (prop.PropValue is double)
            {

                if (prop.TransformID != MiviTro.Professional.vdObjects.vdXProperty.TransformationType.None)
                {
                    if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Distance)
                        return MiviTro.Professional.Constants.VdConstXPropType.vdxpX;
                    if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.ScaleFactor)
                        return MiviTro.Professional.Constants.VdConstXPropType.vdxpY;
                }

                return MiviTro.Professional.Constants.VdConstXPropType.vdxpDouble;
            }
            else if (prop.PropValue is MiviTro.Geometry.gPoint)
            {
                if (prop.TransformID != MiviTro.Professional.vdObjects.vdXProperty.TransformationType.None)
                {
                    if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Translation)
                        return MiviTro.Professional.Constants.VdConstXPropType.vdxpPointX;
                    if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Rotation)
                        return MiviTro.Professional.Constants.VdConstXPropType.vdxpPointZ;
                    if (prop.TransformID == MiviTro.Professional.vdObjects.vdXProperty.TransformationType.Scale)
                        return MiviTro.Professional.Constants.VdConstXPropType.vdxpPointY;
                }
                return MiviTro.Professional.Constants.VdConstXPropType.vdxpPoint;
            }
            else
            {
                return MiviTro.Professional.Constants.VdConstXPropType.vdxpNone;
            }

        }

        /// <summary>
        /// Returns a copy of the vertex list without repeats. The first vertex is kept. Each later
        /// vertex is dropped if it matches the vertex just before it or the first vertex, within
        /// the equality tolerance. For example, A, A, B, B, C, A yields A, B, C, so a closing point
        /// equal to the start is removed. The list must hold at least one vertex, because element 0
        /// is read first. If only the first vertex survives, AddDumpPoint is applied to the result.
        /// </summary>
        MiviTro.Geometry.Vertexes fixpoints(MiviTro.Geometry.Vertexes vertexlist, MiviTro.Geometry.Vector ev)
        {
            MiviTro.Geometry.Vertex firstp = new MiviTro.Geometry.Vertex(vertexlist[0].x, vertexlist[0].y, vertexlist[0].z, vertexlist[0].Bulge);
            MiviTro.Geometry.Vertex lastp = new MiviTro.Geometry.Vertex(500000, 500000, 500000);
            MiviTro.Geometry.Vertex p = new MiviTro.Geometry.Vertex(0, 0, 0);
            int ii = 0;

            MiviTro.Geometry.Vertexes cleaned = new MiviTro.Geometry.Vertexes(vertexlist.Count);
            cleaned.Add(firstp);
            foreach (MiviTro.Geometry.Vertex vl in vertexlist)
            {
                if (!vl.AreEqual(lastp, equality) && !vl.AreEqual(firstp, equality))
                {
                    p = new MiviTro.Geometry.Vertex(vl);
                    cleaned.Add(p);
                    ii++;
                }

                // lastp follows every input vertex, whether dropped or kept, so a run of equal
                // vertices collapses to its first.
                lastp = vl;
            }

            if (cleaned.Count == 1)
                cleaned = AddDumpPoint(cleaned);

            return cleaned;
        }

        /// <summary>
        /// Gathers each distinct dimension found in the blocks, then in model space, then in each
        /// layout, in that order. A dimension whose position lookup finds it already in the array
        /// is skipped. A dimension reached through more than one collection therefore appears once,
        /// at its first position.
        /// </summary>
        MiviTro.Generics.vdArray<MiviTro.Professional.vdFigures.vdDimension> GetDimensions()
        {
            MiviTro.Generics.vdArray<MiviTro.Professional.vdFigures.vdDimension> arr = new MiviTro.Generics.vdArray<MiviTro.Professional.vdFigures.vdDimension>();
            MiviTro.Professional.vdFigures.vdDimension dim = null;

            foreach (MiviTro.Professional.vdObjects.vdBaseObject obj in MiviTro.Professional.vdObjects.ObjectWalker.FilterObjectsOfType(MainDoc.Blocks, typeof(MiviTro.Professional.vdFigures.vdDimension)))
            {
                dim = obj as MiviTro.Professional.vdFigures.vdDimension;
                if (dim == null || arr.GetObjectRealPosition(dim) != -1)
                    continue;

                arr.AddItem(dim);
            }

            foreach (MiviTro.Professional.vdObjects.vdBaseObject obj in MiviTro.Professional.vdObjects.ObjectWalker.FilterObjectsOfType(MainDoc.Model.Entities, typeof(MiviTro.Professional.vdFigures.vdDimension)))
            {
                dim = obj as MiviTro.Professional.vdFigures.vdDimension;
                if (dim == null || arr.GetObjectRealPosition(dim) != -1)
                    continue;

                arr.AddItem(dim);
            }

            foreach (MiviTro.Professional.vdPrimaries.vdLayout layout in MainDoc.LayOuts)
            {
                foreach (MiviTro.Professional.vdObjects.vdBaseObject obj in MiviTro.Professional.vdObjects.ObjectWalker.FilterObjectsOfType(layout.Entities, typeof(MiviTro.Professional.vdFigures.vdDimension)))
                {
                    dim = obj as MiviTro.Professional.vdFigures.vdDimension;
                    if (dim == null || arr.GetObjectRealPosition(dim) != -1)
                        continue;

                    arr.AddItem(dim);
                }
            }

            return arr;
        }

        /// <summary>
        /// Returns the direction of the vector (dx, dy) as an angle from 0 up to just under 2π.
        /// Near-zero components, judged with the equality tolerance, are handled first. When dx is
        /// near zero, the result is π/2 for positive dy and 3π/2 otherwise, so a zero vector yields
        /// 3π/2. When dy is near zero, the result is 0 or π by the sign of dx.
        /// </summary>
        double GetEllipseAngle(double dx, double dy)
        {
            double xm = 0;
            double angle = 0;
            if (MiviTro.Geometry.Globals.AreEqual(dx, 0.0, equality))
            {
                if (dy > 0)
                    angle = Math.PI / 2;
                else
                    angle = (Math.PI * 3) / 2;
                return angle;
            }

            if (MiviTro.Geometry.Globals.AreEqual(dy, 0.0, equality))
            {
                if (dx > 0)
                    angle = 0;
                else
                    angle = Math.PI;
                return angle;
            }
            // Otherwise the reference angle comes from the absolute values and is then placed by
            // quadrant. For dx = -1 and dy = 1 it is π/4 and the result is 3π/4. For dx = 1 and dy
            // = -1 the result is 2π - π/4 = 7π/4.
            xm = Math.Atan(Math.Abs(dy) / Math.Abs(dx));

            if (dy > 0 && dx < 0)
                angle = Math.PI - xm;
            else if (dy < 0 && dx < 0)
                angle = Math.PI + xm;
            else
            {
                if (dy < 0 && dx > 0)
                    xm = (Math.PI * 2) - xm;
                angle = xm;
            }

            return angle;
        }

        /// <summary>
        /// Finds the point on an origin-centred, axis-aligned ellipse that lies at the given angle
        /// from the major axis. It returns the offsets in x and y and the distance from the centre
        /// in dist. With MajorAxis and MinorAxis taken as semi-axis lengths A and B and t =
        /// tan(angle), x = A·B / sqrt(B² + A²·t²) and y = |x·t|. For A = 2, B = 1 and angle π/4,
        /// this gives x = y ≈ 0.894 and dist ≈ 1.265.
        /// </summary>
        void getEllipseDistOnAngle(double angle, MiviTro.Geometry.gPoint cen, double MajorAngle, double MajorAxis, double MinorAxis, ref double dist, ref double x, ref double y)
        {
            double a;

            MiviTro.Geometry.Globals.FixAngle(angle);

            a = Math.Tan(angle);

            x = Math.Sqrt((MajorAxis) * (MajorAxis) * (MinorAxis) * (MinorAxis) / ((MinorAxis) * (MinorAxis) + (MajorAxis) * (MajorAxis) * (a * a)));
            y = Math.Abs(x * a);


            // Signs are set by quadrant, which assumes the angle lies between 0 and 2π. An angle
            // outside that range keeps both offsets positive. dist is built from squares, so the
            // signs do not change it.
            if (angle >= (Math.PI / 2) && angle < (Math.PI))
                x = x * (-1);

            if (angle >= (Math.PI) && angle < (Math.PI * 3 / 2))
            {
                x = x * (-1);
                y = y * (-1);
            }
            if (angle >= (Math.PI * 3 / 2) && angle < (Math.PI * 2))
                y = y * (-1);

            dist = Math.Sqrt(x * x + y * y);
            return;
        }

        /// <summary>
        /// Returns a new point at distance dst from p in direction ang, measured in radians from
        /// the x axis in the xy plane. The new point keeps p's z, and p itself is only read.
        /// </summary>
        MiviTro.Geometry.gPoint polar(ref MiviTro.Geometry.gPoint p, double ang, double dst)
        {
            MiviTro.Geometry.gPoint PP = new MiviTro.Geometry.gPoint();

            PP.x = Math.Cos((double)ang) * dst + p.x;
            PP.y = Math.Sin((double)ang) * dst + p.y;
            PP.z = p.z;

            return PP;
        }

        /// <summary>
        /// Computes the start and end points of an elliptical arc whose angles sa and ea are
        /// measured from the major axis. Each angle gives a distance from the centre through
        /// getEllipseDistOnAngle. polar then steps that distance from cen along the angle plus
        /// MajorAngle, which rotates the point into drawing coordinates.
        /// </summary>
        void getEllipseStarts(MiviTro.Geometry.gPoint cen, double MajorAngle, double MajorAxis, double MinorAxis, double sa, double ea, ref MiviTro.Geometry.gPoint sp, ref MiviTro.Geometry.gPoint ep)
        {
            double dist = 0;
            double x = 0;
            double y = 0;
            getEllipseDistOnAngle(sa, cen, MajorAngle, MajorAxis, MinorAxis, ref dist, ref x, ref y);
            sp = polar(ref cen, sa + MajorAngle, dist);

            getEllipseDistOnAngle(ea, cen, MajorAngle, MajorAxis, MinorAxis, ref dist, ref x, ref y);
            ep = polar(ref cen, ea + MajorAngle, dist);
        }

        /// <summary>
        /// Figure kinds returned by GetFigureType. The value unknown covers any figure that none of
        /// its tests match.
        /// </summary>
        enum figuretype
        {
            Proxy,
            line,
            circle,
            arc,
            ellipse,
            polyline,
            attrib,
            attdef,
            Mtext,
            text,
            dimension,
            insert,
            polyhatch,
            image,
            rect,
            point,
            vd3dface,
            polyface,
            viewport,
            Infinity,
            unknown,
            Leader,
        }

        /// <summary>
        /// Returns the z of the start point of the first curve in the first poly curve. It returns
        /// 0 when there are no poly curves or the first one is empty.
        /// </summary>
        double getPolyHatchElevation(MiviTro.Professional.vdFigures.vdPolyhatch myhatch)
        {
            if (myhatch.PolyCurves.Count == 0)
                return 0;
            if (myhatch.PolyCurves[0].Count == 0)
                return 0;
            return myhatch.PolyCurves[0][0].getStartPoint().z;
        }

        /// <summary>
        /// Classifies a figure by testing its type in a fixed order and returning the first match.
        /// A figure that would pass several tests gets the earliest, and proxy figures are tested
        /// before every concrete type.
        /// </summary>
        figuretype GetFigureType(MiviTro.Professional.vdPrimaries.vdFigure fig)
        {
            if (fig is MiviTro.Serialize.IvdProxyFigure)
                return figuretype.Proxy;

            if (fig is MiviTro.Professional.vdFigures.vdLine)
                return figuretype.line;
            if (fig is MiviTro.Professional.vdFigures.vdCircle)
                return figuretype.circle;
            if (fig is MiviTro.Professional.vdFigures.vdArc)
                return figuretype.arc;
            if (fig is MiviTro.Professional.vdFigures.vdEllipse)
                return figuretype.ellipse;
            if (fig is MiviTro.Professional.vdFigures.vdPolyline)
                return figuretype.polyline;
            if (fig is MiviTro.Professional.vdFigures.vdAttrib)
                return figuretype.attrib;
            if (fig is MiviTro.Professional.vdFigures.vdAttribDef)
                return figuretype.attdef;
            if (fig is MiviTro.Professional.vdFigures.vdMText)
                return figuretype.Mtext;
            if (fig is MiviTro.Professional.vdFigures.vdText)
                return figuretype.text;
            if (fig is MiviTro.Professional.vdFigures.vdDimension)
                return figuretype.dimension;
            if (fig is MiviTro.Professional.vdFigures.vdInsert)
                return figuretype.insert;
            if (fig is MiviTro.Professional.vdFigures.vdPolyhatch)
                return figuretype.polyhatch;
            if (fig is MiviTro.Professional.vdFigures.vdImage)
                return figuretype.image;
            if (fig is MiviTro.Professional.vdFigures.vdRect)
                return figuretype.rect;
            if (fig is MiviTro.Professional.vdFigures.vdPoint)
                return figuretype.point;
            if (fig is MiviTro.Professional.vdFigures.vd3DFace)
                return figuretype.vd3dface;
            if (fig is MiviTro.Professional.vdFigures.vdPolyface)
                return figuretype.polyface;
            if (fig is MiviTro.Professional.vdFigures.vdViewport)
                return figuretype.viewport;
            if (fig is MiviTro.Professional.vdFigures.vdInfinityLine)
                return figuretype.Infinity;
            if (fig is MiviTro.Professional.vdFigures.vdLeader)
                return figuretype.Leader;

            return figuretype.unknown;
        }

        /// <summary>
        /// Returns true only when the collection holds exactly one curve and that curve is a
        /// polyline or a rect. With more than one item, polylines and rects are skipped and the
        /// loop ends with false. Any other type returns false at once, and an empty collection also
        /// gives false.
        /// </summary>
        bool HasPolyline(MiviTro.Professional.vdCollections.vdCurves curve)
        {
            int count = curve.Count;

            foreach (MiviTro.Professional.vdFigures.vdCurve ent in curve)
            {
                figuretype tp = GetFigureType(ent);
                if (tp != figuretype.polyline)
                {
                    if (tp == figuretype.rect)
                    {
                        if (count != 1)
                            continue;
                        return true;
                    }
                    return false;
                }
                else
                {

                    if (count != 1)
                        continue;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reports whether the handle string appears in LeaderMtextHandles, using an exact,
        /// case-sensitive comparison against each entry.
        /// </summary>
        bool IsLeaderMtext(String hand)
        {
            foreach (String handl in LeaderMtextHandles)
            {
                if (hand == handl)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the color with its red and blue channels exchanged and green kept, then returns
        /// the copy's TrueColor value as decimal text.
        /// </summary>
        String GetRGB(MiviTro.Professional.vdObjects.vdColor color)
        {
            MiviTro.Professional.vdObjects.vdColor clr = new MiviTro.Professional.vdObjects.vdColor();

            clr.Red = color.Blue;
            clr.Green = color.Green;
            clr.Blue = color.Red;

            String cc = clr.TrueColor.ToString();

            return cc;
        }

        /// <summary>
        /// Maps a color to a DXF color number: by-block and background give 0, by-layer gives 256,
        /// foreground gives 7, and any other color gives its stored index. The tests run in that
        /// order, so a color flagged both by-block and by-layer yields 0.
        /// </summary>
        String fixColor(MiviTro.Professional.vdObjects.vdColor color)
        {
            if (color.ByBlock || color.IsBackGround)
                return "0";
            if (color.ByLayer)
                return "256";
            if (color.IsForGround)
                return "7";
            else
            {
                return color.OldColorIndex.ToString();
            }
        }

        /// <summary>
        /// Maps the name SOLID to Continuous and passes every other name through unchanged. The
        /// comparison is exact and case-sensitive.
        /// </summary>
        String GetLineTypeName(MiviTro.Professional.vdPrimaries.vdLineType ltype)
        {
            if (ltype.Name == "SOLID")
                return "Continuous";
            else
                return ltype.Name;
        }

        /// <summary>
        /// Derives a view's target, direction and twist from a view matrix. The direction starts as
        /// +Z and the target as the origin, and both are passed through the inverse of the matrix.
        /// The twist is the z rotation angle of a matrix built in steps: start from that inverse,
        /// move it so the target sits at the origin, convert it into the coordinate system of the
        /// view direction, then invert it.
        /// </summary>
        void MatrixViewProperties(MiviTro.Geometry.Matrix matview, out MiviTro.Geometry.gPoint ptarg, out MiviTro.Geometry.Vector vdir, out double twist)
        {
            vdir = new MiviTro.Geometry.Vector(0, 0, 1);
            matview.GetInvertion().TransformVector(vdir);
            ptarg = new MiviTro.Geometry.gPoint(0, 0, 0);
            ptarg = matview.GetInvertion().Transform(ptarg);

            MiviTro.Geometry.Matrix nmat = new MiviTro.Geometry.Matrix();
            nmat.Multiply(matview.GetInvertion());
            nmat.TranslateMatrix(-ptarg.x, -ptarg.y, -ptarg.z);
            nmat.ApplyWCS2ECS(vdir);
            nmat.Invert();
            twist = nmat.Properties.Zangle;
        }

        /// <summary>
        /// Counts the work items for the progress meter. The total adds the model's entity count
        /// (taken without the deleted filter used elsewhere), the non-deleted entities of each
        /// block that is not an external reference, and the non-deleted entities of every layout.
        /// It then adds a fixed 5 and the number of non-deleted layouts. For 100 model entities,
        /// one local block with 10 and one layout with 20, the total is 100 + 10 + 20 + 5 + 1 =
        /// 136.
        /// </summary>
        long calcall()
        {
            long iAll = 0;


            iAll += MainDoc.Model.Entities.Count;

            foreach (MiviTro.Professional.vdPrimaries.vdBlock bl in MainDoc.Blocks)
            {
                if (bl.IsXref)
                    continue;
                else
                    iAll += bl.Entities.GetNotDeletedItems().Length;
            }

            foreach (MiviTro.Professional.vdPrimaries.vdLayout lay in MainDoc.LayOuts)
            {
                iAll += lay.Entities.GetNotDeletedItems().Length;
            }
            iAll += 5;
            return iAll + MainDoc.LayOuts.GetNotDeletedItems().Length;
        }

        /// <summary>
        /// Turns a byte into exactly two base-16 digits, high digit first. The loop fills the digit
        /// array from the right, so 60 leaves 12 in the low slot and 3 in the high slot. A digit at
        /// or above base10 is replaced by the cHexa entry at its remainder modulo base10. Smaller
        /// digits are appended as their decimal text. A zero byte skips the loop, so both digits
        /// stay 0.
        /// </summary>
        internal static String DecimalToBase(Byte _iDec)
        {
            int iDec = _iDec;
            String sBinary = "";
            int[] arrChar = new int[2];
            int iNumHexaPos = 2;

            while (iDec > 0)
            {
                int iRemain = iDec % 16;
                arrChar[--iNumHexaPos] = iRemain;
                iDec = iDec / 16;
            }

            for (int i = 0; i < arrChar.Length; i++)
            {
                if ((int)arrChar.GetValue(i) >= vdDXFSAVE.base10)
                    sBinary += vdDXFSAVE.cHexa[(int)arrChar.GetValue(i) % vdDXFSAVE.base10];
                else
                    sBinary += arrChar.GetValue(i);
            }

            return sBinary;
        }
    }
}
