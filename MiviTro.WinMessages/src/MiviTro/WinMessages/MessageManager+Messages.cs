using System;
using System.Security;

namespace MiviTro.WinMessages
{
	public partial class MessageManager
	{
	#region Structs

		/// <summary>
		/// Field order and types must match the native MSG layout because PeekMessage fills it by
		/// reference; IntPtr fields keep the right size in both 32- and 64-bit processes.
		/// </summary>
		public struct MSG
		{
			/// HWND->HWND__*
			public System.IntPtr hwnd;

			/// UINT->unsigned int
			public int message;

			/// WPARAM->unsigned int
			public System.IntPtr wParam;

			/// LPARAM->LONG_PTR->int
			public System.IntPtr lParam;

			/// DWORD->unsigned int
			public int time;

			/// int
			public int pt_x;

			/// int
			public int pt_y;
			/// <summary>
			/// Sets only the window, id and parameters; time and the point stay zero.
			/// </summary>
			public static MSG Create(IntPtr WindowHandle,int messageId,IntPtr WPARAM,IntPtr LPARAM)
			{
				MSG msg=new MSG();
				msg.hwnd=WindowHandle;
				msg.message=messageId;
				msg.wParam=WPARAM;
				msg.lParam=LPARAM;
				return msg;

			}
		}
		#endregion structs
		#region enums
		/// <summary>
		/// These are bit flags, each one a separate power of two, so they can be combined with OR.
		/// </summary>
		public enum OLEMISC
		{

			// Type: UINT

			OLEMISC_RECOMPOSEONRESIZE = 1,

			// Type: UINT

			OLEMISC_ONLYICONIC = 2,

			// Type: UINT

			OLEMISC_INSERTNOTREPLACE = 4,

			// Type: UINT

			OLEMISC_STATIC = 8,

			// Type: UINT

			OLEMISC_CANTLINKINSIDE = 16,

			// Type: UINT

			OLEMISC_CANLINKBYOLE1 = 32,

			// Type: UINT

			OLEMISC_ISLINKOBJECT = 64,

			// Type: UINT

			OLEMISC_INSIDEOUT = 128,

			// Type: UINT

			OLEMISC_ACTIVATEWHENVISIBLE = 256,

			// Type: UINT

			OLEMISC_RENDERINGISDEVICEINDEPENDENT = 512,

			// Type: UINT

			OLEMISC_INVISIBLEATRUNTIME = 1024,

			// Type: UINT

			OLEMISC_ALWAYSRUN = 2048,

			// Type: UINT

			OLEMISC_ACTSLIKEBUTTON = 4096,

			// Type: UINT

			OLEMISC_ACTSLIKELABEL = 8192,

			// Type: UINT

			OLEMISC_NOUIACTIVATE = 16384,

			// Type: UINT

			OLEMISC_ALIGNABLE = 32768,

			// Type: UINT

			OLEMISC_SIMPLEFRAME = 65536,

			// Type: UINT

			OLEMISC_SETCLIENTSITEFIRST = 131072,

			// Type: UINT

			OLEMISC_IMEMODE = 262144,

			// Type: UINT

			OLEMISC_IGNOREACTIVATEWHENVISIBLE = 524288,

			// Type: UINT

			OLEMISC_WANTSTOMENUMERGE = 1048576,

			// Type: UINT

			OLEMISC_SUPPORTSMULTILEVELUNDO = 2097152,
		}
		///SS_Constants->Anonymous enum
		public enum MouseKeyStates
		{

			/// MK_LBUTTON -> 0x0001
			MK_LBUTTON = 1,

			/// MK_RBUTTON -> 0x0002
			MK_RBUTTON = 2,

			/// MK_SHIFT -> 0x0004
			MK_SHIFT = 4,

			/// MK_CONTROL -> 0x0008
			MK_CONTROL = 8,

			/// MK_MBUTTON -> 0x0010
			MK_MBUTTON = 16,
		}

		///SS_Constants->Anonymous enum
		public enum VirtualKeys
		{

			/// VK_LSHIFT -> 0xA0
			VK_LSHIFT = 160,

			/// VK_RSHIFT -> 0xA1
			VK_RSHIFT = 161,

			/// VK_LCONTROL -> 0xA2
			VK_LCONTROL = 162,

			/// VK_RCONTROL -> 0xA3
			VK_RCONTROL = 163,

			/// VK_LMENU -> 0xA4
			VK_LMENU = 164,

			/// VK_RMENU -> 0xA5
			VK_RMENU = 165,

			/// VK_SHIFT -> 0x10
			VK_SHIFT = 16,

			/// VK_CONTROL -> 0x11
			VK_CONTROL = 17,

			/// VK_MENU -> 0x12
			VK_MENU = 18,

			/// VK_PAUSE -> 0x13
			VK_PAUSE = 19,

			/// VK_CAPITAL -> 0x14
			VK_CAPITAL = 20,
		}


		/// Messages
		public enum Messages
		{

			/// WM_SIZE -> 0x5
			WM_SIZE = 5,

			/// WM_NCDESTROY -> 0x82
			WM_NCDESTROY = 130,

			/// WM_PAINT -> 0xF
			WM_PAINT = 15,

			/// WM_PRINT -> 0x317
			WM_PRINT = 791,

			/// WM_PRINTCLIENT -> 792
			WM_PRINTCLIENT = 792,

			/// WM_DESTROY -> 0x2
			WM_DESTROY = 2,

			/// WM_CHILDACTIVATE -> 0x22
			WM_CHILDACTIVATE = 34,

			/// WM_SETFOCUS -> 0x7
			WM_SETFOCUS = 7,

			/// WM_KEYFIRST -> 0x100
			WM_KEYFIRST = 256,

			/// WM_KEYLAST -> 0x108
			WM_KEYLAST = 264,

			/// WM_KEYDOWN -> 0x100
			WM_KEYDOWN = 256,

			/// WM_KEYUP -> 0x101
			WM_KEYUP = 257,

			/// WM_CHAR -> 0x102
			WM_CHAR = 258,

			/// WM_QUIT -> 0x12
			WM_QUIT = 18,

			/// WM_MOUSEMOVE -> 0x200
			WM_MOUSEMOVE = 512,

			/// WM_LBUTTONDOWN -> 0x201
			WM_LBUTTONDOWN = 513,

			/// WM_LBUTTONUP -> 0x202
			WM_LBUTTONUP = 514,

			/// WM_LBUTTONDBLCLK -> 0x203
			WM_LBUTTONDBLCLK = 515,

			/// WM_RBUTTONDOWN -> 0x204
			WM_RBUTTONDOWN = 516,

			/// WM_RBUTTONUP -> 0x205
			WM_RBUTTONUP = 517,

			/// WM_RBUTTONDBLCLK -> 0x206
			WM_RBUTTONDBLCLK = 518,

			/// WM_MBUTTONDOWN -> 0x207
			WM_MBUTTONDOWN = 519,

			/// WM_MBUTTONUP -> 0x208
			WM_MBUTTONUP = 520,

			/// WM_MBUTTONDBLCLK -> 0x209
			WM_MBUTTONDBLCLK = 521,

			/// WM_CLOSE -> 0x10
			WM_CLOSE = 16,

			/// WM_TIMER -> 0x113
			WM_TIMER = 275,

			/// WM_MOUSEHOVER -> 0x2A1
			WM_MOUSEHOVER = 673,

			/// WM_MOUSEFIRST -> 0x200
			WM_MOUSEFIRST = 512,

			/// WM_MOUSELAST -> 0x20A
			WM_MOUSELAST = 522,

			/// WM_MOUSELEAVE -> 0x2A3
			WM_MOUSELEAVE = 675,

			/// WM_NCMOUSEMOVE -> 0xA0
			WM_NCMOUSEMOVE = 160,

			/// WM_GETDLGCODE -> 0x87
			WM_GETDLGCODE = 135,

			/// WM_WINDOWPOSCHANGING -> 0x46
			WM_WINDOWPOSCHANGING = 70,

			/// WM_WINDOWPOSCHANGED -> 0x47
			WM_WINDOWPOSCHANGED = 71,
		}
		#endregion enums
	}
}
