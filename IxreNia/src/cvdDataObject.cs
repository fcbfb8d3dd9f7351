/*
 * Wraps a Windows Forms IDataObject so COM clients can count its formats, find one by id and read
 * each item in a COM-friendly shape. Format ids and names map through DataFormats. The index used
 * by FindItemType and GetItem is the position in GetFormats, so the two only agree while the data
 * object lists its formats in the same order on each call. A null data object gives Count 0, a
 * null item and the not-found value from FindItemType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VDrawI5;
using IxreNia;
using System.Collections.Specialized;
using System.IO;

namespace IxreNia
{
    [Guid("4C233268-CAAA-41cc-B13E-0EF530E73EF5")]
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(VDrawI5.vdDataObject))]
    [ComVisible(true)]
    public class cvdDataObject : VDrawI5.vdDataObject
    {
        protected IDataObject dataObject;
        public cvdDataObject(IDataObject obj)
        {
            this.dataObject = obj;
        }

        #region vdDataObject Members

        /// <summary>
        /// Turns the id into its registered format name and returns that name's position in
        /// GetFormats, compared without case. It returns UInt16.MaxValue (65535) when nothing
        /// matches or there is no data object.
        /// </summary>
        public int FindItemType(int ItemType)
        {
            if (dataObject == null)
                return System.UInt16.MaxValue;

            DataFormats.Format format = DataFormats.GetFormat(ItemType);

            int i = 0;
            foreach (string item in dataObject.GetFormats())
            {
                if (string.Compare(item, format.Name, true) == 0)
                    return i;
                i++;
            }

            return System.UInt16.MaxValue;
        }

        /// <summary>
        /// Index must lie in 0..Count-1, or indexing the format array throws. ItemType is set to
        /// the format's id before any conversion. Text, and any other data that is not a memory
        /// stream, comes back exactly as GetData returned it.
        /// </summary>
        public object GetItem(int Index, ref int ItemType)
        {
            if (dataObject == null)
                return null;

            string[] DataFormats = dataObject.GetFormats();
            System.Windows.Forms.DataFormats.Format format = System.Windows.Forms.DataFormats.GetFormat(DataFormats[Index]);
            ItemType = format.Id;
            object retObj = dataObject.GetData(DataFormats[Index]);

            if (format.Name.CompareTo(System.Windows.Forms.DataFormats.Text) != 0)
            {
                if (format.Name.CompareTo("MiviTro.6") == 0)
                {
                    System.IO.MemoryStream stream = retObj as System.IO.MemoryStream;
                    if (stream == null)
                    {
                        return null;
                    }
                    // Clones the stream's whole underlying buffer, rather than copying only Length
                    // bytes as the ToArray below does for other streams.
                    return stream.GetBuffer().Clone();
                }
                else if (format.Name.CompareTo(System.Windows.Forms.DataFormats.Bitmap) == 0)
                {
                    // The raw data is rewrapped in a DataObject so GetImage can hand it back as an
                    // image, which is then turned into a picture object for COM.
                    DataObject obj = new DataObject(System.Windows.Forms.DataFormats.Bitmap, retObj);
                    return STDOLE.Utilities.BitmapToIPictureDisp(obj.GetImage() as Bitmap);
                }
                else if (format.Name.CompareTo(System.Windows.Forms.DataFormats.FileDrop) == 0)
                {
                    // File drops become a plain string array copied from the drop list.
                    DataObject obj = new DataObject(System.Windows.Forms.DataFormats.FileDrop, retObj);
                    StringCollection strList = obj.GetFileDropList();
                    string[] retString = new string[strList.Count];
                    strList.CopyTo(retString, 0);
                    return retString;
                }
                else if (retObj != null && retObj is System.IO.MemoryStream)
                    return ((System.IO.MemoryStream)retObj).ToArray();
            }

            return retObj;

        }

        public int Count
        {
            get
            {
                if (dataObject == null)
                    return 0;

                return dataObject.GetFormats().Length;
            }
        }

        public int VdrawClipboardFormat
        {
            get
            {
                // DataFormats.GetFormat registers the name if it is new, so this always yields an
                // id, the same format GetItem returns as raw bytes.
                int returnValue = System.Windows.Forms.DataFormats.GetFormat("MiviTro.6").Id;
                return returnValue;
            }
        }

        #endregion
    }
}
