/*
 * Tests loading, saving, binarizing and filtering images through frmMain's buttons. Each test
 * starts the form behind a cancelled license dialog, loads a BMP made by Ui.MakeBmp through the
 * file dialog, presses buttons and reads the binary image control, where each byte holds 0 or 1.
 * The filter tests use Pattern, whose 15 set pixels are shaped so that every filter gives a
 * distinct count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxFVXCOMIMAGELib;
using Xunit;

namespace BinFilter.Tests
{
    /// <summary>
    /// 画像ファイルの読込・保存、2値化、2値フィルタ (frmMain のボタン経由)
    /// </summary>
    public class ImageTests
    {
        /// <summary>
        /// 孤立点 (10,10)、(50,50) を中心とする十字、(100..102, 100..102) のブロック
        /// </summary>
        private static int Pattern(int x, int y)
        {
            // One pixel at (10,10), five in the plus (its centre and one pixel on each side) and
            // nine in the 3x3 block: 15 in all, which the LoadImage and btnNot expectations rely
            // on.
            bool isolated = x == 10 && y == 10;
            bool plus = (x == 50 && Math.Abs(y - 50) <= 1) || (y == 50 && Math.Abs(x - 50) <= 1);
            bool block = x >= 100 && x <= 102 && y >= 100 && y <= 102;
            return isolated || plus || block ? 1 : 0;
        }

        private static int Count(AxFvxImage img)
        {
            return img.Pixels.Count(p => p == 1);
        }

        [Fact]
        public void LoadImage_BinarizesGreyKeepsBinaryAndRejectsOtherFormats()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.StartBehindLicense();
                AxFvxImage bin = Ui.Image(form, "axFvxImageOrgBin");
                // The grey value equals x mod 256, so along row 0 the threshold shows as the step
                // between x=127 and x=128.
                Ui.Load(form, Ui.MakeBmp(8, 512, 480, (x, y) => x % 256));
                Assert.Equal(1, bin.BitPerPixel);
                Assert.Equal(0, Ui.Pixel(bin, 127, 0));
                Assert.Equal(1, Ui.Pixel(bin, 128, 0));

                // A 1-bit image is kept as it is, so all 15 pattern pixels survive.
                Ui.Load(form, Ui.MakeBmp(1, 512, 480, Pattern));
                Assert.Equal(15, Count(bin));
                Assert.Equal(1, Ui.Pixel(bin, 10, 10));

                string rgb = Ui.NewPath(".bmp");
                using (Bitmap bmp = new Bitmap(512, 480, PixelFormat.Format24bppRgb))
                {
                    bmp.Save(rgb, ImageFormat.Bmp);
                }
                // Neither a 24-bit BMP nor an 8-bit image of 100x100 is accepted; each gives one
                // message box, in this order.
                Ui.Load(form, rgb);
                Ui.Load(form, Ui.MakeBmp(8, 100, 100, (x, y) => 0));
                Assert.Equal(new[] { "8bit以外のbmpです", "512*480 1/8bitグレイの画像ではありません｡" }, Ui.Messages);
                form.Dispose();
            });
        }

        [Fact]
        public void BinLevel_RebinarizesAndCutsAbove255()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.StartBehindLicense();
                AxFvxImage bin = Ui.Image(form, "axFvxImageOrgBin");
                Ui.Load(form, Ui.MakeBmp(8, 512, 480, (x, y) => x % 256));
                // Setting Text is enough to rebinarize; with threshold 200 the step moves to
                // x=200.
                Ui.SetText(form, "txtBinLevel", "200");
                Assert.Equal(0, Ui.Pixel(bin, 199, 0));
                Assert.Equal(1, Ui.Pixel(bin, 200, 0));

                // 300 is cut to 255 and the text box shows the cut value.
                Ui.SetText(form, "txtBinLevel", "300");
                Assert.Equal("255", form.Controls.Find("txtBinLevel", true)[0].Text);
                Assert.Equal(0, Ui.Pixel(bin, 254, 0));
                Assert.Equal(1, Ui.Pixel(bin, 255, 0));

                // 貼り付けた数字以外は使用中の閾値に戻る
                Ui.SetText(form, "txtBinLevel", "abc");
                Assert.Equal("255", form.Controls.Find("txtBinLevel", true)[0].Text);
                // The image stays binarized at 255 after the refused text.
                Assert.Equal(1, Ui.Pixel(bin, 255, 0));
                form.Dispose();
            });
        }

        [Fact]
        public void Filter1_EachButtonAppliesItsOperation()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.StartBehindLicense();
                AxFvxImage bin = Ui.Image(form, "axFvxImageOrgBin");
                string file = Ui.MakeBmp(1, 512, 480, Pattern);
                // Expected set pixels from Pattern. Expand (3x3): the point gives 9, the plus a
                // 5x5 square less its 4 corners, 21, and the block 5x5, 25. Contract (3x3) keeps
                // only the block centre. Expand4 grows by 4 neighbours: point 5, plus a diamond of
                // 13, block 5x5 less corners 21. Contract4 keeps the plus centre and the block
                // centre. Solodel removes only the isolated point. Not inverts all 245760 pixels.
                Dictionary<string, int> expected = new Dictionary<string, int>
                {
                    { "btnExpand", 9 + 21 + 25 },
                    { "btnContrct", 1 },
                    { "btnExpand4", 5 + 13 + 21 },
                    { "btnContrct4", 2 },
                    { "btnSolodel", 14 },
                    { "btnNot", 512 * 480 - 15 },
                };
                foreach (KeyValuePair<string, int> pair in expected)
                {
                    // Reloads before each button so every filter starts from the original pattern.
                    Ui.Load(form, file);
                    Ui.Click(form, pair.Key);
                    // The button name is the failure message, so a wrong count shows which filter
                    // failed.
                    Assert.True(pair.Value == Count(bin), pair.Key);
                }
                form.Dispose();
            });
        }

        [Fact]
        public void Filter2_DirectionalButtonsFollowChosenDirection()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.StartBehindLicense();
                AxFvxImage bin = Ui.Image(form, "axFvxImageOrgBin");
                ComboBox direction = (ComboBox)form.Controls.Find("cmbDirection1", true)[0];
                string file = Ui.MakeBmp(1, 512, 480, Pattern);
                Ui.Load(form, file);
                direction.SelectedIndex = 2;    // 上方向
                // Expanding upward must set (10,9), above the isolated point, and not (10,11)
                // below it.
                Ui.Click(form, "btnExpandDir");
                Assert.Equal(1, Ui.Pixel(bin, 10, 9));
                Assert.Equal(0, Ui.Pixel(bin, 10, 11));

                Ui.Load(form, file);
                direction.SelectedIndex = 4;    // 左方向
                // Contracting leftward must clear (100,101), whose left neighbour is 0, and keep
                // (102,101), whose left neighbour is set.
                Ui.Click(form, "btnContrctDir");
                Assert.Equal(0, Ui.Pixel(bin, 100, 101));
                Assert.Equal(1, Ui.Pixel(bin, 102, 101));
                form.Dispose();
            });
        }

        [Fact]
        public void Filter3_RemovesShortRunsAndRejectsCountsOutOfRange()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.StartBehindLicense();
                AxFvxImage bin = Ui.Image(form, "axFvxImageOrgBin");
                Ui.Load(form, Ui.MakeBmp(1, 512, 480, Pattern));
                ((ComboBox)form.Controls.Find("cmbDirection2", true)[0]).SelectedIndex = 3;    // X_ONLY_DIRECTION
                // Expected with X only and a horizontal count of 1: the isolated point and the
                // plus's upper and lower arms go, while the plus's 3-pixel row and the 9-pixel
                // block stay, leaving 12.
                Ui.SetText(form, "txtHPix", "1");
                Ui.SetText(form, "txtVPix", "50");
                Ui.Click(form, "btnBfilter");
                Assert.Equal(1, Ui.Pixel(bin, 49, 50));
                Assert.Equal(0, Ui.Pixel(bin, 50, 49));
                Assert.Equal(3 + 9, Count(bin));

                // 51 is above the 1 to 50 range and an empty vertical count is refused too; each
                // refusal gives one message and leaves the image at 12 pixels.
                Ui.SetText(form, "txtHPix", "51");
                Ui.Click(form, "btnBfilter");
                Ui.SetText(form, "txtHPix", "1");
                Ui.SetText(form, "txtVPix", "");
                Ui.Click(form, "btnBfilter");
                Assert.Equal(new[] { "水平除去画素数は 1～50 の範囲で入力してください", "垂直除去画素数は 1～50 の範囲で入力してください" }, Ui.Messages);
                Assert.Equal(12, Count(bin));
                form.Dispose();
            });
        }

        [Fact]
        public void SaveImage_WritesBmpThatLoadsBackAndFailsWithoutImage()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.StartBehindLicense();
                AxFvxImage org = Ui.Image(form, "axFvxImageOrg");
                string saved = Ui.NewPath(".bmp");
                // Saving before any image is loaded must fail with one message box.
                Ui.Answer(Ui.PickFile(saved));
                Ui.Click(form, "btnSaveImage");
                Assert.StartsWith("保存に失敗しました", Assert.Single(Ui.Messages));

                Ui.Load(form, Ui.MakeBmp(8, 512, 480, (x, y) => (x * y) % 256));
                // Keeps a copy of the grey pixels to compare with after the saved file is read
                // back.
                byte[] grey = (byte[])org.Pixels.Clone();
                Ui.Answer(Ui.PickFile(saved));
                Ui.Click(form, "btnSaveImage");
                Ui.Load(form, Ui.MakeBmp(8, 512, 480, (x, y) => 0));
                // 2回目の保存をキャンセルしても前のファイルは上書きされない
                Ui.Answer(dlg => ((Button)dlg.CancelButton).PerformClick());
                Ui.Click(form, "btnSaveImage");
                // Reading the saved file back must give the grey pixels, not the blank image, with
                // no new message box.
                Ui.Load(form, saved);
                Assert.Equal(grey, org.Pixels);
                Assert.Single(Ui.Messages);
                form.Dispose();
            });
        }
    }
}
