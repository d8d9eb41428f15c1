/*
 * A Windows hook on the calling thread only. Install sets it, Uninstall removes it, and while it
 * is set every call of the hook raises HookInvoked with the hook's code, wParam and lParam before
 * the call is passed on to the next hook. Where user32 or kernel32 is missing (Mono on Linux)
 * Install leaves the hook unset and HookInvoked is never raised, so a form that uses it keeps
 * working without it.
 */
namespace Win32
{
    using System;
    using System.Runtime.InteropServices;

    public class LocalWindowsHook
    {
        /// <summary>
        /// One call of the hook; what wParam and lParam hold depends on the hook type.
        /// </summary>
        public class HookEventArgs : EventArgs
        {
            public HookEventArgs(int hookCode, IntPtr wParam, IntPtr lParam)
            {
                HookCode = hookCode;
                this.wParam = wParam;
                this.lParam = lParam;
            }

            /// <summary>
            /// A negative code means the hook must leave the message alone.
            /// </summary>
            public int HookCode { get; private set; }
            public IntPtr wParam { get; private set; }
            public IntPtr lParam { get; private set; }
        }

        readonly User32.HookType HookTypeVal;
        /// <summary>
        /// Held for as long as the hook lives, so that the collector does not free the delegate
        /// native code calls back.
        /// </summary>
        readonly User32.HookProc HookProcRef;
        IntPtr HookHandle = IntPtr.Zero;

        public LocalWindowsHook(User32.HookType hookType)
        {
            HookTypeVal = hookType;
            HookProcRef = CoreHookProc;
        }

        public event EventHandler<HookEventArgs> HookInvoked;

        /// <summary>
        /// Sets the hook on the calling thread; does nothing when it is set already, and leaves it
        /// unset when the system libraries are missing.
        /// </summary>
        public void Install()
        {
            if (HookHandle != IntPtr.Zero)
                return;
            try
            {
                HookHandle = User32.SetWindowsHookEx(HookTypeVal, HookProcRef, IntPtr.Zero, GetCurrentThreadId());
            }
            catch (DllNotFoundException)
            {
                HookHandle = IntPtr.Zero;
            }
            catch (EntryPointNotFoundException)
            {
                HookHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Removes the hook; does nothing when it is not set.
        /// </summary>
        public void Uninstall()
        {
            if (HookHandle == IntPtr.Zero)
                return;
            User32.UnhookWindowsHookEx(HookHandle);
            HookHandle = IntPtr.Zero;
        }

        IntPtr CoreHookProc(int code, IntPtr wParam, IntPtr lParam)
        {
            EventHandler<HookEventArgs> handler = HookInvoked;
            if (handler != null)
                handler(this, new HookEventArgs(code, wParam, lParam));
            return User32.CallNextHookEx(HookHandle, code, wParam, lParam);
        }

        [DllImport("kernel32.dll")]
        static extern uint GetCurrentThreadId();
    }
}
