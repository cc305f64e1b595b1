/*
 * Serves as the base for the suite's user controls, giving each one a list of associated test
 * numbers, an activation flag, a test type and a size class. The list is private, and the
 * AssociatedTests property copies it both ways, so callers change it only through the setter or
 * the associate and disassociate methods. GetControlSize chooses Small, Medium or Large by
 * comparing the display rectangle with three minimum sizes. The menu click handler keeps at least
 * one test associated at all times.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo;
using ZALNERO.Titan.Suite.Impedance.Common_controls;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpUIControls
{
    public class TitanUserControl : IAUserControl
    {
        protected TitanControlSize controlSize = TitanControlSize.Large;
        protected bool isActivated;
        protected Size minLarge;
        protected Size minMedium;

        protected Size minSmall;
        private List<int> associatedTests = new List<int>();

        protected TestType testType = TestType.NoTest;
        /// <summary>
        /// Public field, Right by default.
        /// </summary>
        public ZenveNo.GeneralSuiteAndModuleInterface.EarSide selectedEar =
            ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;

        public TestType TestType
        {
            get { return testType; }
        }

        /// <summary>
        /// The getter returns a new copy, so adding to the result does not change the control; the
        /// setter clears the list and then copies the given items.
        /// </summary>
        public List<int> AssociatedTests
        {
            get
            {
                var toReturn = new List<int>();
                toReturn.AddRange(associatedTests);
                return toReturn;
            }
            set
            {
                associatedTests.Clear();
                associatedTests.AddRange(value);
            }
        }
        public bool AssociatedTestsContains(int test)
        {
            return AssociatedTests.Contains(test);
        }

        /// <summary>
        /// Returns false and adds nothing if the test is already in the list, so the list holds no
        /// duplicates.
        /// </summary>
        public bool AssociateWithTest(int test)
        {
            if (associatedTests.Contains(test)) return false;
            associatedTests.Add(test);
            return true;
        }

        public bool DisassociateWithTest(int test)
        {
            if (!associatedTests.Contains(test)) return false;
            associatedTests.Remove(test);
            return true;
        }

        public bool IsActivated
        {
            get { return isActivated; }
        }

        public new Control GetControl()
        {
            return this;
        }

        /// <summary>
        /// Returns Large if any of the three minimum sizes is unset. For example, with minSmall
        /// 100x50 and minLarge 300x200, a 250x100 area is not Small, is not wider than 300, and so
        /// is Medium.
        /// </summary>
        public TitanControlSize GetControlSize()
        {
            if (minSmall.IsEmpty || minMedium.IsEmpty || minLarge.IsEmpty)
                return TitanControlSize.Large;

            Size DRsize =
                DisplayRectangle.
                Size;
            if (DRsize.Height < minSmall.Height || DRsize.Width < minSmall.Width)
                return TitanControlSize.Small;

            if (DRsize.Height > minLarge.Height && DRsize.Width > minLarge.Width)
                return TitanControlSize.Large;

            return TitanControlSize.Medium;
        }

        public virtual void InvalidateAll()
        {
        }

        /// <summary>
        /// The sender must be a ToolStripMenuItem whose Tag is an int. If the tests are {3},
        /// unchecking 3 re-checks the item and keeps {3}; if they are {3,5}, unchecking 5 leaves
        /// {3}.
        /// </summary>
        protected void DWAssociateTest_Click(object sender, System.EventArgs e)
        {
            var item = (ToolStripMenuItem) sender;
            int testNum = (int) item.Tag;
            if (item.Checked)
                AssociateWithTest(testNum);
            else if (associatedTests.Count > 1)
                DisassociateWithTest(testNum);
            else
                item.Checked = true;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TitanUserControl
            // 
            this.Name = "TitanUserControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
