/*
 * Shows one button per test of the current combined protocol and keeps those buttons in step with
 * events from MainLogic and CombinedLogic. Assigning MainLogic subscribes every handler, so the
 * control does nothing until that setter runs. A protocol change or hardware connection rebuilds
 * the buttons, while ear-side, data, current-test and running events only update the existing
 * buttons. Clicks on test buttons and on the start, save and print buttons call back into the
 * logic objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Logic;
using ZALNERO.Titan.SuiteData;
using ZALNERO.Titan.SuiteControls;
using Panel = ZenveNo.UI.Panel;

namespace ZALNERO.Titan.Suite.UI.CombinedProtocols
{
	public partial class CombinedOverlayControl : UserControl
	{
		private MainLogic mainLogic;
		private CombinedLogic combinedLogic;

		public CombinedOverlayControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Write-only. It must be set before any event can reach the control, because the handlers
		/// read mainLogic and combinedLogic.
		/// </summary>
		public MainLogic MainLogic
		{
			set
			{
				mainLogic = value;
				mainLogic.HardwareConnected += OnCurrentProtocolChanged;
				mainLogic.EarSideChanged += OnEarSideChanged;

				// The combined logic comes from the main logic. It is not injected separately.
				combinedLogic = mainLogic.CombinedLogic;
				combinedLogic.CurrentProtocolChanged += OnCurrentProtocolChanged;
				combinedLogic.DataChanged += OnDataChanged;
				combinedLogic.OverlayVisibleChanged += OnOverlayVisibleChanged;
				combinedLogic.CombinedModeChanged += OnCombinedModeChanged;
				combinedLogic.CurrentTestChanged += OnCurrentTestChanged;
				combinedLogic.RunningChanged += OnRunningChanged;
			}
		}

		/// <summary>
		/// Also handles HardwareConnected, so licensing is checked again after hardware connects.
		/// </summary>
		private void OnCurrentProtocolChanged()
		{
			// Clearing first means a null protocol leaves an empty list.
			testPanel.Controls.Clear();
			var combinedProtocol = combinedLogic.CurrentProtocol;
			if (combinedProtocol == null)
			{
				return;
			}
			var y = 0;
			// The query is lazy, so each TestButton reads y only when the foreach pulls it, after
			// the previous iteration's increment. With 30-pixel buttons, for example, the tops
			// land at 0, 33 and 66.
			foreach (var panel in from test in combinedProtocol.Tests 
			let isLicensed = test.Module != null && mainLogic.IsLicensed(test.Module.ModuleId) 
			let hasChecked = isLicensed 
			let color = GetEarColor() 
			select new TestButton
			{
				Text = test.Name,
				Tag = test,
				Location = new Point(0, y),
				Enabled = isLicensed,
				Checked = hasChecked,
				BackColor = color
			})
			{
				panel.Click += OnTestButtonClick;
				panel.CheckedStateChanged += OnTestButtonCheckedChanged;
				testPanel.Controls.Add(panel);
				y += panel.Height + 3;
			}
		}

		private Color GetEarColor()
		{
			// Every side other than Left is shown in red.
			return mainLogic.EarSide != Side.Left ? Colors.Red : Colors.Blue;
		}

		private void OnEarSideChanged(Side earSide)
		{
			var color = GetEarColor();
			foreach (var button in GetTestButtons())
			{
				button.BackColor = color;
			}
		}

		private void OnDataChanged()
		{
			foreach (var button in GetTestButtons())
			{
				// The direct cast relies on each button's Tag being the Test assigned when the
				// buttons were built.
				button.HasDataChecked = ((Test)button.Tag).HasData();
			}
		}

		private IEnumerable<TestButton> GetTestButtons()
		{
			return testPanel.Controls.OfType<TestButton>();
		}

		private void OnOverlayClosed(object sender, EventArgs e)
		{
			combinedLogic.IsCombinedMode = false;
		}

		/// <summary>
		/// One button both starts and stops. OnRunningChanged swaps its caption.
		/// </summary>
		private void OnStart(object sender, EventArgs e)
		{
			if (combinedLogic.Running)
			{
				combinedLogic.Stop();
				return;
			}
			combinedLogic.StartCombinedProtocol();
		}

		private void OnSave(object sender, EventArgs e)
		{
			combinedLogic.SaveSession();
		}

		private void TestListControl_Load(object sender, EventArgs e)
		{
			BackColor = Color.Transparent;
		}

		private void OnTestButtonCheckedChanged(object sender, EventArgs eventArgs)
		{
		}

		private void OnTestButtonClick(object sender, EventArgs eventArgs)
		{
			var button = sender as TestButton;
			if (button == null)
			{
				return;
			}
			var test = button.Tag as Test;
			if (test == null)
			{
				return;
			}
			// The module is switched before the test, so listeners of CurrentTest see the matching
			// module.
			mainLogic.CurrentModule = test.Module;
			combinedLogic.CurrentTest = test;
		}

		private void OnOverlayVisibleChanged()
		{
			// Logic events may arrive on another thread. BeginInvoke queues this handler onto the
			// UI thread and returns at once.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(() => OnOverlayVisibleChanged()));
				return;
			}
			Visible = combinedLogic.IsOverlayVisible;
		}

		private void OnCombinedModeChanged()
		{
			testPanel.Enabled = combinedLogic.IsCombinedMode;
			printButton.Enabled = combinedLogic.IsCombinedMode;
		}

		private void OnCurrentTestChanged()
		{
			var currentTest = combinedLogic.CurrentTest;
			foreach (var button in GetTestButtons())
			{
				var test = button.Tag as Test;
				button.Active = currentTest == test;
				// HasDataChecked is refreshed here as well, because data can change when the
				// current test changes.
				button.HasDataChecked = test != null && test.HasData();
			}
		}

		private void OnRunningChanged()
		{
			startButton.Text = combinedLogic.Running ? Properties.Resources.ButtonStop : Properties.Resources.ButtonStart;
			// Reuses the current-test refresh so Active and data marks update when a run starts or
			// stops.
			OnCurrentTestChanged();
		}

		private void OnPrint(object sender, EventArgs e)
		{
			// Prints with the current protocol's template.
			mainLogic.Print(PrintMode.Printer, combinedLogic.CurrentProtocol.PrintTempletId);
		}
	}
}
