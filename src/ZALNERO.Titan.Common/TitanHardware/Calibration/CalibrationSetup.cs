/*
 * Tracks which transducer type is attached to each output of the instrument and keeps that map in
 * step with the device. The constructor reads the transducer types each output supports from an
 * embedded XML resource, Load and Reload query the device for the current types, and the indexer
 * lets callers stage new types, recording each changed output until Apply passes that list to the
 * impedance and abris setups and clears it. After Connect, device status events arrive in
 * Event_ProbeShoulderBoxStatus, which refreshes probe, shoulder box, cable and transducer state
 * and raises ProbeShoulderBoxStatusChanged. ProgramShoulderBoxStatus and ProgramCableType send
 * settings to the device.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using ZenveNo.GeneralHardware.Auxiliary;
    using ZenveNo.GeneralHardware.Common;
    using ZenveNo.GeneralHardware.Common.Calibration;
    using IImpedanceSetup = ZenveNo.GeneralHardware.Impedance.Calibration.IImpedanceSetup;
    using IAbrisSetup = ZenveNo.GeneralHardware.ABRIS.Calibration.IAbrisSetup;
    using IDpoaeSetup = ZenveNo.GeneralHardware.OAE.Calibration.IDpoaeSetup;
    using ZenveNo.StandardCommunication;
    using ZenveNo.XmlTools;
    using ZALNERO.Titan.Common.TitanHardware.Impedance.Calibration;

    /// <summary>
    /// Implementation of ICalibrationSetup for the TITAN
    /// </summary>
    internal class CalibrationSetup : ICalibrationSetup, IProbeShoulderBoxStatus, IHardwareUser
    {
        private readonly IHardware hardware;
        /// <summary>
        /// Raw probe status word from the device; ProbeStatusOn treats only the value 1 as on,
        /// while the changed event reports any nonzero value as on.
        /// </summary>
        private short probeStatus;
        private ShoulderBoxStatus shoulderBoxStatus;

        /// <summary>
        /// Set only by Event_ProbeShoulderBoxStatus, so it keeps its default until the first status
        /// event or cable programming.
        /// </summary>
        private ShortExtensionCableStatus shortExtensionCableStatus;
        /// <summary>
        /// Contains the type of transducer mapped to each output.
        /// </summary>
        private readonly Dictionary<OutputTransducer, TransducerType> outputTypes = 
            new Dictionary<OutputTransducer, TransducerType>();

        /// <summary>
        /// Contains the outputs that have been changed so far but not yet applied.
        /// </summary>
        private readonly List<OutputTransducer> outputsChanged= new List<OutputTransducer>();

        /// <summary>
        /// Contains the supported transducer types for each transducer.
        /// </summary>
        private readonly Dictionary<OutputTransducer, List<TransducerType>> tranducerTypesList = new Dictionary<OutputTransducer, List<TransducerType>>();

        /// <summary>
        /// Ordiometric hardware transducer type for transducer in the probe.
        /// </summary>
        private HwTransducerType probeTranducerType= HwTransducerType.Unknown;
        /// <summary>
        /// Ordiometric hardware transducer type for transducer in the CONTRA channel.
        /// </summary>
        private HwTransducerType contraTranducerType= HwTransducerType.Unknown;
        /// <summary>
        /// Ordiometric hardware transducer type for transducer in the TPH channel
        /// </summary>
        private HwTransducerType headsetTranducerType= HwTransducerType.Unknown;
        /// <summary>
        /// Derived in Event_ProbeShoulderBoxStatus from the shoulder box and channel types; it
        /// stays Unknown unless the shoulder box is Interface.
        /// </summary>
        private CableType cableType= CableType.Unknown;

        private readonly ImpedanceSetup impedanceSetup;

        private readonly AbrisSetup abrisSetup;

        private readonly DpoaeSetup dpoaeSetup;

        private readonly XmlDocument transducerSupportDocument = new XmlDocument();

        /// <summary>
        /// The three sub-setups receive this instance and the same hardware, so they are created
        /// before any device query and share its state.
        /// </summary>
        public CalibrationSetup(IHardware hardware)
        {
            this.hardware = hardware;
            this.impedanceSetup = new ImpedanceSetup(this, hardware);
            this.abrisSetup = new AbrisSetup(this, hardware);
            this.dpoaeSetup = new DpoaeSetup(this, hardware);
            this.transducerSupportDocument.LoadXml(Titan.Common.TitanHardware.Properties.Resources.OutputTransducerSetup);
            // Each OutputTransducer element carries a Name attribute and child TransducerType
            // elements that list the types allowed on that output.
            var outputTransducers = XmlHelper.SelectNodes(this.transducerSupportDocument.DocumentElement, "OutputTransducer");
            foreach (XmlElement outputTransducersXmlElement in outputTransducers)
            {
                var outputTransducer = outputTransducersXmlElement.ReadValue("@Name", OutputTransducer.Undefined);

                // Elements whose Name reads as Undefined add no entry, so
                // GetSupportedTransducerTypes throws KeyNotFoundException for such outputs.
                if (outputTransducer != OutputTransducer.Undefined)
                {
                    var supportedRangesList = XmlHelper.SelectNodes(outputTransducersXmlElement, "TransducerType").Cast<XmlElement>().Select(transducerType => transducerType.ReadValue<TransducerType>());

                    // Dictionary.Add throws ArgumentException if the resource names the same
                    // output twice, which aborts construction.
                    this.tranducerTypesList.Add(outputTransducer, supportedRangesList.ToList());
                }
            }
        }

        public void Load()
        {
            var pars = new Parameters();
            var comm = this.hardware.Communication;
            try
            {
                comm.SendCommand((ushort)Command.GetHardwareConfig, ref pars);
            }
            catch (Exception)
            {
                // Ignore the first attempt
            }
            
            // The reply starts with two words that are skipped, then the probe status and the
            // shoulder box status, read in that order.
            pars.ReadInt16();
            pars.ReadInt16();
            this.probeStatus = pars.ReadInt16();
            this.shoulderBoxStatus = (ShoulderBoxStatus)pars.ReadInt16();

            // Clearing first removes every entry, including Pressure, which LoadOutputTypes never
            // writes, so reading this[Pressure] throws until a status event runs SetOutputTypes.
            this.outputTypes.Clear();
            this.LoadOutputTypes(false);
            // Staged changes are dropped because the map now reflects the device rather than
            // caller edits.
            this.outputsChanged.Clear();
        }

        public void BootedWithCalibrationFirmware()
        {
        }

        public void BootedWithImpFirmware()
        {
        }

        #region Events

        public event ProbeShoulderBoxStatusChangedDelegate ProbeShoulderBoxStatusChanged;

        #endregion

        #region Properties
        /// <summary>
        /// Ordiometric hardware transducer type for transducer in the probe.
        /// </summary>
        public HwTransducerType ProbeTransducerType
        {
            get
            {
                return this.probeTranducerType;
            }
        }
        /// <summary>
        /// Ordiometric hardware transducer type for transducer in the CONTRA channel.
        /// </summary>
        public HwTransducerType ContraTransducerType
        {
            get
            {
                return this.contraTranducerType;
            }
        }
        /// <summary>
        /// Ordiometric hardware transducer type for transducer in the TPH channel
        /// </summary>
        public HwTransducerType HeadsetTranducerType
        {
            get
            {
                return this.headsetTranducerType;
            }
        }

        #endregion

        public IImpedanceSetup ImpedanceSetup
        {
            get
            {
                return this.impedanceSetup;
            }
        }

        public IAbrisSetup AbrisSetup
        {
            get
            {
                return this.abrisSetup;
            }
        }

        public IDpoaeSetup DpoaeSetup
        {
            get
            {
                return this.dpoaeSetup;
            }
        }

        public IEnumerable<OutputTransducer> SupportedOutputs
        {
            get
            {
                yield return OutputTransducer.Probe;
                yield return OutputTransducer.Pressure;
                yield return OutputTransducer.ContraEar;
                yield return OutputTransducer.StereoHeadset;
                yield return OutputTransducer.MaskingHeadset;
            }
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for an output with no entry yet; the setter
        /// records the output without checking for duplicates, so setting the same output twice
        /// lists it twice.
        /// </summary>
        public TransducerType this[OutputTransducer output]
        {
            get
            {
                return this.outputTypes[output];
            }

            set
            {
                this.outputsChanged.Add(output);
                this.outputTypes[output] = value;
            }
        }

        public IEnumerable<TransducerType> GetSupportedTransducerTypes(OutputTransducer outputTransducer)
        {
            // Returns the list built from the XML resource; outputs absent from the resource throw
            // KeyNotFoundException.
            return this.tranducerTypesList[outputTransducer];
        }

        public void Apply()
        {
            // Both setups receive the same list instance, which is cleared once both calls return;
            // dpoaeSetup is not given the changed outputs.
            this.impedanceSetup.Apply(this.outputsChanged);
            this.abrisSetup.Apply(this.outputsChanged);
            this.outputsChanged.Clear();
        }

        public bool ProbeStatusOn
        {
            get
            {
                // Only exactly 1 counts as on; for example a status of 2 gives false here.
                if (this.probeStatus == 1)
                {
                    return true;
                }

                return false;
            }
        }

        public bool ShoulderBoxStatusOn
        {
            get
            {
                return this.shoulderBoxStatus != ShoulderBoxStatus.Disconnected;
            }
        }

        public void Reload()
        {
            // With the shoulder box disconnected only the probe entry is reread; the other outputs
            // keep their previous types.
            this.LoadOutputTypes(!this.ShoulderBoxStatusOn);
        }

        public ShoulderBoxStatus ShoulderBoxStatus
        {
            get
            {
                return this.shoulderBoxStatus;
            }
        }

        public void ProgramShoulderBoxStatus(ShoulderBoxStatus status)
        {
            // Disconnected is a state the device reports, not one that can be programmed, so it is
            // rejected before any command is sent.
            if (status == ShoulderBoxStatus.Disconnected)
            {
                throw new ArgumentException("Shoulderbox Status can not be set to disconnected.");
            }

            var pars = new Parameters();
            pars.Write((short)status);
            this.hardware.Communication.SendCommand((ushort)Command.SetShoulderBoxModelId, ref pars);
            // The cached status changes only after SendCommand returns, so a throwing command
            // leaves it unchanged.
            this.shoulderBoxStatus = status;
        }

        public CableType CableType
        {
            get
            {
                return this.cableType;
            }
        }

        public void ProgramCableType(CableType cableType, TransducerType transducerType)
        {
            // Cable programming needs the Interface shoulder box; the check uses the cached status
            // from Load or the last event.
            if (this.shoulderBoxStatus != ShoulderBoxStatus.Interface)
            {
                throw new NotSupportedException(
                    "The current shoulder box does not support cable programming.");
            }

            // ProbeOnly is a state derived from the device reply, not a value that can be sent.
            if (cableType == CableType.ProbeOnly)
            {
                throw new NotSupportedException(
                    "The cable cannot be set to unsupported mode.");
            }

            var pars = new Parameters();
            // Payload is the hardware transducer type followed by the cable type; unmapped
            // transducer types throw NotSupportedException here, before anything is sent.
            pars.Write((short)ConvertTransducerType(transducerType));
            pars.Write((short)cableType);

            this.hardware.Communication.SendCommand((ushort)Command.SetTransducerType, ref pars);
            // After programming, the configuration is read back and fed through the event handler,
            // so cached types, cable type and the changed event update just as for a
            // device-initiated status event.
            pars = new Parameters();
            this.hardware.Communication.SendCommand((ushort)Command.GetHardwareAndTransducerConfig, ref pars);
            this.Event_ProbeShoulderBoxStatus((ushort)Command.GetHardwareAndTransducerConfig, pars, null, 0);
        }

        public ShortExtensionCableStatus ShortExtensionCableStatus
        {
            get
            {
                return this.shortExtensionCableStatus;
            }
        }

        public void Connect(TitanHardware hardware)
        {
            // Until Connect is called, status changes from the device do not reach this instance;
            // Disconnect removes the receiver again.
            hardware.SetEventReceiver(Events.ProbeShoulderBoxStatus, this.Event_ProbeShoulderBoxStatus);
        }

        public void Disconnect(TitanHardware hardware)
        {
            hardware.RemoveEventReceiver(Events.ProbeShoulderBoxStatus);
        }

        private static TransducerType ReadNextType(ref Parameters parameters, bool abrType)
        {
            // Consumes one Int16 from the shared Parameters cursor, so the order of calls fixes
            // which field is read.
            return ConvertTransducerType((HwTransducerType)parameters.ReadInt16(), abrType);
        }


        private static TransducerType ConvertTransducerType(HwTransducerType hwTransducerType, bool abrType)
        {
            switch (hwTransducerType)
            {
                case HwTransducerType.IowProbe:
                    return TransducerType.Probe;
                case HwTransducerType.IowaProbe:
                    return TransducerType.IowaProbe;
                case HwTransducerType.TDH39:
                    return TransducerType.TDH39;
                case HwTransducerType.CIR55:
                    return TransducerType.CIR55;
                case HwTransducerType.EarTone3A:
                    // The abrType flag picks the name for the same hardware code: EarTone3A
                    // becomes TDH39T for probe and contra reads and EarTone3A for headset reads.
                    if (!abrType)
                    {
                        return TransducerType.TDH39T;
                    }

                    return TransducerType.EarTone3A;
                case HwTransducerType.EarTone5A:
                    return TransducerType.EarTone5A;
                case HwTransducerType.HDA200:
                    return TransducerType.HDA200;
                case HwTransducerType.HDA280:
                    return TransducerType.HDA280;
                case HwTransducerType.EarCupSanibel:
                    return TransducerType.EarCupSanibel;
                case HwTransducerType.DD45:
                    return TransducerType.DD45;
                // Unknown or zero hardware codes map to None.
                default:
                    return TransducerType.None;
            }
        }

        private static HwTransducerType ConvertTransducerType(TransducerType transducerType)
        {
            switch (transducerType)
            {
                case TransducerType.None:
                    return HwTransducerType.Undefined;
                case TransducerType.Probe:
                    return HwTransducerType.IowProbe;
                case TransducerType.IowaProbe:
                    return HwTransducerType.IowaProbe;
                case TransducerType.TDH39:
                    return HwTransducerType.TDH39;
                case TransducerType.CIR55:
                    return HwTransducerType.CIR55;
                // Both types send the same hardware code, so programming TDH39T and reading it
                // back on the headset channel yields EarTone3A.
                case TransducerType.TDH39T:
                case TransducerType.EarTone3A:
                    return HwTransducerType.EarTone3A;
                case TransducerType.EarTone5A:
                    return HwTransducerType.EarTone5A;
                case TransducerType.HDA200:
                    return HwTransducerType.HDA200;
                case TransducerType.HDA280:
                    return HwTransducerType.HDA280;
                case TransducerType.EarCupSanibel:
                    return HwTransducerType.EarCupSanibel;
                case TransducerType.DD45:
                    return HwTransducerType.DD45;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Writes calibration type, output and signal as three shorts in that order.
        /// </summary>
        internal static Parameters GetParameters(HwOutputTransducer output, short calType, short calSignal)
        {
            var parameters = new Parameters();
            parameters.Write(calType);
            parameters.Write((short)output);
            parameters.Write(calSignal);
            return parameters;
        }

        private void Event_ProbeShoulderBoxStatus(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // The event payload is seven shorts: probe status, shoulder box status, short
            // extension cable status, the probe, contra and headset transducer types, and a
            // contra-locked flag, where any nonzero flag means locked.
            var tmpProbeStatus = parameters.ReadInt16();
            var tmpShoulderBoxStatus = parameters.ReadInt16();
            var tmpShortExtensionCableStatus = parameters.ReadInt16();
            this.probeTranducerType = (HwTransducerType)parameters.ReadInt16();
            this.contraTranducerType = (HwTransducerType)parameters.ReadInt16();
            this.headsetTranducerType = (HwTransducerType)parameters.ReadInt16();

            var contraControlLocked = !(parameters.ReadInt16() == 0);

            // A shoulder box change rebuilds every output from the reported types and discards
            // staged edits, since the old edits no longer match the hardware.
            if ((short)this.shoulderBoxStatus != tmpShoulderBoxStatus)
            {
                // Shoulderbox status has changed
                this.SetOutputTypes(this.probeTranducerType, this.contraTranducerType, this.headsetTranducerType);
                this.outputsChanged.Clear();
            }
            else 
            {
                // When only the probe status changed, just the probe entry is updated: None if the
                // probe is now off, otherwise its reported type.
                if (this.probeStatus != tmpProbeStatus)
                {
                    if (tmpProbeStatus != 0)
                    {
                        this.outputTypes[OutputTransducer.Probe] = ConvertTransducerType(this.probeTranducerType, false);
                    }
                    else
                    {
                        this.outputTypes[OutputTransducer.Probe] = TransducerType.None;
                    }
                    
                    // A staged probe edit is dropped because the probe entry was just overwritten
                    // from the device.
                    if (this.outputsChanged.Contains(OutputTransducer.Probe))
                    {
                        this.outputsChanged.Remove(OutputTransducer.Probe);
                    }
                }
                else
                {
                    // With neither status changed, all outputs are refreshed from the reported
                    // types, while outputsChanged is left as it was.
                    this.SetOutputTypes(this.probeTranducerType, this.contraTranducerType, this.headsetTranducerType);
                }
            }
            
            this.probeStatus = tmpProbeStatus;
            this.shoulderBoxStatus = (ShoulderBoxStatus)tmpShoulderBoxStatus;
            this.shortExtensionCableStatus = (ShortExtensionCableStatus)tmpShortExtensionCableStatus;
            // Priority order: a contra type makes Bone, else a headset type makes Headset, else
            // the locked flag makes Disconnected, else ProbeOnly; for example contra 0, headset 0
            // and flag 1 give Disconnected.
            if (this.shoulderBoxStatus == ShoulderBoxStatus.Interface)
            {
                if ((short)this.contraTranducerType != 0)
                {
                    this.cableType = CableType.Bone;
                }
                else if ((short)this.headsetTranducerType != 0)
                {
                    this.cableType = CableType.Headset;
                }
                else if (contraControlLocked)
                {
                    this.cableType = CableType.Disconnected;
                }
                else
                {
                    this.cableType = CableType.ProbeOnly;
                }
            }
            else
            {
                this.cableType = CableType.Unknown;
            }

            // Handlers get probe present as probeStatus nonzero and shoulder box present as
            // anything but Disconnected.
            if (this.ProbeShoulderBoxStatusChanged != null)
            {
                this.ProbeShoulderBoxStatusChanged(this.probeStatus != 0, this.shoulderBoxStatus != ShoulderBoxStatus.Disconnected);
            }
        }

        /// <summary>
        /// Loads the output types from the device (i.e. transduver types)
        /// </summary>
        private void LoadOutputTypes(bool probeOnly)
        {
            var pars = new Parameters();
            var comm = this.hardware.Communication;
            comm.SendCommand((ushort)Command.GetTransducerTypes, ref pars);
            
            // The reply begins with two words that are skipped, then the probe, contra, chassis
            // and headset types in that order.
            pars.ReadInt16();
            pars.ReadInt16();

            this.outputTypes[OutputTransducer.Probe] = ReadNextType(
                ref pars,
                false);

            // In probe-only mode the remaining words are not read and the other outputs keep their
            // previous types.
            if (probeOnly)
            {
                return;
            }

            this.outputTypes[OutputTransducer.ContraEar] = ReadNextType(
                ref pars,
                false);

            // Unused HWTransducerType for chassis
            ReadNextType(
                ref pars,
                false);

            // The headset is read with abrType true, so an EarTone3A code yields EarTone3A rather
            // than TDH39T, and both headset outputs share that type.
            var headsetTransducerType = ReadNextType(
                ref pars,
                true);

            this.outputTypes[OutputTransducer.StereoHeadset] = headsetTransducerType;

            // OutputTransducer.Pressure is not sent by the hardware
            this.outputTypes[OutputTransducer.MaskingHeadset] = headsetTransducerType;
        }

        /// <summary>
        /// Probe and Pressure share the probe type and both headset outputs share the headset type;
        /// the headset conversion uses abrType true.
        /// </summary>
        private void SetOutputTypes(HwTransducerType probeTranducerType, HwTransducerType contraTranducerType, HwTransducerType headsetTranducerType)
        {
            this.outputTypes[OutputTransducer.Probe] = ConvertTransducerType(probeTranducerType, false);
            this.outputTypes[OutputTransducer.Pressure] = ConvertTransducerType(probeTranducerType, false);
            this.outputTypes[OutputTransducer.ContraEar] = ConvertTransducerType(contraTranducerType, false);
            this.outputTypes[OutputTransducer.StereoHeadset] = ConvertTransducerType(headsetTranducerType, true);
            this.outputTypes[OutputTransducer.MaskingHeadset] = ConvertTransducerType(headsetTranducerType, true);
        }
    }
}
