using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// The program's message box. MessageBox takes neither a title-bar icon nor a maximum width, so
    /// it is a small modal form of its own: the text, the icon, the buttons (Enter presses the
    /// first, Esc the last), centred on its owner when one is given.
    /// </summary>
    static class MsgBoxA
    {
        internal enum MBBtns
        {
            OK,
            YesNo,
            YesNoCancel
        }

        /// <summary>
        /// Without one given, the box shows the information icon. NoSound shows no icon and makes no
        /// sound.
        /// </summary>
        internal enum MBIcon
        {
            Information,
            Error,
            NoSound
        }

        internal class MBData
        {
            internal string Msg;
            internal string Title;
            // The widest the box may grow, in pixels; 0 keeps the default.
            internal int WiMax;
            internal DateTime? DateTitle;
        }

        internal static string MBTitleDefault;

        internal static Icon MBIconTitle;

        private const int WiMaxDefault = 640;

        private static Bitmap BmpInformation, BmpError;

        internal static DialogResult MBox(string msg) => Show(null, msg, null, MBBtns.OK, MBIcon.Information, null);

        internal static DialogResult MBox(string msg, string title) => Show(null, msg, title, MBBtns.OK, MBIcon.Information, null);

        internal static DialogResult MBox(string msg, string title, MBBtns btns) => Show(null, msg, title, btns, MBIcon.Information, null);

        internal static DialogResult MBox(string msg, MBBtns btns) => Show(null, msg, null, btns, MBIcon.Information, null);

        internal static DialogResult MBox(IWin32Window owner, string msg) => Show(owner, msg, null, MBBtns.OK, MBIcon.Information, null);

        internal static DialogResult MBox(IWin32Window owner, string msg, MBBtns btns) => Show(owner, msg, null, btns, MBIcon.Information, null);

        internal static DialogResult MBox(IWin32Window owner, string msg, MBIcon icon) => Show(owner, msg, null, MBBtns.OK, icon, null);

        internal static DialogResult MBox(IWin32Window owner, string msg, string title) => Show(owner, msg, title, MBBtns.OK, MBIcon.Information, null);

        internal static DialogResult MBox(MBData data) => Show(null, data.Msg, data.Title, MBBtns.OK, MBIcon.Information, data);

        internal static void ClearResource()
        {
            BmpInformation?.Dispose();
            BmpError?.Dispose();
            BmpInformation = BmpError = null;
        }

        private static DialogResult Show(IWin32Window owner, string msg, string title, MBBtns btns, MBIcon icon, MBData data)
        {
            const int m = 12;
            using (var fm = new Form())
            {
                fm.Text = (title ?? MBTitleDefault) + (data?.DateTitle is DateTime dt ? " " + dt.ToString("yyyy/MM/dd HH:mm:ss") : null);
                fm.FormBorderStyle = FormBorderStyle.FixedDialog;
                fm.MinimizeBox = false;
                fm.MaximizeBox = false;
                fm.ShowInTaskbar = owner == null;
                fm.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                fm.ShowIcon = MBIconTitle != null;
                fm.Icon = MBIconTitle;
                var x = m;
                var bmp = icon == MBIcon.NoSound ? null : icon == MBIcon.Error ? BmpError ??= SystemIcons.Error.ToBitmap() :
                    BmpInformation ??= SystemIcons.Information.ToBitmap();
                if (bmp != null)
                {
                    fm.Controls.Add(new PictureBox { Image = bmp, Location = new Point(m, m), Size = bmp.Size });
                    x += bmp.Width + m;
                }
                var wiMax = data != null && data.WiMax > 0 ? data.WiMax : WiMaxDefault;
                var la = new Label { Text = msg, Location = new Point(x, m), UseMnemonic = false };
                la.Size = la.GetPreferredSize(new Size(wiMax - x - m, 0));
                fm.Controls.Add(la);
                var texts = btns == MBBtns.OK ? new[] { "OK" } : btns == MBBtns.YesNo ? new[] { "はい (&Y)", "いいえ (&N)" } :
                    new[] { "はい (&Y)", "いいえ (&N)", "キャンセル" };
                var results = btns == MBBtns.OK ? new[] { DialogResult.OK } : new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                var bts = new Button[texts.Length];
                var bw = 88;
                var bh = 26;
                var y = Math.Max(la.Bottom, bmp == null ? 0 : m + bmp.Height) + m;
                var width = Math.Max(la.Right + m, texts.Length * (bw + 6) + 2 * m);
                for (int i = 0; i < bts.Length; i++)
                {
                    bts[i] = new Button { Text = texts[i], DialogResult = results[i], Size = new Size(bw, bh),
                        Location = new Point(width - m - (bts.Length - i) * (bw + 6) + 6, y) };
                    fm.Controls.Add(bts[i]);
                }
                fm.ClientSize = new Size(width, y + bh + m);
                fm.AcceptButton = bts[0];
                fm.CancelButton = bts[bts.Length - 1];
                if (icon == MBIcon.Error)
                    SystemSounds.Hand.Play();
                else if (icon == MBIcon.Information)
                    SystemSounds.Asterisk.Play();
                return fm.ShowDialog(owner);
            }
        }
    }
}
