/*
 * Lets tests drive WinForms screens from a single STA thread. Run starts that thread with a 30 ms
 * WinForms timer whose Tick looks at the open modal forms whenever a message loop is pumping:
 * message boxes are recorded in Messages and closed at once, and any other modal form gets the
 * next action from the queue filled by Answer. A test must therefore queue one answer per dialog,
 * in opening order, before the action that opens them. The other helpers find controls by name,
 * read private fields, build bitmaps and load files; since all of this is static, parallel tests
 * are turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using AxFVXCOMIMAGELib;
using BinFilter;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BinFilter.Tests
{
    /// <summary>
    /// 画面を操作するテストの補助: UI スレッドで実行し、モーダルダイアログに順に答え、メッセージボックスを記録して閉じる
    /// </summary>
    internal static class Ui
    {
        /// <summary>表示されたメッセージボックスの本文</summary>
        public static readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Answers wait here in opening order; a modal form shown while the queue is empty makes
        /// Tick's Dequeue throw InvalidOperationException.
        /// </summary>
        private static readonly Queue<Action<Form>> m_Answers = new Queue<Action<Form>>();
        /// <summary>
        /// How many ticks each modal form has been seen visible, used to time its answer.
        /// </summary>
        private static readonly Dictionary<Form, int> m_Seen = new Dictionary<Form, int>();
        private static string m_Folder;

        /// <summary>
        /// body を STA スレッドで実行する (タイマーがダイアログに答える)
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            // ファイルダイアログは一覧の画像のサムネイルを作り、最後のフォルダを覚えるので、
            // 消さないフォルダを毎回空にして使う
            m_Folder = Path.Combine(Path.GetTempPath(), "BinFilter.Tests");
            Directory.CreateDirectory(m_Folder);
            foreach (string file in Directory.GetFiles(m_Folder))
            {
                File.Delete(file);
            }
            // Mono のファイルダイアログは設定に残る最後のフォルダで開く (消えたフォルダだと入力したパスを開けない)
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig")
                .GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(null, new object[] { "FileDialog", "LastFolder", m_Folder });
            // Messages and answers are cleared on the new thread before the body runs, so each
            // test starts with none.
            Thread thread = new Thread(() =>
            {
                Messages.Clear();
                m_Answers.Clear();
                // A WinForms timer raises Tick through this thread's message loop, so it can
                // answer while body is blocked inside ShowDialog or Application.Run.
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 })
                {
                    timer.Tick += (s, e) => Tick();
                    timer.Start();
                    try
                    {
                        body();
                    }
                    catch (Exception ex)
                    {
                        // Exceptions, assertion failures included, are kept here so they can reach
                        // the test runner from the calling thread.
                        error = ex;
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the process alive if it hangs past the
            // timeout.
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2)))
            {
                throw new TimeoutException("画面の操作が終わりません");
            }
            if (error != null)
            {
                // Rethrows on the calling thread and keeps the original stack trace.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// 次に開くモーダルダイアログへの答えを積む
        /// </summary>
        public static void Answer(params Action<Form>[] answers)
        {
            foreach (Action<Form> answer in answers)
            {
                m_Answers.Enqueue(answer);
            }
        }

        private static void Tick()
        {
            // Takes a copy first, because closing a form inside the loop changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                int ticks;
                if (!form.Modal || !form.Visible)
                {
                    continue;
                }
                // TryGetValue leaves ticks at 0 for a form not seen yet, so its first tick counts
                // as 1.
                if (!m_Seen.TryGetValue(form, out ticks))
                {
                    // ファイルダイアログのフォームは再利用されるので、閉じたら忘れる
                    form.VisibleChanged += (s, e) => m_Seen.Remove(form);
                }
                m_Seen[form] = ++ticks;
                // Message boxes are handled on their first tick by reading the text from the
                // private msgbox_text field and closing them, so they never use a queued answer.
                if (form.GetType().Name == "MessageBoxForm" && ticks == 1)
                {
                    Messages.Add((string)Field(form, "msgbox_text"));
                    form.Close();
                }
                else if (ticks == 20)
                {
                    // ファイルダイアログが一覧を読み終えるまで待ってから、メッセージループで答える
                    Action<Form> answer = m_Answers.Dequeue();
                    // At 30 ms per tick the answer comes about 0.6 s after the form appears; later
                    // ticks pass 20, so each showing is answered once. BeginInvoke runs the answer
                    // from the dialog's own message loop, so an answer may open another modal
                    // dialog while the timer keeps ticking.
                    form.BeginInvoke(new Action(() => answer(form)));
                }
            }
        }

        /// <summary>
        /// Program と同じく frmMain を作って表示し、ライセンスダイアログをキャンセルする。
        /// その後の Application.Exit による終了はテスト自身の FormClosing で取り消す
        /// </summary>
        public static frmMain StartBehindLicense()
        {
            frmMain form = new frmMain();
            form.FormClosing += (s, e) => e.Cancel = e.CloseReason == CloseReason.ApplicationExitCall;
            // The license dialog is the first modal form shown, so its answer is queued before
            // Show.
            Answer(dlg => Click(dlg, "btnCancel"));
            form.Show();
            return form;
        }

        /// <summary>名前のボタンを押す</summary>
        public static void Click(Control root, string name)
        {
            ((Button)root.Controls.Find(name, true)[0]).PerformClick();
        }

        /// <summary>名前のコントロールの Text を設定する</summary>
        public static void SetText(Control root, string name, string text)
        {
            // Find searches nested controls and the first match is used, so a missing name throws
            // at the index; setting Text raises TextChanged when the value differs.
            root.Controls.Find(name, true)[0].Text = text;
        }

        /// <summary>ファイルダイアログにパスを入力して開く/保存する答え</summary>
        public static Action<Form> PickFile(string path)
        {
            return dlg =>
            {
                // The path goes into the first combo box with DropDown style, then the dialog's
                // AcceptButton opens or saves.
                dlg.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)dlg.AcceptButton).PerformClick();
            };
        }

        /// <summary>非公開フィールドの値</summary>
        public static object Field(object owner, string name)
        {
            // Walks up the base types, because GetField with NonPublic does not return private
            // fields declared in a base class.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                {
                    return f.GetValue(owner);
                }
            }
            throw new MissingFieldException(name);
        }

        /// <summary>frmMain の画像コントロール</summary>
        public static AxFvxImage Image(frmMain form, string name)
        {
            return (AxFvxImage)Field(form, name);
        }

        /// <summary>画素 (x, y)</summary>
        public static int Pixel(AxFvxImage img, int x, int y)
        {
            // One byte per pixel in row-major order: (10,10) on a 512-wide image is index
            // 10*512+10 = 5130.
            return img.Pixels[y * img.ImageWidth + x];
        }

        /// <summary>
        /// このテストのフォルダの新しいファイルのパス
        /// </summary>
        public static string NewPath(string extension)
        {
            // Needs Run to have set the folder first, since Path.Combine rejects null.
            return Path.Combine(m_Folder, Guid.NewGuid() + extension);
        }

        /// <summary>
        /// テスト用の BMP を一時ファイルに作る
        /// </summary>
        public static string MakeBmp(int bpp, int width, int height, Func<int, int, int> pixel)
        {
            AxFvxImage img = new AxFvxImage();
            img.SetFormat(width, height, bpp);
            for (int i = 0; i < img.Pixels.Length; i++)
            {
                // Index i maps to x = i % width and y = i / width; values are cast to byte, so 256
                // would wrap to 0.
                img.Pixels[i] = (byte)pixel(i % width, i / width);
            }
            string path = NewPath(".bmp");
            new AxFVXCOMFILEACCESSLib.AxFvxFileAccess { FilePath = path }.SaveBitmap(img);
            return path;
        }

        /// <summary>
        /// 画像ファイル読込ボタンでファイルを読み込む
        /// </summary>
        public static void Load(frmMain form, string path)
        {
            // The answer is queued before the click because the click blocks in the modal file
            // dialog.
            Answer(PickFile(path));
            Click(form, "btnLoadImage");

        }
    }
}
