/*
 * Exposes a line type of the drawing engine to COM clients through VDrawI5.vdLineType. The wrapped
 * engine object is kept in the inherited mObj field and read back, typed, through Wrapper. Name
 * and comment are read and written directly, while the dash and shape data live in the segment
 * list returned by GetgrLineType(), which the indexed Get and Set methods access by position.
 * Those index arguments are not checked here, so an out-of-range index is left to the segment
 * collection's indexer.
 */
using System;
using System.Runtime.InteropServices;
namespace IxreNia
{
    [Guid("44BE92EB-2088-439a-98E2-F089B9B0556E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdLineType))]
    public class cvdLineType : cvdObject, VDrawI5.vdLineType
    {        
        /// <summary>
        /// The wrapper is created only inside this assembly and keeps no state apart from the
        /// wrapped object.
        /// </summary>
        internal cvdLineType(MiviTro.Professional.vdPrimaries.vdLineType wrapObj) { mObj = wrapObj; }
        /// <summary>
        /// Casts mObj on every access, so mObj must hold an engine line type.
        /// </summary>
        internal MiviTro.Professional.vdPrimaries.vdLineType Wrapper { get { return (MiviTro.Professional.vdPrimaries.vdLineType)mObj; } }

        #region Implement vdLineType
        // defining properties 
        public string Comments
        {
            // Calls ToString on the stored comment, so a null comment throws; setting null throws
            // too, because value.ToString() is called before the assignment.
            get { return Wrapper.Comment.ToString().Clone() as string; }
            set { Wrapper.Comment = value.ToString().Clone() as string; }
        }
        /// <summary>
        /// Position of this line type in the document's LineTypes collection, found by a
        /// case-insensitive name match; -1 when no entry matches. While deleted entries are
        /// ignored they are not counted, as in the collection's indexer.
        /// </summary>
        public int Index
        {
            get
            {
                int i = 0;
                foreach (MiviTro.Professional.vdPrimaries.vdLineType lType in Wrapper.Document.LineTypes)
                {
                    if (cvdDocument.mIgnoreDeleted && lType.Deleted)
                        continue;
                    if (string.Compare(lType.Name, Name, true) == 0)
                        return i;
                    // The index counts only entries that are not skipped. For example, with A, a
                    // deleted B and C while deleted entries are ignored, C gives 1, and with
                    // deleted entries included it gives 2.
                    i++;
                }
                return -1;
            }
        }
       
        public string Name
        {
            get { return Wrapper.Name.ToString().Clone() as string; }
            set { Wrapper.Name = value.ToString().Clone() as string; }
        }
        public int NumDashes
        {
            // The number of segments in the pattern; each segment holds one dash or shape element.
            get { return Wrapper.GetgrLineType().Segments.Count; }
            set
            {
                // The setter can only grow the list: it appends default segments until the count
                // reaches the value. So going from 2 to 5 adds 3 segments, and setting a smaller
                // value leaves the list as it is.
                for (int i = NumDashes; i < value; i++)
                    Wrapper.GetgrLineType().Segments.AddItem(new MiviTro.Render.LineTypeSegment());
            }
        }
        
        public double SegmentLength 
        {
            get 
            {
                // The total length is recomputed before it is read, so changes made through
                // SetDashAt are included.
                Wrapper.GetgrLineType().Segments.UpdateLength();
                return Wrapper.GetgrLineType().Segments.OverAllLength; 
            }
        }
        //defining methods
        public bool CopyFrom(VDrawI5.vdLineType from)
        {
            if (from == null)
                return false;

            // Copies the other line type's properties into this one within this document. The
            // argument must be a cvdLineType, because any other implementation of the interface
            // fails the cast.
            Wrapper.MatchProperties(((cvdLineType)from).Wrapper, Wrapper.Document);
            return true;
        }
        public double GetDashAt(int Index)
        {
            return Wrapper.GetgrLineType().Segments[Index].DashLen;
        }
        public short GetFlagAt(int Index)
        {
            return (short)Wrapper.GetgrLineType().Segments[Index].Flag;
        }
        public short GetShapeNumberAt(int Index)
        {
            return (short)Wrapper.GetgrLineType().Segments[Index].Shapenumber;
        }
        public void GetShapeOffsetAt(int Index, ref double x, ref double y)
        {
            // Both offsets are read from the same segment through the ref parameters.
            x = Wrapper.GetgrLineType().Segments[Index].ShapeOffsetX;
            y = Wrapper.GetgrLineType().Segments[Index].ShapeOffsetY;
        }
        public double GetShapeRotationAt(int Index)
        {
            return Wrapper.GetgrLineType().Segments[Index].ShapeRotation;
        }
        public double GetShapeScaleAt(int Index)
        {
            return Wrapper.GetgrLineType().Segments[Index].ShapeScale;
        }
        public string GetShapeStyleAt(int Index)
        {
            return Wrapper.GetgrLineType().Segments[Index].shapefontfilename;
        }
        public string GetTextAt(int Index)
        {
            return Wrapper.GetgrLineType().Segments[Index].ShapeText;
        }
        public void SetDashAt(int Index, double nvalue)
        {
            Wrapper.GetgrLineType().Segments[Index].DashLen = nvalue;
        }
        public void SetFlagAt(int Index, short nvalue)
        {
            // The short is cast through int to the element-type enum with no range check, so any
            // number becomes a flag value.
            Wrapper.GetgrLineType().Segments[Index].Flag = (MiviTro.Render.LineTypeSegment.LineTypeElementType)(int)nvalue;
        }
        public void SetShapeNumberAt(int Index, short nvalue)
        {
            // In an unchecked context a negative short wraps around, so -1 is stored as 65535.
            Wrapper.GetgrLineType().Segments[Index].Shapenumber = (UInt16)nvalue;
        }
        public void SetShapeOffsetAt(int Index, double x, double y)
        {
            Wrapper.GetgrLineType().Segments[Index].ShapeOffsetX = x;
            Wrapper.GetgrLineType().Segments[Index].ShapeOffsetY = y;
        }
        public void SetShapeRotationAt(int Index, double nvalue)
        {
            Wrapper.GetgrLineType().Segments[Index].ShapeRotation = nvalue;
        }
        public void SetShapeScaleAt(int Index, double nvalue)
        {
            Wrapper.GetgrLineType().Segments[Index].ShapeScale = nvalue;
        }
        public void SetShapeStyleAt(int Index, string nvalue)
        {
            Wrapper.GetgrLineType().Segments[Index].shapefontfilename = nvalue;
        }
        public void SetTextAt(int Index, string nvalue)
        {
            Wrapper.GetgrLineType().Segments[Index].ShapeText = nvalue;
        }
        public void Update()
        {
            // Asks the engine to refresh the line type; this is the step to call once segment
            // edits are done.
            Wrapper.Update();
        }
        #endregion

    }
}
