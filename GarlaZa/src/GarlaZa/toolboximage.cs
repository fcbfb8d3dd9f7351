namespace GarlaZa
{
    /// <summary>Names the control's toolbox picture, the embedded resource GarlaZa.toolboximage.bmp (a blank placeholder).</summary>
    internal class toolboximage
    {
    }
}
