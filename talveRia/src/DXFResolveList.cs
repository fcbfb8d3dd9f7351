/*
 * Applies deferred links after a DXF load. Each DXFResolve entry carries a checkResolve flag, a
 * handle or name for a target, and a referenced style, block or header value. Resolve looks up
 * both sides in the vdDocument, or through blockslist, and connects them. Entries are handled in
 * list order, so the document and blockslist must already hold every object the entries refer to.
 * Several cases skip an entry when a lookup fails, which leaves the target as it was loaded.
 */
namespace talveRia {
	using System;
	using MiviTro.Geometry;
	using MiviTro.Generics;
	using MiviTro.Professional.vdCollections;
	using MiviTro.Professional.vdObjects;
	using MiviTro.Professional.vdPrimaries;
	using MiviTro.Professional.vdFigures;
	using MiviTro.Serialize;

    /// <summary>
    /// Holds DXFResolve entries; m_flag picks the case, while the meaning of m_handle and
    /// m_stylename changes from case to case, as commented below.
    /// </summary>
    public class DXFResolveList : vdArray<DXFResolve> {
        //----------------------------------------------------------------------
        //---Resolve the talveRia Document-----------------------------------------
        //--                                                                  --
        //-- This method try to resolve the pointers to the real objects      --
        //----------------------------------------------------------------------        
        public void Resolve(vdDocument Doc, BlocksTableList blockslist) {
            // Each entry is applied on its own, so a later HeaderValues entry for the same
            // variable overwrites an earlier one.
            foreach (DXFResolve itm in this) {                
                switch (itm.m_flag) {
                    // m_handle is the text style's handle, m_stylename the line type's name and
                    // m_segment an index into its Segments; the range check drops entries whose
                    // index does not fit, e.g. index 3 on a line type with 3 segments.
                    case checkResolve.LineTypeWithText:
                        vdTextstyle  ts;		//    dim style text saving
                        ts = Doc.FindFromHandle(new vdHandle(itm.m_handle), typeof(vdTextstyle)) as vdTextstyle;                        
                        vdLineType lt = Doc.LineTypes.FindName(itm.m_stylename);
			                if(ts != null && lt != null && itm.m_segment >= 0 && itm.m_segment < lt.Segments.Count) {
                                lt.Segments[itm.m_segment].ShapeStyle = ts.GrTextStyle;
				            }
			            break;
                    // m_stylename names the dim style; an empty m_handle selects the default arrow
                    // block, otherwise the handle is turned into a block name through
                    // blockslist.SearchList, and the arrow is left unchanged if no name comes
                    // back.
                    case checkResolve.DimArrowBlock:
                        vdDimstyle arrdm =Doc.DimStyles.FindName(itm.m_stylename);
                        if(arrdm!=null)
                            if(itm.m_handle=="") 
                                arrdm.ArrowBlock=Doc.Blocks.VDDIM_DEFAULT;
                            else {
                                string arrname = blockslist.SearchList(checkBlocksorLayout.DXFBlock, itm.m_handle, "m_handle1", "m_handle");
                                if (arrname != null)
                                    arrdm.ArrowBlock = Doc.Blocks.FindName(arrname);
                            }
                        break;
                    // Here m_handle holds the header variable's name and m_stylename its value;
                    // names other than the four below are ignored.
                    case checkResolve.HeaderValues:
                        switch (itm.m_handle) {
                            case "ActiveLayer":
                                vdLayer layer = Doc.Layers.FindName(itm.m_stylename);
                                if (layer != null) {
                                    // A frozen layer is thawed before it is made the active layer.
                                    if (layer.Frozen == true)
                                        layer.Frozen = false;
                                    Doc.ActiveLayer = layer;
                                }
                                break;
                            case "ActiveDimStyle":
                                Doc.ActiveDimStyle = Doc.DimStyles.FindName(itm.m_stylename);
                                break;
                            case "ActiveTextStyle":
                                Doc.ActiveTextStyle = Doc.TextStyles.FindName(itm.m_stylename);
                                break;
                            case "ActiveLineType":
                                // Matching is case-insensitive through ToUpper, so "ByLayer" or
                                // "continuous" map to the document's built-in ByLayer, ByBlock and
                                // Solid line types instead of going through a name lookup.
                                switch (itm.m_stylename.ToUpper()) {
                                    case "BYLAYER":
                                        Doc.ActiveLineType = Doc.LineTypes.ByLayer;
                                        break;
                                    case "BYBLOCK":
                                        Doc.ActiveLineType = Doc.LineTypes.ByBlock;
                                        break;
                                    case "CONTINUOUS":
                                        Doc.ActiveLineType = Doc.LineTypes.Solid;
                                        break;
                                    default:
                                        Doc.ActiveLineType = Doc.LineTypes.FindName(itm.m_stylename);
                                        break;
                                }
                                break;
                        }                            
                        break;     

                    // Links the dim style named by m_stylename to the text style found by handle
                    // m_handle; if either is missing, the dim style is untouched.
                    case checkResolve.DimStyleTextStyle:
                        vdDimstyle  dim;   //    dim style text saving
                        dim     = Doc.DimStyles.FindName(itm.m_stylename);
                        vdObject obj;
                        obj = Doc.FindFromHandle(new vdHandle(itm.m_handle), typeof(vdTextstyle));
			                if(dim != null && obj!=null) {
                                dim.TextStyle = obj as vdTextstyle;
				            }                                        
                        break;

                    // m_handle is the dimension's handle and m_stylename the name of its block.
                    case checkResolve.DimensionBlock:
                        vdDimension  vdDIM;
                        vdBlock dimblock;
                        vdDIM = Doc.FindFromHandle(new vdHandle(itm.m_handle), typeof(vdDimension)) as vdDimension;
                        if(vdDIM != null) { 
                            dimblock = Doc.Blocks.FindName(itm.m_stylename);
                            // When no block has that name, m_stylename is treated as a handle and
                            // mapped to a block name through blockslist.
                            if (dimblock == null)
                            {
                                string bname=blockslist.SearchList(checkBlocksorLayout.DXFBlock, itm.m_stylename, "m_handle", "m_name");
                                if (bname != null)
                                    dimblock = Doc.Blocks.FindName(bname);
                            }
                            // Only a block with entities replaces the dimension's block; it is
                            // removed from Doc.Blocks before it is set as UserBlock.
                            if (dimblock != null && dimblock.Entities.Count > 0)
                            {                                
                                Doc.Blocks.RemoveItem(dimblock);
                                vdDIM.UserBlock = dimblock;
                            }
                        }
                        break;
                    // Uses the same lookup as the dimension case for an insert found by handle,
                    // but the block stays in Doc.Blocks, and an empty block is not assigned.
                    case checkResolve.InvInsert:
                        vdInsert invitem;
                        invitem = Doc.FindFromHandle(new vdHandle(itm.m_handle), typeof(vdInsert)) as vdInsert;
                        if (invitem != null)
                        {
                            vdBlock block = Doc.Blocks.FindName(itm.m_stylename);
                            if (block == null)
                            {
                                string bname = blockslist.SearchList(checkBlocksorLayout.DXFBlock, itm.m_stylename, "m_handle", "m_name");
                                if (bname != null)
                                    block = Doc.Blocks.FindName(bname);
                            }
                            if (block != null && block.Entities.Count > 0)
                                invitem.Block = block;
                        }
                        break;
                }
            }//end of foreach
        }//end of method "Resolve"

    } //End class DXFResolveList

}
