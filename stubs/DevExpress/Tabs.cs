// Stands in for the DevExpress control suite (commercial, not available here), written from its
// callers in Desmear.Schedule: only the types and members the designers and code touch.
// This file: XtraTabControl/XtraTabPage and TabPane/TabNavigationPage as Windows Forms tab
// controls, GroupControl as a group box.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage pendingSelection;

        /// <summary>The designer may set this before the page is added; it is applied once the page is in.</summary>
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set
            {
                if (value != null && TabPages.Contains(value)) SelectedTab = value;
                else pendingSelection = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != null && e.Control == pendingSelection)
            {
                pendingSelection = null;
                SelectedTab = (TabPage)e.Control;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPageImageOptions ImageOptions { get; } = new XtraTabPageImageOptions();
    }

    /// <summary>Kept only; tab headers show their text.</summary>
    public class XtraTabPageImageOptions
    {
        public Image Image { get; set; }
        public Padding Padding { get; set; }
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public enum ItemShowMode { Default, ImageAndText }

    public class NavigationPageBase : TabPage { }

    public class TabNavigationPage : NavigationPageBase
    {
        /// <summary>Caption and PageText both name the tab.</summary>
        public string Caption { get => Text; set => Text = value; }
        public string PageText { get => Text; set => Text = value; }
        public ItemShowMode ItemShowMode { get; set; }
        public TabNavigationPageImageOptions ImageOptions { get; } = new TabNavigationPageImageOptions();
        public TabNavigationPageProperties Properties { get; } = new TabNavigationPageProperties();
    }

    public class TabNavigationPageImageOptions
    {
        public Image Image { get; set; }
    }

    public class TabNavigationPageProperties
    {
        public ItemShowMode ShowMode { get; set; }
    }

    public class TabPane : TabControl, ISupportInitialize
    {
        public TabPane() { Pages = new NavigationPageCollection(this); }

        public NavigationPageCollection Pages { get; }
        public Size RegularSize { get; set; }

        public NavigationPageBase SelectedPage
        {
            get => SelectedTab as NavigationPageBase;
            set { if (value != null && TabPages.Contains(value)) SelectedTab = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The pane's tab pages; a page already added through Controls is not added twice.</summary>
    public class NavigationPageCollection
    {
        readonly TabPane owner;
        internal NavigationPageCollection(TabPane owner) { this.owner = owner; }

        public int Count => owner.TabPages.Count;
        public NavigationPageBase this[int index] => owner.TabPages[index] as NavigationPageBase;

        public void AddRange(NavigationPageBase[] pages)
        {
            foreach (var page in pages)
                if (page != null && !owner.TabPages.Contains(page)) owner.TabPages.Add(page);
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
