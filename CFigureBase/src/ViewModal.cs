namespace CFigureBase
{
    /// <summary>
    /// 显示模式 of BaseLine and PointClass. The figures draw 3D for ThreeDModal and 2D otherwise;
    /// the program's view switches set wireFrame (2D) and Render (3D), so those two name the same
    /// values.
    /// </summary>
    public enum ViewModal
    {
        NormalModal = 0,
        ThreeDModal = 1,
        wireFrame = NormalModal,
        Render = ThreeDModal
    }
}
