/*
 * Base for background workers. Start creates a fresh CancellationTokenSource and runs ThreadWork
 * on a background thread. Stop cancels that token. ToTarget raises events on the target's thread.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace God
{
    /// <summary>
    /// 后台线程的基类，事件在 target 的线程上触发
    /// </summary>
    public abstract class ThreadBase
    {
        private ISynchronizeInvoke target;
        protected CancellationTokenSource cts;
        protected object m_action;

        public ThreadBase(ISynchronizeInvoke target)
        {
            this.target = target;
        }

        protected abstract void ThreadWork();

        public void Start()
        {
            cts = new CancellationTokenSource();
            // Being a background thread, the worker does not keep the process alive after the
            // window closes.
            new Thread(ThreadWork) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            // This only signals the token. ThreadWork ends only where it checks cts itself.
            cts.Cancel();
        }

        protected void ToTarget(EventHandler handler, object sender, EventArgs e)
        {
            if (handler == null)
                return;
            // Invoke blocks the worker until the handler has run on the target's thread.
            if (target.InvokeRequired)
                target.Invoke(handler, new object[] { sender, e });
            else
                handler(sender, e);
        }
    }
}
