// Stand-in for the maker's Ask form library (not available to this project), written only from
// what the project's callers use. The callers name these namespaces in using directives but use
// no type from them; a namespace exists in an assembly only through a type, so each gets one
// internal, empty marker.
namespace Ask.View { internal static class NamespaceMarker { } }
namespace Ask.Lib.Const { internal static class NamespaceMarker { } }
namespace Ask.Lib.Message { internal static class NamespaceMarker { } }
namespace Ask.Lib.Util { internal static class NamespaceMarker { } }
namespace Ask.Forms.Basis { internal static class NamespaceMarker { } }
namespace Ask.Forms.Buttons { internal static class NamespaceMarker { } }
namespace Ask.Forms.Common { internal static class NamespaceMarker { } }
namespace Ask.Forms.DockForm { internal static class NamespaceMarker { } }
namespace Ask.Forms.Grids { internal static class NamespaceMarker { } }
namespace Ask.Forms.Inputs { internal static class NamespaceMarker { } }
namespace Ask.Forms.Layer2 { internal static class NamespaceMarker { } }
namespace Ask.Forms.Panels { internal static class NamespaceMarker { } }
namespace Ask.Forms.Popups { internal static class NamespaceMarker { } }
namespace Ask.Forms.Tags { internal static class NamespaceMarker { } }
namespace Ask.Forms.Utils { internal static class NamespaceMarker { } }
