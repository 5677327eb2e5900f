using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The About window: the program's icon, its assembly attributes, build date, OS build, start
    /// time and running time, the suspend and resume times, the settings files and a link to the
    /// latest-info page. Created once, non-modal, and reused; closing it only hides it.
    /// </summary>
    static class AboutC
    {
        internal class CStgsFile
        {
            internal string Name;
            // Whether the file was read at start.
            internal bool Read;
        }

        private static Icon Icon_;

        internal static Icon Icon
        {
            get => Icon_;
            set
            {
                // SetViewState hands the icon over on every change of view, mostly unchanged.
                if (value == Icon_) return;
                Icon_ = value;
                if (About != null)
                {
                    About.Icon = value;
                    var pb = (PictureBox)About.Controls[nameof(Icon)];
                    pb.Image?.Dispose();
                    pb.Image = value?.ToBitmap();
                }
            }
        }

        internal static string LatestInfoUrl;

        internal static bool DevEnv;

        internal static Form About;

        private static IWin32Window Owner;

        private static Timer TmRefresh;

        private static string OsBuild, StgsDir;

        private static CStgsFile[] StgsFiles;

        private static readonly List<string> SuspendResumes = new List<string>();

        internal static void SetSettings(string dir, CStgsFile[] files, bool refresh)
        {
            StgsDir = dir;
            StgsFiles = files;
            if (refresh && About != null) SetInfo();
        }

        /// <summary>
        /// Called once at start: the owner of the window, how often in seconds what changes with
        /// time is refreshed while the window is shown, and the OS build text.
        /// </summary>
        internal static void Prepare(IWin32Window owner, int interval, string osBuild)
        {
            Owner = owner;
            OsBuild = osBuild;
            TmRefresh = new Timer { Interval = interval * 1000 };
            TmRefresh.Tick += (o, e) => SetInfo();
        }

        internal static void SuspendResume(bool suspend)
        {
            SuspendResumes.Add((suspend ? "サスペンド " : "レジューム ") + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            if (About != null) SetInfo();
        }

        internal static void Show(IWin32Window owner, Point? location)
        {
            if (About == null) Create();
            if (location is Point pt)
            {
                About.StartPosition = FormStartPosition.Manual;
                About.Location = pt;
            }
            SetInfo();
            if (About.Visible)
                About.Activate();
            else
                About.Show(owner ?? Owner);
            Util.bAdjustLocation(About);
        }

        internal static void OpenLatestUrl()
        {
            try
            {
                Process.Start(LatestInfoUrl);
            }
            catch (Exception ex)
            {
                MsgBoxA.MBox(About, "最新情報のページを開けませんでした。\r\n\r\n" + LatestInfoUrl + "\r\n" + ex.Message, MsgBoxA.MBIcon.Error);
            }
        }

        internal static void ReleaseResource()
        {
            TmRefresh?.Dispose();
            TmRefresh = null;
            About?.Dispose();
            About = null;
        }

        private static void Create()
        {
            const int m = 12;
            var fm = new Form
            {
                Text = "アプリ情報",
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(460, 380),
                Icon = Icon_,
            };
            var pb = new PictureBox { Name = nameof(Icon), Image = Icon_?.ToBitmap(), Location = new Point(m, m), Size = new Size(32, 32),
                SizeMode = PictureBoxSizeMode.Zoom };
            var tb = new TextBox { Name = "TbInfo", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
                Location = new Point(2 * m + 32, m), Size = new Size(460 - 3 * m - 32, 380 - 4 * m - 26) };
            var ll = new LinkLabel { Text = "アプリ最新情報 WEB へ", AutoSize = true, Location = new Point(2 * m + 32, 380 - m - 22) };
            ll.LinkClicked += (o, e) => OpenLatestUrl();
            var bt = new Button { Text = "閉じる", DialogResult = DialogResult.OK, Size = new Size(88, 26), Location = new Point(460 - m - 88, 380 - m - 26) };
            bt.Click += (o, e) => fm.Close();
            fm.Controls.AddRange(new Control[] { pb, tb, ll, bt });
            fm.AcceptButton = bt;
            fm.CancelButton = bt;
            fm.ActiveControl = bt;
            // Closing hides the window so that it keeps its place and is reused.
            fm.FormClosing += (o, e) =>
            {
                if (e.CloseReason != CloseReason.UserClosing) return;
                e.Cancel = true;
                fm.Hide();
            };
            fm.VisibleChanged += (o, e) => TmRefresh.Enabled = fm.Visible;
            About = fm;
        }

        private static void SetInfo()
        {
            var asm = Assembly.GetExecutingAssembly();
            string Attr<T>(Func<T, string> value) where T : Attribute => asm.GetCustomAttribute<T>() is T a ? value(a) : null;
            var start = Process.GetCurrentProcess().StartTime;
            var run = DateTime.Now - start;
            var sb = new StringBuilder();
            sb.AppendLine(Attr<AssemblyProductAttribute>(a => a.Product) + "  " + Attr<AssemblyTitleAttribute>(a => a.Title));
            sb.AppendLine("バージョン " + asm.GetName().Version);
            sb.AppendLine(Attr<AssemblyDescriptionAttribute>(a => a.Description));
            sb.AppendLine(Attr<AssemblyCopyrightAttribute>(a => a.Copyright));
            sb.AppendLine("ビルド日時 " + BuildDate.Date.ToString("yyyy/MM/dd HH:mm:ss"));
            sb.AppendLine("OS ビルド " + OsBuild);
            sb.AppendLine("起動日時 " + start.ToString("yyyy/MM/dd HH:mm:ss") + $"（経過 {run.Days}日{run.Hours}時間{run.Minutes}分）");
            foreach (var s in SuspendResumes) sb.AppendLine(s);
            sb.AppendLine("設定フォルダー " + StgsDir);
            if (StgsFiles != null)
                foreach (var f in StgsFiles) sb.AppendLine("  " + f.Name + (f.Read ? "（起動時に読み込み済み）" : "（起動時に未読み込み）"));
            if (DevEnv) sb.AppendLine("DevEnv");
            About.Controls["TbInfo"].Text = sb.ToString();
        }
    }
}
