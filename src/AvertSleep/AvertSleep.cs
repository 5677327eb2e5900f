/*
 * Starts the program and holds its shared state. Main stamps the start time, installs a crash
 * handler when no debugger is attached, runs CMy.Init, measures the primary screen's DPI, then
 * parses the command line into Param. If the named mutex shows that another instance is running,
 * the request is passed on with SendRequest and the process exits; otherwise AboutC is set up and
 * FmAvertSleep runs until it closes. ReadArgs and ParseTimerTime fill Param. PrepareDpi sets
 * DpiScale and DpiScaling, which DpiScl, DpiUnS and the two scaling helpers read, so it must run
 * before any scaling call or those calls leave sizes unchanged.
 */
using Library;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AvertSleep;

internal static partial class AvertSleep
{
    /// <summary>
    /// An argument starting with this ends parsing, so it and every argument after it are ignored.
    /// </summary>
    private const string csComment = ";";

    /// <summary>
    /// Exit code that Main returns once the message loop ends.
    /// </summary>
    internal static ERetCode ReturnCode;

    /// <summary>
    /// Request built from the command line; ReadArgs and ParseTimerTime write it before the form
    /// starts.
    /// </summary>
    internal static SParam Param;

    /// <summary>
    /// Effective DPI divided by 96, or 1 when the DPI could not be read; DpiScaling is true only
    /// when this differs from 1.
    /// </summary>
    internal static float DpiScale;

    internal static bool DpiScaling;

    /// <summary>
    /// Horizontal DPI values from PrepareDpi; DpiRaw starts out equal to DpiRawStart.
    /// </summary>
    internal static int DpiRaw, DpiRawStart, DpiEffective;

    internal const float cfStdDpi = 96F;

    internal static readonly int SzI64 = Marshal.SizeOf(typeof(long));

    /// <summary>
    /// Byte sizes from Marshal.SizeOf; SzSum is the size of a long plus an SParam.
    /// </summary>
    internal static readonly int SzI32 = Marshal.SizeOf(typeof(int)), SzParam = Marshal.SizeOf(typeof(SParam)), SzSum = SzI64 + SzParam;

    [STAThread]
    private static int Main(string[] args)
    {
        Param.Start = DateTime.Now;

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        // With a debugger attached the handler is skipped, so exceptions break into the debugger;
        // otherwise ThrowException sends UI-thread exceptions to the AppDomain handler instead of
        // the Windows Forms error dialog.
        if (!Debugger.IsAttached)
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledException;
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        // Must run first: it sets CMy.Name, used below as the message box title, and DevEnv, which
        // decides whether PrepareDpi reports DPI errors.
        CMy.Init();
        MsgBoxA.MBTitleDefault = CMy.Name;
        MsgBoxA.MBIconTitle = CMy.Icon;

        // Runs before ReadArgs and may end the process itself when the horizontal and vertical DPI
        // differ.
        PrepareDpi();

        // ReadArgs returns false only when the user declines help after a bad argument.
        if (!ReadArgs(args))
        {
            return (int)ERetCode.InvArg;
        }
        // The Global\ prefix makes the mutex visible across sessions; when another instance owns
        // it, this process only delivers its request and exits with OK or DeliveryErr.
        if (Util.AlreadyRun(out CMy.Mutex, "Global\\" + CMy.Stgs + "-" + CMy.Guid))
        {
            return SendRequest() ? (int)ERetCode.OK : (int)ERetCode.DeliveryErr;
        }

        Util.OsBuildUbr(out CMy.OsBuild, out CMy.OsUbr);

        AboutC.Icon = CMy.Icon;
        AboutC.LatestInfoUrl = CMy.LatestInfoUrl;
        AboutC.DevEnv = CMy.DevEnv;
        AboutC.SetSettings(CMy.StgsDir, null, false);
        // Passes the OS build with the UBR appended when the UBR is not negative: build 100 with
        // UBR 5 gives "100.5", and with UBR -1 just "100", since a null argument formats as empty.
        AboutC.Prepare(null, 60, string.Format("{0}{1}", CMy.OsBuild, CMy.OsUbr >= 0 ? string.Format(".{0}", CMy.OsUbr) : null));

        Application.Run(new FmAvertSleep(false));

        // Runs after the form closes; Mutex is null-checked before it is closed.
        AboutC.ReleaseResource();
        MsgBoxA.ClearResource();
        CMy.Mutex?.Close();

        return (int)ReturnCode;
    }

    /// <summary>
    /// Applies each option to Param in order, so later options override earlier ones, except that
    /// system and display combine into Both. The first match in the chain wins. ReqIs requires a
    /// leading '-'; for a total length of 2 to 4 characters it accepts any prefix of the option,
    /// while longer text must spell the option in full: "-sy" means system, but "-syst" matches
    /// nothing and is rejected.
    /// </summary>
    internal static bool ReadArgs(string[] args)
    {
        int i;
        for (i = 0; i < args.Length; i++)
        {
            string ar = args[i], arLow = ar.ToLower();
            bool    ReqIs(string req)
            {
                int len = arLow.Length;
                if (len < 2 || arLow[0] != '-')
                {
                    return false;
                }

                string _arLow = arLow.Substring(1);
                return len > 4 ? _arLow == req : req.StartsWith(_arLow);
            }

            // Exact match only, and it returns at once, so arguments after it are not read.
            if (arLow == "-help")
            {
                Param.WinState = EWinState.ShowHelp;
                return true;
            }
            if (ReqIs("system"))
            {
                // Display and system given in either order become Both.
                Param.ExeState = Param.ExeState == EExeState.Display ? EExeState.Both : EExeState.System;
            }
            else if (ReqIs("display"))
            {
                Param.ExeState = Param.ExeState == EExeState.System ? EExeState.Both : EExeState.Display;
            }
            else if (ReqIs("both"))
            {
                Param.ExeState = EExeState.Both;
            }
            else if (ReqIs("release"))
            {
                Param.ExeState = EExeState.Release;
            }
            else if (ReqIs("normal"))
            {
                Param.WinState = EWinState.Normal;
            }
            else if (ReqIs("minimize"))
            {
                Param.WinState = EWinState.Minimized;
            }
            else if (ReqIs("hide"))
            {
                Param.WinState = EWinState.Hidden;
            }
            else if (ReqIs("timer"))
            {
                // The timer option takes the next argument as its value. A missing or invalid
                // value asks whether to show help, and the method returns true only if the user
                // says yes, so Main continues with WinState ShowHelp instead of exiting with
                // InvArg.
                i++;
                if (i == args.Length)
                {
                    bool help = MsgBoxA.MBox(CMy.CmdLn + "\r\n\r\n引数「" + ar + "」には日時または時間の指定が必要です。\r\n\r\n説明を表示しますか？",
                                             MsgBoxA.MBBtns.YesNo) == DialogResult.Yes;
                    if (help)
                    {
                        Param.WinState = EWinState.ShowHelp;
                    }
                    return help;
                }
                string arT = args[i];
                if (!ParseTimerTime(arT))
                {
                    bool help = MsgBoxA.MBox(CMy.CmdLn + "\r\n\r\n引数「" + ar + "」の指定「" + arT + "」が不正です。\r\n\r\n説明を表示しますか？",
                                             MsgBoxA.MBBtns.YesNo) == DialogResult.Yes;
                    if (help)
                    {
                        Param.WinState = EWinState.ShowHelp;
                    }
                    return help;
                }
            }
            else if (ReqIs("exit"))
            {
                Param.WinState = EWinState.Close;
            }
            else if (ReqIs("fdevenv"))
            {
                Param.DevEnv = true;
                // Each occurrence toggles DevEnv, so giving the option twice restores the original
                // value, while Param.DevEnv stays true.
                CMy.DevEnv = !CMy.DevEnv;
            }
            else if (ar.StartsWith(csComment))
            {
                // Leaves i at the comment's index, so a comment as the first argument counts as no
                // arguments below.
                break;
            }
            else
            {
                bool help = MsgBoxA.MBox(CMy.CmdLn + "\r\n\r\n引数「" + ar + "」は定義されていません。\r\n\r\n説明を表示しますか？",
                                         MsgBoxA.MBBtns.YesNo) == DialogResult.Yes;
                if (help)
                {
                    Param.WinState = EWinState.ShowHelp;
                }
                return help;
            }
        }

        // i is 0 only with no arguments or a leading comment; both states and a normal window are
        // then the defaults. When any option is given, fields it doesn't set keep their current
        // values.
        if (i == 0)
        {
            Param.ExeState = EExeState.Both;
            Param.WinState = EWinState.Normal;
        }

        return true;
    }

    /// <summary>
    /// Accepts "stop" or "s", a relative span starting with '+' or '＋', or anything
    /// DateTime.TryParse reads, optionally followed by an exit suffix such as ",exit" or ",e". The
    /// target must lie at least one second after now. On success Param.Timer is set, and TimerDate
    /// too unless the text means stop; on false Param.Timer is left unchanged.
    /// </summary>
    private static bool ParseTimerTime(string time)
    {
        if (string.IsNullOrEmpty(time))
        {
            return false;
        }

        string text = time.Trim();
        // Case-insensitive suffix test that also strips the suffix; the || chain stops at the
        // first match, so only one suffix is removed.
        bool   EndsWithTrim(string s)
        {
            bool ret = text.EndsWith(s, true, System.Globalization.CultureInfo.CurrentCulture);
            if (ret)
            {
                text = text.Substring(0, text.Length - s.Length);
            }
            return ret;
        }

        if (string.Compare(text, "stop", ignoreCase: true) == 0 || string.Compare(text, "s", ignoreCase: true) == 0)
        {
            Param.Timer = ETimer.Stop;
            return true;
        }

        DateTime now   = DateTime.Now;
        TimeSpan minSp = TimeSpan.FromSeconds(1.0);

        bool exit = EndsWithTrim(",exit") || EndsWithTrim(",e") || EndsWithTrim(",終了") || EndsWithTrim(",終");

        if (text.StartsWith("+") || text.StartsWith("＋"))
        {
            // Reduces the unit to a single trailing character. Longer words are replaced before
            // their shorter forms, so "days" becomes "d" rather than "ds". For "+1.5hours" the
            // text becomes "1.5h", and for "+30分後" it becomes "30分".
            text = text.Substring(1)
                   .Replace("間", "")
                   .Replace("後", "")
                   .ToLower()
                   .Replace("days", "d")
                   .Replace("day", "d")
                   .Replace("hours", "h")
                   .Replace("hour", "h")
                   .Replace("minutes", "m")
                   .Replace("minute", "m")
                   .Replace("seconds", "s")
                   .Replace("second", "s");
            if (text.Length == 0)
            {
                return false;
            }
            // The last character is the unit and the rest must parse as a number: "1.5h" gives
            // unit 'h' and the value 1.5.
            char   unit = text[text.Length - 1];
            text = text.Substring(0, text.Length - 1);

            if (!double.TryParse(text, out double timeSp))
            {
                return false;
            }

            try
            {
                // "1.5h" gives 90 minutes. An unknown unit gives Zero, which the next check
                // rejects; "+30" with no unit reads '0' as the unit and fails the same way.
                TimeSpan addSpan = unit == '日' || unit == 'd' ? TimeSpan.FromDays(timeSp) :
                                   unit == '時' || unit == 'h' ? TimeSpan.FromHours(timeSp) :
                                   unit == '分' || unit == 'm' ? TimeSpan.FromMinutes(timeSp) :
                                   unit == '秒' || unit == 's' ? TimeSpan.FromSeconds(timeSp) : TimeSpan.Zero;

                // Rejects negative spans and anything under one second.
                if (addSpan < minSp)
                {
                    return false;
                }

                Param.TimerDate = now + addSpan;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is OverflowException)
            {
                // A span or date past what TimeSpan and DateTime hold is invalid too.
                return false;
            }
        }
        else if (!DateTime.TryParse(text, out Param.TimerDate))
        {
            return false;
        }

        // Applies to both forms, so an absolute time that has already passed, or is less than a
        // second away, is refused.
        if (Param.TimerDate - now < minSp)
        {
            return false;
        }

        Param.Timer = exit ? ETimer.StartExit : ETimer.Start;

        return true;
    }

    /// <summary>
    /// Shows the exception's target site, message and up to ten stack lines, copies that text to
    /// the clipboard when it can, and then ends the process with exit code 1.
    /// </summary>
    private static void UnhandledException(object sender, UnhandledExceptionEventArgs ueea)
    {
        string msg = "予期しない例外エラーを検知しました。終了します。";

        if (ueea.ExceptionObject is Exception ex)
        {
            string stack   = ex.StackTrace;
            bool   noStack = string.IsNullOrEmpty(stack);

            if (!noStack)
            {
                int pos = 0;
                // Finds the position after the tenth newline; if there are fewer than ten, pos
                // goes back to 0 and the trace is kept whole.
                for (int n = 0; n < 10; n++)
                {
                    int idx = stack.IndexOf("\n", pos);
                    if (idx == -1)
                    {
                        pos = 0;
                        break;
                    }
                    pos = idx + 1;
                }

                // pos equal to the length means the trace ends right at its tenth line break, so
                // there is nothing to cut; a fifteen-line trace keeps its first ten lines plus
                // "...".
                if (pos != 0 && pos != stack.Length)
                {
                    stack = stack.Substring(0, pos) + "...";
                }
            }

            string info = "TargetSite: " + ex.TargetSite.Name + "\r\nMessage: " + ex.Message + (noStack ? null : "\r\n" + stack);

            try
            {
                // Clipboard failures are ignored, and the note about the copy is added only when
                // the copy succeeds.
                Clipboard.SetText(info);
                msg += "（下記内容はクリップボードにコピー済み）";
            }
            catch
            {
            }

            msg = msg + "\r\n" + info;
        }

        _ = MsgBoxA.MBox(new MsgBoxA.MBData { Msg = msg, Title = CMy.Name, WiMax = 1024, DateTitle = DateTime.Now });

        Environment.Exit(1);
    }

    /// <summary>
    /// A null screen means the primary screen. On a failed HRESULT the error text is returned with
    /// 96 DPI in both axes; error is null on success.
    /// </summary>
    internal static (int X, int Y) ScreenDpi(Screen screen, NativeMethods.MDT_DPI typ, out string error)
    {
        if (screen == null)
        {
            screen = Screen.PrimaryScreen;
        }

        int hr = Util.GetScreenDpi(screen, typ, out int x, out int y);
        if (hr != 0)
        {
            error = Marshal.GetExceptionForHR(hr).Message;
            return (96, 96);
        }

        error = null;
        return (x, y);
    }

    /// <summary>
    /// Reads the raw and effective DPI of the primary screen; read errors are shown only when
    /// DevEnv is set.
    /// </summary>
    private static void PrepareDpi()
    {
        Screen   screen = Screen.PrimaryScreen;
        (int x, int y)   = ScreenDpi(screen, NativeMethods.MDT_DPI.RAW, out string error);

        if (error != null && CMy.DevEnv)
        {
            _ = MsgBoxA.MBox("PrepareDpiScaling(): " + nameof(ScreenDpi) + $"({nameof(NativeMethods.MDT_DPI.RAW)}): {error}");
        }

        DpiRawStart = x;
        DpiRaw = DpiRawStart;

        (x, y) = ScreenDpi(screen, NativeMethods.MDT_DPI.EFFECTIVE, out error);

        if (error != null && CMy.DevEnv)
        {
            _ = MsgBoxA.MBox("PrepareDpiScaling(): " + nameof(ScreenDpi) + $"({nameof(NativeMethods.MDT_DPI.EFFECTIVE)}): {error}");
        }

        // Any answer other than No ends the process.
        if (x != y)
        {
            string progName = CMy.Product;

            if (MsgBoxA.MBox(string.Format("モニターの DPI が縦と横で異なります。（縦 {0}, 横 {1}）\r\n", x, y) +
                             progName + " は縦横同一の DPI を想定しているため動作に不具合を生ずる恐れがあります。終了しますか？", progName,
                             MsgBoxA.MBBtns.YesNo) != DialogResult.No)
            {
                Environment.Exit(1);
                return;
            }
        }

        // error here comes from the effective-DPI call; when that call failed, DpiScale stays 1.
        // At 144 DPI the scale is 1.5 and scaling turns on; at 96 it is 1 and scaling stays off. A
        // DPI of zero also leaves the scale at 1.
        DpiEffective = x;

        DpiScale = 1F;
        if (error == null)
        {
            float scale = DpiEffective / cfStdDpi;
            if (scale != 0F)
            {
                DpiScale = scale;
            }
        }

        DpiScaling = DpiScale != 1F;
    }

    internal static int DpiScl(int v)
    {
        // Math.Round rounds halves to even: at a scale of 1.25, 10 becomes 12.5 and rounds to 12,
        // and 100 becomes 125. DpiUnS is the inverse, so 150 at 1.5 gives back 100.
        return DpiScaling ? (int)Math.Round(v * DpiScale) : v;
    }

    internal static int DpiUnS(int v)
    {
        return DpiScaling ? (int)Math.Round(v / DpiScale) : v;
    }

    /// <summary>
    /// Scales the designed form size and column widths, kept as the values a reset returns to.
    /// </summary>
    internal static void SetDpiScaling(ref Size size, ref int[] widths)
    {
        // size is replaced and widths is changed in place, so the caller's array holds the scaled
        // values.
        size = new Size(DpiScl(size.Width), DpiScl(size.Height));
        for (int i = 0; i < widths.Length; i++)
        {
            widths[i] = DpiScl(widths[i]);
        }
    }

    /// <summary>
    /// Does nothing unless DpiScaling is set. Walks the control tree children first, scaling form
    /// size, list view columns, grid heights, fixed-width grid columns and tab item sizes. When
    /// menu is true, the control's context menu items and their submenus are walked too, widening
    /// text boxes that don't size themselves.
    /// </summary>
    internal static void SetForDpiScalingIf(Control control, bool menu)
    {
        void SetForDpiScaling(Control c)
        {
            if (c.Controls.Count != 0)
            {
                foreach (Control item in c.Controls)
                {
                    SetForDpiScaling(item);
                }
            }

            if (c is Form)
            {
                c.Width = DpiScl(c.Width);
                c.Height = DpiScl(c.Height);
            }

            if (c is ListView lv)
            {
                foreach (ColumnHeader col in lv.Columns)
                {
                    col.Width = DpiScl(col.Width);
                }
            }
            else if (c is DataGridView dgv)
            {
                dgv.RowTemplate.Height = DpiScl(dgv.RowTemplate.Height);
                dgv.ColumnHeadersHeight = DpiScl(dgv.ColumnHeadersHeight);

                foreach (DataGridViewColumn col in dgv.Columns)
                {
                    // Only columns without auto-sizing are widened; existing rows are scaled as
                    // well as the template for new rows.
                    if (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
                    {
                        col.Width = DpiScl(col.Width);
                    }
                }

                foreach (DataGridViewRow row in dgv.Rows)
                {
                    row.Height = DpiScl(row.Height);
                }
            }
            else if (c is Label lb)
            {
                if (!lb.AutoSize)
                {
                    // A fixed-size label that lacks an anchor on both sides in each axis is
                    // divided by the scale instead. The default Top|Left anchor takes this path,
                    // so at 1.5 a 150×30 label becomes 100×20.
                    AnchorStyles ancSt = lb.Anchor;
                    if (!ancSt.HasFlag(AnchorStyles.Left) || !ancSt.HasFlag(AnchorStyles.Right))
                    {
                        if (!ancSt.HasFlag(AnchorStyles.Top) || !ancSt.HasFlag(AnchorStyles.Bottom))
                        {
                            lb.Size = new Size(DpiUnS(lb.Width), DpiUnS(lb.Height));
                            return;
                        }
                    }
                }
            }
            else if (c is TabControl tc)
            {
                tc.ItemSize = new Size(DpiScl(tc.ItemSize.Width), DpiScl(tc.ItemSize.Height));
            }
        }

        void SetForDpiScalingTsi(ToolStripItem tsi)
        {
            if (tsi is ToolStripMenuItem tsmi && tsmi.HasDropDown)
            {
                foreach (ToolStripItem item in tsmi.DropDownItems)
                {
                    SetForDpiScalingTsi(item);
                }
            }
            else if (tsi is ToolStripTextBox tstb && !tstb.AutoSize)
            {
                tstb.Width = DpiScl(tstb.Width);
            }
        }

        if (!DpiScaling)
        {
            return;
        }

        SetForDpiScaling(control);

        if (!menu)
        {
            return;
        }

        ContextMenuStrip ctMenu = control.ContextMenuStrip;

        // With no context menu, or an empty one, there is nothing more to scale.
        if (ctMenu == null || ctMenu.Items.Count == 0)
        {
            return;
        }

        foreach (ToolStripItem item in ctMenu.Items)
        {
            SetForDpiScalingTsi(item);
        }
    }
}
