/*
 * A Windows Forms control that shows masked hearing thresholds as a small table: a header row of
 * frequency labels above up to four rows of value labels, one row each for the AC, BC, FF and IP
 * conduction types. Setting ToneDataSet detaches from any previous set, clears every row and loads
 * each tone data whose ear matches EarSide or is Both. Loading goes through AddToneData and then
 * AddTonePoint, which keeps one label per frequency in maskingsValuesList inside the row panel for
 * its conduction type. Add, remove and change events from the set and from each tone data keep the
 * rows current, and each handler first re-posts itself to the UI thread. Horizontal placement
 * comes from the map passed to updateLablePositions, ShowHideMaskingPanels and SetHeight decide
 * which rows show and how tall the control is, and Render draws the visible result onto a
 * Graphics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDData.DataSets;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using Shapes = ZenveNo.UI.Shapes;

namespace ZALNERO.AUD.AUDUIControls.Components
{
    public class ToneMaskingTable: UserControl
    {
        #region Private members
        /// <summary>
        /// Smallest distance in pixels between an edge of the header panel and the centre of the
        /// first or last frequency header.
        /// </summary>
        private const int minMarginLeftRight = 8;
        private EarSide earSide;
        private Boolean minimize;
        /// <summary>
        /// Only assigned here, so ShowHideMaskingPanels shows a row whenever its Masking flag is
        /// set, whether or not the row holds any text.
        /// </summary>
        private Boolean disableAutoHide = true;
        private ToneDataSet toneDataSet;

        /// <summary>
        /// Frequency to header label, rebuilt by InitializeFrequencyHeaders and moved by
        /// updateLablePositions.
        /// </summary>
        private Dictionary<int, Label> headerLabels = new Dictionary<int, Label>();
        private IEnumerable<int> availableFrequencies;
        private bool hideUnavailableFrequencies;
        /// <summary>
        /// Conduction type to (frequency to value label). The four inner dictionaries exist only
        /// once ToneDataSet has been set. While the outer dictionary is empty,
        /// ShowHideMaskingPanels does nothing.
        /// </summary>
        private readonly Dictionary<ConductionTypes, Dictionary<int, Label>> maskingsValuesList = new Dictionary<ConductionTypes, Dictionary<int, Label>>();
        private FrequencyViewState frequencyViewState;
        /// <summary>
        /// Tone data currently loaded for this ear, grouped by conduction type. It is used to
        /// rebuild a row or to find another value at a frequency after a point is removed.
        /// </summary>
        private readonly Dictionary<ConductionTypes, List<ToneData>> toneDataes = new Dictionary<ConductionTypes, List<ToneData>>();

        private Dictionary<int, int> xPositions;
        private Masking showMasking;
        /// <summary>
        /// Frequency to x centre in this control's coordinates, replaced by updateLablePositions.
        /// Until then it is empty, so CalculateLabelPosition returns 0 for every frequency.
        /// </summary>
        private Dictionary<int, int> positions = new Dictionary<int, int>();
        private readonly List<int> normalFrequencies = new List<int> { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
        private readonly List<int> highFrequencies = new List<int> { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 9000, 10000, 11200, 12500, 14000, 16000, 18000, 20000 };
        private readonly List<int> highZoomFrequencies = new List<int> { 8000, 9000, 10000, 11200, 12500, 14000, 16000, 18000, 20000 };
        /// <summary>
        /// Filter for the header row: an available frequency that is not in this list gets no
        /// header.
        /// </summary>
        private readonly List<int> shownFrequencies = new List<int> { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 9000, 10000, 11200, 12500, 14000, 16000, 18000, 20000};

        private IContainer components;
        private ZenveNo.UI.Panel panelAC;
        private ZenveNo.UI.Panel panelBC;
        private ZenveNo.UI.Panel panelIP;
        private ZenveNo.UI.Panel panelFF;
        private ZenveNo.UI.Label labelAC;
        private ZenveNo.UI.Label labelBC;
        private ZenveNo.UI.Label labelFF;
        private ZenveNo.UI.Label labelIP;
        private ZenveNo.UI.Panel panelFrequencyHeaders;
        #endregion

        #region Constructor
        public ToneMaskingTable()
        {
            // Resize is hooked after InitializeComponent so that the four rows follow the
            // control's width from then on.
            InitializeComponent();

            Resize += ToneMaskingTableResize;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// When true, the ToneDataSet setter first resets AvailableFrequencies to the default list
        /// for the current view.
        /// </summary>
        public Boolean SetupForPrint { get; set; }

        /// <summary>
        /// Setting true hides all four rows, whatever ShownMasking says, and the height shrinks to
        /// match.
        /// </summary>
        public Boolean Minimize
        {
            get
            {
                return minimize;
            }

            set
            {
                minimize = value;
                UpdateMaskingTabel();
            }
        }
        
        /// <summary>
        /// Setting this does not reload anything. Tone data is filtered by ear only when
        /// ToneDataSet is set or when data is added or changed, so set the ear before ToneDataSet.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set { earSide = value; }
        }

        /// <summary>
        /// Flags value: ShowHideMaskingPanels tests each of AC, BC, FF and IP with a bitwise AND,
        /// so any combination of rows can be requested.
        /// </summary>
        public Masking ShownMasking
        {
            get { return showMasking; }

            set
            {
                // From another thread the assignment is re-posted to the UI thread and this call
                // returns at once, so a read straight afterwards can still return the old value.
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => ShownMasking = value));
                    return;
                }

                if (showMasking == value)
                {
                    return;
                }

                showMasking = value;
                UpdateMaskingTabel();
            }
        }

        public ToneDataSet ToneDataSet
        {
            get
            {
                return toneDataSet;
            }

            set
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => ToneDataSet = value));
                    return;
                }

                if (SetupForPrint)
                {
                    SetAvailableFrequenciesToDefault();
                }
                
                // Unhooks the old set and each of its tone data, so that their later events no
                // longer touch this table.
                if (toneDataSet != null)
                {
                    toneDataSet.ToneDataAdded -= ToneDataSetToneDataAdded;
                    toneDataSet.ToneDataRemoved -= ToneDataSetToneDataRemoved;

                    foreach (ToneData toneData in toneDataSet)
                    {
                        toneData.ToneDataChanged -= ToneDataToneDataChanged;
                    }
                }

                // Removes every value label, then recreates one empty dictionary for each of the
                // four conduction types. Handlers and AddTonePoint index these dictionaries
                // directly.
                panelAC.Controls.Clear();
                panelBC.Controls.Clear();
                panelFF.Controls.Clear();
                panelIP.Controls.Clear();

                maskingsValuesList.Clear();
                maskingsValuesList.Add(ConductionTypes.AC, new Dictionary<int, Label>());
                maskingsValuesList.Add(ConductionTypes.BC, new Dictionary<int, Label>());
                maskingsValuesList.Add(ConductionTypes.FF, new Dictionary<int, Label>());
                maskingsValuesList.Add(ConductionTypes.IP, new Dictionary<int, Label>());

                // value must not be null, because it is subscribed to straight away.
                toneDataSet = value;

                toneDataSet.ToneDataAdded += ToneDataSetToneDataAdded;
                toneDataSet.ToneDataRemoved += ToneDataSetToneDataRemoved;

                toneDataes.Clear();

                // Every tone data gets the change handler, even one for the other ear, so that
                // moving it to this ear later can load it.
                foreach (ToneData toneData in value)
                {
                    if (toneData.Earside == earSide || toneData.Earside == EarSide.Both)
                    {
                        AddToneData(toneData);
                    }

                    toneData.ToneDataChanged += ToneDataToneDataChanged;
                }

                // Row widths are set before visibility and height are computed.
                ToneMaskingTableResize(null, null);

                UpdateMaskingTabel();
            }
        }

        public IEnumerable<int> AvailableFrequencies
        {
            get
            {
                // A first read with no list assigned fills in the default for the current view.
                // This runs the setter, which also builds the headers.
                if (availableFrequencies == null)
                {
                    SetAvailableFrequenciesToDefault();
                }
                return availableFrequencies;
            }

            set
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => AvailableFrequencies = value));
                    return;
                }

                // Headers are rebuilt and row widths are reset. Value labels that already exist
                // are neither moved nor re-filtered here.
                availableFrequencies = value;

                InitializeFrequencyHeaders();
                UpdatePositionData();
            }
        }

        public bool HideUnavailebelFrequencies
        {
            get
            {
                return hideUnavailableFrequencies;
            }

            set
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => HideUnavailebelFrequencies = value));
                    return;
                }

                if (hideUnavailableFrequencies == value)
                {
                    return;
                }

                hideUnavailableFrequencies = value;
            }
        }

        public FrequencyViewState FrequencyViewState
        {
            get
            {
                return frequencyViewState;
            }

            set
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => FrequencyViewState = value));
                    return;
                }

                // The frequency list itself is kept. Headers are rebuilt from it, and the existing
                // labels are recentred from the stored positions map and hidden if their frequency
                // is not available. New defaults for the view apply only when
                // SetAvailableFrequenciesToDefault runs.
                frequencyViewState = value;

                InitializeFrequencyHeaders();
                UpdatePositionData();
                updateACPositions();
                updateBCPositions();
                updateIPPositions();
                updateFFPositions();
            }
        }

        /// <summary>
        /// Left and right edges of the value rows in this control's coordinates, both taken from
        /// panelAC.
        /// </summary>
        public int TableDataPositionLeft
        {
            get
            {
                return panelAC.Left;
            }
        }

        public int TableDataPositionRight
        {
            get
            {
                return panelAC.Left + panelAC.Width;
            }
        }
        #endregion

        #region Public events
        /// <summary>
        /// Walks this control and all of its descendants depth-first. Each visible label is drawn
        /// as text and each visible panel except the header panel as a black outline, with
        /// positions moved by this control's Location and by rect.Location. Labels in a hidden row
        /// are skipped, because a child of a hidden panel reports Visible as false.
        /// </summary>
        public void Render(Graphics content, Rectangle rect)
        {
            foreach (Control control in GetControls(this))
            {
                if (control.Visible)
                {
                    if (control is Label)
                    {
                        var label = (Label)control;
                        var loc = label.Location;

                        if (!label.Font.Bold)
                        {
                            loc.Offset(0, 0);
                        }

                        loc.Offset(Location);

                        // A label inside a panel has a location relative to that panel, so the
                        // panel's offset is added to reach this control's coordinates.
                        if (label.Parent is Panel)
                        {
                            loc.Offset(label.Parent.Location.X, label.Parent.Location.Y);
                        }

                        loc.Offset(rect.Location);

                        Shapes.DrawText(content, new Rectangle(loc, label.Size), label.Text, label.Font, label.TextAlign, label.ForeColor, System.Drawing.Text.HotkeyPrefix.None, true);
                    }

                    if (control is Panel && control != panelFrequencyHeaders)
                    {
                        var loc = control.Location;
                        loc.Offset(Location);
                        loc.Offset(rect.Location);

                        var size = control.Size;

                        // The height is incorrect if we do not remove one since it does not cover pixel 0.
                        size.Height -= 1;

                        var r = new Rectangle(loc, size);
                        content.DrawRectangle(Pens.Black, r);
                    }
                }
            }
        }

        /// <summary>
        /// Public entry point that recomputes row visibility and the control height.
        /// </summary>
        public void UpdateMaskingTabel()
        {
            ShowHideMaskingPanels();			
        }

        /// <summary>
        /// Runs when a tone data leaves the set. For this ear's data it blanks the labels at the
        /// frequencies where its curve has a masked threshold and drops it from toneDataes. The
        /// labels themselves stay in the row.
        /// </summary>
        private void ToneDataSetToneDataRemoved(ToneDataSet sender, ToneData toneData)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ToneDataSetToneDataRemoved(sender, toneData)));
                return;
            }

            if (toneData.Earside != this.earSide && toneData.Earside != EarSide.Both)
            {
                return;
            }

            foreach (var point in toneData.Curve)
            {
                // Frequencies without a label in that row are skipped.
                if (point.HasMaskedThreshold && maskingsValuesList[toneData.Conduction].ContainsKey((int)point.Frequency))
                {
                    maskingsValuesList[toneData.Conduction][(int)point.Frequency].Text = string.Empty;
                }
            }

            if (toneDataes.ContainsKey(toneData.Conduction))
            {
                toneDataes[toneData.Conduction].Remove(toneData);
            }            

            UpdateMaskingTabel();
        }

        private void ToneDataSetToneDataAdded(ToneDataSet sender, ToneData toneData)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ToneDataSetToneDataAdded(sender, toneData)));
                return;
            }

            // As in the ToneDataSet setter, this ear's data and data for both ears are loaded.
            // The change handler is attached for every tone data regardless of ear.
            if (toneData.Earside == earSide || toneData.Earside == EarSide.Both)
            {
                AddToneData(toneData);
            }

            toneData.ToneDataChanged += ToneDataToneDataChanged;            

            UpdateMaskingTabel();
        }

        /// <summary>
        /// Runs when a tone data or one of its points changes. The tonePoint argument can be null,
        /// and changes at frequencies outside the available list are ignored.
        /// </summary>
        private void ToneDataToneDataChanged(ToneData sender, ToneDataChangeType changeType, TonePoint tonePoint)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ToneDataToneDataChanged(sender, changeType, tonePoint)));
                return;
            }

            // For tone data belonging to another ear, and not to both, only an ear change matters.
            // That row's labels are rebuilt from the tone data left in it and the method returns
            // without recalculating row visibility.
            if (earSide != sender.Earside && sender.Earside != EarSide.Both)
            {
                if (changeType != ToneDataChangeType.Earside)
                {
                    return;
                }

                if (toneDataes.ContainsKey(sender.Conduction))
                {
                    toneDataes[sender.Conduction].Remove(sender);
                }

                maskingsValuesList[sender.Conduction].Clear();                
                GetPannel(sender.Conduction).Controls.Clear();                              

                if (toneDataes.ContainsKey(sender.Conduction))
                {
                    foreach (var toneData in toneDataes[sender.Conduction])
                    {
                        foreach (var point in AvailableFrequencies.Select(availebelFrequency => toneData.Curve.GetTonePoint(availebelFrequency)).Where(point => point != null && point.HasMaskedThreshold))
                        {
                            AddTonePoint(point, sender.Conduction);
                        }
                    }
                }

                return;
            }

            // Reads the field directly, not the property, so no default list is created here.
            if (tonePoint != null && !availableFrequencies.Contains((int)tonePoint.Frequency))
            {
                return;
            }

            switch (changeType)
            {
                case ToneDataChangeType.Added:
                    // Creates the label, or updates its text if a label already exists at that
                    // frequency.
                    AddTonePoint(tonePoint, sender.Conduction);
                    break;
                case ToneDataChangeType.Changed:
                    if (tonePoint != null)
                    {
                        // int.MinValue means there is no masked value. An existing label gets the
                        // new text, is recentred because an auto-sized label's width can change
                        // with its text, and takes its colour from CorrectlyMasked.
                        if (tonePoint.MaskedThresholdIntensityMasked != int.MinValue)
                        {
                            if (maskingsValuesList[sender.Conduction].ContainsKey((int)tonePoint.Frequency))
                            {
                                maskingsValuesList[sender.Conduction][(int)tonePoint.Frequency].Text = tonePoint.MaskedThresholdIntensityMasked.ToString();
                                maskingsValuesList[sender.Conduction][(int)tonePoint.Frequency].Left = CalculateLabelPosition((int)tonePoint.Frequency) - (maskingsValuesList[sender.Conduction][(int)tonePoint.Frequency].Width / 2);
                                maskingsValuesList[sender.Conduction][(int)tonePoint.Frequency].ForeColor = Color.FromName(tonePoint.CorrectlyMasked.GetColorName());
                            }
                            else
                            {
                                AddTonePoint(tonePoint, sender.Conduction);
                            }
                        }
                        else
                        {
                            // The value was cleared, so the label stays but shows nothing.
                            if (maskingsValuesList.ContainsKey(sender.Conduction) && maskingsValuesList[sender.Conduction].ContainsKey((int)tonePoint.Frequency))
                            {
                                maskingsValuesList[sender.Conduction][(int)tonePoint.Frequency].Text = string.Empty;
                            }
                        }
                    }
                    break;
                case ToneDataChangeType.Removed:
                    // More than one ToneData can have the same frequency but different values.
                    // In that case we need to use the next value.
                    if (tonePoint != null && maskingsValuesList[sender.Conduction].ContainsKey((int)tonePoint.Frequency))
                    {
                        maskingsValuesList[sender.Conduction][(int)tonePoint.Frequency].Text = string.Empty;

                        foreach (var toneData in toneDataes[sender.Conduction])
                        {
                            var curve = toneData.Curve;
                            var newTonePoint = curve.FirstOrDefault(p => p.Frequency == tonePoint.Frequency && p.MaskedThresholdIntensityMasked != int.MinValue);
                            if (newTonePoint != null)
                            {
                                maskingsValuesList[sender.Conduction][(int)tonePoint.Frequency].Text = newTonePoint.MaskedThresholdIntensityMasked.ToString();
                            }
                        }
                    }
                    break;
                case ToneDataChangeType.Earside:
                    // The tone data has moved into this ear, so all of its masked points are
                    // loaded.
                    AddToneData(sender);
                    break;
                default:
                    // Any other change type is rejected.
                    throw new ArgumentOutOfRangeException("changeType");
            }

            UpdateMaskingTabel();
        }

        /// <summary>
        /// A row shows only when the control is not minimised and the row's Masking flag is set. If
        /// auto-hide were on, a row would also need at least one label with text.
        /// </summary>
        private void ShowHideMaskingPanels()
        {
            if (maskingsValuesList.Count != 0)
            {
                var hideAC = true;
                var hideBC = true;
                var hideFF = true;
                var hideIP = true;

                if (!Minimize)
                {
                    if ((showMasking & Masking.AC) == Masking.AC)
                    {
                        if (disableAutoHide)
                            hideAC = false;
                        else
                        {
                            foreach (var controlLabel in maskingsValuesList[ConductionTypes.AC])
                            {
                                if (controlLabel.Value.Text != "")
                                {
                                    hideAC = false;
                                    break;
                                }
                            }
                        }
                    }

                    if ((showMasking & Masking.BC) == Masking.BC)
                    {
                        if (disableAutoHide)
                            hideBC = false;
                        else
                        {
                            foreach (var controlLabel in maskingsValuesList[ConductionTypes.BC])
                            {
                                if (controlLabel.Value.Text != "")
                                {
                                    hideBC = false;
                                    break;
                                }
                            }
                        }
                    }

                    // The sound-field row follows the FF flag of Masking.
                    if ((showMasking & Masking.FF) == Masking.FF)
                    {
                        if (disableAutoHide)
                            hideFF = false;
                        else
                        {
                            foreach (var controlLabel in maskingsValuesList[ConductionTypes.FF])
                            {
                                if (controlLabel.Value.Text != "")
                                {
                                    hideFF = false;
                                    break;
                                }
                            }
                        }
                    }

                    if ((showMasking & Masking.IP) == Masking.IP)
                    {
                        if (disableAutoHide)
                            hideIP = false;
                        else
                        {
                            foreach (var controlLabel in maskingsValuesList[ConductionTypes.IP])
                            {
                                if (controlLabel.Value.Text != "")
                                {
                                    hideIP = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Each row panel and its name label are shown or hidden together.
                panelAC.Visible = labelAC.Visible = !hideAC;
                panelBC.Visible = labelBC.Visible = !hideBC;
                panelFF.Visible = labelFF.Visible = !hideFF;
                panelIP.Visible = labelIP.Visible = !hideIP;

                SetHeight();
            }
		}

        /// <summary>
        /// Stacks the visible rows 20 px apart, starting at 20 when any row shows. panelAC keeps
        /// its designer position, while BC, FF and IP are moved up to the current height, with
        /// their name labels 3 px lower. Example: with only AC and IP visible, height goes 20, then
        /// 40 after AC, IP is placed at Top 40, height becomes 60, and Height is set to 58. With no
        /// row visible, Height is 0.
        /// </summary>
        private void SetHeight()
        {
            var height = panelAC.Visible || panelBC.Visible || panelFF.Visible || panelIP.Visible ? 20 : 2;

            if (panelAC.Visible)
            {
                height += 20;
            }
           
            if (panelBC.Visible)
            {
                panelBC.Top = height;
                labelBC.Top = height + 3;
                height += 20;
            }

                if (panelFF.Visible)
                {
                    panelFF.Top = height;
                    labelFF.Top = height + 3;
                    height += 20;
                }

            if (panelIP.Visible)
            {
                panelIP.Top = height;
                labelIP.Top = height + 3;
                height += 20;
            }

            Height = height - 2;
        }

        /// <summary>
        /// Adds the tone data to its conduction group, then adds a label for each available
        /// frequency where the curve has a point carrying a masked threshold. Using the property
        /// here can create the default frequency list on first use.
        /// </summary>
        private void AddToneData(ToneData toneData)
        {
            if (!toneDataes.ContainsKey(toneData.Conduction))
            {
                toneDataes.Add(toneData.Conduction, new List<ToneData> { toneData });
            }
            else
            {
                toneDataes[toneData.Conduction].Add(toneData);
            }           

            foreach (var tonePoint in AvailableFrequencies.Select(availebelFrequency => toneData.Curve.GetTonePoint(availebelFrequency)).Where(tonePoint => tonePoint != null && tonePoint.HasMaskedThreshold))
            {
                AddTonePoint(tonePoint, toneData.Conduction);
            }
        }

        /// <summary>
        /// Copies the list for the current view. A view not listed in the switch gives an empty
        /// list, which leaves the header row empty. The list is assigned through the property, so
        /// the headers are rebuilt.
        /// </summary>
        private void SetAvailableFrequenciesToDefault()
        {
            var frequencies = new List<int>();

            switch (frequencyViewState)
            {
                case FrequencyViewState.Normal:
                    frequencies.AddRange(normalFrequencies);
                    break;

                case FrequencyViewState.HighFrequency:
                    frequencies.AddRange(highFrequencies);
                    break;

                case FrequencyViewState.HighFrequencyZoom:
                    frequencies.AddRange(highZoomFrequencies);
                    break;
            }

            AvailableFrequencies = frequencies;
        }

        /// <summary>
        /// One label per frequency and row. An existing label only gets new text when there is a
        /// value, and its colour and position stay as they were. A new label is added to its row
        /// panel and centred on the frequency's position. Without a position that centre is 0, so
        /// half the label lies beyond the row's left edge.
        /// </summary>
        private void AddTonePoint(TonePoint tonePoint, ConductionTypes conductionType)
        {
            if (maskingsValuesList[conductionType].ContainsKey((int)tonePoint.Frequency))
            {
                if (tonePoint.MaskedThresholdIntensityMasked != int.MinValue)
                {
                    maskingsValuesList[conductionType][(int)tonePoint.Frequency].Text = tonePoint.MaskedThresholdIntensityMasked.ToString();
                }
            }
            else
            {
                var label = CreateLabel(tonePoint.MaskedThresholdIntensityMasked == int.MinValue ? string.Empty : tonePoint.MaskedThresholdIntensityMasked.ToString(), tonePoint.CorrectlyMasked);
                maskingsValuesList[conductionType].Add((int)tonePoint.Frequency, label);

                GetPannel(conductionType).Controls.Add(label);

                label.Left = CalculateLabelPosition((int)tonePoint.Frequency) - (label.Width / 2);
            }
        } 

        /// <summary>
        /// The value text uses Tahoma at 9 px, sits 3 px below the row's top, sizes itself to fit
        /// and takes its colour from the masking status.
        /// </summary>
        private static Label CreateLabel(string text, MaskingStatusColor correctlyMasked)
        {
            return new Label{ Text = text, Font = new Font("Tahoma", 9f, GraphicsUnit.Pixel), Top = 3, TextAlign = ContentAlignment.MiddleCenter, AutoSize = true, ForeColor = Color.FromName(correctlyMasked.GetColorName()) };
        }

        /// <summary>
        /// Only resizes the rows. Value labels are placed by updateLablePositions.
        /// </summary>
        private void UpdatePositionData()
        {
            ToneMaskingTableResize(null, null);
        }

        private void ToneMaskingTableResize(object sender, EventArgs e)
        {
            // All four rows share one width, 52 px less than the control. Example: a width of 400
            // gives rows 348 px wide.
            panelAC.Width = panelBC.Width = panelFF.Width = panelIP.Width = Width - 52;
        }

        /// <summary>
        /// Turns a centre in this control's coordinates into one inside a row by subtracting
        /// panelAC's left edge, for every row. Example: a position of 200 with panelAC at x 52
        /// gives 148.
        /// </summary>
        private int CalculateLabelPosition(int frequency)
        {
            if (!positions.ContainsKey(frequency))
            {
                return 0;
            }
            return positions[frequency] - panelAC.Location.X;            
        }

        /// <summary>
        /// Maps a conduction type to its row panel. Any other value throws.
        /// </summary>
        private Panel GetPannel(ConductionTypes conductionType)
        {
            switch (conductionType)
            {
                case ConductionTypes.AC:
                    return panelAC;                    
                case ConductionTypes.BC:
                    return panelBC;
                case ConductionTypes.FF:
                    return panelFF;
                case ConductionTypes.IP:
                    return panelIP;
                default:
                    throw new ArgumentOutOfRangeException("conductionType");
            }
        }

        /// <summary>
        /// Adds frequency headers (such as ".125" or "1.5")
        /// </summary>
        private void InitializeFrequencyHeaders()
        {
            // Clears the header row. It then measures one label holding the lowest and one holding
            // the highest frequency to find centres that keep both headers inside the panel, and
            // spaces every header evenly between them. Example: in a 300 px panel, a 20 px first
            // label gives left 10 and a 16 px last label gives right 292. With 11 frequencies the
            // step is 282 / 10 = 28, so the centres run from 10 to 290.
            headerLabels.Clear();
            panelFrequencyHeaders.Controls.Clear();
            xPositions = new Dictionary<int, int>();

            if (availableFrequencies == null || availableFrequencies.Count() == 0)
            {
                return;
            }

            var frequenciesToInclude = new List<int>();
            foreach (var frequency in availableFrequencies)
            {
                if (shownFrequencies.Contains(frequency))
                {
                    frequenciesToInclude.Add(frequency);
                }
            }

            frequenciesToInclude.Sort();

            // Add the first.
            var min = frequenciesToInclude[0];
            var max = frequenciesToInclude[frequenciesToInclude.Count - 1];

            var label = CreateLabel(FormatFrequency(min), MaskingStatusColor.Neutral);
            panelFrequencyHeaders.Controls.Add(label);
            label.Left = 0;

            var left = label.Left + label.Width / 2;

            // Add the last.
            label.Text = FormatFrequency(max);
            label.Left = panelFrequencyHeaders.Width - label.Width;
            var right = label.Left + label.Width / 2;

            if (left < minMarginLeftRight)
            {
                left = minMarginLeftRight;
            }

            if (right > panelFrequencyHeaders.Width - minMarginLeftRight)
            {
                right = panelFrequencyHeaders.Width - minMarginLeftRight;
            }

            // The measuring label is removed before the real headers are added.
            panelFrequencyHeaders.Controls.Clear();

            int width = right - left;
            // With a single frequency the divisor becomes 1 rather than 0.
            int jump = width / (frequenciesToInclude.Count() < 2 ? 1 : frequenciesToInclude.Count() - 1);
            int position = left;

            foreach (var frequency in frequenciesToInclude)
            {
                label = CreateLabel(FormatFrequency(frequency), MaskingStatusColor.Neutral);
                panelFrequencyHeaders.Controls.Add(label);
                label.Left = position - label.Width / 2;

                xPositions.Add(frequency, position);
                position += jump;

                // The check keeps a frequency listed twice from throwing on the second header.
                if (!headerLabels.ContainsKey(frequency))
                {
                    headerLabels.Add(frequency, label);
                }
            }
        }

        /// <summary>
        /// Shows kilohertz without a leading zero. Example: 11200 gives "11.2". A culture that
        /// writes "0,125" still ends with ".125", because the zero is removed and the comma is then
        /// replaced.
        /// </summary>
        private static string FormatFrequency(double frequency)
        {
            var text = (frequency / 1000d).ToString();
            if (text.Length >= 1 && text.Substring(0, 1) == "0")
            {
                text = text.Substring(1);
            }
            text = text.Replace(",", ".");
            return text;
        }
        #endregion

        #region Finds all controls
        /// <summary>
        /// Yields the given control first and then every descendant, depth-first, in Controls
        /// order.
        /// </summary>
        public static IEnumerable<Control> GetControls(Control control)
        {
            yield return control;
            if (control.HasChildren)
            {
                foreach (Control ctrl in control.Controls)
                {
                    foreach (Control subCtrl in GetControls(ctrl))
                    {
                        yield return subCtrl;
                    }
                }
            }
        }
        #endregion

        #region Public methods
        public void updateLablePositions(Dictionary<int, int> Positions, Boolean auto)
        {
            // In auto mode or the HighFrequency view, the positions passed in are ignored. Evenly spaced
            // positions are built instead, starting 10 px inside panelAC. Example: panelAC.Left 52
            // and Width 348 with 19 frequencies give start 62 and jump 348 / 19 = 18, so the last
            // position is 62 + 18 × 18 = 386.
            if (auto || frequencyViewState == FrequencyViewState.HighFrequency)
            {
                Dictionary<int, int> newPositions = new Dictionary<int, int>();
                int margin = 10;
                int start = panelAC.Left + margin;
                int stop = start + panelAC.Width;
                int length = stop - start;
                int divider = AvailableFrequencies.Count();
                if (divider == 0)
                {
                    divider = 1;
                }
                int jump = length / divider;
                int pos = start;
                
                foreach (var f in AvailableFrequencies)
                {
                    newPositions.Add(f, pos);
                    pos += jump;
                }
                updateLablePositions(newPositions);
            }
            else
            {
                // Outside auto mode and the HighFrequency view, the caller's map is used as it is.
                updateLablePositions(Positions);
            }
        }

        /// <summary>
        /// Stores the caller's dictionary itself, not a copy, and recentres the labels of all four
        /// rows. Header labels take the positions exactly as given, whereas value labels subtract
        /// their own row's left edge.
        /// </summary>
        public void updateLablePositions(Dictionary<int, int> Positions)
        {
            positions = Positions;
            updateACPositions();
            updateBCPositions();
            updateIPPositions();
            updateFFPositions();            
            
            foreach (KeyValuePair<int, Label> l in headerLabels)
            {
                if (Positions.ContainsKey(l.Key))
                {
                    l.Value.Location = new System.Drawing.Point(Positions[l.Key] - (l.Value.Width / 2), l.Value.Location.Y);
                }
            }
        }

        /// <summary>
        /// Centres each AC label on its stored position, and leaves a label with no position where
        /// it is. Either way, a label whose frequency is not in AvailableFrequencies is hidden.
        /// </summary>
        private void updateACPositions()
        {
            if (maskingsValuesList.ContainsKey(ConductionTypes.AC))
            {
                foreach (var KVP in maskingsValuesList[ConductionTypes.AC])
                {
                    if (positions.ContainsKey(KVP.Key))
                    {
                        KVP.Value.Location = new Point(positions[KVP.Key] - panelAC.Location.X - (KVP.Value.Width / 2), KVP.Value.Location.Y);
                    }                    
                    KVP.Value.Visible = AvailableFrequencies.Contains(KVP.Key);
                }
            }
        }

        /// <summary>
        /// Same placement and hiding as the AC row, measured from panelBC's left edge.
        /// </summary>
        private void updateBCPositions()
        {
            if (maskingsValuesList.ContainsKey(ConductionTypes.BC))
            {
                foreach (var KVP in maskingsValuesList[ConductionTypes.BC])
                {
                    if (positions.ContainsKey(KVP.Key))
                    {
                        KVP.Value.Location = new Point(positions[KVP.Key] - panelBC.Location.X - (KVP.Value.Width / 2), KVP.Value.Location.Y);
                    }
                    KVP.Value.Visible = AvailableFrequencies.Contains(KVP.Key);
                }
            }
        }

        /// <summary>
        /// Same placement and hiding as the AC row, measured from panelFF's left edge.
        /// </summary>
        private void updateFFPositions()
        {
            if (maskingsValuesList.ContainsKey(ConductionTypes.FF))
            {
                foreach (var KVP in maskingsValuesList[ConductionTypes.FF])
                {
                    if (positions.ContainsKey(KVP.Key))
                    {
                        KVP.Value.Location = new Point(positions[KVP.Key] - panelFF.Location.X - (KVP.Value.Width / 2), KVP.Value.Location.Y);
                    }
                    KVP.Value.Visible = AvailableFrequencies.Contains(KVP.Key);
                }
            }
        }

        /// <summary>
        /// Same placement and hiding as the AC row, measured from panelIP's left edge.
        /// </summary>
        private void updateIPPositions()
        {
            if (maskingsValuesList.ContainsKey(ConductionTypes.IP))
            {
                foreach (var KVP in maskingsValuesList[ConductionTypes.IP])
                {
                    if (positions.ContainsKey(KVP.Key))
                    {
                        KVP.Value.Location = new Point(positions[KVP.Key] - panelIP.Location.X - (KVP.Value.Width / 2), KVP.Value.Location.Y);
                    }
                    KVP.Value.Visible = AvailableFrequencies.Contains(KVP.Key);
                }
            }
        }
        #endregion

        #region Dispose pattern
        /// <summary>
        /// The value and header labels made at run time belong to the panels' Controls collections,
        /// so base.Dispose disposes them together with the panels.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component designer generated code
        /// <summary>
        /// Creates the four row panels with a shared background colour and rounded corners, their
        /// name labels and the header panel. Sizes, positions and texts come from the resources,
        /// and AutoScaleMode None keeps the layout in fixed pixels.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ToneMaskingTable));
            panelAC = new ZenveNo.UI.Panel();
            panelBC = new ZenveNo.UI.Panel();
            panelIP = new ZenveNo.UI.Panel();
            panelFF = new ZenveNo.UI.Panel();
            labelAC = new ZenveNo.UI.Label();
            labelBC = new ZenveNo.UI.Label();
            labelFF = new ZenveNo.UI.Label();
            labelIP = new ZenveNo.UI.Label();
            panelFrequencyHeaders = new ZenveNo.UI.Panel();
            SuspendLayout();
            // 
            // panelAC
            // 
            panelAC.BackColor = Color.FromArgb(217, 232, 233);
            resources.ApplyResources(panelAC, "panelAC");
            panelAC.Name = "panelAC";
            panelAC.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // panelBC
            // 
            panelBC.BackColor = Color.FromArgb(217, 232, 233);
            resources.ApplyResources(panelBC, "panelBC");
            panelBC.Name = "panelBC";
            panelBC.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // panelIP
            // 
            panelIP.BackColor = Color.FromArgb(217, 232, 233);
            resources.ApplyResources(panelIP, "panelIP");
            panelIP.Name = "panelIP";
            panelIP.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // panelFF
            // 
            panelFF.BackColor = Color.FromArgb(217, 232, 233);
            resources.ApplyResources(panelFF, "panelFF");
            panelFF.Name = "panelFF";
            panelFF.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // labelAC
            // 
            resources.ApplyResources(labelAC, "labelAC");
            labelAC.ForeColor = Color.FromArgb(0, 68, 79);
            labelAC.Name = "labelAC";
            labelAC.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            labelAC.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelAC.Trim = false;
            // 
            // labelBC
            // 
            resources.ApplyResources(labelBC, "labelBC");
            labelBC.ForeColor = Color.FromArgb(0, 68, 79);
            labelBC.Name = "labelBC";
            labelBC.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            labelBC.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelBC.Trim = false;
            // 
            // labelFF
            // 
            resources.ApplyResources(labelFF, "labelFF");
            labelFF.ForeColor = Color.FromArgb(0, 68, 79);
            labelFF.Name = "labelFF";
            labelFF.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            labelFF.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelFF.Trim = false;
            // 
            // labelIP
            // 
            resources.ApplyResources(labelIP, "labelIP");
            labelIP.ForeColor = Color.FromArgb(0, 68, 79);
            labelIP.Name = "labelIP";
            labelIP.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            labelIP.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelIP.Trim = false;
            // 
            // panelFrequencyHeaders
            // 
            resources.ApplyResources(panelFrequencyHeaders, "panelFrequencyHeaders");
            panelFrequencyHeaders.Name = "panelFrequencyHeaders";
            // 
            // ToneMaskingTable
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            Controls.Add(panelFrequencyHeaders);
            Controls.Add(labelIP);
            Controls.Add(labelFF);
            Controls.Add(labelBC);
            Controls.Add(labelAC);
            Controls.Add(panelFF);
            Controls.Add(panelIP);
            Controls.Add(panelBC);
            Controls.Add(panelAC);
            Name = "ToneMaskingTable";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
