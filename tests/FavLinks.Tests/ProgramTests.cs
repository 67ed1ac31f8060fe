using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FendaNia;
using NS_FavLinks;
using Xunit;

namespace FavLinks.Tests
{
    [Collection("Quatemex-Desktop")]
    public class ProgramTests
    {
        [Fact]
        public void GetNumberOfPages_RoundsUp_AndNeverGivesZero()
        {
            ObjectsOnScreen_Manager manager = new ObjectsOnScreen_Manager();

            Assert.Equal(3, manager.GetNumberOfPages(25, 4, 3));
            Assert.Equal(2, manager.GetNumberOfPages(24, 4, 3));
            Assert.Equal(1, manager.GetNumberOfPages(0, 4, 3));
        }

        [Fact]
        public void Capture_Screen_WritesPrintscreenTheSizeOfTheScreen()
        {
            QuatemexFolder.Install();

            Common.Capture_Screen();

            using (Image image = Image.FromFile(Path.Combine(QuatemexFolder.Root, "imgs", "printscreen.png")))
            {
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, image.Size);
            }
        }

        [Fact]
        public void Open_Link_StartsTheNamedBrowserWithTheQuotedUrl_ThenNeedsWpf()
        {
            // touch stands in for the browser: it makes a file named by the one argument it gets.
            string folder = Path.Combine(Path.GetTempPath(), "favlinks-open-link");
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            Root_Settings.o_currUserSetting = new c_UserSettings();
            Root_Settings.o_currUserSetting.o_browsers_arr.Add(new c_Browser { o_BrowserName = "Test", o_BrowserPath = "/usr/bin/touch" });

            // The browser starts; then window_size_management needs WPF, which Mono lacks.
            Assert.ThrowsAny<Exception>(() => Browser_Manager.Open_Link(folder + "/a b\"c", 1, "", "Test"));

            string expected = Path.Combine(folder, "a b%22c");
            for (int i = 0; i < 50 && !File.Exists(expected); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(new[] { expected }, Directory.GetFiles(folder));

            // An empty URL returns before any start or window call.
            Browser_Manager.Open_Link("", 1, "", "Test");
        }
    }
}
