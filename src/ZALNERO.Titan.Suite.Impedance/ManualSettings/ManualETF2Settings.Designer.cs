using ZenveNo.UI;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    partial class ManualETF2Settings
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualETF2Settings));
            this.label2 = new ZenveNo.UI.Label();
            this.slider1 = new ZenveNo.UI.Slider();
            this.label1 = new ZenveNo.UI.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // slider1
            // 
            this.slider1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.slider1, "slider1");
            this.slider1.ForeColor = System.Drawing.Color.White;
            this.slider1.LargeChange = 50;
            this.slider1.Maximum = 300;
            this.slider1.Minimum = -600;
            this.slider1.Name = "slider1";
            this.slider1.SmallChange = 50;
            this.slider1.TabStop = true;
            this.slider1.Value = 300;
            this.slider1.ValueChanged += new System.EventHandler(this.slider1_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ManualETF2Settings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.slider1);
            resources.ApplyResources(this, "$this");
            this.Name = "ManualETF2Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Slider slider1;
        private Label label1;
        private Label label2;
    }
}
