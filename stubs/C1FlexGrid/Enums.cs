// Stand-in for the grid library's enums: the values the project names, with numbers of the stand-in's own.
using System;

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None, Columns }
    public enum AllowResizingEnum { None, Columns, Rows, Both }
    public enum AllowSortingEnum { None }
    public enum CellStyleEnum { Subtotal0, GrandTotal }
    public enum CheckEnum { None, Checked, Unchecked }
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum ImageAlignEnum { LeftCenter }
    public enum MoveCursorEnum { None, CellUp, CellDown, CellLeft, CellRight, PageUp, PageDown, Home, End }
    public enum NodeMoveEnum { MoveUp, MoveDown }
    public enum NodeTypeEnum { Parent, FirstChild, LastChild, FirstSibling, LastSibling, NextSibling, PreviousSibling, PrevSibling = PreviousSibling }
    public enum SelectionModeEnum { Default, Cell, Row, RowRange }
    [Flags]
    public enum SortFlags { None = 0, Ascending = 1, Descending = 2 }
    /// <summary>General puts numbers on the right and other text on the left.</summary>
    public enum TextAlignEnum { General, LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom, RightTop, RightCenter, RightBottom }
    [Flags]
    public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2, Complete = Lines | Symbols }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { None, FixedSingle }
}
