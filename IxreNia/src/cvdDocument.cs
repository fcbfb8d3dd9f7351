/*
 * Exposes an engine vdDocument to COM clients through the VDrawI5.vdDocument interface. The engine
 * document is kept in the base-class field mObj and reached through the Wrapper property. Most
 * members forward to it, and the Variants helpers and the cvd* wrapper classes convert COM
 * variants to and from engine points, arrays and objects. Documents are loaded and saved through
 * byte arrays, base64 strings or files. Open and SaveAs listen to the engine's GenericError event
 * only while they run, so FileError reports the last message. ExportToFile and Purge change engine
 * settings for one operation and put them back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using MiviTro.Serialize;
using MiviTro.Generics;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Utilities;
using System.Windows.Forms;
using MiviTro.Render;
using MiviTro.Professional;
using VdConstAunits = MiviTro.Geometry.AUnits.AUnitType;
using VdConstLunits = MiviTro.Geometry.LUnits.LUnitType;
using VdConstSnapStyle = MiviTro.Render.vdRender.VdConstSnapStyle;
using VdConstSnapIso = MiviTro.Render.vdRender.VdConstSnapIso;
using VdConstPerspectiveMod = MiviTro.Render.vdRender.VdConstPerspectiveMod;

//Dynamic document definition
namespace IxreNia
{
    /// <summary>
    /// Defines the document object.
    /// The document object contain the main data of the program.
    /// All other objects ( such as entities,layouts,dimstyles,textstyles,
    /// blocks,layers,linetypes) are organized and stored inside the document.
    /// </summary>
    [Guid("F68F5A01-E4F2-4095-96BF-0685AAB2D0F3")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdDocument))]
    [ClassInterface(ClassInterfaceType.None)]
    public class cvdDocument : cvdObject, VDrawI5.vdDocument
    {
        /// <summary>
        /// Static, so a value set through the IgnoreDeleted property of any cvdDocument is seen by
        /// every cvdDocument in the process, not only by the one it was set on.
        /// </summary>
        internal static bool mIgnoreDeleted = false;
        /// <summary>
        /// Holds the message of the last GenericError raised while Open or SaveAs was running. Both
        /// reset it to an empty string before they start, so it only ever reflects the most recent
        /// of those calls.
        /// </summary>
        string mFileError = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public cvdDocument(MiviTro.Professional.vdObjects.vdDocument wrapObj)
        {
            // The Wrapper property casts mObj back to vdDocument on every access, so each member
            // of this class relies on mObj holding the engine document passed in here.
            this.mObj = wrapObj;
        }

        /// <summary>
        /// Name the  name of the Image that is included inside the image collection.
        /// ByteArray the bytes 
        /// see also CreateInstance
        /// </summary>
        public void AddPictureToList(string Name, object ByteArray)
        {

          // The entry that Images.Add returns for Name receives the bytes. Variants.Variant2Bytes
          // first turns the COM variant into a byte array before InternalSetBytes stores it.
          this.Wrapper.Images.Add(Name).InternalSetBytes(Variants.Variant2Bytes(ByteArray));
        }

        /// <summary>
        /// clears the undo history
        /// </summary>
        public void ClearUndoMem()
        {
           // The call goes straight to the engine document's undo history, and nothing else in the
           // document is touched here.
           this.Wrapper.UndoHistory.Clear();
        }

        /// <summary>
        /// Loads the compressed form written by SaveToCompressMemory, which uses ToStream(true).
        /// The true passed to LoadFromMemory selects the same compressed form on reading.
        /// </summary>
        public void CreateFromCompressMemory(object ByteArray, int size)
        {
                // The variant must really be a byte[]; any other type makes the cast throw
                // InvalidCastException, and a null array makes the MemoryStream constructor throw
                // ArgumentNullException.
                MemoryStream m1 = new MemoryStream((byte[])(ByteArray));
                m1.Position = 0;

                this.Wrapper.LoadFromMemory(m1, true);
                m1.Close();
        }

        /// <summary>
        /// ByteArray is the document in memory format
        /// size is the size of the memory
        /// </summary>
        public void CreateFromMemory(object ByteArray, int size)
        {
            MemoryStream m1 = new MemoryStream((byte[])(ByteArray));
            // The reader and the later LoadFromMemory fallback share the same stream. The header
            // values read below therefore move its position, and the fallback has to undo that.
            MiviTro.Professional.Serialize.vdfReader reader = new MiviTro.Professional.Serialize.vdfReader(m1);
            // The first two 32-bit integers are read as a header, and only the pair version 5,
            // format 1 takes the OpenVDF path. For example, a buffer starting with 5 then 1 goes
            // to OpenVDF.StreamReader, while 5 then 2, or any other pair, falls back to the engine
            // loader.
            Int32 version = reader.ReadInt32();
            Int32 format = reader.ReadInt32();
            bool openVDF = (version == 5 && format == 1);
            if (openVDF)
            {
                try
                {
                    // A read failure is passed on to the caller, since this method has no return
                    // value to report it; the document may then be partly loaded.
                    OpenVDF.StreamReader.ReadDocument(reader, this.Wrapper, true);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                // Rewinding to 0 undoes the header reads, so the engine loader sees the buffer
                // from its first byte, header included.
                m1.Position = 0;

                // No compression flag is passed here, unlike CreateFromCompressMemory and
                // CreateFromMemoryString. This matches SaveToMemory, which writes with ToStream()
                // and no flag.
                this.Wrapper.LoadFromMemory(m1);

            }
            m1.Close();
            reader.Close();
        }


        /// <summary>
        /// Generates the whole document from a string
        /// flag is used for future use
        /// Return true if succesfull
        /// </summary>
        public bool CreateFromMemoryString(string MemoryString, int flag)
        {
            // A null string is reported as false before any decoding, and the document stays as it
            // was.
            if (MemoryString == null)
            {
                return false;
            }
            // Convert.FromBase64String throws FormatException for text that is not valid base64,
            // so malformed input raises an exception instead of returning false. The decoded bytes
            // are loaded with the compression flag set, which matches SaveToMemoryString, the
            // method that encodes ToStream(true).
            MemoryStream m1 = new MemoryStream(Convert.FromBase64String(MemoryString));
            m1.Position = 0;

            bool ret = this.Wrapper.LoadFromMemory(m1, true);
            m1.Close();
            return ret;
        }

        /// <summary>
        /// Creates a new object and return its pointer
        /// </summary>
        public object CreateInstance(VDrawI5.VdConstObjectType ObjectType)
        {
            // Drawing types and table entries (layer, block, text style, dim style, layout) are
            // built through CreateNewVdFigure with an engine type name, so they are attached to
            // this document and receive its defaults. Points, point lists, matrices, extended
            // properties, hatch patterns and filter objects are wrapped directly around new engine
            // objects.
            switch (ObjectType)
            {
                case VDrawI5.VdConstObjectType.VD_X:
                    return new cvdXproperty(new vdXProperty());
                case VDrawI5.VdConstObjectType.VD_POLYLINE:
                    return this.CreateNewVdFigure("vdPolyline");
                case VDrawI5.VdConstObjectType.VD_LINE:
                    return this.CreateNewVdFigure("vdLine");
                case VDrawI5.VdConstObjectType.VD_ARC:
                    return this.CreateNewVdFigure("vdArc");
                case VDrawI5.VdConstObjectType.VD_CIRCLE:
                    return this.CreateNewVdFigure("vdCircle");
                case VDrawI5.VdConstObjectType.VD_TEXT:
                    return this.CreateNewVdFigure("vdText");
                case VDrawI5.VdConstObjectType.VD_ATTRIB:
                    return this.CreateNewVdFigure("vdAttribDef");
                case VDrawI5.VdConstObjectType.VD_ELLIPSE:
                    return this.CreateNewVdFigure("vdEllipse");
                case VDrawI5.VdConstObjectType.VD_IMAGE:
                    return this.CreateNewVdFigure("vdImage");
                case VDrawI5.VdConstObjectType.VD_RECT:
                    return this.CreateNewVdFigure("vdRect");
                case VDrawI5.VdConstObjectType.VD_DIMENSION:
                    return this.CreateNewVdFigure("vdDimension");
                case VDrawI5.VdConstObjectType.VD_POINT:
                    return this.CreateNewVdFigure("vdPoint");
                case VDrawI5.VdConstObjectType.VD_FACE3D:
                    return this.CreateNewVdFigure("vd3dFace");
                case VDrawI5.VdConstObjectType.VD_POLYFACE:
                    return this.CreateNewVdFigure("vdPolyface");
                case VDrawI5.VdConstObjectType.VD_POLYHATCH:
                    return this.CreateNewVdFigure("vdPolyhatch");
                case VDrawI5.VdConstObjectType.VD_VIEWPORT:
                    return this.CreateNewVdFigure("vdViewport");
                case VDrawI5.VdConstObjectType.VD_INSERT:
                    return this.CreateNewVdFigure("vdInsert");
                case VDrawI5.VdConstObjectType.VD_BLOCK:
                    return this.CreateNewVdFigure("vdBlock");
                case VDrawI5.VdConstObjectType.VD_DIMSTYLE:
                    return this.CreateNewVdFigure("vdDimstyle");
                case VDrawI5.VdConstObjectType.VD_LAYER:
                    return this.CreateNewVdFigure("vdLayer");
                case VDrawI5.VdConstObjectType.VD_LAYOUT:
                    return this.CreateNewVdFigure("vdLayout");
                case VDrawI5.VdConstObjectType.VD_TEXTSTYLE:
                    return this.CreateNewVdFigure("vdTextstyle");
                case VDrawI5.VdConstObjectType.VD_POINT3D:
                    return new cvdxyz(new gPoint());
                case VDrawI5.VdConstObjectType.VD_POINT3DLIST:
                    return new cvdxyzlist(new gPoints());
                case VDrawI5.VdConstObjectType.VD_MATRIX:
                    return new cvdmatrix(new Matrix());
                case VDrawI5.VdConstObjectType.VD_RENDER:
                    // VD_RENDER has no wrapper and gives null, the same result as any enum value
                    // without a case here.
                    return null;
                case VDrawI5.VdConstObjectType.VD_FILTEROBJECT:
                    return new cvdFilterObject(new vdFilterObject());
                case VDrawI5.VdConstObjectType.VD_COLOR:
                    {
                        // The color, the print object and the line type are linked to this
                        // document with SetUnRegisterDocument, the same call CreateNewVdFigure
                        // makes for base objects. None of them is added to a document collection
                        // here.
                        cvdColor icolor= new cvdColor(new vdColor());
                        icolor.Wrapper.SetUnRegisterDocument(this.Wrapper);
                        return icolor;
                    }
                case VDrawI5.VdConstObjectType.VD_HATCHPATTERN:
                    // The hatch pattern and the filter object, unlike color, print and line type,
                    // are returned without SetUnRegisterDocument.
                    return new cvdHatchPattern(new vdHatchPattern());
                case VDrawI5.VdConstObjectType.VD_PRINT:
                    {
                        vdPrint print = new vdPrint();
                        print.SetUnRegisterDocument(this.Wrapper);
                        return new cvdPrint(print);
                    }
                case VDrawI5.VdConstObjectType.VD_LINETYPE:
                    {
                        cvdLineType lineType = new cvdLineType(new vdLineType());
                        lineType.Wrapper.SetUnRegisterDocument(this.Wrapper);
                        return lineType;
                    }
            }
            return null;
        }

        /// <summary>
        /// Returns an object from the programID name.It returns vdFigures or vdPrimaries based on
        /// Type parameter else it returns vdBaseobject.
        /// <example>CreateNewVdFigure("vdLine")</example>
        ///<example>CreateNewVdFigure("vdArc")</example>
        ///<example>CreateNewVdFigure("vdPolyline")</example>
        ///<example>CreateNewVdFigure("vdLight")</example>
        ///<example>CreateNewVdFigure("vdCircle")</example>
        ///<example>CreateNewVdFigure("vd3dface")</example>
        ///<example>CreateNewVdFigure("vdDimension")</example>
        ///<example>CreateNewVdFigure("vdEllipse")</example>
        ///<example>CreateNewVdFigure("vdViewport")</example>
        ///<example>CreateNewVdFigure("vdPolyface")</example>
        ///<example>CreateNewVdFigure("vdPolyhatch")</example>
        ///<example>CreateNewVdFigure("vdText")</example>
        ///<example>CreateNewVdFigure("vdPoint")</example>
        ///<example>CreateNewVdFigure("vdRectangle")</example>
        ///<example>CreateNewVdFigure("vdInsert")</example>
        ///<example>CreateNewVdFigure("vdRegion")</example>
        ///<example>CreateNewVdFigure("vdSpline")</example>
        ///<example>CreateNewVdFigure("vdImage")</example>
        ///<example>CreateNewVdFigure("vdMtext")</example>
        ///<example>CreateNewVdFigure("vdSolid")</example>
        ///<example>CreateNewVdFigure("vdCustomSheet")</example>
        /// </summary>
        public object CreateNewVdFigure(string FigureName)
        {
            // The lookup runs in a fixed order: first the primary factory, then the figure
            // factory, and only when both give null the COM ProgID and activator paths below. A
            // name known to cvdPrimary.Create therefore never reaches the activator.
            VDrawI5.vdPrimary retVal = cvdPrimary.Create(FigureName);
            if (retVal == null)
                retVal = cvdFigure.Create(FigureName);
            if (retVal == null)
            {
                vdFigure fig = null;
                // Type.GetTypeFromProgID returns null when no COM class is registered under the
                // name. In that case the lookup moves on to the custom-name or plain activator
                // branch.
                Type tp = Type.GetTypeFromProgID(FigureName);
                if (tp != null)
                {
                    // The COM type is registered as a proxy class and with the activator before
                    // CreateInstanceFromType is asked for that same type.
                    this.Wrapper.ProxyClasses.Add(tp);
                    this.Wrapper.Activator.AddType(tp);

                    fig = this.Wrapper.Activator.CreateInstanceFromType(tp) as vdFigure;
                }
                else if (FigureName.StartsWith("VDRAWCUSTOM",StringComparison.InvariantCultureIgnoreCase))
                {                    
                    // A custom name is split on '#'. With exactly five fields, fields 1 to 4 are
                    // registered as a proxy class and field 1 becomes the name to create. For
                    // example "VDRAWCUSTOM#A#B#C#D" registers A, B, C and D and then asks the
                    // activator for "A". Any other field count keeps the whole string as the name.
                    string[] parts = FigureName.Split('#');
                    if (parts.Length == 5){

                        this.Wrapper.ProxyClasses.Add(1, parts[1], parts[2], parts[3], parts[4]);
                        FigureName = parts[1];
                    }
                    fig = this.Wrapper.Activator.CreateInstance(FigureName) as vdFigure;
                }
                else
                    fig = this.Wrapper.Activator.CreateInstance(FigureName) as vdFigure;
                if (fig == null)
                    return null;
                // An object from these fallback paths is kept only if it implements
                // IvdProxyFigure. Any other vdFigure gives null, the same as a failed creation.
                if( !(fig is IvdProxyFigure))
                {
                    return null;
                }
                retVal = cvdFigure.Create(fig);
            }
            // Whichever path built the wrapper, its engine object is attached to this document
            // when it is a vdBaseObject. A vdPrimary then gets setDocumentDefaults, and because
            // the attach comes first, that call already runs with the object linked to this
            // document.
            if (retVal != null && retVal.WrapperObject is vdBaseObject)
                (retVal.WrapperObject as vdBaseObject).SetUnRegisterDocument(this.Wrapper);
            if (retVal != null && retVal.WrapperObject is vdPrimary)
                (retVal.WrapperObject as vdPrimary).setDocumentDefaults();

            return retVal;
        }



        /// <summary>
        /// Explodes all objects that can be exploded.
        /// Use all objects that can be exploded and they are distinct.
        /// The method explode each distinct object into one more and this continues
        /// until we have distinct objects .
        /// An object can be exploded if the Explode method returns a distinct set
        /// different than null.
        /// Returns true if at least ones entity succeeded.
        /// <example>method:Explode</example>
        /// </summary>
        public bool ExplodeEx(VDrawI5.VdConstExplodeEx Flag)
        {
            // The explode option reaches objectwalker_FilterObject through the walker's
            // mEventContextObject. The handler is attached only for FilterObjects, and the
            // candidate list is complete before any figure is exploded, so the loop below never
            // visits the pieces it adds.
            ObjectWalker ow = new ObjectWalker(this.Wrapper);
            ow.mEventContextObject = Flag;
            ow.FilterObject += new FilterObjectEventHandler(objectwalker_FilterObject);
            vdArray<MiviTro.Professional.vdObjects.vdBaseObject> objects = ow.FilterObjects();
            ow.FilterObject -= new FilterObjectEventHandler(objectwalker_FilterObject);
            // count is the number of new figures added to owners, not the number of figures
            // exploded. A single figure that explodes into three pieces adds 3.
            int count = 0;
            foreach (vdBaseObject cobj in objects)
            {
                vdFigure fig = cobj as vdFigure;

                if (fig != null)
                {
                    vdEntities ents = null;
                    // With the hatch option only vdPolyline candidates are split, through a mesh.
                    // Every other option uses the figure's own Explode.
                    if (Flag == VDrawI5.VdConstExplodeEx.vdConstExplodeHatch)
                    {
                        vdPolyline hatch = fig as vdPolyline;
                        if (hatch != null)
                        {
                            ents = new vdEntities();

                            // ToMesh(0) turns the filled polyline into a polyface. Each of its
                            // faces is then rebuilt below as a separate four-point solid polyline.
                            vdPolyface poly = hatch.ToMesh(0);
                            if (poly != null)
                            {
                                // FaceList holds five entries per face, so the loop steps by 5,
                                // and only the first four entries are read as vertex numbers.
                                // Vertex numbers are 1-based, and a negative number is used by its
                                // absolute value while its sign sets a bit in edgeflags. For
                                // example, entries 3, -4, 5, 6 use VertexList[2], [3], [4] and
                                // [5].
                                for (int i = 0; i < poly.FaceList.Count; i += 5)
                                {
                                    byte edgeflags = 0;
                                    int pt = poly.FaceList[i];
                                    // A first entry of 0 skips the face, since 0 - 1 is no valid
                                    // index.
                                    if (pt == 0)
                                        continue;
                                    if (pt < 0)
                                        edgeflags |= 1;
                                    pt = Math.Abs(pt);

                                    // A vertex number above the vertex count drops the whole face,
                                    // so a partly valid face produces no polyline at all.
                                    if (pt > poly.VertexList.Count)
                                        continue;

                                    gPoint a1 = poly.VertexList[pt - 1];
                                    pt = poly.FaceList[i + 1];
                                    if (pt < 0)
                                        edgeflags |= 2;
                                    pt = Math.Abs(pt);
                                    if (pt > poly.VertexList.Count)
                                        continue;
                                    gPoint a2 = poly.VertexList[pt - 1];
                                    pt = poly.FaceList[i + 2];
                                    if (pt < 0)
                                        edgeflags |= 4;
                                    pt = Math.Abs(pt);
                                    if (pt > poly.VertexList.Count)
                                        continue;
                                    gPoint a3 = poly.VertexList[pt - 1];
                                    pt = poly.FaceList[i + 3];
                                    if (pt < 0)
                                        edgeflags |= 8;
                                    pt = Math.Abs(pt);
                                    if (pt > poly.VertexList.Count)
                                        continue;
                                    gPoint a4 = poly.VertexList[pt - 1];


                                    // Each piece first copies the hatch's properties and is then
                                    // given no spline, zero thickness and a new solid fill with no
                                    // boundary. objectwalker_FilterObject leaves a four-point
                                    // polyline with exactly these values out of the hatch option,
                                    // so a later hatch explode does not split the pieces again.
                                    vdPolyline tpoly = new vdPolyline();
                                    tpoly.MatchProperties(hatch, null);
                                    gPoints pts = new gPoints();
                                    pts.Add(new gPoint(a1));
                                    pts.Add(new gPoint(a2));
                                    pts.Add(new gPoint(a3));
                                    pts.Add(new gPoint(a4));
                                    tpoly.VertexList = new Vertexes(pts);
                                    tpoly.SPlineFlag = VdConstSplineFlag.vdSplineNone;
                                    tpoly.Thickness = 0.0;
                                    tpoly.HatchProperties = new vdHatchProperties();
                                    tpoly.HatchProperties.FillMode = VdConstFill.vdFillModeSolid;
                                    tpoly.HatchProperties.DrawBoundary = false;
                                    ents.AddItem(tpoly);
                                }
                            }
                        }
                    }
                    else
                        ents = fig.Explode();

                    if (ents != null && ents.Count > 0)
                    {
                        // Pieces are added only when the figure's owner is a vdEntities
                        // collection. The original is then marked Deleted rather than removed, and
                        // each piece goes into that same owner. A figure with any other owner is
                        // left alone and adds nothing to count.
                        vdEntities tmpOwner = fig.Owner as vdEntities;
                        if (tmpOwner != null)
                        {
                            fig.Deleted = true;
                            foreach (vdFigure figure in ents)
                            {
                                tmpOwner.AddItem(figure);
                                count++;
                            }
                        }
                    }
                }

            }

            //nothing exploded out..
            if (count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exports the files needed to distribute the document into the specified folder
        /// and returns the names of the exported files.
        /// </summary>
        public object ExportDistributionFiles(string FolderName, string FileExtension, VDrawI5.VdConstFileVer CadVer, int Flag)
        {
            // The engine fills the StringArray through the ref argument, and the version is passed
            // as the text of the CadVer member name from ToString. The collected names go back as
            // a COM string array variant.
            MiviTro.Professional.vdCollections.StringArray files = new MiviTro.Professional.vdCollections.StringArray();
            this.Wrapper.ExportDistributionFiles(ref files, FolderName, FileExtension, CadVer.ToString(), true);
            return Variants.StringsArray2Variant(files);
        }

        /// <summary>
        /// Exports the document to a dwf or svg file.
        /// FileProperties may hold a rectangle (left,top,right,bottom) that defines the output size.
        /// Returns true on succefull else returns false.
        /// </summary>
        public bool ExportToFile(string FileName, int FileVersion, object FileProperties)
        {
            // The external file version and the image save size are saved first because the dwf
            // and svg branches overwrite both. Both are put back after the export, whatever it
            // returns.
            string memVersion = this.Wrapper.FileProperties.ExternalFileVersion;
            int memSaveSize = this.Wrapper.ImageSaveSize;
            if (FileName.EndsWith(".dwf", StringComparison.CurrentCultureIgnoreCase))
            {
                string dwfVersion = "c5.5";
                // FileVersion values 1 to 8 choose a dwf version string. Any other number, 0
                // included, keeps "c5.5".
                switch (FileVersion)
                {
                    case 1:
                        dwfVersion = "b6";
                        break;
                    case 2:
                        dwfVersion = "a6";
                        break;
                    case 3:
                        dwfVersion = "c55";
                        break;
                    case 4:
                        dwfVersion = "b55";
                        break;
                    case 5:
                        dwfVersion = "a55";
                        break;
                    case 6:
                        dwfVersion = "c4";
                        break;
                    case 7:
                        dwfVersion = "b4";
                        break;
                    case 8:
                        dwfVersion = "a4";
                        break;
                }
                // Without a usable rectangle the requested size is 36000 by 24000. With four or
                // more values, the width is right minus left and the height is bottom minus top;
                // for example (100, 50, 900, 650) gives 800 by 600.
                Size size = new Size(36000, 24000);
                MiviTro.Geometry.Int32Array rect = Variants.Variant2Int32Array(FileProperties);
                if (rect.Count >= 4)
                {
                    size.Width = rect[2] - rect[0];
                    size.Height = rect[3] - rect[1];
                }
                // The requested size goes through MapExtendsToRect together with the active
                // render's clip bounds, and only the resulting height is stored in ImageSaveSize
                // for the export.
                size = vdRender.MapExtendsToRect(this.Wrapper.ActiveRender.ClipBounds.ToBox(), size);
                this.Wrapper.FileProperties.ExternalFileVersion = dwfVersion;
                this.Wrapper.ImageSaveSize = size.Height;
            }
            else if (FileName.EndsWith(".svg", StringComparison.CurrentCultureIgnoreCase))
            {
                // For svg the size defaults to 1024 by 768, and the version is the FileVersion
                // number as text, so 2 becomes "2".
                Size size = new Size(1024, 768);
                MiviTro.Geometry.Int32Array rect = Variants.Variant2Int32Array(FileProperties);
                if (rect.Count >= 4)
                {
                    size.Width = rect[2] - rect[0];
                    size.Height = rect[3] - rect[1];
                }
                size = vdRender.MapExtendsToRect(this.Wrapper.ActiveRender.ClipBounds.ToBox(), size);
                this.Wrapper.FileProperties.ExternalFileVersion = FileVersion.ToString();
                this.Wrapper.ImageSaveSize = size.Height;
            }
            // Files with any other extension skip both branches and are exported with the
            // document's current version and image size.
            bool ret = this.Wrapper.ExportToFile(FileName);
            this.Wrapper.FileProperties.ExternalFileVersion = memVersion;
            this.Wrapper.ImageSaveSize = memSaveSize;
            return ret;
        }

        /// <summary>
        /// The ObjectWalker calls this for each object. AddTo is cleared first, so an object that
        /// fails a test is left out, and so is any call without a context. A context that is not a
        /// VdConstExplodeEx falls back to vdConstExplodeRegularly. Only the three options tested
        /// below ever select an object.
        /// </summary>
        void objectwalker_FilterObject(object sender, object obj, ref bool AddTo)
        {
            AddTo = false;
            ObjectWalker ow = sender as ObjectWalker;
            if (ow == null || ow.mEventContextObject == null)
                return;
            VDrawI5.VdConstExplodeEx explodeOption = VDrawI5.VdConstExplodeEx.vdConstExplodeRegularly;
            if (ow.mEventContextObject is VDrawI5.VdConstExplodeEx)
                explodeOption = (VDrawI5.VdConstExplodeEx)ow.mEventContextObject;

            // With the solids option, any figure that is not deleted, implements IvdHatchFigure
            // and has a fill mode other than none is selected, whatever its shape.
            if (explodeOption == VDrawI5.VdConstExplodeEx.vdConstExplodeSolids)
            {
                vdFigure fig = obj as vdFigure;
                if (fig == null || fig.Deleted)
                    return;
                IvdHatchFigure hfig = obj as IvdHatchFigure;
                if (hfig == null || hfig.HatchProperties == null || hfig.HatchProperties.FillMode == VdConstFill.vdFillModeNone)
                    return;
                AddTo = true;

            }
            else if (explodeOption == VDrawI5.VdConstExplodeEx.vdConstExplodeTexts)
            {
                // With the texts option, only vdMText objects that are not deleted are selected.
                // Plain single-line texts do not pass the cast.
                vdMText txt = obj as vdMText;
                if (txt == null || txt.Deleted)
                    return;
                AddTo = true;
            }
            else if (explodeOption == VDrawI5.VdConstExplodeEx.vdConstExplodeHatch)
            {
                // With the hatch option, only non-deleted polylines with a solid fill qualify. A
                // polyline with three or four vertices, no spline and zero thickness is already in
                // the form that ExplodeEx produces and is left out. A solid four-point rectangle
                // is therefore never split, while a solid five-point outline is.
                vdPolyline fig = obj as vdPolyline;
                if (fig == null || fig.Deleted)
                    return;

                if (fig.HatchProperties == null || fig.HatchProperties.FillMode != VdConstFill.vdFillModeSolid)
                    return;
                if ((fig.VertexList.Count == 4 || fig.VertexList.Count == 3)
                    && fig.SPlineFlag == VdConstSplineFlag.vdSplineNone && fig.Thickness == 0)
                    return;

                AddTo = true;

            }
        }

        /// <summary>
        /// retVal only seeds the out argument. The engine's FindFile decides the resolved path, and
        /// when it reports failure the method returns null, not the name that was passed in.
        /// </summary>
        public string FindFile(string FileName)
        {
            string retVal = FileName;
            if (this.Wrapper.FindFile(FileName, out retVal))
            {
                return retVal;
            }
            else
                return null;
        }

        /// <summary>
        /// Force mivitro to collect the deleted S from the draw list.
        /// Normally the miviTro engine does this automatically.
        /// </summary>
        public void GarbageCollector()
        {
            // The collection is done by the engine document, so calling this only repeats work the
            // engine would do by itself.
            this.Wrapper.GarbageCollector();
        }

        /// <summary>
        /// Returns the entity that is pointed by a 3D point.
        /// Returns null if no entity could be found in this coordinates.
        /// <example>method:Get3dEntityFromPOINT</example>
        /// </summary>
        public VDrawI5.vdFigure Get3dEntityFromPOINT(object point)
        {
            // The point goes from user to world coordinates and then to a GDI pixel point, which
            // Select3d searches with the active action render's pick size as tolerance. Only the
            // first entity in the result is returned.
            gPoint p3d = Variants.Variant2GPoint(point);
            p3d = this.Wrapper.User2WorldMatrix.Transform(p3d);
            System.Drawing.Point p2d = this.Wrapper.World2PixelMatrix.Transform2GDIPoint(p3d);
            vdEntities cnt = this.Wrapper.Select3d(p2d, this.Wrapper.ActiveActionRender.GlobalProperties.PickSize);
            if (cnt != null && cnt.Count > 0)
                return cvdFigure.Create(cnt[0]);
            else
                return null;
        }


        /// <summary>
        /// Returns the bounding box of all visible entities in a double array.
        /// <example>VDOCUMENT.GetBoundExtends</example>
        /// </summary>
        public object GetBoundExtends()
        {
            // ActiveLayOut builds a new cvdLayout around the engine's active layout on every
            // access, and the box comes from that wrapper.
            object ret = this.ActiveLayOut.GetBoundingBox();
            return ret;
        }

        /// <summary>
        /// Returns the entity that is pointed by a 2d point.
        /// Returns null if no entity could be found in this coordinates.        
        /// use GetEntityFromPointEx  to find out the nested entities.
        /// <example>method:GetEntityFromPOINT</example>
        /// </summary>
        public VDrawI5.vdFigure GetEntityFromPOINT(object point)
        {
            // Unlike Get3dEntityFromPOINT, the pixel point here comes from
            // World2PixelMatrix.Transform, and x and y are cast to int, which cuts off the
            // fraction (12.9 becomes 12). The search then runs on ActionLayout.GetEntityFromPoint
            // instead of Select3d.
            gPoint p3d = Variants.Variant2GPoint(point);
            p3d = this.Wrapper.User2WorldMatrix.Transform(p3d);
            p3d = this.Wrapper.World2PixelMatrix.Transform(p3d);
            System.Drawing.Point p2d = new System.Drawing.Point((int)p3d.x, (int)p3d.y);
            VDrawI5.vdFigure cnt = cvdFigure.Create(this.Wrapper.ActionLayout.GetEntityFromPoint(p2d, this.Wrapper.ActiveActionRender.GlobalProperties.PickSize, false));
            return cnt;
        }

        /// <summary>
        /// Returns the entity that is pointed by a 3D point.Returns null if no entity could be found in this
        /// coordinates.Although the returned entity is not nested when use GetEntityFromPointEx is a pseudo nested entity.        
        /// To find out if you entity is nested you have to check if the bit flag (VdConstGeneralFlag.vdNesteEntity) is up.
        /// we have to be nested the bit flag (VdConstGeneralFlag.vdNesteEntity) is up and the MouseIsOver property is true.
        /// use GetEntityFromPOINTEx  to find out the nested entities.
        /// </summary>
        public VDrawI5.vdFigure GetEntityFromPointEx(object point, ref VDrawI5.vdmatrix mat)
        {
            // The point is converted to pixels the same way as in GetEntityFromPOINT before the
            // nested search runs.
            gPoint p3d = this.Wrapper.User2WorldMatrix.Transform(Variants.Variant2GPoint(point));
            p3d = this.Wrapper.World2PixelMatrix.Transform(p3d);
            System.Drawing.Point p2d = new System.Drawing.Point((int)p3d.x, (int)p3d.y);
            vdFigure ent = null, outer = null;
            Matrix mat2World = null;
            // When the active layout has an active viewport, the nested search runs on the Model
            // layout; otherwise it runs on the active layout itself. Both use the active action
            // render's pick size.
            if (this.Wrapper.ActiveLayOut.ActiveViewPort != null)
                ent = this.Wrapper.Model.GetInnerEntityFromPoint(out mat2World, out outer, p2d, this.Wrapper.ActiveActionRender.GlobalProperties.PickSize, false);
            else
                ent = this.Wrapper.ActiveLayOut.GetInnerEntityFromPoint(out mat2World, out outer, p2d, this.Wrapper.ActiveActionRender.GlobalProperties.PickSize, false);
            // On a miss the method returns before mat is written, so the caller's matrix stays as
            // it was passed in.
            if (ent == null)
                return null;
            mat = new cvdmatrix(mat2World);
            return cvdFigure.Create(ent);
        }

        /// <summary>
        /// Returns the system environment (avars.) with designated name
        /// or config environment Vars, if empty is returned
        /// the requested env. Var is not defined.
        /// </summary>
        public string GetEnvironmentVariable(string variable)
        {
            return this.Wrapper.GetEnvironmentVariable(variable);
        }

        /// <summary>
        /// Try to retrieve all entity using the specified handle
        /// Return null when not found
        /// </summary>
        public VDrawI5.vdPrimary GetFromHandle(string Handle)
        {
            // The handle text becomes a vdHandle and is searched only for vdPrimary objects. A
            // result of another kind becomes null through the as cast before it reaches
            // cvdPrimary.Create.
            return cvdPrimary.Create(this.Wrapper.FindFromHandle(new vdHandle(Handle), typeof(vdPrimary)) as vdPrimary);
        }
        /// <summary>
        /// Returns the object that is pointed by a unique ID.
        /// Returns Null if ID could not be found.
        /// Note : Use the GetID method to get the unique ID of a specified object
        /// </summary>
        public VDrawI5.vdPrimary GetFromID(int ID)
        {
            // The ID is taken as the numeric value of a COM IUnknown pointer, so it has to come
            // from a live object in this process. Any exception from Marshal.GetObjectForIUnknown
            // turns into a null result, and an object that is not a vdPrimary reaches
            // cvdPrimary.Create as null.
            IntPtr unk = new IntPtr(ID);
            object vobj = null;
            try
            {
                vobj = Marshal.GetObjectForIUnknown(unk);
            }
            catch
            {
                return null;
            }
            return cvdPrimary.Create(vobj as vdPrimary);
        }

        /// <summary>
        /// Returns the Xspace and the Yaspace of the grid.
        /// </summary>
        public void GetGridSpace(ref double xvalue, ref double yvalue)
        {
            // The grid spacing is read straight from the engine document into the two ref
            // arguments; SetGridSpace writes the same two values.
            xvalue = this.Wrapper.GridSpaceX;
            yvalue = this.Wrapper.GridSpaceY;
        }

        /// <summary>
        /// Returns the grip of a selected entity that is pointed by given point.
        /// Returns null if no grip for the selected entity could be found the the specified point.
        /// Use Index to retrieve from returned entity the grip that was selected.
        /// </summary>
        public bool GetGripFromPOINT(object point, out VDrawI5.vdFigure entity, out short Index)
        {
            // The outputs are reset first, so a miss returns false with a null entity and index 0.
            Index = 0;
            entity = null;
            gPoint p3d = Variants.Variant2GPoint(point);
            p3d = this.Wrapper.User2WorldMatrix.Transform(p3d);
            // Grips are searched in view coordinates from World2ViewMatrix, not in pixels as the
            // entity pickers above do. mIndex starts at -1, and the engine sets it to the picked
            // grip, which is then narrowed to short.
            p3d = this.Wrapper.World2ViewMatrix.Transform(p3d);
            int mIndex = -1;
            vdFigure ent = this.Wrapper.GetGripFromPoint(p3d, ref mIndex);
            if (ent == null)
                return false;
            entity = cvdFigure.Create(ent);
            Index = (short)mIndex;
            return true;
        }

        /// <summary>
        /// Get objects that pointed by the mouse, One is pseudo or real nested if any. 
        /// Returns true on succefull else returns false and values of Outer and Inner parameters are unknown..
        /// If entity is nested the Outer object is the nested entity and Inner object is the entity that that is pointed.
        /// If entity is not nested Outer are the same. 
        /// An entity is nested if is member of a vdViewport,vdInsert,vdAttribDef objects
        /// <example>method:GetMouseOverEntity</example>
        /// </summary>
        public bool GetMouseOverEntity(object point, ref VDrawI5.vdFigure Outer, ref VDrawI5.vdFigure Inner, ref VDrawI5.vdmatrix mat2world)
        {
            // The lookup is the same as in GetEntityFromPointEx, but the last argument is true,
            // and on success all three ref outputs are set: Outer from the outer entity, Inner
            // from the picked one.
            gPoint p3d = this.Wrapper.User2WorldMatrix.Transform(Variants.Variant2GPoint(point));
            p3d = this.Wrapper.World2PixelMatrix.Transform(p3d);
            System.Drawing.Point p2d = new System.Drawing.Point((int)p3d.x, (int)p3d.y);
            vdFigure ent = null, outer = null;
            Matrix matToWorld = null;
            if (this.Wrapper.ActiveLayOut.ActiveViewPort != null)
                ent = this.Wrapper.Model.GetInnerEntityFromPoint(out matToWorld, out outer, p2d, this.Wrapper.ActiveActionRender.GlobalProperties.PickSize, true);
            else
                ent = this.Wrapper.ActiveLayOut.GetInnerEntityFromPoint(out matToWorld, out outer, p2d, this.Wrapper.ActiveActionRender.GlobalProperties.PickSize, true);
            // On a miss the method returns false before any ref argument is written.
            if (ent == null)
                return false;

            mat2world = new cvdmatrix(matToWorld);
            Inner = cvdFigure.Create(ent);
            Outer = cvdFigure.Create(outer);
            return true;
        }

        /// <summary>
        /// Returns the Xspace and the Yaspace of the snapping grid.
        /// </summary>
        public void GetSnapSpace(ref double xvalue, ref double yvalue)
        {
            xvalue = this.Wrapper.SnapSpaceX;
            yvalue = this.Wrapper.SnapSpaceY;
        }

        public VDrawI5.vdObject GetWrapperObject(object vdfObj)
        {
            // Arrays are handled by size: an empty array gives null, a single element is unwrapped
            // by calling this method again on it, and two or more elements must all be vdFigure
            // objects, which are gathered into a temporary selection.
            if (vdfObj is Array)
            {
                if (((Array)vdfObj).Length == 0)
                    return null;

                if (((Array)vdfObj).Length == 1)
                    return GetWrapperObject(((Array)vdfObj).GetValue(0));

                // The selection is linked to this document but is not added to Selections here.
                // Its name joins "TempSet_" with the selection's own Id, so Id 42 gives
                // "TempSet_42".
                vdSelection sset = new vdSelection();
                sset.SetUnRegisterDocument(this.Wrapper);
                sset.Name = "TempSet_" + sset.Id.ToString();
                foreach (object obj in (Array)vdfObj)
                {
                    // One element that is not a figure makes the whole call return null, even
                    // after earlier elements were added.
                    if (!(obj is vdFigure))
                        return null;
                    sset.AddItem(obj as vdFigure, false, vdSelection.AddItemCheck.Nochecking);
                }
                return new cvdSelection(sset);
            }

            // The checks run in order and the first match wins. Any object that is a vdPrimary is
            // therefore wrapped through cvdPrimary.Create, even if a later branch would also match
            // its type.
            if (vdfObj is vdPrimary)
                return cvdPrimary.Create(vdfObj as vdPrimary);
            if (vdfObj is vdDocument)
                return new cvdDocument(vdfObj as vdDocument);
            if (vdfObj is vdImages)
                return new cvdImages(vdfObj as vdImages);
            if (vdfObj is vdHatchPatterns)
                return new cvdHatchPatterns(vdfObj as vdHatchPatterns);
            if (vdfObj is vdLineTypes)
                return new cvdLineTypes(vdfObj as vdLineTypes);
            if (vdfObj is vdLayers)
                return new cvdLayers(vdfObj as vdLayers);
            if (vdfObj is vdBlocks)
                return new cvdBlocks(vdfObj as vdBlocks);
            if (vdfObj is vdEntities)
                return new cvdEntities(vdfObj as vdEntities);
            if (vdfObj is vdSelection)
                return new cvdSelection(vdfObj as vdSelection);
            if (vdfObj is vdSelections)
                return new cvdSelections(vdfObj as vdSelections);
            if (vdfObj is vdImageDef)
                return new cvdImageDef(vdfObj as vdImageDef);
            if (vdfObj is vdLineType)
                return new cvdLineType(vdfObj as vdLineType);
            if (vdfObj is vdHatchPattern)
                return new cvdHatchPattern(vdfObj as vdHatchPattern);
            if (vdfObj is vdColor)
                return new cvdColor(vdfObj as vdColor);
            if (vdfObj is vdPalette)
                return new cvdPalette(vdfObj as vdPalette);
            if (vdfObj is vdFilterObject)
                return new cvdFilterObject(vdfObj as vdFilterObject);
            if (vdfObj is Matrix)
                return new cvdmatrix(vdfObj as Matrix);
            if (vdfObj is gPoint)
                return new cvdxyz(vdfObj as gPoint);
            if (vdfObj is gPoints)
                return new cvdxyzlist(vdfObj as gPoints);
            // An object that fits none of the engine types is returned as it is if it already
            // implements VDrawI5.vdObject, and as null otherwise.
            return vdfObj as VDrawI5.vdObject;
        }

        /// <summary>
        /// Is true if the document is modified.
        /// </summary>
        public bool IsModified()
        {
            return this.Wrapper.Document.IsModified;
        }

        /// <summary>
        /// Create an new document deleting the old one.
        /// <example>method:New</example>
        /// </summary>
        public bool New()
        {
            this.Wrapper.New();
            return true;
        }

        /// <summary>
        /// Opens a file .If the specified file name is null then it opens the file dialog to request a file
        /// from the user.WindowHandleToPlaceCaption parameter is used as a DC input. If value is 0 then the
        /// application specified the WindowHandle. If the value is not 0 specifies the window that will display the
        /// progress of the file read in its caption and not in the status bar.
        /// </summary>
        public bool Open(string FileName, int WindowHandleToPlaceCaption, short FileChecking)
        {
            // A null or empty name opens the engine's open-file dialog, and its result becomes the
            // name to open.
            if (FileName == null || FileName == "")
                FileName = this.Wrapper.GetOpenFileNameDlg(1, "", 0) as string;
            mFileError = "";
            // The error handler is attached only while Open runs, so GenericError messages raised
            // at other times do not change FileError. Removal uses a new delegate, which works
            // because delegates on the same target and method compare equal.
            this.Wrapper.GenericError += new vdDocument.GenericErrorEventHandler(Wrapper_GenericError);
            bool ret = this.Wrapper.Open(FileName);
            this.Wrapper.GenericError -= new vdDocument.GenericErrorEventHandler(Wrapper_GenericError);
            // The view is redrawn whether or not the open succeeded.
            this.Wrapper.Redraw(false);
            return ret;
        }
        /// <summary>
        /// Purges the specified entities.
        /// Return an array on object that is depending on the purge flag parameter.
        /// <list type="">
        /// <item>ALLEX,clean only unused entities by doing a search into the entire collection.</item>
        /// <item>LAYERSEX,clean only unused layers by doing a search into the entire collection.</item>
        /// <item>TEXTSTYLESEX,clean only unused textstyles by doing a search into the entire collection.</item>
        /// <item>DIMSTYLESEX,clean only unused dimstyles by doing a search into the entire collection.</item>
        /// <item>BLOCKSEX,clean only unused blocks by doing a search into the entire collection.</item>
        /// <item>IMAGESEX,clean only unused images by doing a search into the entire collection.</item>
        /// <item>ALL,clean only unused entities by doing a search into an indexed collection.</item>
        /// <item>LAYERS,clean only unused layers by doing a search into an indexed collection.</item>
        /// <item>TEXTSTYLES,clean only unused textstyles by doing a search into an indexed collection.</item>
        /// <item>DIMSTYLES,clean only unused dimstyles by doing a search into an indexed collection.</item>
        /// <item>BLOCKS,clean only unused blocks by doing a search into an indexed collection.</item>
        /// <item>IMAGES,clean only unused images by doing a search into an indexed collection.</item>
        /// <item>GETLAYERS,returns the unused layers.</item>
        /// <item>GETTEXTSTYLES,returns the unsed textstyles.</item>
        /// <item>GETDIMSTYLES,returns the unused dimstyles.</item>
        /// <item>GETBLOCKS,returns the unused blocks.</item> 
        ///</list>
        /// </summary>
        public object Purge(string PurgeFlag)
        {
            // The current ExtendedDeletedCheck is saved, because each case sets it for its own
            // purge. It is put back at the end, also for an unknown flag, which leaves ret null.
            bool mem = this.Wrapper.ExtendedDeletedCheck;
            object ret = null;
            // ToUpper makes the flag case-insensitive, so "layersEx" runs LAYERSEX. The EX forms
            // set ExtendedDeletedCheck to true, while the plain and GET forms set it to false. A
            // null PurgeFlag throws NullReferenceException here.
            switch (PurgeFlag.ToUpper())
            {
                case "ALLEX":
                    this.Wrapper.ExtendedDeletedCheck = true;
                    ret = this.Wrapper.Purge();
                    break;
                case "LAYERSEX":
                    this.Wrapper.ExtendedDeletedCheck = true;
                    ret = this.Wrapper.Layers.Purge();
                    break;
                case "TEXTSTYLESEX":
                    this.Wrapper.ExtendedDeletedCheck = true;
                    ret = this.Wrapper.TextStyles.Purge();
                    break;
                case "DIMSTYLESEX":
                    this.Wrapper.ExtendedDeletedCheck = true;
                    ret = this.Wrapper.DimStyles.Purge();
                    break;
                case "BLOCKSEX":
                    this.Wrapper.ExtendedDeletedCheck = true;
                    ret = this.Wrapper.Blocks.Purge();
                    break;
                case "IMAGESEX":
                    this.Wrapper.ExtendedDeletedCheck = true;
                    ret = this.Wrapper.Images.Purge();
                    break;

                case "ALL":
                    this.Wrapper.ExtendedDeletedCheck = false;
                    ret = this.Wrapper.Purge();
                    break;
                case "LAYERS":
                    this.Wrapper.ExtendedDeletedCheck = false;
                    ret = this.Wrapper.Layers.Purge();
                    break;
                case "TEXTSTYLES":
                    this.Wrapper.ExtendedDeletedCheck = false;
                    ret = this.Wrapper.TextStyles.Purge();
                    break;
                case "DIMSTYLES":
                    this.Wrapper.ExtendedDeletedCheck = false;
                    ret = this.Wrapper.DimStyles.Purge();
                    break;
                case "BLOCKS":
                    this.Wrapper.ExtendedDeletedCheck = false;
                    ret = this.Wrapper.Blocks.Purge();
                    break;
                case "IMAGES":
                    this.Wrapper.ExtendedDeletedCheck = false;
                    ret = this.Wrapper.Images.Purge();
                    break;

                case "GETLAYERS":
                    {
                        this.Wrapper.ExtendedDeletedCheck = false;
                        vdLayers tmpLayers = new vdLayers();
                        // GetUnUsedTables takes one collection per table kind, and only the first
                        // slot, the layers one, gets a collection here. The unused layers are
                        // wrapped one by one into an object array sized to their count, so the
                        // array has zero length when nothing is unused.
                        Wrapper.GetUnUsedTables(tmpLayers, null, null, null, null, null, null);
                        int i = 0;
                        Array arr = Array.CreateInstance(typeof(object), tmpLayers.Count);
                        foreach (vdLayer layer in tmpLayers)
                        {
                             object objLayer = new cvdLayer(layer);
                            arr.SetValue(objLayer, i);
                            i++;
                        }
                        ret = arr;
                    }
                    break;

                case "GETTEXTSTYLES":
                    {
                        this.Wrapper.ExtendedDeletedCheck = false;
                        vdTextstyles tmpTxtStls = new vdTextstyles();
                        // Same pattern as GETLAYERS, with the text style collection in the fifth
                        // slot of GetUnUsedTables.
                        Wrapper.GetUnUsedTables(null, null, null, null, tmpTxtStls, null, null);
                        int i = 0;
                        Array arr = Array.CreateInstance(typeof(object), tmpTxtStls.Count);
                        foreach (vdTextstyle stl in tmpTxtStls)
                        {
                            object objTxtStl = new cvdTextstyle(stl);
                            arr.SetValue(objTxtStl, i);
                            i++;
                        }
                        ret = arr;
                    }
                    break;

                case "GETDIMSTYLES":
                    {
                        this.Wrapper.ExtendedDeletedCheck = false;
                        vdDimstyles tmpDimstls = new vdDimstyles();
                        // Same pattern, with the dim style collection in the third slot of
                        // GetUnUsedTables.
                        Wrapper.GetUnUsedTables(null, null, tmpDimstls, null, null, null, null);
                        int i = 0;
                        Array arr = Array.CreateInstance(typeof(object), tmpDimstls.Count);
                        foreach (vdDimstyle stl in tmpDimstls)
                        {
                            object objStl = new cvdDimstyle(stl);
                            arr.SetValue(objStl, i);
                            i++;
                        }
                        ret = arr;
                    }
                    break;

                case "GETBLOCKS":
                    {
                        this.Wrapper.ExtendedDeletedCheck = false;
                        vdBlocks tmpBlocks = new vdBlocks();
                        // Same pattern, with the block collection in the second slot of
                        // GetUnUsedTables.
                        Wrapper.GetUnUsedTables(null, tmpBlocks, null, null, null, null, null);
                        int i = 0;
                        Array arr = Array.CreateInstance(typeof(object), tmpBlocks.Count);
                        foreach (vdBlock block in tmpBlocks)
                        {
                            object objBlock = new cvdBlock(block);
                            arr.SetValue(objBlock, i);
                            i++;
                        }
                        ret = arr;
                    }
                    break;
            }
            // The saved flag is restored after every case, so a purge never leaves
            // ExtendedDeletedCheck changed for later engine work.
            this.Wrapper.ExtendedDeletedCheck = mem;
            return ret;
        }
        /// <summary>
        /// Returns  an pointer to an image.
        /// </summary>
        public object RenderToBitmap(int ImageWidth, int ImageHeight, object LowerLeftPoint, object UperRightPoint)
        {
            // The area to draw is a Box built with AddPoint from the two world corners given by
            // the caller.
            Box ext = new Box();
            ext.AddPoint(Variants.Variant2GPoint(LowerLeftPoint));
            ext.AddPoint(Variants.Variant2GPoint(UperRightPoint));

            vdSelection sSet = new vdSelection();
            sSet.SetUnRegisterDocument(this.Wrapper);
            // The temporary selection is linked to this document, filled from the action layout's
            // entities only for drawing, and emptied with RemoveAll once the image exists.
            sSet.AddRange(this.Wrapper.ActionLayout.Entities, vdSelection.AddItemCheck.dxfHasNoOwnerCheck);
            // The image uses the active render's background color and settings at the requested
            // pixel size, over the box above.
            Bitmap bmp = sSet.ToImage(this.Wrapper.ActiveRender.BkColor, this.Wrapper.ActiveRender, new Size(ImageWidth, ImageHeight), ext); ;
            sSet.RemoveAll();
            if (bmp == null)
                return null;
            // A null bitmap gives null. Otherwise the bitmap is converted to an OLE picture object
            // for COM callers.
            return IxreNia.STDOLE.Utilities.BitmapToIPictureDisp(bmp);
        }

        /// <summary>
        /// Renders to the specified DC
        /// LowerLeftPoint, UperRirghtPoint coordinates on world around which we want to render
        /// the view, destWidthPix, destHeightPix defines the size on the destination DC.
        /// </summary>
        public void RenderToDC(int destDC, object LowerLeftPoint, object UperRirghtPoint, short destWidthPix, short destHeightPix)
        {
            System.Drawing.Graphics g = null;
            try
            {
                // destDC is a GDI device context handle passed as int and wrapped in an IntPtr.
                // The Graphics object built on it is disposed after drawing.
                g = System.Drawing.Graphics.FromHdcInternal(new IntPtr(destDC));
                if (g != null)
                {
                    // The world box comes from the two corner variants, and the destination size
                    // is given in pixels as short values.
                    this.Wrapper.ActiveLayOut.RenderToGraphics(g, new Box(Variants.Variant2GPoint(LowerLeftPoint), Variants.Variant2GPoint(UperRirghtPoint)), destWidthPix, destHeightPix);
                    g.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// Save the current file.
        /// Returns true on succefull else returns false.
        /// </summary>
        public bool Save()
        {
            // Saves under the current FileName with vdFileDefault. An empty FileName leads SaveAs
            // to show the save dialog.
            return this.SaveAs(this.FileName, VDrawI5.VdConstFileVer.vdFileDefault);
        }

        /// <summary>
        /// Save the file with the specified file name.If file name is null then a
        /// save dialog is presented to the user.
        /// Returns true on succefull else returns false.
        /// </summary>
        public bool SaveAs(string FileName, VDrawI5.VdConstFileVer CadVer)
        {
            // ext starts as the name of the CadVer member. When the dialog is shown, the dialog's
            // output replaces it, and that text becomes the engine Version for this save.
            string ext = CadVer.ToString();
            if (FileName == null || FileName == "")
                FileName = this.Wrapper.GetSaveFileNameDlg(this.Wrapper.FileName, out ext);
            // A control attached to the document is updated before the save starts.
            if (this.Wrapper.ActionControl != null)
                this.Wrapper.ActionControl.Update();
            // The previous Version is put back only when the save fails. A successful SaveAs
            // therefore leaves the document on the version it was saved with, and FileVersion
            // reports that version afterwards.
            string mem = this.Wrapper.Version;
            this.Wrapper.Version = ext;
            mFileError = "";
            // As in Open, the error handler is attached only for the SaveAs call, so FileError
            // shows the last engine message raised by this save.
            this.Wrapper.GenericError += new vdDocument.GenericErrorEventHandler(Wrapper_GenericError);
            bool ret = this.Wrapper.SaveAs(FileName);
            this.Wrapper.GenericError -= new vdDocument.GenericErrorEventHandler(Wrapper_GenericError);
            if (!ret)
                this.Wrapper.Version = mem;
            return ret;
        }

        /// <summary>
        /// Saves the current document into memory in a compressed form
        /// return null when failed otherwise the document in a byte array and returns the size of the array.
        /// </summary>
        public int SaveToCompressMemory(out object ByteArray)
        {
            // ByteArray starts as null and stays null, with a return of 0, when ToStream(true)
            // gives null. Otherwise it holds a copy of the stream's bytes, and the return is the
            // stream length, which equals the array length.
            ByteArray = null;
            MemoryStream mem = this.Wrapper.ToStream(true);
            if (mem == null)
                return 0;
            ByteArray = mem.ToArray();
            int size = (int)mem.Length;
            mem.Close();
            return size;
        }

        /// <summary>
        /// Saves the current document into memory
        /// returns null when failed otherwise the document in a byte array and
        /// returns the size of the array.
        /// </summary>
        public int SaveToMemory(out object ByteArray)
        {
            // Works like SaveToCompressMemory but with ToStream() and no compression flag. The
            // bytes match what CreateFromMemory loads in its fallback path.
            ByteArray = null;
            MemoryStream mem = this.Wrapper.ToStream();
            if (mem == null)
                return 0;
            ByteArray = mem.ToArray();
            int size = (int)mem.Length;
            mem.Close();
            return size;
        }

        /// <summary>
        /// Saves the document in a base string such as.
        /// get the document:string a = VDOCUMENT.SaveToMemoryString(1);
        /// create the document: VDOCUMENT.createFromMemoryString(a,1);
        /// the parameter is for future use..
        /// </summary>
        public string SaveToMemoryString(int flag)
        {
            // The compressed stream is encoded as base64 text, where every 3 bytes become 4
            // characters. CreateFromMemoryString reverses this with the same compression flag.
            MemoryStream memory = this.Wrapper.ToStream(true);
            if (memory == null)
                return null;
            string vs = Convert.ToBase64String(memory.ToArray());
            memory.Close();
            return vs;
        }

        /// <summary>
        /// Sets the Xspace and the Yaspace of the grid.
        /// </summary>
        public void SetGridSpace(double xvalue, double yvalue)
        {
            // The grid spacing is written to the engine document as given, with no check on the
            // values.
            this.Wrapper.GridSpaceX = xvalue;
            this.Wrapper.GridSpaceY = yvalue;
        }

        /// <summary>
        /// SetModifiedFlag
        /// </summary>
        public void SetModifiedFlag(bool Value)
        {
            // Writes the engine's modified flag directly, and IsModified reads the same flag.
            this.Wrapper.Document.IsModified = Value;
        }



        /// <summary>
        /// Sets the Xspace and the Yaspace of the snapping grid.
        /// </summary>
        public void SetSnapSpace(double xvalue, double yvalue)
        {
            // The snap spacing is written to the engine document as given, with no check on the
            // values.
            this.Wrapper.SnapSpaceX = xvalue;
            this.Wrapper.SnapSpaceY = yvalue;
        }

        /// <summary>
        /// Every GenericError overwrites mFileError, so when one Open or SaveAs raises several
        /// errors, only the last message is kept. The member name is not stored.
        /// </summary>
        void Wrapper_GenericError(object sender, string Membername, string errormessage)
        {
            mFileError = errormessage;
        }

        public VDrawI5.vdColor ActiveColor
        {
            // Each read builds a new cvdColor around the engine's active pen color. The same holds
            // for the fill colors below.
            get { return new cvdColor(this.Wrapper.ActivePenColor); }
        }

        public string ActiveDimStyle
        {
            get { return this.Wrapper.ActiveDimStyle.Name; }
            set
            {
                // A name that is not found leaves the active dim style unchanged and raises no
                // error.
                vdDimstyle dimstyle = this.Wrapper.DimStyles.FindName(value);
                if (dimstyle != null)
                    this.Wrapper.ActiveDimStyle = dimstyle;
            }
        }

        public VDrawI5.vdColor ActiveFillBkColor
        {
            get { return new cvdColor(this.Wrapper.ActiveHatchProperties.FillBkColor); }
        }

        public VDrawI5.vdColor ActiveFillColor
        {
            get { return new cvdColor(this.Wrapper.ActiveHatchProperties.FillColor); }
        }

        public VDrawI5.VdConstFill ActiveFillMode
        {
            // The fill mode is cast by its numeric value between the COM enum and the engine enum,
            // in both directions.
            get { return (VDrawI5.VdConstFill)this.Wrapper.ActiveHatchProperties.FillMode; }
            set { this.Wrapper.ActiveHatchProperties.FillMode = (VdConstFill)value; }
        }

        public string ActiveLayer
        {
            get { return this.Wrapper.ActiveLayer.Name; }
            set
            {
                // A layer name that is not found leaves the active layer unchanged and raises no
                // error.
                vdLayer layer = this.Wrapper.Layers.FindName(value);
                if (layer != null)
                    this.Wrapper.ActiveLayer = layer;
            }
        }

        public VDrawI5.vdLayout ActiveLayOut
        {
            get { return new cvdLayout(this.Wrapper.ActiveLayOut); }
            set
            {
                // null clears the engine's active layout. Any other value is cast to cvdLayout, so
                // a layout object of another class throws InvalidCastException.
                if (value == null)
                    this.Wrapper.ActiveLayOut = null;
                else
                    this.Wrapper.ActiveLayOut = ((cvdLayout)value).Wrapper;
            }
        }

        public VDrawI5.vdEntities ActiveLayOutEntities
        {
            // Returns the entities of ActionLayout, while Entities always returns the entities of
            // the Model layout.
            get { return new cvdEntities(this.Wrapper.ActionLayout.Entities); }
        }

        public VDrawI5.VdConstPen ActivePenStyle
        {
            get
            {
                // Negative engine pen numbers are shifted by 1000 for COM, so -1 reads as 999 and
                // -2 as 998. Non-negative numbers pass through unchanged.
                int pen = OpenVDF.StreamReader.ConvertToVDF(this.Wrapper.ActiveLineType, this.Wrapper.Document.LineTypes);
                if (pen < 0)
                    pen = 1000 + pen;
                return (VDrawI5.VdConstPen)pen;
            }
            set
            {
                // The setter reverses the getter's shift: 999 is sent to the engine as -1, 998 as
                // -2, and every other number goes through ConvertFromVDF as it is.
                int pen = (int)value;
                if (pen == 999)
                    pen = -1;
                else if (pen == 998)
                    pen = -2;
                this.Wrapper.ActiveLineType = OpenVDF.StreamReader.ConvertFromVDF(pen, this.Wrapper.Document.LineTypes);
            }
        }

        public double ActivePenWidth
        {
            get { return this.Wrapper.ActivePenWidth; }
            set { this.Wrapper.ActivePenWidth = value; }
        }

        public double ActiveTextHeight
        {
            // Height is read from and written to the active text style itself, so setting it
            // changes that style and not a separate document value.
            get { return this.Wrapper.ActiveTextStyle.Height; }
            set { this.Wrapper.ActiveTextStyle.Height = value; }
        }

        public VDrawI5.VdConstHorJust ActiveTextHorJustify
        {
            get { return (VDrawI5.VdConstHorJust)this.Wrapper.ActiveTextHorJustify; }
            set { this.Wrapper.ActiveTextHorJustify = (VdConstHorJust)value; }
        }

        public string ActiveTextStyle
        {
            get { return this.Wrapper.ActiveTextStyle.Name; }
            set
            {
                // A text style name that is not found leaves the active style unchanged and raises
                // no error.
                vdTextstyle style = this.Wrapper.TextStyles.FindName(value);
                if (style != null)
                    this.Wrapper.ActiveTextStyle = style;
            }
        }

        public VDrawI5.VdConstVerJust ActiveTextVerJustify
        {
            get { return (VDrawI5.VdConstVerJust)this.Wrapper.ActiveTextVerJustify; }
            set { this.Wrapper.ActiveTextVerJustify = (VdConstVerJust)value; }
        }

        public double Angbase
        {
            get { return this.Wrapper.AngBase; }
            // On set the angle passes through Globals.FixAngle before it is stored, while the
            // getter returns the stored value as it is.
            set { this.Wrapper.AngBase = MiviTro.Geometry.Globals.FixAngle(value); }
        }

        public VDrawI5.VdConstAngDir Angdir
        {
            get { return (VDrawI5.VdConstAngDir)this.Wrapper.Angdir; }
            set { this.Wrapper.Angdir = (VdConstAngDir)value; }
        }

        public VDrawI5.VdConstAunits Aunits
        {
            // Angular units live in the engine's aunits object, whose UType is cast by number
            // between the two enums; Auprec uses the precision of the same object.
            get { return (VDrawI5.VdConstAunits)this.Wrapper.aunits.UType; }
            set { this.Wrapper.aunits.UType = (VdConstAunits)value; }
        }

        public short Auprec
        {
            get { return this.Wrapper.aunits.Precision; }
            set { this.Wrapper.aunits.Precision = value; }
        }

        public object Axis3DRotations
        {
            // Goes through ActiveLayOut, which wraps the engine's active layout anew on each
            // access. TargetPoint, showEdge and View3DMode work the same way.
            get { return this.ActiveLayOut.Axis3DRotations; }
            set { this.ActiveLayOut.Axis3DRotations = value; }
        }

        public object BasePoint
        {
            // Points cross the COM boundary as variants: GPoint2Variant converts them on get and
            // Variant2GPoint on set.
            get { return Variants.GPoint2Variant(this.Wrapper.BasePoint); }
            set { this.Wrapper.BasePoint = Variants.Variant2GPoint(value); }
        }

        public short BlockColorOper
        {
            get { return (short)this.Wrapper.BlockColorOper; }
            set
            {
                // Only 0 and 1 are accepted, and any other value is ignored without an error.
                if (value == 0 || value == 1)
                    this.Wrapper.BlockColorOper = (vdDocument.BlockColorOperEnum)value;
            }
        }

        public VDrawI5.vdBlocks Blocks
        {
            get { return new cvdBlocks(this.Wrapper.Blocks); }
        }

        public VDrawI5.VdConstLineWeight DefaultLineWeight
        {
            get { return (VDrawI5.VdConstLineWeight)this.Wrapper.ActiveLineWeight; }
            set { this.Wrapper.ActiveLineWeight = (VdConstLineWeight)value; }
        }

        public VDrawI5.vdDimstyles DimStyles
        {
            get { return new cvdDimstyles(this.Wrapper.DimStyles); }
        }

        public VDrawI5.vdEntities Entities
        {
            // Always the entities of the Model layout, whichever layout is active.
            get { return new cvdEntities(this.Wrapper.Model.Entities); }
        }

        public string FileError
        {
            // Returns the message kept by Wrapper_GenericError during the last Open or SaveAs, or
            // an empty string when that call raised no error.
            get { return mFileError; }
        }

        public string FileName
        {
            get { return this.Wrapper.FileName; }
            set { this.Wrapper.FileName = value; }
        }

        /// <summary>
        /// The custom file properties as an array of name,value pairs.
        /// </summary>
        public object FileProperties
        {
            get
            {
                MiviTro.Professional.vdCollections.StringArray props = new MiviTro.Professional.vdCollections.StringArray();
                // Each stored property is a "name=value" string split on '='. Only strings with
                // exactly two parts are returned, so "a=b=c" is skipped, and the names and values
                // come out as one flat array.
                foreach (string prop in this.Wrapper.FileProperties.CustomProperties)
                {
                    string[] parts = prop.Split('=');
                    if (parts != null && parts.Length == 2)
                    {
                        props.AddItem(parts[0]);
                        props.AddItem(parts[1]);
                    }
                }
                return Variants.StringsArray2Variant(props);
            }
            set
            {
                // The old properties are removed before the pairs are read. Items are taken two at
                // a time, so an unpaired last item is dropped: ["A","1","B"] stores only "A=1".
                this.Wrapper.FileProperties.CustomProperties.RemoveAll();
                MiviTro.Professional.vdCollections.StringArray props = Variants.Variant2StringsArray(value);
                for (int i = 0; i < props.Count; i += 2)
                {
                    if (i < props.Count - 1)
                        this.Wrapper.FileProperties.CustomProperties.AddItem(props[i] + "=" + props[i + 1]);
                }
            }
        }

        public string FileVersion
        {
            get { return this.Wrapper.Version; }
            set
            {
                // The text is lowercased and only dwg or dxf prefixes are mapped, by their ending.
                // "dwg14" gives "DXF14", "DXF2005" gives "DXF2004", and any unmatched text such as
                // "pdf" gives "DefaultVersion".
                string ver = value.ToLower();
                if (ver.StartsWith("dwg") || ver.StartsWith("dxf"))
                {
                    if (ver.EndsWith("10"))
                        this.Wrapper.Version = "DXF10";
                    else if (ver.EndsWith("11"))
                        this.Wrapper.Version = "DXF11";
                    else if (ver.EndsWith("13"))
                        this.Wrapper.Version = "DXF13";
                    else if (ver.EndsWith("14"))
                        this.Wrapper.Version = "DXF14";
                    else if (ver.EndsWith("2000"))
                        this.Wrapper.Version = "DXF2000";
                    else if (ver.EndsWith("2004"))
                        this.Wrapper.Version = "DXF2004";
                    else if (ver.EndsWith("2005"))
                        this.Wrapper.Version = "DXF2004";
                    else
                        this.Wrapper.Version = "DefaultVersion";
                }
                else
                    this.Wrapper.Version = "DefaultVersion";
            }
        }

        public double FocalLength
        {
            // The focal length, like the lens angle and the perspective mode below, belongs to
            // ActionLayout and not to the document itself.
            get { return this.Wrapper.ActionLayout.FocalLength; }
            set { this.Wrapper.ActionLayout.FocalLength = value; }
        }

        public bool GridMode
        {
            get { return this.Wrapper.GridMode; }
            set { this.Wrapper.GridMode = value; }
        }

        public VDrawI5.VdConstGripBlock GripBlock
        {
            get { return (VDrawI5.VdConstGripBlock)this.Wrapper.GripBlock; }
            set { this.Wrapper.GripBlock = (VdConstGripBlock)value; }
        }

        public VDrawI5.VdConstGripSnap GripSnap
        {
            // The engine keeps this as a bool. Reading gives 1 or 0, and on set only the value 1
            // turns it on. LineWeightDisplay uses the same mapping.
            get { return (VDrawI5.VdConstGripSnap)(this.Wrapper.GripSnap ? 1 : 0); }
            set { this.Wrapper.GripSnap = (int)value == 1; }
        }

        public VDrawI5.vdHatchPatterns HatchPatterns
        {
            get { return new cvdHatchPatterns(this.Wrapper.HatchPatterns); }
        }

        public int IDCount
        {
            // Reports the engine document's PrimaryCount.
            get { return this.Wrapper.PrimaryCount; }
        }

        public bool IgnoreDeleted
        {
            // Reads and writes the static field, so the value is shared by every instance of this
            // class.
            get { return mIgnoreDeleted; }
            set { mIgnoreDeleted = value; }
        }

        public VDrawI5.vdImages Images
        {
            get { return new cvdImages(this.Wrapper.Images); }
        }

        public bool KeepAttributeHeight
        {
            get { return this.Wrapper.KeepAttributeHeight; }
            set { this.Wrapper.KeepAttributeHeight = value; }
        }

        public object LastPoint
        {
            // Read-only here: the engine's last point goes out as a variant, and this class offers
            // no setter.
            get { return Variants.GPoint2Variant(this.Wrapper.LastPoint); }
        }

        public VDrawI5.vdLayers Layers
        {
            get { return new cvdLayers(this.Wrapper.Layers); }
        }

        public VDrawI5.vdLayouts LayOuts
        {
            get { return new cvdLayouts(this.Wrapper.LayOuts); }
        }

        public double LensAngle
        {
            get { return this.Wrapper.ActionLayout.LensAngle; }
            set { this.Wrapper.ActionLayout.LensAngle = value; }
        }

        public VDrawI5.vdLights Lights
        {
            get { return new cvdLights(this.Wrapper.Lights); }
        }

        /// <summary>
        /// The limits of the active layout as an array of four doubles (minx,miny,maxx,maxy).
        /// </summary>
        public object Limits
        {
            get
            {
                // Returns a new double array filled from the active layout's limits, so changing
                // the array does not change the layout.
                double[] limits = new double[4];
                limits[0] = this.Wrapper.ActiveLayOut.Limits.Min.x;
                limits[1] = this.Wrapper.ActiveLayOut.Limits.Min.y;
                limits[2] = this.Wrapper.ActiveLayOut.Limits.Max.x;
                limits[3] = this.Wrapper.ActiveLayOut.Limits.Max.y;
                return limits;
            }
            set
            {
                MiviTro.Geometry.DoubleArray limits = Variants.Variant2Doubles(value);
                // Any count other than four throws, before the layout is touched. The values are
                // read as min x, min y, max x, max y.
                if (limits.Count != 4)
                    throw new Exception("wrong property value type");
                this.Wrapper.ActiveLayOut.Limits = new Box(new gPoint(limits[0], limits[1]), new gPoint(limits[2], limits[3]));
            }
        }

        public VDrawI5.vdLineTypes LineTypes
        {
            get { return new cvdLineTypes(this.Wrapper.LineTypes); }
        }

        public double LineTypeScale
        {
            get { return this.Wrapper.LineTypeScale; }
            set { this.Wrapper.LineTypeScale = value; }
        }

        public VDrawI5.VdConstLWDisplay LineWeightDisplay
        {
            get { return (VDrawI5.VdConstLWDisplay)(this.Wrapper.LineWeightDisplay ? 1 : 0); }
            set { this.Wrapper.LineWeightDisplay = (int)value == 1; }
        }

        public VDrawI5.VdConstLunits Lunits
        {
            // Linear units live in the engine's lunits object, cast by number like Aunits; Luprec
            // uses its precision.
            get { return (VDrawI5.VdConstLunits)this.Wrapper.lunits.UType; }
            set { this.Wrapper.lunits.UType = (VdConstLunits)value; }
        }

        public short Luprec
        {
            get { return this.Wrapper.lunits.Precision; }
            set { this.Wrapper.lunits.Precision = value; }
        }

        public bool MirrorText
        {
            get { return this.Wrapper.MirrorText; }
            set { this.Wrapper.MirrorText = value; }
        }

        public VDrawI5.vdLayout Model
        {
            // Each read wraps the engine's Model layout in a new cvdLayout.
            get { return new cvdLayout(this.Wrapper.Model); }
        }

        public double OriginX
        {
            // The origin is the active layout's view center, and OriginX and OriginY read and
            // write its x and y.
            get { return this.Wrapper.ActiveLayOut.ViewCenter.x; }
            set { this.Wrapper.ActiveLayOut.ViewCenter.x = value; }
        }

        public double OriginY
        {
            get { return this.Wrapper.ActiveLayOut.ViewCenter.y; }
            set { this.Wrapper.ActiveLayOut.ViewCenter.y = value; }
        }

        public bool OrthoMode
        {
            get { return this.Wrapper.OrthoMode; }
            set { this.Wrapper.OrthoMode = value; }
        }

        /// <summary>
        /// The object snap mode. The 64 and 1024 flags are exchanged between the interface and the engine.
        /// </summary>
        public int OsnapMode
        {
            get { return (int)this.Wrapper.osnapMode; }
            set
            {
                // 1088 is 64 plus 1024. When exactly one of the two flags is set, it is cleared
                // and the other is set; when both or neither are set, the value passes unchanged.
                // For example 65 becomes 1025, 1025 becomes 65, and 1089 stays 1089.
                int mode = value;
                if ((mode & 1088) == 64)
                {
                    mode ^= 64;
                    if ((mode & 1024) != 1024)
                        mode |= 1024;
                }
                else if ((mode & 1088) == 1024)
                {
                    mode ^= 1024;
                    if ((mode & 64) != 64)
                        mode |= 64;
                }
                this.Wrapper.osnapMode = (MiviTro.Geometry.OsnapMode)mode;
            }
        }

        public VDrawI5.vdPalette Palette
        {
            get { return new cvdPalette(this.Wrapper.Palette); }
        }

        public VDrawI5.VdConstPerspectiveMod PerspectiveMod
        {
            get { return (VDrawI5.VdConstPerspectiveMod)this.Wrapper.ActionLayout.PerspectiveMod; }
            set { this.Wrapper.ActionLayout.PerspectiveMod = (VdConstPerspectiveMod)value; }
        }

        public double PixelSize
        {
            // Read-only, and taken from the active action render, so it follows the current view.
            get { return this.Wrapper.ActiveActionRender.PixelSize; }
        }

        public bool PolarTrack
        {
            get { return this.Wrapper.PolarTrack; }
            set { this.Wrapper.PolarTrack = value; }
        }

        public double PolarTrackAngle
        {
            get { return this.Wrapper.PolarTrackAngle; }
            set { this.Wrapper.PolarTrackAngle = value; }
        }

        public VDrawI5.vdPrint Printer
        {
            // The printer belongs to the active layout, so switching layouts changes which print
            // settings this returns.
            get { return new cvdPrint(this.Wrapper.ActiveLayOut.Printer); }
        }

        public int PtMode
        {
            get { return this.Wrapper.PointStyleMode; }
            set { this.Wrapper.PointStyleMode = value; }
        }

        public double PtSize
        {
            get { return this.Wrapper.PointStyleSize; }
            set { this.Wrapper.PointStyleSize = value; }
        }

        public VDrawI5.vdSelections Selections
        {
            get { return new cvdSelections(this.Wrapper.Selections); }
        }

        public VDrawI5.VdConstShowEdge showEdge
        {
            get { return this.ActiveLayOut.showEdge; }
            set { this.ActiveLayOut.showEdge = value; }
        }

        public double SnapAngle
        {
            get { return this.Wrapper.SnapAngle; }
            set { this.Wrapper.SnapAngle = value; }
        }

        public object SnapBase
        {
            get { return Variants.GPoint2Variant(this.Wrapper.SnapBase); }
            set { this.Wrapper.SnapBase = Variants.Variant2GPoint(value); }
        }

        public VDrawI5.VdConstSnapIso SnapIso
        {
            get { return (VDrawI5.VdConstSnapIso)this.Wrapper.SnapIso; }
            set { this.Wrapper.SnapIso = (VdConstSnapIso)value; }
        }

        public bool SnapMode
        {
            get { return this.Wrapper.SnapMode; }
            set { this.Wrapper.SnapMode = value; }
        }

        public VDrawI5.VdConstSnapStyle SnapStyle
        {
            get { return (VDrawI5.VdConstSnapStyle)this.Wrapper.SnapStyle; }
            set { this.Wrapper.SnapStyle = (VdConstSnapStyle)value; }
        }

        public string SupportPath
        {
            // The path is copied through a new char array in both directions, so the caller and
            // the engine never hold the same string instance. A null value on set throws
            // NullReferenceException.
            get { return new string(this.Wrapper.SupportPath.ToCharArray()); }
            set { this.Wrapper.SupportPath = new string(value.ToCharArray()); }
        }

        public object TargetPoint
        {
            get { return this.ActiveLayOut.TargetPoint; }
            set { this.ActiveLayOut.TargetPoint = value; }
        }

        public VDrawI5.vdTextstyles TextStyles
        {
            get { return new cvdTextstyles(this.Wrapper.TextStyles); }
        }

        public VDrawI5.VdConstDrawMode View3DMode
        {
            get { return this.ActiveLayOut.View3DMode; }
            set { this.ActiveLayOut.View3DMode = value; }
        }

        public double ViewSize
        {
            // The view size belongs to the active layout and is read and written there.
            get { return this.Wrapper.ActiveLayOut.ViewSize; }
            set { this.Wrapper.ActiveLayOut.ViewSize = value; }
        }

        public double ViewWidth
        {
            // The view width in drawing units is the pixel size times the render width in pixels.
            // For example 0.5 × 800 gives 400.
            get { return this.Wrapper.ActiveActionRender.PixelSize * this.Wrapper.ActiveActionRender.Width; }
        }

        internal vdDocument Wrapper
        {
            // Casts mObj on every access. All members of this class reach the engine document
            // through this property.
            get { return (vdDocument)this.mObj; }
        }
    }
}
