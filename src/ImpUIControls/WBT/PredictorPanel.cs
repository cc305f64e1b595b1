/*
 * Shows one rounded, colored box per WBCondition value that has a prediction, with that
 * condition's name centered above it. Callers supply measurements through AddData and the age
 * category through Age. Each stores its value and rebuilds the display, which is only drawn once
 * all three lists are set and the age is not AllAges. A rebuild disposes the previous child
 * controls before adding new ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using Label = ZenveNo.UI.Label;
using Panel = ZenveNo.UI.Panel;




namespace ImpUIControls.WBT
{
    public partial class PredictorPanel : UserControl
    {

        #region private data
        /// <summary>
        /// These three lists are passed together to CalculatePrediction, and if any one is null the
        /// rebuild is skipped.
        /// </summary>
        private List<XYPoint> amplData;
        private List<double> phaseData;
        private List<double> yAdmittanceData;

        private AgeCategory age;
        #endregion
        public PredictorPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Age is write-only, and setting it rebuilds at once with whatever data is already stored.
        /// </summary>
        public AgeCategory Age
        {
            
            set
            {
                age = value;
                UpdatePanel();
            }
        }

        /// <summary>
        /// The lists are kept as references, not copies, so caller changes appear on the next
        /// rebuild.
        /// </summary>
        public void AddData(List<XYPoint> data, List<double> phases, List<double> yAdm)
        {
            amplData = data;
            phaseData = phases;
            yAdmittanceData = yAdm;
            UpdatePanel();
        }



        private void UpdatePanel()
        {
            // need to use an invoke if call is from another thread than the one that is drawing
           
            

            if( this.InvokeRequired == true)
            {
                MethodInvoker mi = delegate()
                {
                    UpdatePanel();
                };

                // BeginInvoke queues the call on the UI thread and returns at once; the queued
                // call then passes the InvokeRequired check.
                BeginInvoke(mi);
                return;
            }

                       

            // For AllAges this returns without clearing, so the previously drawn boxes stay
            // visible.
            if( age == AgeCategory.AllAges)
                return;

            if( amplData == null || phaseData == null || yAdmittanceData == null)
                return;

            List<string> names = new List<string>();
            List<PredictorResult> results = new List<PredictorResult>();

            foreach (WBCondition q in Enum.GetValues(typeof(WBCondition)))
            {
                PredictorResult result = WBAPredictorDataHolder.Instance().CalculatePrediction(amplData, phaseData, yAdmittanceData, age, q);
                
                // Conditions that return None are skipped, which keeps results and names
                // index-aligned.
                if (result != PredictorResult.None)
                    {
                        results.Add(result);
                        names.Add(WBAPredictorDataHolder.Instance().PredictorName(q));
                    }
            }

            // Disposing a control removes it from its parent's collection, so the loop runs
            // backwards to keep indexes valid.
            for (int c = panel1.Controls.Count - 1; c >= 0; c--)
                panel1.Controls[c].Dispose();
            panel1.Controls.Clear();


            int width, labelWidth, left = 12;

            Label label, textLabel;
            Panel p;
            // The colored boxes show empty text, so only their background color conveys the
            // result.
            string green = "", yellow = "", orange = "";

            // add the label and textlabel to panels

            // add panels to this panel
            // centre the label and textLabel on the panel
            // then layout the panels from left to right
            for (int i = 0; i < results.Count; i++)
            {
                label = new Label();
                textLabel = new Label();
                p = new Panel();
                label.AutoSize = true;
                textLabel.AutoSize = true;
                p.RoundCorners = Corners.TopLeft | Corners.TopRight | Corners.BottomLeft | Corners.BottomRight;

                switch (results[i])
                   {
                    case PredictorResult.Green:
                        textLabel.Text = green;
                        p.BackColor = Colors.LightGreen;
                        break;

                    case PredictorResult.Yellow:
                        textLabel.Text = yellow;
                        p.BackColor = Colors.LightYellow;
                        break;

                    case PredictorResult.Orange:
                        textLabel.Text = orange;
                        p.BackColor = Colors.LightOrange;
                        break;

                    default:
                        textLabel.Text = "-";
                        break;
                   }

                label.Text = names[i];
                label.Width = label.PreferredWidth;
                textLabel.Width = textLabel.PreferredWidth;
                // Example: a 60 px name and an empty text label give width = max(60, 0 + 8) = 60.
                width = Math.Max(label.Width, textLabel.Width + 8);
                               
                p.Controls.Add(textLabel);
                panel1.Controls.Add(p);
                panel1.Controls.Add(label);

                p.Size = new Size(width, 22);
                textLabel.Location = new Point((width - textLabel.Width) / 2, 4);
                // The name label sits directly in panel1 at y 4, so it is offset by left, while
                // textLabel is positioned relative to its box.
                label.Location = new Point((width - label.Width) / 2 + left, 4);
                p.Location = new Point(left, 22);


                // Example: left 12 and width 60 give the next left 80, leaving an 8 px gap.
                left = left + width + 8;
            }

        }


        /// <summary>
        /// Empties the display the same way a rebuild does, but adds nothing afterwards.
        /// </summary>
        internal void Clear()
        {
            for (int c = panel1.Controls.Count - 1; c >= 0; c--)
                panel1.Controls[c].Dispose();
            panel1.Controls.Clear();
        }
    }
}
