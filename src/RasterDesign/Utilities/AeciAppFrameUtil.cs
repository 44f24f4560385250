/*
 * Builds and shows a modal Windows Forms dialog whose caption comes from the ribbon resources and
 * whose label gives the plug-in assembly's name and version, closed by a single OK button.
 */
using System.Reflection;
using System.Windows.Forms;

namespace Autodesk.RasterDesign.Utilities
{
    internal static class AeciAppFrameUtil
    {
        /// <summary>
        /// Shows the modal About box, naming the plug-in's assembly and its version.
        /// </summary>
        public static void showAboutDlg()
        {
            AssemblyName assemblyName = typeof(AeciAppFrameUtil).Assembly.GetName();
            // The using block disposes the form and its controls once ShowDialog returns, whether
            // the user clicks OK or closes the box.
            using (Form form = new Form())
            {
                Button okButton = new Button
                {
                    Text = "OK",
                    DialogResult = DialogResult.OK,
                    Dock = DockStyle.Bottom
                };
                Label label = new Label
                {
                    Text = assemblyName.Name + " " + assemblyName.Version,
                    TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                    Dock = DockStyle.Fill
                };
                form.Text = Ribbon.RibbonResource.HelpMenu_About;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new System.Drawing.Size(300, 100);
                form.Controls.Add(label);
                // Docking lays out the last-added control first, so adding the button after the
                // filling label puts the button at the bottom and leaves the rest to the label.
                form.Controls.Add(okButton);
                form.AcceptButton = okButton;
                form.ShowDialog();
            }
        }
    }
}
