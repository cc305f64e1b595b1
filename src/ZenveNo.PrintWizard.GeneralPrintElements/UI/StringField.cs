using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
	/// <summary>
	/// Represents a <see cref="Field"/>-<see cref="Value"/> pair of <see cref="Label"/>
	/// controls.
	/// </summary>
	public class StringField : UserControl
	{
		private System.ComponentModel.IContainer components;
		private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelField;
		private System.Windows.Forms.Label labelValue;

		/// <summary>
		/// Gets a reference to the <see cref="Field"/>.
		/// </summary>
		/// <value>A reference to the <see cref="Field"/>.</value>
		public Label Field { get { return labelField; } }

		/// <summary>
		/// Gets a reference to the <see cref="Value"/>.
		/// </summary>
		/// <value>A reference to the <see cref="Value"/>.</value>
		public Label Value { get { return labelValue; } }

        [DefaultValue(true)]
        public bool ShowField
        {
            // Visible reads false while any parent is hidden, so this can return false right after
            // being set to true.
            get { return labelField.Visible; }
            set { labelField.Visible = value; }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="StringField"/> class.
		/// </summary>
		public StringField()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringField"/> class.
		/// </summary>
		/// <param name="field">The name of the data represented by
		/// <paramref name="value"/>.</param>
		/// <param name="value">The data to display.</param>
		public StringField(string field, string value) : this()
		{
			labelField.Text = field;
			labelValue.Text = value;
		}

        /// <summary>
        /// Visibility is applied after both texts are set.
        /// </summary>
        public StringField(string field, string value, bool showField) : this(field, value)
        {
            labelField.Visible = showField;
        }

		/// <summary>
		/// This hides Control.Width, so code that sets Width through a Control reference skips
		/// these minimum widths. This setter never assigns base.Width.
		/// </summary>
		public new int Width   // adjusts the labels' minimum widths
		{
			get { return base.Width; }
			set
			{
				// Below 222 both labels get half the width minus 22. From 222 up the field label
				// stays at 100 and the value label takes the rest. The two branches meet at 221
				// (99/99) and 222 (100/100). Example: 300 gives 100 and 178.
				if (value < 222)
				{
					int size = (value - 22) / 2;        // the remainder(22) is the control offset
					labelField.MinimumSize = new Size(size, 0);
					labelValue.MinimumSize = new Size(size, 0);
				}
				else
				{
					labelField.MinimumSize = new Size(100, 0);
					labelValue.MinimumSize = new Size(value - 122, 0);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringField));
			this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
			this.labelField = new System.Windows.Forms.Label();
			this.labelValue = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelField, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelValue, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// labelField
			// 
			resources.ApplyResources(this.labelField, "labelField");
			this.labelField.ForeColor = System.Drawing.Color.Black;
			this.labelField.Name = "labelField";
			// 
			// labelValue
			// 
			resources.ApplyResources(this.labelValue, "labelValue");
			this.labelValue.ForeColor = System.Drawing.Color.Black;
			this.labelValue.Name = "labelValue";
			// 
			// StringField
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "StringField";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
