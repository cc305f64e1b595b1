// Stand-in for a commercial run-time form designer library (not served by any registry): designs the child controls of one container in place (select, move, size, align, delete, copy and paste, undo), asking each control's own designer for its selection rules, context menu and adornments. Its licence call takes no key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Spire.Designer
{
    /// <summary>
    /// Designs the controls of DesignedForm between StartDesign and StopDesign: a click selects a
    /// control (Ctrl adds to the selection), dragging moves the selection, dragging the lower right
    /// corner sizes a control, a right click opens the control designer's context menu. The first
    /// control selected is the primary selection that Align and SameSize follow. New controls come
    /// from toolbox items (ToolBoxControl) and from Paste.
    /// </summary>
    public class FormDesigner : Component
    {
        private const int SizeGrip = 8;

        private static readonly MethodInfo onContextMenu = typeof(ControlDesigner).GetMethod("OnContextMenu", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly MethodInfo onPaintAdornments = typeof(ControlDesigner).GetMethod("OnPaintAdornments", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly MethodInfo onComponentsCreated = typeof(ToolboxItem).GetMethod("OnComponentsCreated", BindingFlags.NonPublic | BindingFlags.Instance);

        private Control designedForm;
        private readonly List<Control> selection = new List<Control>();
        private readonly Dictionary<Control, ControlDesigner> designers = new Dictionary<Control, ControlDesigner>();
        private readonly List<Step> undoSteps = new List<Step>();
        private readonly List<Step> redoSteps = new List<Step>();
        private readonly List<KeyValuePair<Type, Rectangle>> copied = new List<KeyValuePair<Type, Rectangle>>();

        private bool dragging;
        private bool sizing;
        private Point dragStart;
        private Dictionary<Control, Rectangle> dragBounds;

        public FormDesigner()
        {
            GridSize = new Size(8, 8);
        }

        /// <summary>
        /// Takes no key: the designer stays in its unlicensed (free) edition, which designs alike.
        /// </summary>
        public static void License(string licensee, string key)
        {
        }

        public bool AllowSmartTags { get; set; }

        public Size GridSize { get; set; }

        /// <summary>
        /// This stub never shows the selection in this PropertyGrid, unlike the designer library,
        /// which shows the selected controls' properties in it.
        /// </summary>
        public PropertyGrid PropertyGrid { get; set; }

        /// <summary>
        /// Only stored in this stub: DesignedForm_Paint draws no grid, unlike the designer library,
        /// which shows the grid when this is true.
        /// </summary>
        public bool ShowGrid { get; set; }

        /// <summary>
        /// Moves and sizes go in steps of GridSize.
        /// </summary>
        public bool SnapToGrid { get; set; }

        public string XMLForm { get; set; }

        /// <summary>
        /// The container whose child controls are designed.
        /// </summary>
        public Control DesignedForm
        {
            get { return designedForm; }
            set { designedForm = value; }
        }

        public bool InDesign { get; private set; }

        /// <summary>
        /// Whether anything was placed, moved, sized or deleted since StartDesign; StopDesign clears it.
        /// </summary>
        public bool IsDirty { get; private set; }

        public int SelectionCount
        {
            get { return selection.Count; }
        }

        public int UndoCount
        {
            get { return undoSteps.Count; }
        }

        public int RedoCount
        {
            get { return redoSteps.Count; }
        }

        public event KeyEventHandler KeyDown;

        public event EventHandler SelectionChanged;

        public event ComponentEventHandler ComponentAdded;

        public void StartDesign()
        {
            if (InDesign || designedForm == null)
                return;
            InDesign = true;
            IsDirty = false;
            undoSteps.Clear();
            redoSteps.Clear();
            designedForm.AllowDrop = true;
            designedForm.MouseDown += DesignedForm_MouseDown;
            designedForm.Paint += DesignedForm_Paint;
            designedForm.KeyDown += Control_KeyDown;
            designedForm.DragEnter += DesignedForm_DragEnter;
            designedForm.DragDrop += DesignedForm_DragDrop;
            foreach (Control control in designedForm.Controls)
                Attach(control);
        }

        public void StopDesign()
        {
            if (!InDesign)
                return;
            InDesign = false;
            IsDirty = false;
            ClearSelection();
            designedForm.MouseDown -= DesignedForm_MouseDown;
            designedForm.Paint -= DesignedForm_Paint;
            designedForm.KeyDown -= Control_KeyDown;
            designedForm.DragEnter -= DesignedForm_DragEnter;
            designedForm.DragDrop -= DesignedForm_DragDrop;
            foreach (Control control in new List<Control>(designers.Keys))
                Detach(control);
            designedForm.Invalidate();
        }

        /// <summary>
        /// The selected controls, the primary selection first.
        /// </summary>
        public ICollection GetSelectedComponents()
        {
            return selection.ToArray();
        }

        public void Align(AlignType alignType)
        {
            if (selection.Count < 2)
                return;
            Dictionary<Control, Rectangle> before = Snapshot(selection);
            Control primary = selection[0];
            List<Control> movable = selection.FindAll(c => (GetRules(c) & SelectionRules.Moveable) != 0);
            switch (alignType)
            {
                case AlignType.Left:
                    movable.ForEach(c => c.Left = primary.Left);
                    break;
                case AlignType.Right:
                    movable.ForEach(c => c.Left = primary.Right - c.Width);
                    break;
                case AlignType.Top:
                    movable.ForEach(c => c.Top = primary.Top);
                    break;
                case AlignType.Bottom:
                    movable.ForEach(c => c.Top = primary.Bottom - c.Height);
                    break;
                case AlignType.Distribute:
                    Distribute(movable, true);
                    break;
                case AlignType.Spce:
                    Distribute(movable, false);
                    break;
            }
            AddBoundsStep(before);
        }

        public void SameSize(SameSizeType sizeType)
        {
            if (selection.Count < 2)
                return;
            Dictionary<Control, Rectangle> before = Snapshot(selection);
            Control primary = selection[0];
            foreach (Control control in selection)
            {
                if ((GetRules(control) & SelectionRules.AllSizeable) == 0)
                    continue;
                if (sizeType != SameSizeType.SameHeight)
                    control.Width = primary.Width;
                if (sizeType != SameSizeType.SameWidth)
                    control.Height = primary.Height;
            }
            AddBoundsStep(before);
        }

        /// <summary>
        /// Takes the selected controls off the container (Undo puts them back).
        /// </summary>
        public void Delete()
        {
            List<Control> removed = new List<Control>(selection);
            ClearSelection();
            Dictionary<Control, int> indices = new Dictionary<Control, int>();
            foreach (Control control in removed)
                indices[control] = designedForm.Controls.GetChildIndex(control);
            RemoveControls(removed);
            AddStep(new Step(
                () => { foreach (Control control in removed) { designedForm.Controls.Add(control); designedForm.Controls.SetChildIndex(control, indices[control]); Attach(control); } },
                () => RemoveControls(removed)));
        }

        /// <summary>
        /// Remembers the type, size and place of the selected controls for Paste.
        /// </summary>
        public void Copy()
        {
            copied.Clear();
            foreach (Control control in selection)
                copied.Add(new KeyValuePair<Type, Rectangle>(control.GetType(), control.Bounds));
        }

        /// <summary>
        /// Places a new control of each copied one, a grid step further down and right; each
        /// raises ComponentAdded.
        /// </summary>
        public void Paste()
        {
            List<Control> added = new List<Control>();
            foreach (KeyValuePair<Type, Rectangle> entry in copied)
            {
                Rectangle bounds = entry.Value;
                bounds.Offset(GridSize.Width, GridSize.Height);
                added.Add(Place((Control)Activator.CreateInstance(entry.Key), bounds));
            }
            AddPlacedStep(added);
            Select(added);
        }

        public void Undo()
        {
            if (undoSteps.Count == 0)
                return;
            Step step = undoSteps[undoSteps.Count - 1];
            undoSteps.RemoveAt(undoSteps.Count - 1);
            ClearSelection();
            step.Undo();
            redoSteps.Add(step);
            IsDirty = true;
            designedForm.Invalidate();
        }

        public void Redo()
        {
            if (redoSteps.Count == 0)
                return;
            Step step = redoSteps[redoSteps.Count - 1];
            redoSteps.RemoveAt(redoSteps.Count - 1);
            ClearSelection();
            step.Redo();
            undoSteps.Add(step);
            IsDirty = true;
            designedForm.Invalidate();
        }

        /// <summary>
        /// Places a control of the toolbox item's type at the location, on top of the others, and
        /// raises the item's ComponentsCreated once it is on the container.
        /// </summary>
        internal void CreateComponent(ToolboxItem item, Point location)
        {
            if (!InDesign)
                return;
            Type type = Assembly.Load(item.AssemblyName).GetType(item.TypeName);
            Control control = (Control)Activator.CreateInstance(type);
            Place(control, new Rectangle(Snap(location), control.Size));
            onComponentsCreated.Invoke(item, new object[] { new ToolboxComponentsCreatedEventArgs(new IComponent[] { control }) });
            AddPlacedStep(new List<Control> { control });
            Select(new List<Control> { control });
        }

        #region Controls on the container

        private Control Place(Control control, Rectangle bounds)
        {
            control.Bounds = bounds;
            designedForm.Controls.Add(control);
            control.BringToFront();
            Attach(control);
            if (ComponentAdded != null)
                ComponentAdded(this, new ComponentEventArgs(control));
            return control;
        }

        private void RemoveControls(List<Control> controls)
        {
            foreach (Control control in controls)
            {
                Detach(control);
                designedForm.Controls.Remove(control);
            }
        }

        /// <summary>
        /// The control gets a design-time site and its designer; the designer would take the
        /// control's window messages, so mouse and keys are handed back to the control and handled
        /// here. The right click's context menu message is kept back, as the design surface does:
        /// the control shows no context menu of its own beside the designer's.
        /// </summary>
        private void Attach(Control control)
        {
            if (designers.ContainsKey(control))
                return;
            control.Site = new DesignSite(control);
            ControlDesigner designer = TypeDescriptor.CreateDesigner(control, typeof(IDesigner)) as ControlDesigner;
            if (designer != null)
            {
                IWindowTarget target = control.WindowTarget;
                designer.Initialize(control);
                control.WindowTarget = new DesignTarget(target);
            }
            designers[control] = designer;
            control.MouseDown += Control_MouseDown;
            control.MouseMove += Control_MouseMove;
            control.MouseUp += Control_MouseUp;
            control.KeyDown += Control_KeyDown;
            control.Paint += Control_Paint;
        }

        private void Detach(Control control)
        {
            ControlDesigner designer;
            if (!designers.TryGetValue(control, out designer))
                return;
            designers.Remove(control);
            control.MouseDown -= Control_MouseDown;
            control.MouseMove -= Control_MouseMove;
            control.MouseUp -= Control_MouseUp;
            control.KeyDown -= Control_KeyDown;
            control.Paint -= Control_Paint;
            if (designer != null)
                designer.Dispose();
            control.Site = null;
        }

        private SelectionRules GetRules(Control control)
        {
            ControlDesigner designer;
            if (designers.TryGetValue(control, out designer) && designer != null)
                return designer.SelectionRules;
            return SelectionRules.Moveable | SelectionRules.AllSizeable | SelectionRules.Visible;
        }

        #endregion

        #region Mouse, keys and painting

        private void DesignedForm_MouseDown(object sender, MouseEventArgs e)
        {
            designedForm.Focus();
            Control grip = GripAt(e.Location);
            if (grip != null)
            {
                grip.Capture = true;
                Control_MouseDown(grip, new MouseEventArgs(e.Button, e.Clicks, grip.Width, grip.Height, e.Delta));
                return;
            }
            ClearSelection();
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            // A press on the handle drawn for a selected control sizes that control, whatever control lies under the handle.
            Point onPage = control.Location + (Size)e.Location;
            Control grip = GripAt(onPage);
            if (grip != null && grip != control)
            {
                DesignedForm_MouseDown(designedForm, new MouseEventArgs(e.Button, e.Clicks, onPage.X, onPage.Y, e.Delta));
                return;
            }
            control.Focus();
            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                if (selection.Contains(control))
                    selection.Remove(control);
                else
                    selection.Add(control);
                OnSelectionChanged();
                return;
            }
            if (!selection.Contains(control))
                Select(new List<Control> { control });
            if (e.Button != MouseButtons.Left)
                return;

            SelectionRules rules = GetRules(control);
            dragStart = Control.MousePosition;
            dragBounds = Snapshot(selection);
            sizing = InSizeGrip(control, e.Location) && (rules & (SelectionRules.RightSizeable | SelectionRules.BottomSizeable)) == (SelectionRules.RightSizeable | SelectionRules.BottomSizeable);
            dragging = !sizing && (rules & SelectionRules.Moveable) != 0;
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            if (!dragging && !sizing)
            {
                SelectionRules rules = GetRules(control);
                if (InSizeGrip(control, e.Location) && (rules & SelectionRules.BottomSizeable) != 0 && (rules & SelectionRules.RightSizeable) != 0)
                    control.Cursor = Cursors.SizeNWSE;
                else
                    control.Cursor = (rules & SelectionRules.Moveable) != 0 ? Cursors.SizeAll : Cursors.Default;
                return;
            }

            Point now = Control.MousePosition;
            Size delta = new Size(now.X - dragStart.X, now.Y - dragStart.Y);
            if (sizing)
            {
                Rectangle start = dragBounds[control];
                Size size = Snap(new Size(Math.Max(SizeGrip, start.Width + delta.Width), Math.Max(SizeGrip, start.Height + delta.Height)));
                control.Size = size;
            }
            else
            {
                foreach (KeyValuePair<Control, Rectangle> entry in dragBounds)
                {
                    if ((GetRules(entry.Key) & SelectionRules.Moveable) != 0)
                        entry.Key.Location = Snap(entry.Value.Location + delta);
                }
            }
            designedForm.Invalidate();
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            if (dragging || sizing)
            {
                dragging = sizing = false;
                bool moved = false;
                foreach (KeyValuePair<Control, Rectangle> entry in dragBounds)
                    moved |= entry.Key.Bounds != entry.Value;
                if (moved)
                    AddBoundsStep(dragBounds);
                dragBounds = null;
            }
            if (e.Button == MouseButtons.Right)
            {
                ControlDesigner designer;
                if (designers.TryGetValue(control, out designer) && designer != null)
                {
                    Point screen = Control.MousePosition;
                    onContextMenu.Invoke(designer, new object[] { screen.X, screen.Y });
                }
            }
        }

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(this, e);
        }

        private void Control_Paint(object sender, PaintEventArgs e)
        {
            ControlDesigner designer;
            if (designers.TryGetValue((Control)sender, out designer) && designer != null)
                onPaintAdornments.Invoke(designer, new object[] { e });
        }

        /// <summary>
        /// A frame around each selected control; the primary selection's frame is solid.
        /// </summary>
        private void DesignedForm_Paint(object sender, PaintEventArgs e)
        {
            foreach (Control control in selection)
            {
                Rectangle frame = control.Bounds;
                frame.Inflate(2, 2);
                using (Pen pen = new Pen(Color.DimGray))
                {
                    if (control != selection[0])
                        pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, frame);
                }
                Rectangle grip = new Rectangle(frame.Right - 3, frame.Bottom - 3, 6, 6);
                e.Graphics.FillRectangle(Brushes.White, grip);
                e.Graphics.DrawRectangle(Pens.Black, grip);
            }
        }

        private void DesignedForm_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(ToolboxItem)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void DesignedForm_DragDrop(object sender, DragEventArgs e)
        {
            ToolboxItem item = (ToolboxItem)e.Data.GetData(typeof(ToolboxItem));
            if (item != null)
                CreateComponent(item, designedForm.PointToClient(new Point(e.X, e.Y)));
        }

        /// <summary>
        /// The selected control whose handle lies at the page location: the handle DesignedForm_Paint
        /// draws lies on the page, just past the control's corner.
        /// </summary>
        private Control GripAt(Point location)
        {
            return selection.Find(c => new Rectangle(c.Right - 1, c.Bottom - 1, 7, 7).Contains(location));
        }

        private static bool InSizeGrip(Control control, Point location)
        {
            return location.X >= control.Width - SizeGrip && location.Y >= control.Height - SizeGrip;
        }

        #endregion

        #region Selection

        private void Select(List<Control> controls)
        {
            selection.Clear();
            selection.AddRange(controls);
            OnSelectionChanged();
        }

        private void ClearSelection()
        {
            if (selection.Count == 0)
                return;
            selection.Clear();
            OnSelectionChanged();
        }

        private void OnSelectionChanged()
        {
            designedForm.Invalidate();
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Grid, undo

        private Point Snap(Point point)
        {
            if (!SnapToGrid || GridSize.Width <= 0 || GridSize.Height <= 0)
                return point;
            return new Point((int)Math.Round((double)point.X / GridSize.Width) * GridSize.Width, (int)Math.Round((double)point.Y / GridSize.Height) * GridSize.Height);
        }

        private Size Snap(Size size)
        {
            Point snapped = Snap(new Point(size.Width, size.Height));
            return new Size(Math.Max(snapped.X, SizeGrip), Math.Max(snapped.Y, SizeGrip));
        }

        private void Distribute(List<Control> controls, bool across)
        {
            if (controls.Count < 3)
                return;
            controls.Sort((a, b) => across ? a.Left.CompareTo(b.Left) : a.Top.CompareTo(b.Top));
            Control first = controls[0];
            Control last = controls[controls.Count - 1];
            int space = across ? last.Right - first.Left : last.Bottom - first.Top;
            foreach (Control control in controls)
                space -= across ? control.Width : control.Height;
            int gap = space / (controls.Count - 1);
            int position = across ? first.Right + gap : first.Bottom + gap;
            for (int i = 1; i < controls.Count - 1; i++)
            {
                if (across)
                {
                    controls[i].Left = position;
                    position += controls[i].Width + gap;
                }
                else
                {
                    controls[i].Top = position;
                    position += controls[i].Height + gap;
                }
            }
        }

        private static Dictionary<Control, Rectangle> Snapshot(IEnumerable<Control> controls)
        {
            Dictionary<Control, Rectangle> bounds = new Dictionary<Control, Rectangle>();
            foreach (Control control in controls)
                bounds[control] = control.Bounds;
            return bounds;
        }

        private void AddBoundsStep(Dictionary<Control, Rectangle> before)
        {
            Dictionary<Control, Rectangle> after = Snapshot(before.Keys);
            AddStep(new Step(
                () => { foreach (KeyValuePair<Control, Rectangle> entry in before) entry.Key.Bounds = entry.Value; },
                () => { foreach (KeyValuePair<Control, Rectangle> entry in after) entry.Key.Bounds = entry.Value; }));
            designedForm.Invalidate();
        }

        private void AddPlacedStep(List<Control> added)
        {
            AddStep(new Step(
                () => RemoveControls(added),
                () => { foreach (Control control in added) { designedForm.Controls.Add(control); control.BringToFront(); Attach(control); } }));
        }

        private void AddStep(Step step)
        {
            undoSteps.Add(step);
            redoSteps.Clear();
            IsDirty = true;
        }

        /// <summary>
        /// One designer step, undone and redone as a whole.
        /// </summary>
        private class Step
        {
            public readonly Action Undo;
            public readonly Action Redo;

            public Step(Action undo, Action redo)
            {
                Undo = undo;
                Redo = redo;
            }
        }

        /// <summary>
        /// The window target of a designed control: all its messages but WM_CONTEXTMENU.
        /// </summary>
        private class DesignTarget : IWindowTarget
        {
            private readonly IWindowTarget target;

            public DesignTarget(IWindowTarget target)
            {
                this.target = target;
            }

            public void OnHandleChange(IntPtr newHandle)
            {
                target.OnHandleChange(newHandle);
            }

            public void OnMessage(ref Message m)
            {
                if (m.Msg != 0x7B)
                    target.OnMessage(ref m);
            }
        }

        /// <summary>
        /// The design-time site of a designed control; it offers no services.
        /// </summary>
        private class DesignSite : ISite
        {
            private readonly IComponent component;

            public DesignSite(Control control)
            {
                component = control;
                Name = control.Name;
            }

            public IComponent Component
            {
                get { return component; }
            }

            public IContainer Container
            {
                get { return null; }
            }

            public bool DesignMode
            {
                get { return true; }
            }

            public string Name { get; set; }

            public object GetService(Type serviceType)
            {
                return null;
            }
        }

        #endregion
    }
}
