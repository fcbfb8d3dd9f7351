// Part of the engine stand-in (stubs/MiviTro): proxy graphics.
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>Turns the proxy graphics of objects a file's reader does not know into figures.</summary>
    public static class ReadProxy
    {
        /// <summary>The figures drawn by the proxy graphics <paramref name="data"/>, or null: the stand-in decodes no proxy graphics.</summary>
        public static vdEntities explodeProxies(byte[] data, vdDocument document, vdFigure source) { return null; }

        /// <summary>The same from the graphics written as hexadecimal digits.</summary>
        public static vdEntities explodeProxies(string hex, vdDocument document, vdFigure source) { return null; }
    }
}
