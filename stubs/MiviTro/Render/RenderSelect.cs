// Part of the engine stand-in (stubs/MiviTro): the ways figures are picked on a render.
namespace MiviTro.Render
{
    public static class RenderSelect
    {
        public enum SelectingMode { Window = 0, Crossing = 1, WindowPoly = 2, CrossingPoly = 3, FencePoly = 4, Everything = 5, LastEntity = 6 }
    }
}
