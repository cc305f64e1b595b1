/*
 * Distinguishes a pre-test probe check (0) from a post-test one (1).
 */
namespace ZALNERO.Titan.Common.TitanHardware.Oae {
    internal enum ProbeCheckType {
        PreTest     = 0x00,
        PostTest    = 0x01
    }
}
