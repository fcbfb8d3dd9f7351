/*
 * Wraps a proxy figure for COM callers and adds no members of its own, so all of its behavior
 * comes from cvdFigure and the vdProxyFigure interface it declares.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MiviTro.Render;
using VDrawI5;
using MiviTro.Professional;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Dialogs;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Utilities;

namespace IxreNia
{
    #region cvdProxyFigure class
    
    /// <summary>
    /// Represent proxy figure primitive
    /// </summary>
    [ComVisible(true)]
    [Guid("03FB4C9A-ACAF-491C-A607-3CB698C9892F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdProxyFigure))]
    public class cvdProxyFigure : cvdFigure, VDrawI5.vdProxyFigure
    {
        /// <summary>
        /// Unlike the other wrappers here, which assign mObj themselves, this one passes the figure
        /// to the cvdFigure constructor.
        /// </summary>
        internal cvdProxyFigure(MiviTro.Professional.vdPrimaries.vdFigure wrapObj) : base(wrapObj) { }
    }
    
    #endregion

}
