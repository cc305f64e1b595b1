namespace ZALNERO.TEOAE.TESettingsUI
{
  partial class SettingsDialog
  {
    private System.ComponentModel.IContainer components;
    private ZenveNo.UI.Button buttonOK;
    private ZenveNo.UI.Button buttonCancel;
    private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
    private ZenveNo.UI.MenuGroupBox menuGroupBox2;
    private System.Windows.Forms.ImageList TestTypeImages;
    private ZenveNo.UI.ListView testListView;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ImageList imageList1;
    private ZenveNo.UI.ScrollPanel panel1;
    private ZenveNo.UI.Button buttonCommonSettings;
    private ZenveNo.UI.CheckBox checkBoxHHU;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
      this.buttonOK = new ZenveNo.UI.Button();
      this.buttonCancel = new ZenveNo.UI.Button();
      this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
      this.menuGroupBox2 = new ZenveNo.UI.MenuGroupBox();
      this.buttonCommonSettings = new ZenveNo.UI.Button();
      this.testListView = new ZenveNo.UI.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.TestTypeImages = new System.Windows.Forms.ImageList(this.components);
      this.panel1 = new ZenveNo.UI.ScrollPanel();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.checkBoxHHU = new ZenveNo.UI.CheckBox();
      this.tableLayoutPanel1.SuspendLayout();
      this.menuGroupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.menuGroupBox2, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // menuGroupBox2
      // 
      this.menuGroupBox2.AllowDrop = true;
      this.menuGroupBox2.CanToggle = false;
      this.menuGroupBox2.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
      this.menuGroupBox2.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Normal;
      this.menuGroupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.menuGroupBox2.Controls.Add(this.buttonCommonSettings);
      this.menuGroupBox2.Controls.Add(this.testListView);
      resources.ApplyResources(this.menuGroupBox2, "menuGroupBox2");
      this.menuGroupBox2.ForeColor = System.Drawing.Color.White;
      this.menuGroupBox2.Name = "menuGroupBox2";
      this.menuGroupBox2.RoundedCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
      // 
      // buttonCommonSettings
      // 
      resources.ApplyResources(this.buttonCommonSettings, "buttonCommonSettings");
      this.buttonCommonSettings.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonCommonSettings.Name = "buttonCommonSettings";
      // 
      // testListView
      // 
      this.testListView.BackColor = System.Drawing.SystemColors.Window;
      this.testListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.testListView.CausesValidation = false;
      this.testListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
      resources.ApplyResources(this.testListView, "testListView");
      this.testListView.HideSelection = false;
      this.testListView.MultiSelect = false;
      this.testListView.Name = "testListView";
      this.testListView.Scrollable = false;
      this.testListView.ShowGroups = false;
      this.testListView.SmallImageList = this.TestTypeImages;
      this.testListView.UseCompatibleStateImageBehavior = false;
      this.testListView.SelectedIndexChanged += new System.EventHandler(this.testListView_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // TestTypeImages
      // 
      this.TestTypeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TestTypeImages.ImageStream")));
      this.TestTypeImages.TransparentColor = System.Drawing.Color.Transparent;
      this.TestTypeImages.Images.SetKeyName(0, "dsl_logo.bmp");
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      this.panel1.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Gradient;
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "");
      this.imageList1.Images.SetKeyName(1, "");
      this.imageList1.Images.SetKeyName(2, "");
      this.imageList1.Images.SetKeyName(3, "");
      this.imageList1.Images.SetKeyName(4, "");
      this.imageList1.Images.SetKeyName(5, "");
      this.imageList1.Images.SetKeyName(6, "");
      this.imageList1.Images.SetKeyName(7, "");
      this.imageList1.Images.SetKeyName(8, "");
      // 
      // checkBoxHHU
      // 
      resources.ApplyResources(this.checkBoxHHU, "checkBoxHHU");
      this.checkBoxHHU.ForeColor = System.Drawing.Color.White;
      this.checkBoxHHU.Image = null;
      this.checkBoxHHU.MinimumSize = new System.Drawing.Size(0, 0);
      this.checkBoxHHU.Name = "checkBoxHHU";
      this.checkBoxHHU.UseVisualStyleBackColor = true;
      this.checkBoxHHU.CheckedChanged += new System.EventHandler(this.checkBoxHHU_CheckedChanged);
      // 
      // SettingsDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.checkBoxHHU);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SettingsDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.SettingsDialog_Load);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.menuGroupBox2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
