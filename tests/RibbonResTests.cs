/*
 * Tests the ribbon command class and the resource class: the about macro opens a modal box with
 * the expected caption and text, other macros return without opening forms, and every public
 * string resource is non-empty while each icon has its expected size.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.RasterDesign.Ribbon;
using Autodesk.RasterDesign.RibbonRes;
using Xunit;

namespace AeciRibbonRes.Tests
{
    public class RibbonResTests
    {
        [Fact]
        public void AboutMacroShowsModalAboutBox()
        {
            string caption = null;
            string text = null;
            // ShowDialog blocks the test thread, so a second thread polls the open forms every 50
            // ms for up to 10 seconds (200 × 50) and closes the first one it finds.
            Thread closer = new Thread(() =>
            {
                Form form = null;
                for (int i = 0; i < 200 && form == null; i++)
                {
                    Thread.Sleep(50);
                    form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                }
                // Invoke reads the texts and closes the form on its own UI thread; if no form
                // appeared, form stays null and caption stays null, so the assertion below fails.
                form?.Invoke((Action)(() =>
                {
                    caption = form.Text;
                    text = form.Controls.OfType<Label>().Single().Text;
                    form.Close();
                }));
            });
            closer.Start();

            new RDCommand("_IABOUT ").Execute(null);

            closer.Join();
            Assert.Equal("About", caption);
            Assert.Equal("AeciRibbonRes " + typeof(RDCommand).Assembly.GetName().Version, text);
        }

        [Theory]
        [InlineData("_browser http://localhost/ ")]
        [InlineData("_iabout ")]
        [InlineData("BROWSER http://localhost/ ")]
        [InlineData("")]
        public async Task OtherPrefixesDoNothing(string macro)
        {
            // Execute runs on a worker thread and must finish within five seconds; a macro that
            // opened a dialog would block, and WhenAny would return the delay task instead.
            Task execute = Task.Run(() => new RDCommand(macro).Execute(null));

            Assert.Same(execute, await Task.WhenAny(execute, Task.Delay(5000)));
            await execute;
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void EveryResourceResolves()
        {
            PropertyInfo[] properties = typeof(RibbonResource).GetProperties(BindingFlags.Public | BindingFlags.Static);

            foreach (PropertyInfo property in properties.Where(p => p.PropertyType == typeof(string)))
            {
                Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), property.Name);
            }
            foreach (PropertyInfo property in properties.Where(p => p.PropertyType == typeof(Icon)))
            {
                Icon icon = (Icon)property.GetValue(null);
                // The size is taken from the property name: a name ending in "16" must give a 16
                // by 16 icon, and every other icon must be 32 by 32.
                int size = property.Name.EndsWith("16") ? 16 : 32;
                Assert.Equal(new Size(size, size), icon.Size);
            }
            Assert.Equal("On the Web", RibbonResource.HelpMenu_HomePage);
        }
    }
}
