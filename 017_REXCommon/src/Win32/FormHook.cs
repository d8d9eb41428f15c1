/*
 * Gives a form shown modelessly inside a host dialog-style keyboard handling. When the form is
 * shown non-modally, it installs a thread message hook and passes keyboard messages to
 * IsDialogMessage, so Tab and similar keys move focus between controls. Enter and Escape are
 * turned into clicks on AcceptButton and CancelButton. It also reorders child windows so that
 * Win32 navigation follows TabIndex. The hook is installed on Shown and removed on FormClosed, and
 * Update must be called again whenever the tab order changes.
 */
namespace Win32
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    public class FormHook
    {
        Form FormRef;
        LocalWindowsHook HookRef;
        /// <summary>
        /// Container types, and their subclasses, whose windows FixWin32TabOrder never repositions;
        /// their children are still visited.
        /// </summary>
        static Type[] TypesFilter = new Type[] { typeof(SplitterPanel), typeof(ToolStripContainer), typeof(ToolStripContentPanel) };
        /// <summary>
        /// Key codes kept away from IsDialogMessage: Enter and Escape click the form's buttons, and
        /// arrow keys pass through unchanged.
        /// </summary>
        List<int> KeysFilter;

        public FormHook(Form form)
        {
            FormRef = form;
            FormRef.Shown += new EventHandler(FormRef_Shown);
            FormRef.FormClosed += new FormClosedEventHandler(FormRef_FormClosed);
            KeysFilter = new List<int>();
            KeysFilter.Add((int)System.Windows.Forms.Keys.Down);
            KeysFilter.Add((int)System.Windows.Forms.Keys.Up);
            KeysFilter.Add((int)System.Windows.Forms.Keys.Enter);
            KeysFilter.Add((int)System.Windows.Forms.Keys.Escape);
            KeysFilter.Add((int)System.Windows.Forms.Keys.Left);
            KeysFilter.Add((int)System.Windows.Forms.Keys.Right);
        }

        /// <summary>
        /// Updates form tab orders.
        /// Should be called each time the tab order of the form is changed.
        /// </summary>
        public void Update()
        {
            // Modal forms are skipped, matching Shown, which installs the hook only for modeless
            // display.
            if (!FormRef.Modal)
                FixWin32TabOrder(FormRef.Controls);
        }

        public void Update(Control.ControlCollection containerControls)
        {
            if (!FormRef.Modal)
                FixWin32TabOrder(containerControls);
        }


        void FormRef_FormClosed(object sender, FormClosedEventArgs e)
        {
            // HookRef stays null when the form was shown modally, so there is nothing to
            // uninstall.
            if (HookRef == null)
                return;
            HookRef.Uninstall();
            HookRef.HookInvoked -= HookRef_HookInvoked;
        }

        void FormRef_Shown(object sender, EventArgs e)
        {
            if (!FormRef.Modal)
            {
                // WH_GETMESSAGE sees every message this thread pulls from its queue, including
                // those of the host's own message loop.
                HookRef = new LocalWindowsHook(User32.HookType.WH_GETMESSAGE);
                HookRef.Install();
                HookRef.HookInvoked += HookRef_HookInvoked;
                FixWin32TabOrder(FormRef.Controls);
            }
        }

        public void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                default:
                    {
                        break;
                    }
            }
        }

        void HookRef_HookInvoked(object sender, LocalWindowsHook.HookEventArgs e)
        {
            // A negative code means the hook must not process the message; wParam 1 (PM_REMOVE)
            // limits handling to messages actually removed from the queue, not ones only peeked
            // at.
            if (e.HookCode >= 0 && new IntPtr(1) == e.wParam)
            {
                // lParam points to the queued MSG structure, so its fields are read and written in
                // place by their marshalled offsets.
                uint Msg = (uint)Marshal.ReadInt32(e.lParam, (int)Marshal.OffsetOf(typeof(User32.MSG), "Msg"));
                uint wParam = (uint)Marshal.ReadInt32(e.lParam, (int)Marshal.OffsetOf(typeof(User32.MSG), "wParam"));

                // 0x100 to 0x109 is the keyboard message range, from WM_KEYDOWN through
                // WM_UNICHAR.
                if (Msg >= 0x100 && Msg <= 0x109)
                {
                    if (!KeysFilter.Contains((int)wParam))
                    {
                        if (User32.IsDialogMessage(FormRef.Handle, e.lParam) != 0)
                        {
                            // Once IsDialogMessage has handled the message, Msg is zeroed to
                            // WM_NULL so the loop that retrieved it dispatches nothing a second
                            // time.
                            Marshal.WriteInt32(e.lParam, (int)Marshal.OffsetOf(typeof(User32.MSG), "Msg"), 0);
                            Marshal.WriteInt32(e.lParam, (int)Marshal.OffsetOf(typeof(User32.MSG), "wParam"), 0);
                            Marshal.WriteInt32(e.lParam, (int)Marshal.OffsetOf(typeof(User32.MSG), "lParam"), 0);
                        }
                    }
                    else if (Msg == 0x100 && IsFormWindow(Marshal.ReadIntPtr(e.lParam, 0)))
                    {
                        // wParam holds the key code, so it is compared with Keys values directly,
                        // for example 27 for Escape.
                        if (wParam == (int)System.Windows.Forms.Keys.Escape)
                        {
                            if (FormRef != null && FormRef.CancelButton != null)   //Clicking on the CancelButton..!
                                FormRef.CancelButton.PerformClick();
                        }
                        else if (wParam == (int)System.Windows.Forms.Keys.Enter)
                        {
                            if (FormRef != null && FormRef.AcceptButton != null)
                                FormRef.AcceptButton.PerformClick();
                        }
                    }
                }
            }
        }

        bool IsFormWindow(IntPtr hwnd)
        {
            Control target = Control.FromChildHandle(hwnd);
            return target != null && (target == FormRef || FormRef.Contains(target));
        }

        static bool IsFilteredType(Control c)
        {
            foreach (Type t in TypesFilter)
            {
                // IsSubclassOf is false for the type itself, so an exact match is checked as well.
                if (c.GetType().IsSubclassOf(t) || c.GetType().Equals(t))
                    return true;
            }
            return false;
        }

        static void FixWin32TabOrder(Control.ControlCollection containerControls)
        {
            // Keyed by TabIndex, the dictionary iterates in ascending tab order; when two siblings
            // share a TabIndex, only the first is kept, and the later one is neither moved nor
            // recursed into.
            SortedDictionary<int, Control> SortedControls = new SortedDictionary<int, Control>();

            foreach (Control control in containerControls)
            {
                if (!SortedControls.ContainsKey(control.TabIndex))
                    SortedControls.Add(control.TabIndex, control);
            }

            foreach (KeyValuePair<int, Control> ControlItem in SortedControls)
            {
                Control CurrentControl = ControlItem.Value;

                // A NotSupportedException from one control is swallowed, so the remaining siblings
                // and their children are still processed.
                try
                {
                    if (CurrentControl.TabStop || CurrentControl is GroupBox || CurrentControl is Panel)
                    {
                        // Each control in turn is sent to the bottom of the z-order, so the final
                        // order matches TabIndex: siblings with TabIndex 2, 0, 1 are moved as 0,
                        // then 1, then 2, leaving z-order 0, 1, 2, which is the order dialog
                        // navigation walks.
                        if (!IsFilteredType(CurrentControl))
                            User32.SetWindowPos(CurrentControl.Handle,
                                                User32.HWND_BOTTOM,
                                                0, 0, 0, 0,
                                                0x041B);	// SWP_NOSIZE | SWP_NOMOVE | SWP_NOREDRAW | SWP_NOACTIVATE | SWP_NOSENDCHANGING
                    }
                }
                catch (NotSupportedException) { /* Do Nothing..! */ }

                // Recurses so that nested containers get the same ordering among their own
                // children.
                FixWin32TabOrder(CurrentControl.Controls);
            }
        }
    }
}
