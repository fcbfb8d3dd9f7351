/*
 * Reads a line-based text definition of a menu and turns it into a WinForms ToolStrip of split
 * buttons with drop-down menus, from which image-only toolbars or a MenuStrip can then be derived.
 * CreateMenu must run first, since it fills the shared mMenusStrip that Menu, CreateToolbars and
 * GetMenuStrip read. Each button line is parsed by ReadButtonItem, whose image comes either from a
 * resource assembly loaded once by LoadImageDll or from a file in an images folder. The OnFileFind
 * event lets a host rewrite or confirm a file path before it is opened, and OnAddMenuButton
 * reports each button item read and each toolbar button made.
 */
using System;
using System.Collections.Generic;
using MiviTro.Professional.Utilities;
using MiviTro.Professional.vdCommandLine;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using MiviTro.Actions;
using MiviTro.Professional.CommandLines;
using MiviTro.Generics;
using System.IO;

namespace MiviTro.Professional.Control 
{
    public class vdMenuStrip : IDisposable
    {
        public delegate void AddMenuButtonDelegate(object sender, ToolStripItem item);
        public delegate void FileFindEventHandler(object sender, ref string fileName, ref bool success);
        /// <summary>
        /// Backing field for OnAddMenuButton; it is null while no handler is attached, so each
        /// raise site checks it first.
        /// </summary>
        private vdMenuStrip.AddMenuButtonDelegate AddMenuButtonDelegateMethod;
        /// <summary>
        /// Backing field for OnFileFind, invoked only through RaiseOnFileFind.
        /// </summary>
        private vdMenuStrip.FileFindEventHandler FileFindEventHandlerMethod;
        /// <summary>
        /// Names of button items whose fourth field was "false"; CreateToolstrip skips these, so
        /// they appear in menus but not on toolbars.
        /// </summary>
        private vdCollections.StringArray ExcludedFromToolbars = new vdCollections.StringArray();
        /// <summary>
        /// Image resource assembly; set at most once, because an ImagesDll line is ignored while
        /// this is non-null, even across later CreateMenu calls.
        /// </summary>
        private Assembly mImageResourceAssemply;
        /// <summary>
        /// Set as soon as an image DLL load is tried, whether or not it succeeds, and from then on
        /// ReadButtonItem stops looking for image files in the images folder.
        /// </summary>
        private bool mIsImageResourceAssemply;
        /// <summary>
        /// Holds one ToolStripSplitButton per MainMenu line, each with its ContextMenuStrip as
        /// drop-down.
        /// </summary>
        private ToolStrip mMenusStrip = new ToolStrip();

        public event vdMenuStrip.AddMenuButtonDelegate OnAddMenuButton
        {
            add
            {
                AddMenuButtonDelegateMethod += value;
            }
            remove
            {
                AddMenuButtonDelegateMethod -= value;
            }
        }

        public event vdMenuStrip.FileFindEventHandler OnFileFind
        {
            add
            {
                FileFindEventHandlerMethod += value;
            }
            remove
            {
                FileFindEventHandlerMethod -= value;
            }
        }

        /// <summary>
        /// Returns false only when neither the resolved path nor the raw filename can be opened; an
        /// empty or key-less file still returns true with an empty strip.
        /// </summary>
        public bool CreateMenu(string path, string filename, ToolStripItemAlignment Aligment)
        {            
            mMenusStrip = new ToolStrip();

            string fullFilename= filename;

            // An empty path means the application base folder; a non-empty path is joined without
            // a separator, so it needs its own trailing backslash.
            if (path == "")
                path = System.Threading.Thread.GetDomain().SetupInformation.ApplicationBase;

            fullFilename = path + Path.GetFileName(filename);

            // The handler may rewrite fullFilename; the success flag is ignored here, since the
            // File.Exists check below decides.
            RaiseOnFileFind(ref fullFilename);

            StreamReader file = null;
            if (File.Exists(fullFilename))
                file = new StreamReader(File.Open(fullFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            else
            {
                // Fallback that opens filename exactly as passed, relative or absolute.
                try
                {
                    file = new StreamReader(File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                }
                catch
                {
                    return false;
                }
            }
            string ln = "";
            ToolStripSplitButton tsMenu = null;            
            ContextMenuStrip dropMenu = null;
            ToolStripMenuItem tsMenuDropItem = null;

            string imagesfolder = "";

            // Section state: tsMenu and dropMenu are the current MainMenu and its drop-down,
            // tsMenuDropItem the current nested submenu, and imagesfolder applies only to lines
            // after it.
            while (!file.EndOfStream)
            {
                ln = file.ReadLine().Trim();
                if (ln != "" && !ln.StartsWith("//"))
                {
                    // Spaces are removed only to match the key, so "Main Menu = File" is accepted;
                    // the value is still read after the first '='.
                    if (ln.Replace(" ", "").StartsWith("MainMenu="))
                    {
                        // Flushes the previous section before starting a new one; the same flush
                        // runs after the loop for the last section.
                        if (tsMenu != null)
                            mMenusStrip.Items.Add(tsMenu);
                        if (dropMenu != null)
                            tsMenu.DropDown = dropMenu;

                        string str= ln.Substring(ln.IndexOf('=') + 1).Trim();
                        tsMenu = new ToolStripSplitButton(str);

                        tsMenu.Name = str;
                        tsMenu.DisplayStyle = ToolStripItemDisplayStyle.Text;
                        tsMenu.Alignment = Aligment;
                        // SubButton lines need a MainMenu line before them, because dropMenu is
                        // first created here.
                        dropMenu = new ContextMenuStrip();
                        tsMenuDropItem = null;
                    }
                    else if (ln.Replace(" ", "").StartsWith("SubButton="))
                    {
                        // A null result means the caption was "-", which becomes a separator.
                        ToolStripMenuItem tsitem = ReadButtonItem(ln, imagesfolder);
                        if (tsitem == null)
                            dropMenu.Items.Add(new ToolStripSeparator());
                        else
                            dropMenu.Items.Add(tsitem);
                    }
                    else if (ln.Replace(" ", "").StartsWith("ImagesDll="))
                    {
                        // Only the first ImagesDll line with a non-empty value is used, and it is
                        // resolved against the ImagesFolder given earlier in the file, if any.
                        if ((mImageResourceAssemply == null) & (ln.IndexOf('=') != -1) && (ln.Substring(ln.IndexOf('=') + 1).Trim() != ""))
                        {
                            string filenamex = imagesfolder.Trim() + ln.Substring(ln.IndexOf('=') + 1).Trim();
                            LoadImageDll(filenamex);
                        }
                    }
                    else if (ln.Replace(" ", "").StartsWith("ImagesFolder="))
                    {
                        imagesfolder = ln.Substring(ln.IndexOf('=') + 1).Trim();
                        // A leading "..\" is replaced by path itself, not its parent: with path
                        // "C:\app\" the value "..\icons" gives "C:\app\icons\".
                        if (imagesfolder.StartsWith("..\\"))
                            imagesfolder = path + imagesfolder.Substring(3);
                        if (imagesfolder.EndsWith("\\") == false)
                            imagesfolder += "\\";
                    }
                    else if (ln.Replace(" ", "").StartsWith("SubButtonMenu="))
                    {
                        // Opens a nested submenu; the SubMenuButton lines that follow are added to
                        // it until another one or a new MainMenu replaces it.
                        string name = ln.Substring(ln.IndexOf('=') + 1).Trim();
                        tsMenuDropItem = new ToolStripMenuItem(name);
                        tsMenuDropItem.Name = name;
                        dropMenu.Items.Add(tsMenuDropItem);
                    }
                    else if (ln.Replace(" ", "").StartsWith("SubMenuButton="))
                    {

                        // Needs a SubButtonMenu line earlier in the same MainMenu section, since
                        // tsMenuDropItem is reset to null at each MainMenu.
                        ToolStripMenuItem tsitem = ReadButtonItem(ln, imagesfolder);
                        if (tsitem == null)
                            tsMenuDropItem.DropDownItems.Add(new ToolStripSeparator());
                        else
                            tsMenuDropItem.DropDownItems.Add(tsitem);
                    }
                }
            }

            if (tsMenu != null)
                mMenusStrip.Items.Add(tsMenu);
            if (dropMenu != null)
                tsMenu.DropDown = dropMenu;

            // Re-adds the items from last to first, working from a snapshot so the loop is not
            // driven by the collection it changes.
            if (Aligment == ToolStripItemAlignment.Right)
            {
                int cnt = mMenusStrip.Items.Count;
                ToolStripItem[] items = new ToolStripItem[mMenusStrip.Items.Count];
                mMenusStrip.Items.CopyTo(items, 0);
                for (int i = cnt - 1; i > -1; i--)
                    mMenusStrip.Items.Add(items[i]);
            }
            
            return true;
        }

        public vdArray<ToolStrip> CreateToolbars()
        {
            // Returns null rather than an empty array when CreateMenu has not run or read no
            // MainMenu lines.
            if (mMenusStrip.Items.Count == 0)
                return null;

            vdArray<ToolStrip> toolbars = new vdArray<ToolStrip>(10);
            // Every item is a ToolStripSplitButton, since CreateMenu adds no other kind, so this
            // cast holds.
            foreach (ToolStripSplitButton item in mMenusStrip.Items)
            {
                ToolStrip tbar = CreateToolstrip(item.Name,item.DropDown.Items, toolbars);
                if (tbar.Items.Count > 0)
                {
                    // Strips trailing separators but never index 0: [button, sep, sep] becomes
                    // [button], while a lone [sep] stays.
                    for (int i = tbar.Items.Count - 1; i > 0; i--)
                    {
                        ToolStripSeparator sep=tbar.Items[i] as ToolStripSeparator;
                        if (sep == null)
                            break;
                        else
                            tbar.Items.Remove(sep);
                    }
                    // Nested submenus were added to toolbars during CreateToolstrip, so each
                    // appears before the toolbar of its main menu.
                    toolbars.AddItem(tbar);
                }
            }
            return toolbars;
        }

        /// <summary>
        /// Builds one toolbar from a drop-down's items and appends toolbars for nested submenus
        /// straight to toolbars instead of placing them on this one.
        /// </summary>
        private ToolStrip CreateToolstrip(string name, ToolStripItemCollection col, vdArray<ToolStrip> toolbars)
        {
            ToolStrip ts = new ToolStrip();
            ts.Name = name;
            foreach (ToolStripItem item in col)
            {
                ToolStripMenuItem titem = item as ToolStripMenuItem;
                if (titem != null)
                {
                    // Only a submenu with two or more children gets its own toolbar; one with a
                    // single child is treated as a plain button.
                    if (titem.DropDown.Items.Count > 1)
                    {
                        ToolStrip ts2 = CreateToolstrip(titem.Name,titem.DropDown.Items, toolbars);
                        if (ts2.Items.Count == 0)
                            continue;
                        for (int j = ts2.Items.Count - 1; j > 0; j--)
                        {
                            ToolStripSeparator sep = ts2.Items[j] as ToolStripSeparator;
                            if (sep == null)
                                break;
                            else
                                ts2.Items.Remove(sep);
                        }
                        toolbars.AddItem(ts2);
                    }
                    else
                    {
                        // Exclusion is by item name, as recorded by ReadButtonItem from the fourth
                        // field.
                        if (!ExcludedFromToolbars.Contains(titem.Name, true))
                        {
                            ToolStripButton tbutton = new ToolStripButton();
                            tbutton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            tbutton.Text = tbutton.Name = titem.Name;
                            tbutton.Tag = titem.Tag;
                            // The image is cloned, so the toolbar button does not share its Image
                            // object with the menu item.
                            if (titem.Image != null)
                                tbutton.Image = titem.Image.Clone() as Image;
                            // Fired for each toolbar button, letting the host wire up clicks or
                            // change it before it is added.
                            if (AddMenuButtonDelegateMethod != null)
                                AddMenuButtonDelegateMethod(this, tbutton);
                            ts.Items.Add(tbutton);
                        }
                    }
                }
                else
                    ts.Items.Add(new ToolStripSeparator());
            }
            return ts;
        }

        /// <summary>
        /// Drops references only; afterwards Menu returns null, and the instance is not meant for
        /// further use.
        /// </summary>
        public void Dispose()
        {
            mIsImageResourceAssemply = false;
            mImageResourceAssemply = null;
            mMenusStrip = null;
            ExcludedFromToolbars = null;
        }

        /// <summary>
        /// Returns null when no resource assembly is loaded, when no resource stream is found, or
        /// when reading it throws.
        /// </summary>
        private Image GetImage(string ResourceName)
        {
            Image image = null;

            if (mImageResourceAssemply == null)
                return null;

            try
            {
                // Matches the first manifest resource whose name ends with the requested name,
                // ignoring case, so "open.ico" finds a resource named with a namespace prefix.
                string name = ResourceName.ToLower();
                foreach (string ln in mImageResourceAssemply.GetManifestResourceNames())
                    if (ln.ToLower().EndsWith(name))
                    {
                        name = ln;
                        break;
                    }

                Stream st = mImageResourceAssemply.GetManifestResourceStream(name);
                if (st == null)
                    return null;

                if (name.ToLower().EndsWith(".ico"))
                {
                    Icon icon = new Icon(st);
                    image = icon.ToBitmap();
                    icon.Dispose();
                }
                else
                {
                    // The image is copied into a new Bitmap so the stream can be disposed
                    // afterwards; GDI+ images from FromStream depend on their stream staying open.
                    using (Image tmp = System.Drawing.Image.FromStream(st))
                        image = new Bitmap(tmp);
                }
                st.Dispose();
            }
            catch
            {
                return null;
            }

            return image;
        }

        public ToolStrip Menu
        {
            get
            {
                return mMenusStrip;
            }
        }

        /// <summary>
        /// Each new top-level item takes the same DropDown object as the split button, not a copy.
        /// </summary>
        public MenuStrip GetMenuStrip()
        {
            MenuStrip menu = new MenuStrip();
            ToolStripItem[] copy = new ToolStripItem[mMenusStrip.Items.Count];
            mMenusStrip.Items.CopyTo(copy, 0);
            foreach (ToolStripItem item in copy)
            {
                ToolStripDropDownItem drpItem = item as ToolStripDropDownItem;
                ToolStripMenuItem drpItem2 = new ToolStripMenuItem();
                drpItem2.Text = drpItem2.Name = drpItem.Text;
                drpItem2.DropDown = drpItem.DropDown;
                menu.Items.Add(drpItem2);
            }
            return menu;
        }

        private void LoadImageDll(string imageAssemplyPath)
        {
            try
            {
                // Set before the load is attempted, so a failed load still turns off the folder
                // fallback in ReadButtonItem.
                mIsImageResourceAssemply = true;

                // The assembly is loaded only when an OnFileFind handler reports success; with no
                // handler, no image DLL is ever loaded.
                if (RaiseOnFileFind(ref imageAssemplyPath))
                {
                    AssemblyName imageAssemlyName = AssemblyName.GetAssemblyName(imageAssemplyPath);
                    mImageResourceAssemply = Assembly.Load(imageAssemlyName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false when no handler is attached; with several handlers, each sees the filename
        /// and flag left by the one before.
        /// </summary>
        private bool RaiseOnFileFind(ref string filename)
        {
            bool hasRead = false;
            if (this.FileFindEventHandlerMethod != null)
            {
                this.FileFindEventHandlerMethod(this, ref filename, ref hasRead);
            }
            return hasRead;
        }

        /// <summary>
        /// Parses "Key = Text, Tag, Image, ShowOnToolbar", e.g. "SubButton = Open, OPEN, open.ico,
        /// false" gives Name "Open", Tag "OPEN", image open.ico and a toolbar exclusion.
        /// </summary>
        private ToolStripMenuItem ReadButtonItem(string ln, string imagesfolder)
        {
            ToolStripMenuItem tsitem = new ToolStripMenuItem();
            // Splits on every comma, so no field can contain one; fields after the fourth are
            // ignored.
            string[] args = ln.Split(new char[] { ',' });
            int i = 1;            
            foreach (string item in args)
            {
                switch (i)
                {
                    case 1:
                        string tx = item.Substring(item.IndexOf('=') + 1).Trim();
                        // Returns before OnAddMenuButton is raised, so separators are not
                        // reported.
                        if (tx == "-")
                            return null;
                        tsitem.Text = tsitem.Name = tx;
                        break;
                    case 2:
                        tsitem.Tag = item.Trim();
                        break;
                    case 3:
                        Image img = null;
                        string filename = item.Trim();
                        img = GetImage(filename);
                        // Once an image DLL load was tried, a missing resource leaves the item
                        // without an image rather than falling back to the folder.
                        if (mIsImageResourceAssemply || img != null)                        
                        {
                            tsitem.Image = img;
                        }
                        else
                        {
                            string fullFilename = imagesfolder.Trim() + filename;
                            RaiseOnFileFind(ref fullFilename);
                            if (System.IO.File.Exists(fullFilename))
                            {
                                try
                                {
                                    // Only .ico, .bmp and .jpg files are loaded; any other
                                    // extension leaves img null.
                                    if (fullFilename.ToLower().EndsWith(".ico"))
                                        img = (new Icon(fullFilename)).ToBitmap();
                                    else if (fullFilename.ToLower().EndsWith(".bmp"))
                                        img = System.Drawing.Image.FromFile(fullFilename);
                                    else if (fullFilename.ToLower().EndsWith(".jpg"))
                                        img = System.Drawing.Image.FromFile(fullFilename);
                                }
                                catch
                                {
                                    img = null;
                                }
                                tsitem.Image = img;
                            }
                        }
                        break;
                    // Only the literal "false", in any case, excludes the item; any other value or
                    // a missing field keeps it on toolbars.
                    case 4:
                        if (item.ToLower().Trim() == "false")
                            ExcludedFromToolbars.AddItem(tsitem.Name);
                        break;
                    default:
                        break;
                }
                i++;
            }

            // Raised for each non-separator item, after all of its fields are applied.
            if (AddMenuButtonDelegateMethod != null)
                AddMenuButtonDelegateMethod(this, tsitem);

            return tsitem;
        }
    }

}
