/*
 * Wraps user32 message-queue calls and uses them to decide whether a long-running operation should
 * stop. IsMessageQueEmpty takes one pending message off the queue with PeekMessage and then
 * dispatches it, posts it back to its window, or drops it. It returns true when the caller should
 * break off. Under Mono the user32 calls are skipped and fixed results are returned.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace MiviTro.WinMessages
{
	/// <summary>
	/// Summary description for MsgMgr.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public partial class MessageManager
	{
		#region struct

		private const string USER32DLL = "user32.dll";

		[DllImport(USER32DLL,CharSet=CharSet.Auto )]public extern static bool WaitMessage(); 

		[DllImport(USER32DLL,CharSet=CharSet.Auto ,SetLastError=false)]public static extern int RegisterWindowMessage(
			string msg);

		[DllImport(USER32DLL,CharSet=CharSet.Auto )]public static extern void PostQuitMessage(
			int ExitCode);

		[DllImport(USER32DLL,CharSet=CharSet.Auto,SetLastError=false)]public static extern bool TranslateMessage(
			[In] ref MSG msg);

		[DllImport(USER32DLL,CharSet=CharSet.Auto )]public static extern bool DispatchMessage(
			[In] ref MSG msg);

		/// <summary>
		/// IsMessageQueEmpty passes 1 as the last argument, which removes the peeked message from
		/// the queue; that is why most messages are later posted back.
		/// </summary>
		[DllImport(USER32DLL,CharSet=CharSet.Auto ,SetLastError=false)]public static extern bool PeekMessage(
			[In, Out] ref MSG msg,IntPtr hwnd,int msgMin,int msgMax,int remove);

		[DllImport(USER32DLL,CharSet=CharSet.Auto,SetLastError=false)]public static extern bool PostMessage(
			IntPtr hwnd,int msg,IntPtr wparam,IntPtr lparam);
		#endregion
		#region misc
		/// <summary>
		/// Packs a into the low 16 bits and b into the high 16 bits; casting a to ushort first
		/// keeps a negative a from sign-extending over b. Example: a=1, b=2 gives 0x00020001 =
		/// 131073.
		/// </summary>
		public static int MakeInt32(short a,short b)
		{
			return (int)((ushort)a|(ushort)b <<16);
		}
		public static int vdRegisterWindowMessage(string msg)
		{
			// Under Mono no user32 call is made and 0 stands in for the message id.
			if(Kernel32.IsMonoVM)
				return 0;
			return MessageManager.RegisterWindowMessage(msg);
		}
		#endregion
		public static bool IsMessageQueEmpty(IntPtr WindowHandle,MessageManager.BreakMessageMethod brMethod)
		{
			if(Kernel32.IsMonoVM)
				return true;
			MessageManager.MSG msg =new MessageManager.MSG();
			// A zero window handle and a 0,0 filter take the next message of any kind for any
			// window of this thread; with nothing pending the method returns true.
			if(PeekMessage(ref msg,IntPtr.Zero,0,0,1))
			{
				if(msg.message==(int)Messages.WM_TIMER || msg.message==(int)Messages.WM_MOUSEHOVER)
					return true;
				// A message for a window other than WindowHandle is not kept here: a paint is
				// handled at once, anything else is posted back, and the caller is told to break.
				if(WindowHandle!=IntPtr.Zero && msg.hwnd != WindowHandle)
				{
					//bring on the top
					if(msg.message==(int)Messages.WM_PAINT )
					{
						TranslateMessage(ref msg);
						DispatchMessage(ref msg);
					}
					else
					{
						PostMessage(msg.hwnd,msg.message,msg.wParam,msg.lParam);
					}
						
					return true;
				}
				if(brMethod==MessageManager.BreakMessageMethod.ActionDraw)
				{

					
					// Key messages, non-client mouse moves and mouse-leave are posted back so they
					// are not lost; a paint, or a mouse move whose wParam is zero, is not posted
					// back; all these kinds return true.
					bool SendFirest=false;
					bool retVal=false;
						//message are related to document and drawing
					if(
						msg.message==(int)Messages.WM_PAINT
						|| (msg.message==(int)Messages.WM_MOUSEMOVE && msg.wParam==IntPtr.Zero)
						|| (msg.message>=(int)Messages.WM_KEYFIRST && msg.message<=(int)Messages.WM_KEYLAST)
						|| (msg.message==(int)Messages.WM_NCMOUSEMOVE)
						|| (msg.message==(int)Messages.WM_MOUSELEAVE)
						)
					{
						retVal=true;
						if( msg.message>=(int)Messages.WM_KEYFIRST && msg.message<=(int)Messages.WM_KEYLAST)
						{
							//is precious
							SendFirest=true;
						}
						if(msg.message==(int)Messages.WM_NCMOUSEMOVE)
						{
							//is precious
							SendFirest=true;
						}
						if(msg.message==(int)Messages.WM_MOUSELEAVE)
						{
							//is precious
							SendFirest=true;
						}
					}
					if( SendFirest)
					{
						//is precious
						PostMessage(msg.hwnd,msg.message,msg.wParam,msg.lParam);
					}
					// In the None and All modes, and for any other message in ActionDraw mode, the
					// message is posted back and false is returned.
					if(retVal)
						return retVal;
				}
				//not needed  the message
				PostMessage(msg.hwnd,msg.message,msg.wParam,msg.lParam);
				//no need to break
				return false;
					
			}
				
			return true;
		}

	}//class
}//ns
