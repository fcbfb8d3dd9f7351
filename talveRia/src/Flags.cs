/*
 * Selectors for the cases of DXFResolveList.Resolve and for the list that blockslist.SearchList
 * searches.
 */
namespace talveRia
{        
    public enum checkResolve : int {
        LineTypeWithText,
		DimArrowBlock,
		HeaderValues,
		DimStyleTextStyle,
		DimensionBlock,
		InvInsert
	};

	public enum checkBlocksorLayout : int { 
		DXFBlock,
		DXFLauout
	};
}
