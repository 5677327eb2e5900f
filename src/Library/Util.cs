/*
 * Static Win32 and WinForms helpers: keeping forms inside a screen area, deciding whether a form
 * is covered or active before showing it, single-instance checks through a named mutex, window
 * text and Win32 error text, GUI resource counts, OS build numbers, shell file deletion,
 * command-line splitting, byte-width text truncation and naming a file's signer. Many helpers wrap
 * calls declared in NativeMethods and clear or read the thread's last Win32 error around them. The
 * bAdjustLocation overloads chain together: the Form overload picks an area, widens it with
 * BoundsToExtend, and the Point overload does the clamping. Several helpers report failure as
 * null, false, -1 or "?" instead of throwing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Color = System.Drawing.Color;

namespace Library
{
    static class Util
    {
        /// <summary>
        /// cbSize is set once here because SHGetStockIconInfo needs it before each call; the same
        /// struct is reused and overwritten by every ShStockIconBitmap call.
        /// </summary>
        static NativeMethods.SHSTOCKICONINFO StockIconInfo = new NativeMethods.SHSTOCKICONINFO() {
            cbSize = Marshal.SizeOf(typeof(NativeMethods.SHSTOCKICONINFO))
        };

        /// <summary>
        /// Flag values for the high word of the WM_CHANGEUISTATE wParam built in ChanegeUiState.
        /// </summary>
        [Flags]
        internal enum EUISF : int
        {
            HideFocus = NativeMethods.UISF_HIDEFOCUS,
            HideAccel = NativeMethods.UISF_HIDEACCEL,
            Active = NativeMethods.UISF_ACTIVE
        }

        /// <summary>
        /// Action values for the low word of the WM_CHANGEUISTATE wParam built in ChanegeUiState.
        /// </summary>
        internal enum EUIS : int
        {
            Set = NativeMethods.UIS_SET,
            Clear = NativeMethods.UIS_CLEAR,
            Initialize = NativeMethods.UIS_INITIALIZE
        }

        /// <summary>
        /// Clamps each axis on its own and returns true if either axis moved. Example: area Left 0,
        /// Right 100, width 30, X 80: 80+30 &gt; 100, so X becomes 70. The left/top test runs
        /// first, so a window wider than the area that also starts left of it is pinned to the left
        /// edge.
        /// </summary>
        internal static bool bAdjustLocation(Point oLoc, Size oSize, Rectangle oArea, out Point oLocAdj) 
        {
            bool bX = true;
            bool bY = true;
            oLocAdj = oLoc;
            if (oLocAdj.X < oArea.Left) {
                oLocAdj.X = oArea.Left;
            }
            else if (oLocAdj.X + oSize.Width > oArea.Right) {
                oLocAdj.X = oArea.Right - oSize.Width;
            }
            else bX = false;
            if (oLocAdj.Y < oArea.Top) {
                oLocAdj.Y = oArea.Top;
            }
            else if (oLocAdj.Y + oSize.Height > oArea.Bottom) {
                oLocAdj.Y = oArea.Bottom - oSize.Height;
            }
            else bY = false;
            return bX || bY;
        }

        internal readonly static IntPtr pZero = IntPtr.Zero;

        /// <summary>
        /// Returns null when the shell call fails or gives no icon handle; otherwise the caller
        /// owns the returned Bitmap.
        /// </summary>
        internal static Bitmap ShStockIconBitmap(int siid, bool small)
        {
            if (NativeMethods.SHGetStockIconInfo(siid,
                NativeMethods.SHGSII.SHGSI_ICON | (small ? NativeMethods.SHGSII.SHGSI_SMALLICON : 0), ref StockIconInfo) != NativeMethods.S_OK)
                return null;
            if (StockIconInfo.hIcon == IntPtr.Zero)
                return null;
            // ToBitmap runs before DestroyIcon so the handle is still valid while it is converted;
            // destroying it afterwards keeps the stock icon handle from leaking.
            var bitmap = System.Drawing.Icon.FromHandle(StockIconInfo.hIcon).ToBitmap();
            NativeMethods.DestroyIcon(StockIconInfo.hIcon);
            return bitmap;
        }

        // con.Focus() や con.Activate() で、日本語入力 ON 時に入力忘れが起こる場合がある。→ 起こらないように対処。

        internal static bool ImeIsOn(Control con)
        {
            bool bOpen = false;
            var hWnd = con.Handle;
            // Without an input context, such as a window with IME disabled, the IME is reported
            // off.
            var hContext = NativeMethods.ImmGetContext(hWnd);
            if (hContext == IntPtr.Zero) return false;
            bOpen = NativeMethods.ImmGetOpenStatus(hContext);
            // The context obtained above must be released on every path that got one.
            NativeMethods.ImmReleaseContext(hWnd, hContext);
            return bOpen;
        }

        internal static bool IsTopMost(IntPtr hWnd) // form.TopMost は信用できない。
        {
            // Reads the extended style bits of the real window instead of the WinForms property.
            return (NativeMethods.GetWindowLongPtr(hWnd, (int)NativeMethods.GWL.EXSTYLE).ToInt64() &
                (long)NativeMethods.WS_EX.TOPMOST) != 0;
        }

        // 機能は、form.Screen ・ AdjustLocation ・ BoundsToExtend の纏めだが、それぞれが半端な bool 値や bounds[] を返す。
        // それらの bool 値を重ねた再計算が発生して、スマートじゃない。
        internal static bool bAdjustLocation(Form oForm)
        {
            // A topmost form may cover the taskbar, so it gets the full screen bounds; other forms
            // get the working area only.
            var ownScreen = Screen.FromControl(oForm);
            var rect = BoundsToExtend(oForm, oForm.TopMost ? ownScreen.Bounds : ownScreen.WorkingArea);
            return bAdjustLocation(oForm, rect);
        }

        internal static bool bAdjustLocation(Form oForm, Rectangle oArea)
        {
            // The form is moved only when a clamp happened, so an already fitting form gets no
            // Location set.
            bool bOut = bAdjustLocation(oForm.Bounds, oArea, out Point pLocAdj);
            if (bOut) oForm.Location = pLocAdj;
            return bOut;
        }

        internal static bool bAdjustLocation(Rectangle oBounds, Rectangle oArea, out Point oLocAdj) 
        {
            return bAdjustLocation(oBounds.Location, oBounds.Size, oArea, out oLocAdj);
        }

        internal static bool DwmGetExtendFrameRECT(IntPtr hWnd, out NativeMethods.RECT rc)
        {
            int size = Marshal.SizeOf(typeof(NativeMethods.RECT));
            // True only when DWM returns S_OK; on failure rc is not trustworthy and callers fall
            // back.
            return NativeMethods.DwmGetWindowAttribute(hWnd,
                (int)NativeMethods.DWMWINDOWATTRIBUTE.DWMWA_EXTENDED_FRAME_BOUNDS, out rc, size) == NativeMethods.S_OK;
        }

        internal static Rectangle BoundsToExtend(Form form, Rectangle rect)
        {
            if (!DwmGetExtendFrameRECT(form.Handle, out NativeMethods.RECT rcEF)) return rect;
            // Maps the area from visible-frame coordinates to window coordinates, so invisible
            // borders may extend past it. Example: form.Left 100, frame Left 107, area Left 0
            // gives Left -7; area width 1920, frame width 786, form width 800 gives width 1934.
            return new Rectangle(rect.Left - rcEF.Left + form.Left, rect.Top - rcEF.Top + form.Top,
                rect.Width - rcEF.Width + form.Width, rect.Height - rcEF.Height + form.Height);
        }

        internal static bool bOverlappedWin(Control oControl, out bool bTopMost, out IntPtr hWnd)
        {
            bool bOverlapped = false;
            bTopMost = false;
            hWnd = oControl.Handle;
            // GetWindowLongPtr can legitimately return 0, so the last error is cleared before each
            // call and read afterwards to tell real failures apart.
            NativeMethods.SetLastError(0);
            for (int i = 0; i < 99999; i++)
            {
                // GW_HWNDPREV walks up the Z-order, so only windows above the control are
                // examined; the counter only bounds the walk.
                hWnd = NativeMethods.GetWindow(hWnd, NativeMethods.GW_HWNDPREV);
                if (hWnd == IntPtr.Zero) break;
                NativeMethods.SetLastError(0);
                var res = NativeMethods.GetWindowLongPtr(hWnd, (int)NativeMethods.GWL.STYLE);
                if (Marshal.GetLastWin32Error() != 0) break;
                uint lStyle = (uint)res.ToInt64();
                // Invisible and child windows cannot cover the control on screen and are skipped.
                if (!NativeMethods.IsWindowVisible(hWnd)) continue;
                if ((lStyle & (uint)NativeMethods.WS_STYLE.CHILD) == (uint)NativeMethods.WS_STYLE.CHILD) continue;
                if (!NativeMethods.GetWindowRect(hWnd, out NativeMethods.RECT rc)) break;
                if (!oControl.Bounds.IntersectsWith(new Rectangle(rc.Left, rc.Top, rc.Right - rc.Left, rc.Bottom - rc.Top))) continue;
                // The first visible top-level window above that intersects decides the result, and
                // its topmost bit is reported before the loop stops.
                bOverlapped = true;
                NativeMethods.SetLastError(0);
                res = NativeMethods.GetWindowLongPtr(hWnd, (int)NativeMethods.GWL.EXSTYLE); // GWL_EXSTYLE
                if (Marshal.GetLastWin32Error() != 0)
                    break;
                uint lExStyle = (uint)res.ToInt64();
                bTopMost = (lExStyle & (int)NativeMethods.WS_EX.TOPMOST) != 0;
                break;
            }
            return bOverlapped;
        }

        /// <summary>
        /// Returns true when the form should be shown: null, minimized or hidden forms always
        /// qualify. A visible form qualifies if it is not the active form (bActive), or if a
        /// non-topmost window above overlaps it; it never qualifies when ctMenu was opened from it.
        /// </summary>
        internal static bool bNeedShow(Form oForm, bool bActive, ContextMenuStrip ctMenu = null)
        {
            bool bOut = true;
            if (oForm == null) return true;
            if (oForm.WindowState == FormWindowState.Minimized) return true;
            if (oForm.Visible)
            {
                if (ctMenu != null && oForm == ctMenu.SourceControl)
                {
                    bOut = false;
                }
                else if (bActive)
                {
                    bOut = (oForm != Form.ActiveForm);
                }
                else
                {
                    bOut = bOverlappedWin(oForm, out bool bTopMost, out _);
                    // An overlap by a topmost window gives false.
                    bOut &= !bTopMost;
                }
            }
            return bOut;
        }

        /// <summary>
        /// Maps n to one of 36 characters by n modulo 36. Example: n 9 gives '0' by default and 'J'
        /// with bAlpha; n 36 wraps to the first character.
        /// </summary>
        internal static char cSck(int n, bool bAlpha = false) {
            var sSck = bAlpha ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890" : "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            return sSck[n % sSck.Length];
        }

        internal static string sSck(int n, bool bAlpha = false) {
            return cSck(n, bAlpha).ToString();
        }

        internal static int GetScreenDpi(Screen screen, NativeMethods.MDT_DPI dpiType, out int dpiX, out int dpiY)
        {
            // One pixel inside the top-left corner picks a point on this screen, and
            // MONITOR_DEFAULTTONEAREST still yields a monitor if that point falls outside all of
            // them. The HRESULT of GetDpiForMonitor is returned.
            var pnt = new Point(screen.Bounds.Left + 1, screen.Bounds.Top + 1);
            return NativeMethods.GetDpiForMonitor(NativeMethods.MonitorFromPoint(pnt, NativeMethods.MONITOR_DEFAULTTONEAREST),
                dpiType, out dpiX, out dpiY);
        }

        internal static bool AlreadyRun(out Mutex mutex, string name)
        {
            // A null name falls back to the assembly's GuidAttribute value, read from the first
            // such attribute.
            if (name == null) name = ((GuidAttribute)Assembly.GetExecutingAssembly().
                    GetCustomAttributes(typeof(GuidAttribute), true)[0]).Value;
            mutex = new Mutex(false, name);
            bool bOut;
            try {
                // WaitOne(0) tries to take the mutex without waiting; false means another holder
                // has it, so the app is already running.
                bOut = !mutex.WaitOne(0, false);
            }
            catch (Exception exc) {
                // This one HResult is also counted as already running; any other exception is
                // rethrown with " failed." appended.
                bOut = exc.HResult == -2146233043;
                if (!bOut) throw NewException(exc.Message);
            }
            // Only a mutex this process now owns is handed back; the caller should keep it open,
            // since later calls with the same name test against it.
            if (bOut) {
                mutex.Dispose();
                mutex = null;
            }
            return bOut;
        }

        internal static Exception NewException(string exc)
        {
            return new Exception(exc + " failed.");
        }

        internal static Exception NewWin32Exception(string exc)
        {
            // Reads the last Win32 error at call time, so it must be built before any other native
            // call changes that error.
            return new Exception(exc + " failed." + "\r\n" + sWin32Error());
        }

        // WM_DEVICECHANGE は Left.Text、 WM_QUERYENDSESSION は Right.Text に、 
        // 前者の場合は NullReferenceException、 後者の場合は LastWin32Error() == 6 が発生することがある。

        internal static int GetWinText(IntPtr hWnd, out string text)
        {
            StringBuilder parameter = new StringBuilder(1024);
            // GetWindowText returns 0 both for empty text and for failure, so the error is cleared
            // first and checked afterwards. On error, text holds the system message instead of the
            // window text, and the code is returned.
            NativeMethods.SetLastError(0);
            NativeMethods.GetWindowText(hWnd, parameter, 1024);
            int nError = Marshal.GetLastWin32Error();
            text = nError == 0 ? parameter.ToString() : sWin32Error(nError);
            return nError;
        }

        internal static string sWin32Error()
        {
            return sWin32Error(Marshal.GetLastWin32Error());
        }

        internal static string sWin32Error(int nError)
        {
            // Zero means no error and yields null, not an empty message.
            if (nError == 0) return null;
            StringBuilder sbError = new StringBuilder(1024);
            // FormatMessage writes the system message text for the code into the 1024-character
            // buffer; language id 0 lets the system choose.
            NativeMethods.FormatMessage(NativeMethods.FORMAT_MESSAGE_FROM_SYSTEM, IntPtr.Zero, (uint)nError, 0, sbError,
                sbError.Capacity, IntPtr.Zero);
            return sbError.ToString();
        }

        internal static bool GetGuiResourcesCount(ref uint[] gr)
        {
            var hProcess = NativeMethods.GetCurrentProcess();
            // gr's length picks how many counters are read, in this order: GDI objects, USER
            // objects, then their peaks, so gr may hold at most four entries.
            uint[] flags = new uint[] { NativeMethods.GR_GDIOBJECTS, NativeMethods.GR_USEROBJECTS,
                NativeMethods.GR_GDIOBJECTS_PEAK, NativeMethods.GR_USEROBJECTS_PEAK };
            if (gr == null || gr.Length > flags.Length) throw new ArgumentException();
            bool bOut = true;
            for (int i = 0; i < gr.Length; i++) {
                uint retValue = NativeMethods.GetGuiResources(hProcess, flags[i]);
                // A zero count only means failure when the last Win32 error is also set; all
                // entries are still filled and false is returned if any read failed.
                bOut &= retValue != 0 || Marshal.GetLastWin32Error() == 0;
                gr[i] = retValue;
            }
            return bOut;
        }

        internal static class StringWidth
        {
            /// <summary>
            /// Width is measured as the byte count in code page 932, where single-byte characters
            /// count 1 and double-byte characters count 2.
            /// </summary>
            const int codePageSJIS = 932;
            static System.Text.Encoding sjis;
            internal static int Count(string str)
            {
                if (str == null) return 0;
                // The encoding is fetched on first use and kept for later calls.
                if (sjis == null) sjis = System.Text.Encoding.GetEncoding(codePageSJIS);
                return sjis.GetByteCount(str);
            }
            internal static int MaxCount(string str)
            {
                if (str == null) return 0;
                // CRLF and LF both split lines; empty lines are dropped, so an empty or
                // newline-only string gives 0.
                var ss = str.Split(new string[] {"\r\n", "\n"}, StringSplitOptions.RemoveEmptyEntries);
                int count = 0;
                foreach (var s in ss) count = Math.Max(count, Count(s));
                return count;
            }
        }

        internal static string LimitWidth(this string txt, int limit, string more = "..")
        {
            if (txt == null) return null;
            // When the byte budget is zero or less only the marker is returned.
            if (limit <= 0) return more;
            int len = txt.Length;
            // If every character were two bytes wide the text would still fit, so the scan is
            // skipped.
            if (len * 2 <= limit) return txt;
            int lenMore = StringWidth.Count(more);
            if (lenMore >= limit) return more;
            int lenTxt = limit - lenMore;
            // -8 marks that no cut point has been found yet; posM becomes the last index whose
            // running width still fits limit minus the marker.
            int posM = -8;
            int count = 0;
            for (int i = 0; i < len; i++) {
                int wide = StringWidth.Count(txt[i].ToString());
                count += wide;
                if ((posM == -8) && (count > lenTxt)) 
                    posM = i - 1;
                // Cuts only once the whole text exceeds limit, so text that fits is returned
                // whole. Example: limit 6, "..", "abcdefgh": posM becomes 3 at width 5, and at
                // width 7 "abcd.." is returned. posM -1 means no character fits beside the marker.
                if (count > limit) return posM == -1 ? more : txt.Substring(0, posM + 1) + more;
            }
            return txt;
        }

        internal static void OsBuildUbr(out int build, out int ubr)
        {
            build = -1;
            ubr = -1;
            RegistryKey rKey = null;
            try {
                build = Environment.OSVersion.Version.Build;
                // UBR is read from the registry only for builds at or above this value; otherwise
                // it stays -1.
                if (build >= 10240)
                {
                    rKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
                    ubr = (int)rKey.GetValue("UBR");
                }
            }
            catch (Exception exc) {
                // Any failure leaves the values not yet set at -1; a message box appears only in
                // the dev environment.
                if (AvertSleep.CMy.DevEnv) MsgBoxA.MBox("OsBuildUbr(): " + exc.Message, "DEVENV");
            }
            finally {
                if (rKey != null) rKey.Close();
            }
        }

        // SHFILEOPSTRUCT.pFrom.Length を 259 まで扱いたい場合は、レジストリが未定義設定 LongPathsEnabled (DWORD)= 0x1 (✕-0x0) であること。
        internal static bool DeleteFile(string path, IWin32Window owner, bool? recycle, NativeMethods.FOFlags? flag)
        {
            // With recycle null the user chooses: Yes moves to the recycle bin, No deletes, and
            // Cancel or closing returns false without deleting.
            if (recycle == null) {
                string msg = path + "\r\n" + "\r\n" + "ファイルを削除します。ごみ箱へ入れますか？" +
                    "\r\n" + "\r\n" + "［はい］ごみ箱に入れる" + "\r\n" +
                    "［いいえ］削除する" + "\r\n" + "［キャンセル］中止する";
                switch (MsgBoxA.MBox(owner, msg, MsgBoxA.MBBtns.YesNoCancel))
                {
                    case DialogResult.Yes:
                        recycle = true;
                        break;
                    case DialogResult.No:
                        recycle = false;
                        break;
                    default:
                        return false;
                }
            }
            // Without an explicit flag the shell operation runs with no progress UI and no
            // confirmation.
            var oFlags = flag.HasValue ? flag.Value : NativeMethods.FOFlags.FOF_SILENT | NativeMethods.FOFlags.FOF_NOCONFIRMATION;
            NativeMethods.SHFILEOPSTRUCT shStruct = new NativeMethods.SHFILEOPSTRUCT() {
                wFunc = NativeMethods.FOFunc.FO_DELETE,
                pFrom = path + "\0",
                fFlags = (recycle.Value ? NativeMethods.FOFlags.FOF_ALLOWUNDO : 0) | oFlags
            };
            return NativeMethods.SHFileOperation(ref shStruct) == 0;
        }

        internal static int ChanegeUiState(IntPtr hWnd, EUIS uis, EUISF uisf)
        {
            // wParam packs the flags into the high word and the action into the low word. The last
            // Win32 error is returned without being cleared first.
            NativeMethods.SendMessage(hWnd, NativeMethods.WM.CHANGEUISTATE, ((int)uisf << 16) | (int)uis, IntPtr.Zero);
            return Marshal.GetLastWin32Error();
        }

        internal static (string 左, string 右) CmdLineArg(bool file)
        {
            // The result's first item is the text after the executable path, or null when nothing
            // follows it. With file true, the second item is the executable's file name followed
            // by those arguments.
            string strCommandLine = Environment.CommandLine;
            string appPath = Application.ExecutablePath;
            int len = appPath.Length;
            string args;
            if (strCommandLine.StartsWith("\"" + appPath + "\""))
            { // strCommandLine == "\"" + appPath + "\"". // 自らを指すなら、args は null
                // len + 3 skips both quotes and the separating space. Example: "C:\A\app.exe" has
                // len 12, so "\"C:\A\app.exe\" -x" gives Substring(15) = "-x".
                args = strCommandLine.Length == len + 2 ? null : strCommandLine.Substring(len + 3); // appPath には :\ を含む
            }
            else if (strCommandLine.StartsWith(appPath))
            {
                // Unquoted form: len + 1 skips the path and one space.
                args = strCommandLine.Length == len ? null : strCommandLine.Substring(len + 1);
            }
            else
            { // 想定外、引数はコマンドライン
                return (strCommandLine, null);
            }
            if (!file) return (args, null);
            string execName = Path.GetFileName(appPath);
            // A file name containing a space is quoted so the rebuilt line still parses as one
            // token.
            if (execName.IndexOf(' ') >= 0) execName = '\"' + execName + '\"';
            return (args, args == null ? execName : execName + ' ' + args);
        }

        internal static void Fill<T>(this T[] array, Func<int, T> value)
        {
            // value receives each index from 0 upward, so it can compute entries from their
            // positions.
            for (int i = 0; i < array.Length; i++) array[i] = value(i);
        }

        internal static string FileSignature(string path)
        {
            var signature = WinTrust.VerifyEmbeddedSignature(path);
            // An unsigned file yields "(None)"; any other trust failure yields "?".
            if (signature != WinVerifyTrustResult.Success)
                return signature == WinVerifyTrustResult.FileNotSigned ? "(None)" : "?";
            using (X509Certificate2 cert = new X509Certificate2(path))
            {
                // The subject is split into its RDN parts and the first "O=" part names the
                // organization; without one the result is "?".
                var subjects = cert.Subject.Split(new string[] { ", ", "," }, StringSplitOptions.None);
                string subject = Array.Find(subjects,
                    s => s.StartsWith("O="));
                if (subject == null) return "?";
                // Strips "O=" and, when quoted, the quotes. Example: O="Example" (length 11) gives
                // Substring(3, 7) = "Example".
                string name = subject.Length > 2 && (subject[2] == '"') && (subject[subject.Length - 1] == '"') ?
                    subject.Substring(3, subject.Length - 4) : subject.Substring(2); // O=, O="
                // When chain verification fails, the name gets a note: expired if the end date has
                // passed, not yet effective if the start date is in the future, else unverified.
                if (!cert.Verify())
                {
                    var now = DateTime.Now;
                    var expireDate = cert.GetExpirationDateString();
                    // Dates are parsed from the certificate's local date strings and compared with
                    // local time; an unparsable date falls through to the next check.
                    if (DateTime.TryParse(expireDate, out DateTime expire) && (expire < now))
                    {
                        name += " (Expire " + expireDate + ")";
                    }
                    else
                    {
                        var validDate = cert.GetEffectiveDateString();
                        if (DateTime.TryParse(validDate, out DateTime valid) && (valid > now))
                        {
                            name += " (Effect " + validDate + ")";
                        }
                        else
                        {
                            name += " (Unverified)";
                        }
                    }
                }
                return name;
            }
        }
    }
}
