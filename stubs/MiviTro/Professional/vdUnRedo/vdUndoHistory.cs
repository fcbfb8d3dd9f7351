// Part of the engine stand-in (stubs/MiviTro): the undo history of a document.
using System.Collections.Generic;

namespace MiviTro.Professional.vdUnRedo
{
    public class vdUndoHistory
    {
        private readonly Stack<bool> mEnableStack = new Stack<bool>();

        private bool mEnable = true;

        /// <summary>Switches recording on or off until the matching <see cref="PopEnable"/>.</summary>
        public void PushEnable(bool enable)
        {
            mEnableStack.Push(mEnable);
            mEnable = enable;
        }

        public void PopEnable()
        {
            if (mEnableStack.Count > 0) mEnable = mEnableStack.Pop();
        }
    }
}
