/*
 * Turns DXF group-code records into drawing objects: attributes and attribute definitions, block
 * definitions and the layouts they can stand for, block-record table entries, and hatch boundary
 * paths. Each method advances the shared CurrentRecord with ReadCurrentRecord and acts on each
 * group code. The reading stops at code 0, or, for boundary paths, once the declared counts are
 * used up. AddblockRecord fills blockslist and adds placeholder blocks to MainDoc.Blocks. Addblock
 * later searches those entries, renames against them and removes the placeholders, so its lookups
 * find something only if the block records were read first. Addblock passes a block's or layout's
 * entities to ReadEntities, and the results gather in the MainDoc tables.
 */
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using System;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Reads one attribute entity up to code 0 and adds it to a collection. Any isdef other
        /// than -1 builds a vdAttrib that goes into addto, while -1 builds a vdAttribDef that goes
        /// into addtoblk. Text, tag, style, flags and both points are held in locals until the end,
        /// because the choice of insertion point depends on both justification codes, and these can
        /// arrive in any order.
        /// </summary>
        private void Addattribute(vdAttribs addto, MiviTro.Professional.vdCollections.vdEntities addtoblk, int isdef)
		{
			vdText attribute;
			if (isdef != -1)
			{
				attribute = new vdAttrib();
			}
			else
			{
				attribute = new vdAttribDef();
			}
			attribute.SetUnRegisterDocument(MainDoc);
			attribute.setDocumentDefaults();
			this.InitFigureValues(attribute);
			// Baseline, left, width 1 and rotation 0 stand unless records override them, so an
			// entity without codes 72 and 74 ends with firstPoint as its insertion point.
			attribute.VerJustify = VdConstVerJust.VdTextVerBaseLine;
			attribute.HorJustify = VdConstHorJust.VdTextHorLeft;
			attribute.WidthFactor = 1;
			attribute.Rotation = 0;
			// Keeps the raw code 72 value so that a later code 74 of 0 can keep the middle
			// alignment that value 4 sets.
			var horJust = 0;
			gPoint secondPoint = new gPoint();
			gPoint firstPoint = new gPoint();
			var textString = "";
			var tagString = "";
			// Used as the style name when no code 7 record appears.
			var style = "Standard";
			var inVisibleMode = false;
			var isConstant = false;
			// currentRecord is fetched once and tested after every ReadCurrentRecord call, so
			// every loop here depends on that call refreshing this same object.
			var currentRecord = this.CurrentRecord;
			do
			{
				this.ReadCurrentRecord();
				// Records that IsCommonProperty handles never reach the switch below.
				if (!this.IsCommonProperty(attribute, currentRecord, false))
				{
					var code = currentRecord.CodeStr;
					if (code <= 50)
					{
						if (code <= 21)
						{
							switch (code)
							{
								// Code 1 becomes the value string and code 2 the tag, both applied
								// at the end, while code 3 is written to TextString at once.
								case 1:
									textString = this.ConvertString(currentRecord.ValueStr);
									break;
								case 2:
									tagString = this.ConvertString(currentRecord.ValueStr);
									break;
								case 3:
									attribute.TextString = this.ConvertString(currentRecord.ValueStr);
									break;
								case 4:
								case 5:
								case 6:
								// These codes, and any unlisted code in this range, are read and
								// ignored.
								case 8:
								case 9:
									break;
								case 7:
									style = this.ConvertString(currentRecord.ValueStr);
									break;
								case 10:
									// Codes 10, 20 and 30 fill firstPoint, and 11, 21 and 31 fill
									// secondPoint. A coordinate that never appears keeps the value
									// the gPoint was constructed with, and a value that fails
									// double.Parse throws out of the whole read.
									firstPoint.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
								case 11:
									secondPoint.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
								case 20:
									firstPoint.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
								case 21:
									secondPoint.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
							}
						}
						else
						{
							switch (code)
							{
								case 30:
									firstPoint.z = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
								case 31:
									secondPoint.z = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
								case 32:
								case 33:
								case 34:
								case 35:
								case 36:
								case 37:
								case 38:
									break;
								case 39:
									attribute.Thickness = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
								case 40:
									attribute.Height = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
								case 41:
									attribute.WidthFactor = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									break;
								case 50:
									// Degrees become radians, so 90 gives about 1.5708.
									attribute.Rotation = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * (3.1415926535898 / 180.0);
									break;
							}
						}
					}
					else if (code <= 74)
					{
						if (code != 70)
						{
							if (code != 71)
							{
								if (code != 72)
								{
									if (code == 74)
									{
										// Resets to baseline first, so a value outside 0 to 3
										// leaves baseline in place.
										attribute.VerJustify = VdConstVerJust.VdTextVerBaseLine;
										// 0 is baseline, 1 is bottom, 2 is center and 3 is top.
										var vertical = int.Parse(currentRecord.ValueStr);
										if (vertical != 0)
										{
											if (vertical != 1)
											{
												if (vertical != 2)
												{
													if (vertical == 3)
													{
														attribute.VerJustify = VdConstVerJust.VdTextVerTop;
													}
												}
												else
												{
													attribute.VerJustify = VdConstVerJust.VdTextVerCen;
												}
											}
											else
											{
												attribute.VerJustify = VdConstVerJust.VdTextVerBottom;
											}
										}
										else
										{
											attribute.VerJustify = VdConstVerJust.VdTextVerBaseLine;
											// A code 72 of 4 read earlier turns a baseline request
											// into center, matching what that 72 value set.
											if (horJust == 4)
											{
												attribute.VerJustify = VdConstVerJust.VdTextVerCen;
											}
										}
									}
								}
								else
								{
									// 0 is left, 1 is center, 2 is right, 3 is aligned, 4 is
									// center with middle vertical and 5 is fit. Other values keep
									// the previous HorJustify.
									horJust = int.Parse(currentRecord.ValueStr);
									int horizontal = int.Parse(currentRecord.ValueStr);
									if (horizontal != 0)
									{
										if (horizontal != 1)
										{
											if (horizontal != 2)
											{
												if (horizontal != 3)
												{
													if (horizontal == 4)
													{
														attribute.HorJustify = VdConstHorJust.VdTextHorCenter;
														// A later code 74 overrides this vertical setting.
														// With value 1 it becomes bottom, and with value 0
														// it stays center through horJust.
														attribute.VerJustify = VdConstVerJust.VdTextVerCen;
													}
													else if (horizontal == 5)
													{
														attribute.HorJustify = VdConstHorJust.VdTextHorFit;
													}
												}
												else
												{
													attribute.HorJustify = VdConstHorJust.VdTextHorAligned;
												}
											}
											else
											{
												attribute.HorJustify = VdConstHorJust.VdTextHorRight;
											}
										}
										else
										{
											attribute.HorJustify = VdConstHorJust.VdTextHorCenter;
										}
									}
									else
									{
										attribute.HorJustify = VdConstHorJust.VdTextHorLeft;
									}
								}
							}
							else
							{
								// Code 71 is cast straight to the flag enum with no range check.
								attribute.Flag = (VdConstTextstyleFlag)int.Parse(currentRecord.ValueStr);
							}
						}
						else
						{
							// Bit 1 marks the attribute invisible and bit 2 marks it constant, so
							// 3 sets both and 2 sets only constant.
							var flags = int.Parse(currentRecord.ValueStr);
							isConstant = ((flags & 2) == 2);
							inVisibleMode = ((flags & 1) == 1);
						}
					}
					else if (code != 210)
					{
						if (code != 220)
						{
							if (code != 230)
							{
								if (code == 1001)
								{
									// HasXprops is called again, with a fresh zeroed array each
									// time, for as long as the current record still has code 1001.
									do
									{
										this.HasXprops(attribute, new double[3], currentRecord);
									}
									while (currentRecord.CodeStr == 1001);
								}
							}
							else
							{
								attribute.ExtrusionVector.z = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							}
						}
						else
						{
							attribute.ExtrusionVector.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						}
					}
					else
					{
						attribute.ExtrusionVector.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
					}
				}
			}
			while (currentRecord.CodeStr != 0);
			// For any justification other than baseline-left, aligned or fit, the second point
			// becomes the insertion point and the first point the alignment point. For example,
			// 72=1 with 74=0 (center baseline) gives insertion from secondPoint and alignment from
			// firstPoint.
			if ((attribute.VerJustify != VdConstVerJust.VdTextVerBaseLine || attribute.HorJustify != VdConstHorJust.VdTextHorLeft) && (attribute.HorJustify != VdConstHorJust.VdTextHorAligned && attribute.HorJustify != VdConstHorJust.VdTextHorFit))
			{
				attribute.InsertionPoint = secondPoint;
				attribute.AlignmentPoint = firstPoint;
			}
			else
			{
				attribute.InsertionPoint = firstPoint;
				attribute.AlignmentPoint = secondPoint;
			}
			// Reassigns only the insertion point, so aligned or fit text with a non-baseline
			// vertical ends with both points taken from secondPoint. For example, 72=3 with 74=3
			// keeps alignment from secondPoint and also moves insertion to secondPoint.
			if (!((attribute.HorJustify == VdConstHorJust.VdTextHorFit || attribute.HorJustify == VdConstHorJust.VdTextHorAligned || attribute.HorJustify == VdConstHorJust.VdTextHorLeft) && attribute.VerJustify == VdConstVerJust.VdTextVerBaseLine))
			{
				attribute.InsertionPoint = secondPoint;
			}
			if (isdef != -1)
			{
				// The cast matches the type created at the top under the same isdef test.
				var vdAttrib = (vdAttrib)attribute;
                // The attribute's style is registered by name through AddResolveProperty, while
                // the definition's style is looked up at once with FindName.
                MainDoc.TextStyles.AddResolveProperty(vdAttrib, "Style", style);
				vdAttrib.ValueString = textString;
				vdAttrib.TagString = tagString;
				vdAttrib.InVisibleMode = inVisibleMode;
				vdAttrib.IsConstant = isConstant;
				addto.AddItem(vdAttrib);
			}
			else
			{
				var vdAttribDef = (vdAttribDef)attribute;
				vdAttribDef.Style = this.MainDoc.TextStyles.FindName(style);
				vdAttribDef.ValueString = textString;
				vdAttribDef.TagString = tagString;
				vdAttribDef.InVisibleMode = inVisibleMode;
				vdAttribDef.IsConstant = isConstant;
				addtoblk.AddItem(vdAttribDef);
			}
		}

        /// <summary>
        /// Reads one block entry up to code 0 and makes one of two things from it. It becomes a
        /// layout when blockslist lists its name as a layout, or when a pre-13 file names it
        /// *PAPER_SPACE; ReadEntities then fills that layout. Otherwise it becomes a vdBlock that
        /// replaces its placeholder in MainDoc.Blocks. A name containing MODEL_SPACE in any letter
        /// case makes the method drain the records to code 0 and return without adding anything.
        /// </summary>
        private void Addblock()
		{
			var currentRecord = this.CurrentRecord;
			var ownerHandle = "";
			var blockName = "";
			var xrefPath = "";
			var isXref = 0;
			var flags = 0;
			var block = new vdBlock();
			block.SetUnRegisterDocument(MainDoc);
			block.setDocumentDefaults();
			do
			{
				this.ReadCurrentRecord();
				switch (currentRecord.CodeStr)
				{
					case 1:
						xrefPath = currentRecord.ValueStr;
						break;
					case 2:
						blockName = currentRecord.ValueStr;
						// For example, "*Model_Space" upper-cases to a match. The drain leaves the
						// current record at code 0, and ReadEntities is never called for this
						// entry.
						if (blockName.ToUpper().Contains("MODEL_SPACE"))
						{
							while (currentRecord.CodeStr != 0)
							{
								this.ReadCurrentRecord();
							}
							return;
						}
						break;
					case 3:
						// Code 3 supplies the name only when no code 2 has set it, yet it is still
						// checked for MODEL_SPACE.
						if (blockName == "") {
							blockName = currentRecord.ValueStr;
						}
						if (blockName.ToUpper().Contains("MODEL_SPACE"))
						{
							while (currentRecord.CodeStr != 0)
							{
								this.ReadCurrentRecord();
							}
							return;
						}
						break;
					case 5:
						// The handle is registered on the block at once, before its name is known.
						MainDoc.RegisterObjectHandle(block, new MiviTro.Professional.vdObjects.vdHandle( currentRecord.ValueStr));
						break;
					case 10:
						block.Origin.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						break;
					case 20:
						block.Origin.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						break;
					case 30:
						block.Origin.z = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						break;
					case 70:
						// Only the raw flags are kept here. Bit 4 marks an external reference
						// below, so 4 and 12 set it and 8 does not.
						flags = int.Parse(currentRecord.ValueStr);
						break;
					case 330:
						ownerHandle = currentRecord.ValueStr;
						break;
					case 1001:
						do
						{
							this.HasXprops(block, new double[3], currentRecord);
						}
						while (currentRecord.CodeStr == 1001);
						break;
				}
			}
			while (currentRecord.CodeStr != 0);
			// A blank or whitespace name is replaced by a unique table name built from the
			// "VD_EMPTY_" prefix.
			if (blockName.Trim() == "")
			{
				blockName = MainDoc.Blocks.getUniqueTableName("VD_EMPTY_");
			}
			block.Name = this.ConvertString(blockName);
			if ((flags & 4) == 4)
			{
				isXref = 1;
			}
			// A length above 11 ensures that Substring(0, 12) has twelve characters to take. This
			// search uses the raw blockName, while the layout-name lookup on the next lines uses
			// the converted block.Name.
			if (this.blockslist.SearchList(checkBlocksorLayout.DXFLauout, blockName, "m_name", "m_handle") != null || (this.version < 13 && blockName.Length > 11 && blockName.Substring(0, 12).ToUpper() == "*PAPER_SPACE"))
			{
				vdLayout layout = null;
				// A layout with no matching entry is created as "Layout1".
				var layoutName = blockslist.SearchList(checkBlocksorLayout.DXFLauout, block.Name, "m_name", "m_handle1");
				if (layoutName == null)
				{
					layout = this.MainDoc.LayOuts.Add("Layout1");
				} else {
					layout = this.MainDoc.LayOuts.Add(layoutName);
				}
				// activehandle is set to the layout's name before the entities are read into it.
				activehandle = layout.Name;
				ReadEntities(layout.Entities);
			}
			else
			{
				block.Name = this.ConvertString(block.Name);
				// In pre-13 files a name such as "*X1" becomes "VD_ANONYM_X1", and a block of that
				// name is added to the table here.
				if (this.version < 13 && block.Name.StartsWith("*"))
				{
					block.Name = "VD_ANONYM_" + block.Name.Substring(1, block.Name.Length - 1);
					this.MainDoc.Blocks.Add(block.Name);
				}
				// An external reference keeps only its path, and its entities are not read into
				// the block.
				if (isXref == 1)
				{
					block.ExternalReferencePath = xrefPath;
				}
				else
				{
					ReadEntities(block.Entities);
				}
				// Drops the first character whatever it is, so "*U5" gives "VD_ANONYM_U5". This is
				// the name under which AddblockRecord placed anonymous placeholders.
				var anonymName = "VD_ANONYM_" + block.Name.Substring(1, block.Name.Length - 1);
				// With no owner handle, a block-record entry stored under anonymName supplies the
				// name. The block becomes "VD_ANONYM_" plus the value found.
				if (ownerHandle == "")
				{
					var recordHandle = this.blockslist.SearchList(checkBlocksorLayout.DXFBlock, anonymName, "m_name", "m_handle1");
					if (recordHandle != null)
					{
						block.Name = "VD_ANONYM_" + recordHandle;
					}
				}
				// Any name still starting with "*" gets a prefixed name. For example, "*U5" with
				// owner handle "1F" becomes "VD_ANONYM_1F".
				if (block.Name.StartsWith("*"))
				{
					if (ownerHandle == "")
					{
						block.Name = anonymName;
					}
					else
					{
						block.Name = "VD_ANONYM_" + ownerHandle;
					}
				}
				// The placeholder that AddblockRecord created (under the prefixed name for anonymous
				// blocks, under the block's own name for the others) is removed before the parsed
				// block is added, so the table holds one entry.
				MainDoc.Blocks.RemoveItem(MainDoc.Blocks.FindName(anonymName));
				MainDoc.Blocks.RemoveItem(MainDoc.Blocks.FindName(block.Name));
				MainDoc.Blocks.AddItem(block);
			}
		}

        /// <summary>
        /// Reads one block-record table entry up to code 0 and records what Addblock later needs. A
        /// paper-space record becomes a layout entry in blockslist. The model-space record
        /// registers its handle on MainDoc.Model. Any other named record adds a placeholder block
        /// to MainDoc.Blocks together with a matching blockslist entry.
        /// </summary>
        private void AddblockRecord()
        {
			var record = this.CurrentRecord;
			var handle = "";
			var layoutHandle = "";
			var name = "";
			var blockName = "";
			do
			{
				this.ReadCurrentRecord();
				switch (record.CodeStr)
				{
					case 2:
						name = ConvertString(record.ValueStr);
						break;
					case 5:
						handle = record.ValueStr;
						break;
					case 340:
						layoutHandle = record.ValueStr;
						break;
				}
			}
			while (record.CodeStr != 0);
			// A record with no code 2 name leaves no trace.
			if (name != "")
			{
				// tilemode takes the layout handle only while it still holds "0", and only for the
				// exact name *PAPER_SPACE. Numbered names such as "*PAPER_SPACE0" still become
				// layout entries below.
				if (name.ToUpper().Equals("*PAPER_SPACE") && this.tilemode == "0")
				{
					this.tilemode = layoutHandle;
				}
				if (!name.ToUpper().StartsWith("*MODEL_SPACE") && name.ToUpper().StartsWith("*PAPER_SPACE"))
				{
					blockslist.AddItem(new BlocksTable(checkBlocksorLayout.DXFLauout, layoutHandle, handle, name));
				}
				else if (!name.ToUpper().StartsWith("*MODEL_SPACE"))
				{
					// For example, name "*U5" with handle "2A" adds the placeholder "VD_ANONYM_U5"
					// and stores "VD_ANONYM_2A" as the entry's last value.
					if (name.StartsWith("*"))
					{
						blockName = "VD_ANONYM_" + name.Substring(1, name.Length - 1);
						name = "VD_ANONYM_" + handle;
					}
					else
					{
						blockName = name;
					}
					MainDoc.Blocks.Add(blockName);
					blockslist.AddItem(new BlocksTable(checkBlocksorLayout.DXFBlock, blockName, handle, name));
				}
				else
				{
					// The model-space record adds no placeholder, and its handle is mapped to the
					// model.
					MainDoc.RegisterObjectHandle(MainDoc.Model, new MiviTro.Professional.vdObjects.vdHandle(handle));
				}
			}
		}

        /// <summary>
        /// Reads a hatch's boundary paths, expecting the current record to hold the path count, and
        /// adds one vdCurves per path to myhatch.PolyCurves. A path is a polyline when bit 2 of its
        /// code 92 value is set, and otherwise a list of typed edges. Returns false at the first
        /// record with an unexpected group code, leaving already added paths in place and that
        /// record current. Returns true once every counted path has been read.
        /// </summary>
        private bool AddBoundaryPath(vdPolyhatch myhatch)
        {
	        var currentRecord = this.CurrentRecord;
	        // A count of zero or less skips the loop, so the method returns true after a single
	        // read.
	        var pathCount = int.Parse(currentRecord.ValueStr);
	        var pathIndex = 0;
	        this.ReadCurrentRecord();
	        while (pathIndex < pathCount)
	        {
		        var curves = new vdCurves();
		        if (currentRecord.CodeStr != 92)
		        {
			        return false;
		        }
		        pathIndex++;
		        // For example, a value of 2 or 7 takes the polyline branch, and 1 takes the edge
		        // branch.
		        if ((int.Parse(currentRecord.ValueStr) & 2) == 2)
		        {
			        var vdPolyline = new vdPolyline();
			        this.ReadCurrentRecord();
			        if (currentRecord.CodeStr != 72)
			        {
				        return false;
			        }
			        // A 72 value of 1 means a bulge record follows each vertex.
			        var hasBulge = int.Parse(currentRecord.ValueStr) == 1;
			        this.ReadCurrentRecord();
			        if (currentRecord.CodeStr != 73)
			        {
				        return false;
			        }
			        // A 73 value of 1 closes the polyline.
			        if (int.Parse(currentRecord.ValueStr) == 1)
			        {
				        vdPolyline.Flag = VdConstPlineFlag.PlFlagCLOSE;
			        }
			        this.ReadCurrentRecord();
			        if (currentRecord.CodeStr != 93)
			        {
				        return false;
			        }
			        var vertexCount = int.Parse(currentRecord.ValueStr);
			        // A vertex count of 0 still reads one vertex.
			        if (vertexCount == 0)
			        {
				        vertexCount = 1;
			        }
			        for (var i = 0; i < vertexCount; i++)
			        {
				        var vertex = new Vertex();
				        // Vertex x, y and bulge are read by position without checking their codes,
				        // and z is set to 0.
				        this.ReadCurrentRecord();
				        vertex.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
				        this.ReadCurrentRecord();
				        vertex.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
				        vertex.z = 0;
				        if (hasBulge)
				        {
					        this.ReadCurrentRecord();
					        vertex.Bulge = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
				        }
				        vdPolyline.VertexList.Add(vertex);
			        }
			        curves.AddItem(vdPolyline);
		        }
		        else
		        {
			        this.ReadCurrentRecord();
			        if (currentRecord.CodeStr != 93)
			        {
				        return false;
			        }
			        var edgeCount = int.Parse(currentRecord.ValueStr);
			        for (var i = 0; i < edgeCount; i++)
			        {
				        this.ReadCurrentRecord();
				        if (currentRecord.CodeStr != 72)
				        {
					        return false;
				        }
				        // Edge types are 1 line, 2 arc, 3 ellipse and 4 spline. Any other type
				        // ends the read with false.
				        switch (int.Parse(currentRecord.ValueStr))
				        {
					        case 1:
					        {
						        // A line needs exactly 10, 20, 11 and 21 in that order.
						        var vdLine = new vdLine();
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 10)
						        {
							        return false;
						        }
						        vdLine.StartPoint.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 20)
						        {
							        return false;
						        }
						        vdLine.StartPoint.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        vdLine.StartPoint.z = 0;
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 11)
						        {
							        return false;
						        }
						        vdLine.EndPoint.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 21)
						        {
							        return false;
						        }
						        vdLine.EndPoint.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        vdLine.EndPoint.z = 0;
						        curves.AddItem(vdLine);
						        break;
					        }
					        case 2:
					        {
						        var vdArc = new vdArc();
						        var center = new gPoint();
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 10)
						        {
							        return false;
						        }
						        center.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 20)
						        {
							        return false;
						        }
						        center.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        center.z = 0;
						        vdArc.Center = center;
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 40)
						        {
							        return false;
						        }
						        vdArc.Radius = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 50)
						        {
							        return false;
						        }
						        // Angles arrive in degrees and are turned into radians.
						        var startAngle = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * (3.1415926535898 / 180.0);
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 51)
						        {
							        return false;
						        }
						        var endAngle = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * (3.1415926535898 / 180.0);
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 73)
						        {
							        return false;
						        }
						        // When 73 is not 1, the arc is mirrored: start becomes 2π minus
						        // end, and end becomes 2π minus start. For example, 30° to 90°
						        // becomes 270° to 330°.
						        if (int.Parse(currentRecord.ValueStr) != 1)
						        {
							        var previousEnd = endAngle;
							        endAngle = (6.2831853071796 - startAngle);
							        startAngle = (6.2831853071796 - previousEnd);
						        }
						        // Globals.FixAngle is applied to both angles after any mirroring.
						        vdArc.StartAngle = Globals.FixAngle(startAngle);
						        vdArc.EndAngle = Globals.FixAngle(endAngle);
						        curves.AddItem(vdArc);
						        break;
					        }
					        case 3:
					        {
						        var vdEllipse = new vdEllipse();
						        var center = new gPoint();
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 10)
						        {
							        return false;
						        }
						        center.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 20)
						        {
							        return false;
						        }
						        center.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        center.z = 0;
						        vdEllipse.Center = center;
						        // Codes 11 and 21 give the major axis endpoint relative to the
						        // center, not an absolute point.
						        var majorEnd = new gPoint();
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 11)
						        {
							        return false;
						        }
						        majorEnd.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 21)
						        {
							        return false;
						        }
						        majorEnd.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        majorEnd.z = 0;
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 40)
						        {
							        return false;
						        }
						        var ratio = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
						        // The angle and length of the major axis come from that vector
						        // measured from the origin. For example, (3,4) gives a major
						        // length of 5.
						        vdEllipse.MajorAngle = Globals.GetAngle(new gPoint(0, 0, 0), majorEnd);
						        vdEllipse.MinorLength = 0.0;
						        vdEllipse.MajorLength = new gPoint(0, 0, 0).Distance3D(majorEnd);
						        // The minor length is ratio times the major length, capped at the
						        // major length. For example, with a major length of 5, ratio 0.5
						        // gives 2.5, and ratio 1.2 gives 5.
						        if (ratio * vdEllipse.MajorLength > vdEllipse.MajorLength)
						        {
							        vdEllipse.MinorLength = vdEllipse.MajorLength;
						        }
						        else
						        {
							        vdEllipse.MinorLength = ratio * vdEllipse.MajorLength;
						        }
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 50)
						        {
							        return false;
						        }
						        var startAngle = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * 3.1415926535898 / 180.0;
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 51)
						        {
							        return false;
						        }
						        var endAngle = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * 3.1415926535898 / 180.0;
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 73)
						        {
							        return false;
						        }
						        // Mirrored the same way as the arc when 73 is not 1.
						        if (int.Parse(currentRecord.ValueStr) != 1)
						        {
							        var previousStart = startAngle;
							        startAngle = (6.2831853071796 - endAngle);
							        endAngle = (6.2831853071796 - previousStart);
						        }
						        vdEllipse.StartAngle = Globals.FixAngle(startAngle);
						        vdEllipse.EndAngle = Globals.FixAngle(endAngle);
						        curves.AddItem(vdEllipse);
						        break;
					        }
					        case 4:
					        {
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 94)
						        {
							        return false;
						        }
						        // Degree and periodic values are parsed only to validate them and
						        // are then discarded. The rational flag tells whether a weight
						        // follows each control point.
						        int.Parse(currentRecord.ValueStr);
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 73)
						        {
							        return false;
						        }
						        var rational = int.Parse(currentRecord.ValueStr);
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 74)
						        {
							        return false;
						        }
						        int.Parse(currentRecord.ValueStr);
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 95)
						        {
							        return false;
						        }
						        // Only the knot and control-point counts are kept from the spline
						        // header.
						        var knotCount = int.Parse(currentRecord.ValueStr);
						        this.ReadCurrentRecord();
						        if (currentRecord.CodeStr != 96)
						        {
							        return false;
						        }
						        var controlCount = int.Parse(currentRecord.ValueStr);
						        // One record is consumed per knot, and its value is discarded.
						        for (var j = 0; j < knotCount; j++)
						        {
							        this.ReadCurrentRecord();
						        }
						        var splinePolyline = new vdPolyline();
						        Vertexes vertexes = new Vertexes();
						        Vertex vertex = null;
						        for (var k = 0; k < controlCount; k++)
						        {
							        vertex = new Vertex();
							        this.ReadCurrentRecord();
							        // Each control point uses two reads, and a third for its weight
							        // when the spline is rational. A record that is not x, y or
							        // weight is consumed and leaves that field at its default.
							        if (currentRecord.CodeStr == 10)
							        {
								        vertex.x = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							        }
							        this.ReadCurrentRecord();
							        if (currentRecord.CodeStr == 20)
							        {
								        vertex.y = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							        }
							        if (rational != 0)
							        {
								        this.ReadCurrentRecord();
								        if (currentRecord.CodeStr == 42)
								        {
									        vertex.Bulge = double.Parse(currentRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
								        }
							        }
							        vertex.z = 0;
							        vertexes.Add(vertex);
						        }
						        // For rational splines, weights are stored in each vertex's Bulge.
						        // The polyline is flagged as holding control points.
						        splinePolyline.VertexList = vertexes;
						        splinePolyline.SPlineFlag = VdConstSplineFlag.SFlagCONTROLPOINTS;
						        curves.AddItem(splinePolyline);
						        break;
					        }
					        default:
						        return false;
				        }
			        }
		        }
		        // After each path the next record is read. If it is code 97, the 330 records after
		        // it are skipped. Otherwise the record just read is the one the next path's code
		        // 92 check sees.
		        this.ReadCurrentRecord();
		        if (currentRecord.CodeStr == 97)
		        {
			        this.ReadCurrentRecord();
			        while (currentRecord.CodeStr == 330)
			        {
				        this.ReadCurrentRecord();
			        }
		        }
		        // MakeHatchValid is called on the curve collection before each path is added.
		        myhatch.PolyCurves.MakeHatchValid();
		        myhatch.PolyCurves.AddItem(curves);
	        }
	        // On success the current record is the one after the last path, and the caller
	        // continues from it.
	        return true;
        }
	}
}
