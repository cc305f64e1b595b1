using System;
using System.ComponentModel;
using System.Threading;

namespace ZenveNo.Components
{
    /// <summary>
    /// A background worker whose DoWork runs on a thread of its own in a single-threaded
    /// apartment (for work that uses COM or Windows Forms objects); RunWorkerCompleted is raised
    /// on the thread that started the work, like BackgroundWorker's.
    /// </summary>
    public class STABackgroundWorker : Component
    {
        public event DoWorkEventHandler DoWork;

        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        /// <summary>
        /// True from RunWorkerAsync until DoWork has returned.
        /// </summary>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// Starts DoWork on a new STA thread.
        /// </summary>
        public void RunWorkerAsync()
        {
            IsBusy = true;
            AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
            Thread thread = new Thread(delegate()
            {
                DoWorkEventArgs doWorkArgs = new DoWorkEventArgs(null);
                Exception error = null;
                try
                {
                    DoWorkEventHandler doWork = DoWork;
                    if (doWork != null)
                    {
                        doWork(this, doWorkArgs);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                RunWorkerCompletedEventArgs completedArgs = new RunWorkerCompletedEventArgs(
                    error == null && !doWorkArgs.Cancel ? doWorkArgs.Result : null, error, doWorkArgs.Cancel);
                IsBusy = false;
                operation.PostOperationCompleted(delegate(object state)
                {
                    RunWorkerCompletedEventHandler completed = RunWorkerCompleted;
                    if (completed != null)
                    {
                        completed(this, (RunWorkerCompletedEventArgs)state);
                    }
                }, completedArgs);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
