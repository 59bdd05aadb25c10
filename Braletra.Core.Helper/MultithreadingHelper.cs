using System;
using System.Windows.Forms;

namespace Braletra.Core.Helper
{
    /// <summary>
    /// Static helpers that read a form through the thread that owns it.
    /// </summary>
    public class MultithreadingHelper
    {
        private delegate IntPtr GetWindowHandleDelegate(Form frm);
        private delegate Form GetWindowDelegate(Form frm);

        /// <summary>
        /// gets the handle of the window and handles problems with being called from another thread
        /// </summary>
        /// <param name="frm"></param>
        /// <returns></returns>
        public static IntPtr GetThreadSafeWindowHandle(Form frm)
        {
            // A null form yields IntPtr.Zero; otherwise Handle is read on the thread that owns the
            // form.
            if (frm != null)
            {
                if (frm.InvokeRequired == true)
                {
                    return (IntPtr)frm.Invoke(new GetWindowHandleDelegate(GetWindowHandle), frm);
                }
                else
                    return GetWindowHandle(frm);
            }

            return IntPtr.Zero;
        }

        private static IntPtr GetWindowHandle(Form frm)
        {
            if (frm == null)
                return IntPtr.Zero;

            return frm.Handle;
        }


        /// <summary>
        /// gets the object of the given window and handles problems with being called from another thread
        /// </summary>
        /// <param name="frm"></param>
        /// <returns></returns>
        public static Form GetThreadSafeWindow(Form frm)
        {
            if (frm != null)
            {
                if (frm.InvokeRequired == true)
                {
                    // GetWindow returns its argument unchanged, so the result is frm itself; only
                    // the call goes through the owning thread.
                    return (Form)frm.Invoke(new GetWindowDelegate(GetWindow), frm);
                }
                else
                    return GetWindow(frm);
            }

            // Null in, null out.
            return null;
        }

        private static Form GetWindow(Form frm)
        {
            return frm;
        }

    }
}
