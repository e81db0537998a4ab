using System.Collections.Generic;

namespace Obsalin
{
    /// <summary>The state of collecting one page after another.</summary>
    public class HardWork
    {
        public List<DataList> Items { get; } = new();
        public string NEXT_LINK { get; set; }
        public Dictionary<string, bool> NamedMeasurements { get; } = new();
        public int linksOnPage { get; set; }
        public int linksOnMachine { get; set; }
    }
}
