// Part of the engine stand-in (stubs/MiviTro): the undo history of a document.
using System;
using System.Collections.Generic;

namespace MiviTro.Professional.vdUnRedo
{
    /// <summary>The steps of a document that can be taken back and done again; the document shows the result of each.</summary>
    public class vdUndoHistory
    {
        private readonly Stack<bool> mEnableStack = new Stack<bool>();
        private readonly vdObjects.vdDocument mDocument;

        public vdUndoHistory(vdObjects.vdDocument document) { mDocument = document; }

        private bool mEnable = true;

        /// <summary>Switches recording on or off until the matching <see cref="PopEnable"/>.</summary>
        public void PushEnable(bool enable)
        {
            mEnableStack.Push(mEnable);
            mEnable = enable;
        }

        /// <summary>True while changes are recorded.</summary>
        public bool Enable { get { return mEnable; } set { mEnable = value; } }
        /// <summary>Starts (true) or ends (false) a group of changes undone together.</summary>
        public void StoreUndoGroup(bool begin)
        {
            if (begin && mGroupDepth++ == 0) mGroup = new List<KeyValuePair<Action, Action>>();
            if (begin || mGroupDepth == 0 || --mGroupDepth > 0) return;
            if (mGroup.Count > 0) mUndo.Add(mGroup);
            mGroup = null;
        }

        /// <summary>Forgets all steps and the saved enable states.</summary>
        public void Clear() { mEnableStack.Clear(); Forget(); }

        public void PopEnable()
        {
            if (mEnableStack.Count > 0) mEnable = mEnableStack.Pop();
        }

        // Each step is a list of (undo, redo) changes; a group (StoreUndoGroup) gathers its changes in one step.
        private readonly List<List<KeyValuePair<Action, Action>>> mUndo = new List<List<KeyValuePair<Action, Action>>>();
        private readonly List<List<KeyValuePair<Action, Action>>> mRedo = new List<List<KeyValuePair<Action, Action>>>();
        private List<KeyValuePair<Action, Action>> mGroup;
        private int mGroupDepth;
        private bool mReplaying;

        /// <summary>Records a change (a figure added, erased or transformed) while recording is on; it becomes its own step outside a group.</summary>
        internal void Record(Action undo, Action redo)
        {
            if (!mEnable || mReplaying) return;
            mRedo.Clear();
            if (mGroupDepth > 0 && mGroup != null) { mGroup.Add(new KeyValuePair<Action, Action>(undo, redo)); return; }
            mUndo.Add(new List<KeyValuePair<Action, Action>> { new KeyValuePair<Action, Action>(undo, redo) });
        }

        /// <summary>Forgets all steps (a new or opened drawing).</summary>
        internal void Forget() { mUndo.Clear(); mRedo.Clear(); mGroup = null; mGroupDepth = 0; }

        public int UndoStackLength { get { return mUndo.Count; } }
        public void ClearRedoStack() { mRedo.Clear(); }

        /// <summary>Takes back the last step; false when there is none.</summary>
        public bool Undo() { return Replay(mUndo, mRedo, true); }
        /// <summary>Does again the last step taken back; false when there is none.</summary>
        public bool Redo() { return Replay(mRedo, mUndo, false); }

        private bool Replay(List<List<KeyValuePair<Action, Action>>> from, List<List<KeyValuePair<Action, Action>>> to, bool undo)
        {
            if (from.Count == 0) return false;
            List<KeyValuePair<Action, Action>> step = from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            mReplaying = true;
            try
            {
                if (undo) for (int i = step.Count - 1; i >= 0; i--) step[i].Key();
                else foreach (KeyValuePair<Action, Action> c in step) c.Value();
            }
            finally { mReplaying = false; }
            to.Add(step);
            if (mDocument != null) mDocument.Redraw(true);
            return true;
        }
    }
}
