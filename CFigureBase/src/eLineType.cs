namespace CFigureBase
{
    /// <summary>
    /// 管道的类型 of a CLine: a square section (Width x Height) or a round one (diameter Width).
    /// Saved in the drawing by its number.
    /// </summary>
    public enum eLineType
    {
        Square = 0,
        Round = 1
    }
}
