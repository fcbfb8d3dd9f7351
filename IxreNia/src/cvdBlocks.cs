/*
 * Wraps the document's block collection for COM clients through the VDrawI5.vdBlocks interface.
 * Creation, lookup and item methods call the wrapped collection through Wrapper, and each block
 * result comes back as a new cvdBlock, or null when the collection yields none. The indexer,
 * Count, the cursor properties and enumeration follow the document-wide IgnoreDeleted switch and
 * skip blocks whose Deleted flag is set. Start, Next, Previous and Last move the collection's
 * shared position cursor, so their results depend on earlier calls.
 */
using System;			// fixes error CS0246: The type or namespace name 'Guid' could not be found (are you missing a using directive or an assembly reference?)
using System.Runtime.InteropServices;
using System.Collections;
using MiviTro.Professional.vdCollections;

namespace IxreNia
{
    /// <summary>
    /// COM sees only the vdBlocks interface as the default, no generated class interface, and a
    /// fixed GUID for registration.
    /// </summary>
    [System.Runtime.InteropServices.Guid("A088E4C0-E6D3-4fe0-902A-266D79C194A9")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ComDefaultInterfaceAttribute(typeof(VDrawI5.vdBlocks))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class cvdBlocks : cvdObject, VDrawI5.vdBlocks, System.Collections.IEnumerable
    {
        #region c++ constructor
        internal cvdBlocks(MiviTro.Professional.vdCollections.vdBlocks wrapObj)
        {
            // Only the collection is stored; Wrapper casts it back on each use.
            this.mObj = wrapObj;
        }
        #endregion

        #region Methods

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="T:VDrawI5.vdBlocks.Add"]/*'/>
        public VDrawI5.vdBlock Add(string Name, object BasePoint)
        {
            MiviTro.Professional.vdPrimaries.vdBlock block;
            // A null result from the collection's Add ends the call with null before the origin is
            // touched.
            block = this.Wrapper.Add(Name);
            if (block == null)
                return null;
            // The base point is converted from its COM variant and set as the new block's origin
            // before the wrapper is returned.
            block.Origin = Variants.Variant2GPoint(BasePoint);
            return new cvdBlock(block);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="T:VDrawI5.vdBlocks.AddFromFile"]/*'/>
        public VDrawI5.vdBlock AddFromFile(string FileName, bool redefine)
        {
            MiviTro.Professional.vdPrimaries.vdBlock block;
            // The redefine flag is passed unchanged, so handling an existing block of the same
            // name is left to the collection.
            block = this.Wrapper.AddFromFile(FileName, redefine);
            if (block == null)
                return null;
            return new cvdBlock(block);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="T:VDrawI5.vdBlocks.AddFromMemory"]/*'/>
        public VDrawI5.vdBlock AddFromMemory(string BlockName, object ByteArray)
        {
            MiviTro.Professional.vdPrimaries.vdBlock block = null;
            try
            {
                // A variant that does not convert to a byte array ends the call with null.
                MiviTro.Geometry.ByteArray BArray = Variants.Variant2Bytes(ByteArray);

                if (BArray == null)
                    return null;

                // The bytes are wrapped in a memory stream so the collection can read the block as
                // it would read a file.
                System.IO.MemoryStream StreamSave = new System.IO.MemoryStream(BArray.ToByteArray());

                block = this.Wrapper.AddFromStream(BlockName, StreamSave);

                StreamSave.Close();
            }
            catch
            {
                // Any exception during conversion or reading is swallowed and reported to the
                // caller as a null block.
                block = null;
            }

            if (block == null)
                return null;

            return new cvdBlock(block);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="T:VDrawI5.vdBlocks.AddItem"]/*'/>
        public bool AddItem(VDrawI5.vdBlock Object)
        {
            // Object must be a cvdBlock, because any other implementation of the interface makes
            // the cast throw. The method returns true whatever the collection did.
            this.Wrapper.AddItem(((cvdBlock)Object).Wrapper);
            return true;
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="T:VDrawI5.vdBlocks.RemoveItem"]/*'/>
        public bool RemoveItem(VDrawI5.vdBlock Object)
        {
            // The cast rule of AddItem applies, and the collection's own result is returned.
            return this.Wrapper.RemoveItem(((cvdBlock)Object).Wrapper);
        }
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="T:VDrawI5.vdBlocks.FindName"]/*'/>
        public VDrawI5.vdBlock FindName(string Name)
        {
            MiviTro.Professional.vdPrimaries.vdBlock block;
            // No match gives null rather than a wrapper around nothing.
            block = this.Wrapper.FindName(Name);
            if (block == null)
                return null;
            return new cvdBlock(block);
        }
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="T:VDrawI5.vdBlocks.SetPosition"]/*'/>
        public bool SetPosition(VDrawI5.vdBlock entity)
        {
            // Moves the shared cursor to the given block's underlying object, so a following Next
            // or Previous continues from it.
            return this.Wrapper.ListPosition.SetPosition(((cvdBlock)entity).Wrapper);
        }
        #endregion

        #region properties
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlocks.get_Item(System.Int32)"]/*'/>
        public VDrawI5.vdBlock this[int Index]
        {
            get
            {
                if (this.IgnoreDeleted == false)
                    return new cvdBlock(this.Wrapper[Index]);
                // When deleted blocks are hidden, j counts only live ones. Example: [A deleted, B,
                // C] with Index 1 skips A, gives B j 0 and C j 1, and returns C. Without hiding,
                // Index 1 returns B.
                int j = 0;
                System.Collections.IEnumerator iEnumerator;
                iEnumerator = this.Wrapper.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    MiviTro.Professional.vdPrimaries.vdBlock fig;
                    fig = (MiviTro.Professional.vdPrimaries.vdBlock)iEnumerator.Current;
                    if (fig.Deleted == true)
                        continue;
                    if (j == Index)
                        return new cvdBlock(fig);
                    j++;
                }
                // When Index is at or past the number of live blocks, the raw collection is
                // indexed with the same value.
                return new cvdBlock(this.Wrapper[Index]);
            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlocks.Count"]/*'/>
        public int Count
        {
            get
            {
                if (this.IgnoreDeleted == false)
                    return this.Wrapper.Count;
                // Walks the collection on each read and counts blocks whose Deleted flag is clear;
                // [A deleted, B, C] gives 2.
                int j = 0;
                System.Collections.IEnumerator iEnumerator;
                iEnumerator = this.Wrapper.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    MiviTro.Professional.vdPrimaries.vdBlock fig;
                    fig = (MiviTro.Professional.vdPrimaries.vdBlock)iEnumerator.Current;
                    if (fig.Deleted == true)
                        continue;
                    j++;
                }
                return j;
            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlocks.Last"]/*'/>
        public VDrawI5.vdBlock Last
        {
            get
            {
                // The cursor moves to the end even when null is returned. With hiding on, the loop
                // then steps backward past deleted blocks.
                object obj = this.Wrapper.ListPosition.Last();
                if (this.IgnoreDeleted == false)
                    return (obj == null) ? null : new cvdBlock(obj as MiviTro.Professional.vdPrimaries.vdBlock);
                MiviTro.Professional.vdPrimaries.vdBlock blk;
                blk = obj as MiviTro.Professional.vdPrimaries.vdBlock;
                while (blk != null && blk.Deleted == true)
                {
                    blk = this.Wrapper.ListPosition.Previous();
                }
                obj = blk;
                if (obj == null)
                    return null;

                return new cvdBlock(obj as MiviTro.Professional.vdPrimaries.vdBlock);
            }
        }
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlocks.Next"]/*'/>
        public VDrawI5.vdBlock Next
        {
            get
            {
                // Next advances the cursor once, then keeps advancing past deleted blocks when
                // they are hidden, so one call can move it several places.
                object obj = this.Wrapper.ListPosition.Next();
                if (this.IgnoreDeleted == false)
                    return (obj == null) ? null : new cvdBlock(obj as MiviTro.Professional.vdPrimaries.vdBlock);
                MiviTro.Professional.vdPrimaries.vdBlock blk;
                blk = obj as MiviTro.Professional.vdPrimaries.vdBlock;
                while (blk != null && blk.Deleted == true)
                {
                    blk = this.Wrapper.ListPosition.Next();
                }
                obj = blk;
                if (obj == null)
                    return null;

                return new cvdBlock(obj as MiviTro.Professional.vdPrimaries.vdBlock);
            }
        }
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlocks.Previous"]/*'/>
        public VDrawI5.vdBlock Previous
        {
            get
            {
                // Previous moves the cursor back once, then keeps stepping back past deleted
                // blocks when they are hidden.
                object obj = this.Wrapper.ListPosition.Previous();
                if (this.IgnoreDeleted == false)
                    return (obj == null) ? null : new cvdBlock(obj as MiviTro.Professional.vdPrimaries.vdBlock);
                MiviTro.Professional.vdPrimaries.vdBlock blk;
                blk = obj as MiviTro.Professional.vdPrimaries.vdBlock;
                while (blk != null && blk.Deleted == true)
                {
                    blk = this.Wrapper.ListPosition.Previous();
                }
                obj = blk;
                if (obj == null)
                    return null;

                return new cvdBlock(obj as MiviTro.Professional.vdPrimaries.vdBlock);
            }
        }
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlocks.Start"]/*'/>
        public VDrawI5.vdBlock Start
        {
            get
            {
                // Start rewinds the cursor and then walks forward with Next, not Previous, to the
                // first live block.
                object obj = this.Wrapper.ListPosition.Start();
                if (this.IgnoreDeleted == false)
                    return (obj == null) ? null : new cvdBlock(obj as MiviTro.Professional.vdPrimaries.vdBlock);
                MiviTro.Professional.vdPrimaries.vdBlock blk;
                blk = obj as MiviTro.Professional.vdPrimaries.vdBlock;
                while (blk != null && blk.Deleted == true)
                {
                    blk = this.Wrapper.ListPosition.Next();
                }
                obj = blk;
                if (obj == null)
                    return null;

                return new cvdBlock(obj as MiviTro.Professional.vdPrimaries.vdBlock);
            }
        }

        internal MiviTro.Professional.vdCollections.vdBlocks Wrapper
        {
            get
            {
                // Casts the collection stored by the constructor, and every member reaches the
                // blocks through it.
                return (MiviTro.Professional.vdCollections.vdBlocks)this.mObj;
            }
        }

        private bool IgnoreDeleted
        {
            get
            {
                // Reads the static switch on cvdDocument, shared with cvdBlock, so both wrappers
                // hide the same deleted entries.
                return cvdDocument.mIgnoreDeleted;
            }
        }
        #endregion

        #region IEnumerable Members

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlocks.GetEnumerator"]/*'/>
        public System.Collections.IEnumerator GetEnumerator()
        {
            int j = 0;
            // Fills an array sized by Count with a wrapper per block, skipping deleted blocks
            // under the same rule Count uses so the writes stay inside the array. Enumeration runs
            // over this array, so later changes to the collection do not alter it.
            Array arr = System.Array.CreateInstance(typeof(object), this.Count);
            System.Collections.IEnumerator iEnumerator;
            iEnumerator = this.Wrapper.GetEnumerator();
            while (iEnumerator.MoveNext())
            {
                MiviTro.Professional.vdPrimaries.vdBlock blk;
                blk = (MiviTro.Professional.vdPrimaries.vdBlock)iEnumerator.Current;
                if (this.IgnoreDeleted == true && blk.Deleted == true)
                    continue;
                object obj;
                obj = new cvdBlock(blk);
                arr.SetValue(obj, j);
                j++;
            }
            System.Collections.IEnumerator e;
            e = arr.GetEnumerator();
            return e;
        }

        #endregion

    }
}
