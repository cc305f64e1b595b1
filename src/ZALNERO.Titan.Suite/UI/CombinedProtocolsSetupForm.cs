/*
 * Builds a dialog with two protocol trees side by side and an OK button that closes it with
 * DialogResult.OK. The left tree lists the Imp and Oae protocols, and the right tree lists the
 * combined Imp and Oae setups.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.UI
{
    public class CombinedProtocolsSetupForm : Form
    {
        private System.ComponentModel.IContainer components;
        private TreeView treeView1;
        private TreeView treeView2;
        private ZenveNo.UI.Button button1;

        public CombinedProtocolsSetupForm()
        {
            InitializeComponent();
        }

        private void treeView2_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TreeNode tympReflexProtocolNode = new TreeNode("Tymp & reflex  protocol");
            TreeNode reflexProtocolNode = new TreeNode("Reflex protocol");
            TreeNode impNode = new TreeNode("Imp", new TreeNode[] { tympReflexProtocolNode, reflexProtocolNode });
            TreeNode teoaeProtocolNode = new TreeNode("Teoae protocol");
            TreeNode dpoaeProtocolNode = new TreeNode("Dpoae protocol");
            TreeNode oaeNode = new TreeNode("Oae", new TreeNode[] { teoaeProtocolNode, dpoaeProtocolNode });
            TreeNode tympNode = new TreeNode("Tymp");
            TreeNode reflexNode = new TreeNode("Reflex");
            TreeNode combinedImpNode = new TreeNode("Imp: Tymp & reflex protocol", new TreeNode[] { tympNode, reflexNode });
            TreeNode teoaeNode = new TreeNode("Teoae");
            TreeNode combinedOaeNode = new TreeNode("Oae: Dpoae protocol", new TreeNode[] { teoaeNode });
            this.treeView1 = new TreeView();
            this.treeView2 = new TreeView();
            this.button1 = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Location = new Point(12, 12);
            this.treeView1.Name = "treeView1";
            tympReflexProtocolNode.Name = "Tymp & reflex  protocol";
            tympReflexProtocolNode.Text = "Tymp & reflex  protocol";
            reflexProtocolNode.Name = "Reflex protocol";
            reflexProtocolNode.Text = "Reflex protocol";
            impNode.Name = "Imp";
            impNode.Text = "Imp";
            teoaeProtocolNode.Name = "Teoae protocol";
            teoaeProtocolNode.Text = "Teoae protocol";
            dpoaeProtocolNode.Name = "Dpoae protocol";
            dpoaeProtocolNode.Text = "Dpoae protocol";
            oaeNode.Name = "Oae";
            oaeNode.Text = "Oae";
            this.treeView1.Nodes.AddRange(new TreeNode[] { impNode, oaeNode });
            this.treeView1.Size = new Size(228, 429);
            this.treeView1.TabIndex = 0;
            // 
            // treeView2
            // 
            this.treeView2.Location = new Point(438, 12);
            this.treeView2.Name = "treeView2";
            tympNode.Name = "Tymp";
            tympNode.Text = "Tymp";
            reflexNode.Name = "Node0";
            reflexNode.Text = "Reflex";
            combinedImpNode.Name = "Imp";
            combinedImpNode.Text = "Imp: Tymp & reflex protocol";
            teoaeNode.Name = "Teoae protocol";
            teoaeNode.Text = "Teoae";
            combinedOaeNode.Name = "Oae";
            combinedOaeNode.Text = "Oae: Dpoae protocol";
            this.treeView2.Nodes.AddRange(new TreeNode[] { combinedImpNode, combinedOaeNode });
            this.treeView2.Size = new Size(228, 429);
            this.treeView2.TabIndex = 0;
            this.treeView2.AfterSelect += new TreeViewEventHandler(this.treeView2_AfterSelect);
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(590, 515);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // CombinedProtocolsSetupForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(678, 550);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.treeView2);
            this.Controls.Add(this.treeView1);
            this.Name = "CombinedProtocolsSetupForm";
            this.Text = "CombinedProtocolsSetupForm";
            this.ResumeLayout(false);
        }
    }
}
