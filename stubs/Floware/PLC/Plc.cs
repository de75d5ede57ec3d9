// Stands in for the PLC part of Floware, the maker's base library (not available): the delegates
// and the connection settings that FormBoot.InitPlc sets and hands to its PLC event handlers.
namespace Floware.PLC
{
    public delegate void DlgID(string id);
    public delegate void DlgBit(Floware.PLC.Model.BitBlock block);
    public delegate void DlgWord(Floware.PLC.Model.WordBlock block);
    public delegate void DlgBlock(Floware.PLC.Model.Block block);
    public delegate void DlgLog(string log);
    public delegate void DlgCfg(PFConfig cfg);

    /// <summary>Where the PLC is and how often its tags are read.</summary>
    public class PFConfig
    {
        /// <summary>Name passed to OnConnect/OnDisconnect.</summary>
        public string ID { get; set; } = "PLC";
        public string IpAddress { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 5020;
        /// <summary>Milliseconds between two reads of every group.</summary>
        public int MonitorInterval { get; set; } = 200;
        /// <summary>Set by the program (1); kept only, the stand-in reads each group once a cycle.</summary>
        public int RollingCount { get; set; } = 1;
    }
}
