/*
 * Hosts a CAD document inside a Windows Forms user control. Window messages, painting, keyboard,
 * mouse, focus and drag-and-drop input go to the active layout of the current document, and the
 * document's own events are raised again as events of the control. SetActiveDocument switches
 * documents: it detaches every handler from the old document and attaches them to the new one.
 * While a document is attached, an idle timer calls OnIdle on its active layout. Keyboard, mouse,
 * drag and resize overrides first raise a vd-prefixed host event whose cancel flag can keep the
 * input from the layout. File hooks supply dialog filters, previews and format checks, and they
 * route loads and saves to a native VDF reader and writer, a DXF reader and writer, a converter
 * for DWG, DGN and DWF, metafile import and export, and finally host handlers.
 */
namespace MiviTro.Professional.Control
{
	using Microsoft.Win32;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Security.Permissions;
	using System.Threading;
	using System.Windows.Forms;
	using MiviTro.Actions;
	using MiviTro.Geometry;
	using MiviTro.Professional.Actions;
	using MiviTro.Professional.Attributes;
	using MiviTro.Professional.Components;
	using MiviTro.Professional.Constants;
	using MiviTro.Professional.DragDrop;
	using MiviTro.Professional.Resources;
	using MiviTro.Professional.Serialize;
	using MiviTro.Professional.Utilities;
	using MiviTro.Professional.vdCollections;
	using MiviTro.Professional.vdFigures;
	using MiviTro.Professional.vdObjects;
	using MiviTro.Professional.vdPrimaries;
	using MiviTro.Render;
	using MiviTro.Render.GDIDraw;
	using MiviTro.WinMessages;
	using talveRia;
	using GarlaZa;
	using GarlaZa.Properties;

	/// <summary>
	/// The attributes give the control its designer toolbox image and assert clipboard, window,
	/// unmanaged-code and full permission-set rights under .NET code access security. The class is
	/// sealed, so hosts change its behaviour only through the events it raises and the public
	/// methods below, not by overriding.
	/// </summary>
	[ToolboxBitmap(typeof(toolboximage)), UIPermission(SecurityAction.Assert, Clipboard=UIPermissionClipboard.AllClipboard), UIPermission(SecurityAction.Assert, Window=UIPermissionWindow.AllWindows), PermissionSet(SecurityAction.Assert, Name="FullTrust"), SecurityPermission(SecurityAction.Assert, UnmanagedCode=true)]
	public sealed class MiviTroBaseControl : UserControl
	{
		/// <summary>
		/// The events from here to WindowProc that have no vd prefix are raised from the document
		/// handlers further down. Each goes through a Raise method that invokes it only when a
		/// handler is attached. Handlers receive the document's sender unchanged, and any ref
		/// argument they change is written back to the document that asked.
		/// </summary>
		public event ActionDrawEventHandler ActionDraw;

		public event ActionDrawOsnapEventHandler ActionDrawOsnap;

		public event ActionEndEventHandler ActionEnd;

		public event ActionErrorEventHandler ActionError;

		public event ActionJobLoopEventHandler ActionJobLoop;

		public event ActionLayoutActivatedEventHandler ActionLayoutActivated;

		public event ActionStartEventHandler ActionStart;

		public event AddItemEventHandler AddItem;

		public event AfterAddItemEventHandler AfterAddItem;

		public event AfterModifyObjectEventHandler AfterModifyObject;

		public event AfterNewDocumentEventHandler AfterNewDocument;

		public event AfterOpenDocumentEventHandler AfterOpenDocument;

		public event BeforeModifyObjectEventHandler BeforeModifyObject;

		public event BeforeOpenDocumentEventHandler BeforeOpenDocument;

		public event ControlCreatedEventHandler ControlCreated;

		public event DrawEventHandler Draw;

		public event DrawAfterEventHandler DrawAfter;

		public event DrawAfterFigureEventHandler DrawAfterFigure;

		public event DrawBackgroundEventHandler DrawBackground;

		public event DrawFigureEventHandler DrawFigure;

		public event DrawOverAllEventHandler DrawOverAll;

		public event EraseObjectEventHandler EraseObject;

		public event FigureDrawGripsEventHandler FigureDrawGrips;

		public event FilterActionPointEventHandler FilterActionPoint;

		public event FilterFigureEventHandler FilterFigure;

		public event GetDimensionTextEventHandler GetDimensionText;

		public event GetFileImagePreviewEventHandler GetFileImagePreview;

		public event GetGripPointsEventHandler GetGripPoints;

		public event GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormat;

		public event GetPassWordEventHandler GetPassWord;

		public event GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormat;

		public event GripSelectionModifiedEventHandler GripSelectionModified;

		public event InitBaseActionEventHandler InitBaseAction;

		public event InitializeDocumentEventHandler InitializeDocument;

		public event IsValidOpenFormatEventHandler IsValidOpenFormat;

		public event LoadUnknownFileNameEventHandler LoadUnknownFileName;

		public event MouseMoveAfterEventHandler MouseMoveAfter;

		public event MoveGripPointsAtEventHandler MoveGripPointsAt;

		public event NoFileFindEventHandler NoFileFind;

		public event OpenUrlEventHandler OpenUrl;

		/// <summary>
		/// This is a private progress callback passed to the DGN, DWF and VDF converters. Only
		/// OnPercent2 is ever attached to it, and only for the length of one converter call, so
		/// outside such a call it has no handler.
		/// </summary>
		private event PercentMeter2 Percent2;

		/// <summary>
		/// The field is static, so one setting is shared by every instance of the control in the
		/// process. It starts true and is copied into a document whenever EnableAutoGripOn is read
		/// or written and whenever OnInitBaseAction builds a default action.
		/// </summary>
		static bool mEnableAutoGripOn = true;

		public event ProgressEventHandler Progress;

		public event PromptEventHandler Prompt;

		public event ResizeControlWindowEventHandler ResizeControlWindow;

		public event SaveUnknownFileNameEventHandler SaveUnknownFileName;

		public event SelectionsAddItemEventHandler SelectionsAddItem;

		public event SelectionsRemoveAllItemsEventHandler SelectionsRemoveAllItems;

		public event SelectionsRemoveItemEventHandler SelectionsRemoveItem;

		public event UnInitializeDocumentEventHandler UnInitializeDocument;

		/// <summary>
		/// The vd-prefixed events carry the WinForms arguments unchanged. Those whose handler takes
		/// a ref cancel let the host veto the step that follows: setting cancel to true keeps that
		/// input from the active layout. The focus, paint, invalidate and handle-destroyed ones
		/// only notify.
		/// </summary>
		public event DoubleClickEventHandler vdDoubleClick;

		public event DragDropEventHandler vdDragDrop;

		public event DragEnterEventHandler vdDragEnter;

		public event DragLeaveEventHandler vdDragLeave;

		public event DragOverEventHandler vdDragOver;

		public event GotFocusEventHandler vdGotFocus;

		public event HandleDestroyedEventHandler vdHandleDestroyed;

		public event InvalidatedEventHandler vdInvalidated;

		public event KeyDownEventHandler vdKeyDown;

		public event KeyPressEventHandler vdKeyPress;

		public event KeyUpEventHandler vdKeyUp;

		public event LostFocusEventHandler vdLostFocus;

		public event MouseClickEventHandler vdMouseClick;

		public event MouseDoubleClickEventHandler vdMouseDoubleClick;

		public event MouseDownEventHandler vdMouseDown;

		public event MouseEnterEventHandler vdMouseEnter;

		public event MouseHoverEventHandler vdMouseHover;

		public event MouseLeaveEventHandler vdMouseLeave;

		public event MouseMoveEventHandler vdMouseMove;

		public event MouseUpEventHandler vdMouseUp;

		public event MouseWheelEventHandler vdMouseWheel;

		public event PaintEventHandler vdPaint;

		public event ResizeEventHandler vdResize;

		public event ScrollEventHandler vdScroll;

		/// <summary>
		/// Declared for raw window messages. RaiseWindowProc passes the message by reference, so a
		/// handler may change it in place.
		/// </summary>
		public event WindowProcEventHandler WindowProc;

		/// <summary>
		/// The container that owns vdDocumentComponent. Dispose releases it together with that
		/// component.
		/// </summary>
		IContainer components;
		/// <summary>
		/// Becomes true once ControlCreated has been raised from either OnCreateControl or WndProc.
		/// WndProc reads it before raising.
		/// </summary>
		private bool IsCreateFire;
		/// <summary>
		/// A null value means there is no custom cursor. In that case SetCustomMousePointer hands
		/// cursor drawing back to the document.
		/// </summary>
		private Cursor mCustomMousePointer;
		/// <summary>
		/// Backing field for DisableFenberelDxf. It is false by default, which sends .dxf loads to
		/// the built-in DXF reader and most .dxf saves to the built-in writer.
		/// </summary>
		bool mDisableFenberelDxf;
		/// <summary>
		/// The active document, changed only through SetActiveDocument. While it is null, the input
		/// overrides skip the layout and OnPaint fills the clip with BackColor.
		/// </summary>
		vdDocument mDocument;
		/// <summary>
		/// Created with the control and started when a document is attached. It is stopped when the
		/// document is detached and set to null in Dispose, so later code checks it for null before
		/// use.
		/// </summary>
		System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Supplies the document that EnsureDocument creates and activates when no document has
		/// been set.
		/// </summary>
		vdDocumentComponent vdDocumentComponent;

		public MiviTroBaseControl()
		{
			// Disables the WinForms cross-thread check for the whole process, not just this
			// control.
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
			// InitializeComponent must run first, because it creates the vdDocumentComponent that
			// EnsureDocument later reads.
			this.InitializeComponent();
			// The timer drives OnIdle on the active layout every 200 ms while the control is
			// visible and has a document.
			this.mTimer.Interval = 200;
			// At 200 ms the tick fires about five times a second. The timer stays idle until
			// OnInitializeDocument starts it.
			this.mTimer.Tick += new System.EventHandler(this.mTimer_Tick);
		}

		protected override void Dispose(bool disposing)
		{
			// Unhooks every document event first, so the document holds no reference back to this
			// control after disposal.
			this.SetActiveDocument(null);
			// After the first Dispose the field is null, so a repeated call skips this block
			// without touching a disposed timer.
			if (this.mTimer != null)
			{
				this.mTimer.Stop();
				this.mTimer.Dispose();
				this.mTimer = null;
			}
			// The container is disposed only on the managed path, while the document detach and
			// timer cleanup above run in either case.
			if ((disposing && (this.components != null)))
			{
				this.components.Dispose();
				this.components = null;
			}
			base.Dispose(disposing);
		}

		private void document_ActionEnd(object sender, string actionName)
		{
			// Each document_ handler relays one document event to the matching control event with
			// the same arguments. All of them are attached in OnInitializeDocument and removed in
			// OnUnInitializeDocument.
			this.RaiseActionEnd(sender, actionName);
		}

		private void document_ActionError(object sender, string actionName)
		{
			this.RaiseActionError(sender, actionName);
		}

		private void document_ActionLayoutActivated(object sender, vdLayout deactivated, vdLayout activated)
		{
			this.RaiseActionLayoutActivated(sender, deactivated, activated);
		}

		private void document_ActionStart(object sender, string actionName, ref bool cancel)
		{
			// cancel travels by reference through RaiseActionStart, so a host that sets it reports
			// the veto back to the document that started the action.
			this.RaiseActionStart(sender, actionName, ref cancel);
		}

		private void document_FilterActionPoint(object sender, object action, ref gPoint pt)
		{
			this.RaiseFilterActionPoint(sender, action, ref pt);
		}

		private void document_GetDimensionText(object sender, ref string newText)
		{
			this.RaiseGetDimensionText(sender, ref newText);
		}

		private void document_GetPassWord(object sender, string drawingname, ref string password, ref bool cancel)
		{
			// The sender is dropped here: GetPassWord handlers receive only the drawing name and
			// the two ref values, password and cancel, which flow back to the document.
			this.RaiseGetPassWord(drawingname, ref password, ref cancel);
		}

		private void document_GripSelectionModified(object sender, vdLayout layout, vdSelection gripSelection)
		{
			this.RaiseGripSelectionModified(sender, layout, gripSelection);
		}

		/// <summary>
		/// Creates and activates the component's document only when none is set; AfterNewDocument
		/// is raised by this method itself.
		/// </summary>
		public void EnsureDocument()
		{
			if (this.mDocument == null)
			{
				// New is called on the component's document before SetActiveDocument attaches this
				// control's handlers to it.
				this.vdDocumentComponent.Document.New();
				this.SetActiveDocument(this.vdDocumentComponent.Document);
				// The sender passed to AfterNewDocument is the document that was just activated.
				this.RaiseAfterNewDocument(this.mDocument);
			}
		}

		/// <summary>
		/// Returns the cursor last stored by SetCustomMousePointer. It stays null if that method
		/// has not been called, or under Mono, where SetCustomMousePointer stores nothing.
		/// </summary>
		public Cursor GetCustomMousePointer()
		{
			return this.mCustomMousePointer;
		}

		/// <summary>
		/// Builds the container and the document component, then sets the accessible role, drop
		/// support and default cursor between SuspendLayout and ResumeLayout(false), so no layout
		/// pass runs for the intermediate changes. The initial size is 0xa3 by 0xa1, that is 163 by
		/// 161 pixels. AllowDrop must be true for the drag overrides below to receive any events.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.vdDocumentComponent = new vdDocumentComponent(this.components);
			base.SuspendLayout();
			base.AccessibleRole = AccessibleRole.Window;
			base.AllowDrop = true;
			base.Cursor = Cursors.Default;
			this.Name = "MiviTroBaseControl";
			base.Size = new Size(0xa3, 0xa1);
			base.ResumeLayout(false);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys are claimed as input keys so that they reach OnKeyDown instead of moving
			// focus. The bit test also matches any key whose code contains those bits.
			if (((((keyData & Keys.Up) != Keys.Up) && ((keyData & Keys.Down) != Keys.Down)) && ((keyData & Keys.Left) != Keys.Left)) && ((keyData & Keys.Right) != Keys.Right))
			{
				// Any other key keeps the default WinForms decision about whether it is an input
				// key.
				return base.IsInputKey(keyData);
			}
			return true;
		}

		private void mTimer_Tick(object sender, System.EventArgs e)
		{
			// A hidden control or one without a document skips the idle call, so OnIdle only runs
			// for a layout that is on screen.
			if ((this.Visible && (this.mDocument != null)))
			{
				this.mDocument.ActiveLayOut.OnIdle(this);
			}
		}

		private void OnActionDraw(object sender, object action, bool isHideMode, ref bool cancel)
		{
			// The as cast yields null for an action object that is not a BaseAction, so ActionDraw
			// handlers may receive a null action.
			this.RaiseActionDraw(sender, action as MiviTro.Actions.BaseAction, isHideMode, ref cancel);
		}

		private void OnActionDrawOsnap(object sender, OsnapMode mode, vdRender render, ref bool cancel)
		{
			this.RaiseActionDrawOsnap(sender, mode, render, ref cancel);
		}

		private void OnActionJobLoop(object sender, object action, ref bool cancel)
		{
			// As with ActionDraw, a non-BaseAction action reaches ActionJobLoop handlers as null,
			// and the ref cancel goes back to the document.
			this.RaiseActionJobLoop(sender, action as MiviTro.Actions.BaseAction, ref cancel);
		}

		private void OnAddItem(object obj, ref bool Cancel)
		{
			// AddItem and AfterAddItem handlers receive only the item, with no sender. The Cancel
			// flag set by an AddItem handler is passed back to the document.
			this.RaiseAddItem(obj, ref Cancel);
		}

		private void OnAfterAddItem(object obj)
		{
			this.RaiseAfterAddItem(obj);
		}

		private void OnAfterModifyObject(object sender, string propertyname)
		{
			this.RaiseAfterModifyObject(sender, propertyname);
		}

		private void OnAfterNewDocument(object sender)
		{
			this.RaiseAfterNewDocument(sender);
		}

		private void OnAfterOpenDocument(object sender)
		{
			this.RaiseAfterOpenDocument(sender);
		}

		private void OnBeforeModifyObject(object sender, string propertyname, object newvalue, ref bool cancel)
		{
			// The proposed new value is passed along, so a BeforeModifyObject handler can inspect
			// it and set cancel before the document applies the change.
			this.RaiseBeforeModifyObject(sender, propertyname, newvalue, ref cancel);
		}

		private void OnBeforeOpenDocument(object sender)
		{
			this.RaiseBeforeOpenDocument(sender);
		}

		/// <summary>
		/// Marks ControlCreated as raised so that WndProc does not raise it again.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// ControlCreated is raised after the base creation logic, so handlers can rely on the
			// control's handle.
			this.RaiseControlCreated();
			this.IsCreateFire = true;
		}

		/// <summary>
		/// The layout is never called here; only the host's vdDoubleClick runs, and only when a
		/// document is set.
		/// </summary>
		protected override void OnDoubleClick(System.EventArgs e)
		{
			base.OnDoubleClick(e);
			if (!((this.mDocument == null) || this.RaiseDoubleClick(e)))
			{
			}
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			// The drag, key and resize overrides share one gate: the base method runs first so
			// ordinary WinForms subscribers see the event. The layout then runs only when a
			// document exists and the host's vd handler did not set cancel.
			base.OnDragDrop(drgevent);
			if (!(((this.mDocument != null) && this.RaiseDragDrop(drgevent)) || (this.mDocument == null)))
			{
				this.mDocument.ActiveLayOut.DragDrop(this, drgevent);
			}
		}

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			// With no document set, the effect is left as it came in.
			if (this.mDocument != null)
			{
				// The effect is chosen before base.OnDragEnter, so DragEnter subscribers and
				// vdDragEnter both see it and may still change it.
				drgevent.Effect = DropTarget.GetDefualtEffect(drgevent, this.mDocument.ActiveLayOut);
			}
			base.OnDragEnter(drgevent);
			// Worked example: with a document and no vdDragEnter subscriber, RaiseDragEnter
			// returns false, the negated condition is true, and the layout's DragEnter runs.
			if (!(((this.mDocument != null) && this.RaiseDragEnter(drgevent)) || (this.mDocument == null)))
			{
				this.mDocument.ActiveLayOut.DragEnter(this, drgevent);
			}
		}

		protected override void OnDragLeave(System.EventArgs e)
		{
			base.OnDragLeave(e);
			if (!(((this.mDocument != null) && this.RaiseDragLeave(e)) || (this.mDocument == null)))
			{
				this.mDocument.ActiveLayOut.DragLeave(this, e);
			}
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			// KeyState bit 8 is the Ctrl key. Ctrl requests a copy when the source allows it.
			if (((drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy) && ((drgevent.KeyState & 8) == 8))
			{
				// With Ctrl held and Copy allowed, Copy is added to whatever effect is already
				// set; for example, Move becomes Copy and Move together.
				drgevent.Effect |= DragDropEffects.Copy;
			}
			if (((drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) && ((drgevent.KeyState & 8) != 8))
			{
				// The OR before the XOR makes the XOR always clear Copy instead of toggling it on.
				// Example: an effect of Copy and Move becomes just Move once Move is added back.
				drgevent.Effect |= DragDropEffects.Copy;
				drgevent.Effect ^= DragDropEffects.Copy;
				drgevent.Effect |= DragDropEffects.Move;
			}
			// The effect is settled before the base call, so DragOver subscribers, vdDragOver and
			// the layout all see the adjusted value.
			base.OnDragOver(drgevent);
			if (!(((this.mDocument != null) && this.RaiseDragOver(drgevent)) || (this.mDocument == null)))
			{
				this.mDocument.ActiveLayOut.DragOver(this, drgevent);
			}
		}

		private void OnDraw(object sender, vdRender render, ref bool cancel)
		{
			// The draw relays pass the document's render object to the host. A cancel set in Draw,
			// DrawBackground, DrawFigure, DrawOverAll or FigureDrawGrips goes back to the
			// document's drawing pass.
			this.RaiseDraw(sender, render, ref cancel);
		}

		private void OnDrawAfter(object sender, vdRender render)
		{
			this.RaiseDrawAfter(sender, render);
		}

		private void OnDrawAfterFigure(object sender, vdRender render)
		{
			this.RaiseDrawAfterFigure(sender, render);
		}

		private void OnDrawBackground(object sender, vdRender render, ref bool cancel)
		{
			this.RaiseDrawBackground(sender, render, ref cancel);
		}

		private void OnDrawFigure(object sender, vdRender render, ref bool cancel)
		{
			this.RaiseDrawFigure(sender, render, ref cancel);
		}

		private void OnDrawOverAll(object sender, vdRender render, ref bool cancel)
		{
			this.RaiseDrawOverAll(sender, render, ref cancel);
		}

		private void OnEraseObject(object sender, ref bool cancel)
		{
			this.RaiseEraseObject(sender, ref cancel);
		}

		private void OnFigureDrawGrips(object sender, vdRender render, ref bool cancel)
		{
			this.RaiseFigureDrawGrips(sender, render, ref cancel);
		}

		private void OnFilterFigure(object sender, VdConstFilterFig JobId, vdFigure fig, ref bool cancel)
		{
			// The filter job id and the figure are passed through unchanged, so a FilterFigure
			// handler can decide per job whether to set cancel for that figure.
			this.RaiseFilterFigure(sender, JobId, fig, ref cancel);
		}

		/// <summary>
		/// Metafiles preview from the file itself and others through the VDF reader; the host is
		/// asked only when neither gives an image.
		/// </summary>
		private void OnGetFileImagePreview(object sender, string Filename, out Image img)
		{
			img = null;
			// ToLower makes the extension test ignore case, so "PLAN.EMF" matches. Image.FromFile
			// keeps the file open for as long as the returned image lives.
			if (Filename.ToLower().EndsWith(".wmf") || Filename.ToLower().EndsWith(".emf"))
			{
				img = Image.FromFile(Filename);
			}
			else
			{
				// Any other file goes to the VDF preview reader. If the reader returns null, the
				// host gets the last chance below.
				img = OpenVDF.ConversionUtilities.OpenVdf_FilePreview(Filename);
			}
			if (img == null)
			{
				// RaiseGetFileImagePreview resets img to null before asking, so with no subscriber
				// the preview stays null.
				this.RaiseGetFileImagePreview(sender, Filename, out img);
			}
		}

		private void OnGetGripPoints(object sender, gPoints gripPoints, ref bool cancel)
		{
			this.RaiseGetGripPoints(sender, gripPoints, ref cancel);
		}

		/// <summary>
		/// DWG and DGN entries appear only when the converter validates. The filter ends with ||
		/// and the host may still rewrite it.
		/// </summary>
		private void OnGetOpenFileFilterFormat(ref string openFilter)
		{
			// supportXFiles is asked once per call, and its answer decides all three
			// converter-only choices below: the combined pattern, DWG and DGN.
			bool flag = this.supportXFiles();
			if (flag)
			{
				// The first entry joins every supported extension into one pattern, so the dialog
				// can show all drawing files at once. With the converter, that pattern also covers
				// dwg and dgn.
				openFilter = "All Drawing Files (*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dwg;*.dxf;*.dgn;*.emf;*.wmf)|*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dwg;*.dxf;*.dgn;*.emf;*.wmf;";
			}
			else
			{
				openFilter = "All Drawing Files (*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dxf;*.emf;*.wmf)|*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dxf;*.emf;*.wmf;";
			}
			// The first entry does not end with a bar, so each further piece starts with one and
			// adds a description and pattern pair.
			openFilter = openFilter + "|VDML Document (*.vdml)|*.vdml";
			openFilter = openFilter + "|vdcl Document (*.vdcl)|*.vdcl";
			openFilter = openFilter + "|MiviTro Files (*.VDF)|*.VDF";
			openFilter = openFilter + "|MiviTroI Files (*.VDI)|*.VDI";
			openFilter = openFilter + "|MiviTro Project Files (*.VDP)|*.VDP";
			if (flag)
			{
				openFilter = openFilter + "|MiviTro Files (*.DWG)|*.DWG";
			}
			openFilter = openFilter + "|MiviTro Files (*.DXF)|*.DXF";
			if (flag)
			{
				openFilter = openFilter + "|MiviTro Files (*.DGN)|*.DGN";
			}
			openFilter = openFilter + "|EMF Files (*.EMF)|*.EMF";
			openFilter = openFilter + "|WMF Files (*.WMF)|*.WMF";
			openFilter = openFilter + "|Images(*.bmp;*.gif;*.jpg;*.tif;*.ico;*.png)|*.bmp;*.gif;*.jpg;*.tif;*.ico;*.png";
			// Worked count: without the converter there are 11 description and pattern pairs, and
			// with it 13. The string then ends with a double bar after the last pattern.
			openFilter = openFilter + "|All Files(*.*)|*.*||";
			// The host receives the finished string by reference and may extend or replace it
			// before the document uses it.
			this.RaiseGetOpenFileFilterFormat(ref openFilter);
		}

		/// <summary>
		/// The text after the empty entry lists format codes in the same order as the filter
		/// entries, each prefixed by ?; the two lists must be kept in step when adding a format.
		/// </summary>
		private void OnGetSaveFileFilterFormat(ref string saveFilter)
		{
			// Collects one format code per save entry, in entry order, to be appended after the
			// filter entries.
			string str = "";
			bool flag = this.supportXFiles();
			// Any incoming value is discarded, so the filter always starts from an empty string.
			saveFilter = "";
			// Each save entry ends with its own bar, unlike the open filter. The final bar added
			// further down therefore leaves an empty entry between the last pattern and the codes.
			saveFilter = saveFilter + "VDML (*.vdml)|*.vdml|";
			str = str + "?VDML";
			saveFilter = saveFilter + "vdcl (*.vdcl)|*.vdcl|";
			str = str + "?VDCL";
			saveFilter = saveFilter + "VDF (*.vdf)|*.vdf|";
			str = str + "?VDF";
			saveFilter = saveFilter + "VDI (*.vdi)|*.vdi|";
			str = str + "?VDI";
			saveFilter = saveFilter + "DXF 2004 (*.dxf)|*.dxf|";
			str = str + "?DXF2004";
			saveFilter = saveFilter + "DXF 2000 (*.dxf)|*.dxf|";
			str = str + "?DXF2000";
			saveFilter = saveFilter + "DXF 12 (*.dxf)|*.dxf|";
			str = str + "?DXF12";
			// Worked count: without the converter there are 18 entries and 18 codes, and with it
			// 24 of each. With the converter the eighth entry, DWG 2007, pairs with the eighth
			// code, ?DXF2007.
			if (flag)
			{
				// DWG entries reuse the DXF version codes, so format codes can repeat between DXF
				// and DWG entries.
				saveFilter = saveFilter + "DWG 2007 (*.dwg)|*.dwg|";
				str = str + "?DXF2007";
			}
			if (flag)
			{
				saveFilter = saveFilter + "DWG 2004 (*.dwg)|*.dwg|";
				str = str + "?DXF2004";
			}
			if (flag)
			{
				saveFilter = saveFilter + "DWG 2000 (*.dwg)|*.dwg|";
				str = str + "?DXF2000";
			}
			if (flag)
			{
				saveFilter = saveFilter + "DWG 12 (*.dwg)|*.dwg|";
				str = str + "?DXF12";
			}
			if (flag)
			{
				saveFilter = saveFilter + "DGN 8 (*.dgn)|*.dgn|";
				str = str + "?DGN8";
			}
			saveFilter = saveFilter + "WMF (*.wmf)|*.wmf|";
			str = str + "?WMF";
			saveFilter = saveFilter + "EMF (*.emf)|*.emf|";
			str = str + "?EMF";
			saveFilter = saveFilter + "BMP (*.bmp)|*.bmp|";
			str = str + "?BMP";
			saveFilter = saveFilter + "GIF (*.gif)|*.gif|";
			str = str + "?GIF";
			saveFilter = saveFilter + "JPG (*.jpg)|*.jpg|";
			str = str + "?JPG";
			saveFilter = saveFilter + "TIF (*.tif)|*.tif|";
			str = str + "?TIF";
			saveFilter = saveFilter + "PNG (*.png)|*.png|";
			str = str + "?PNG";
			saveFilter = saveFilter + "ICO (*.ico)|*.ico|";
			str = str + "?ICO";
			saveFilter = saveFilter + "SVG (*.svg)|*.svg|";
			str = str + "?SVG";
			if (flag)
			{
				saveFilter = saveFilter + "DWF (*.dwf)|*.dwf|";
				str = str + "?DWF";
			}
			saveFilter = saveFilter + "PDF (*.pdf)|*.pdf|";
			str = str + "?PDF";
			// string.Format fills both {1} placeholders with the same value, giving "HP-GL
			// (*.HPG)|*.HPG|". The next line adds the matching ?HPG code.
			saveFilter = saveFilter + string.Format("{0} (*.{1})|*.{1}|", "HP-GL", "HPG");
			str = str + string.Format("?{0}", "HPG");
			saveFilter = saveFilter + "|";
			// The result ends like "...|*.HPG||?VDML?VDCL?VDF...", with the empty entry separating
			// the dialog entries from the code list.
			saveFilter = saveFilter + str;
			// The host receives the combined string and, if it changes the entries, must keep the
			// code list in step.
			this.RaiseGetSaveFileFilterFormat(ref saveFilter);
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus(e);
			// Focus goes to the layout first and then to the host; there is no cancel. Both are
			// skipped while no document is set.
			if (this.mDocument != null)
			{
				this.mDocument.ActiveLayOut.GotFocus(this, e);
			}
			if (this.mDocument != null)
			{
				this.RaiseGotFocus(e);
			}
		}

		protected override void OnHandleDestroyed(System.EventArgs e)
		{
			if (this.mDocument != null)
			{
				// The layout is told before the base method runs. vdHandleDestroyed is raised
				// afterwards, whether or not a document is set.
				this.mDocument.ActiveLayOut.HandleDestroyed(this, e);
			}
			base.OnHandleDestroyed(e);
			this.RaiseHandleDestroyed(e);
		}

		/// <summary>
		/// The host may supply its own action; if it leaves action null, a default ActionManager is
		/// built for the layout and the document's auto-grip flag is synced from the static
		/// setting.
		/// </summary>
		private void OnInitBaseAction(object sender, ref object action)
		{
			this.RaiseInitBaseAction(sender, ref action);
			if (action == null)
			{
				// Assumes mDocument is set; this handler is only attached while a document is
				// active.
				this.mDocument.EnableAutoGripOn = mEnableAutoGripOn;
				// If the sender is not a vdLayout, the as cast passes null to the ActionManager
				// constructor.
				action = new MiviTro.Professional.Actions.ActionManager(sender as vdLayout);
			}
		}

		/// <summary>
		/// A null document only raises InitializeDocument. Otherwise every document event is routed
		/// through this control and the idle timer starts.
		/// </summary>
		private void OnInitializeDocument(vdDocument document)
		{
			if (document == null)
			{
				// With a null document no handlers are attached and the timer is not started; only
				// the host is notified.
				this.RaiseInitializeDocument(document);
			}
			else
			{
				// Each += here has a matching -= in OnUnInitializeDocument. Attaching again
				// without a detach in between would make every event reach this control twice.
				document.OnPrompt += new vdDocument.PromptEventHandler(this.OnPrompt);
				document.OnInitBaseAction += new vdDocument.InitBaseActionEventHandler(this.OnInitBaseAction);
				document.OnLoadUnknownFileName += new vdDocument.LoadUnknownFileName(this.OnLoadUnknownFileName);
				document.OnSaveUnknownFileName += new vdDocument.SaveUnknownFileName(this.OnSaveUnknownFileName);
				document.OnProgress += new MiviTro.Professional.Utilities.ProgressEventHandler(this.OnProgress);
				document.OnAddItem += new vdDocument.AddItemEventHandler(this.OnAddItem);
				document.OnAfterAddItem += new vdDocument.AfterAddItemEventHandler(this.OnAfterAddItem);
				document.OnAfterModifyObject += new vdDocument.AfterModifyObjectEventHandler(this.OnAfterModifyObject);
				document.OnAfterOpenDocument += new vdDocument.AfterOpenDocument(this.OnAfterOpenDocument);
				document.OnBeforeModifyObject += new vdDocument.BeforeModifyObjectEventHandler(this.OnBeforeModifyObject);
				document.OnBeforeOpenDocument += new vdDocument.BeforeOpenDocument(this.OnBeforeOpenDocument);
				document.OnDrawFigure += new vdDocument.FigureDrawEventHandler(this.OnDrawFigure);
				document.OnDrawAfterFigure += new vdDocument.FigureAfterDrawEventHandler(this.OnDrawAfterFigure);
				document.OnEraseObject += new vdDocument.EraseObjectEventHandler(this.OnEraseObject);
				document.OnGetGripPoints += new vdDocument.GetGripPointsEventHandler(this.OnGetGripPoints);
				document.OnMoveGripPointsAt += new vdDocument.MoveGripPointsAtEventHandler(this.OnMoveGripPointsAt);
				document.OnFilterFigure += new vdDocument.FilterFigureEventHandler(this.OnFilterFigure);
				document.OnDraw += new vdDocument.DrawEventHandler(this.OnDraw);
				document.OnDrawAfter += new vdDocument.DrawAfterEventHandler(this.OnDrawAfter);
				document.OnDrawOverAll += new vdDocument.DrawOverAllEventHandler(this.OnDrawOverAll);
				document.OnDrawBackground += new vdDocument.DrawBackgroundEventHandler(this.OnDrawBackground);
				document.OnFigureDrawGrips += new vdDocument.FigureDrawGripsEventHandler(this.OnFigureDrawGrips);
				document.OnAfterNewDocument += new vdDocument.AfterNewDocument(this.OnAfterNewDocument);
				document.OnOpenUrl += new vdDocument.OpenUrlEventHandler(this.OnOpenUrl);
				document.OnNoFileFind += new vdDocument.NoFileFindEventHandler(this.OnNoFileFind);
				document.OnActionDrawOsnap += new vdDocument.ActionDrawOsnapEventHandler(this.OnActionDrawOsnap);
				document.OnResizeControlWindow += new vdDocument.ResizeControlWindowEventHandler(this.OnResizeControlWindow);
				document.OnScroll += new vdDocument.ScrollEventHandler(this.OnScroll);
				document.OnActionDraw += new vdDocument.ActionDrawEventHandler(this.OnActionDraw);
				document.OnActionJobLoop += new vdDocument.ActionJobLoopEventHandler(this.OnActionJobLoop);
				document.OnIsValidOpenFormat += new vdDocument.IsValidOpenFormatEventHandler(this.OnIsValidOpenFormat);
				document.OnGetFileImagePreview += new vdDocument.GetFileImagePreviewEventHandler(this.OnGetFileImagePreview);
				document.OnGetOpenFileFilterFormat += new vdDocument.GetOpenFileFilterFormatEventHandler(this.OnGetOpenFileFilterFormat);
				document.OnGetSaveFileFilterFormat += new vdDocument.GetSaveFileFilterFormatEventHandler(this.OnGetSaveFileFilterFormat);
				// The selection handlers are attached to the Selections object the document
				// returns at this moment.
				document.Selections.OnAddItem += new MiviTro.Professional.vdCollections.AddItemEventHandler(this.Selections_OnAddItem);
				document.Selections.OnRemoveItem += new RemoveItemEventHandler(this.Selections_OnRemoveItem);
				document.Selections.OnRemoveAllItems += new RemoveAllItemsEventHandler(this.Selections_OnRemoveAllItems);
				document.ActionLayoutActivated += new vdDocument.ActionLayoutActivatedEventHandler(this.document_ActionLayoutActivated);
				document.GripSelectionModified += new vdDocument.GripSelectionModifiedEventHandler(this.document_GripSelectionModified);
				document.FilterActionPoint += new vdDocument.FilterActionPointEventHandler(this.document_FilterActionPoint);
				document.ActionStart += new vdDocument.ActionStartEventHandler(this.document_ActionStart);
				document.ActionEnd += new vdDocument.ActionEndEventHandler(this.document_ActionEnd);
				document.ActionError += new vdDocument.ActionErrorEventHandler(this.document_ActionError);
				document.GetDimensionText += new vdDocument.GetDimensionTextEventHandler(this.document_GetDimensionText);
				document.GetPassWord += new vdDocument.GetPassWordEventHandler(this.document_GetPassWord);
				// The document uses this control as its drawing surface; it is cleared again in
				// OnUnInitializeDocument.
				document.ActionControl = this;
				// InitializeDocument is raised only after all handlers are attached and
				// ActionControl is set, so the host sees a fully wired document.
				this.RaiseInitializeDocument(document);
				if (this.mTimer != null)
				{
					// The idle timer starts last, once the document can already route its events
					// here.
					this.mTimer.Start();
				}
			}
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			if (this.mDocument != null)
			{
				// The layout receives only the invalid rectangle. vdInvalidated is raised below
				// whether or not a document is set.
				this.mDocument.ActiveLayOut.Invalidated(this, e.InvalidRect);
			}
			this.RaiseInvalidated(e);
		}

		/// <summary>
		/// The native and metafile extensions are always accepted, DWG and DGN only when the
		/// converter validates, and anything else is left to the host.
		/// </summary>
		private void OnIsValidOpenFormat(object sender, string extension, ref bool success)
		{
			// EndsWith matches both bare extensions and full file names, ignoring case under the
			// current culture. For example, ".Dxf" and "a.VDP" both pass here.
			success = ((extension.EndsWith(".vdf", System.StringComparison.CurrentCultureIgnoreCase) || extension.EndsWith(".vdi", System.StringComparison.CurrentCultureIgnoreCase)) || extension.EndsWith(".vdp", System.StringComparison.CurrentCultureIgnoreCase)) || extension.EndsWith(".dxf", System.StringComparison.CurrentCultureIgnoreCase) || extension.EndsWith(".emf", System.StringComparison.CurrentCultureIgnoreCase) || extension.EndsWith(".wmf", System.StringComparison.CurrentCultureIgnoreCase);
			// The converter is asked only when the built-in list fails, so a native extension
			// never depends on it.
			if (!success && this.supportXFiles())
			{
				success = extension.EndsWith(".dwg", System.StringComparison.CurrentCultureIgnoreCase) || extension.EndsWith(".dgn", System.StringComparison.CurrentCultureIgnoreCase);
			}
			if (!success)
			{
				// Only extensions still unrecognised reach the host. It receives success as false
				// and may set it to true.
				this.RaiseIsValidOpenFormat(sender, extension, ref success);
			}
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!(((this.mDocument != null) && this.RaiseKeyDown(e)) || (this.mDocument == null)))
			{
				// The same gate as the drag overrides applies: with a document and no cancel from
				// vdKeyDown, the layout receives the key.
				this.mDocument.ActiveLayOut.KeyDown(this, e);
			}
		}

		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!(((this.mDocument != null) && this.RaiseKeyPress(e)) || (this.mDocument == null)))
			{
				this.mDocument.ActiveLayOut.KeyPress(this, e);
			}
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (!(((this.mDocument != null) && this.RaiseKeyUp(e)) || (this.mDocument == null)))
			{
				this.mDocument.ActiveLayOut.KeyUp(this, e);
			}
		}

		/// <summary>
		/// Opaque painting means OnPaint must cover the whole clip; with no document, OnPaint fills
		/// it with BackColor.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			this.SetStyle(ControlStyles.Opaque, true);
			// Creates and activates a first document at load time, unless the host has already
			// called SetActiveDocument.
			this.EnsureDocument();
		}

		/// <summary>
		/// Chooses a loader by extension. The DWG/DXF and DGN converter routes and the built-in DXF
		/// route return their result directly. A failed metafile, converted VDF/VDI or VDP load
		/// falls through, and only the end of the first branch offers the file to the host.
		/// </summary>
		private void OnLoadUnknownFileName(object sender, string fileName, out bool success)
		{
			success = false;
			// A sender that is not a vdDocument leaves success false and does nothing else, not
			// even the host fallback.
			if (sender is vdDocument)
			{
				vdDocument document = sender as vdDocument;
				// A .vdf that passes the validity check is read directly. One that fails the check
				// falls through to the converter path further down, which can handle older
				// layouts.
				if (fileName.EndsWith(".vdf", System.StringComparison.CurrentCultureIgnoreCase))
				{
					FileStream stream = File.OpenRead(fileName);
					vdfReader reader1 = new vdfReader(stream);
					success = false;
					// Once the header check passes, the method returns with ReadDocument's result,
					// even if that is false, without trying any other route.
					if (OpenVDF.StreamReader.IsVdfValid(reader1, false))
					{
						try
						{
							success = OpenVDF.StreamReader.ReadDocument(reader1, document, false);
						}
						catch (System.Exception exception)
						{
							// On a read error the document is reset to a new, empty drawing so
							// that no half-loaded state is left; success stays false.
							this.mDocument.RaiseGenericError("vdDocument.Open", exception.Message);
							document.New();
							success = false;
						}
						stream.Close();
						return;
					}
					// A file that fails the check is closed here, and the method continues to the
					// extension tests below.
					stream.Close();
				}
				// .dxf goes to the built-in reader in the else branch unless DisableFenberelDxf is
				// set, in which case it is routed to the converter together with .dwg.
				if (this.DisableFenberelDxf || !fileName.EndsWith(".dxf", System.StringComparison.CurrentCultureIgnoreCase))
				{
					if (fileName.EndsWith(".dwg", System.StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".dxf", System.StringComparison.CurrentCultureIgnoreCase))
					{
						// Undo recording and actions are suspended during import so the loaded
						// entities do not become undoable steps. Pop must match the Push even when
						// the import fails.
						document.UndoHistory.PushEnable(false);
						document.FreezeActions = true;
						this.mDocument.MeterProgress.start("Importing Drawing File...", 100L);
						// The converter's result is returned as it stands, so a failed DWG or
						// converter DXF import is not offered to the host.
						success = vdxFcnv.ConversionUtilities.OpenDwg(document, fileName);
						this.mDocument.MeterProgress.stop();
						// EnsureDefaults runs after the import and before actions are unfrozen, so
						// the document's defaults are in place before the first action can run.
						document.EnsureDefaults();
						document.FreezeActions = false;
						document.UndoHistory.PopEnable();
						return;
					}
					if (fileName.EndsWith(".dgn", System.StringComparison.CurrentCultureIgnoreCase))
					{
						// The converter reports progress through Percent2. The handler is attached
						// only for the duration of the call and removed afterwards, so later calls
						// do not add it twice.
						this.Percent2 += new PercentMeter2(this.OnPercent2);
						// The document is cleared before a DGN import. Undo is not suspended on
						// this route, unlike the DWG route above.
						document.ClearAll();
						document.FreezeActions = true;
						this.mDocument.MeterProgress.start("Importing Drawing File...", 100L);
						success = vdxFcnv.ConversionUtilities.OpenDgn(document, fileName, this.Percent2);
						this.mDocument.MeterProgress.stop();
						document.EnsureDefaults();
						document.FreezeActions = false;
						this.Percent2 -= new PercentMeter2(this.OnPercent2);
						return;
					}
					if (fileName.EndsWith(".wmf", System.StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".emf", System.StringComparison.CurrentCultureIgnoreCase))
					{
						// The metafile is imported into the document. Only on failure does the
						// method go on to the later tests and the host.
						success = OpenVDF.ConversionUtilities.OpenMetafile(fileName, document);
						if (success)
						{
							return;
						}
					}
					// A .vdf reaches here only after failing the direct validity check above; a
					// .vdi comes here straight away.
					if (fileName.EndsWith(".vdf", System.StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".vdi", System.StringComparison.CurrentCultureIgnoreCase))
					{
						this.Percent2 += new PercentMeter2(this.OnPercent2);
						this.mDocument.MeterProgress.start("Importing Drawing File...", 100L);
						// Converts the file to an in-memory VDF stream first and then reads that
						// stream with the native reader; a null stream skips reading and leaves
						// success false.
						System.IO.MemoryStream stream2 = OpenVDF.ConversionUtilities.OpenVdf_ConvertToStream(document, fileName, this.Percent2);
						this.mDocument.MeterProgress.stop();
						this.Percent2 -= new PercentMeter2(this.OnPercent2);
						if (stream2 != null)
						{
							vdfReader reader2 = new vdfReader(stream2);
							success = false;
							try
							{
								if (OpenVDF.StreamReader.IsVdfValid(reader2, false))
								{
									success = OpenVDF.StreamReader.ReadDocument(reader2, document, false);
								}
							}
							catch (System.Exception exception2)
							{
								this.mDocument.RaiseGenericError("vdDocument.Open", exception2.Message);
								document.New();
								success = false;
							}
							// The memory stream is closed after either outcome. A failed read
							// falls through to the later tests and the host.
							stream2.Close();
							if (success)
							{
								return;
							}
						}
					}
					if (fileName.EndsWith(".vdp", System.StringComparison.CurrentCultureIgnoreCase))
					{
						this.Percent2 += new PercentMeter2(this.OnPercent2);
						this.mDocument.MeterProgress.start("Importing Drawing File...", 100L);
						// A .vdp project goes through its own converter with the same progress
						// callback. On failure the host is asked next.
						success = OpenVDF.ConversionUtilities.OpenVdp(fileName, document, this.Percent2);
						this.mDocument.MeterProgress.stop();
						this.Percent2 -= new PercentMeter2(this.OnPercent2);
						if (success)
						{
							return;
						}
					}
					// Only reached when no built-in route succeeded; the host's
					// LoadUnknownFileName gets a cleared document with undo and actions frozen.
					if (!success)
					{
						this.RaiseLoadUnknownFileName(sender, fileName, out success);
					}
				}
				else
				{
					// The built-in DXF reader loads into a cleared document with actions frozen.
					// Its result is final: the host is not asked on failure, and undo is not
					// suspended on this route.
					vdDXFopen open = new vdDXFopen();
					document.ClearAll();
					document.FreezeActions = true;
					success = open.LoadDXF(document, fileName);
					document.EnsureDefaults();
					document.FreezeActions = false;
				}
			}
		}

		protected override void OnLostFocus(System.EventArgs e)
		{
			base.OnLostFocus(e);
			// As with OnGotFocus, the layout hears about the lost focus first, then vdLostFocus,
			// and both only with a document.
			if (this.mDocument != null)
			{
				this.mDocument.ActiveLayOut.LostFocus(this, e);
			}
			if (this.mDocument != null)
			{
				this.RaiseLostFocus(e);
			}
		}

		protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseClick(e);
			// This is the same gate written the other way: the layout runs only when a document
			// exists and vdMouseClick did not set cancel.
			if (!((this.mDocument == null) || this.RaiseMouseClick(e)))
			{
				this.mDocument.ActiveLayOut.MouseClick(this, e);
			}
		}

		protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (!((this.mDocument == null) || this.RaiseMouseDoubleClick(e)))
			{
				this.mDocument.ActiveLayOut.MouseDoubleClick(this, e);
			}
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!((this.mDocument == null) || this.RaiseMouseDown(e)))
			{
				this.mDocument.ActiveLayOut.MouseDown(this, e);
			}
		}

		/// <summary>
		/// Reapplies the custom cursor each time the pointer enters, since the layout may have
		/// changed Cursor in the meantime.
		/// </summary>
		protected override void OnMouseEnter(System.EventArgs e)
		{
			base.OnMouseEnter(e);
			this.SetCustomMousePointer(this.mCustomMousePointer);
			if (!((this.mDocument == null) || this.RaiseMouseEnter(e)))
			{
				this.mDocument.ActiveLayOut.MouseEnter(this, e);
			}
		}

		protected override void OnMouseHover(System.EventArgs e)
		{
			base.OnMouseHover(e);
			if (!((this.mDocument == null) || this.RaiseMouseHover(e)))
			{
				this.mDocument.ActiveLayOut.MouseHover(this, e);
			}
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
			if (!((this.mDocument == null) || this.RaiseMouseLeave(e)))
			{
				this.mDocument.ActiveLayOut.MouseLeave(this, e);
			}
		}

		/// <summary>
		/// A cancelled vdMouseMove skips both the layout's move and MouseMoveAfter. With no
		/// document, neither runs either.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!((this.mDocument != null) && this.RaiseMouseMove(e)))
			{
				if (this.mDocument != null)
				{
					this.mDocument.ActiveLayOut.MouseMove(this, e);
				}
				if (this.mDocument != null)
				{
					this.RaiseMouseMoveAfter(e);
				}
			}
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!((this.mDocument == null) || this.RaiseMouseUp(e)))
			{
				this.mDocument.ActiveLayOut.MouseUp(this, e);
			}
		}

		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!((this.mDocument == null) || this.RaiseMouseWheel(e)))
			{
				this.mDocument.ActiveLayOut.MouseWheel(this, e);
			}
		}

		private void OnMoveGripPointsAt(object sender, Int32Array Indexes, double dx, double dy, double dz, ref bool cancel)
		{
			this.RaiseMoveGripPointsAt(sender, Indexes, dx, dy, dz, ref cancel);
		}

		/// <summary>
		/// Both values travel by reference, so a NoFileFind handler can supply another path and
		/// report success back to the document.
		/// </summary>
		private void OnNoFileFind(object sender, ref string fileName, ref bool success)
		{
			this.RaiseNoFileFind(sender, ref fileName, ref success);
		}

		private void OnOpenUrl(object sender, ref string urlname, ref bool cancel)
		{
			this.RaiseOpenUrl(sender, ref urlname, ref cancel);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// The base call raises the ordinary Paint event before the layout paints the drawing.
			base.OnPaint(e);
			if (this.mDocument != null)
			{
				this.mDocument.ActiveLayOut.Paint(this, e);
			}
			else
			{
				using (SolidBrush brush = new SolidBrush(this.BackColor))
				{
					e.Graphics.FillRectangle(brush, e.ClipRectangle);
				}
			}
			// vdPaint is raised last and whether or not a document is set, so a host can draw over
			// either the drawing or the plain background.
			this.RaisePaint(e);
		}

		/// <summary>
		/// val is a percent from 0 to 100.
		/// </summary>
		private void OnPercent2(short val)
		{
			// Converter progress arrives as whole percent, for example 45 becomes 0.45 for the
			// meter.
			this.ActiveDocument.MeterProgress.SetProgressBarPercent(val / 100.0);
		}

		private void OnProgress(object sender, long percent, string jobDescription)
		{
			this.RaiseProgress(sender, percent, jobDescription);
		}

		private void OnPrompt(object sender, ref string promptstr)
		{
			this.RaisePrompt(sender, ref promptstr);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
		{
			base.OnQueryContinueDrag(qcdevent);
			// Holding both the left and the right mouse buttons during a drag cancels it.
			if (((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left) && ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right))
			{
				qcdevent.Action = DragAction.Cancel;
			}
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			if (!(((this.mDocument != null) && this.RaiseResize(e)) || (this.mDocument == null)))
			{
				// The layout's Resize receives only the control and reads the new size from it.
				this.mDocument.ActiveLayOut.Resize(this);
			}
		}

		private void OnResizeControlWindow(object sender, int cx, int cy, ref bool cancel)
		{
			this.RaiseResizeControlWindow(sender, cx, cy, ref cancel);
		}

		/// <summary>
		/// Chooses a writer by extension and by the document's Version. The DWG/DXF, DGN and DWF
		/// converter routes return early, so their failures never reach the host. The other routes
		/// fall through to the host when success stays false.
		/// </summary>
		private void OnSaveUnknownFileName(object sender, string fileName, out bool success)
		{
			success = false;
			if (sender is vdDocument)
			{
				vdDocument document = sender as vdDocument;
				// Only takes the direct native writer when the document's Version is none of the
				// listed VDF3xx, VDF4xx or VDF500 strings; those versions fall through to the
				// converter branch further down, which also handles .vdf.
				if (fileName.EndsWith(".vdf", System.StringComparison.CurrentCultureIgnoreCase) && ((((document.Version != "VDF301") && (document.Version != "VDF302")) && ((document.Version != "VDF303") && (document.Version != "VDF304"))) && ((((document.Version != "VDF305") && (document.Version != "VDF306")) && ((document.Version != "VDF307") && (document.Version != "VDF308"))) && (((document.Version != "VDF400") && (document.Version != "VDF401")) && (document.Version != "VDF402") && (document.Version != "VDF403")))) && (((((document.Version != "VDF404") && (document.Version != "VDF405")) && (document.Version != "VDF406")) && (document.Version != "VDF500"))))
				{
					// The using block closes the file even if writing throws, and success is set
					// only after Write returns.
					using (FileStream stream = File.Create(fileName))
					{
						vdfWriter writer = new vdfWriter(stream);
						OpenVDF.StreamWriter.Write(writer, document, false);
					}
					success = true;
				}
				else if ((fileName.EndsWith(".emf", System.StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".wmf", System.StringComparison.CurrentCultureIgnoreCase)) && (fileName.EndsWith(".wmf", System.StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".emf", System.StringComparison.CurrentCultureIgnoreCase)))
				{
					vdEntities entities = document.ActionLayout.Entities;
					vdSelection selection = new vdSelection();
					selection.SetUnRegisterDocument(document);
					// Only visible entities of the active layout are exported, so the bounding box
					// is not widened by hidden ones.
					selection.AddRange(entities, vdSelection.AddItemCheck.RemoveInVisibleEntities);
					int height = this.mDocument.ImageSaveSize;
					MiviTro.Geometry.Box bound = selection.GetBoundingBox();
					// The box is moved into the active render's current view space, so width and
					// height follow the drawing as it is displayed.
					bound.TransformBy(document.ActiveRender.CurrentMatrix);
					int width = this.mDocument.ImageSaveSize;
					if (bound.Height > 0)
					{
						// Keeps the drawing's aspect ratio: with ImageSaveSize 1000 and bounds 400
						// wide by 200 high, the width becomes 2000 and the height stays 1000. A
						// zero-height box keeps a square image.
						width = (int) (height * (bound.Width / bound.Height));
					}
					Rectangle rect = new Rectangle(0, 0, width, height);
					MetafileFrameUnit unit = MetafileFrameUnit.Pixel;
					// The metafile needs a reference device context; it is created here and must
					// be deleted after the metafile is disposed.
					System.IntPtr dC = GDI.IntCreateDC("DISPLAY", "", "", System.IntPtr.Zero);
					// EmfPlusDual writes both EMF+ and plain EMF records. The frame rectangle is
					// given in pixels and matches the image size computed above.
					Metafile image = new Metafile(fileName, dC, rect, unit, System.Drawing.Imaging.EmfType.EmfPlusDual, "FromMiviTro6");
					Color background = document.ActiveRender.BkColor;
					Size objsize = new Size(width, height);
					// Drawing goes into the file through this Graphics; it must be disposed before
					// the metafile so that the records are flushed to disk.
					Graphics graphics = Graphics.FromImage(image);
					graphics.PageUnit = GraphicsUnit.Pixel;
					// The selection is drawn scaled into objsize with the view-space box as its
					// extent, over the render's background colour.
					selection.RenderToGraphics(graphics, null, background, document.ActiveRender, objsize, bound);
					graphics.Dispose();
					// The temporary selection is emptied once rendering is done.
					selection.RemoveAll();
					image.Dispose();
					// The reference DC is deleted only after the metafile that used it has been
					// disposed.
					GDI.DeleteDC(dC);
					success = true;
				}
				else if ((fileName.EndsWith(".dxf", System.StringComparison.CurrentCultureIgnoreCase) && !document.Version.EndsWith("2007")) && !this.DisableFenberelDxf)
				{
					success = new vdDXFSAVE().SaveDXF(document, fileName);
				}
				else
				{
					// This converter path handles .dwg and any .dxf not written above. It returns
					// even when the result is false, so the host is not asked.
					if (fileName.EndsWith(".dwg", System.StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".dxf", System.StringComparison.CurrentCultureIgnoreCase))
					{
						this.mDocument.MeterProgress.start("Exporting Drawing File...", 100L);
						success = vdxFcnv.ConversionUtilities.SaveDwg(document, fileName);
						this.mDocument.MeterProgress.stop();
						return;
					}
					if (fileName.EndsWith(".dgn", System.StringComparison.CurrentCultureIgnoreCase))
					{
						this.Percent2 += new PercentMeter2(this.OnPercent2);
						this.mDocument.MeterProgress.start("Exporting Drawing File...", 100L);
						success = vdxFcnv.ConversionUtilities.SaveDgn(document, fileName, this.Percent2);
						this.mDocument.MeterProgress.stop();
						this.Percent2 -= new PercentMeter2(this.OnPercent2);
						return;
					}
					if (fileName.EndsWith(".dwf", System.StringComparison.CurrentCultureIgnoreCase))
					{
						this.Percent2 += new PercentMeter2(this.OnPercent2);
						this.mDocument.MeterProgress.start("Exporting Drawing File...", 100L);
						// A .dwf export also goes through the converter and reports progress
						// through Percent2.
						success = vdxFcnv.ConversionUtilities.ExportSVG_DWF(fileName, document, this.Percent2);
						this.mDocument.MeterProgress.stop();
						this.Percent2 -= new PercentMeter2(this.OnPercent2);
						return;
					}
					// There is no return here, so a failed VDI, VDP or VDF conversion still
					// reaches the host fallback below.
					if ((fileName.EndsWith(".vdi", System.StringComparison.CurrentCultureIgnoreCase) || fileName.EndsWith(".vdp", System.StringComparison.CurrentCultureIgnoreCase)) || fileName.EndsWith(".vdf", System.StringComparison.CurrentCultureIgnoreCase))
					{
						this.Percent2 += new PercentMeter2(this.OnPercent2);
						this.mDocument.MeterProgress.start("Exporting Drawing File...", 100L);
						success = OpenVDF.ConversionUtilities.OpenVdf_SaveFromStream(fileName, document, this.Percent2);
						this.mDocument.MeterProgress.stop();
						this.Percent2 -= new PercentMeter2(this.OnPercent2);
					}
				}
			}
			// Any format not handled above, or a handler that reported failure, is offered to the
			// host through SaveUnknownFileName.
			if (!success)
			{
				this.RaiseSaveUnknownFileName(sender, fileName, out success);
			}
		}

		private void OnScroll(object sender, ref double cx, ref double cy, ref bool cancel)
		{
			this.RaiseScroll(sender, ref cx, ref cy, ref cancel);
		}

		/// <summary>
		/// Must remove exactly the handlers added in OnInitializeDocument; any one left attached
		/// keeps routing document events here after the switch.
		/// </summary>
		private void OnUnInitializeDocument(vdDocument document)
		{
			if (document == null)
			{
				this.RaiseUnInitializeDocument(document);
			}
			else
			{
				// The idle timer is stopped first so OnIdle does not run against a document that
				// is being detached.
				if (this.mTimer != null)
				{
					this.mTimer.Stop();
				}
				document.OnPrompt -= new vdDocument.PromptEventHandler(this.OnPrompt);
				document.OnInitBaseAction -= new vdDocument.InitBaseActionEventHandler(this.OnInitBaseAction);
				document.OnLoadUnknownFileName -= new vdDocument.LoadUnknownFileName(this.OnLoadUnknownFileName);
				document.OnSaveUnknownFileName -= new vdDocument.SaveUnknownFileName(this.OnSaveUnknownFileName);
				document.OnProgress -= new MiviTro.Professional.Utilities.ProgressEventHandler(this.OnProgress);
				document.OnAddItem -= new vdDocument.AddItemEventHandler(this.OnAddItem);
				document.OnAfterAddItem -= new vdDocument.AfterAddItemEventHandler(this.OnAfterAddItem);
				document.OnAfterModifyObject -= new vdDocument.AfterModifyObjectEventHandler(this.OnAfterModifyObject);
				document.OnAfterOpenDocument -= new vdDocument.AfterOpenDocument(this.OnAfterOpenDocument);
				document.OnBeforeModifyObject -= new vdDocument.BeforeModifyObjectEventHandler(this.OnBeforeModifyObject);
				document.OnBeforeOpenDocument -= new vdDocument.BeforeOpenDocument(this.OnBeforeOpenDocument);
				document.OnDrawFigure -= new vdDocument.FigureDrawEventHandler(this.OnDrawFigure);
				document.OnDrawAfterFigure -= new vdDocument.FigureAfterDrawEventHandler(this.OnDrawAfterFigure);
				document.OnEraseObject -= new vdDocument.EraseObjectEventHandler(this.OnEraseObject);
				document.OnGetGripPoints -= new vdDocument.GetGripPointsEventHandler(this.OnGetGripPoints);
				document.OnMoveGripPointsAt -= new vdDocument.MoveGripPointsAtEventHandler(this.OnMoveGripPointsAt);
				document.OnFilterFigure -= new vdDocument.FilterFigureEventHandler(this.OnFilterFigure);
				document.OnDraw -= new vdDocument.DrawEventHandler(this.OnDraw);
				document.OnDrawAfter -= new vdDocument.DrawAfterEventHandler(this.OnDrawAfter);
				document.OnDrawOverAll -= new vdDocument.DrawOverAllEventHandler(this.OnDrawOverAll);
				document.OnDrawBackground -= new vdDocument.DrawBackgroundEventHandler(this.OnDrawBackground);
				document.OnFigureDrawGrips -= new vdDocument.FigureDrawGripsEventHandler(this.OnFigureDrawGrips);
				document.OnAfterNewDocument -= new vdDocument.AfterNewDocument(this.OnAfterNewDocument);
				document.OnOpenUrl -= new vdDocument.OpenUrlEventHandler(this.OnOpenUrl);
				document.OnNoFileFind -= new vdDocument.NoFileFindEventHandler(this.OnNoFileFind);
				document.OnActionDrawOsnap -= new vdDocument.ActionDrawOsnapEventHandler(this.OnActionDrawOsnap);
				document.OnResizeControlWindow -= new vdDocument.ResizeControlWindowEventHandler(this.OnResizeControlWindow);
				document.OnScroll -= new vdDocument.ScrollEventHandler(this.OnScroll);
				document.OnActionDraw -= new vdDocument.ActionDrawEventHandler(this.OnActionDraw);
				document.OnActionJobLoop -= new vdDocument.ActionJobLoopEventHandler(this.OnActionJobLoop);
				document.OnIsValidOpenFormat -= new vdDocument.IsValidOpenFormatEventHandler(this.OnIsValidOpenFormat);
				document.OnGetFileImagePreview -= new vdDocument.GetFileImagePreviewEventHandler(this.OnGetFileImagePreview);
				document.OnGetOpenFileFilterFormat -= new vdDocument.GetOpenFileFilterFormatEventHandler(this.OnGetOpenFileFilterFormat);
				document.OnGetSaveFileFilterFormat -= new vdDocument.GetSaveFileFilterFormatEventHandler(this.OnGetSaveFileFilterFormat);
				document.Selections.OnAddItem -= new MiviTro.Professional.vdCollections.AddItemEventHandler(this.Selections_OnAddItem);
				document.Selections.OnRemoveItem -= new RemoveItemEventHandler(this.Selections_OnRemoveItem);
				document.Selections.OnRemoveAllItems -= new RemoveAllItemsEventHandler(this.Selections_OnRemoveAllItems);
				document.ActionLayoutActivated -= new vdDocument.ActionLayoutActivatedEventHandler(this.document_ActionLayoutActivated);
				document.GripSelectionModified -= new vdDocument.GripSelectionModifiedEventHandler(this.document_GripSelectionModified);
				document.FilterActionPoint -= new vdDocument.FilterActionPointEventHandler(this.document_FilterActionPoint);
				document.ActionStart -= new vdDocument.ActionStartEventHandler(this.document_ActionStart);
				document.ActionEnd -= new vdDocument.ActionEndEventHandler(this.document_ActionEnd);
				document.ActionError -= new vdDocument.ActionErrorEventHandler(this.document_ActionError);
				document.GetDimensionText -= new vdDocument.GetDimensionTextEventHandler(this.document_GetDimensionText);
				document.GetPassWord -= new vdDocument.GetPassWordEventHandler(this.document_GetPassWord);
				// ActionControl is cleared only after all handlers are removed, so no handler can
				// act on the control while the document is being detached.
				document.ActionControl = null;
				// The host is told after the detach is complete and can release its own hooks on
				// this document.
				this.RaiseUnInitializeDocument(document);
			}
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Command keys are left entirely to the base handling.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void RaiseActionDraw(object sender, MiviTro.Actions.BaseAction action, bool isHideMode, ref bool cancel)
		{
			// Every Raise method checks for subscribers first, because invoking an event with no
			// handlers would throw NullReferenceException.
			if (this.ActionDraw != null)
			{
				this.ActionDraw(sender, action, isHideMode, ref cancel);
			}
		}

		private void RaiseActionDrawOsnap(object sender, OsnapMode mode, vdRender render, ref bool cancel)
		{
			if (this.ActionDrawOsnap != null)
			{
				this.ActionDrawOsnap(sender, mode, render, ref cancel);
			}
		}

		public void RaiseActionEnd(object sender, string actionName)
		{
			// This Raise method is public, like the ActionError, ActionStart, FilterActionPoint,
			// GetDimensionText and GripSelectionModified ones, so code outside this class can
			// raise the event directly.
			if (this.ActionEnd != null)
			{
				this.ActionEnd(sender, actionName);
			}
		}

		public void RaiseActionError(object sender, string actionName)
		{
			if (this.ActionError != null)
			{
				this.ActionError(sender, actionName);
			}
		}

		private void RaiseActionJobLoop(object sender, MiviTro.Actions.BaseAction action, ref bool cancel)
		{
			if (this.ActionJobLoop != null)
			{
				this.ActionJobLoop(sender, action, ref cancel);
			}
		}

		private void RaiseActionLayoutActivated(object sender, vdLayout deactivated, vdLayout activated)
		{
			if (this.ActionLayoutActivated != null)
			{
				this.ActionLayoutActivated(sender, deactivated, activated);
			}
		}

		public void RaiseActionStart(object sender, string actionName, ref bool cancel)
		{
			if (this.ActionStart != null)
			{
				this.ActionStart(sender, actionName, ref cancel);
			}
		}

		private void RaiseAddItem(object obj, ref bool Cancel)
		{
			if (this.AddItem != null)
			{
				this.AddItem(obj, ref Cancel);
			}
		}

		private void RaiseAfterAddItem(object obj)
		{
			if (this.AfterAddItem != null)
			{
				this.AfterAddItem(obj);
			}
		}

		private void RaiseAfterModifyObject(object sender, string propertyname)
		{
			if (this.AfterModifyObject != null)
			{
				this.AfterModifyObject(sender, propertyname);
			}
		}

		private void RaiseAfterNewDocument(object sender)
		{
			if (this.AfterNewDocument != null)
			{
				this.AfterNewDocument(sender);
			}
		}

		private void RaiseAfterOpenDocument(object sender)
		{
			if (this.AfterOpenDocument != null)
			{
				this.AfterOpenDocument(sender);
			}
		}

		private void RaiseBeforeModifyObject(object sender, string propertyname, object newvalue, ref bool cancel)
		{
			if (this.BeforeModifyObject != null)
			{
				this.BeforeModifyObject(sender, propertyname, newvalue, ref cancel);
			}
		}

		private void RaiseBeforeOpenDocument(object sender)
		{
			if (this.BeforeOpenDocument != null)
			{
				this.BeforeOpenDocument(sender);
			}
		}

		private void RaiseControlCreated()
		{
			if (this.ControlCreated != null)
			{
				this.ControlCreated();
			}
		}

		private bool RaiseDoubleClick(System.EventArgs e)
		{
			// The cancel-returning Raise methods start from false. With no subscriber they return
			// false, which lets the layout handle the input.
			bool cancel = false;
			if (this.vdDoubleClick != null)
			{
				this.vdDoubleClick(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseDragDrop(DragEventArgs drgevent)
		{
			bool cancel = false;
			if (this.vdDragDrop != null)
			{
				this.vdDragDrop(drgevent, ref cancel);
			}
			return cancel;
		}

		private bool RaiseDragEnter(DragEventArgs drgevent)
		{
			bool cancel = false;
			if (this.vdDragEnter != null)
			{
				this.vdDragEnter(drgevent, ref cancel);
			}
			return cancel;
		}

		private bool RaiseDragLeave(System.EventArgs e)
		{
			bool cancel = false;
			if (this.vdDragLeave != null)
			{
				this.vdDragLeave(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseDragOver(DragEventArgs drgevent)
		{
			bool cancel = false;
			if (this.vdDragOver != null)
			{
				this.vdDragOver(drgevent, ref cancel);
			}
			return cancel;
		}

		private void RaiseDraw(object sender, vdRender render, ref bool cancel)
		{
			if (this.Draw != null)
			{
				this.Draw(sender, render, ref cancel);
			}
		}

		private void RaiseDrawAfter(object sender, vdRender render)
		{
			if (this.DrawAfter != null)
			{
				this.DrawAfter(sender, render);
			}
		}

		private void RaiseDrawAfterFigure(object sender, vdRender render)
		{
			if (this.DrawAfterFigure != null)
			{
				this.DrawAfterFigure(sender, render);
			}
		}

		private void RaiseDrawBackground(object sender, vdRender render, ref bool cancel)
		{
			if (this.DrawBackground != null)
			{
				this.DrawBackground(sender, render, ref cancel);
			}
		}

		private void RaiseDrawFigure(object sender, vdRender render, ref bool cancel)
		{
			if (this.DrawFigure != null)
			{
				this.DrawFigure(sender, render, ref cancel);
			}
		}

		private void RaiseDrawOverAll(object sender, vdRender render, ref bool cancel)
		{
			if (this.DrawOverAll != null)
			{
				this.DrawOverAll(sender, render, ref cancel);
			}
		}

		private void RaiseEraseObject(object sender, ref bool cancel)
		{
			if (this.EraseObject != null)
			{
				this.EraseObject(sender, ref cancel);
			}
		}

		private void RaiseFigureDrawGrips(object sender, vdRender render, ref bool cancel)
		{
			if (this.FigureDrawGrips != null)
			{
				this.FigureDrawGrips(sender, render, ref cancel);
			}
		}

		public void RaiseFilterActionPoint(object sender, object action, ref gPoint pt)
		{
			if (this.FilterActionPoint != null)
			{
				this.FilterActionPoint(sender, action, ref pt);
			}
		}

		private void RaiseFilterFigure(object sender, VdConstFilterFig JobId, vdFigure fig, ref bool cancel)
		{
			if (this.FilterFigure != null)
			{
				this.FilterFigure(sender, JobId, fig, ref cancel);
			}
		}

		public void RaiseGetDimensionText(object sender, ref string newText)
		{
			if (this.GetDimensionText != null)
			{
				this.GetDimensionText(sender, ref newText);
			}
		}

		private void RaiseGetFileImagePreview(object sender, string Filename, out Image img)
		{
			// img is assigned before the null check so the out parameter is set even when no
			// handler is attached.
			img = null;
			if (this.GetFileImagePreview != null)
			{
				this.GetFileImagePreview(sender, Filename, out img);
			}
		}

		private void RaiseGetGripPoints(object sender, gPoints gripPoints, ref bool cancel)
		{
			if (this.GetGripPoints != null)
			{
				this.GetGripPoints(sender, gripPoints, ref cancel);
			}
		}

		private void RaiseGetOpenFileFilterFormat(ref string openFilter)
		{
			if (this.GetOpenFileFilterFormat != null)
			{
				this.GetOpenFileFilterFormat(ref openFilter);
			}
		}

		private void RaiseGetPassWord(string drawingname, ref string password, ref bool cancel)
		{
			if (this.GetPassWord != null)
			{
				this.GetPassWord(drawingname, ref password, ref cancel);
			}
		}

		private void RaiseGetSaveFileFilterFormat(ref string saveFilter)
		{
			if (this.GetSaveFileFilterFormat != null)
			{
				this.GetSaveFileFilterFormat(ref saveFilter);
			}
		}

		private void RaiseGotFocus(System.EventArgs e)
		{
			if (this.vdGotFocus != null)
			{
				this.vdGotFocus(e);
			}
		}

		public void RaiseGripSelectionModified(object sender, vdLayout layout, vdSelection gripSelection)
		{
			if (this.GripSelectionModified != null)
			{
				this.GripSelectionModified(sender, layout, gripSelection);
			}
		}

		private void RaiseHandleDestroyed(System.EventArgs e)
		{
			if (this.vdHandleDestroyed != null)
			{
				this.vdHandleDestroyed(e);
			}
		}

		private void RaiseInitBaseAction(object sender, ref object action)
		{
			if (this.InitBaseAction != null)
			{
				this.InitBaseAction(sender, ref action);
			}
		}

		private void RaiseInitializeDocument(vdDocument document)
		{
			if (this.InitializeDocument != null)
			{
				this.InitializeDocument(document);
			}
		}

		private void RaiseInvalidated(InvalidateEventArgs e)
		{
			if (this.vdInvalidated != null)
			{
				this.vdInvalidated(e);
			}
		}

		private void RaiseIsValidOpenFormat(object sender, string extension, ref bool success)
		{
			if (this.IsValidOpenFormat != null)
			{
				this.IsValidOpenFormat(sender, extension, ref success);
			}
		}

		private bool RaiseKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			bool cancel = false;
			if (this.vdKeyDown != null)
			{
				this.vdKeyDown(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			bool cancel = false;
			if (this.vdKeyPress != null)
			{
				this.vdKeyPress(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			bool cancel = false;
			if (this.vdKeyUp != null)
			{
				this.vdKeyUp(e, ref cancel);
			}
			return cancel;
		}

		private void RaiseLoadUnknownFileName(object sender, string fileName, out bool success)
		{
			// With no subscriber, or with a sender that is not a vdDocument, the document is left
			// untouched and success stays false.
			success = false;
			if (this.LoadUnknownFileName != null)
			{
				vdDocument document = sender as vdDocument;
				if (document != null)
				{
					// The document is cleared before the host loads into it, so a handler always
					// starts from an empty drawing.
					document.ClearAll();
					document.UndoHistory.PushEnable(false);
					document.FreezeActions = true;
					// success keeps whatever the handler sets; with no subscribers it stays false.
					this.LoadUnknownFileName(sender, fileName, out success);
					// After the host loads, defaults are ensured, actions are unfrozen and the
					// undo state is popped, in the reverse order of the setup.
					document.EnsureDefaults();
					document.FreezeActions = false;
					document.UndoHistory.PopEnable();
				}
			}
		}

		private void RaiseLostFocus(System.EventArgs e)
		{
			if (this.vdLostFocus != null)
			{
				this.vdLostFocus(e);
			}
		}

		private bool RaiseMouseClick(System.Windows.Forms.MouseEventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseClick != null)
			{
				this.vdMouseClick(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseDoubleClick != null)
			{
				this.vdMouseDoubleClick(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseDown != null)
			{
				this.vdMouseDown(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseMouseEnter(System.EventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseEnter != null)
			{
				this.vdMouseEnter(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseMouseHover(System.EventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseHover != null)
			{
				this.vdMouseHover(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseMouseLeave(System.EventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseLeave != null)
			{
				this.vdMouseLeave(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseMove != null)
			{
				this.vdMouseMove(e, ref cancel);
			}
			return cancel;
		}

		private void RaiseMouseMoveAfter(System.Windows.Forms.MouseEventArgs e)
		{
			if (this.MouseMoveAfter != null)
			{
				this.MouseMoveAfter(e);
			}
		}

		private bool RaiseMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseUp != null)
			{
				this.vdMouseUp(e, ref cancel);
			}
			return cancel;
		}

		private bool RaiseMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			bool cancel = false;
			if (this.vdMouseWheel != null)
			{
				this.vdMouseWheel(e, ref cancel);
			}
			return cancel;
		}

		private void RaiseMoveGripPointsAt(object sender, Int32Array Indexes, double dx, double dy, double dz, ref bool cancel)
		{
			if (this.MoveGripPointsAt != null)
			{
				this.MoveGripPointsAt(sender, Indexes, dx, dy, dz, ref cancel);
			}
		}

		private void RaiseNoFileFind(object sender, ref string fileName, ref bool success)
		{
			if (this.NoFileFind != null)
			{
				this.NoFileFind(sender, ref fileName, ref success);
			}
		}

		private void RaiseOpenUrl(object sender, ref string urlname, ref bool cancel)
		{
			if (this.OpenUrl != null)
			{
				this.OpenUrl(sender, ref urlname, ref cancel);
			}
		}

		private void RaisePaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (this.vdPaint != null)
			{
				this.vdPaint(e);
			}
		}

		private void RaiseProgress(object sender, long percent, string jobDescription)
		{
			if (this.Progress != null)
			{
				this.Progress(sender, percent, jobDescription);
			}
		}

		private void RaisePrompt(object sender, ref string promptstr)
		{
			if (this.Prompt != null)
			{
				this.Prompt(sender, ref promptstr);
			}
		}

		private bool RaiseResize(System.EventArgs e)
		{
			bool cancel = false;
			if (this.vdResize != null)
			{
				this.vdResize(e, ref cancel);
			}
			return cancel;
		}

		private void RaiseResizeControlWindow(object sender, int cx, int cy, ref bool cancel)
		{
			if (this.ResizeControlWindow != null)
			{
				this.ResizeControlWindow(sender, cx, cy, ref cancel);
			}
		}

		private void RaiseSaveUnknownFileName(object sender, string fileName, out bool success)
		{
			// With no subscriber the save is reported as failed.
			success = false;
			if (this.SaveUnknownFileName != null)
			{
				this.SaveUnknownFileName(sender, fileName, out success);
			}
		}

		private void RaiseScroll(object sender, ref double cx, ref double cy, ref bool cancel)
		{
			if (this.vdScroll != null)
			{
				this.vdScroll(sender, ref cx, ref cy, ref cancel);
			}
		}

		private bool RaiseSelectionsAddItem(vdSelections sender, vdSelection item)
		{
			// The host's cancel becomes the return value, which Selections_OnAddItem passes back
			// to the Selections collection.
			bool cancel = false;
			if (this.SelectionsAddItem != null)
			{
				this.SelectionsAddItem(sender, item, ref cancel);
			}
			return cancel;
		}

		private void RaiseSelectionsRemoveAllItems(vdSelections sender)
		{
			if (this.SelectionsRemoveAllItems != null)
			{
				this.SelectionsRemoveAllItems(sender);
			}
		}

		private void RaiseSelectionsRemoveItem(vdSelections sender, vdSelection item)
		{
			if (this.SelectionsRemoveItem != null)
			{
				this.SelectionsRemoveItem(sender, item);
			}
		}

		private void RaiseUnInitializeDocument(vdDocument document)
		{
			if (this.UnInitializeDocument != null)
			{
				this.UnInitializeDocument(document);
			}
		}

		private void RaiseWindowProc(ref Message m)
		{
			// The message is passed by reference, so a handler may change it in place.
			if (this.WindowProc != null)
			{
				this.WindowProc(ref m);
			}
		}

		public void Redraw()
		{
			if (this.ActiveDocument != null)
			{
				// Asks the active document to redraw itself; nothing happens while no document is
				// set.
				this.ActiveDocument.Redraw(true);
			}
		}

		public void ReFresh()
		{
			if (this.ActiveDocument != null)
			{
				// Refreshes the active layout's graphics on this control. Like Redraw, it does
				// nothing without a document.
				this.ActiveDocument.ActiveLayOut.RefreshGraphicsControl(this);
			}
		}

		/// <summary>
		/// A cancel returned by the host's SelectionsAddItem handler blocks the selection from
		/// being added.
		/// </summary>
		private void Selections_OnAddItem(object sender, object item, ref bool cancel)
		{
			// The incoming cancel value is overwritten: with no SelectionsAddItem subscriber it
			// becomes false, so the selection is added.
			cancel = this.RaiseSelectionsAddItem(sender as vdSelections, item as vdSelection);
		}

		private void Selections_OnRemoveAllItems(object sender)
		{
			this.RaiseSelectionsRemoveAllItems(sender as vdSelections);
		}

		private void Selections_OnRemoveItem(object sender, object item)
		{
			this.RaiseSelectionsRemoveItem(sender as vdSelections, item as vdSelection);
		}

		/// <summary>
		/// Order matters: the old document is unhooked before the field changes, and the new one is
		/// hooked after, so no event reaches a half-switched state.
		/// </summary>
		public void SetActiveDocument(vdDocument nDocument)
		{
			// Worked example: SetActiveDocument(null) on a control with a document raises
			// UnInitializeDocument for the old document and then InitializeDocument(null). Passing
			// the same document again detaches and reattaches it, so each handler stays attached
			// once.
			this.OnUnInitializeDocument(this.mDocument);
			this.mDocument = nDocument;
			this.OnInitializeDocument(this.mDocument);
		}

		/// <summary>
		/// A null cursor shows the document's own drawn cursor over a blank system cursor; a custom
		/// cursor hides the drawn one. Nothing changes under Mono.
		/// </summary>
		public void SetCustomMousePointer(Cursor newCursor)
		{
			// Under Mono the call is ignored, and even the stored cursor is left unchanged.
			if (!Kernel32.IsMonoVM)
			{
				this.mCustomMousePointer = newCursor;
				if (this.mCustomMousePointer == null)
				{
					if (this.ActiveDocument != null)
					{
						this.ActiveDocument.GlobalRenderProperties.ShowCursor = true;
					}
					this.Cursor = new Cursor(GarlaZa.Properties.Resources.NullCursor.Handle);
				}
				else
				{
					if (this.ActiveDocument != null)
					{
						this.ActiveDocument.GlobalRenderProperties.ShowCursor = false;
					}
					this.Cursor = this.mCustomMousePointer;
				}
			}
		}

		private bool supportXFiles()
		{
			// Validate is asked on every call. Its answer decides whether DWG, DGN and DWF appear
			// in the filters and in the open-format check.
			return vdxFcnv.ConversionUtilities.Validate();
		}

		/// <summary>
		/// Raises ControlCreated on the first message if OnCreateControl has not run yet, then
		/// passes every message to the document before the base handling.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (!this.IsCreateFire)
			{
				this.RaiseControlCreated();
				this.IsCreateFire = true;
			}
			if (this.mDocument != null)
			{
				// MSG.Create wraps the handle, message id and parameters. The document sees every
				// message before base.WndProc processes it.
				this.mDocument.WndProc(MiviTro.WinMessages.MessageManager.MSG.Create(m.HWnd, m.Msg, m.WParam, m.LParam));
			}
			base.WndProc(ref m);
		}

		public vdDocument ActiveDocument
		{
			// The property is read-only; the active document can be changed only through
			// SetActiveDocument.
			get
			{
				return this.mDocument;
			}
		}

		/// <summary>
		/// Browsable(false) hides the property from the designer's property grid. OnPaint still
		/// uses BackColor when no document is set.
		/// </summary>
		[Browsable(false)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Browsable(false) hides the inherited background image from the designer, and the
		/// override only passes values through to the base.
		/// </summary>
		[Browsable(false)]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		/// <summary>
		/// As with BackgroundImage, the layout setting is hidden from the designer and passed
		/// straight to the base property.
		/// </summary>
		[Browsable(false)]
		public override ImageLayout BackgroundImageLayout
		{
			get
			{
				return base.BackgroundImageLayout;
			}
			set
			{
				base.BackgroundImageLayout = value;
			}
		}

		/// <summary>
		/// When true, .dxf loads and saves go through the converter instead of the built-in DXF
		/// reader and writer. The flag has no effect on other extensions.
		/// </summary>
		public bool DisableFenberelDxf
		{
			get
			{
				return this.mDisableFenberelDxf;
			}
			set
			{
				this.mDisableFenberelDxf = value;
			}
		}

		/// <summary>
		/// The flag is static and shared by every control; the getter also pushes it into the
		/// current document.
		/// </summary>
		public bool EnableAutoGripOn
		{
			get
			{
				if (this.mDocument != null)
				{
					this.mDocument.EnableAutoGripOn = mEnableAutoGripOn;
				}
				return mEnableAutoGripOn;
			}
			set
			{
				mEnableAutoGripOn = value;
				if (this.mDocument != null)
				{
					this.mDocument.EnableAutoGripOn = mEnableAutoGripOn;
				}
			}
		}

		/// <summary>
		/// The font is hidden from the designer; the override keeps the base behaviour.
		/// </summary>
		[Browsable(false)]
		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		/// <summary>
		/// The foreground colour is likewise hidden from the designer and passed through to the
		/// base.
		/// </summary>
		[Browsable(false)]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		/// <summary>
		/// Converter progress callback; val is a whole percent that OnPercent2 scales to a fraction
		/// for the meter.
		/// </summary>
		private delegate void PercentMeter2(short val);
	}
}
