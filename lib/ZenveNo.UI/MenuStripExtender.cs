/*
 * Lets each menu item follow another item's enabled, visible and checked state, as a Windows Forms
 * extender provider that puts a Reference property on menu items. SetReference records the pair in
 * one dictionary and subscribes to the reference's three change events. Reference_Changed walks
 * the dictionary and copies the sender's state to every item that follows it. An item that refers
 * to itself is stored but gets no subscription.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// Gives each menu item a Reference: the item whose state (enabled, visible, checked) the menu
    /// item follows. An item referring to itself keeps its own state.
    /// </summary>
    [ProvideProperty("Reference", typeof(ToolStripMenuItem))]
    public class MenuStripExtender : Component, IExtenderProvider
    {
        /// <summary>
        /// Maps each following item to the item it follows; a pair whose key equals its value keeps
        /// its own state and has no event handlers.
        /// </summary>
        private readonly Dictionary<ToolStripMenuItem, ToolStripMenuItem> references = new Dictionary<ToolStripMenuItem, ToolStripMenuItem>();

        public MenuStripExtender(IContainer container)
        {
            // Adding the component to the container ties its disposal to the container's.
            container.Add(this);
        }

        public bool CanExtend(object extendee)
        {
            return extendee is ToolStripMenuItem;
        }

        [DefaultValue(null)]
        public ToolStripMenuItem GetReference(ToolStripMenuItem item)
        {
            ToolStripMenuItem reference;
            return references.TryGetValue(item, out reference) ? reference : null;
        }

        public void SetReference(ToolStripMenuItem item, ToolStripMenuItem reference)
        {
            ToolStripMenuItem old = GetReference(item);
            // Unhook the previous reference; a self-reference was never hooked, so it is skipped.
            if (old != null && !ReferenceEquals(old, item))
            {
                old.EnabledChanged -= Reference_Changed;
                old.VisibleChanged -= Reference_Changed;
                old.CheckedChanged -= Reference_Changed;
            }
            // Null drops the entry, so GetReference returns null again.
            if (reference == null)
            {
                references.Remove(item);
                return;
            }
            references[item] = reference;
            if (!ReferenceEquals(reference, item))
            {
                reference.EnabledChanged += Reference_Changed;
                reference.VisibleChanged += Reference_Changed;
                reference.CheckedChanged += Reference_Changed;
                // Copy the state at once, so the item matches before the reference's first change
                // event.
                Follow(item, reference);
            }
        }

        private void Reference_Changed(object sender, System.EventArgs e)
        {
            // Every item following the sender is updated, so one reference can drive several menu
            // items.
            foreach (KeyValuePair<ToolStripMenuItem, ToolStripMenuItem> pair in references)
                if (ReferenceEquals(pair.Value, sender) && !ReferenceEquals(pair.Key, pair.Value))
                    Follow(pair.Key, pair.Value);
        }

        private static void Follow(ToolStripMenuItem item, ToolStripMenuItem reference)
        {
            item.Enabled = reference.Enabled;
            // Available holds the reference's own visibility setting, while Visible reads false
            // whenever its menu is not shown.
            item.Visible = reference.Available;
            item.Checked = reference.Checked;
        }
    }
}
