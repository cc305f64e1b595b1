/*
 * Enums for the hardware language setting and for transducer identification stored as a short.
 * Transducer values from IowProbe to DD45 are single bits, while IowaProbe (0x0803) combines
 * several bits and Unknown is -1, which as a short has every bit set.
 */
using System.Xml.Serialization;

namespace ZALNERO.Titan.Common.TitanHardware {
    public enum HardwareLanguage {
        English =   0x0000, 
        German  =   0x0001
    }

    /// <summary>
    /// Title hardware transducer identification 
    /// </summary>
    internal enum HwTransducerType : short {
        Unknown         = -1,
        Undefined       = 0x0000,
        IowProbe        = 0x0001,
        TDH39           = 0x0002,
        CIR55           = 0x0004,
        EarTone3A       = 0x0008,
        EarTone5A       = 0x0010,
        HDA200          = 0x0020,
        HDA280          = 0x0040,
        EarCupSanibel   = 0x0080,
        DD45            = 0x0100,        
        IowaProbe       = 0x0803,
    }
}
