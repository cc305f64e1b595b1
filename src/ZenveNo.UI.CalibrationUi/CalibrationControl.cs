/*
 * Acts as the base for calibration pages: Activate<T> creates a measurement of the requested type
 * from the hardware and keeps both, and Deactivate clears the hardware and stops that measurement.
 * It also provides keyboard stepping. After RegisterAutoSelectComboBoxes, Return on the adjust
 * control advances the first registered combo box that can still move forward. Shift+Return moves
 * back the first box that can go back and sets every box before it to its last item, so the boxes
 * count like the digits of a counter. Before and after hooks let derived pages react around a
 * step.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;

namespace ZenveNo.UI.CalibrationUi
{
   [ToolboxItem(false)]
   public class CalibrationControl : UserControlBase
   {
      // ReSharper disable ProtectedMemberInNonInheritableType
      protected IGeneralHardware hardware;
      /// <summary>
      /// This is the measurement from the last Activate&lt;T&gt;, and Deactivate stops it.
      /// </summary>
      protected IMeasurement activeMeasurement;
      // ReSharper restore ProtectedMemberInNonInheritableType

      #region Ctor
      public CalibrationControl()
      {
      }
      #endregion

      #region ICalibrationControl Members
      public T Activate<T>(IGeneralHardware hardware) where T : class, IMeasurement
      {
         this.hardware = hardware;
         T measurement = hardware.CreateMeasurement<T>();
         activeMeasurement = measurement;
         return measurement;
      }

      public virtual void Deactivate()
      {
         hardware = null;
         // A second call finds both fields null and does nothing.
         if (activeMeasurement != null)
         {
            activeMeasurement.Stop();
            activeMeasurement = null;
         }
      }

      public Control Ui { get { return this; } }

      #endregion

      /// <summary>
      /// Ends an Activate: the page's first control takes the focus, so the keys work at once.
      /// </summary>
      protected void ActivationComplete()
      {
         // A null start with wrapping on selects the first tab stop in tab order, nested controls
         // included.
         SelectNextControl(null, true, true, true, true);
      }

      // ReSharper disable MemberCanBePrivate.Global
      public bool SelectNextComboItem(ComboBox comboBox)
      {
         // Returns false at the last item and on an empty list, where the index -1 is not below
         // -1.
         if (comboBox.SelectedIndex < comboBox.Items.Count - 1)
         {
            // ReSharper disable PossibleLossOfFraction
            comboBox.SelectedIndex = comboBox.SelectedIndex + 1;
            // ReSharper restore PossibleLossOfFraction
            return true;
         }
         return false;
      }

      public bool SelectPrevComboItem(ComboBox comboBox)
      {
         // Returns false at the first item and when nothing is selected.
         if (comboBox.SelectedIndex > 0)
         {
            // ReSharper disable PossibleLossOfFraction
            comboBox.SelectedIndex = comboBox.SelectedIndex - 1;
            // ReSharper restore PossibleLossOfFraction
            return true;
         }
         return false;
      }

      public bool SelectLastComboItem(ComboBox comboBox)
      {
         // Returns false only on an empty list.
         if (comboBox.Items.Count > 0)
         {
            // ReSharper disable PossibleLossOfFraction
            comboBox.SelectedIndex = comboBox.Items.Count - 1;
            // ReSharper restore PossibleLossOfFraction
            return true;
         }
         return false;
      }

      // ReSharper restore MemberCanBePrivate.Global
      protected virtual void BeforeAutoSelectComboBox()
      {

      }

      protected virtual void AfterAutoSelectComboBox()
      {

      }

      #region Private implementation
      private ComboBox[] autoSelectComboBoxes = new ComboBox[0];
      // ReSharper disable MemberCanBePrivate.Global
      protected void RegisterAutoSelectComboBoxes(Control adjustControl, params ComboBox[] autoSelectComboBoxes)
         // ReSharper restore MemberCanBePrivate.Global
      {
         // Replaces any earlier registration; the array order decides which box steps first.
         this.autoSelectComboBoxes = autoSelectComboBoxes;
         adjustControl.KeyDown += AdjustControlKeyDown;
      }

      // ReSharper restore ParameterTypeCanBeEnumerable.Global
      protected void AdjustControlKeyDown(object sender, KeyEventArgs e)
      {

         // Other keys and other modifier combinations do nothing.
         if (e.KeyCode == Keys.Return)
         {
            if (e.Modifiers == Keys.None)
            {
               BeforeAutoSelectComboBox();
               // Earlier boxes are not reset here; in TransducerCalibration, advancing the output
               // rebuilds and reselects the signal list instead. If no box can advance,
               // BeforeAutoSelectComboBox has still run, but AfterAutoSelectComboBox is not
               // called.
               foreach (ComboBox comboBox in autoSelectComboBoxes)
               {
                  if (SelectNextComboItem(comboBox))
                  {
                     AfterAutoSelectComboBox();
                     return;
                  }
               }
               // ReSharper disable RedundantJumpStatement
               return;
               // ReSharper restore RedundantJumpStatement
            }

            if (e.Modifiers == Keys.Shift)
            {
               BeforeAutoSelectComboBox();
               // Example with the boxes signal at 0 and output at 2: signal cannot go back and is
               // pushed, output moves to 1, and then signal is set to its last item, which in
               // TransducerCalibration is the last entry of the list rebuilt for that output.
               var prevBoxes = new System.Collections.Generic.Stack<ComboBox>();
               foreach (ComboBox comboBox in autoSelectComboBoxes)
               {
                  if (SelectPrevComboItem(comboBox))
                  {
                     while (prevBoxes.Count > 0)
                     {
                        ComboBox prevBox = prevBoxes.Pop();
                        // An empty box gets -1, which means no selection.
                        prevBox.SelectedIndex = prevBox.Items.Count - 1;
                     }
                     AfterAutoSelectComboBox();
                     break;
                  }
                  prevBoxes.Push(comboBox);
               }
            }
         }
      }

      protected virtual void OnEventKeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Return)
         {
            switch (e.Modifiers)
            {
               case Keys.None:
                  // Return moves the focus to the next tab stop and Shift+Return to the previous
                  // one, wrapping at the ends without entering nested controls.
                  SelectNextControl(ActiveControl, true, true, false, true);
                  break;

               case Keys.Shift:
                  SelectNextControl(ActiveControl, false, true, false, true);
                  break;
            }
         }
      }

      #endregion

      /// <summary>
      /// Sets DPI-based scaling against 120 dpi.
      /// </summary>
      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // CalibrationControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.Name = "CalibrationControl";
         this.ResumeLayout(false);
      }

   }
}
