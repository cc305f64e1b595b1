using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.Titan.SuiteControls
{
    partial class SessionListControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SessionListControl));
            this.menuGroupBox = new ZenveNo.UI.MenuGroupBox();
            this.comboBox1 = new CheckComboBox();
            this.iconButtonCurrentSession = new ZenveNo.UI.IconButton();
            this.pictureBoxDevider = new System.Windows.Forms.PictureBox();
            this.sessionList1 = new ZALNERO.Titan.SuiteControls.SessionList();
            this.menuGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDevider)).BeginInit();
            this.SuspendLayout();
            // 
            // menuGroupBox
            // 
            this.menuGroupBox.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.WebStandard;
            this.menuGroupBox.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LightBackground;
            this.menuGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox.Controls.Add(this.comboBox1);
            this.menuGroupBox.Controls.Add(this.iconButtonCurrentSession);
            this.menuGroupBox.Controls.Add(this.pictureBoxDevider);
            this.menuGroupBox.Controls.Add(this.sessionList1);
            this.menuGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuGroupBox.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox.HideControlsInCaption = false;
            this.menuGroupBox.Location = new System.Drawing.Point(0, 0);
            this.menuGroupBox.Margin = new System.Windows.Forms.Padding(0, 4, 4, 4);
            this.menuGroupBox.Minimized = true;
            this.menuGroupBox.MinimumSize = new System.Drawing.Size(0, 57);
            this.menuGroupBox.Name = "menuGroupBox";
            this.menuGroupBox.Padding = new System.Windows.Forms.Padding(21, 14, 48, 16);
            this.menuGroupBox.Size = new System.Drawing.Size(269, 117);
            this.menuGroupBox.TabIndex = 8;
            this.menuGroupBox.Text = "Session";
            this.menuGroupBox.Collapsed += new ZenveNo.UI.MenuGroupBox.CollapsedHandler(this.menuGroupBox_Collapsed);
            this.menuGroupBox.Expanded += new ZenveNo.UI.MenuGroupBox.ExpandedHandler(this.menuGroupBox_Expanded);
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.comboBox1.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBox1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboBox1.ForeColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.comboBox1.IntegralHeight = false;
            this.comboBox1.Location = new System.Drawing.Point(104, 90);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(160, 22);
            this.comboBox1.TabIndex = 8;
            this.comboBox1.Visible = false;
            this.comboBox1.CheckChanged += new System.EventHandler(this.sessionList_CheckedChanged);
            this.comboBox1.IndexChanged += new System.EventHandler(this.sessionList_SelectedIndexChanged);
            // 
            // iconButtonCurrentSession
            // 
            this.iconButtonCurrentSession.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iconButtonCurrentSession.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.iconButtonCurrentSession.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonCurrentSession.Image = ((System.Drawing.Image)(resources.GetObject("iconButtonCurrentSession.Image")));
            this.iconButtonCurrentSession.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonCurrentSession.Location = new System.Drawing.Point(228, 25);
            this.iconButtonCurrentSession.Margin = new System.Windows.Forms.Padding(4);
            this.iconButtonCurrentSession.Name = "iconButtonCurrentSession";
            this.iconButtonCurrentSession.Size = new System.Drawing.Size(32, 30);
            this.iconButtonCurrentSession.TabIndex = 7;
            this.iconButtonCurrentSession.Click += new System.EventHandler(this.iconButtonCurrentSession_Click);
            // 
            // pictureBoxDevider
            // 
            this.pictureBoxDevider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBoxDevider.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.pictureBoxDevider.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDevider.Image")));
            this.pictureBoxDevider.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxDevider.Location = new System.Drawing.Point(121, 106);
            this.pictureBoxDevider.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxDevider.Name = "pictureBoxDevider";
            this.pictureBoxDevider.Size = new System.Drawing.Size(32, 5);
            this.pictureBoxDevider.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxDevider.TabIndex = 5;
            this.pictureBoxDevider.TabStop = false;
            this.pictureBoxDevider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxDevider_MouseDown);
            this.pictureBoxDevider.MouseEnter += new System.EventHandler(this.pictureBoxDevider_MouseEnter);
            this.pictureBoxDevider.MouseLeave += new System.EventHandler(this.pictureBoxDevider_MouseLeave);
            this.pictureBoxDevider.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxDevider_MouseMove);
            this.pictureBoxDevider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxDevider_MouseUp);
            // 
            // sessionList1
            // 
            this.sessionList1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.sessionList1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.sessionList1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.sessionList1.Location = new System.Drawing.Point(20, 14);
            this.sessionList1.Margin = new System.Windows.Forms.Padding(0);
            this.sessionList1.Name = "sessionList1";
            this.sessionList1.SelectedIndex = -1;
            this.sessionList1.Size = new System.Drawing.Size(204, 87);
            this.sessionList1.TabIndex = 4;
            this.sessionList1.SelectedIndexChanged += new System.EventHandler(this.sessionList_SelectedIndexChanged);
            this.sessionList1.CheckedChanged += new System.EventHandler(this.sessionList_CheckedChanged);
            // 
            // SessionListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.menuGroupBox);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SessionListControl";
            this.Size = new System.Drawing.Size(269, 117);
            this.Load += new System.EventHandler(this.SessionListControl_Load);
            this.menuGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDevider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private MenuGroupBox menuGroupBox;
        private SessionList sessionList1;
        private PictureBox pictureBoxDevider;
        private IconButton iconButtonCurrentSession;
        private CheckComboBox comboBox1;
    }
}
