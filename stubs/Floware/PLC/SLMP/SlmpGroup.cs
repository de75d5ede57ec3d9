// Stands in for Floware.PLC.SLMP of the maker's base library (not available): the blocks and groups
// that FormBoot.InitPlc builds from the tag map and hands to SlmpManager.AddGroup.
using System.Collections.Generic;
using Floware.PLC.Model;

namespace Floware.PLC.SLMP
{
    /// <summary>SLMP device: B = link relay (bits, code 0xA0), ZR = file register (words, code 0xB0).</summary>
    public enum SlmpDevice { B, ZR }

    public class SlmpBitBlock : BitBlock { }

    public class SlmpWordBlock : WordBlock { }

    /// <summary>Tags of one device, read together by one batch read per monitor cycle.</summary>
    public class SlmpGroup
    {
        public string Name { get; set; }
        public SlmpDevice Device { get; set; }

        internal readonly List<Block> Blocks = new List<Block>();

        public void AddBitBlock(SlmpBitBlock block) { Blocks.Add(block); }
        public void AddWordBlock(SlmpWordBlock block) { Blocks.Add(block); }
    }
}
