// The missing COM wrapper of a layout's or viewport's render, written from its callers (cvdLayout, cvdViewport).
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ComVisible(true)]
    [Guid("4076B6D8-80FF-4456-B134-814CE8921557")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdRender))]
    public class cvdRender : VDrawI5.vdRender
    {
        private MiviTro.Render.vdRender mRender;
        private MiviTro.Professional.vdObjects.vdDocument mDocument;

        internal cvdRender() { }

        /// <summary>
        /// Binds the wrapper to the render it exposes and to that render's document.
        /// </summary>
        internal void SelectWrapper(MiviTro.Render.vdRender render, MiviTro.Professional.vdObjects.vdDocument document)
        {
            mRender = render;
            mDocument = document;
        }

        internal MiviTro.Render.vdRender Wrapper
        {
            get { return mRender; }
        }
    }
}
