/*
 * Tests startup and the two small dialogs: that frmMain builds all its controls, that showing it
 * opens the license dialog first, that a refused key keeps that dialog open and cancelling it ends
 * the program, and that the video configuration file dialog returns a path only on OK. Answers are
 * queued with Ui.Answer in the order the dialogs open.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BinFilter.Tests
{
    /// <summary>
    /// 起動、ライセンスダイアログ、ビデオ設定ファイル選択ダイアログ
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void Start_BuildsEveryControlAndShowsLicenseFirst()
        {
            Ui.Run(() =>
            {
                Form first = null;
                frmMain form = new frmMain();
                // Collects every private instance field of frmMain typed as a Control, so adding
                // or dropping a control field changes the count of 37; FindForm then checks that
                // each one was placed on this form.
                Control[] controls = typeof(frmMain).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => typeof(Control).IsAssignableFrom(f.FieldType))
                    .Select(f => (Control)f.GetValue(form)).ToArray();
                Assert.Equal(37, controls.Length);
                Assert.All(controls, c => Assert.Same(form, c.FindForm()));

                // Same guard as in Ui.StartBehindLicense, so cancelling the license does not close
                // the form before the assertion.
                form.FormClosing += (s, e) => e.Cancel = e.CloseReason == CloseReason.ApplicationExitCall;
                Ui.Answer(dlg =>
                {
                    first = dlg;
                    Ui.Click(dlg, "btnCancel");
                });
                form.Show();
                Assert.IsType<frmLicense>(first);
                form.Dispose();
            });
        }

        [Fact]
        public void License_RefusesKeyAndCancelEndsProgram()
        {
            Ui.Run(() =>
            {
                bool stayedOpen = false;
                Ui.Answer(dlg =>
                {
                    Ui.SetText(dlg, "txtLicenseKey", "ABCD-EFGH-1234");
                    // The key is refused, so OK must leave the dialog visible with no
                    // DialogResult; the refusal message box is recorded and closed by Ui without
                    // taking an answer from the queue.
                    Ui.Click(dlg, "btnOK");
                    stayedOpen = dlg.Visible && dlg.DialogResult == DialogResult.None;
                    Ui.Click(dlg, "btnCancel");
                });
                frmMain form = new frmMain();
                // No FormClosing guard here, so cancelling the license ends Application.Run and
                // leaves the form disposed.
                Application.Run(form);
                Assert.True(stayedOpen);
                Assert.Equal(new[] { "ライセンスキーが正しくありません。" }, Ui.Messages);
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void SelectConfFile_ReturnsPickedPathOnlyWithOk()
        {
            Ui.Run(() =>
            {
                string conf = Ui.NewPath(".conf");
                File.WriteAllText(conf, "");
                frmSelectvideoConfFile picked = new frmSelectvideoConfFile();
                // Two answers: the first is for this dialog and the second for the file dialog
                // that btnBrowse opens while the first answer is still running.
                Ui.Answer(dlg =>
                {
                    Ui.Click(dlg, "btnBrowse");
                    Ui.Click(dlg, "btnOK");
                }, Ui.PickFile(conf));
                Assert.Equal(DialogResult.OK, picked.ShowDialog());
                Assert.Equal(conf, picked.strVideoConfFilePath);

                frmSelectvideoConfFile cancelled = new frmSelectvideoConfFile();
                Ui.Answer(dlg =>
                {
                    // A typed path is dropped on cancel, and the property then reads as an empty
                    // string.
                    Ui.SetText(dlg, "txtConfFilePath", conf);
                    Ui.Click(dlg, "btnCancel");
                });
                Assert.Equal(DialogResult.Cancel, cancelled.ShowDialog());
                Assert.Equal("", cancelled.strVideoConfFilePath);
            });
        }
    }
}
