/*
 * Start launches a new thread that asks the WebBrowser in WB to navigate to URL, so both fields
 * must be set first.
 */
using System.Windows.Forms;
using System.Threading;

namespace REX.Common
{
    public class REXWebBrowser
    {
        #region Variables
        public WebBrowser WB = null;
        public string URL;
        public Thread ThreadRef;
        #endregion

        #region Methods
        public void Start()
        {
            ThreadStart starter = new ThreadStart(StartThread);
            this.ThreadRef = new Thread(starter);
            this.ThreadRef.Start();
        }
        public void StartThread()
        {
            // From another thread, Navigate is queued to the control's thread with BeginInvoke,
            // and the call does not wait for it.
            if (this.WB.InvokeRequired)
                this.WB.BeginInvoke(new MethodInvoker(delegate { this.WB.Navigate(this.URL); }));
            else
                this.WB.Navigate(this.URL);
        }
        #endregion
    }
}
