/*
 * Hosts a wizard in which each tab is a Canvas for laying out items freely, and converts between
 * that free layout and each view's TableLayoutPanel of percentage rows and columns. Setting
 * ViewList turns each view's panel contents into positioned items on a new canvas (PopulateTab),
 * and reading it turns each non-empty canvas back into rows, columns and spans (TabPage2View).
 * SetAvailableTestList builds one checkbox per test and one button per control kind; buttons add
 * items to the selected canvas, and checkboxes link tests to its view, with tests held by other
 * tabs disabled. Grid-snap and grid-size settings reach every canvas through two events that each
 * canvas subscribes to when it is created. On closing, every non-empty canvas must have a linked
 * test and no overlapping items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DisplayWizard.Interfaces;
using ZenveNo.UI;
using ZenveNo.Logic.Tools;
using DisplayWizard.Properties;
using CheckBox = ZenveNo.UI.CheckBox;
using Button = ZenveNo.UI.Button;
using ComboBox = ZenveNo.UI.ComboBox;
using MessageBox = ZenveNo.UI.MessageBox;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;

namespace DisplayWizard
{
    public partial class DisplayWizard2Form : GradientForm
    {
        #region Delegates

        /// <summary>
        /// Raised with the new state of the lock-to-grid checkbox; each canvas subscribes its
        /// SnapToGrid method.
        /// </summary>
        public delegate void SnapToGridChangedDelegate(bool snapToGrid);
        /// <summary>
        /// Raised with the grid size chosen in the combo box; each canvas subscribes its
        /// SetGridSize method.
        /// </summary>
        public delegate void GridSizeChangedDelegate(GridSize gridSize);

        #endregion

        #region Fields

        private bool snapToGrid;
        private IControlFactory controlFactory;
        private IViewFactory viewFactory;
        private List<ITest> availebelTestList;
        private List<IView> viewList;
        /// <summary>
        /// Maps each available test to its checkbox, so the ViewList setter can tick a view's tests
        /// and tab changes can enable or disable them.
        /// </summary>
        private Dictionary<ITest, CheckBox> availebelTestCheckBoxList;
        /// <summary>
        /// True while the ViewList setter rebuilds tabs, so Checked changes made there do not link
        /// tests to views a second time.
        /// </summary>
        private bool loadingViews;

        public event SnapToGridChangedDelegate SnapToGridChanged;
        public event GridSizeChangedDelegate GridSizeChanged;
        #endregion

        #region Constructors

        public DisplayWizard2Form(IControlFactory controlFactory, IViewFactory viewFactory)
        {
            InitializeComponent();
            EnumWrapper<GridSize>.SetResourceManager(Properties.Resources.ResourceManager);
            availebelTestCheckBoxList = new Dictionary<ITest, CheckBox>();

            this.controlFactory = controlFactory;
            this.viewFactory = viewFactory;
            // The setter clears the two designer tab pages and replaces them with one Canvas tab.
            // It runs before the combo box has items, so that canvas gets its grid size from the
            // SelectedIndex change below.
            this.ViewList = new List<IView>(){ viewFactory.CreateView() };
            this.snapToGrid = true;
            this.comboBoxGridSize.Items.Add(new EnumWrapper<GridSize>(GridSize.Small));
            this.comboBoxGridSize.Items.Add(new EnumWrapper<GridSize>(GridSize.Medio));
            this.comboBoxGridSize.Items.Add(new EnumWrapper<GridSize>(GridSize.Large));
            // Setting the index raises comboBoxGridSize_SelectedIndexChanged, which sends Small to
            // every canvas already subscribed.
            this.comboBoxGridSize.SelectedIndex = 0;
            this.FormClosing += new FormClosingEventHandler(DisplayWizard2Form_FormClosing);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Rebuilds both side panels from the given tests. New checkboxes start unchecked and
        /// enabled, so they match existing views only after ViewList is set or the selected tab
        /// changes.
        /// </summary>
        public void SetAvailableTestList(List<ITest> availebelTestList)
        {
            this.availebelTestList = availebelTestList;
            // Removes only CheckBox children; i advances only when nothing was removed, because
            // RemoveAt shifts the next control into position i.
            for (int i = 0; i < this.scrollPanelTests.Controls.Count; )
            {
                if (this.scrollPanelTests.Controls[i] as CheckBox != null)
                    this.scrollPanelTests.Controls.RemoveAt(i);
                else
                    i++;
            }
            availebelTestCheckBoxList.Clear();
            int j = 0;
            foreach (ITest test in availebelTestList)
            {
                CheckBox checkBox = new CheckBox();
                checkBox.Text = test.Name;
                checkBox.Tag = test;
                checkBox.Left = 10;
                checkBox.AutoSize = true;
                // Stacks boxes one control height apart below a 10 px margin; with a height of 24
                // the third box (j = 2) sits at 58.
                checkBox.Top = j * checkBox.Height + 10;
                checkBox.CheckedChanged += checkBox_CheckedChanged;
                
                // Dictionary.Add throws if the same test appears twice in the list.
                availebelTestCheckBoxList.Add(test, checkBox);
                this.scrollPanelTests.Controls.Add(checkBox);
                j++;
            }

            for (int i = 0; i < this.scrollPanelAvailebelControls.Controls.Count; )
            {
                if (this.scrollPanelAvailebelControls.Controls[i] as Button != null)
                    this.scrollPanelAvailebelControls.Controls.RemoveAt(i);
                else
                    i++;
            }
            // Each key becomes a button label and its value, kept in Tag, is the kind that AddItem
            // asks the control factory to create.
            Dictionary<string, Enum> listOfAvailebelControlInfo = controlFactory.GetListOfAvailebelControlInfo(availebelTestList);
            j = 0;
            foreach (string info in listOfAvailebelControlInfo.Keys)
            {
                Button button = new Button();
                button.Text = info;
                button.Tag = listOfAvailebelControlInfo[info];
                button.Top = j * button.Height + 10;
                button.Left = 10;
                button.Width = 160;
                button.Click += AddItem;
                this.scrollPanelAvailebelControls.Controls.Add(button);
                j++;
            }


        }
        #endregion
        #region Misc Methods

        /// <summary>
        /// Converts the free layout on a canvas back into its view's panel. Every distinct top,
        /// bottom, left and right edge becomes a row or column boundary, so each item fills a whole
        /// block of cells.
        /// </summary>
        private static IView TabPage2View(Canvas canvas)
        {

            IView view = canvas.View;
            List<int> rowStyles = new List<int>();
            List<int> columnStyles = new List<int>();
            // Boundaries always include 0 and the canvas extent, so the rows and columns together
            // cover the whole canvas.
            rowStyles.Add(0);
            columnStyles.Add(0);
            rowStyles.Add(canvas.GetSize().Height);
            columnStyles.Add(canvas.GetSize().Width);

            foreach (Control control in canvas.GetControls())
            {
                if (!rowStyles.Contains(control.Top))
                    rowStyles.Add(control.Top);
                if (!rowStyles.Contains(control.Bottom))
                    rowStyles.Add(control.Bottom);
                if (!columnStyles.Contains(control.Left))
                    columnStyles.Add(control.Left);
                if (!columnStyles.Contains(control.Right))
                    columnStyles.Add(control.Right);
            }
            // Sorting is required: the percentage sizes and the index counting below both assume
            // ascending boundaries.
            rowStyles.Sort();
            columnStyles.Sort();


            view.Panel.RowStyles.Clear();
            view.Panel.ColumnStyles.Clear();
            int i; 
            for (i = 0; i < rowStyles.Count - 1; i++)
            {
                // Each row is the gap between neighbouring boundaries as a percentage of canvas
                // height; for height 400 and one item from 100 to 300, the boundaries 0, 100, 300,
                // 400 give rows of 25, 50 and 25.
                view.Panel.RowStyles.Add(new RowStyle(SizeType.Percent, (float)((rowStyles[i + 1] - rowStyles[i]) * 100.0 / canvas.GetSize().Height)));
            }
            // After the loop i is the number of gaps, one fewer than the number of boundaries.
            view.Panel.RowCount = i;
            for (i = 0; i < columnStyles.Count - 1; i++)
            {
                view.Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, (float)((columnStyles[i + 1] - columnStyles[i]) * 100.0 / canvas.GetSize().Width)));
            }
            view.Panel.ColumnCount = i;

            // foreach casts each child to DisplayWizardItem, so the canvas is expected to hold
            // only such items.
            foreach (DisplayWizardItem control in canvas.GetControls())
            {
                int top = 0;
                int rowSpan = 0;
                int left = 0;
                int columnSpan = 0;
                // top counts boundaries strictly above the item's top and rowSpan counts those
                // from its top up to, but not including, its bottom. For top 100 and height 200
                // over 0, 100, 300, 400 this gives row 1 with span 1.
                foreach (int boundary in rowStyles)
                {
                    if (control.Top > boundary)
                        top++;
                    else if (control.Top + control.Height > boundary)
                        rowSpan++;
                    else
                        break;
                }
                foreach (int boundary in columnStyles)
                {
                    if (control.Left > boundary)
                        left++;
                    else if (control.Left + control.Width > boundary)
                        columnSpan++;
                    else
                        break;
                }

                IItem item = control.Content;
                // Items leave setup mode as they go into the view's panel; PopulateTab sets it
                // back to true when the view is loaded for editing.
                item.SetupMode = false;
                Control itemControl = item.Control;
                view.Panel.Controls.Add(itemControl, left, top);
                view.Panel.SetColumnSpan(itemControl, columnSpan);
                view.Panel.SetRowSpan(itemControl, rowSpan);

            }
            return view;
        }

        /// <summary>
        /// Turns a view's panel contents into items on a canvas and subscribes the canvas to the
        /// grid events.
        /// </summary>
        private void PopulateTab(Canvas canvas)
        {
            SnapToGridChanged += canvas.SnapToGrid;
            GridSizeChanged += canvas.SetGridSize;
            TableLayoutPanel panel = canvas.View.Panel;
            // There is no index: each pass must take the first control out of the panel, or the
            // loop would not end.
            while (panel.Controls.Count > 0)
            {
                IItem content = (IItem)panel.Controls[0];
                content.SetAvailableTest(availebelTestList);
                content.SetupMode = true;
                Control itemControl = content.Control;
                TableLayoutPanelCellPosition cellPosition = panel.GetCellPosition(itemControl);
                int columnSpan = panel.GetColumnSpan(itemControl);
                int rowSpan = panel.GetRowSpan(itemControl);
                double x = 0;
                double y = 0;
                double height = 0;
                double width = 0;
                Point point = new Point();
                Size size = new Size();
                int i = 0;

                // Row heights and column widths are read as percentages, which is how TabPage2View
                // writes them. Rows before the cell add to y, and rows inside the span add to
                // height.
                foreach (RowStyle rowStyle in panel.RowStyles)
                {
                    if (cellPosition.Row > i)
                        y += rowStyle.Height;
                    else if (cellPosition.Row + rowSpan > i)
                        height += rowStyle.Height;
                    else
                        break;
                    i++;
                }
                i = 0;
                foreach (ColumnStyle columnStyle in panel.ColumnStyles)
                {
                    if (cellPosition.Column > i)
                        x += columnStyle.Width;
                    else if (cellPosition.Column + columnSpan > i)
                        width += columnStyle.Width;
                    else
                        break;
                    i++;
                }
                // Percentages are converted to canvas pixels and truncated toward zero; 33.33 % of
                // 400 gives 133 rather than 133.32.
                point.X = (int)(x / 100 * canvas.GetSize().Width);
                point.Y = (int)(y / 100 * canvas.GetSize().Height);
                size.Height = (int)(height / 100 * canvas.GetSize().Height);
                size.Width = (int)(width / 100 * canvas.GetSize().Width);
                DisplayWizardItem item = new DisplayWizardItem(canvas);
                // The item is placed by its top-left and bottom-right corners.
                canvas.ConstrainMove(item, point, new Point(point.X + size.Width, point.Y + size.Height));

                item.Content = content;
                canvas.AddControl(item);
            }
        }

        /// <summary>
        /// Checks overlap of the spans on both axes first, then corner containment both ways and
        /// edge crossings, to catch rectangles that
        /// overlap in a cross shape with no corner inside the other. All the comparisons are
        /// strict, so rectangles that only touch along an edge do not count as colliding.
        /// </summary>
        bool RectangleColideWithRectangle(Point location1, Size size1, Point location2, Size size2)
        {
            // Strict overlap test on both axes; for (0,0) 10×10 and (5,5) 10×10 all four
            // comparisons hold, while (10,0) 10×10 fails at 10 < 10.
            if (location1.X < location2.X + size2.Width && location2.X < location1.X + size1.Width && location1.Y < location2.Y + size2.Height && location2.Y < location1.Y + size1.Height) return true;
            if (PointInsideRectangle(location2, location1, size1)) return true;
            if (PointInsideRectangle(new Point(location2.X, location2.Y + size2.Height), location1, size1)) return true;
            if (PointInsideRectangle(new Point(location2.X + size2.Width, location2.Y), location1, size1)) return true;
            if (PointInsideRectangle(new Point(location2.X + size2.Width, location2.Y + size2.Height), location1, size1)) return true;
            if (PointInsideRectangle(location1, location2, size2)) return true;

            Point r1Corner1 = location1;
            Point r1Corner2 = new Point(location1.X + size1.Width, location1.Y);
            Point r1Corner3 = new Point(location1.X + size1.Width, location1.Y + size1.Height);
            Point r1Corner4 = new Point(location1.X, location1.Y + size1.Height);

            Point r2Corner1 = location2;
            Point r2Corner2 = new Point(location2.X + size2.Width, location2.Y);
            Point r2Corner3 = new Point(location2.X + size2.Width, location2.Y + size2.Height);
            Point r2Corner4 = new Point(location2.X, location2.Y + size2.Height);


            if (VerticalLineIntersectHorisontalLine(r1Corner1, r1Corner4, r2Corner1, r2Corner2)) return true;
            if (VerticalLineIntersectHorisontalLine(r1Corner2, r1Corner3, r2Corner1, r2Corner2)) return true;
            if (VerticalLineIntersectHorisontalLine(r1Corner1, r1Corner4, r2Corner3, r2Corner4)) return true;
            if (VerticalLineIntersectHorisontalLine(r1Corner2, r1Corner3, r2Corner3, r2Corner4)) return true;
            if (VerticalLineIntersectHorisontalLine(r2Corner1, r2Corner4, r1Corner1, r1Corner2)) return true;
            if (VerticalLineIntersectHorisontalLine(r2Corner2, r2Corner3, r1Corner1, r1Corner2)) return true;
            if (VerticalLineIntersectHorisontalLine(r2Corner1, r2Corner4, r1Corner3, r1Corner4)) return true;
            if (VerticalLineIntersectHorisontalLine(r2Corner2, r2Corner3, r1Corner3, r1Corner4)) return true;

            return false;
        }
        /// <summary>
        /// True when the vertical segment's x lies strictly between the horizontal ends and the
        /// horizontal segment's y lies strictly between the vertical ends. Endpoints must be
        /// ordered, h1 left of h2 and v1 above v2, for a crossing to be found.
        /// </summary>
        static bool VerticalLineIntersectHorisontalLine(Point v1, Point v2, Point h1, Point h2)
        {
            if (v1.X > h1.X && v1.X < h2.X)
            {
                if (h1.Y > v1.Y && h1.Y < v2.Y)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Tests the strict interior only, so a point on an edge, such as (10,5) against (0,0)
        /// 10×10, counts as outside.
        /// </summary>
        static bool PointInsideRectangle(Point point, Point location, Size size)
        {
            if (point.X > location.X)
            {
                if (point.Y > location.Y)
                {
                    if (point.X < location.X + size.Width)
                    {
                        if (point.Y < location.Y + size.Height)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The getter clears and refills the list last assigned to the setter, so every caller
        /// holding that list sees the rebuilt contents. Canvases with no items are left out.
        /// </summary>
        public List<IView> ViewList
        {
            get
            {
                viewList.Clear();
                foreach (Canvas canvas in tabControl1.TabPages)
                {
                    if (canvas.GetControls().Count > 0)
                    {
                        viewList.Add(TabPage2View(canvas));
                    }
                }
                return viewList;
            }
            set
            {
                // Call SetAvailableTestList first, so the checkbox map already holds the tests
                // each view is linked to.
                loadingViews = true;
                viewList = value;
                tabControl1.TabPages.Clear();
                if (viewList == null)
                    return;
                if (value.Count > 0)
                {
                    foreach (IView view in value)
                    {
                        Canvas canvas = new Canvas(view);
                        tabControl1.TabPages.Add(canvas);

                        // Subscribes to the grid events before the item conversion, then the
                        // view's linked tests are ticked while loadingViews suppresses
                        // checkBox_CheckedChanged.
                        PopulateTab(canvas);

                        foreach (ITest test in view.AssosiatedTest())
                        {
                            if (availebelTestCheckBoxList.ContainsKey(test))
                                availebelTestCheckBoxList[test].Checked = true;
                        }
                    }
                }
                else
                {
                    // An empty list still leaves one blank canvas tab, so the form always has a
                    // tab to edit.
                    Canvas canvas = new Canvas(viewFactory.CreateView());
                    GridSizeChanged += canvas.SetGridSize;
                    SnapToGridChanged += canvas.SnapToGrid;
                    tabControl1.TabPages.Add(canvas);
                }
                // Recomputes which test checkboxes are disabled for the newly selected tab.
                tabControl1_SelectedIndexChanged(null, null);
                loadingViews = false;
            }
        }
        #endregion

        #region Button and event Handlers
        /// <summary>
        /// Handles clicks on the buttons built in SetAvailableTestList; the sender's Tag picks the
        /// kind of item to create.
        /// </summary>
        void AddItem(object sender, EventArgs e)
        {
            DisplayWizardItem item = new DisplayWizardItem((Canvas)this.tabControl1.SelectedTab);
            IItem content = controlFactory.CreateItem((Enum)((Control)sender).Tag);
            content.SetAvailableTest(availebelTestList);
            content.SetupMode = true;
            item.Content = content;
            item.DesiredSize = new Size(200, 200);
            // Centres a 200 × 200 item on the tab control; for an 800 × 600 control it goes to
            // (300, 200).
            item.DesiredLocation = new Point((tabControl1.Size.Width - 200) / 2, (tabControl1.Size.Height - 200) / 2);
            ((Canvas)this.tabControl1.SelectedTab).AddControl(item);
            // Brings the new item to the front so it sits above items already on the canvas.
            item.BringToFront();
        }

        /// <summary>
        /// Validates each non-empty canvas in tab order and stops at the first problem: it selects
        /// that tab, shows a message and sets DialogResult to None.
        /// </summary>
        void DisplayWizard2Form_FormClosing(object sender, FormClosingEventArgs e)
        {

            foreach (Canvas canvas in tabControl1.TabPages)
            {
                if (canvas.GetControls().Count == 0)
                    continue;

                bool unAssisiatedWith = true;
                // The loop only tests whether AssosiatedTest yields anything, breaking on the
                // first test.
                foreach (ITest test in canvas.View.AssosiatedTest())
                {
                    unAssisiatedWith = false;
                    break;
                }
                if (unAssisiatedWith)
                {
                    tabControl1.SelectTab(canvas);
                    MessageBox.Show(DisplayWizard.Properties.Resources.Unassosiated);
                    base.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }


                Control.ControlCollection controls = canvas.GetControls();
                int index = 1;
                foreach (DisplayWizardItem control in controls)
                {
                    // j starts after the outer item, so each pair is checked once; three items
                    // give (0,1), (0,2) and (1,2).
                    for (int j = index; j < controls.Count; j++)
                    {
                        DisplayWizardItem control2 = (DisplayWizardItem)controls[j];
                        if (RectangleColideWithRectangle(control.Location, control.Size, control2.Location, control2.Size))
                        {
                            tabControl1.SelectTab(canvas);
                            MessageBox.Show(DisplayWizard.Properties.Resources.Overlap);
                            base.DialogResult = System.Windows.Forms.DialogResult.None;
                            return;
                        }
                    }
                    index++;
                }
            }



        }

        /// <summary>
        /// Links or unlinks the test and the selected tab's view in both directions: the view's
        /// list and the test's AssosiatedView.
        /// </summary>
        void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            if (loadingViews) return;
            ITest test = (ITest)checkBox.Tag;
            Canvas canvas = (Canvas)tabControl1.SelectedTab;
            if (checkBox.Checked)
            {
                canvas.View.AssosiatedWith(test);
                test.AssosiatedView = canvas.View;
            }
            else
            {
                canvas.View.DisassosiatedWith(test);
                test.AssosiatedView = null;
            }
        }

        /// <summary>
        /// Enables every test checkbox, then disables those linked to any view other than the
        /// selected tab's, so each test can only be changed from the tab that holds it or while it
        /// is unlinked.
        /// </summary>
        void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (CheckBox availebelTestCheckBox in availebelTestCheckBoxList.Values)
            {
                availebelTestCheckBox.Enabled = true;
            }
            foreach (Canvas canvas in tabControl1.TabPages)
            {
                if (canvas != tabControl1.SelectedTab)
                {
                    foreach (ITest test in canvas.View.AssosiatedTest())
                    {
                        if (availebelTestCheckBoxList.ContainsKey(test))
                            availebelTestCheckBoxList[test].Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the state and forwards it to every subscribed canvas.
        /// </summary>
        void checkBoxLockToGrid_CheckedChanged(object sender, EventArgs e)
        {
            snapToGrid = checkBoxLockToGrid.Checked;
            if (SnapToGridChanged != null)
                SnapToGridChanged(snapToGrid);
        }

        /// <summary>
        /// Creates an empty canvas tab that takes the currently selected grid size and subscribes
        /// to later grid changes.
        /// </summary>
        private void buttonAddItem1_Click(object sender, EventArgs e)
        {
            Canvas canvas = new Canvas(viewFactory.CreateView());
            SnapToGridChanged += canvas.SnapToGrid;
            GridSizeChanged += canvas.SetGridSize;
            canvas.GridSize = (GridSize)(EnumWrapper<GridSize>)comboBoxGridSize.SelectedItem;

            tabControl1.TabPages.Add(canvas);
            tabControl1.SelectTab(canvas);

        }

        private void comboBoxGridSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The explicit cast turns the wrapper back into its GridSize before it is sent to
            // every subscribed canvas.
            if (GridSizeChanged != null)
                GridSizeChanged((GridSize)(EnumWrapper<GridSize>)((ComboBox)sender).SelectedItem);
        }

        #endregion
    }
}
