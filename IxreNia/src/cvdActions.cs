/*
 * Holds a set of bit flags that switch editor behaviours on or off for one document and copies
 * each changed flag onto the matching document setting. Every boolean setter clears its bit and
 * sets it again only for true. It then raises ActionFlagChanged with that single bit and calls
 * UpdateDocumentProperties with the same bit, so listeners run before the document changes.
 * UpdateDocumentProperties touches only the settings whose bits are in its mask and reads their
 * values back through the properties. Clear zeroes every flag and sends the whole mask down the
 * same path.
 */
using System;
using VDrawI5;
using MiviTro.Professional.vdObjects;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Exceptions;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Actions;
using MiviTro.Professional.Constants;
using MiviTro.Render;
using MiviTro.Professional.ActionUtilities;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace IxreNia
{
    /// <remarks>Required GUID</remarks>
    [Guid("B784DDE6-1D32-45b5-AE57-DA2736829ED0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdActions))]
    public class cvdActions : VDrawI5.vdActions
    {
        /// <summary>
        /// mActionsFlags is the only state the properties read and write, and it starts at zero, so
        /// every flag is off until set. mDocument may be null, in which case flags are still stored
        /// and events raised, but no document setting changes.
        /// </summary>
        private ActionFlags mActionsFlags; private MiviTro.Professional.vdObjects.vdDocument mDocument;
        /// <summary>
        /// <include file="Automation.xml" path="docs/Event[@name=&quot;ActionFlagChanged&quot;]/Event"/>
        /// </summary>
        public event ActionFlagChangedEventHandler ActionFlagChanged;
        /// <summary>
        /// Only stores the document and pushes nothing to it, so the document keeps its own
        /// settings until a setter, Clear or UpdateDocumentProperties runs.
        /// </summary>
        public cvdActions(MiviTro.Professional.vdObjects.vdDocument document)
        {
            mDocument = document;
        }
        public void Clear()
        {
            mActionsFlags = 0;
            // The event gets the All mask rather than just the bits that changed, so handlers must
            // treat it as a possible change of every flag.
            OnActionFlagChanged(ActionFlags.All);
            // Pushing All with every flag off sets SaveImagePreview to true and re-enables undo
            // writing if it was off. It turns the redraw, autofocus, tooltip, printer paper,
            // full-circle arc and zoom-on-resize settings off and clears the four lock-layer skip
            // bits.
            UpdateDocumentProperties(ActionFlags.All);
        }
        private void OnActionFlagChanged(ActionFlags flags)
        {
            // With no subscribers, raising the event does nothing.
            if (ActionFlagChanged != null)
            {
                ActionFlagChanged(this, flags);
            }
        }
        public override string ToString()
        {
            // Formats the set by the Flags enum rules: DisableRedraw plus EnableAutoFocus gives
            // "DisableRedraw, EnableAutoFocus", every bit set gives "All", and an empty set gives
            // "0" because no member is zero.
            return this.actionFlags.ToString();
        }
        /// <summary>
        /// Copies the current value of each flag named in flags onto its document setting and
        /// leaves bits outside flags alone. For example, flags = DisableRedraw | EnableAutoFocus
        /// updates only mDocument.DisableRedraw and mDocument.EnableAutoFocus. DisableOsnapDialog
        /// and DisableVdrawDxf have no branch here, so passing them changes nothing in the
        /// document.
        /// </summary>
        public void UpdateDocumentProperties(ActionFlags flags)
        {
            // With no document the whole call does nothing.
            if (mDocument != null)
            {
                // The document setting has the opposite sense of the flag: DisableSavePreview on
                // means SaveImagePreview false.
                if ((flags & ActionFlags.DisableSavePreview) == ActionFlags.DisableSavePreview)
                    mDocument.FileProperties.SaveImagePreview = !((ActionFlags.DisableSavePreview & mActionsFlags) == ActionFlags.DisableSavePreview);

                // PushEnable is called only when the undo history's Enable differs from the wanted
                // state, which is the inverse of DisableUndoWrite. Repeated updates with an
                // unchanged flag therefore make no further PushEnable calls.
                if ((flags & ActionFlags.DisableUndoWrite) == ActionFlags.DisableUndoWrite)
                    if (mDocument.UndoHistory.Enable != !DisableUndoWrite)
                        mDocument.UndoHistory.PushEnable(!DisableUndoWrite);

                // This branch and the five after it copy the flag straight onto a document
                // property of the same name and sense.
                if ((flags & ActionFlags.DisableRedraw) == ActionFlags.DisableRedraw)
                    mDocument.DisableRedraw = DisableRedraw;

                if ((flags & ActionFlags.EnableAutoFocus) == ActionFlags.EnableAutoFocus)
                    mDocument.EnableAutoFocus = EnableAutoFocus;

                if ((flags & ActionFlags.DisableXrefToolTips) == ActionFlags.DisableXrefToolTips)
                    mDocument.DisableXrefToolTips = DisableXrefToolTips;

                if ((flags & ActionFlags.DisableShowPrinterPaper) == ActionFlags.DisableShowPrinterPaper)
                    mDocument.DisableShowPrinterPaper = DisableShowPrinterPaper;

                if ((flags & ActionFlags.EnableFullCircleArc) == ActionFlags.EnableFullCircleArc)
                    mDocument.EnableFullCircleArc = EnableFullCircleArc;

                if ((flags & ActionFlags.DisableZoomOnResize) == ActionFlags.DisableZoomOnResize)
                    mDocument.DisableZoomOnResize = DisableZoomOnResize;

                // LockLayerMethod is changed bit by bit rather than assigned, so any other bits
                // already in it are kept.
                if ((flags & ActionFlags.IgnoreLockLayers) == ActionFlags.IgnoreLockLayers)
                {
                    if (IgnoreLockLayers == false)
                    {
                        // Setting the four skip bits first makes the XORs below clear them
                        // whatever their previous state; a bare XOR would toggle them instead.
                        mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.SkipInsertFigures;
                        mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.SkipDeletingFigures;
                        mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.SkipTransformingFigures;
                        mDocument.LockLayerMethod |= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.SkipEnumerateFigures;

                        // Each XOR now clears a bit known to be set, so all four skip bits end up
                        // off.
                        mDocument.LockLayerMethod ^= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.SkipInsertFigures;
                        mDocument.LockLayerMethod ^= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.SkipDeletingFigures;
                        mDocument.LockLayerMethod ^= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.SkipTransformingFigures;
                        mDocument.LockLayerMethod ^= MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum.SkipEnumerateFigures;
                    }
                    else
                    {
                        // When locks are ignored, the fixed mask 62 is ORed in and no bit is
                        // cleared.
                        mDocument.LockLayerMethod |= (MiviTro.Professional.vdObjects.vdDocument.LockLayerMethodEnum)62;
                    }
                }
            }
        }
        /// <summary>
        /// Each member is a single bit, so any combination fits in one value; the bit positions are
        /// not in declaration order.
        /// </summary>
        [FlagsAttribute]
        public enum ActionFlags
        {
            DisableOsnapDialog = 1 << 5,
            DisableRedraw = 1 << 1,
            DisableSavePreview = 1 << 22,
            DisableShowPrinterPaper = 1 << 30,
            DisableUndoWrite = 1 << 7,
            DisableVdrawDxf = 1 << 26,
            DisableXrefToolTips = 1 << 13,
            DisableZoomOnResize = 1 << 27,
            EnableAutoFocus = 1 << 10,
            EnableFullCircleArc = 1 << 25,
            IgnoreLockLayers = 1 << 9,
            /// <summary>
            /// All is the union of the eleven single bits above, which Clear uses to notify and
            /// update every flag at once.
            /// </summary>
            All = DisableOsnapDialog | DisableRedraw | DisableSavePreview | DisableShowPrinterPaper | DisableUndoWrite | DisableVdrawDxf | DisableXrefToolTips | DisableZoomOnResize | EnableAutoFocus | EnableFullCircleArc | IgnoreLockLayers,
        }
        /// <value>DisableOsnapDialog</value>
        public bool DisableOsnapDialog { get { return (mActionsFlags & ActionFlags.DisableOsnapDialog) == ActionFlags.DisableOsnapDialog; } set { mActionsFlags |= ActionFlags.DisableOsnapDialog; mActionsFlags = mActionsFlags ^ ActionFlags.DisableOsnapDialog; if (value) mActionsFlags |= ActionFlags.DisableOsnapDialog; OnActionFlagChanged(ActionFlags.DisableOsnapDialog); UpdateDocumentProperties(ActionFlags.DisableOsnapDialog); } }
        /// <value>DisableRedraw</value>
        public bool DisableRedraw { get { return (mActionsFlags & ActionFlags.DisableRedraw) == ActionFlags.DisableRedraw; } set { mActionsFlags |= ActionFlags.DisableRedraw; mActionsFlags = mActionsFlags ^ ActionFlags.DisableRedraw; if (value) mActionsFlags |= ActionFlags.DisableRedraw; OnActionFlagChanged(ActionFlags.DisableRedraw); UpdateDocumentProperties(ActionFlags.DisableRedraw); } }
        /// <value>DisableSavePreview</value>
        public bool DisableSavePreview { get { return (mActionsFlags & ActionFlags.DisableSavePreview) == ActionFlags.DisableSavePreview; } set { mActionsFlags |= ActionFlags.DisableSavePreview; mActionsFlags = mActionsFlags ^ ActionFlags.DisableSavePreview; if (value) mActionsFlags |= ActionFlags.DisableSavePreview; OnActionFlagChanged(ActionFlags.DisableSavePreview); UpdateDocumentProperties(ActionFlags.DisableSavePreview); } }
        /// <value>DisableShowPrinterPaper</value>
        public bool DisableShowPrinterPaper { get { return (mActionsFlags & ActionFlags.DisableShowPrinterPaper) == ActionFlags.DisableShowPrinterPaper; } set { mActionsFlags |= ActionFlags.DisableShowPrinterPaper; mActionsFlags = mActionsFlags ^ ActionFlags.DisableShowPrinterPaper; if (value) mActionsFlags |= ActionFlags.DisableShowPrinterPaper; OnActionFlagChanged(ActionFlags.DisableShowPrinterPaper); UpdateDocumentProperties(ActionFlags.DisableShowPrinterPaper); } }
        /// <value>DisableUndoWrite</value>
        public bool DisableUndoWrite { get { return (mActionsFlags & ActionFlags.DisableUndoWrite) == ActionFlags.DisableUndoWrite; } set { mActionsFlags |= ActionFlags.DisableUndoWrite; mActionsFlags = mActionsFlags ^ ActionFlags.DisableUndoWrite; if (value) mActionsFlags |= ActionFlags.DisableUndoWrite; OnActionFlagChanged(ActionFlags.DisableUndoWrite); UpdateDocumentProperties(ActionFlags.DisableUndoWrite); } }
        /// <value>DisableVdrawDxf</value>
        public bool DisableVdrawDxf { get { return (mActionsFlags & ActionFlags.DisableVdrawDxf) == ActionFlags.DisableVdrawDxf; } set { mActionsFlags |= ActionFlags.DisableVdrawDxf; mActionsFlags = mActionsFlags ^ ActionFlags.DisableVdrawDxf; if (value) mActionsFlags |= ActionFlags.DisableVdrawDxf; OnActionFlagChanged(ActionFlags.DisableVdrawDxf); UpdateDocumentProperties(ActionFlags.DisableVdrawDxf); } }
        /// <value>DisableXrefToolTips</value>
        public bool DisableXrefToolTips { get { return (mActionsFlags & ActionFlags.DisableXrefToolTips) == ActionFlags.DisableXrefToolTips; } set { mActionsFlags |= ActionFlags.DisableXrefToolTips; mActionsFlags = mActionsFlags ^ ActionFlags.DisableXrefToolTips; if (value) mActionsFlags |= ActionFlags.DisableXrefToolTips; OnActionFlagChanged(ActionFlags.DisableXrefToolTips); UpdateDocumentProperties(ActionFlags.DisableXrefToolTips); } }
        /// <value>DisableZoomOnResize</value>
        public bool DisableZoomOnResize { get { return (mActionsFlags & ActionFlags.DisableZoomOnResize) == ActionFlags.DisableZoomOnResize; } set { mActionsFlags |= ActionFlags.DisableZoomOnResize; mActionsFlags = mActionsFlags ^ ActionFlags.DisableZoomOnResize; if (value) mActionsFlags |= ActionFlags.DisableZoomOnResize; OnActionFlagChanged(ActionFlags.DisableZoomOnResize); UpdateDocumentProperties(ActionFlags.DisableZoomOnResize); } }
        /// <value>EnableAutoFocus</value>
        public bool EnableAutoFocus { get { return (mActionsFlags & ActionFlags.EnableAutoFocus) == ActionFlags.EnableAutoFocus; } set { mActionsFlags |= ActionFlags.EnableAutoFocus; mActionsFlags = mActionsFlags ^ ActionFlags.EnableAutoFocus; if (value) mActionsFlags |= ActionFlags.EnableAutoFocus; OnActionFlagChanged(ActionFlags.EnableAutoFocus); UpdateDocumentProperties(ActionFlags.EnableAutoFocus); } }
        /// <value>EnableFullCircleArc</value>
        public bool EnableFullCircleArc { get { return (mActionsFlags & ActionFlags.EnableFullCircleArc) == ActionFlags.EnableFullCircleArc; } set { mActionsFlags |= ActionFlags.EnableFullCircleArc; mActionsFlags = mActionsFlags ^ ActionFlags.EnableFullCircleArc; if (value) mActionsFlags |= ActionFlags.EnableFullCircleArc; OnActionFlagChanged(ActionFlags.EnableFullCircleArc); UpdateDocumentProperties(ActionFlags.EnableFullCircleArc); } }
        /// <value>IgnoreLockLayers</value>
        public bool IgnoreLockLayers
        {
            get
            {
                // Each boolean property reads its flag by masking mActionsFlags and is true only
                // when that bit is set.
                return (mActionsFlags & ActionFlags.IgnoreLockLayers) == ActionFlags.IgnoreLockLayers;
            }
            // Each setter, including the one-line ones above, follows these steps, and the event
            // and document update run even when the value does not change.
            set
            {
                // ORing and then XORing with the same bit always leaves it cleared: a set bit
                // 0x200 becomes 0x200 then 0, and a clear bit becomes 0x200 then 0.
                mActionsFlags |= ActionFlags.IgnoreLockLayers;
                mActionsFlags = mActionsFlags ^ ActionFlags.IgnoreLockLayers;
                // Only true sets the bit again, so the bit ends up equal to value while the other
                // bits stay as they were.
                if (value)
                    mActionsFlags |= ActionFlags.IgnoreLockLayers;
                // Listeners are notified before the document is updated, so a handler that reads
                // the document still sees the old setting.
                OnActionFlagChanged(ActionFlags.IgnoreLockLayers);
                // Passing only this bit keeps every other document setting unchanged.
                UpdateDocumentProperties(ActionFlags.IgnoreLockLayers);
            }
        }
        /// <value>actionFlags</value>
        public ActionFlags actionFlags { get { return mActionsFlags; } }
    }
}
