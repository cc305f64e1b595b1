/*
 * Hosts a module's Windows Forms UI on its own STA thread. Initialize must come first, because it
 * stores the shell and database that the inner module later receives. Activate starts the UI
 * thread if needed, blocks until the form has loaded, and then marshals Activate, Deactivate and
 * Finalizer calls onto the UI thread through Invoke. When the message loop ends, the form and
 * module references are cleared, so the next Activate builds them again.
 */
using System;
using ZenveNo.MIA2.Shell;
using ZenveNo.MIA2;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Drawing;
using ZenveNo.Remoting;

namespace ZenveNo.MiaDatabase
{
	public abstract class ThreadedModule : EternalMarshalByRefObject, IModule
	{
		#region IModule Members

		public abstract bool ModuleEnabled { get; }
		public abstract string HardwareName { get; }
		public abstract string ModuleName { get; }
		public abstract Bitmap Icon { get; }


		private Form mainForm;
		private IModule mainModule;
		private IShell shell;
		private IMia database;

		public void Initialize(IShell shell, IMia database)
		{
			this.shell = shell;
			this.database = database;

			database.RegisterModule(this.HardwareName, this.ModuleName, this.ModuleName, this.Icon);
		}

		private bool initilized = false;
		private Thread formThread = null;
		public void Finalizer()
		{
			if (this.initilized)
			{
				if (this.mainForm != null)
				{
					// Runs the inner module's Finalizer on the UI thread and then waits for that
					// thread to end.
					this.mainForm.Invoke(new System.CrossAppDomainDelegate(this.mainModule.Finalizer));
					this.formThread.Join();
				}
				this.formThread = null;
				this.initilized = false;
			}
		}

		public void Activate()
		{
			// Sets the working directory to the module assembly's folder before the UI starts.
			Environment.CurrentDirectory = Path.GetDirectoryName(this.GetType().Assembly.Location);

			if (!this.initilized || this.mainForm == null)
			{
				// The event is reset before the thread starts, so WaitOne waits for this new
				// form's Load rather than an earlier one.
				this.uiCreated.Reset();
				formThread = new Thread(new ThreadStart(this.ModuleThread));
				this.formThread.Name = this.ModuleName + " UI Thread";
				this.formThread.SetApartmentState(System.Threading.ApartmentState.STA);
				formThread.Start();
				this.uiCreated.WaitOne();
				this.initilized = true;
			}

			this.mainForm.Invoke(new CrossAppDomainDelegate(this.mainModule.Activate));
		}

		public void Deactivate()
		{
			if (this.mainForm != null)
				this.mainForm.Invoke(new CrossAppDomainDelegate(this.mainModule.Deactivate));
		}

		#endregion

		private ManualResetEvent uiCreated = new ManualResetEvent(false);

		protected abstract System.Windows.Forms.Form CreateForm();
		protected abstract IModule GetModule();

		private void ModuleThread()
		{
			try
			{
				this.mainForm = this.CreateForm();
				this.mainModule = this.GetModule();
				this.mainModule.Initialize(this.shell, this.database);
				// The event is signalled only once the form has loaded, which guarantees mainForm
				// and mainModule are set before Activate calls Invoke on them.
				this.mainForm.Load += delegate
				{
					uiCreated.Set();
				};
				Application.Run(this.mainForm);
				ZenveNo.Logic.Tools.AutoDispose.Cleanup();
			}
			finally
			{
				// Clearing these after the loop exits makes the next Activate start a new UI
				// thread.
				this.mainForm = null;
				this.mainModule = null;
			}
		}
	}
}
