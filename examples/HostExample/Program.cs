using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;

namespace HostExample
{
    /// <summary>
    /// Does the host's part for the plug-in: loads it, calls Initialize as the host does on load, fills
    /// the Help button with the host's own items, goes idle and prints the Help button. With "web" or
    /// "about", it then executes that child of the plug-in's entry.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Assembly plugIn = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AeciRibbonRes.dll"));
            Type extensionType = plugIn.GetTypes().Single(type => typeof(IExtensionApplication).IsAssignableFrom(type));
            ((IExtensionApplication)Activator.CreateInstance(extensionType)).Initialize();
            GoIdle(args);
        }

        /// <summary>
        /// Kept apart from Main, which must reach Initialize even where the ribbon's types can't load.
        /// </summary>
        private static void GoIdle(string[] args)
        {
            RibbonItemCollection items = ComponentManager.HelpButton.Items;
            items.Add(new RibbonMenuItem { Text = "Host Help" });
            items.Add(new RibbonSeparator());
            items.Add(new RibbonMenuItem { Text = "About Host" });
            Application.RaiseIdle();

            foreach (RibbonItem item in items)
            {
                Print(item, "");
            }
            if (args.Length > 0)
            {
                RibbonMenuItem entry = items.OfType<RibbonMenuItem>().Single(item => item.Items.Count > 0);
                int child = Array.IndexOf(new[] { "help", "web", "about" }, args[0]);
                ((RibbonMenuItem)entry.Items[child]).CommandHandler.Execute(null);
            }
        }

        private static void Print(RibbonItem item, string indent)
        {
            if (item is RibbonSeparator separator)
            {
                Console.WriteLine(indent + "---- separator (" + separator.SeparatorStyle + ")");
                return;
            }
            RibbonMenuItem menuItem = (RibbonMenuItem)item;
            Console.WriteLine(indent + menuItem.Text + (menuItem.HelpSource == null ? "" : "  [help: " + menuItem.HelpSource + "]"));
            foreach (RibbonItem child in menuItem.Items)
            {
                Print(child, indent + "    ");
            }
        }
    }
}
