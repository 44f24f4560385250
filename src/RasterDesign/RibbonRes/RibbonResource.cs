/*
 * Adds a custom submenu to the ribbon Help button and runs its entries' commands. On load, the
 * extension builds the submenu, then subscribes to the application's idle event. Each idle tick
 * checks whether the Help button has entries yet. Once it does, the submenu is inserted and the
 * handler unsubscribes. Document activation and destruction events re-arm the idle handler when
 * the session switches between having documents and having none, and the insertion skips itself if
 * the submenu is already present. Menu entries run macro strings through RDCommand.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using ComponentManager = Autodesk.Windows.ComponentManager;
using Exception = System.Exception;
using HostApplicationServices = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices;
using Registry = Autodesk.AutoCAD.Runtime.Registry;
using RegistryKey = Autodesk.AutoCAD.Runtime.RegistryKey;

namespace Autodesk.RasterDesign.RibbonRes
{
    internal class RibbonResArx : IExtensionApplication
    {
        /// <summary>
        /// The delegate is stored so the same instance that is added to Idle can later be removed
        /// from it.
        /// </summary>
        private EventHandler idleEvent;
        /// <summary>
        /// True while no document is open; its flips decide when the idle insertion is re-armed.
        /// </summary>
        private bool mbIsZeroDoc;
        public void Initialize()
        {
            // The submenu must exist before the first idle tick, because AddMenuItemToAppFrame
            // inserts the shared itemRoot.
            RDHelpMenu.LoadHelpMenu();
            this.idleEvent = new EventHandler(this.Application_Idle);
            Application.Idle += this.idleEvent;

            this.mbIsZeroDoc = (Application.DocumentManager.Count == 0);
            Application.DocumentManager.DocumentActivated += this.DocumentManager_DocumentActivated;
            Application.DocumentManager.DocumentToBeDestroyed += this.DocumentManager_DocumentToBeDestroyed;
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            if (RDHelpMenu.isACADHelpMenuLoaded())
            {
                RDHelpMenu.AddMenuItemToAppFrame();
                // Unsubscribing after insertion stops the check from running on every idle tick.
                Application.Idle -= this.idleEvent;
            }
        }

        private void DocumentManager_DocumentActivated(object sender, DocumentCollectionEventArgs e)
        {
            // This branch handles the change from zero documents to an open one.
            if ((e.Document != null) && this.mbIsZeroDoc)
            {
                this.mbIsZeroDoc = false;
                Application.Idle += this.idleEvent;
            }
            else if ((Application.DocumentManager.MdiActiveDocument == null) && !this.mbIsZeroDoc)
            {
                // An activation with no active document while documents were assumed open is
                // treated as the change to zero documents.
                this.mbIsZeroDoc = true;
                Application.Idle += this.idleEvent;
            }
        }

        private void DocumentManager_DocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            // A count of 1 means the last open document is closing, so the session is about to
            // have none.
            if (Application.DocumentManager.Count == 1)
            {
                this.mbIsZeroDoc = true;
                Application.Idle += this.idleEvent;
            }
        }

        public void Terminate()
        {
        }
    }

    /// <summary>
    /// Static state shared between LoadHelpMenu, which must run first, and AddMenuItemToAppFrame.
    /// </summary>
    internal class RDHelpMenu
    {
        private static string sTextRoot;
        private static string sTextHelp;
        private static string sTextHomePage;
        private static string sTextAbout;
        private static RibbonMenuItem itemRoot;
        public static bool isACADHelpMenuLoaded()
        {
            return ComponentManager.HelpButton.Items.Count > 0;
        }

        public static void LoadHelpMenu()
        {
            itemRoot = new RibbonMenuItem();
            RibbonMenuItem itemHelp = new RibbonMenuItem();
            RibbonMenuItem itemHomePage = new RibbonMenuItem();
            RibbonMenuItem itemAbout = new RibbonMenuItem();
            itemRoot.Items.Add(itemHelp);
            itemRoot.Items.Add(itemHomePage);
            itemRoot.Items.Add(itemAbout);
            LoadResString();
            itemRoot.Text = sTextRoot;
            itemHelp.Text = sTextHelp;
            itemHomePage.Text = sTextHomePage;
            itemAbout.Text = sTextAbout;
            itemRoot.ToolTip = "";
            itemHelp.ToolTip = "";
            itemHomePage.ToolTip = "";
            itemAbout.ToolTip = "";
            itemHelp.Image = getImageByIcon(Ribbon.RibbonResource.AeciHelp16);
            itemHelp.LargeImage = getImageByIcon(Ribbon.RibbonResource.AeciHelp32);
            // If the path is relative, new Uri throws, and the entry is left without a help
            // source. With a LOADER value that has no backslash, getHelpDocPath returns the
            // relative "Help\\ard_main.chm".
            try
            {
                string helpDocPath = getHelpDocPath();
                if (!string.IsNullOrEmpty(helpDocPath))
                {
                    itemHelp.HelpSource = new Uri(helpDocPath);
                }
            }
            catch (Exception)
            {
            }
            // RDCommand opens the text after the first space as a link.
            itemHomePage.CommandHandler = new RDCommand("_BROWSER http://www.vendor.example/rasterdesignuser ");
            itemHomePage.Image = getImageByIcon(Ribbon.RibbonResource.AeciWww16);
            itemHomePage.LargeImage = getImageByIcon(Ribbon.RibbonResource.AeciWww32);
            itemAbout.CommandHandler = new RDCommand("_IABOUT ");
        }

        public static void AddMenuItemToAppFrame()
        {
            RibbonItemCollection items = ComponentManager.HelpButton.Items;
            // This guard prevents duplicate entries, since the idle handler can be re-armed many
            // times.
            if (items.Contains(itemRoot))
            {
                return;
            }
            int index = items.Count;
            bool foundSeparator = false;
            // Searches backward for the last separator and inserts before it; with no separator,
            // the submenu is appended. Example: for [A, Sep, B], index stops at 1, giving [A,
            // Root, NewSep, Sep, B].
            while (index > 0)
            {
                index--;
                if (items[index] is RibbonSeparator)
                {
                    foundSeparator = true;
                    break;
                }
            }
            if (!foundSeparator)
            {
                index = items.Count;
            }
            items.Insert(index, itemRoot);
            RibbonSeparator separator = new RibbonSeparator
            {
                SeparatorStyle = RibbonSeparatorStyle.Line
            };
            items.Insert(index + 1, separator);
        }

        private static void LoadResString()
        {
            sTextHelp = Ribbon.RibbonResource.HelpMenu_Help;
            sTextRoot = Ribbon.RibbonResource.HelpMenu_RootItem;
            sTextHomePage = Ribbon.RibbonResource.HelpMenu_HomePage;
            sTextAbout = Ribbon.RibbonResource.HelpMenu_About;
        }

        private static string getHelpDocPath()
        {
            try
            {
                string subKeyName = HostApplicationServices.Current.UserRegistryProductRootKey;
                subKeyName += "\\Applications\\AeciRibbonRes";
                // The LOADER value under the user's product key locates the help file.
                RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(subKeyName, false);
                if (registryKey != null)
                {
                    string loaderPath = registryKey.GetValue("LOADER", "") as string;
                    registryKey.Dispose();
                    if (!string.IsNullOrEmpty(loaderPath))
                    {
                        // Keeps the text up to and including the last backslash, so "dir\\app.dll"
                        // becomes "dir\\Help\\ard_main.chm".
                        return Path.Combine(loaderPath.Substring(0, loaderPath.LastIndexOf("\\", StringComparison.Ordinal) + 1), "Help\\ard_main.chm");
                    }
                }
                // An empty result means no key or no value, and the caller then sets no help
                // source.
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static BitmapSource getImageByIcon(System.Drawing.Icon ico)
        {
            // Converts the icon handle into a WPF bitmap at the icon's own size.
            return Imaging.CreateBitmapSourceFromHIcon(ico.Handle, new Int32Rect(0, 0, ico.Width, ico.Height), BitmapSizeOptions.FromWidthAndHeight(ico.Width, ico.Height));
        }
    }

    /// <summary>
    /// Only macros starting with "_BROWSER" or "_IABOUT" do anything; any other macro is ignored.
    /// </summary>
    public class RDCommand : ICommand
    {
        public RDCommand(string sMacro)
        {
            this.m_sMacro = sMacro;
        }

        private string m_sMacro
        {
            get;
            set;
        }

        public bool CanExecute(object parameter)
        {
            // Always enabled; the shown code never raises CanExecuteChanged.
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            if (this.m_sMacro.StartsWith("_BROWSER", StringComparison.Ordinal))
            {
                // Drops everything through the first space; any trailing text, including a
                // trailing space, stays in the link.
                string link = this.m_sMacro.Remove(0, this.m_sMacro.IndexOf(" ", StringComparison.Ordinal) + 1);
                Process.Start(new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = link
                });
                return;
            }
            if (this.m_sMacro.StartsWith("_IABOUT", StringComparison.Ordinal))
            {
                Utilities.AeciAppFrameUtil.showAboutDlg();
            }
        }
    }
}
