/*
 * Tests frmMain's processing-range dialog and its video grab button, running on the Ui helper's
 * STA thread and answering modal dialogs from its queue. Drag fakes a mouse drag inside the range
 * dialog and then presses one of its buttons, so it must be queued with Ui.Answer before the click
 * that opens that dialog. Both tests reach the form's private controls and fields through Ui.Field
 * and check them after each button press.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxFVXCOMDISPLAYEXLib;
using AxFVXCOMIMAGELib;
using Xunit;

namespace BinFilter.Tests
{
    /// <summary>
    /// 処理範囲設定 (ROI ダイアログ) とビデオ取込み
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// ROI ダイアログの画像上を (x1,y1) から (x2,y2) へドラッグし、button を押す答え
        /// </summary>
        private static void Drag(Form dlg, int x1, int y1, int x2, int y2, string button)
        {
            AxFvxDisplayEx view = dlg.Controls.OfType<AxFvxDisplayEx>().First();
            // OnMouseDown and OnMouseMove are protected on Control, so they are called through
            // reflection to raise MouseDown and MouseMove without a real mouse.
            MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo move = typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic);
            down.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0) });
            // The move carries MouseButtons.Left so it counts as a drag; the display's move
            // handler ignores moves with no button held.
            move.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0) });
            Ui.Click(dlg, button);
        }

        [Fact]
        public void ExeRegion_DraggedRectangleBecomesOrderedInspectArea()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.StartBehindLicense();
                AxFvxImage bin = Ui.Image(form, "axFvxImageOrgBin");
                AxFvxDisplayEx display = (AxFvxDisplayEx)Ui.Field(form, "axFvxDisplayEx1");
                FVDATASLib.FvRectangle region = (FVDATASLib.FvRectangle)Ui.Field(form, "m_ExeRegion");
                Ui.Load(form, Ui.MakeBmp(1, 512, 480, (x, y) => x == 10 && y == 10 ? 1 : 0));

                // The drag runs from (300,200) to (100,50), bottom-right to top-left. Cancelling
                // must leave the all -1 value that means no range, and no overlay.
                Ui.Answer(dlg => Drag(dlg, 300, 200, 100, 50, "btnCancel"));
                Ui.Click(form, "btnExeRegion");
                Assert.Equal(new double[] { -1, -1, -1, -1 }, new[] { region.xs, region.ys, region.xe, region.ye });
                Assert.Empty(display.Overlay);

                Ui.Answer(dlg => Drag(dlg, 300, 200, 100, 50, "btnOK"));
                Ui.Click(form, "btnExeRegion");
                // The corners come back ordered smallest first even though the drag was reversed,
                // and the overlay holds that same rectangle.
                Assert.Equal(new double[] { 100, 50, 300, 200 }, new[] { region.xs, region.ys, region.xe, region.ye });
                Assert.Equal(System.Drawing.Rectangle.FromLTRB(100, 50, 300, 200), Assert.Single(display.Overlay).Key);

                // Inverting with a range set touches only the range, both edges included: (10,10)
                // lies outside and keeps its 1, (99,50) and (301,200) are one pixel outside and
                // keep the background 0, while the corners (100,50) and (300,200) flip from 0 to
                // 1.
                Ui.Click(form, "btnNot");
                Assert.Equal(1, Ui.Pixel(bin, 10, 10));
                Assert.Equal(0, Ui.Pixel(bin, 99, 50));
                Assert.Equal(1, Ui.Pixel(bin, 100, 50));
                Assert.Equal(1, Ui.Pixel(bin, 300, 200));
                Assert.Equal(0, Ui.Pixel(bin, 301, 200));
                form.Dispose();
            });
        }

        [Fact]
        public void Grab_NeedsOpenDeviceThenBinarizesNewFrames()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.StartBehindLicense();
                AxFvxImage org = Ui.Image(form, "axFvxImageOrg");
                AxFvxImage bin = Ui.Image(form, "axFvxImageOrgBin");
                AxFVXCOMVIDEOLib.AxFvxVideo video = (AxFVXCOMVIDEOLib.AxFvxVideo)Ui.Field(form, "axFvxVideo1");
                // btnGrab is enabled by hand so it can be pressed before any device is open; that
                // first press must fail with one message box.
                form.Controls.Find("btnGrab", true)[0].Enabled = true;
                Ui.Click(form, "btnGrab");
                Assert.StartsWith("ビデオの取込に失敗しました", Assert.Single(Ui.Messages));

                // An empty file is enough here, because the video control only checks that the
                // configuration file exists.
                video.VideoConfFile = Ui.NewPath(".conf");
                File.WriteAllText(video.VideoConfFile, "");
                video.OpenDevice();
                Ui.Click(form, "btnGrab");
                byte[] first = (byte[])bin.Pixels.Clone();
                // The binary image must be the grabbed grey image cut at 128: 1 wherever the grey
                // value is 128 or more.
                Assert.Equal(org.Pixels.Select(p => (byte)(p >= 128 ? 1 : 0)), first);
                Ui.Click(form, "btnGrab");
                Assert.NotEqual(first, bin.Pixels);

                // With the device flagged as opened, closing the form is expected to close the
                // device, so a direct GrabSync afterwards must throw IOException.
                typeof(frmMain).GetField("m_blnVideoOpened", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
                form.Close();
                Assert.Throws<IOException>(() => video.GrabSync(org));
            });
        }
    }
}
