// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. The table of views that AddChild and Get look up by name.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ask.Forms
{
    /// <summary>
    /// Views by name. The program's start fills it (Add) before the Ask forms load; AddChild and
    /// Get read it. Use from the UI thread.
    /// </summary>
    public static class AskViews
    {
        private static readonly Dictionary<string, Form> views = new Dictionary<string, Form>();

        /// <summary>Registers a view under a name, replacing any view of that name.</summary>
        public static void Add(string name, Form view)
        {
            views[name] = view;
        }

        /// <summary>The view registered under the name, or null.</summary>
        public static Form Get(string name)
        {
            Form view;
            return name != null && views.TryGetValue(name, out view) ? view : null;
        }
    }
}
