// Stand-in for the host's ribbon library: only the members that the plug-in calls.
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;

namespace Autodesk.Windows
{
    public class RibbonItem
    {
    }

    public class RibbonItemCollection : Collection<RibbonItem>
    {
    }

    public class RibbonMenuItem : RibbonItem
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();

        public string Text { get; set; }

        public string ToolTip { get; set; }

        public ImageSource Image { get; set; }

        public ImageSource LargeImage { get; set; }

        public Uri HelpSource { get; set; }

        public ICommand CommandHandler { get; set; }
    }

    public enum RibbonSeparatorStyle
    {
        Line
    }

    public class RibbonSeparator : RibbonItem
    {
        public RibbonSeparatorStyle SeparatorStyle { get; set; }
    }

    public static class ComponentManager
    {
        /// <summary>
        /// The host's Help button; the host fills it with its own items.
        /// </summary>
        public static RibbonMenuItem HelpButton { get; } = new RibbonMenuItem();
    }
}
