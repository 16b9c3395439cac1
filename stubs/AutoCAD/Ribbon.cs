// Stand-in for the AutoCAD ribbon, part of a host CAD program that can't be had here: plain
// holders of the tabs, panels and buttons that the plug-in adds. Nothing is drawn.
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;

namespace Autodesk.Windows
{
    public enum RibbonItemSize
    {
        Standard,
        Large
    }

    public static class ComponentManager
    {
        private static readonly RibbonControl ribbon = new RibbonControl();

        /// <summary>
        /// Always gives the same ribbon object, unlike AutoCAD, which gives null until its ribbon
        /// has been created.
        /// </summary>
        public static RibbonControl Ribbon
        {
            get { return ribbon; }
        }
    }

    public class RibbonControl
    {
        private readonly Collection<RibbonTab> tabs = new Collection<RibbonTab>();

        public Collection<RibbonTab> Tabs
        {
            get { return tabs; }
        }
    }

    public class RibbonTab
    {
        private readonly Collection<RibbonPanel> panels = new Collection<RibbonPanel>();

        public string Title { get; set; }
        public string Id { get; set; }

        public Collection<RibbonPanel> Panels
        {
            get { return panels; }
        }
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        private readonly Collection<RibbonButton> items = new Collection<RibbonButton>();

        public string Title { get; set; }

        /// <summary>
        /// Holds only buttons, unlike AutoCAD, where a panel source holds any kind of ribbon item.
        /// </summary>
        public Collection<RibbonButton> Items
        {
            get { return items; }
        }
    }

    public class RibbonButton
    {
        public string Text { get; set; }
        public string Description { get; set; }
        public RibbonItemSize Size { get; set; }
        public ImageSource LargeImage { get; set; }
        public ImageSource Image { get; set; }
        public object ToolTip { get; set; }
        public object CommandParameter { get; set; }
        public ICommand CommandHandler { get; set; }
    }

    public class RibbonToolTip
    {
        public string Title { get; set; }
        public object Content { get; set; }
        public string Command { get; set; }
        public ImageSource ExpandedImage { get; set; }
    }
}
