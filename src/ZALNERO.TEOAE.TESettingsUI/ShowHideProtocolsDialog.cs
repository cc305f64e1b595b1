using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TETestData;
using ZenveNo.UI;
using ZenveNo.UI.Properties;

namespace ZALNERO.TEOAE.TESettingsUI
{
    public partial class ShowHideProtocolsDialog : GradientForm
    {
        //RegionCodes from generalinterface maped with english keywords
        Dictionary<RegionCode, string> Dictionary = new Dictionary<RegionCode, string>(11);

        //GUIDs and corresponding named for language order.
        private List<ProtocolNameGUID> protocolNameGUIDs = new List<ProtocolNameGUID>();

        //returns GUIDs list of hidden protocols
        private List<string> hiddenguids = new List<string>();
        /// <summary>
        /// This stays empty unless OK was pressed. It then holds one GUID per unticked item.
        /// </summary>
        public List<string> HiddenGUIDList { get { return hiddenguids; } }


        /// <summary>
        /// Constructor for the dialog
        /// </summary>
        public ShowHideProtocolsDialog()
        {
            InitializeComponent();
            // The grouping constructor chains to this one, so the region names are filled before
            // any group is built.
            InitDictionary();
        }


        /// <summary>
        /// The constructor was added in order to build the ListView
        /// with all the available protocols.
        /// </summary>
        /// <param name="GroupedProtrcolList">Grouped protocols with boolean values showing whether 
        /// thay are selected or not. For example hidden protocols will be unseleceted (false).</param>
        public ShowHideProtocolsDialog(SortedList<RegionCode, SortedList<ProtocolNameGUID, bool>> GroupedProtrcolList)
            : this()
        {
            foreach (KeyValuePair<RegionCode, SortedList<ProtocolNameGUID, bool>> pair in GroupedProtrcolList)
            {
                // A region missing from InitDictionary throws KeyNotFoundException here. ES and
                // SE each get their own group, both with the Spain heading.
                ListViewGroup group = new ListViewGroup(Dictionary[pair.Key]);
                protocolView.Groups.Add(group);

                foreach (KeyValuePair<ProtocolNameGUID, bool> protocolEntry in pair.Value)
                {
                    ListViewItem item = new ListViewItem(protocolEntry.Key.name, group);
                    item.Checked = protocolEntry.Value;
                    item.Tag = protocolEntry.Key.guid;
                    protocolView.Items.Add(item);
                    // This list records every protocol that was shown, and okButton_Click looks up
                    // the GUIDs in it.
                    protocolNameGUIDs.Add(protocolEntry.Key); // for our own reference
                }

            }
        }
        
        /// <summary>
        /// Dictionary used to build the list groups from the region list.
        /// </summary>
        void InitDictionary()
        {
            Dictionary.Add(RegionCode.DK, Keywords.DK);
            Dictionary.Add(RegionCode.FR, Keywords.France);
            Dictionary.Add(RegionCode.DE, Keywords.Germany);
            Dictionary.Add(RegionCode.Neutral, Keywords.All);
            Dictionary.Add(RegionCode.ES, Keywords.Spain);
            Dictionary.Add(RegionCode.SE, Keywords.Spain);
            Dictionary.Add(RegionCode.UK, Keywords.UK);
            Dictionary.Add(RegionCode.Undefined, Keywords.UserDefined);
            Dictionary.Add(RegionCode.US, Keywords.US);
            Dictionary.Add(RegionCode.Europe, Keywords.Europe);
            Dictionary.Add(RegionCode.NorthAmerica, Keywords.NorthAmerica);
            Dictionary.Add(RegionCode.AU, Keywords.AU);
        }

        /// <summary>
        /// Opk pressed handle. 
        /// Saves the unselected GUIDs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Clearing first keeps repeated OK clicks from adding the same GUIDs twice.
            hiddenguids.Clear(); // ensurity

            foreach (ListViewItem item in protocolView.Items)
            {
                if (!item.Checked) // hidden protocol
                {
                    // find what protol that maps
                    foreach (ProtocolNameGUID pair in protocolNameGUIDs)
                    {
                        // Items are matched by the GUID stored in their Tag, so protocols that
                        // share a display name still resolve to their own GUID.
                        if (pair.guid == item.Tag as string)
                        {
                            hiddenguids.Add(pair.guid);
                            break;
                        }
                    }
                }
            }
        }
    }
}
