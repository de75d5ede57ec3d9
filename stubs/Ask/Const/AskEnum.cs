// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. Holds the skin enum that FormBoot's designer sets.
namespace Ask.Const
{
    public class AskEnum
    {
        /// <summary>Skin of an Ask frame. Stored only; this stand-in draws no skins.</summary>
        public enum AskSkinColor
        {
            Gray
        }
    }
}
