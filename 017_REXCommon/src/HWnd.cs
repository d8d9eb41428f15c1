/*
 * Wraps a raw window handle so it can be passed wherever WinForms expects an IWin32Window,
 * converts back to IntPtr implicitly, and reads the window's class name through the user32
 * GetClassName call.
 */
namespace REX.Common
{
	using System;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;

	public struct HWnd : IWin32Window
	{
		private IntPtr m_Handle;

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder lpClassName, int nMaxCount);

		public HWnd(IntPtr handle)
		{
			m_Handle = handle;
		}

		public string GetClassName()
		{
			System.Text.StringBuilder className = new System.Text.StringBuilder(256);
			int length = HWnd.GetClassName(m_Handle, className, 256);
			// GetClassName returns the number of characters it copied, or zero on failure, so only
			// that prefix of the 256-character buffer is returned and a failed call gives an empty
			// string.
			return className.ToString(0, length);
		}

		public IntPtr Handle
		{
			get { return m_Handle; }
		}

		public static implicit operator System.IntPtr(HWnd hwnd)
		{
			return hwnd.Handle;
		}
	}
}
