using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

/// <summary>
/// Contains the SaveFileDialogWithReadOnly class
/// </summary>
	
/// <summary>
/// The save file dialog with the readonly checkbox.
///
/// Uses p/invoke to call the GetSaveFileName function in
/// Commdlg32.dll
/// </summary>
public class SaveFileDialogWithReadOnly
{

#region Win32 Status Codes and connected to Win32 Styles

	private const int OFN_ENABLEHOOK 		= 0x00000020;
	private const int OFN_EXPLORER 			= 0x00080000;
	private const int OFN_FILEMUSTEXIST 	= 0x00001000;
	private const int OFN_HIDEREADONLY 		= 0x00000004;
	private const int OFN_CREATEPROMPT 		= 0x00002000;
	private const int OFN_NOTESTFILECREATE 	= 0x00010000;
	private const int OFN_OVERWRITEPROMPT 	= 0x00000002;
	private const int OFN_PATHMUSTEXIST 	= 0x00000800;

	private const int SWP_NOSIZE 			= 0x1;
	private const int SWP_NOMOVE 			= 0x2;
	private const int SWP_NOZORDER 			= 0x4;
	private const int WM_INITDIALOG 		= 0x110;
	private const int WM_DESTROY 			= 0x2;
	private const int WM_SETFONT			= 0x30;
	private const int WM_GETFONT			= 0x31;

	private const int CBS_DROPDOWNLIST 		= 0x3;
	private const int CBS_HASSTRINGS 		= 0x200;
	private const int CB_ADDSTRING			= 0x143;
	private const int CB_SETCURSEL 			= 0x14E;
	private const int CB_GETCURSEL 			= 0x147;

	private const uint WS_VISIBLE 			= 0x10000000;
	private const uint WS_CHILD 			= 0x40000000;
	private const uint WS_TABSTOP 			= 0x00010000;
	private const uint BS_CHECKBOX 			= 0x00000002;
	private const uint BS_AUTOCHECKBOX 		= 0x00000003;
	private const int CDN_FILEOK 			= -606;
	private const int WM_NOTIFY 			= 0x004E;

	

	private int m_LabelHandle;
	private int m_CheckHandle;

	private bool m_ReadOnly;

	private Screen m_ActiveScreen;

#endregion

#region Nested EventHandler Class

	/// <summary>
	/// Standard Hook Procedure prototype
	/// </summary>
	private delegate int OFNHookProcDelegate(int hdlg, int msg, int wParam, int lParam);

#endregion

#region WINAPI Function Declarations

	[DllImport("Comdlg32.dll", CharSet=CharSet.Auto, SetLastError=true)]
	static extern bool GetSaveFileName([In, Out] ref OPENFILENAME lpofn);

	[DllImport("Comdlg32.dll")]
	static extern int CommDlgExtendedError();
		
	[DllImport("User32.Dll")]
	static extern bool SetWindowPos(int hWnd, int hWndInsertAfter,
		int X,int Y,int cx, int cy, uint uFlags);
		
	[DllImport("User32.dll")]
	static extern bool GetWindowRect(int hWnd, ref RECT lpRect);

	[DllImport("User32.dll")]
	static extern int GetParent(int hWnd);

	[DllImport("User32.dll", CharSet=CharSet.Auto)]
	static extern bool SetWindowText(int hWnd, string lpString);
		
	[DllImport("User32.dll")]
	static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

	[DllImport("User32.dll", CharSet=CharSet.Auto)]
	static extern int SendMessage(int hWnd, int Msg, int wParam,
		[MarshalAs(UnmanagedType.LPTStr)]string lParam);

	[DllImport("User32.dll")]
	static extern bool DestroyWindow(int hwnd);

	[DllImport("User32.dll", CharSet=CharSet.Auto)]
	static extern int GetDlgItem (int hDlg, int nIDDlgItem);

	[DllImport("User32.dll", CharSet=CharSet.Auto)]
	static extern int CreateWindowEx(int dwExStyle, string lpClassName,
		string lpWindowName, uint dwStyle, int x, int y, int nWidth, int nHeight,
		int hWndParent, int hMenu, int hInstance, int lpParam);

	[DllImport("User32.dll")]
	static extern bool ScreenToClient(int hWnd, ref POINT lpPoint);

#endregion
 
#region WINAPI Struct Declarations

	/// <summary>
	/// OPENFILENAME is used by GetSaveFileName and GetOpenFileName to
	/// retrieve information about the file the user selected.
	/// </summary>
	/// <remarks>
	/// The CharSet is set to Auto for this structure. In WinNT + the
	/// character set will be Unicode, in Win9X it will be ASCII.
	/// </remarks>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	private struct OPENFILENAME 
	{
		/// <summary>
		/// Size of the structure
		/// </summary>
		public int lStructSize;
		/// <summary>
		/// Handle to the parent window
		/// </summary>
		public IntPtr hwndOwner;
		/// <summary>
		/// The HInstance for the executable
		/// </summary>
		public int hInstance;
		/// <summary>
		/// The filter string for the filetypes
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)] public string lpstrFilter;
		/// <summary>
		/// A Filter string defined by the user
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)] public string lpstrCustomFilter;
		/// <summary>
		/// Size of the user filter string
		/// </summary>
		public int nMaxCustFilter;
		/// <summary>
		/// Selected extension
		/// </summary>
		public int nFilterIndex;
		/// <summary>
		/// File name
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)] public string lpstrFile;
		/// <summary>
		/// Size of the file name
		/// </summary>
		public int nMaxFile;
		/// <summary>
		/// File name with no path
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)] public string lpstrFileTitle;
		/// <summary>
		/// Size of the file name with no path buffer
		/// </summary>
		public int nMaxFileTitle;
		/// <summary>
		/// Initial directory to show
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)] public string lpstrInitialDir;
		/// <summary>
		/// Dialog title
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)] public string lpstrTitle;
		/// <summary>
		/// Options and flags
		/// </summary>
		public int Flags;
		/// <summary>
		/// Offset of the filename from the path
		/// </summary>
		public short nFileOffset;
		/// <summary>
		/// Offset of the extension from the path
		/// </summary>
		public short nFileExtension;
		/// <summary>
		/// Default extension
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)] public string lpstrDefExt;
		/// <summary>
		/// Custom Data
		/// </summary>
		public int lCustData;
		/// <summary>
		/// Hook procedure handler
		/// </summary>
		public OFNHookProcDelegate lpfnHook;
		/// <summary>
		/// Dialog Template if any
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)] public string lpTemplateName;
		/// <summary>
		/// Reserved private 
		/// </summary>
		public int pvReserved;
		/// <summary>
		/// Reserved public
		/// </summary>
		public int dwReserved;
		/// <summary>
		/// Extended Flags
		/// </summary>
		public int FlagsEx;
	}
	/// <summary>
	/// The POINT structure defines a point on the screen
	/// </summary>
	private struct POINT 
	{
		/// <summary>
		/// The X coordinate
		/// </summary>
		public int X;
		/// <summary>
		/// The Y coordinate
		/// </summary>
		public int Y;
	}
	/// <summary>
	/// RECT Defines a rectangle on the screen
	/// </summary>
	private struct RECT 
	{
		/// <summary>
		/// The left X coordinate
		/// </summary>
		public int Left;
		/// <summary>
		/// The top Y coordinate
		/// </summary>
		public int Top;
		/// <summary>
		/// The right X coordinate
		/// </summary>
		public int Right;
		/// <summary>
		/// The bottom Y coordinate
		/// </summary>
		public int Bottom;
	}

#endregion

	/// <summary>
	/// The Filter string to be used in the dialogbox
	/// </summary>
	public string Filter
	{
		get
		{
			return m_Filter;
		}
		set
		{
			m_Filter = value;
		}
	}
	private string m_Filter = "";

	/// <summary>
	/// The default extension to give the filename if they did not
	/// type one in
	/// </summary>
	public string DefaultExt
	{
		get
		{
			return m_DefaultExt;
		}
		set
		{
			m_DefaultExt = value;
		}
	}
	private string m_DefaultExt = "";

	/// <summary>
	/// The full pathname to the filename selected
	/// </summary>
	/// <remarks>
	/// If your Filter property is set to:
	///	sunset.jpeg should return C:\Pictures\sunset.jpeg
	/// </remarks>
	public string FileName
	{
		get
		{
			return m_FileName;
		}
		set
		{
			m_FileName = value;
		}
	}
	private string m_FileName = "";

	/// <summary>
	/// The boolean value whether to show the file as readonly or not
	/// </summary>
	public bool ReadOnly
	{
		get
		{
			return m_ReadOnly;
		}
		set
		{
			m_ReadOnly = value;
		}
	}

	/// <summary>
	/// Standard Hook Procedure
	/// </summary>
	/// <remarks>
	/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/comdlg32/hh/comdlg32/commdlg_5c5f.asp
	///
	/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/comdlg32/hh/comdlg32/commdlg_22gd.asp
	/// </remarks>
	private int HookProc(int hdlg,int msg,int wParam, int lParam)
	{
		
		switch(msg)
		{
			// Inizialize.
			#region WM_INITDIALOG
			case WM_INITDIALOG:
			{
				Rectangle screenBounds = this.m_ActiveScreen.Bounds;
				RECT rect = new RECT();
				// With OFN_EXPLORER the hook receives a child dialog, so the visible dialog window
				// is its parent. All moves and new controls target that parent.
				int hWndParent = GetParent(hdlg);

				// center the dialog on the screen
				GetWindowRect(hWndParent, ref rect);
				// Adding Left to Right keeps the centring correct on a screen that does not start
				// at 0. For a screen spanning 1920..3840 and a 600-wide dialog: (5760 - 600) / 2 =
				// 2580, which is 1920 + 660.
				int left = ((screenBounds.Right + screenBounds.Left) -
					(rect.Right - rect.Left)) / 2;
				int top = ((screenBounds.Bottom + screenBounds.Top) -
					(rect.Bottom - rect.Top)) / 2;
				// The height grows by 32 pixels to make room for the label and checkbox added
				// below the existing controls.
				SetWindowPos(hWndParent, 0, left, top, (rect.Right - rect.Left),
					(rect.Bottom - rect.Top + 32), SWP_NOZORDER);

				// find the dialog control that is located above the new label
				int hwndFileType = GetDlgItem(hWndParent, 0x441);

				// find its window size
				RECT rc = new RECT();
				GetWindowRect(hwndFileType, ref rc);

				// the bottom left point of the control
				POINT point = new POINT();
				point.X = rc.Left;
				point.Y = rc.Bottom;
				// The rectangle is in screen coordinates, but child windows are placed in the
				// parent's client coordinates.
				ScreenToClient(hWndParent, ref point);

				// create the label and put it at the proper place to position
				// itself to the left of the checkbox
				int hwndLabel = CreateWindowEx(0, "STATIC", "mylabel",
					WS_CHILD | WS_VISIBLE | WS_TABSTOP, point.X, (point.Y + 12), 200, 100,
					hWndParent, 0, 0, 0);
				SetWindowText(hwndLabel, "&Readonly:");

				// Set the labels font to the dialogs font
				int hFont = SendMessage(hwndFileType, WM_GETFONT, 0, 0);
				// Without WM_SETFONT the new static control would draw in the system font instead
				// of the dialog's font.
				SendMessage(hwndLabel, WM_SETFONT, hFont, 0);

				// find the dialog control that is located above the checkbox
				int hwndCancel = GetDlgItem(hWndParent, 0x470);

				// find its size
				rc = new RECT();
				GetWindowRect(hwndCancel, ref rc);

				point = new POINT();
				point.X = rc.Left;
				point.Y = rc.Bottom;
				ScreenToClient(hWndParent, ref point);

				POINT point2 = new POINT();
				point2.X = rc.Right;
				point2.Y = rc.Top;
				ScreenToClient(hWndParent, ref point2);

				// create the actual checkbox
				int hwndCheck = CreateWindowEx(0, "BUTTON", "",
					BS_AUTOCHECKBOX | WS_CHILD | WS_VISIBLE,
					point.X, (point.Y + 3), 30, 30, hWndParent,
					0, 0, 0);

				// The handles are kept so WM_DESTROY can remove the windows. A value of 0 means
				// the window was never created.
				this.m_LabelHandle = hwndLabel;
				this.m_CheckHandle = hwndCheck;
			}
			break;
			#endregion
			// Destroy
			#region WM_DESTROY
			case WM_DESTROY:
				// nuke the checkbox and label
				if (this.m_CheckHandle != 0)
				{
					DestroyWindow(this.m_CheckHandle);
				}
				if (this.m_LabelHandle != 0)
				{
					DestroyWindow(this.m_LabelHandle);
				}
				break;
			#endregion
			case WM_NOTIFY:
				break;
		}

		// Returning 0 lets the default dialog procedure handle every message as well.
		return 0;
	}

	/// <summary>
	/// ShowDialog calls GetSaveFileName in commdlg32.dll to show the dialog
	/// box
	/// </summary>
	/// <returns>The result of the dialog</returns>
	/// <remarks>
	/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/comdlg32/hh/comdlg32/commdlg_2sue.asp
	/// </remarks>
	public DialogResult ShowDialog()
	{
		OPENFILENAME ofn = new OPENFILENAME();
		ofn.lStructSize = Marshal.SizeOf(ofn);
		// The filter uses '|' between description and pattern, but the native dialog wants NUL
		// separators and a double NUL at the end. The marshaller adds one terminator after the
		// appended '\0'. For example, "Text|*.txt" becomes "Text\0*.txt\0\0".
		ofn.lpstrFilter = this.Filter.Replace('|', '\0') + '\0';
		// CBS_HASSTRINGS is used here only for its value 0x200, so the file buffer gets 512 spaces
		// after the initial name. That padding is the room the dialog has to write the chosen
		// path.
		ofn.lpstrFile = m_FileName + new string(' ', CBS_HASSTRINGS);
		// nMaxFile is a count of characters and covers the name plus the padding, so it must be
		// computed after lpstrFile is set.
		ofn.nMaxFile = ofn.lpstrFile.Length;
		ofn.lpstrFileTitle = Path.GetFileName(m_FileName) + new string(' ', CBS_HASSTRINGS);
		ofn.nMaxFileTitle = ofn.lpstrFileTitle.Length;
		ofn.lpstrTitle = "Save file as";
		ofn.lpstrDefExt = this.m_DefaultExt;
		// This must be called while a form of this application is active, because Form.ActiveForm
		// is null otherwise.
		ofn.hwndOwner = Form.ActiveForm.Handle;
		// The hook reads this screen in WM_INITDIALOG to centre the dialog, so it has to be set
		// before GetSaveFileName runs.
		this.m_ActiveScreen = Screen.FromControl(Form.ActiveForm);


		// adding Flags
		ofn.Flags = OFN_EXPLORER | OFN_ENABLEHOOK |
			OFN_PATHMUSTEXIST | OFN_HIDEREADONLY |
			OFN_NOTESTFILECREATE | OFN_OVERWRITEPROMPT;

		// The hook is only called from inside the synchronous GetSaveFileName call. OFN_ENABLEHOOK
		// in Flags is what makes the dialog use it.
		ofn.lpfnHook = new OFNHookProcDelegate(this.HookProc);

		// On 95/98/ME the struct sizeof is different
		if( Environment.OSVersion.Platform != PlatformID.Win32NT )
		{
			// The 12 bytes are the three trailing 4-byte fields pvReserved, dwReserved and
			// FlagsEx.
			ofn.lStructSize = ofn.lStructSize - 12;
		}

		if( GetSaveFileName(ref ofn) == false )
		{
			int error = CommDlgExtendedError();

			// A false return with extended error 0 means the user closed or cancelled the dialog.
			// Any other code is a real failure and is thrown.
			if( error == 0 )
			{
				return DialogResult.Cancel;
			}

			throw new ApplicationException("Couldn't show file open dialog - "
				+ error.ToString());
		}
    
		this.m_FileName = ofn.lpstrFile;
		
		return DialogResult.OK;
	}
}
