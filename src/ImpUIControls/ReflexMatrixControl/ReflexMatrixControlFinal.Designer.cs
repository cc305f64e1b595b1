using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImpUIControls.ReflexMatrixControl
{
    partial class ReflexMatrixControlFinal
    {
        #region IDispose Overrides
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


            if (disposing && reflexMatrixControl1 != null)
            {
                reflexMatrixControl1.startManualTestEvent -= StartManualTest;
                reflexMatrixControl1.endOfManualTestEvent -= EndOfManualTest;
                reflexMatrixControl1.UpdateMainGraphTitleEvent -= UpdateMainGraphTitleFunction;
                reflexMatrixControl1.CloseZoomForm();
                reflexMatrixControl1.Dispose();
            }
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Contextmenü für Reflex control
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Menüpunkt für links in Context menu.
        /// Anzeigeort wechseln.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;

        /// <summary>
        /// Menüpunkt für rechts in Context menu.
        /// Anzeigeort wechseln.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;

        /// <summary>
        /// Menüpunkt für only selected im Contextmenu.
        /// Anzeigeort wechseln.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem showSelectedToolStripMenuItem;

        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.Button plusButton;
        private ZenveNo.UI.Button minusButton;
        private ZenveNo.UI.Button SpeakersButton;
        private ReflexMatrixControl reflexMatrixControl1;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexMatrixControlFinal));
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            showSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            groupBox1 = new ZenveNo.UI.GroupBox();
            reflexMatrixControl1 = new ReflexMatrixControl();
            minusButton = new ZenveNo.UI.Button();
            plusButton = new ZenveNo.UI.Button();
            SpeakersButton = new ZenveNo.UI.Button();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            contextMenuStrip1.SuspendLayout();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.leftToolStripMenuItem,
            this.rightToolStripMenuItem,
            this.showSelectedToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Click += new System.EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Click += new System.EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            this.showSelectedToolStripMenuItem.Click += new System.EventHandler(this.showSelectedToolStripMenuItem_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.reflexMatrixControl1);
            this.groupBox1.Controls.Add(this.minusButton);
            this.groupBox1.Controls.Add(this.plusButton);
            this.groupBox1.Controls.Add(this.SpeakersButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintType = ZenveNo.UI.GroupBox.PaintTypes.PaintTransparent;
            this.groupBox1.TabStop = false;
            // 
            // reflexMatrixControl1
            // 
            this.reflexMatrixControl1.AllowDrawning = true;
            resources.ApplyResources(this.reflexMatrixControl1, "reflexMatrixControl1");
            this.reflexMatrixControl1.DisplayAs_0_15 = false;
            this.reflexMatrixControl1.DisplayMode = ImpUIControls.ReflexMatrixControl.DisplayMode.DisplayAll;
            this.reflexMatrixControl1.DisplayPositive = true;
            this.reflexMatrixControl1.DrawAsGraph = true;
            this.reflexMatrixControl1.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.reflexMatrixControl1.ImpCurrentSelectedEarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.reflexMatrixControl1.IndividualReflexSelection = false;
            this.reflexMatrixControl1.IsActivate = false;
            this.reflexMatrixControl1.ManualMode = false;
            this.reflexMatrixControl1.Name = "reflexMatrixControl1";
            this.reflexMatrixControl1.ProbeToneFrequency = ZALNERO.Titan.Suite.Impedance.Enums.ProbeToneFrequency.F226;
            this.reflexMatrixControl1.ShowLeft = false;
            this.reflexMatrixControl1.ShowRight = false;
            this.reflexMatrixControl1.ShowSelectedEar = false;
            this.reflexMatrixControl1.TestID = 0;
            // 
            // minusButton
            // 
            resources.ApplyResources(this.minusButton, "minusButton");
            this.minusButton.Image = global::ImpUIControls.Properties.Resources.zoom_minus;
            this.minusButton.ImageTransparentColor = Color.Empty;
            this.minusButton.Name = "minusButton";
            this.minusButton.TabStop = false;
            this.minusButton.Click += new System.EventHandler(this.button1_Click);
            // 
            // plusButton
            // 
            resources.ApplyResources(this.plusButton, "plusButton");
            this.plusButton.Image = global::ImpUIControls.Properties.Resources.Zoom_plus;
            this.plusButton.ImageTransparentColor = Color.Empty;
            this.plusButton.Name = "plusButton";
            this.plusButton.TabStop = false;
            this.plusButton.Click += new System.EventHandler(this.plusButton_Click);
            // 
            // SpeakersButton
            // 
            resources.ApplyResources(this.SpeakersButton, "SpeakersButton");
            this.SpeakersButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.SpeakersButton.FlatAppearance.BorderSize = 2;
            this.SpeakersButton.ImageTransparentColor = Color.Empty;
            this.SpeakersButton.Name = "SpeakersButton";
            this.SpeakersButton.TabStop = false;
            this.SpeakersButton.Click += new System.EventHandler(this.SpeakersButton_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 2000;
            this.toolTip1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // associatedTests
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "ReflexMatrixControlFinal";
            this.Load += new System.EventHandler(this.ReflexMatrixControlFinal_Load);
            this.Resize += new System.EventHandler(this.ReflexMatrixControlFinal_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
