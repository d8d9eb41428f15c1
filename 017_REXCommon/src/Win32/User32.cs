/*
 * The user32.dll functions, structures and constants the framework calls. Each public function
 * wraps its import: where user32 is missing (Mono on Linux) or lacks the entry point, it returns
 * a neutral answer instead of throwing, so a form that uses them keeps working; after the first
 * DllNotFoundException the library is not tried again. The hook functions are left unwrapped for
 * LocalWindowsHook, which guards its own calls.
 */
namespace Win32
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public static class User32
    {
        /// <summary>
        /// Set once user32.dll has failed to load; the wrappers then answer without trying it.
        /// </summary>
        static bool Missing;

        public enum HookType
        {
            WH_GETMESSAGE = 3
        }

        [Flags]
        public enum RedrawWindowFlags : uint
        {
            RDW_INVALIDATE = 0x0001,
            RDW_ALLCHILDREN = 0x0080,
            RDW_UPDATENOW = 0x0100
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// A queued message; the field names are the ones FormHook reads by their offsets.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MSG
        {
            public IntPtr hwnd;
            public uint Msg;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public int ptX;
            public int ptY;
        }

        /// <summary>
        /// SetWindowPos's hWndInsertAfter that puts the window at the bottom of the z-order.
        /// </summary>
        public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);

        internal delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns false when user32 is not there.
        /// </summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            return Call(() => NativeSetForegroundWindow(hWnd), false);
        }

        /// <summary>
        /// Returns false when user32 is not there.
        /// </summary>
        public static bool RedrawWindow(IntPtr hWnd, ref RECT lprcUpdate, IntPtr hrgnUpdate, uint flags)
        {
            RECT update = lprcUpdate;
            return Call(() => NativeRedrawWindow(hWnd, ref update, hrgnUpdate, flags), false);
        }

        /// <summary>
        /// Without user32, a handle is a window when it is the handle of a live control.
        /// </summary>
        public static bool IsWindow(IntPtr hWnd)
        {
            return Call(() => NativeIsWindow(hWnd), Control.FromHandle(hWnd) != null);
        }

        /// <summary>
        /// Nonzero when the message was processed; 0 when user32 is not there.
        /// </summary>
        public static int IsDialogMessage(IntPtr hDlg, IntPtr lpMsg)
        {
            return Call(() => NativeIsDialogMessage(hDlg, lpMsg), 0);
        }

        /// <summary>
        /// Returns false when user32 is not there.
        /// </summary>
        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
        {
            return Call(() => NativeSetWindowPos(hWnd, hWndInsertAfter, X, Y, cx, cy, uFlags), false);
        }

        static T Call<T>(Func<T> call, T fallback)
        {
            if (Missing)
                return fallback;
            try
            {
                return call();
            }
            catch (DllNotFoundException)
            {
                Missing = true;
                return fallback;
            }
            catch (EntryPointNotFoundException)
            {
                return fallback;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool NativeSetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "RedrawWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool NativeRedrawWindow(IntPtr hWnd, ref RECT lprcUpdate, IntPtr hrgnUpdate, uint flags);

        [DllImport("user32.dll", EntryPoint = "IsWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool NativeIsWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "IsDialogMessageW")]
        static extern int NativeIsDialogMessage(IntPtr hDlg, IntPtr lpMsg);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool NativeSetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// Thread hooks pass IntPtr.Zero as hMod and the thread's id as dwThreadId.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowsHookExW")]
        internal static extern IntPtr SetWindowsHookEx(HookType idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll")]
        internal static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool UnhookWindowsHookEx(IntPtr hhk);
    }
}
