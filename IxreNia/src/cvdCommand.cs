/*
 * Exposes a drawing command engine to COM clients by forwarding every vdCommand call to the
 * wrapped vdCommandAction held in mCommandAction. Most methods first pass their loosely typed
 * object arguments through ConvertParameter, which turns COM values into what the action expects.
 * It unwraps cvdObject instances, turns arrays into gPoint or gPoints values or typed arrays, and
 * parses scalars as double, Int32 or bool when a type hint asks for one. A null argument, or the
 * string "user" in any letter case, skips conversion and reaches the action unchanged. Arguments
 * that are already strongly typed, and a few loose ones, are passed through without conversion.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace IxreNia
{
    [Guid("2E554AFB-DAD1-4a40-826D-5BB86F6944AF")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdCommand))]
    public class cvdCommand : VDrawI5.vdCommand
    {
        /// <summary>
        /// The single action every member forwards to; it is set only by the constructor, and only
        /// objectptr checks it for null, so with a null action every other member throws
        /// NullReferenceException.
        /// </summary>
        MiviTro.Professional.ActionUtilities.vdCommandAction mCommandAction;
        /// <summary>
        /// Stores the given action as is, with no null check; the instance cannot be re-pointed at
        /// another action later.
        /// </summary>
        public cvdCommand(MiviTro.Professional.ActionUtilities.vdCommandAction CommandAction) { mCommandAction = CommandAction; }
        #region Implement Methods of vdCommand

        public void AddAttribute()
        {
            this.mCommandAction.AddAttribute();
        }
        public void bHatch()
        {
            mCommandAction.bHatch();
        }
        public void Cancel()
        {
            mCommandAction.Cancel();
        }
        public void Cancel1()
        {
            mCommandAction.Cancel1();
        }
        /// <summary>
        /// The vertex list uses the default array conversion, so a one-dimensional array whose
        /// first element is itself an array becomes gPoints, while a flat array becomes a single
        /// gPoint.
        /// </summary>
        public bool Cmd3dFace(object VeretxArray)
        {
            return mCommandAction.Cmd3dFace(ConvertParameter(VeretxArray));
        }
        public bool Cmd3DMesh(object Msize, object Nsize, object VertexList)
        {
            // The mesh sizes are parsed as Int32, so 4, 4.0 or "4" give 4, but 4.5 or "4.5" fail
            // and surface as "Wrong input value.".
            return mCommandAction.Cmd3DMesh(ConvertParameter(Msize, ParameterType.IntegerValue), ConvertParameter(Nsize, ParameterType.IntegerValue), ConvertParameter(VertexList));
        }
        public bool CmdArc(object CenterPoint, object Radius, object StartAngle, object EndAngle)
        {
            return mCommandAction.CmdArc(ConvertParameter(CenterPoint), ConvertParameter(Radius, ParameterType.DoubleValue), ConvertParameter(StartAngle, ParameterType.DoubleValue), ConvertParameter(EndAngle, ParameterType.DoubleValue));
        }
        public bool CmdArrayPolar(object SelSet, object CenterPoint, object NumOfItems, object FillAngle, object RotateObjects)
        {
            // RotateObjects gets the default hint, so a scalar such as a bool or a number reaches
            // the action as given, without parsing.
            return mCommandAction.CmdArrayPolar(ConvertParameter(SelSet), ConvertParameter(CenterPoint), ConvertParameter(NumOfItems, ParameterType.IntegerValue), ConvertParameter(FillAngle, ParameterType.DoubleValue), ConvertParameter(RotateObjects));
        }
        public bool CmdArrayRectangular(object SelSet, object NumberofRows, object NumberofColumns, object RowsDist, object ColumnsDist)
        {
            return mCommandAction.CmdArrayRectangular(ConvertParameter(SelSet), ConvertParameter(NumberofRows, ParameterType.IntegerValue), ConvertParameter(NumberofColumns, ParameterType.IntegerValue), ConvertParameter(RowsDist, ParameterType.DoubleValue), ConvertParameter(ColumnsDist, ParameterType.DoubleValue));
        }
        public bool CmdBox3d(object InsertionPoint, object Length, object Width, object Height, object RotationAngle)
        {
            return mCommandAction.CmdBox3d(ConvertParameter(InsertionPoint), ConvertParameter(Length, ParameterType.DoubleValue), ConvertParameter(Width, ParameterType.DoubleValue), ConvertParameter(Height, ParameterType.DoubleValue), ConvertParameter(RotationAngle, ParameterType.DoubleValue));
        }
        public bool CmdBreak(object entity, object FirstPoint, object SecondPoint)
        {
            return mCommandAction.CmdBreak(ConvertParameter(entity), ConvertParameter(FirstPoint), ConvertParameter(SecondPoint));
        }
        public bool CmdCircle(object CenterPoint, object Radius)
        {
            return mCommandAction.CmdCircle(ConvertParameter(CenterPoint), ConvertParameter(Radius, ParameterType.DoubleValue));
        }
        public bool CmdClipCopy(object SelectionSet)
        {
            return mCommandAction.CmdClipCopy(ConvertParameter(SelectionSet));
        }
        public bool CmdClipCut(object SelectionSet)
        {
            return mCommandAction.CmdClipCut(ConvertParameter(SelectionSet));
        }
        public bool CmdClipPaste(object InsertionPoint)
        {
            return mCommandAction.CmdClipPaste(ConvertParameter(InsertionPoint));
        }
        public bool CmdCone(object CenterPoint, object BaseRadius, object TopRadius, object Height, object NumSegments)
        {
            return mCommandAction.CmdCone(ConvertParameter(CenterPoint), ConvertParameter(BaseRadius, ParameterType.DoubleValue), ConvertParameter(TopRadius, ParameterType.DoubleValue), ConvertParameter(Height, ParameterType.DoubleValue), ConvertParameter(NumSegments, ParameterType.IntegerValue));
        }
        public bool CmdCopy(object SelSet, object FromPoint, object ToPoint)
        {
            return mCommandAction.CmdCopy(ConvertParameter(SelSet), ConvertParameter(FromPoint), ConvertParameter(ToPoint));
        }
        public bool CmdDim(VDrawI5.VdConstDimType Type, object DefPoints, object Position, double Rotation)
        {
            // The dimension type and rotation are already typed by the interface and go straight
            // through; only the point arguments are converted.
            return mCommandAction.CmdDim(Type, ConvertParameter(DefPoints), ConvertParameter(Position), Rotation);
        }
        public bool CmdDimStyleDialog()
        {
            return mCommandAction.CmdDimStyleDialog();
        }
        public bool CmdEllipse(object CenterPoint, object Axis1Pos, object Axis2Len)
        {
            return mCommandAction.CmdEllipse(ConvertParameter(CenterPoint), ConvertParameter(Axis1Pos), ConvertParameter(Axis2Len, ParameterType.DoubleValue));
        }
        public bool CmdErase(object SelSet)
        {
            return mCommandAction.CmdErase(ConvertParameter(SelSet));
        }
        public bool CmdExplode(object SelSet)
        {
            return mCommandAction.CmdExplode(ConvertParameter(SelSet));
        }
        public bool CmdExtend(object BoundEntities, object ObjectToExtend)
        {
            return mCommandAction.CmdExtend(ConvertParameter(BoundEntities), ConvertParameter(ObjectToExtend));
        }
        public bool CmdFillet(object EntityObject1, object EntityObject2)
        {
            return mCommandAction.CmdFillet(ConvertParameter(EntityObject1), ConvertParameter(EntityObject2));
        }
        public bool CmdImage(string FileName, object InsertionPoint)
        {
            // The file name is already a string and is passed directly.
            return mCommandAction.CmdImage(FileName, ConvertParameter(InsertionPoint));
        }
        public bool CmdInsert(object BlockName, object InsertionPoint, object ScaleX, object ScaleY, object angle)
        {
            // A block name given as a string stays a string because strings return early from
            // ConvertParameter under the default hint.
            return mCommandAction.CmdInsert(ConvertParameter(BlockName), ConvertParameter(InsertionPoint), ConvertParameter(ScaleX, ParameterType.DoubleValue), ConvertParameter(ScaleY,ParameterType.DoubleValue), ConvertParameter(angle,ParameterType.DoubleValue));
        }
        public bool CmdInsertBlockDialog()
        {
            return mCommandAction.CmdInsertBlockDialog();
        }
        public bool CmdLine(object ParamList)
        {
            return mCommandAction.CmdLine(ConvertParameter(ParamList));
        }
        public bool CmdMakeBlock(object BlockName, object InsertionPoint, object SelectionSet)
        {
            return mCommandAction.CmdMakeBlock(ConvertParameter(BlockName), ConvertParameter(InsertionPoint), ConvertParameter(SelectionSet));
        }
        public bool CmdMirror(object SelSet, object MirrorLinePoint1, object MirrorLinePoint2, object keepSourceObjects)
        {
            return mCommandAction.CmdMirror(ConvertParameter(SelSet), ConvertParameter(MirrorLinePoint1), ConvertParameter(MirrorLinePoint2), ConvertParameter(keepSourceObjects));
        }
        public bool CmdMove(object SelSet, object FromPoint, object ToPoint)
        {
            return mCommandAction.CmdMove(ConvertParameter(SelSet), ConvertParameter(FromPoint), ConvertParameter(ToPoint));
        }
        public bool CmdOffset(object entity, object dist, object side)
        {
            return mCommandAction.CmdOffset(ConvertParameter(entity), ConvertParameter(dist, ParameterType.DoubleValue), ConvertParameter(side));
        }
        public bool CmdPlineToMesh(object PlineEntity, object Thickness, object EdgeVisibility)
        {
            // EdgeVisibility is the one argument here that is not converted, so the action
            // receives the raw COM value.
            return mCommandAction.CmdPlineToMesh(ConvertParameter(PlineEntity), ConvertParameter(Thickness, ParameterType.DoubleValue), EdgeVisibility);
        }
        public bool CmdPoint(object point)
        {
            return mCommandAction.CmdPoint(ConvertParameter(point));
        }
        public bool CmdPointStyleDlg()
        {
            return mCommandAction.CmdPointStyleDlg();
        }
        public bool CmdPolyLine(object ParamList)
        {
            return mCommandAction.CmdPolyLine(ConvertParameter(ParamList));
        }
        public bool CmdPrintDialog(object WindowPoints, object Scale)
        {
            // WindowPoints uses the ArrayDoubles hint, so a one-dimensional array becomes a double
            // array through Variant2Doubles rather than a point, while an array of any other rank
            // is passed unchanged.
            return mCommandAction.CmdPrintDialog(ConvertParameter(WindowPoints, ParameterType.ArrayDoubles), ConvertParameter(Scale, ParameterType.DoubleValue));
        }
        public bool CmdRect(object Point1, object Point2)
        {
            return mCommandAction.CmdRect(ConvertParameter(Point1), ConvertParameter(Point2));
        }
        public bool CmdRotate(object SelSet, object BasePoint, object Rotation)
        {
            return mCommandAction.CmdRotate(ConvertParameter(SelSet), ConvertParameter(BasePoint), ConvertParameter(Rotation, ParameterType.DoubleValue));
        }
        public bool CmdRotate3d(object RotAxis, object SelSet, object AxisPoints, object RotationAngle)
        {
            return mCommandAction.CmdRotate3d(ConvertParameter(RotAxis), ConvertParameter(SelSet), ConvertParameter(AxisPoints), ConvertParameter(RotationAngle, ParameterType.DoubleValue));
        }
        public bool CmdScale(object SelSet, object BasePoint, object ScaleFactor)
        {
            return mCommandAction.CmdScale(ConvertParameter(SelSet), ConvertParameter(BasePoint), ConvertParameter(ScaleFactor, ParameterType.DoubleValue));
        }
        public bool CmdSelect(object SelectMode)
        {
            return mCommandAction.CmdSelect(ConvertParameter(SelectMode));
        }
        public bool CmdSphere(object Center, object Radius, object longitudinalsegs, object latitudinalsegs)
        {
            return mCommandAction.CmdSphere(ConvertParameter(Center),ConvertParameter(Radius, ParameterType.DoubleValue),ConvertParameter(longitudinalsegs, ParameterType.IntegerValue),ConvertParameter(latitudinalsegs, ParameterType.IntegerValue));
        }
        public bool CmdStretch(object SelSet, object WindowPoint1, object WindowPoint2, object FromPoint, object ToPoint)
        {
            return mCommandAction.CmdStretch(ConvertParameter(SelSet), ConvertParameter(WindowPoint1),ConvertParameter(WindowPoint2), ConvertParameter(FromPoint), ConvertParameter(ToPoint));
        }
        public bool CmdText(object TextString, object InsertionPoint, object RotationAngle)
        {
            // The text goes through unconverted, so a numeric-looking string is never parsed into
            // a number.
            return mCommandAction.CmdText(TextString,ConvertParameter(InsertionPoint),ConvertParameter(RotationAngle, ParameterType.DoubleValue));
        }
        public bool CmdTextStyle(object StyleName, object FontFileName, object Height, object Width)
        {
            // Style name and font file name are passed raw; only height and width are parsed as
            // doubles.
            return mCommandAction.CmdTextStyle(StyleName, FontFileName, ConvertParameter(Height, ParameterType.DoubleValue), ConvertParameter(Width, ParameterType.DoubleValue));
        }
        public bool CmdTrim(object BoundEntities, object ObjectToTrim)
        {
            return this.mCommandAction.CmdTrim(ConvertParameter(BoundEntities), ConvertParameter(ObjectToTrim));
        }
        public bool CmdWriteBlock(object SelSetOrBlockName, object OriginPoint, object FileName)
        {
            // FileName is passed raw while the selection set or block name and the origin go
            // through the default conversion.
            return mCommandAction.CmdWriteBlock(ConvertParameter(SelSetOrBlockName), ConvertParameter(OriginPoint), FileName);
        }
        public bool CmdXref(string CommandOption, string XrefName, double InsertionX, double InsertionY, double InsertionZ, double Xscale, double Yscale, double Zscale, double RotationAngle, short ToBack)
        {
            // The coordinates and scales arrive as typed values, so no conversion is done: the
            // insertion point is built as a gPoint and the scales as a three-element array in X,
            // Y, Z order.
            return mCommandAction.CmdXref(CommandOption,XrefName,new MiviTro.Geometry.gPoint(InsertionX,InsertionY,InsertionZ),new double[] {Xscale,Yscale,Zscale},RotationAngle,ToBack);
        }
        /// <summary>
        /// Uses the default hint: arrays become points, and scalars other than cvdObject wrappers
        /// fall through to the switch's default branch and are returned unchanged.
        /// </summary>
        private object ConvertParameter(object parameter)
        {
            return ConvertParameter(parameter, ParameterType.ArrayDefault);
        }
        /// <summary>
        /// Checks run in a fixed order: null or "user", then strings, cvdObject wrappers, arrays,
        /// and finally scalars by hint. For example, with DoubleValue the string "2.5" passes
        /// TryParse, so it is not returned early and ends up parsed by Double.Parse as 2.5, while
        /// "abc" fails TryParse and is returned as the string "abc".
        /// </summary>
        private object ConvertParameter(object parameter, ParameterType ptype)
        {
            if (!IsObjectUser(parameter))
            {
                // Strings are returned before the array and number checks unless a double or
                // integer is expected and the text reads as a number, so a numeric string passed
                // without a type hint, or a keyword, stays a string.
                if (parameter is string && (ptype != ParameterType.DoubleValue && ptype != ParameterType.IntegerValue || !System.Double.TryParse((string)parameter, System.Globalization.NumberStyles.Float, MiviTro.Serialize.Activator.GetNumberFormat(), out double number)))
                    return parameter;
                // Wrapper objects are unwrapped, so the action sees the underlying object rather
                // than the COM wrapper.
                if (parameter is cvdObject)
                    return ((cvdObject)parameter).Wrapper;
                if (parameter.GetType().IsArray)
                {
                    // A two-element pair of an entity and a coordinate array is recognised before
                    // the general array rules, so it is not misread as a point list.
                    if (isFigPointArray(parameter))
                    {
                        System.Array ipOPoint = (System.Array) parameter;
                        // Builds a two-item array holding the entity's wrapped object and the
                        // coordinates converted to a gPoint.
                        return new object[]{((cvdObject)ipOPoint.GetValue(ipOPoint.GetLowerBound(0))).Wrapper,Variants.Variant2GPoint(ipOPoint.GetValue(ipOPoint.GetLowerBound(0) + 1))};
                    }
                    // Under the ArrayDoubles, ArrayIntergers and ArrayStrings hints only rank-1
                    // arrays are converted, to double, Int32 or string arrays. Any other rank, and
                    // an array under the IntegerValue or BooleanValue hint, is passed on
                    // unchanged.
                    System.Array varray = (System.Array)parameter;
                    // DoubleValue shares the point rules with the default hint, so an array sent
                    // with a double hint becomes points rather than a number.
                    if (ptype == ParameterType.ArrayDefault || ptype == ParameterType.DoubleValue)
                    {                       
                        // An empty array becomes null before any rank check, so the action sees no
                        // value at all rather than an empty point.
                        if (varray.Length == 0)
                            return null;
                        else if (varray.Rank == 1)
                        {
                            // Only the first element is inspected. For example, {1.0, 2.0, 3.0}
                            // becomes one gPoint, while {{0,0},{1,1}} becomes gPoints; a rank-2
                            // array always becomes gPoints, and an array of rank 3 or more is
                            // returned unchanged.
                            if (varray.GetValue(varray.GetLowerBound(0)) is System.Array)
                                return Variants.Variant2GPoints(parameter);
                            else
                                return Variants.Variant2GPoint(parameter);
                        }
                        else if (varray.Rank == 2)
                            return Variants.Variant2GPoints(parameter);
                        else
                            return parameter;
                    }
                    else if (ptype == ParameterType.ArrayDoubles && varray.Rank == 1)
                        return Variants.Variant2Doubles(parameter);

                    else if (ptype == ParameterType.ArrayIntergers && varray.Rank == 1)
                        return Variants.Variant2Int32Array(parameter);

                    else if (ptype == ParameterType.ArrayStrings && varray.Rank == 1)
                        return Variants.Variant2StringsArray(parameter);
                    else
                        return parameter;

                 }
                 else
                 {
                     //NUMBER OR STRING
                     try
                     {
                         // Every parse failure in the switch, whether format, overflow or a null
                         // result, is caught below and replaced by one generic exception, so the
                         // caller does not see which argument or which error occurred.
                         switch (ptype)
                         {
                             case ParameterType.DoubleValue:
                                // Both floating-point cases format the value as text and parse it
                                // back with the same number format, so the double that is passed
                                // on is what that text reads as.
                                if (parameter is double)
                                {
                                    double value=(double)parameter;
                                    return System.Double.Parse(value.ToString(MiviTro.Serialize.Activator.GetNumberFormat()),MiviTro.Serialize.Activator.GetNumberFormat());
                                }
                                 if (parameter is float)
                                 {
                                     float value = (float)parameter;
                                     // Going through text keeps the decimal digits as printed:
                                     // 0.1f becomes the double 0.1 instead of the
                                     // 0.100000001490116 that a widening cast would give.
                                     return System.Double.Parse(value.ToString(MiviTro.Serialize.Activator.GetNumberFormat()), MiviTro.Serialize.Activator.GetNumberFormat());
                                 }
                                 // Other scalars are formatted with ToString and then parsed, so
                                 // the int 5 becomes "5" and then 5.0, and a numeric string that
                                 // already passed TryParse parses the same way here.
                                 return System.Double.Parse(parameter.ToString(), MiviTro.Serialize.Activator.GetNumberFormat());
                             case ParameterType.IntegerValue:
                                 // Integer style allows a sign and surrounding white space but no
                                 // decimal point. So the double 3.0 formats as "3" and parses,
                                 // while 3.5 or the string "3.5" fails with "Wrong input value.".
                                 return System.Int32.Parse(parameter.ToString(), System.Globalization.NumberStyles.Integer, MiviTro.Serialize.Activator.GetNumberFormat());
                             case ParameterType.BooleanValue:
                                 // Boolean.Parse accepts only "True" or "False", in any letter
                                 // case and with surrounding white space; values such as 1 or
                                 // "yes" fail.
                                 return System.Boolean.Parse(parameter.ToString());
                             // Under the default or a typed-array hint a scalar is returned as is.
                             default:
                                 return parameter;
                         }
                     }
                     catch 
                     {
                         // The original exception is discarded here, and only the message "Wrong
                         // input value." reaches the COM client.
                         throw new System.Exception("Wrong input value.");
                     }
                 }
            }
            // Reached only for null or "user", which every hint leaves untouched.
            return parameter;
        }
        /// <summary>
        /// Hints that steer ConvertParameter: the Array names pick how arrays are converted, and
        /// the Value names pick how scalars are parsed.
        /// </summary>
        private enum ParameterType { ArrayDefault, ArrayDoubles, ArrayIntergers, ArrayStrings, DoubleValue, IntegerValue, BooleanValue};
        public int DoDragDrop(object SelSet, VDrawI5.VdDropEffect DropEffect, object BasePoint, int ImageWidth, int ImageHeight, int Flag)
        {
            // Drop effect, image size and flag are typed by the interface and pass straight
            // through; only the selection and base point are converted.
            return mCommandAction.DoDragDrop(ConvertParameter(SelSet),DropEffect,ConvertParameter(BasePoint),ImageWidth,ImageHeight,Flag);
        }
        public void EditAttrib(object EntityObject)
        {
            mCommandAction.EditAttrib(ConvertParameter(EntityObject));
        }
        public void InitUserGetString(VDrawI5.VdConstCodePage codepage, System.String localeString, System.String acceptedString)
        {
            // Code page and strings are forwarded unchanged.
            mCommandAction.InitUserGetString(codepage,localeString,acceptedString);
        }
        
        /// <summary>
        /// True only for an array of exactly two items whose first item is a VDrawI5.vdObject and
        /// whose second is a rank-1 array of length 2 or 3, such as {entity, {x, y}}; any other
        /// shape gives false.
        /// </summary>
        private bool isFigPointArray(object parameter)
        {
            if (parameter is Array)
            {
                System.Array arrayTag = (System.Array)parameter;
                // Rejecting any length other than 2 first means the element reads below stay
                // within the array.
                if (arrayTag.Length != 2) return false;
                if ((arrayTag.GetValue(arrayTag.GetLowerBound(0)) is VDrawI5.vdObject) && (arrayTag.GetValue(arrayTag.GetLowerBound(0) + 1) is Array))
                {
                System.Array arrayPoint = (System.Array)arrayTag.GetValue(arrayTag.GetLowerBound(0) + 1);
                if (arrayPoint.Rank == 1 && (arrayPoint.Length == 2 || arrayPoint.Length == 3))
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Marks values that must be handed over without conversion: null, or a string equal to
        /// "user" when letter case is ignored, such as "USER" or "User".
        /// </summary>
        private bool IsObjectUser(object obj)
        {
            if ((obj == null) || 
                    (obj is string && string.Compare((string)obj,"user",true)==0) )
                return true;
            return false;
        }
        public void LayerControl()
        {
            mCommandAction.LayerControl();
        }
        public bool LookAt(object cameraPosition, object targetPosition)
        {
            return mCommandAction.LookAt(ConvertParameter(cameraPosition),ConvertParameter(targetPosition));
        }

        public void Pan()
        {
            mCommandAction.Pan();
        }
        public void Redo()
        {
            mCommandAction.Redo();
        }
        public void RegenAll()
        {
            mCommandAction.RegenAll();
        }

        public bool UCS(object org, object px, object py)
        {
            return mCommandAction.UCS(ConvertParameter(org),ConvertParameter(px),ConvertParameter(py));
        }
        public bool UCSWorld()
        {
            return mCommandAction.UCSWorld();
        }
        public bool Undo(string Option)
        {
            return mCommandAction.Undo(Option);
        }
        public bool View3D(object Arguments)
        {
            // The view arguments are handed over without conversion.
            return mCommandAction.View3D(Arguments);
        }        public void Zoom(object Type, object FirstCorner, object OtherCorner)
        {
            // Both corners use the DoubleValue hint: arrays become gPoint or gPoints as under the
            // default hint, but a numeric string corner is parsed into a double instead of being
            // kept as text. The zoom type is passed raw.
            mCommandAction.Zoom(Type, ConvertParameter(FirstCorner, ParameterType.DoubleValue), ConvertParameter(OtherCorner, ParameterType.DoubleValue));
        }
       
        /// <summary>
        /// Returns the IUnknown pointer of the wrapped action when there is one, otherwise this
        /// wrapper's own vdCommand interface pointer, narrowed to a 32-bit integer.
        /// </summary>
        public int objectptr
        {
            get 
            {
                IntPtr ptr=IntPtr.Zero;
                if (mCommandAction != null)
                    ptr=Marshal.GetIUnknownForObject(mCommandAction);
                else
                    ptr=Marshal.GetComInterfaceForObject(this, typeof(VDrawI5.vdCommand));
                return ptr.ToInt32();
            }
        }
        public int OpenLoops
        {
            // Read straight from the action each time; nothing is cached here.
            get { return mCommandAction.OpenLoops; }
        }
        public object WrapperObject
        {
            // Hands out the wrapped action itself, not a copy, so changes made through it affect
            // this command object.
            get { return mCommandAction; }
        }
        #endregion
    }
}
