// Stand-in for a commercial run-time form designer library (not served by any registry): the toolbox that places new controls on the designer.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Spire.Designer.Components
{
    /// <summary>
    /// The toolbox: its items grouped by category. A double click places the item's control on
    /// the FormDesigner's container; an item can also be dragged onto the container.
    /// </summary>
    public class ToolBoxControl : UserControl
    {
        private readonly TreeView treeView;
        private readonly ImageList imageList;
        private readonly List<KeyValuePair<string, ToolboxItem>> items = new List<KeyValuePair<string, ToolboxItem>>();

        public ToolBoxControl()
        {
            imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            treeView = new TreeView();
            treeView.Dock = DockStyle.Fill;
            treeView.BorderStyle = BorderStyle.None;
            treeView.HideSelection = false;
            treeView.ImageList = imageList;
            treeView.NodeMouseDoubleClick += TreeView_NodeMouseDoubleClick;
            treeView.ItemDrag += TreeView_ItemDrag;
            treeView.KeyDown += (sender, e) => OnKeyDown(e);
            Controls.Add(treeView);
        }

        /// <summary>
        /// The category of items added without one.
        /// </summary>
        public string DefaultCategory { get; set; }

        /// <summary>
        /// The category shown opened.
        /// </summary>
        public string SelectedCategory { get; set; }

        /// <summary>
        /// The designer that new controls are placed on.
        /// </summary>
        public FormDesigner FormDesigner { get; set; }

        public void AddToolboxItem(ToolboxItem item, string category)
        {
            items.Add(new KeyValuePair<string, ToolboxItem>(string.IsNullOrEmpty(category) ? DefaultCategory : category, item));
        }

        /// <summary>
        /// Shows the items added, by category.
        /// </summary>
        public void LoadToolBox()
        {
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            imageList.Images.Clear();
            imageList.Images.Add(new Bitmap(16, 16));
            foreach (KeyValuePair<string, ToolboxItem> entry in items)
            {
                TreeNode categoryNode = treeView.Nodes[entry.Key];
                if (categoryNode == null)
                {
                    categoryNode = treeView.Nodes.Add(entry.Key, entry.Key, 0, 0);
                }
                int image = 0;
                if (entry.Value.Bitmap != null)
                {
                    imageList.Images.Add(entry.Value.Bitmap);
                    image = imageList.Images.Count - 1;
                }
                TreeNode node = categoryNode.Nodes.Add(entry.Value.DisplayName, entry.Value.DisplayName, image, image);
                node.Tag = entry.Value;
            }
            if (SelectedCategory != null && treeView.Nodes[SelectedCategory] != null)
                treeView.Nodes[SelectedCategory].Expand();
            treeView.EndUpdate();
        }

        private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ToolboxItem item = e.Node.Tag as ToolboxItem;
            if (item != null && FormDesigner != null)
                FormDesigner.CreateComponent(item, new Point(FormDesigner.GridSize.Width, FormDesigner.GridSize.Height));
        }

        private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ToolboxItem item = ((TreeNode)e.Item).Tag as ToolboxItem;
            if (item != null)
                DoDragDrop(new DataObject(typeof(ToolboxItem).FullName, item), DragDropEffects.Copy);
        }
    }
}
