/*
 * Shows a list of sessions in two views inside a collapsible group box: a tall list (sessionList1)
 * when expanded and a drop-down (comboBox1) when collapsed, with only one visible at a time.
 * Selection and check state are copied between the two views. Guard flags stop a handler from
 * running again when it sets a value on the other view. Getters read whichever view is visible.
 * Height changes go through Expand(int) and EvaluateExpand, which choose the state from a
 * threshold. The divider only forwards mouse events as DragMouse* events, so the host does the
 * resizing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ZenveNo.UI;

namespace ZALNERO.Titan.SuiteControls
{
	public partial class SessionListControl : UserControl
	{
		#region Declarations

		/// <summary>
		/// Height of the collapsed control; the constructor starts at it and Expand(int) never goes
		/// below it.
		/// </summary>
		public const int  CollapsedSize = 46;

		/// <summary>
		/// Dead band for EvaluateExpand: at ExpandedHeight 61 (46 + 15) neither branch runs, so the
		/// current state is kept.
		/// </summary>
		private const int Marginal = 15;
		/// <summary>
		/// True from the constructor until Load, so group box toggles raised during setup are
		/// ignored.
		/// </summary>
		private bool initializing;
		private bool enableCheckboxes = true;
		private bool enableResize = true;
		private bool enableMultiCheck = true;
		/// <summary>
		/// Set while this code writes Checked on items, because each write raises CheckedChanged
		/// back into sessionList_CheckedChanged.
		/// </summary>
		private bool sessionlistChanging;
		/// <summary>
		/// Set while this code changes Minimized itself, so menuGroupBox_Collapsed/Expanded do not
		/// react a second time.
		/// </summary>
		private bool ignoreExpandEvents;
		private bool ignoreResize;
		/// <summary>
		/// Set while one view's index is copied to the other, since that raises
		/// SelectedIndexChanged back into the same handler.
		/// </summary>
		private bool ignoreSelectedIndexChange;

		#endregion Declarations

		#region Events

		public event EventHandler SelectedIndexChanged;
		public event EventHandler CheckedChanged;
		public event EventHandler DragMouseDown;
		public event EventHandler DragMouseUp;
		public event EventHandler DragMouseMove;
		public event EventHandler Collapsed;
		public event EventHandler Expanded;

		#endregion Events

		#region Properties

		public bool EnableCheckboxes
		{
			get { return enableCheckboxes; }
			set { enableCheckboxes = value; }
		}

		public bool EnableMultiCheck
		{
			get { return enableMultiCheck; }
			set
			{
				enableMultiCheck = value;
				comboBox1.EnableMultiCheck = value;
			}
		}

		/// <summary>
		/// Hides the base setter, so code that holds this type can change the height only through
		/// Expand(int).
		/// </summary>
		public new int Height
		{
			get { return base.Height; }
			private set { base.Height = value; }
		}

		public bool EnableResize
		{
			get { return enableResize; }
			// True shows the list and divider and lets the group box toggle; false locks the
			// control to the drop-down.
			set 
			{ 
				enableResize = value; 
				pictureBoxDevider.Visible = enableResize;
				comboBox1.Visible = !enableResize;
				sessionList1.Visible = enableResize; 
				menuGroupBox.CanToggle = enableResize;

				if (enableResize)
					sessionList1.BringToFront();
				else comboBox1.BringToFront();
			}
		}

		public int ExpandedHeight
		{
			get { return menuGroupBox.ExpandedHeight; }
			set
			{
				// Ignored while resizing is disabled, so the group box keeps its height.
				if (enableResize)
					menuGroupBox.ExpandedHeight = value;
			}
		}

		public new bool Enabled
		{
			get { return menuGroupBox.Enabled; }
			set { menuGroupBox.Enabled = value; }
		}

		/// <summary>
		/// Sets both views without the range and equality checks that SelectedIndex does.
		/// </summary>
		public void SilentSetIndex(int index)
		{
			sessionList1.SelectedIndex = index;
			comboBox1.SelectedIndex = index;
		}

		public int SelectedIndex
		{
			get
			{
				return sessionList1.Visible ? sessionList1.SelectedIndex : comboBox1.SelectedIndex;
			}
			set
			{
				// Out-of-range values are dropped; with 3 items, 3 or -1 leave the selection as it
				// is.
				if (value < 0 || value > sessionList1.Items.Count - 1)
					return;

				// Skips only when both views already match, so a view that is out of step gets
				// aligned again.
				if (value == sessionList1.SelectedIndex && (value == comboBox1.SelectedIndex))
					return;

				sessionList1.SelectedIndex = value;
				comboBox1.SelectedIndex = value;
			}
		}

		#endregion Properties

		#region Constructors

		public SessionListControl()
		{
			initializing = true;
			InitializeComponent();
			
			Height = CollapsedSize;

			// The drop-down takes the list's bounds, so swapping views does not move anything.
			comboBox1.Location = sessionList1.Location;
			comboBox1.Size = sessionList1.Size;
			// The caption ends where the views begin.
			menuGroupBox.CaptionHeight = sessionList1.Top;

			// Applies the visibility and z-order rules to the controls that InitializeComponent
			// created.
			EnableResize = true;
		}

		#endregion Constructors

		#region Events

		private void SessionListControl_Load(object sender, EventArgs e)
		{
			initializing = false;
		}

		private void iconButtonCurrentSession_Click(object sender, EventArgs e)
		{
			// Keyboard clicks pass; mouse clicks go on only for the left button.
			if (e != null && e.GetType() == typeof(MouseEventArgs))
			{
				var args = (MouseEventArgs)e;
				if (args.Button != MouseButtons.Left)
					return;
			}

			// Goes back to entry 0, deselects every other list entry and unchecks the drop-down
			// entries from index 1.
			SelectedIndex = 0;
			sessionList1.Items[0].Selected = true;
			for (int i = 1; i < sessionList1.Items.Count; i++)
			{
				sessionList1.Items[i].Selected = false;
				((SessionListItem)comboBox1.Items[i]).Checked = false;
			}
		}

		private void sessionList_CheckedChanged(object sender, EventArgs e)
		{
			if (sessionlistChanging)
				return;

			sessionlistChanging = true;
			// The sender is the item, not the view; items whose Tag matches it as Int16 take its
			// Checked state, and with multi-check off every other item is unchecked.
			var sli = (SessionListItem)sender;

			foreach (SessionListItem item in sessionList1.Items)
			{
				if (Convert.ToInt16(item.Tag) == Convert.ToInt16(sli.Tag))
					item.Checked = sli.Checked;
				else if (!enableMultiCheck)
					item.Checked = false;
			}
		sessionlistChanging = false;
			if (CheckedChanged != null)
				CheckedChanged(sender, e);
		}

		private void sessionList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ignoreSelectedIndexChange)
				return;

			ignoreSelectedIndexChange = true;
			// The jump button is enabled only when an entry after index 0 is selected.
			if (sender.Equals(sessionList1))
			{
				iconButtonCurrentSession.Enabled = sessionList1.SelectedIndex > 0;
				comboBox1.SelectedIndex = sessionList1.SelectedIndex;
			}

			if (sender.Equals(comboBox1))
			{
				iconButtonCurrentSession.Enabled = comboBox1.SelectedIndex > 0;
				sessionList1.SelectedIndex = comboBox1.SelectedIndex;
			}
			ignoreSelectedIndexChange = false;

			// Any selection change unchecks drop-down entries from index 1, with the guard held so
			// their CheckedChanged is ignored.
			sessionlistChanging = true;
			for (int i = 1; i < sessionList1.Items.Count; i++)
				((SessionListItem)comboBox1.Items[i]).Checked = false;

		sessionlistChanging = false;
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Divider mouse events are only forwarded; MouseMove passes this control as sender, the
		/// others pass the picture box.
		/// </summary>
		private void pictureBoxDevider_MouseDown(object sender, MouseEventArgs e)
		{
			if (!enableResize)
				return;

			if (DragMouseDown != null)
				DragMouseDown(sender, e);
		}

		private void pictureBoxDevider_MouseUp(object sender, MouseEventArgs e)
		{
			if (!enableResize)
				return;

			if (DragMouseUp != null)
				DragMouseUp(sender, e);
		}

		private void pictureBoxDevider_MouseEnter(object sender, EventArgs e)
		{
			if (!enableResize)
				return;

			pictureBoxDevider.Cursor = Cursors.HSplit;
		}

		private void pictureBoxDevider_MouseLeave(object sender, EventArgs e)
		{
			if (!enableResize)
				return;

			pictureBoxDevider.Cursor = Cursors.Arrow;
		}

		private void pictureBoxDevider_MouseMove(object sender, MouseEventArgs e)
		{
			if (!enableResize)
				return;

			if (DragMouseMove != null)
				DragMouseMove(this, e);
		}

		private void menuGroupBox_Collapsed(MenuGroupBox x)
		{
			if (initializing || ignoreExpandEvents)
				return;

			// With ExpandedHeight 60 the collapse is ignored; at 61 or more the event is raised
			// and the drop-down replaces the list.
			if (menuGroupBox.ExpandedHeight < 56 + 5)
				return;

			if (Collapsed != null)
				Collapsed(this, null);

			comboBox1.Visible = true;
			sessionList1.Visible = false;
			comboBox1.BringToFront();
		}

		private void menuGroupBox_Expanded(MenuGroupBox x)
		{
			if (initializing || ignoreExpandEvents)
				return;

			if (Expanded != null)
				Expanded(this, null);

			comboBox1.Visible = false;
			sessionList1.Visible = true;
			sessionList1.BringToFront();
		}

		#endregion Events

		public bool GetItemEnable(int index)
		{
			// The drop-down item is fetched even when the list is visible, so index must be valid
			// in both views.
			SessionListItem sli = comboBox1.GetItem(index);
			if (sessionList1.Visible)
				sli = sessionList1.Items[index];
			return sli.Enable;
		}

		public void SetItemEnable(int index, bool enable)
		{
			// Indexes past the drop-down's last item are ignored.
			if (comboBox1.Items.Count - 1 < index)
				return;
			comboBox1.GetItem(index).Enable = enable;
			sessionList1.Items[index].Enable = enable;
		}

		public void SetItemCheck(int index, bool check)
		{
			if (comboBox1.Items.Count - 1 < index)
				return;

			// With checkboxes disabled, the call does nothing.
			if (enableCheckboxes)
			{
				comboBox1.GetItem(index).Checked = check;
				sessionList1.Items[index].Checked = check;
			}
		}

		public int GetItemCount()
		{
			return sessionList1.Visible ? sessionList1.Items.Count : comboBox1.Items.Count;
		}

		public List<SessionListItem> GetActiveitems()
		{
			// Reads the list whichever view is visible.
			return sessionList1.Items.Where(sli => sli.Checked).ToList();
		}

		public void Expand(bool expand, int max, bool triggerevents = true, bool force = false)
		{
			// A negative max becomes 0, and 0 forces a collapse. Expanding can only shrink
			// ExpandedHeight to max, never grow it; collapsing sets it to 0.
			max = Math.Max(0, max);
			if (max == 0)
				expand = false;

			if (expand)
				menuGroupBox.ExpandedHeight = Math.Min(menuGroupBox.ExpandedHeight, max);
			else menuGroupBox.ExpandedHeight = 0;

			if (force)
			{
				// Sets Minimized and swaps views directly; the check below then always returns, so
				// a forced call raises no events.
				menuGroupBox.Minimized = !expand;

				if (expand)
				{
					comboBox1.Visible = false;
					sessionList1.Visible = true;
					sessionList1.BringToFront();
				}
				else
				{
					comboBox1.Visible = true;
					sessionList1.Visible = false;
					comboBox1.BringToFront();
				}
			} 
			
			// Returns when already in the target state, for example expand=true while Minimized is
			// false.
			if (expand != menuGroupBox.Minimized) 
				return;

			// Group box handlers are muted here; events are raised below only when triggerevents
			// is set.
			ignoreExpandEvents = true;
			menuGroupBox.Minimized = !expand;
			ignoreExpandEvents = false;

			if (triggerevents)
			{
                if ((Expanded != null) && expand)
					Expanded(this, null);

                if ((Collapsed != null) && !expand)
					Collapsed(this, null);
			}
		}

		public void Expand(int value, bool triggerevents = true)
		{
			if (value == Height)
				return;

            // Values below 46 become 46, the collapsed height.
            value = Math.Max(value, CollapsedSize);

			Height = value;
			menuGroupBox.ExpandedHeight = value;

            EvaluateExpand(triggerevents);
		}

		private void EvaluateExpand(bool triggerevents)
		{
			ignoreExpandEvents = true;
            // Height 50 gives 4 < 15 and collapses; 70 gives 24 > 15 and expands.
            if (menuGroupBox.ExpandedHeight - CollapsedSize < Marginal && !menuGroupBox.Minimized)
			{
				menuGroupBox.Minimized = true;
				comboBox1.Visible = true;
				sessionList1.Visible = false;
				comboBox1.BringToFront();
				if (triggerevents && Collapsed != null)
					Collapsed(this, null);
			}

            if (menuGroupBox.ExpandedHeight - CollapsedSize > Marginal && menuGroupBox.Minimized)
			{
				menuGroupBox.Minimized = false;
				comboBox1.Visible = false;
				sessionList1.Visible = true;
				sessionList1.BringToFront();
				if (triggerevents && Expanded != null)
					Expanded(this, null);
			}
            
            ignoreExpandEvents = false;
		}

		public void SetSessions(List<string> sessiondates, int sindex = -1)
		{
			int ind = 0;
			// A new list one entry shorter than the current one keeps the old selection; a
			// non-negative sindex overrides it, and otherwise the selection is 0.
			if (sessiondates.Count == sessionList1.Count - 1)
				ind = sessionList1.SelectedIndex;

			if (sindex >= 0)
				ind = sindex;

			sessionList1.Clear();
			comboBox1.Items.Clear();

			foreach (var s in sessiondates)
			{
				sessionList1.Add(s);
				comboBox1.Items.Add(new SessionListItem(s));
			}

			// Guarded so that rebuilding the views does not raise SelectedIndexChanged to the
			// host.
			ignoreSelectedIndexChange = true;
			sessionList1.SelectedIndex = ind;
			comboBox1.SelectedIndex = ind;
			ignoreSelectedIndexChange = false;
		}
	}
}
