/*
 * Gives every page the same base look: double buffering, an 11-pixel Tahoma font and a 480 by 500
 * minimum size. The Teal background set in the constructor is replaced by Transparent when the
 * control loads, so it shows only before Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi
{
   [ToolboxItem(false)]
   public class UserControlBase : UserControl
   {
      public UserControlBase()
      {
         InitializeComponent();
         DoubleBuffered = true;
         BackColor = Color.Teal;
      }

      #region Event handlers
      private void UserControlBase_Load(object sender, EventArgs e)
      {
         // Invalidate repaints at once, so the parent shows through.
         BackColor = Color.Transparent;
         Invalidate();
      }

      #endregion

      #region Standard OnDispose
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion

      private void InitializeComponent()
      {
         SuspendLayout();

         AutoScaleMode = AutoScaleMode.None;
         BackColor = Color.Teal;
         Font = new Font("Tahoma", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
         MinimumSize = new Size(480, 500);
         Name = "UserControlBase";
         Size = new Size(480, 500);
         Load += new EventHandler(UserControlBase_Load);

         ResumeLayout(false);
      }

      private IContainer components = null;

   }
}
