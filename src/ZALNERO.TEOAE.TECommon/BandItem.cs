using System;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// One frequency band while a test's bands are edited: the nominal and exact edges in Hz, the
    /// centre, the SNR it needs and whether it must pass. Bands sort by their start frequency.
    /// </summary>
    public class BandItem : IComparable<BandItem>
    {
        public int start;
        public int end;
        public int exactstart;
        public int exactend;
        public int center;
        public int snr;
        public bool mandatory;
        public BandInformation bandInformation;

        public BandItem()
        {
        }

        public BandItem(int start, int end, int exactstart, int exactend, int center, int snr, bool mandatory, BandInformation bandInformation)
        {
            this.start = start;
            this.end = end;
            this.exactstart = exactstart;
            this.exactend = exactend;
            this.center = center;
            this.snr = snr;
            this.mandatory = mandatory;
            this.bandInformation = bandInformation;
        }

        public int CompareTo(BandItem other)
        {
            if (other == null)
                return 1;
            return start.CompareTo(other.start);
        }
    }
}
