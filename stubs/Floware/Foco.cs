// Stands in for the maker's Floware library (not available); written from its callers.
using System.Linq;

namespace Floware
{
    /// <summary>Base of the models; ToString lists the public properties, Name=Value, ...</summary>
    public class Foco
    {
        public override string ToString()
        {
            return string.Join(", ", GetType().GetProperties()
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + "=" + p.GetValue(this)));
        }
    }
}
