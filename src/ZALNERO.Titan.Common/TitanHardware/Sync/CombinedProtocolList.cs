namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    using System.Collections.Generic;
    using ZenveNo.GeneralHardware.DeviceSync;
    using ModuleId = ZenveNo.DatabaseInterface.ModuleId;

    /// <summary>
    /// Holds the list of combined protocols.
    /// </summary>
    internal partial class CombinedProtocolList : ICombinedProtocolList
    {
        /// <summary>
        /// Strategy used to load/save protocol information on the hardware.
        /// </summary>
        private readonly IHardwareProtocolLoadSave loadSaveStrategy;

        /// <summary>
        /// Value indicating whether the list in memory has any differences with
        /// the list on the hardware.
        /// </summary>
        private bool listChanged;

        /// <summary>
        /// List of protocols
        /// </summary>
        private readonly List<ICombinedProtocol> protocols = new List<ICombinedProtocol>();

        /// <summary>
        /// List of protocols that have been removed after the last save.
        /// </summary>
        private readonly List<ICombinedProtocol> removedProtocols = new List<ICombinedProtocol>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CombinedProtocolList"/> class.
        /// </summary>
        /// <param name="loadSaveStrategy">Strategy used to load/save protocol
        /// information on the hardware.</param>
        public CombinedProtocolList(IHardwareProtocolLoadSave loadSaveStrategy)
        {
            this.loadSaveStrategy = loadSaveStrategy;
        }

        /// <summary>
        /// Gets the number of combined protocols in this list.
        /// </summary>
        public int Count
        {
            get { return this.protocols.Count; }
        }

        /// <summary>
        /// Loads the list of combined protocols from the hardware.
        /// </summary>
        public void Load()
        {
            // Any unsaved changes in memory are discarded; the hardware list replaces them.
            this.protocols.Clear();

            // Load from hardware
            foreach (var protocol in this.loadSaveStrategy.LoadList())
            {
                this.protocols.Add(protocol);
            }

            this.listChanged = false;
            // Pending removals are dropped too, so protocols removed before the reload are not
            // deleted by a later Save.
            this.removedProtocols.Clear();
        }

        /// <summary>
        /// Checks if a combined protocol with specified name exists in the list.
        /// </summary>
        /// <param name="name">Name to search for.</param>
        /// <returns>True if protocol already exists, false otherwise.</returns>
        public bool Contains(string name)
        {
            // The lookup goes through CombinedProtocol.Equals, which compares names only, so a
            // temporary instance with the same name is enough.
            return this.protocols.Contains(new CombinedProtocol(name));
        }

        /// <summary>
        /// Creates a new combined protocol with set module id to be added to the list,
        /// assigns it a new free slot.
        /// </summary>
        /// <param name="name">Name for the protocol.</param>
        /// <param name="module">First module id; ModuleId.None adds no protocol.</param>
        /// <returns>New combined protocol.</returns>
        /// <remarks>If name is already taken, the existing protocol is replaced and
        /// kept as removed.</remarks>
        public ICombinedProtocol NewCombinedProtocol(string name, ModuleId module)
        {
            var protocol = new CombinedProtocol(name);
            if (module != ModuleId.None)
            {
                protocol.AddProtocol(module);
            }

            // IndexOf matches by name, so an existing protocol with the same name is found here.
            int idx = this.protocols.IndexOf(protocol);
            if (idx == -1)
            {
                this.protocols.Add(protocol);
                this.listChanged = true;
            }
            else
            {
                // Protocol already exists, delete and keep a record of it in case the user cancels.
                this.removedProtocols.Add(this.protocols[idx]);
                this.protocols[idx] = protocol;
            }

            return protocol;
        }

        /// <summary>
        /// Marks an index as removed. The protocol will be deleted if the list is saved to hardware.
        /// </summary>
        /// <param name="index">Index of the protocol to remove.</param>
        public void RemoveCombinedProtocol(int index)
        {
            // The entry is recorded before removal so Save can delete it from the hardware; an
            // out-of-range index throws before anything changes.
            this.removedProtocols.Add(this.protocols[index]);
            this.protocols.RemoveAt(index);
            this.listChanged = true;
        }

        /// <summary>
        /// Marks a combined protocol as being swapped. A record of this action will be saved.
        /// </summary>
        /// <param name="combinedProtocol1Index">Index of one of the protocols to swap.</param>
        /// <param name="combinedProtocol2Index">Index of the other protocol to swap.</param>
        public void Swap(int combinedProtocol1Index, int combinedProtocol2Index)
        {
            // Swapping an index with itself changes nothing, so the list is not marked as changed.
            if (combinedProtocol1Index == combinedProtocol2Index)
            {
                return;
            }

            var auxProtocol = this.protocols[combinedProtocol1Index];
            var protocol2 = this.protocols[combinedProtocol2Index];
            this.protocols[combinedProtocol1Index] = protocol2;
            this.protocols[combinedProtocol2Index] = auxProtocol;
            this.listChanged = true;
        }

        /// <summary>
        /// Gets the combined protocol at the specified index.
        /// </summary>
        /// <param name="index">Index of the combined protocol to retrieve.</param>
        /// <returns>The combined protocol at the specified index.</returns>
        public ICombinedProtocol this[int index]
        {
            get
            {
                return this.protocols[index];
            }
        }

        /// <summary>
        /// Saves the protocol list to the hardware.
        /// </summary>
        public void Save()
        {
            // The firmware check comes before any delete or write, so if it throws, the hardware
            // is left untouched.
            this.loadSaveStrategy.CheckFirmwareVersion();

            // Delete removed protocols, even if the list has not changed, the actual
            // files of the protocols may have changed
            this.loadSaveStrategy.RemoveCombinedProtocols(this.removedProtocols);

            // Saves the protocols in the list on their location (or save protocols
            // being overwritten from a removed protocol).
            var protocolIdList = new List<CombinedProtocol>();
            // Every item is cast to CombinedProtocol, so other ICombinedProtocol implementations
            // in the list would throw here.
            foreach (CombinedProtocol protocol in this.protocols)
            {
                protocolIdList.Add(protocol);
                if (!protocol.OnHardware)
                {
                    // The strategy may set listChanged itself, for example when it assigns a new
                    // slot, so the list is then written further down.
                    this.loadSaveStrategy.SaveCombinedProtocol(protocol, ref this.listChanged);
                    protocol.OnHardware = true;
                }
            }

            // Stores the list if needed
            if (this.listChanged)
            {
                this.loadSaveStrategy.SaveList(protocolIdList);
            }

            // Pending state is cleared only after every step succeeds; if an exception occurs
            // midway, the removals stay queued for the next attempt.
            this.removedProtocols.Clear();
            this.listChanged = false;
        }
        
        /// <summary>
        /// Gets a list of all the combined protocols in the list.
        /// </summary>
        public IEnumerable<ICombinedProtocol> Protocols
        {
            // This returns the live internal list, so callers see later changes to it.
            get { return this.protocols; }
        }
    }
}
