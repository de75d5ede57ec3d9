// Stands in for Floware.PLC.Model of the maker's base library (not available): one PLC tag of the
// map (FormBoot.MakeBitMap/MakeWordMap fill them from Map_Desmear.xlsx) together with the value the
// PLC last gave it. The project's handlers read Name, KindE, SubNo, Comment, FirstChgd, IsBitOn,
// IntValue, Value and TrimValue.
using System;

namespace Floware.PLC.Model
{
    public class Block : Foco
    {
        public string Name { get; set; }
        /// <summary>Device address (bit number in B, word number in ZR).</summary>
        public int Address { get; set; }
        /// <summary>The program's own PlcKind member.</summary>
        public Enum KindE { get; set; }
        /// <summary>Tank or carrier number.</summary>
        public int SubNo { get; set; }
        public string SubText { get; set; }
        public string Comment { get; set; }
        public int CallbackOrder { get; set; }
        /// <summary>True on the first read after (re)connecting: the value is restored, not changed.</summary>
        public bool FirstChgd { get; set; }
        public virtual string Value => string.Empty;

        internal Block Copy() => (Block)MemberwiseClone();
    }

    public class BitBlock : Block
    {
        public bool IsBitOn { get; set; }
        /// <summary>Written on, the bit falls back off after SlmpManager.DelayAutoOff ms.</summary>
        public bool IsAutoOff { get; set; }
        public override string Value => IsBitOn ? "1" : "0";
    }

    public class WordBlock : Block
    {
        /// <summary>Format value that makes a word block text (2 ASCII characters per word).</summary>
        public const string TEXT_FORMAT = "ASCII";

        /// <summary>Numbers: 0 or 1 = one 16-bit word, 2 = 32 bits over two words (low word first).
        /// Text: the number of words.</summary>
        public int Point { get; set; }
        /// <summary>"ASCII" for text; anything else is a number.</summary>
        public string Format { get; set; }
        public int Multiple { get; set; }
        public string MultipleFormatter { get; set; }
        public bool IsWatch { get; set; }
        /// <summary>The number (0 for a text block).</summary>
        public int IntValue { get; set; }
        /// <summary>Value without surrounding blanks.</summary>
        public string TrimValue => (Value ?? string.Empty).Trim();
        /// <summary>The text, or the number as text.</summary>
        public override string Value => IsText ? (Text ?? string.Empty) : IntValue.ToString();

        internal string Text { get; set; }
        internal bool IsText => string.Equals((Format ?? "").Trim(), TEXT_FORMAT, StringComparison.OrdinalIgnoreCase);
        /// <summary>How many words the block covers on the device.</summary>
        internal int WordCount => IsText ? Math.Max(Point, 1) : (Point == 2 ? 2 : 1);
    }
}
