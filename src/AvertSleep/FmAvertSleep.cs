/*
 * Keeps Windows from sleeping or blanking the display by passing system and display flags to
 * SetThreadExecutionState. The flags come from two manual check boxes, widened by a WMI poll that
 * looks for listed running processes, and can be backed by periodic zero-distance SendInput mouse
 * moves. Manual boxes, the process poll, incoming requests and the countdown timer all end in
 * UpdateExeState, which applies and logs the combined state, and SetViewState then redraws title,
 * icons and tray text from the same inputs. Requests arrive as WM_APP messages whose parameters
 * are loaded through Shrd.Load with the message's key, and the timer can release both flags or
 * close the app at a set time. Settings are written into the controls in the constructor while
 * IgnoreEvent holds most handlers back, and are saved or deleted on closing. A second instance
 * built with help=true shows only the help text and shares the static state.
 */
using Library;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using static AvertSleep.FmAvertSleep;
using static Library.AboutC;
using static Library.MsgBoxA;
using static Library.NativeMethods;
using static Library.Util;
#pragma warning disable IDE1006 // 命名スタイル
namespace AvertSleep
{
    /// <summary>
    /// Main window and, with help=true, the separate help window; both share the static fields, and
    /// statics such as CStgs reach the main window through This.
    /// </summary>
    internal class FmAvertSleep : Form
    {
        #region 共通
        /// <summary>
        /// True only for the help window, which skips settings, process polling and power
        /// registration and builds just the help view.
        /// </summary>
        internal readonly bool ShowHelp;
        /// <summary>
        /// Named shared memory created once per process by SetShmWinHandle, holding this window's
        /// handle at offset 0; disposed when the main window closes.
        /// </summary>
        private static MemoryMappedFile Shm;
        /// <summary>
        /// The main window, set first thing in the main constructor; CStgs, the session-switch
        /// handler and the help window read it, so they must not run before it exists.
        /// </summary>
        internal static FmAvertSleep This;
        /// <summary>
        /// The help window, created on the first ShowHelp request and reused afterwards; null until
        /// then.
        /// </summary>
        internal static FmAvertSleep Help;
        /// <summary>
        /// Launch time from the startup parameters; Log compares each entry's date with it to
        /// choose a short or long timestamp.
        /// </summary>
        private static DateTime Start;
        /// <summary>
        /// Window size taken right after InitializeComponent and passed through DPI scaling; the
        /// reset-size menu item restores it and compares the current size with it.
        /// </summary>
        private readonly Size ThisSize;
        /// <summary>
        /// Process column widths taken at construction, restored by the Shift variant of the
        /// reset-size item.
        /// </summary>
        private readonly int[] LvProcessCol;
        /// <summary>
        /// Poll intervals in milliseconds offered in the interval submenu; the first, 3000, is also
        /// the starting TmProcess interval.
        /// </summary>
        private readonly int[] ProcInterval;

        /// <summary>
        /// Handle from PowerRegisterSuspendResumeNotification; nonzero means registered, and
        /// closing unregisters it and sets it back to zero.
        /// </summary>
        private static IntPtr PwrHandle;
        private static DeviceNotifyCallbackRoutine PwrCallback;

        /// <summary>
        /// Set at the end of Shown; until then Log never brings the window forward.
        /// </summary>
        private static bool FmShown;
        /// <summary>
        /// Window that last opened About; a closing help window closes About only when it was the
        /// one that opened it.
        /// </summary>
        private static FmAvertSleep ShowAboutFm;
        /// <summary>
        /// Arrival time of the last WM_APP request, used by the developer timing log.
        /// </summary>
        private static DateTime Received;
        /// <summary>
        /// Becomes true with the first request for a visible window state (anything but ShowHelp
        /// and None) and stays true; before that there is no tray icon, no taskbar button and no
        /// log popup, and closing the help window closes the app instead of hiding it.
        /// </summary>
        private static bool ShowReqd;
        /// <summary>
        /// True after a Hidden request and cleared by Normal or Minimized; while true the tray icon
        /// is hidden too.
        /// </summary>
        private static bool HideReq;
        /// <summary>
        /// Guard that makes handlers return at once while code sets controls itself; true from
        /// construction until Shown finishes, so restoring settings does not run handler logic.
        /// </summary>
        private bool IgnoreEvent;
        /// <summary>
        /// While true Log drops every message; set around bulk page toggles so they don't log a
        /// line each.
        /// </summary>
        private static bool NoLog;
        /// <summary>
        /// Settings loaded by CStgs.Restore, or a default object when nothing was loaded, and
        /// written back by SaveOrDelete; several handlers read and change it directly.
        /// </summary>
        internal static CStgs Stgs;
        #region Icon
        /// <summary>
        /// Icons chosen in SetViewState. The letter is the colour family: with Stgs.IconColor it is
        /// R, V or Y for CxIconValue unchecked, indeterminate or checked, otherwise D, M or B. The
        /// first position holds the letter when system is kept on and the second when display is,
        /// while the last two read XX with no timer running, X_ for an exit timer and _X for a
        /// release timer; XXXX is also used when state display is off.
        /// </summary>
        private static readonly Icon BBBB = Properties.Resources.BBBB;
        private static readonly Icon BBB_ = Properties.Resources.BBB_;
        private static readonly Icon BB_B = Properties.Resources.BB_B;
        private static readonly Icon B_BB = Properties.Resources.B_BB;
        private static readonly Icon B_B_ = Properties.Resources.B_B_;
        private static readonly Icon B__B = Properties.Resources.B__B;
        private static readonly Icon _BBB = Properties.Resources._BBB;
        private static readonly Icon _BB_ = Properties.Resources._BB_;
        private static readonly Icon _B_B = Properties.Resources._B_B;
        private static readonly Icon __BB = Properties.Resources.__BB;
        private static readonly Icon DDDD = Properties.Resources.DDDD;
        private static readonly Icon DDD_ = Properties.Resources.DDD_;
        private static readonly Icon DD_D = Properties.Resources.DD_D;
        private static readonly Icon D_DD = Properties.Resources.D_DD;
        private static readonly Icon D_D_ = Properties.Resources.D_D_;
        private static readonly Icon D__D = Properties.Resources.D__D;
        private static readonly Icon _DDD = Properties.Resources._DDD;
        private static readonly Icon _DD_ = Properties.Resources._DD_;
        private static readonly Icon _D_D = Properties.Resources._D_D;
        private static readonly Icon __DD = Properties.Resources.__DD;
        private static readonly Icon MMMM = Properties.Resources.MMMM;
        private static readonly Icon MMM_ = Properties.Resources.MMM_;
        private static readonly Icon MM_M = Properties.Resources.MM_M;
        private static readonly Icon M_MM = Properties.Resources.M_MM;
        private static readonly Icon M_M_ = Properties.Resources.M_M_;
        private static readonly Icon M__M = Properties.Resources.M__M;
        private static readonly Icon _MMM = Properties.Resources._MMM;
        private static readonly Icon _MM_ = Properties.Resources._MM_;
        private static readonly Icon _M_M = Properties.Resources._M_M;
        private static readonly Icon __MM = Properties.Resources.__MM;
        private static readonly Icon RRRR = Properties.Resources.RRRR;
        private static readonly Icon RRR_ = Properties.Resources.RRR_;
        private static readonly Icon RR_R = Properties.Resources.RR_R;
        private static readonly Icon R_RR = Properties.Resources.R_RR;
        private static readonly Icon R_R_ = Properties.Resources.R_R_;
        private static readonly Icon R__R = Properties.Resources.R__R;
        private static readonly Icon _RRR = Properties.Resources._RRR;
        private static readonly Icon _RR_ = Properties.Resources._RR_;
        private static readonly Icon _R_R = Properties.Resources._R_R;
        private static readonly Icon __RR = Properties.Resources.__RR;
        private static readonly Icon YYYY = Properties.Resources.YYYY;
        private static readonly Icon YYY_ = Properties.Resources.YYY_;
        private static readonly Icon YY_Y = Properties.Resources.YY_Y;
        private static readonly Icon Y_YY = Properties.Resources.Y_YY;
        private static readonly Icon Y_Y_ = Properties.Resources.Y_Y_;
        private static readonly Icon Y__Y = Properties.Resources.Y__Y;
        private static readonly Icon _YYY = Properties.Resources._YYY;
        private static readonly Icon _YY_ = Properties.Resources._YY_;
        private static readonly Icon _Y_Y = Properties.Resources._Y_Y;
        private static readonly Icon __YY = Properties.Resources.__YY;
        private static readonly Icon VVVV = Properties.Resources.VVVV;
        private static readonly Icon VVV_ = Properties.Resources.VVV_;
        private static readonly Icon VV_V = Properties.Resources.VV_V;
        private static readonly Icon V_VV = Properties.Resources.V_VV;
        private static readonly Icon V_V_ = Properties.Resources.V_V_;
        private static readonly Icon V__V = Properties.Resources.V__V;
        private static readonly Icon _VVV = Properties.Resources._VVV;
        private static readonly Icon _VV_ = Properties.Resources._VV_;
        private static readonly Icon _V_V = Properties.Resources._V_V;
        private static readonly Icon __VV = Properties.Resources.__VV;
        #endregion Icon
        #endregion 共通
        #region Log
        /// <summary>
        /// Shown when a timer start is asked for while system and display are both already off.
        /// </summary>
        private const string csAlreadyReleased = "既に解除済みです。";
        #endregion Log
        #region Timer
        /// <summary>
        /// Running flag kept in the start/stop button's Tag: any non-null value means running, and
        /// setting false stores null.
        /// </summary>
        private bool TimerRunning
        {
            get { return this.BtTimerStartStop.Tag != null; }
            set { this.BtTimerStartStop.Tag = value ? (object)true : null; }
        }
        /// <summary>
        /// Threshold in seconds, ten minutes: below it the remaining time is shown and ticked to
        /// the second, above it in whole minutes.
        /// </summary>
        private const double cdTimer1Sec = 600;
        /// <summary>
        /// Remaining-time text recomputed by SetViewState; the timer-start log line reads it right
        /// after that recomputation.
        /// </summary>
        private static string TimerRemain;
        /// <summary>
        /// Value parsed from the timer text box; TryParse leaves 0 when parsing fails, and
        /// BtTimeClick adds it in the clicked unit.
        /// </summary>
        private static double TbTimerValue;
        #endregion Timer
        #region 使用中プロセス
        /// <summary>
        /// The two labels CxIconValue switches between, chosen by Stgs.IconColor.
        /// </summary>
        private const string csIconColor = "アイコンの色";
        private const string csIconBright = "アイコンの明るさ";
        /// <summary>
        /// Set when a right-click on the tray icon has already run CmsOpening, so the Opening event
        /// that follows skips its rebuild once.
        /// </summary>
        private bool CmsNi;
        /// <summary>
        /// WQL condition over the names of the ON items, or null when none is ON; UpdateUsingProc
        /// uses it to narrow the WMI query.
        /// </summary>
        private static string ProcNames;
        /// <summary>
        /// Earliest time a tab switch may refresh the process drop-down again.
        /// </summary>
        private static DateTime UpdateCmbProcess_;
        #region property
        private int ProcOnCount_;
        /// <summary>
        /// Count of ON items. Setting it updates the label, rebuilds ProcNames while query search
        /// is on, and at zero clears the process flags and reapplies the state if polling is
        /// active.
        /// </summary>
        private int ProcOnCount
        {
            get { return this.ProcOnCount_; }
            set
            {
                this.ProcOnCount_ = value;
                this.LaProcOn.Text = $"ON {value}";
                // Each distinct name appears once, with backslashes and quotes escaped for the WQL
                // string literal; ON items a.exe, a.exe and b.exe give Name = "a.exe" OR Name =
                // "b.exe".
                if (this.TsmiQuerySearch.Checked == true)
                {
                    var ls = new List<string>();
                    foreach (ListViewItem lvItem in this.LvProcess.Items)
                    {
                        if (!(lvItem.Tag is CProcItem p) || p.IsOn == false) continue;
                        var name = p.Name;
                        if (ls.Find(na => na == name) == null)
                            ls.Add(name);
                    }
                    string na2 = null;
                    if (0 < ls.Count)
                    {
                        var sb = new StringBuilder();
                        for (int l = 0; l < ls.Count; l++)
                        {
                            if (l != 0) sb.Append(" OR ");
                            sb.Append("Name = \"" + ls[l]?.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                        }
                        na2 = sb.ToString();
                    }
                    ProcNames = na2;
                }
                // At zero no item can match, so the process flags are cleared at once and, while
                // the poll timer is enabled, the state is reapplied without waiting for a poll.
                if (value == 0)
                {
                    ProcSys = ProcDsp = false;
                    if (this.TmProcess.Enabled == true)
                        UpdateExeState();
                }
            }
        }
        /// <summary>
        /// Latest poll result: true when an ON item targeting the system, or both, matched a
        /// running process; OR-ed with the manual system box.
        /// </summary>
        internal static bool ProcSys;
        /// <summary>
        /// Same as ProcSys for items targeting the display, or both; it also decides whether mouse
        /// nudging runs.
        /// </summary>
        internal static bool ProcDsp;
        #endregion
        /// <summary>
        /// Re-entry counter for UpdateUsingProc; zero when idle.
        /// </summary>
        private int UpdateUsingProcBusy;
        /// <summary>
        /// One-shot flag: the next UpdateUsingProc refreshes ProcSys and ProcDsp but skips
        /// UpdateExeState, for callers that apply the state themselves right after.
        /// </summary>
        private static bool UpdateUsingProcNotState;
        /// <summary>
        /// Polling runs only with process mode on and at least one ON item; an off-to-on change
        /// polls at once instead of waiting a full interval, and the label turns blue while
        /// polling.
        /// </summary>
        private void TmProcessStartStop()
        {
            bool on = this.CxProcess.Checked && 0 < this.ProcOnCount;
            var prevOn = this.TmProcess.Enabled;
            this.TmProcess.Enabled = on;
            this.LaProcOn.BackColor = on ? Color.PowderBlue : Color.Transparent;
            if (on == true && prevOn == false)
                UpdateUsingProc();
        }
        private void TmProcessTick(object sender, EventArgs e)
        {
            UpdateUsingProc();
        }
        /// <summary>
        /// Polls WMI for running processes, stores whether any ON item matched for system and
        /// display, and normally reapplies the execution state.
        /// </summary>
        private void UpdateUsingProc()
        {
            // A second entry during a poll returns at once; a third or later also tints the label
            // as a sign that polls overlap.
            this.UpdateUsingProcBusy++;
            if (1 < this.UpdateUsingProcBusy)
            {
                if (2 < this.UpdateUsingProcBusy)
                    this.LaProcOn.BackColor = Color.PaleGoldenrod;
                return;
            }
            bool sys = false;
            bool dsp = false;
            // With query search on and at least one ON name, WMI returns only those names;
            // otherwise every process is enumerated and UsingProcState filters them.
            if (this.TsmiQuerySearch.Checked == true && ProcNames != null)
            {
                using (var mos = new ManagementObjectSearcher("SELECT * FROM Win32_Process WHERE " + ProcNames))
                using (var moc = mos.Get())
                    UsingProcState(moc, ref sys, ref dsp);
            }
            else
            {
                using (var mc = new ManagementClass("Win32_Process"))
                using (var moc = mc.GetInstances())
                    UsingProcState(moc, ref sys, ref dsp);
            }
            ProcSys = sys;
            ProcDsp = dsp;
            // The skip flag is cleared after one use so only the call that asked for it skips the
            // state update.
            if (UpdateUsingProcNotState == false)
                UpdateExeState();
            UpdateUsingProcNotState = false;
            this.UpdateUsingProcBusy = 0;
        }
        /// <summary>
        /// Matches each process against the list items and sets sys or dsp when an ON item fits;
        /// the scan ends as soon as both are set.
        /// </summary>
        private void UsingProcState(ManagementObjectCollection moc, ref bool sys, ref bool dsp)
        {
            foreach (ManagementBaseObject mbo in moc)
            {
                string cl = null;
                foreach (ListViewItem lvItem in this.LvProcess.Items)
                {
                    var p = (CProcItem)lvItem.Tag;
                    var tgt = p.Tgt;
                    var bo = tgt == EProcTgt.Both;
                    var so = tgt == EProcTgt.System;
                    var dd = tgt == EProcTgt.Display;
                    // A Both item stays in the check until both flags are set, while a System-only
                    // item is skipped once sys is true and a Display-only item once dsp is true.
                    if (p == null || p.IsOn == false || sys & so || dsp & dd) continue;
                    try
                    {
                        // The name compares exactly; the path, when the item has one, compares
                        // ignoring case.
                        if ((string)mbo["Name"] != p.Name) continue;
                        if (p.Path != null && string.Compare((string)mbo["ExecutablePath"], p.Path, true) != 0) continue;
                        var arg = p.Arg;
                        // Unset skips the argument test; otherwise the command line without its
                        // executable part is compared either as a regular expression or exactly.
                        if (arg != EProcArg.Unset)
                        {
                            cl = CmdLineRemovePathIf((string)mbo["CommandLine"]);
                            if (arg == EProcArg.Regex)
                            {
                                try
                                {
                                    if (Regex.IsMatch(cl, p.ArgStr) == false) continue;
                                }
                                catch (Exception ex)
                                {
                                    // An invalid pattern unchecks the item, which runs
                                    // LvProcessItemChecked and lowers the ON count, and the error
                                    // is logged.
                                    lvItem.Checked = false;
                                    var msg = DelEndsExeIf(p.Name) + " 引数の正規表現が不正。強制的に OFF。" + ex.Message;
                                    Log(msg, ELog.Error);
                                    continue;
                                }
                            }
                            else if (cl != p.ArgStr) continue;
                        }
                    }
                    catch
                    {
                        // Any other failure while reading the process properties skips this item
                        // for this process.
                        continue;
                    }
                    if (bo || so) sys = true;
                    if (bo || dd) dsp = true;
                    if (sys & dsp) break;
                }
                if (sys & dsp) break;
            }
        }
        #region Process Item
        private static readonly CProcItem PiUnseld = new CProcItem
        {
            Tgt = (EProcTgt)(-1),
            Arg = (EProcArg)(-1),
        };
        /// <summary>
        /// Entry of the add-process drop-down; an entry with a null Name is the refresh entry and
        /// carries its timestamp in Args.
        /// </summary>
        private class CCmbProcItem
        {
            internal string Name;
            internal string Path;
            internal string Args;
            /// <summary>
            /// This text is both what the drop-down shows and the key UpdateCmbProcess sorts by.
            /// </summary>
            public override string ToString()
            {
                if (Name != null)
                    return $"{DelEndsExeIf(Name)} {Args}".LimitWidth(40, "..") + " " + Path;
                else
                    return "このドロップダウン・リストを更新 -- " + Args;
            }
        }
        #endregion Process Item
        /// <summary>
        /// Combines the manual boxes with the process poll into one state, applies it through
        /// SetState when it differs from ExeState, logs the change and refreshes the view. It
        /// returns the combined state, or None when the API call fails.
        /// </summary>
        private EExeState UpdateExeState()
        {
            // Names a system/display pair: neither, display only, system only, or both.
            string State(bool v, bool x)
            {
                if (!(v & x))
                {
                    if (!v)
                    {
                        if (!x) return "なし";
                        return "ディスプレー";
                    }
                    return "システム";
                }
                return "両方";
            }
            // Mouse nudging is re-evaluated first on every call, so it follows ProcDsp even when
            // the early return below is taken.
            TmMouseInputStartStop();
            var procOn = this.CxProcess.Checked;
            var mouse = this.CxMouseInput.CheckState != CheckState.Unchecked;
            var sxManual = this.CxSystem.Checked;
            var dxManual = this.CxDisplay.Checked;
            var sxProcess = ProcSys;
            var dxProcess = ProcDsp;
            var sxOn = sxManual | sxProcess;
            var dxOn = dxManual | dxProcess;
            // Example: system box off, display box on, poll found a system item, so sxOn and dxOn
            // are both true and the state is Both.
            var exeState = sxOn & dxOn ? EExeState.Both : sxOn ? EExeState.System : dxOn ? EExeState.Display : EExeState.Release;
            // All four inputs unchanged since the last applied update: return without calling the
            // API or logging.
            if (sxManual == SysPrev && dxManual == DspPrev && sxProcess == SysProcPrev && dxProcess == DspProcPrev) return exeState;
            // On API failure the inputs are not recorded, so the next call tries again.
            if (exeState != ExeState)
                if (SetState(exeState) == 0) return EExeState.None;
            SysPrev = sxManual;
            DspPrev = dxManual;
            SysProcPrev = sxProcess;
            DspProcPrev = dxProcess;
            // Logging is skipped only when ExeState is None and the new state is Release.
            if (ExeState != EExeState.None || exeState != EExeState.Release)
            {
                // The update suffix is added only when the state changed; inputs can change
                // without changing the result, for example a system item found while the system
                // box is already checked.
                var msg = (exeState == EExeState.Display ? "ディスプレー使用中" :
                    exeState == EExeState.System ? "システム使用中" : exeState == EExeState.Both ? "両方使用中" : "両方解除") +
                    (exeState == ExeState ? null : "に更新");
                if (procOn) msg +=
                        "（手動 " + State(sxManual, dxManual) +
                        "、プロセス " + (0 == ProcOnCount ? "ON 0" : State(sxProcess, dxProcess)) + "）";
                // The mouse note is added whenever display is kept on and mouse input is not
                // unchecked.
                if (dxOn && mouse) msg += (procOn ? null : "、") + "マウス入力併用";
                Log(msg);
            }
            ExeState = exeState;
            SetViewState();
            return exeState;
        }
        private static string CmdLineRemovePathIf(string cmdLine)
        {
            // Removes the executable part of a command line. '"C:\a b\x.exe" -y' becomes "-y": the
            // search finds the closing quote and the +2 skips it and the space. 'x.exe -y' becomes
            // "-y" through the first space. A quoted path with nothing after it becomes "". With no
            // separator, the line is returned unchanged.
            if (string.IsNullOrEmpty(cmdLine)) return cmdLine;
            var c = cmdLine[0];
            char fr1 = c == '\"' ? c : ' ';
            var ix = cmdLine.IndexOf(fr1, 1);
            if (ix >= 0) return cmdLine.Substring(Math.Min(cmdLine.Length, ix + (fr1 == ' ' ? 1 : 2)));
            return cmdLine;
        }
        /// <summary>
        /// Removes a trailing .exe in any letter case for display: notepad.EXE becomes notepad, and
        /// other names come back unchanged.
        /// </summary>
        internal static string DelEndsExeIf(string name)
        {
            if (!name.EndsWith(".exe", StringComparison.InvariantCultureIgnoreCase)) return name;
            return name.Substring(0, name.Length - 4);
        }
        #region 使用中設定のデフォルト
        /// <summary>
        /// State last applied successfully by SetState, compared with each new combination.
        /// </summary>
        private static EExeState ExeState;
        /// <summary>
        /// Manual and process inputs as of the last applied update; UpdateExeState returns early
        /// while all four still match.
        /// </summary>
        private static bool SysPrev;
        private static bool DspPrev;
        private static bool SysProcPrev;
        private static bool DspProcPrev;
        /// <summary>
        /// Guard while a Shift click applies one page toggle to every page, so the nested handler
        /// calls don't repeat the spread or log each page.
        /// </summary>
        private static bool CxTpCheckedChangedAll;
        /// <summary>
        /// Clicking the coloured panel around a box toggles the box, but only in process mode,
        /// where the panels show the combined state.
        /// </summary>
        private void PnSystemDisplayClick(object sender, EventArgs e)
        {
            if (this.CxProcess.Checked == false) return;
            var cx = sender == this.PnSystem ? this.CxSystem : sender == this.PnDisplay ? this.CxDisplay : null;
            cx.Checked = !cx.Checked;
        }
        #endregion 使用中設定のデフォルト
        #region ListView
        /// <summary>
        /// Writes one column's text from the row's CProcItem, or every column when colh is null.
        /// </summary>
        private void SetLvProcessItem(ListViewItem lvi, ColumnHeader colh)
        {
            if (colh == null)
            {
                foreach (ColumnHeader ch in this.LvProcess.Columns)
                    SetLvProcessItem(lvi, ch);
                return;
            }
            var pi = (CProcItem)lvi.Tag;
            var si = lvi.SubItems[colh.Index];
            if (colh == this.ChName)
                si.Text = DelEndsExeIf(pi.Name);
            else if (colh == this.ChTgt)
            {
                var tgt = pi.Tgt;
                // The full text indexes the combo box items with the enum value, so the combo item
                // order has to follow the enum's numbers.
                if (this.TsmiProcAbbr.Checked == false)
                    si.Text = this.CmbProcTgt.Items[(int)tgt].ToString();
                else
                    si.Text = tgt == EProcTgt.Display ? "D" : tgt == EProcTgt.System ? "S" : tgt == EProcTgt.Both ? "SD" : "??";
            }
            else if (colh == this.ChArg)
            {
                var arg = pi.Arg;
                // The short form uses the first letter of the enum name; the argument text follows
                // unless the mode is Unset.
                si.Text = (this.TsmiProcAbbr.Checked ? arg.ToString().Substring(0, 1) : this.CmbProcArg.Items[(int)arg].ToString()) +
                    (arg == EProcArg.Unset ? null : " " + pi.ArgStr);
            }
            else if (colh == this.ChPath)
                si.Text = pi.Path;
        }
        /// <summary>
        /// Checking a Regex item first compiles its pattern through a trial match; an invalid one
        /// is unchecked again under IgnoreEvent and reported. Otherwise the ON flag is stored and
        /// polling is started or stopped.
        /// </summary>
        private void LvProcessItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (IgnoreEvent) return;
            var lvItem = e.Item;
            var pi = (CProcItem)lvItem.Tag;
            if (lvItem.Checked == true && pi.Arg == EProcArg.Regex)
            {
                try
                {
                    Regex.IsMatch("abc", pi.ArgStr);
                }
                catch (Exception ex)
                {
                    IgnoreEvent = true;
                    lvItem.Checked = false;
                    IgnoreEvent = false;
                    var msg = DelEndsExeIf(pi.Name) + " 引数の正規表現が不正です。ON にできません。\r\n\r\n" + ex.Message;
                    MBox(this, msg);
                    return;
                }
            }
            pi.IsOn = lvItem.Checked;
            var i = 0;
            // Recounting every row instead of adding or subtracting one keeps the count right
            // whatever changed the check.
            foreach (ListViewItem lvi in this.LvProcess.Items)
                if (lvi.Tag is CProcItem p && p.IsOn)
                    i++;
            this.ProcOnCount = i;
            TmProcessStartStop();
        }
        /// <summary>
        /// Writes the edited target, argument mode or argument text into the selected row's item
        /// and redraws the affected column; a SelectedIndex of -1, as set for no selection, is
        /// ignored.
        /// </summary>
        private void ProcItemValueChanged(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            var lvItem = LvProcessItem();
            if (lvItem == null) return;
            var pi = (CProcItem)lvItem.Tag;
            ColumnHeader chk;
            if (sender == this.CmbProcTgt)
            {
                var ix = this.CmbProcTgt.SelectedIndex;
                if (ix < 0) return;
                pi.Tgt = (EProcTgt)ix;
                chk = this.ChTgt;
            }
            else if (sender == this.CmbProcArg)
            {
                var ix = this.CmbProcArg.SelectedIndex;
                if (ix < 0) return;
                pi.Arg = (EProcArg)ix;
                chk = this.ChArg;
            }
            else if (sender == this.TbProcArg)
            {
                pi.ArgStr = this.TbProcArg.Text;
                chk = this.ChArg;
            }
            else
            {
                if (CMy.DevEnv)
                    MBox("ProcItemValueChanged(): unknown sender " + ((Control)sender).Text);
                return;
            }
            SetLvProcessItem(lvItem, chk);
        }
        #endregion ListView
        #region ComboBox
        /// <summary>
        /// Rebuilds the add-process drop-down from every running process, deduplicated on name,
        /// path and arguments and sorted by display text ignoring case, with a refresh entry on
        /// top.
        /// </summary>
        private void UpdateCmbProcess()
        {
            var exp = this.TsmiProcExp.Checked;
            var ls = new List<CCmbProcItem>();
            using (var mc = new ManagementClass("Win32_Process"))
            using (var moc = mc.GetInstances())
                foreach (ManagementBaseObject mo in moc)
                {
                    string name = null, path = null, args = null;
                    try
                    {
                        name = (string)mo["Name"];
                        path = (string)mo["ExecutablePath"];
                        args = CmdLineRemovePathIf((string)mo["CommandLine"]);
                    }
                    catch { continue; }
                    // Normally a process without a readable path is left out; expanded mode needs
                    // only a name, so such processes are listed too.
                    if (string.IsNullOrEmpty(exp ? name : path)) continue;
                    if (ls.Find(c => c.Name == name && c.Path == path && c.Args == args) != null) continue;
                    ls.Add(new CCmbProcItem { Name = name, Path = path, Args = args });
                }
            ls.Sort((a, b) => string.Compare(a.ToString(), b.ToString(), true));
            ls.Insert(0, new CCmbProcItem { Args = $"{DateTime.Now:M/d H:mm:ss}", });
            this.CmbProcess.Items.Clear();
            this.CmbProcess.Items.AddRange(ls.ToArray());
            {
                // Selecting the refresh entry here must not rebuild again through
                // CmbProcessSelectedIndexChanged, so events are held back and the caller's flag
                // value is put back afterwards.
                var ieo = IgnoreEvent;
                IgnoreEvent = true;
                this.CmbProcess.SelectedIndex = 0;
                IgnoreEvent = ieo;
            }
        }
        /// <summary>
        /// Picking the refresh entry rebuilds the list; picking a process appends an ON row
        /// targeting both, with the process's path and current arguments filled in, and starts
        /// polling if needed.
        /// </summary>
        private void CmbProcessSelectedIndexChanged(object sender, EventArgs e)
        {
            var o = this.CmbProcess.SelectedItem;
            if (IgnoreEvent || o == null) return;
            var c = (CCmbProcItem)o;
            if (c.Name == null)
            {
                var ieo = IgnoreEvent;
                IgnoreEvent = true;
                UpdateCmbProcess();
                IgnoreEvent = ieo;
                return;
            }
            var pi = new CProcItem
            {
                IsOn = true,
                Name = c.Name,
                Tgt = EProcTgt.Both,
                Arg = EProcArg.Any,
                ArgStr = c.Args,
                Path = c.Path,
            };
            var lvItem = new ListViewItem(new string[this.LvProcess.Columns.Count])
            {
                Checked = pi.IsOn,
                Tag = pi,
                Selected = true,
            };
            SetLvProcessItem(lvItem, null);
            this.LvProcess.Items.Add(lvItem);
            TmProcessStartStop();
        }
        #endregion ComboBox
        #region ComboBox selected
        /// <summary>
        /// Loads an item's values into the editors under IgnoreEvent so their change handlers don't
        /// write them straight back.
        /// </summary>
        private void SetProcessControls(CProcItem pi)
        {
            var ieo = IgnoreEvent;
            IgnoreEvent = true;
            this.CmbProcTgt.SelectedIndex = (int)pi.Tgt;
            this.CmbProcArg.SelectedIndex = (int)pi.Arg;
            this.TbProcArg.Text = pi.ArgStr;
            IgnoreEvent = ieo;
        }
        private void LvProcessSelectedIndexChanged(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            var sel = LvProcessItem();
            SetProcessControls(sel == null ? PiUnseld : (CProcItem)sel.Tag);
            var bln = sel != null;
            this.BtProcRemove.Enabled = bln;
            this.LaProcTgt.Enabled = bln;
            this.CmbProcTgt.Enabled = bln;
            this.LaProcArg.Enabled = bln;
            this.CmbProcArg.Enabled = bln;
            this.TbProcArg.Enabled = bln;
        }
        /// <summary>
        /// First selected row or null; the list allows a single selection.
        /// </summary>
        private ListViewItem LvProcessItem()
        {
            var sil = this.LvProcess.SelectedItems;
            if (0 < sil.Count) return sil[0];
            return null;
        }
        /// <summary>
        /// Removing an ON row lowers the ON count, which also rebuilds ProcNames.
        /// </summary>
        private void BtProcRemoveClick(object sender, EventArgs e)
        {
            var sil = LvProcessItem();
            if (sil != null)
            {
                var pon = ((CProcItem)sil.Tag).IsOn;
                this.LvProcess.Items.Remove(sil);
                if (pon) this.ProcOnCount--;
            }
        }
        #endregion
        /// <summary>
        /// Turning process mode off drops the process flags at once. The one-shot flag keeps a poll
        /// started by TmProcessStartStop from applying the state, so UpdateExeState runs once,
        /// here; the menu item then mirrors the box.
        /// </summary>
        private void CxProcessCheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreEvent) return;
            bool on = this.CxProcess.Checked;
            if (!on)
            {
                ProcSys = ProcDsp = false;
            }
            SetViewState();
            UpdateUsingProcNotState = true;
            TmProcessStartStop();
            UpdateExeState();
            this.TsmiProcess.Checked = on;
        }
        private void TsmiProcIntervalDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Each submenu entry's Tag holds its interval in milliseconds.
            var pi = (int)e.ClickedItem.Tag;
            this.TmProcess.Interval = pi;
            ProcTimerIntervalChanged();
        }
        /// <summary>
        /// Adds one submenu entry per interval, labelled in seconds with at most one decimal (3000
        /// gives 3, 1500 would give 1.5), and checks the one equal to the saved interval.
        /// </summary>
        private void SetTsmiProcIntervalDdis()
        {
            var ddis = this.TsmiProcInterval.DropDownItems;
            for (int i = 0; i < ProcInterval.Length; i++)
            {
                var iv = ProcInterval[i];
                var tsmi = (ToolStripMenuItem)ddis.Add($"{iv * .001:0.#} 秒 (&{Util.sSck(i, true)})");
                tsmi.Tag = iv;
                if (iv == Stgs.Process.Interval) tsmi.Checked = true;
            }
        }
        #endregion 使用中プロセス
        #region Help
        /// <summary>
        /// Copies the whole box to the clipboard as RTF or plain text; a failure is shown, and also
        /// logged in the main window.
        /// </summary>
        private void CopyRt(RichTextBox rt, bool rtf)
        {
            try
            {
                var sel = rtf ? DataFormats.Rtf : DataFormats.UnicodeText;
                var sdt = rtf ? rt.Rtf : rt.Text;
                Clipboard.SetData(sel, sdt);
            }
            catch (Exception ex)
            {
                var msg = "内容のコピーに失敗しました。" + ex.Message;
                if (ShowHelp == false)
                    Log(msg, ELog.Error);
                MBox(this, msg, MBIcon.Error);
            }
        }
        /// <summary>
        /// Puts the current poll interval on the label tooltip and menu text, and checks only the
        /// submenu entry whose Tag equals it.
        /// </summary>
        private void ProcTimerIntervalChanged()
        {
            var interv = this.TmProcess.Interval;
            string ts = $"巡回周期 {interv * .001:0.#} 秒";
            this.TtGeneral.SetToolTip(this.LaProcOn, ts);
            this.TsmiProcInterval.Text = ts + " (&I)";
            foreach (ToolStripMenuItem tmi in this.TsmiProcInterval.DropDownItems)
            {
                tmi.Checked = tmi.Tag is int iiv && iiv == interv;
            }
        }
        #endregion Help
        #region フォーム基本動作
        /// <summary>
        /// help=true builds only the help view. The main path sets This before anything else, since
        /// Restore writes through it, and calls SetTimerInitial after Restore because it reads
        /// Stgs.
        /// </summary>
        public FmAvertSleep(bool help)
        {
            this.IgnoreEvent = true;
            this.ShowHelp = help;
            if (help == false)
            {
                This = this;
                Start = AvertSleep.Param.Start;
                InitializeComponent();
                this.HandleCreated += new EventHandler(this.FmAvertSleepHandleCreated);
                this.ThisSize = this.Size;
                (this.LvProcessCol = new int[this.LvProcess.Columns.Count]).Fill(i => this.LvProcess.Columns[i].Width);
                this.ProcInterval = new[] { 3000, 1000, 5000, 10000, 30000, 60000 };
                AvertSleep.SetForDpiScalingIf(this, true);
                AvertSleep.SetDpiScaling(ref ThisSize, ref LvProcessCol);
                this.TmProcess.Interval = ProcInterval[0];
                // Restore writes the saved values into This's controls; IgnoreEvent is still true,
                // so the handlers that check it return at once.
                CStgs.Restore(false, out string err);
                if (err != null)
                    MBox("設定の読み込みに失敗しました。\r\n\r\n" + err);
                SetTimerInitial();
                #region コントロール初期値設定
                // Index 0 gives the editors a defined starting value before any row is selected.
                this.CmbProcTgt.SelectedIndex = 0;
                this.CmbProcArg.SelectedIndex = 0;
                SetTipBtAbout();
                ProcTimerIntervalChanged();
                SetTsmiProcIntervalDdis();
                UpdateCmbProcess();
                this.CxSave.Select();
                // Any session switch, such as lock or unlock, redraws the view of the main window.
                SystemEvents.SessionSwitch += (o, ss) => This.SetViewState();
                #endregion コントロール初期値設定
            }
            else
            {
                InitializeComponent();
                SetHelpView();
            }
            // Loads the help text matching the developer setting and the version tooltip; runs for
            // both kinds of window.
            DevEnvChanged();
        }
        /// <summary>
        /// The help window only restores its saved bounds. The main window registers for suspend
        /// and resume; the callback forwards just those two event types to the UI thread through
        /// BeginInvoke and returns 0.
        /// </summary>
        private void FmAvertSleepLoad(object sender, EventArgs e)
        {
            if (ShowHelp == true)
            {
                CStgs.Restore(true, out _);
                return;
            }
            // The callback is kept in a field, alive as long as the registration.
            PwrCallback = (context, type, setting) =>
            {
                if (type == PBT_APMSUSPEND || type == PBT_APMRESUMEAUTOMATIC)
                    BeginInvoke(new Action(() => OnSuspendResume(type == PBT_APMSUSPEND)));
                return 0;
            };
            var dnsp = new DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS { Callback = PwrCallback };
            PowerRegisterSuspendResumeNotification(DEVICE_NOTIFY_CALLBACK, ref dnsp, out PwrHandle);
        }
        /// <summary>
        /// Runs on every handle creation, including recreations such as a ShowInTaskbar change, so
        /// the window data, the handle in shared memory and the animation setting are written again
        /// for the new handle.
        /// </summary>
        private void FmAvertSleepHandleCreated(object sender, EventArgs e)
        {
            SetWindowLongPtr(this.Handle, -21, CMy.USERDATA);   // GWLP_USERDATA
            SetShmWinHandle();
            CxAnimCheckedChanged(this.CxAnim, null);
        }
        /// <summary>
        /// Applies the startup state and the startup request, which may close the window, restores
        /// pages and selection, lifts the zero opacity from InitializeComponent and lets handlers
        /// run.
        /// </summary>
        private void FmAvertSleepShown(object sender, EventArgs e)
        {
            if (ShowHelp == false)
            {
                UpdateExeState();
                TmProcessStartStop();
                var exeState = AvertSleep.Param.ExeState;
                DoRequest(exeState, AvertSleep.Param.WinState, false, true);
                // A Close request has already disposed the form inside DoRequest, so nothing more
                // may touch it.
                if (IsDisposed == true) return;
                this.TcAvaertSleep.SelectedTab = this.TpProcess;
                CStgs.RestoreShowTabPages();
            }
            SetMinimumSize();
            this.Opacity = 1;
            this.BtAbout.Select();
            FmShown = true;
            this.IgnoreEvent = false;
        }
        /// <summary>
        /// The help window hides instead of closing once a visible-window request has been seen,
        /// keeping it for reuse; before that, closing it closes the main window. The main window
        /// stops its timers, unregisters power notifications, hides, drops the shared memory, saves
        /// or deletes settings and disposes the help window.
        /// </summary>
        private void FmAvertSleepFormClosing(object sender, FormClosingEventArgs e)
        {
            this.Cms.Close();
            if (ShowHelp == true)
            {
                if (ShowAboutFm == this) About.Close();
                if (ShowReqd == true)
                {
                    Hide();
                    e.Cancel = true;
                }
                else This.Close();
                return;
            }
            this.TmTimer.Stop();
            this.TmProcess.Stop();
            if (PwrHandle != IntPtr.Zero)
            {
                PowerUnregisterSuspendResumeNotification(PwrHandle);
                PwrHandle = IntPtr.Zero;
            }
            Hide();
            About?.Hide();
            this.NiAvertSleep.Visible = false;
            Shm?.Dispose();
            CStgs.SaveOrDelete(out string er);
            // The error text says writing when settings were to be saved and deleting when saving
            // is off.
            bool bin = ShowHelp || this.CxSave.CheckState != CheckState.Unchecked;
            if (er != null)
                MBox("設定の" + (bin ? "書き込み" : "削除") + "に失敗しました。\r\n\r\n" + er);
            Help?.Dispose();
        }
        private static string Dt(DateTime dt)
        {
            return dt.ToString("yyyy/MM/dd HH:mm:ss");
        }
        /// <summary>
        /// Nearer dates get shorter text: today gives only the time, another day of this year
        /// month, day and weekday with the time, and another year the full date.
        /// </summary>
        private static string DtS(DateTime dt)
        {
            var n = DateTime.Now;
            return dt.ToString(dt.Year == n.Year ?
                dt.Month == n.Month && dt.Day == n.Day ? "HH:mm:ss" : "M/dd ddd HH:mm:ss" :
                "yyyy/MM/dd ddd HH:mm:ss");
        }
        /// <summary>
        /// With the tray icon on, minimizing hides the window instead: opacity 0 hides the restore
        /// to normal, then the window hides and opacity goes back to 1 for the next show.
        /// </summary>
        private void FmAvertSleepResize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized && this.CxNotifyIcon.Checked == true)
            {
                this.Opacity = 0;
                this.WindowState = FormWindowState.Normal;
                this.Hide();
                this.Opacity = 1;
                return;
            }
            // Fits the drop-down list into the space between the combo box and the bottom panel; a
            // non-positive result keeps the previous height.
            var dh = this.PnProcL.Bottom - this.CmbProcess.Bottom - this.PnProcU.Top;
            if (0 < dh) this.CmbProcess.DropDownHeight = dh;
        }
        #endregion フォーム基本動作
        #region Shortcuts
        private void BtAboutClick(object sender, EventArgs e)
        {
            ShowAbout();
        }
        /// <summary>
        /// The saved About position is used only when About has not been created yet and bounds
        /// restoring is on.
        /// </summary>
        private void ShowAbout()
        {
            ShowAboutFm = this;
            var pt = About == null && This.CxRestoreBounds.Checked && Stgs != null ? Stgs.LocAbout : null;
            AboutC.Show(null, pt);
        }
        /// <summary>
        /// Creates the named shared memory once and writes this window's handle as a 64-bit value
        /// at offset 0; s names the step that failed, reported only in the developer log.
        /// </summary>
        private void SetShmWinHandle()
        {
            var s = "MemoryMappedFile.CreateNew()";
            try
            {
                if (Shm == null)
                    Shm = MemoryMappedFile.CreateNew(CMy.ShmName, AvertSleep.SzSum);
                s = "CreateViewAccessor()";
                using (var mmva = Shm.CreateViewAccessor(0, AvertSleep.SzI64))
                {
                    s = "Write()";
                    mmva.Write(0, (long)this.Handle);
                }
            }
            catch (Exception ex)
            {
                if (CMy.DevEnv)
                    Log(s + " failed. " + ex.Message, ELog.Develop);
            }
        }
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x8000) RequestRecieved(ref m);   // WM_APP
            base.WndProc(ref m);
        }
        /// <summary>
        /// WParam carries the key with which DoReciv loads the request parameters; they replace
        /// AvertSleep.Param and the request is carried out.
        /// </summary>
        private void RequestRecieved(ref Message m)
        {
            Received = DateTime.Now;
            var key = (long)m.WParam;
            var invoke = this.InvokeRequired;
            // Messages normally reach WndProc on the UI thread, so the direct call is the usual
            // path.
            if (invoke == true)
                this.Invoke(new Action(() => DoReciv()));
            else DoReciv();
            void DoReciv()
            {
                AvertSleep.Param = Shrd.Load(out int ret, out string id, out string op, key, true);
                AvertSleep.Param.Send = Received;
                if (AvertSleep.Param.Minim_Close == false) this.Activate();
                // Negative ret means loading here failed, positive means the sender reported an
                // error, and zero is success, logged only in developer mode.
                if (ret < 0)
                    Log("受信時に失敗。" + ret.ToString() + ' ' + id + ' ' + op, ELog.Info);
                else if (0 < ret)
                    Log("送信元のプロセスが" + op + "時にエラー発生。" + ret.ToString() + ' ' + id, ELog.Error);
                else if (CMy.DevEnv)
                    Log("recieved. " + AvertSleep.Param.FilePath + Environment.NewLine + AvertSleep.Param.CommandLine, ELog.Develop);
                DoRequest(AvertSleep.Param.ExeState, AvertSleep.Param.WinState, AvertSleep.Param.DevEnv, AvertSleep.Param.Minim_Close);
            }
        }
        /// <summary>
        /// Carries out a window and execution request, then any pending timer request, which is
        /// consumed at once by resetting Param.Timer. With elap in developer mode it also logs how
        /// long the request took.
        /// </summary>
        private void DoRequest(EExeState exeState, EWinState winState, bool dev, bool elap = false)
        {
            string MSec(DateTime fr, DateTime to) => $"{(to - fr).TotalMilliseconds:#,0} msec";
            #region body
            DoRequestBody(exeState, winState, dev);
            if (IsDisposed == true) return;
            // Any request for a visible window state marks the app as shown, which from then on
            // allows the tray icon, taskbar button and log popups.
            if (ShowReqd == false && winState != EWinState.ShowHelp && winState != EWinState.None) ShowReqd = true;
            var timer = AvertSleep.Param.Timer;
            string mg = null;
            if (timer != ETimer.None)
            {
                AvertSleep.Param.Timer = ETimer.None;
                var usTm = this.CxTpTimer.Checked;
                var el = ELog.Info;
                switch (timer)
                {
                    case ETimer.Start:
                    case ETimer.StartExit:
                        // A timer start works only while the timer page is shown and system or
                        // display is on; a running timer is stopped first so the requested date
                        // takes effect.
                        if (usTm)
                        {
                            if (this.CxSystem.Checked || this.CxDisplay.Checked)
                            {
                                if (this.TmTimer.Enabled) BtTimerStartStopClick(null, null);
                                this.DtpTimer.Value = AvertSleep.Param.TimerDate;
                                BtTimerStartStopClick(null, null);
                                this.CxTimerExit.Checked = timer == ETimer.StartExit;
                            }
                            else
                                mg = "タイマー開始が要求されましたが、既に使用中は両方解除されています。";
                        }
                        else
                        {
                            mg = "タイマー開始が要求されましたが「タイマー」ページは非表示のため無効です。";
                            el = ELog.Error;
                        }
                        break;
                    case ETimer.Stop:
                        if (this.TimerRunning == false)
                            mg = "タイマーは既に停止しています。" + (usTm ? null : "（タイマー無効中）");
                        else BtTimerStartStopClick(null, null);
                        break;
                    default:
                        // Any other timer value is treated as a programming error.
                        throw new Exception($"DoRequest(): timer {(int)timer}");
                }
                if (mg != null)
                    Log(mg, el);
            }
            if (IsDisposed == false && CMy.DevEnv && elap == true)
            {
                var n = DateTime.Now;
                mg = $"From start {MSec(AvertSleep.Param.Start, n)}";
                // The send-to-receive split is added only when a send time is known.
                if (AvertSleep.Param.Send != default(DateTime))
                    mg += $", Start to send {MSec(AvertSleep.Param.Start, AvertSleep.Param.Send)}, Send to recieved {MSec(AvertSleep.Param.Send, Received)}, From recieved {MSec(Received, n)}";
                Log(mg, ELog.Develop, n);
            }
            SetViewState();
            #endregion body
        }
        /// <summary>
        /// Applies the requested window state, then the requested system and display boxes; dev
        /// toggles developer mode.
        /// </summary>
        private void DoRequestBody(EExeState exeState, EWinState winState, bool dev)
        {
            if (dev == true) CMy.DevEnv = !CMy.DevEnv;
            var hqb = HideReq;
            switch (winState)
            {
                case EWinState.Normal:
                    HideReq = false;
                    this.Visible = true;
                    this.WindowState = FormWindowState.Normal;
                    // Setting TopMost to its opposite and back leaves it unchanged but brings the
                    // window to the front.
                    var b = this.TopMost;
                    this.TopMost = !b;
                    this.TopMost = b;
                    break;
                case EWinState.Minimized:
                    HideReq = false;
                    if (this.CxNotifyIcon.Checked == true)
                        Hide();
                    else
                    {
                        this.Visible = true;
                        this.WindowState = FormWindowState.Minimized;
                    }
                    break;
                case EWinState.Hidden:
                    // Hidden also hides the tray icon, unlike Minimized, which hides only the
                    // window when the tray icon is on.
                    HideReq = true;
                    SetNiAvertSleepVisible();
                    this.Visible = false;
                    break;
                case EWinState.Close:
                    AvertSleep.ReturnCode = ERetCode.Success;
                    this.Close();
                    return;
                case EWinState.ShowHelp:
                    if (Help == null)
                    {
                        Help = new FmAvertSleep(true);
                        Help.Show();
                    }
                    else
                    {
                        Help.Visible = true;
                        if (Help.WindowState == FormWindowState.Minimized)
                            Help.WindowState = FormWindowState.Normal;
                        var b2 = Help.TopMost;
                        Help.TopMost = !b2;
                        Help.TopMost = b2;
                        Help.Activate();
                    }
                    return;
                case EWinState.None:
                default:
                    break;
            }
            // Leaving or entering the Hidden state shows or hides the tray icon to match.
            if (HideReq != hqb)
                SetNiAvertSleepVisible();
            var bs = false;
            var bd = false;
            // Each named state sets its flags and jumps to the Release case, which compares and
            // applies them; Release itself arrives with both false, and None leaves the boxes
            // alone.
            switch (exeState)
            {
                case EExeState.None: return;
                case EExeState.Both: bs = bd = true; goto case EExeState.Release;
                case EExeState.System: bs = true; goto case EExeState.Release;
                case EExeState.Display: bd = true; goto case EExeState.Release;
                default:
                    if (CMy.DevEnv) Log("Unknown exeState. " + (int)exeState, ELog.Develop);
                    return;
                case EExeState.Release:
                    if (bs == this.CxSystem.Checked && bd == this.CxDisplay.Checked)
                    {
                        Log("システムとディスプレーは既に要求の状態です。", ELog.Info);
                        return;
                    }
                    // Both boxes are set with events held back and the handler then runs once, so
                    // the state is applied once rather than once per box.
                    this.IgnoreEvent = true;
                    this.CxSystem.Checked = bs;
                    this.CxDisplay.Checked = bd;
                    this.IgnoreEvent = false;
                    CxSystemDisplayCheckedChanged(null, null);
                    return;
            }
        }
        /// <summary>
        /// Same as a Hidden request: hides the window and the tray icon.
        /// </summary>
        private void BtHideClick(object sender, EventArgs e)
        {
            if (this.IgnoreEvent) return;
            DoRequest(EExeState.None, EWinState.Hidden, false);
        }
        /// <summary>
        /// Holding Shift while toggling one box copies its new value to the other before the state
        /// is applied.
        /// </summary>
        private void CxSystemDisplayCheckedChanged(object sender, EventArgs e)
        {
            if (this.IgnoreEvent) return;
            if (ModifierKeys == Keys.Shift)
            {
                var sx = sender == this.CxSystem;
                this.IgnoreEvent = true;
                (sx ? this.CxDisplay : this.CxSystem).Checked = (sx ? this.CxSystem : this.CxDisplay).Checked;
                this.IgnoreEvent = false;
            }
            UpdateExeState();
        }
        /// <summary>
        /// Maps the state to SetThreadExecutionState flags, always with CONTINUOUS so the setting
        /// lasts until the next call; Release passes CONTINUOUS alone, which clears earlier
        /// requirements. Returns the API's result, 0 on failure or for an unmapped state.
        /// </summary>
        private EXECUTION_STATE SetState(EExeState exeState)
        {
            var state = EXECUTION_STATE.CONTINUOUS;
            switch (exeState)
            {
                case EExeState.Both:
                    state |= EXECUTION_STATE.DISPLAY_REQUIRED | EXECUTION_STATE.SYSTEM_REQUIRED;
                    break;
                case EExeState.System:
                    state |= EXECUTION_STATE.SYSTEM_REQUIRED;
                    break;
                case EExeState.Display:
                    state |= EXECUTION_STATE.DISPLAY_REQUIRED;
                    break;
                case EExeState.Release:
                    break;
                default:
                    return 0;
            }
            var ret = SetThreadExecutionState(state);
            if (ret == 0)
                Log($"SetThreadExecutionState(): 失敗。State: {state}", ELog.Error);
            return ret;
        }
        /// <summary>
        /// Appends a timestamped line, coloured by type, to the log box and may bring the window
        /// and log page forward.
        /// </summary>
        internal void Log(string text, ELog typ = ELog.Normal, DateTime? date = null)
        {
            // Messages are dropped when NoLog is set, or when the log page is hidden and logging
            // while hidden is off.
            if (NoLog || this.CxTpLog.Checked == false && this.CxTpLogLog.Checked == false) return;
            var si = this.CxShowLog.CheckState;
            // Popup rule: Checked pops up for every entry, Indeterminate only for errors, and only
            // after a visible-window request and after Shown has finished.
            if (si == CheckState.Checked ||
                si == CheckState.Indeterminate && typ == ELog.Error)
            {
                if (ShowReqd == true && FmShown == true)
                {
                    if (this.CxTpLog.Checked == true)
                    {
                        this.Visible = true;
                        this.WindowState = FormWindowState.Normal;
                        this.TopMost = !this.TopMost;
                        this.TopMost = !this.TopMost;
                        this.TcAvaertSleep.SelectedTab = this.TpLog;
                    }
                }
            }
            var dt = date ?? DateTime.Now;
            string prefx;
            switch (typ)
            {
                case ELog.Normal: prefx = null; break;
                case ELog.Info: prefx = "情報："; break;
                case ELog.Error: prefx = "エラー："; break;
                case ELog.Develop: prefx = "開発："; break;
                default: prefx = "???："; break;
            }
            // Date format relative to launch: another year gives the full date, another day month
            // and day, the launch day only the time.
            var dtf = dt.Year != Start.Year ? "yyyy/MM/dd HH:mm:ss" :
                dt.Month != Start.Month || dt.Day != Start.Day ? "MM/dd HH:mm:ss" : "HH:mm:ss";
            var s = dt.ToString(dtf) + " " + prefx + text;
            var selSt = 0;
            var selLn = 0;
            // Coloured entries move the caret to the end so the colour applies to the appended
            // text, then restore the user's selection.
            if (typ != ELog.Normal)
            {
                selSt = this.RtLog.SelectionStart;
                selLn = this.RtLog.SelectionLength;
                this.RtLog.SelectionStart = this.RtLog.TextLength;
                this.RtLog.SelectionLength = 0;
                this.RtLog.SelectionColor = typ == ELog.Error ? Color.Red : typ == ELog.Info ? Color.Blue : Color.Green;
            }
            this.RtLog.AppendText(s + "\n");
            if (typ != ELog.Normal)
            {
                this.RtLog.SelectionColor = this.RtLog.ForeColor;
                this.RtLog.SelectionStart = selSt;
                this.RtLog.SelectionLength = selLn;
            }
            var selN = this.RtLog.TextLength;
            // Past 32767 characters the oldest tenth is replaced by a marker, e.g. 33000
            // characters lose the first 3300; the nested developer entry comes after the cut and
            // stays below the limit.
            if (32767 < selN)
            {
                var del = selN / 10;
                this.RtLog.Select(0, del);
                this.RtLog.SelectedText = "…\u3000";
                if (CMy.DevEnv)
                    Log($"rtbLog.Text 削除 {del} 文字、len {selN}, del {del}", ELog.Develop);
            }
            this.RtLog.SelectionStart = this.RtLog.TextLength;
            SetLastError(0);
            SendMessage(this.RtLog.Handle, 0x0115, 7, 0);   // WM_VSCROLL, SB_BOTTOM
        }
        /// <summary>
        /// Turns a fresh form into the help window: every control but the About button is removed,
        /// the help text box moves from its tab page onto the form below that button, and the menu
        /// keeps only the copy-help item.
        /// </summary>
        private void SetHelpView()
        {
            this.TpHelp.SuspendLayout();
            this.SuspendLayout();
            this.Icon = This.Icon;
            this.Text = CMy.TextHelp;
            // The collection is copied first because controls are removed while looping.
            foreach (Control cl in new System.Collections.ArrayList(this.Controls)) if (cl != this.BtAbout) this.Controls.Remove(cl);
            this.TpHelp.Controls.Remove(this.RtHelp);
            this.Controls.Add(this.RtHelp);
            this.RtHelp.Dock = DockStyle.None;
            this.RtHelp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            var l = 3;
            var t = this.BtAbout.Bottom;
            this.RtHelp.Location = new Point(l, t);
            this.RtHelp.Size = new Size(ClientSize.Width - l, ClientSize.Height - t - this.BtAbout.Top);
            this.RtHelp.BringToFront();
            var tsi = this.Cms.Items;
            // Removing from the end keeps the indexes of items not yet visited unchanged.
            for (int i = tsi.Count - 1; 0 <= i; i--)
                if (tsi[i] != this.TsmiHelpCopy) tsi.RemoveAt(i);
            this.ResumeLayout(true);
        }
        #endregion Shortcuts
        #region Timer control
        /// <summary>
        /// Sets the target date to now plus the typed value in the clicked button's unit: 5.5 with
        /// the hour button gives now plus 5 hours 30 minutes. A value beyond what TimeSpan,
        /// DateTime or the picker's range allows throws and is shown as out of range.
        /// </summary>
        private void BtTimeClick(object sender, EventArgs e)
        {
            var n = DateTime.Now;
            string mg = null;
            try
            {
                ref var v = ref TbTimerValue;
                var dt = n + (
                    sender == this.BtDay ? TimeSpan.FromDays(v) :
                    sender == this.BtHour ? TimeSpan.FromHours(v) :
                    sender == this.BtMin ? TimeSpan.FromMinutes(v) :
                    sender == this.BtSec ? TimeSpan.FromSeconds(v) : TimeSpan.Zero);
                // The picker handler is held back so its past-date check and message don't run for
                // this programmatic value.
                var ieo = this.IgnoreEvent;
                this.IgnoreEvent = true;
                this.DtpTimer.Value = dt;
                this.IgnoreEvent = ieo;
            }
            catch (Exception ex)
            {
                mg = "値が範囲外です。" + ex.Message;
            }
            SetStateTimerValue(mg, false);
        }
        /// <summary>
        /// Validates the text: empty, unparsable, or zero and below gives a message and disables
        /// the unit buttons until the text is valid.
        /// </summary>
        private void TbTimerTextChanged(object sender, EventArgs e)
        {
            string mg = null;
            if (this.TbTimer.Text.Trim() == "")
                mg = "値が入力されていません。";
            else if (!double.TryParse(this.TbTimer.Text, out TbTimerValue))
                mg = "値が不正です。";
            else if (TbTimerValue <= 0)
                mg = "値が 0 以下です。";
            SetStateTimerValue(mg, true);
        }
        /// <summary>
        /// A date not after now shows a warning and disables the start button.
        /// </summary>
        private void DtpTimerValueChanged(object sender, EventArgs e)
        {
            if (this.IgnoreEvent) return;
            var n = DateTime.Now;
            var f = this.DtpTimer.Value > n;
            var mg = f ? null : "過去の日時が指定されています。";
            SetStateTimerValue(mg, false);
            this.BtTimerStartStop.Enabled = f;
        }
        /// <summary>
        /// Starts or stops the countdown; the button is disabled while this runs.
        /// </summary>
        private void BtTimerStartStopClick(object sender, EventArgs e)
        {
            this.BtTimerStartStop.Enabled = false;
            string msg;
            var tick = DateTime.Now;
            try
            {
                var run = this.TimerRunning == false;
                if (run)
                {
                    // Starting needs system or display on, since reaching the target only releases
                    // them.
                    if (this.CxSystem.Checked == false && this.CxDisplay.Checked == false)
                    {
                        SetStateTimerValue(csAlreadyReleased, false);
                        return;
                    }
                    var dt = this.DtpTimer.Value;
                    // A date that has passed since it was picked reruns the picker check, which
                    // shows the warning and disables the button.
                    if (dt < DateTime.Now)
                    {
                        DtpTimerValueChanged(this.DtpTimer, null);
                        return;
                    }
                    // Running must be set before UpdateTimerStateAndRemain, which returns at once
                    // otherwise; that call also fills TimerRemain through SetViewState for the log
                    // line.
                    this.TimerRunning = true;
                    SetStateTimerValue(null, false);
                    UpdateTimerStateAndRemain();
                    var dtStr = DtS(dt);
                    msg = "タイマー開始 " + dtStr + "（" + TimerRemain + "）";
                }
                else
                {
                    this.TmTimer.Stop();
                    this.TimerRunning = false;
                    this.LaTimer.ResetText();
                    msg = "タイマー停止";
                }
                SetControlTimer(run);
            }
            finally
            {
                // Runs after the early returns above too, so the button is never left disabled.
                this.BtTimerStartStop.Enabled = true;
            }
            Log(msg, ELog.Normal, tick);
            SetViewState();
        }
        /// <summary>
        /// Shows err on one line in the timer label with a tinted panel, or clears both for null;
        /// with btTime the unit buttons are enabled only when there is no error.
        /// </summary>
        private void SetStateTimerValue(string err, bool btTime)
        {
            bool f = err == null;
            this.LaTimer.Text = f ? null : err.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
            this.PnTimer.BackColor = f ? Color.Transparent : Color.PaleGoldenrod;
            if (btTime == false) return;
            this.BtDay.Enabled = f;
            this.BtHour.Enabled = f;
            this.BtMin.Enabled = f;
            this.BtSec.Enabled = f;
        }
        private void TmTimerTick(object sender, EventArgs e)
        {
            UpdateTimerStateAndRemain();
        }
        /// <summary>
        /// Fires the timer once the target is reached, otherwise schedules the next tick.
        /// </summary>
        private void UpdateTimerStateAndRemain()
        {
            this.TmTimer.Stop();
            if (this.TimerRunning == false) return;
            var n = DateTime.Now;
            var ela = this.DtpTimer.Value - n;
            var s = ela.TotalSeconds;
            // Within 0.1 s counts as reached, so a tick landing just short does not schedule a
            // near-zero wait.
            if (s <= 0.1)
            {
                this.BtTimerStartStop.Enabled = false;
                Log("タイマー時刻到達", ELog.Normal, n);
                SetControlTimer(false);
                var exit = this.CxTimerExit.Checked;
                // Releases both flags and, with exit chosen, closes the app; after closing nothing
                // else may run.
                DoRequest(EExeState.Release, exit ? EWinState.Close : EWinState.None, false);
                if (exit == true) return;
                this.BtTimerStartStop.Enabled = true;
            }
            else
            {
                // Next wait: 60 s while over 11 minutes remain, then whatever brings the remainder
                // to exactly 10 minutes, then 1 s, then the last fraction. 3600 s left gives 60,
                // 630 gives 30, 300 gives 1 and 0.4 gives 0.4.
                var S = s > 660 ? 60 : s > cdTimer1Sec ? s - cdTimer1Sec : s > 1 ? 1 : s;
                int mix = (int)(S * 1000);
                // Keeps the interval positive, as the timer requires.
                if (mix <= 0) mix = 1000;
                this.TmTimer.Interval = mix;
                this.TmTimer.Start();
            }
            SetViewState();
        }
        /// <summary>
        /// While running, the timer page's editors are disabled except the description, the exit
        /// box and the start/stop button, and the remaining-time panel is shown.
        /// </summary>
        private void SetControlTimer(bool start)
        {
            this.BtTimerStartStop.Text = start ? "停止" : "開始";
            this.TimerRunning = start;
            var enbl = start == false;
            foreach (Control cl in this.TpTimer.Controls)
                if (cl != this.LaTmDesc && cl != this.CxTimerExit && cl != this.BtTimerStartStop) cl.Enabled = enbl;
            this.PnTimerR.Visible = start;
            if (this.IgnoreEvent == false) SetMinimumSize();
        }
        /// <summary>
        /// Builds text in day, hour, minute and second units; leading zero units are left out,
        /// seconds appear only under ten minutes, and minutes above that only when nonzero. 90 s
        /// gives 1分30秒, 2 h 5 min 30 s gives 2時間5分, one day gives 1日0時間, and zero gives an empty
        /// string.
        /// </summary>
        private static string TimeSpanStr(TimeSpan ts)
        {
            var bsec = ts.TotalSeconds < cdTimer1Sec;
            var ls = new List<string>();
            void AddIf(int v, string u)
            {
                if (0 < ls.Count || v != 0)
                    ls.Add($"{v}{u}");
            }
            AddIf((int)ts.TotalDays, "日");
            AddIf(ts.Hours, "時間");
            if (bsec || ts.Minutes != 0)
                AddIf(ts.Minutes, "分");
            if (bsec)
                AddIf(ts.Seconds, "秒");
            return string.Join("", ls);
        }
        /// <summary>
        /// With saved settings the target is the saved date when that option is on, else launch
        /// time plus 5.5 hours; without them the hour button is simulated, giving now plus the
        /// typed hours.
        /// </summary>
        private void SetTimerInitial()
        {
            if (this.CxSave.Checked == true)
            {
                this.DtpTimer.Value = Stgs.RestoreTimerDate ? DateTime.FromBinary(Stgs.TimerDate) :
                    AvertSleep.Param.Start + TimeSpan.FromHours(5.5);
                TbTimerTextChanged(this.TbTimer, null);
                return;
            }
            TbTimerTextChanged(this.TbTimer, null);
            BtTimeClick(this.BtHour, null);
        }
        #endregion Timer control
        #region TabControl
        /// <summary>
        /// Opening the process tab refreshes the drop-down at most once every 10 seconds.
        /// </summary>
        private void TcAvaertSleepSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.TcAvaertSleep.SelectedTab == this.TpProcess)
            {
                var n = DateTime.Now;
                if (UpdateCmbProcess_ < n)
                {
                    UpdateCmbProcess();
                    UpdateCmbProcess_ = n.AddSeconds(10);
                }
            }
            if (this.IgnoreEvent == false) SetMinimumSize();
        }
        /// <summary>
        /// Sets the minimum size for the current tab, at least as wide as the timer page while the
        /// timer runs, scaled for DPI.
        /// </summary>
        private void SetMinimumSize()
        {
            Size min;
            var t = this.TcAvaertSleep.SelectedTab;
            if (t == this.TpProcess) min = MinTpProcess;
            else if (t == this.TpTimer) min = MinTpTimer;
            else min = this.TcAvaertSleep.TabPages.Count == 0 ? MinTpNone : MinTpOther;
            if (this.TimerRunning)
                min.Width = Math.Max(min.Width, MinTpTimer.Width);
            if (AvertSleep.DpiScaling)
                min = new Size(AvertSleep.DpiScl(min.Width), AvertSleep.DpiScl(min.Height));
            MinimumSize = min;
        }
        /// <summary>
        /// Minimum window sizes at 96 DPI, scaled by SetMinimumSize when DPI scaling is active.
        /// </summary>
        private static readonly Size MinTpNone = new Size(215, 105);
        private static readonly Size MinTpOther = new Size(370, 214);
        private static readonly Size MinTpProcess = new Size(370, 302);
        private static readonly Size MinTpTimer = new Size(411, 298);
        #endregion TabControl
        #region Conf, Info
        /// <summary>
        /// The remaining-time panel turns grey for exit and blue for release, and the menu item
        /// mirrors the box.
        /// </summary>
        private void CxTimerExitCheckedChanged(object sender, EventArgs e)
        {
            if (this.TimerRunning) SetViewState();
            var chkd = this.CxTimerExit.Checked;
            this.PnTimerR.BackColor = chkd ? Color.LightGray : Color.PowderBlue;
            this.TsmiTimerExit.Checked = chkd;
        }
        /// <summary>
        /// Redraws everything that shows the state: title, window and tray icons, remaining-time
        /// texts, tray tooltip, process tab marker and panel colours.
        /// </summary>
        private void SetViewState()
        {
            if (ShowHelp == true && CMy.DevEnv == true) MBox("SetViewState(): ShowHelp では呼んではいけない。", "DEVENV");
            var procOn = this.CxProcess.Checked;
            var sxManual = this.CxSystem.Checked;
            var dxManual = this.CxDisplay.Checked;
            var exitTimer = this.CxTimerExit.Checked;
            // Here the process flags count only while process mode is on.
            var sxOn = sxManual || (procOn && ProcSys);
            var dxOn = dxManual || (procOn && ProcDsp);
            var tckn = this.CxTipTimer.CheckState;
            var tmRn = this.TimerRunning;
            #region Title, Icon
            var ttl = CMy.Name;
            var stl = this.CxTitleState.CheckState;
            string dtS = null;
            string vo = null;
            string ttR = null;
            if (tmRn)
            {
                dtS = DtS(this.DtpTimer.Value);
                this.LaTimerPU.Text = "タイマー " + dtS;
            }
            #region Text
            // Title suffix: SD, S or D for what is kept on; with a running timer E for exit or R
            // for release; Checked also adds the target date, so Indeterminate with both on and a
            // release timer gives the name plus SD R.
            if (stl != CheckState.Unchecked && (sxOn || dxOn))
            {
                ttl += " " + (sxOn && dxOn ? "SD" : sxOn ? "S" : "D");
                if (tmRn)
                {
                    ttl += " " + (this.CxTimerExit.Checked ? "E" : "R");
                    if (stl == CheckState.Checked)
                        ttl += " " + dtS;
                }
            }
            this.Text = ttl;
            #endregion Text
            #region Icon
            var cix = this.CxIconValue.CheckState;
            var ni = this.CxNotifyIcon.Checked;
            var ist = this.CxIconState.Checked;
            var tckc = cix == CheckState.Indeterminate;
            var tckb = cix == CheckState.Unchecked;
            var clr = Stgs.IconColor;
            SetNiAvertSleepVisible();
            // A taskbar button only without the tray icon and after a visible-window request.
            this.ShowInTaskbar = ni == false && ShowReqd;
            if (ni && this.WindowState == FormWindowState.Minimized)
                Hide();
            Icon ico;
            // Without state display the full icon of the colour family is used; otherwise the
            // pattern follows system, display and timer as set out at the icon fields.
            if (ist == false)
                ico = clr ? tckb ? RRRR : tckc ? VVVV : YYYY : tckb ? DDDD : tckc ? MMMM : BBBB;
            else if (tmRn == false)
                ico = clr ?
                    tckb ? sxOn && dxOn ? RRRR : !sxOn && !dxOn ? __RR : sxOn ? R_RR : _RRR :
                    tckc ? sxOn && dxOn ? VVVV : !sxOn && !dxOn ? __VV : sxOn ? V_VV : _VVV : sxOn && dxOn ? YYYY : !sxOn && !dxOn ? __YY :
                    sxOn ? Y_YY : _YYY : tckb ? sxOn && dxOn ? DDDD : !sxOn && !dxOn ? __DD : sxOn ? D_DD : _DDD :
                    tckc ? sxOn && dxOn ? MMMM : !sxOn && !dxOn ? __MM : sxOn ? M_MM : _MMM : sxOn && dxOn ? BBBB :
                    !sxOn && !dxOn ? __BB : sxOn ? B_BB : _BBB;
            else if (exitTimer)
                ico = clr ?
                    tckb ? sxOn && dxOn ? RRR_ : sxOn ? R_R_ : _RR_ :
                    tckc ? sxOn && dxOn ? VVV_ : sxOn ? V_V_ : _VV_ : sxOn && dxOn ? YYY_ : sxOn ? Y_Y_ : _YY_ : tckb ? sxOn && dxOn ? DDD_ : sxOn ? D_D_ : _DD_ :
                    tckc ? sxOn && dxOn ? MMM_ : sxOn ? M_M_ : _MM_ : sxOn && dxOn ? BBB_ : sxOn ? B_B_ : _BB_;
            else
                ico = clr ?
                    tckb ? sxOn && dxOn ? RR_R : sxOn ? R__R : _R_R :
                    tckc ? sxOn && dxOn ? VV_V : sxOn ? V__V : _V_V : sxOn && dxOn ? YY_Y : sxOn ? Y__Y : _Y_Y : tckb ? sxOn && dxOn ? DD_D : sxOn ? D__D : _D_D :
                    tckc ? sxOn && dxOn ? MM_M : sxOn ? M__M : _M_M : sxOn && dxOn ? BB_B : sxOn ? B__B : _B_B;
            this.Icon = ico;
            CMy.Icon = ico;
            if (Help != null)
                Help.Icon = ico;
            MsgBoxA.MBIconTitle = ico;
            AboutC.Icon = ico;
            #endregion Icon
            #endregion Title, Icon
            if (tmRn)
            {
                var rm = this.DtpTimer.Value - DateTime.Now;
                // Rounds the remainder the way TimeSpanStr prints it: under ten minutes to the
                // nearest second, otherwise to the nearest minute, so 1:29:31 shows as 1時間30分.
                if (rm.TotalSeconds < cdTimer1Sec)
                {
                    if (rm.Milliseconds >= 500) rm += TimeSpan.FromSeconds(1);
                }
                else
                {
                    if (rm.Seconds >= 30) rm += TimeSpan.FromMinutes(1);
                }
                TimerRemain = TimeSpanStr(rm);
                vo = exitTimer ? "終了" : "解除";
                ttR = vo + "まで " + TimerRemain;
                this.LaTimerPL.Text = ttR;
            }
            #region NotifyIcon
            if (ni)
            {
                this.NiAvertSleep.Icon = ico;
                var text = sxOn && dxOn ? "両方使用中" : sxOn ? "システム使用中" : dxOn ? "ディスプレー使用中" : "両方解除";
                // Tray tooltip second line by CxTipTimer: Indeterminate gives the verb and target
                // date, Unchecked the remaining time, Checked the remaining time with the date in
                // brackets.
                if (tmRn == true) text += "\r\n" + (tckn == CheckState.Indeterminate ? vo + " " + dtS : tckn == CheckState.Unchecked ? ttR : ttR + "（" + dtS + "）");
                this.NiAvertSleep.Text = text;
            }
            #endregion
            // The process tab gets a dot while process mode is on, and each box's panel turns blue
            // when its flag is on in process mode.
            var bln = this.CxProcess.Checked;
            this.TpProcess.Text = $"{(bln ? "●" : "\u3000")}プロセス";
            this.PnSystem.BackColor = bln && (this.CxSystem.Checked || ProcSys) ? Color.PowderBlue : Color.Transparent;
            this.PnDisplay.BackColor = bln && (this.CxDisplay.Checked || ProcDsp) ? Color.PowderBlue : Color.Transparent;
        }
        /// <summary>
        /// Restore options are usable only while saving is on; Checked saves binary and
        /// Indeterminate text, recorded in CMy.StgsBin.
        /// </summary>
        private void CxSaveCheckStateChanged(object sender, EventArgs e)
        {
            var cs = this.CxSave.CheckState;
            var bln = cs != CheckState.Unchecked;
            this.CxSavePrev.Enabled = bln;
            this.CxRestoreBounds.Enabled = bln;
            this.CxRestoreTp.Enabled = bln;
            this.CxRestoreMan.Enabled = bln;
            this.CxRestoreTimerDate.Enabled = bln;
            SetAboutSettings();
            CMy.StgsBin = cs != CheckState.Indeterminate;
        }
        private void CxTitleStateCheckStateChanged(object sender, EventArgs e)
        {
            SetViewState();
        }
        /// <summary>
        /// Tells About which settings file applies: the help file for the help window, otherwise
        /// the main file with .xml added in text mode, marked as read when it was loaded and
        /// matches the chosen format; none when saving is off.
        /// </summary>
        private void SetAboutSettings()
        {
            AboutC.CStgsFile[] files = null;
            var cs = ShowHelp ? CheckState.Checked : this.CxSave.CheckState;
            if (cs != CheckState.Unchecked)
            {
                var name = ShowHelp ? CMy.StgsHelp : CMy.Stgs + (cs == CheckState.Checked ? null : ".xml");
                var read = CMy.StgsRead && (ShowHelp || CMy.StgsBin == (cs == CheckState.Checked));
                files = new[] { new AboutC.CStgsFile { Name = name, Read = read } };
            }
            AboutC.SetSettings(CMy.StgsDir, files, false);
        }
        /// <summary>
        /// Checked writes 0 to the attribute, keeping window animations; unchecked writes 1 to turn
        /// them off.
        /// </summary>
        private void CxAnimCheckedChanged(object sender, EventArgs e)
        {
            int v = this.CxAnim.Checked ? 0 : 1;
            DwmSetWindowAttribute(this.Handle, 3, ref v, AvertSleep.SzI32);   // DWMWA_TRANSITIONS_FORCEDISABLED
        }
        #region Settings
        /// <summary>
        /// Settings saved by DataContract serialization; SaveOrDelete fills it from the main
        /// window's controls and Restore writes it back into them.
        /// </summary>
        [DataContract(Name = "Stgs", Namespace = CMy.NameSpace)]
        internal class CStgs
        {
            #region Fields
            [DataMember] internal CheckState TitleState;
            [DataMember] internal bool SavePrev;
            [DataMember] internal bool RestoreBounds;
            /// <summary>
            /// Main window bounds, with the size stored at 96 DPI.
            /// </summary>
            [DataMember] internal Rectangle Bounds;
            [DataMember] internal Rectangle? BoundsHelp;
            [DataMember] internal Point? LocAbout;
            [DataMember] internal bool RestoreMan;
            [DataMember] internal bool System;
            [DataMember] internal bool Display;
            /// <summary>
            /// Index of the selected page, or -1 when it is not to be restored.
            /// </summary>
            [DataMember] internal int TabPage;
            [DataMember] internal bool Animation;
            [DataMember] internal string TimerTime;
            [DataMember] internal bool RestoreTimerDate;
            /// <summary>
            /// The target date as DateTime.ToBinary.
            /// </summary>
            [DataMember] internal long TimerDate;
            [DataMember] internal bool NotifyIcon;
            [DataMember] internal CheckState TipTimer;
            [DataMember] internal bool IconState;
            [DataMember] internal bool IconColor;
            [DataMember] internal CheckState IconValue;
            [DataMember] internal CheckState ShowLog;
            [DataMember] internal CProc Process;
            [DataMember] internal CheckState ShowButton;
            [DataMember] internal bool TpLog;
            [DataMember] internal bool TpLogLog;
            [DataMember] internal bool TpProcess;
            [DataMember] internal bool TpTimer;
            [DataMember] internal bool TpStgs;
            [DataMember] internal bool TpHelp;
            [DataMember] internal bool QuerySearch;
            [DataMember] internal CheckState MouseInput;
            [DataMember] internal int MouseInterval;
            #endregion Fields
            #region Control methods
            /// <summary>
            /// Saves the settings, or deletes the settings files when saving is off; err is null on
            /// success.
            /// </summary>
            internal static void SaveOrDelete(out string err)
            {
                string Del(string pth)
                {
                    if (File.Exists(pth) == false || DeleteFile(pth, This, false, null) == true)
                        return null;
                    return "設定ファイルを削除できません。\r\n\r\n" + pth;
                }
                var dir = CMy.StgsDir;
                // The settings folder is created first; a failure ends the call with its message
                // in err.
                if (Directory.Exists(dir) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(dir);
                    }
                    catch (Exception ex)
                    {
                        err = ex.Message;
                        return;
                    }
                }
                // Saving off: delete both the binary and the .xml file, stopping at the first
                // failure.
                if (This.CxSave.CheckState == CheckState.Unchecked)
                {
                    var pth = Path.Combine(dir, CMy.Stgs);
                    err = Del(pth);
                    if (err != null) return;
                    err = Del(pth + ".xml");
                    return;
                }
                // Forms are brought to normal state invisibly so Bounds gives the normal rectangle
                // rather than the minimized one.
                foreach (var frm in new[] { This, Help })
                    if (frm != null)
                    {
                        frm.Opacity = 0;
                        frm.Visible = true;
                        if (frm.WindowState == FormWindowState.Minimized)
                            frm.WindowState = FormWindowState.Normal;
                    }
                Stgs.SavePrev = This.CxSavePrev.Checked;
                Stgs.TitleState = This.CxTitleState.CheckState;
                Stgs.RestoreBounds = This.CxRestoreBounds.Checked;
                {
                    ref var rect = ref Stgs.Bounds;
                    rect = This.Bounds;
                    // Width and height are stored at 96 DPI so Restore can scale them to the DPI
                    // then in effect.
                    if (AvertSleep.DpiScaling)
                    {
                        rect.Width = AvertSleep.DpiUnS(rect.Width);
                        rect.Height = AvertSleep.DpiUnS(rect.Height);
                    }
                }
                if (Help != null) Stgs.BoundsHelp = Help.Bounds;
                if (About != null) Stgs.LocAbout = About.Location;
                // -1 tells Restore not to restore the page.
                Stgs.TabPage = This.CxRestoreTp.Checked ? This.TcAvaertSleep.SelectedIndex : -1;
                Stgs.RestoreMan = This.CxRestoreMan.Checked;
                Stgs.System = This.CxSystem.Checked;
                Stgs.Display = This.CxDisplay.Checked;
                Stgs.TimerTime = This.TbTimer.Text;
                Stgs.RestoreTimerDate = This.CxRestoreTimerDate.Checked;
                Stgs.TimerDate = This.DtpTimer.Value.ToBinary();
                Stgs.NotifyIcon = This.CxNotifyIcon.Checked;
                Stgs.TipTimer = This.CxTipTimer.CheckState;
                Stgs.IconState = This.CxIconState.Checked;
                Stgs.Animation = This.CxAnim.Checked;
                Stgs.ShowLog = This.CxShowLog.CheckState;
                Stgs.MouseInput = This.CxMouseInput.CheckState;
                Stgs.ShowButton = This.CxShowButton.CheckState;
                var tbc = This.TcAvaertSleep.TabPages;
                Stgs.TpLog = tbc.Contains(This.TpLog);
                Stgs.TpLogLog = This.CxTpLogLog.Checked;
                Stgs.TpProcess = tbc.Contains(This.TpProcess);
                Stgs.TpTimer = tbc.Contains(This.TpTimer);
                Stgs.TpStgs = tbc.Contains(This.TpStgs);
                Stgs.TpHelp = tbc.Contains(This.TpHelp);
                #region Process
                // The process section carries the rows in their current order together with the
                // column widths at 96 DPI.
                var pro = Stgs.Process;
                pro.Enable = This.CxProcess.Checked;
                pro.Abbr = This.TsmiProcAbbr.Checked;
                pro.Expand = This.TsmiProcExp.Checked;
                pro.Interval = This.TmProcess.Interval;
                var iL = This.LvProcess.Items.Count;
                (pro.Items = new CProcItem[iL]).Fill(i =>
                        (CProcItem)This.LvProcess.Items[i].Tag);
                (pro.ColWidth = new int[This.LvProcess.Columns.Count]).Fill(i =>
                    AvertSleep.DpiUnS(This.LvProcess.Columns[i].Width));
                #endregion Process
                Stgs.QuerySearch = This.TsmiQuerySearch.Checked;
                CDataAndSettings.Save(dir, CMy.Stgs, Stgs, CMy.StgsBin, Stgs.SavePrev, out err);
            }
            /// <summary>
            /// help=true places the help window at its saved bounds; otherwise loads the file and
            /// writes its values into the main window's controls.
            /// </summary>
            internal static void Restore(bool help, out string err)
            {
                if (help)
                {
                    if (This.CxRestoreBounds.Checked)
                    {
                        if (Stgs.BoundsHelp is Rectangle rb)
                        {
                            Help.StartPosition = FormStartPosition.Manual;
                            Help.Bounds = rb;
                            Util.bAdjustLocation(Help);
                        }
                    }
                    err = null;
                    return;
                }
                // Null means nothing was loaded: a default object is built from the controls'
                // current values, no control is touched and StgsRead stays false.
                Stgs = (CStgs)CDataAndSettings.Load(CMy.StgsDir, CMy.Stgs, typeof(CStgs), out CMy.StgsBin, out err);
                if (Stgs == null)
                {
                    var ps = new CProc { Items = new CProcItem[0], };
                    Stgs = new CStgs
                    {
                        IconValue = This.CxIconValue.CheckState,
                        MouseInterval = This.TmMouseInput.Interval,
                        Process = ps,
                    };
                    return;
                }
                CMy.StgsRead = true;
                // The loaded format sets the save box: binary Checked, text Indeterminate.
                This.CxSave.CheckState = CMy.StgsBin ? CheckState.Checked : CheckState.Indeterminate;
                This.CxSavePrev.Checked = Stgs.SavePrev;
                This.CxTitleState.CheckState = Stgs.TitleState;
                This.CxRestoreBounds.Checked = Stgs.RestoreBounds;
                This.CxRestoreTp.Checked = Stgs.TabPage >= 0;
                This.CxRestoreMan.Checked = Stgs.RestoreMan;
                // The manual boxes are restored only when that option was saved as on.
                if (Stgs.RestoreMan == true)
                {
                    This.CxSystem.Checked = Stgs.System;
                    This.CxDisplay.Checked = Stgs.Display;
                }
                This.TbTimer.Text = Stgs.TimerTime;
                This.CxRestoreTimerDate.Checked = Stgs.RestoreTimerDate;
                This.CxNotifyIcon.Checked = Stgs.NotifyIcon;
                This.CxTipTimer.CheckState = Stgs.TipTimer;
                This.CxIconState.Checked = Stgs.IconState;
                This.SetCxIconValueText();
                This.CxIconValue.CheckState = Stgs.IconValue;
                This.CxAnim.Checked = Stgs.Animation;
                This.CxShowLog.CheckState = Stgs.ShowLog;
                This.CxShowButton.CheckState = Stgs.ShowButton;
                This.CxTpLogLog.Checked = Stgs.TpLogLog;
                #region Process
                var pro = Stgs.Process;
                var enable = pro.Enable;
                This.CxProcess.Checked = enable;
                This.TsmiProcess.Checked = enable;
                This.TsmiProcAbbr.Checked = pro.Abbr;
                This.TsmiProcExp.Checked = pro.Expand;
                // The saved rectangle is kept only if its centre lies in some screen's working
                // area; otherwise it moves to the primary screen's top-left with the same size,
                // which is then scaled from 96 DPI.
                if (Stgs.RestoreBounds == true)
                {
                    This.StartPosition = FormStartPosition.Manual;
                    Rectangle r = Stgs.Bounds;
                    var p = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
                    var find = false;
                    foreach (var scr in Screen.AllScreens)
                    {
                        find = scr.WorkingArea.Contains(p);
                        if (find == true) break;
                    }
                    if (find == false)
                    {
                        Rectangle swa = Screen.PrimaryScreen.WorkingArea;
                        r.Location = new Point(swa.Left, swa.Top);
                    }
                    if (AvertSleep.DpiScaling)
                        r.Size = new Size(AvertSleep.DpiScl(r.Width), AvertSleep.DpiScl(r.Height));
                    This.Bounds = r;
                }
                var ss = new string[This.LvProcess.Columns.Count];
                var ix = 0;
                // Each saved item becomes a row with its CProcItem in Tag; the ON count is set
                // once after all rows exist.
                foreach (var pi in pro.Items)
                {
                    if (pi.IsOn) ix++;
                    var lvItem = new ListViewItem(ss) { Checked = pi.IsOn, Tag = pi, Selected = false, };
                    This.LvProcess.Items.Add(lvItem);
                    This.SetLvProcessItem(lvItem, null);
                }
                This.ProcOnCount = ix;
                // Polls once now so ProcSys and ProcDsp are ready; Shown applies the state.
                if (enable)
                {
                    UpdateUsingProcNotState = true;
                    This.UpdateUsingProc();
                }
                var lic = This.LvProcess.Columns;
                // Column widths are used only when the saved count matches the current columns.
                if (pro.ColWidth is int[] wds && wds.Length == lic.Count)
                {
                    for (var i = 0; i < lic.Count; i++)
                        lic[i].Width = AvertSleep.DpiScl(wds[i]);
                }
                if (0 < pro.Interval)
                    This.TmProcess.Interval = pro.Interval;
                #endregion Process
                This.TsmiQuerySearch.Checked = Stgs.QuerySearch;
                // A zero interval marks settings saved without mouse options, so both stay at
                // their defaults, and the default interval is the one a nudge returns to.
                if (0 < Stgs.MouseInterval)
                {
                    This.CxMouseInput.CheckState = Stgs.MouseInput;
                    This.TmMouseInput.Interval = Stgs.MouseInterval;
                }
                else Stgs.MouseInterval = This.TmMouseInput.Interval;
            }
            /// <summary>
            /// Applies saved page visibility without logging each toggle, then selects the saved
            /// page or the first one.
            /// </summary>
            internal static void RestoreShowTabPages()
            {
                if (CMy.StgsRead)
                {
                    NoLog = true;
                    This.CxTpLog.Checked = Stgs.TpLog;
                    This.CxTpProcess.Checked = Stgs.TpProcess;
                    This.CxTpTimer.Checked = Stgs.TpTimer;
                    This.CxTpStgs.Checked = Stgs.TpStgs;
                    This.CxTpHelp.Checked = Stgs.TpHelp;
                    NoLog = false;
                }
                This.TcAvaertSleep.SelectedIndex = CMy.StgsRead && Stgs.TabPage >= 0 ? Stgs.TabPage : 0;
            }
            #endregion
        }
        /// <summary>
        /// Process settings nested in CStgs.
        /// </summary>
        [DataContract(Name = "Stgs", Namespace = CMy.NameSpace)]
        internal class CProc
        {
            [DataMember] internal bool Enable;
            [DataMember] internal CProcItem[] Items;
            [DataMember] internal int Interval;
            [DataMember] internal int[] ColWidth;
            [DataMember] internal bool Abbr;
            [DataMember] internal bool Expand;
        }
        /// <summary>
        /// One watched process: ON flag, executable name, optional path compared ignoring case,
        /// argument mode and text, and which requirement it keeps on.
        /// </summary>
        [DataContract(Name = "ProcessItem", Namespace = CMy.NameSpace)]
        internal class CProcItem
        {
            [DataMember] internal bool IsOn;
            [DataMember] internal string Name;
            [DataMember] internal string Path;
            [DataMember] internal EProcArg Arg;
            [DataMember] internal string ArgStr;
            [DataMember] internal EProcTgt Tgt;
        }
        #endregion
        #endregion Conf, Info
        #region Notify Icon 
        /// <summary>
        /// Unchecked hides both buttons, Indeterminate shows only About, Checked also shows Hide;
        /// the help window's About button follows.
        /// </summary>
        private void CxShowButtonCheckStateChanged(object sender, EventArgs e)
        {
            var tck = this.CxShowButton.CheckState;
            var bv = tck != CheckState.Unchecked;
            this.BtAbout.Visible = bv;
            if (Help != null) Help.BtAbout.Visible = bv;
            this.BtHide.Visible = tck == CheckState.Checked;
        }
        /// <summary>
        /// The timer tooltip option only matters with the tray icon. IgnoreEvent is held true
        /// during the redraw so handlers reached by the taskbar and visibility changes return
        /// early.
        /// </summary>
        private void CxNotifyIconCheckedChanged(object sender, EventArgs e)
        {
            this.CxTipTimer.Enabled = this.CxNotifyIcon.Checked == true;
            var iev = this.IgnoreEvent;
            this.IgnoreEvent = true;
            if (iev == false)
                SetViewState();
            this.IgnoreEvent = iev;
        }
        /// <summary>
        /// Redraws the icons under IgnoreEvent, first setting the taskbar button from the tray
        /// option.
        /// </summary>
        private void CxIconStateCheckedChanged(object sender, EventArgs e)
        {
            if (this.IgnoreEvent) return;
            this.IgnoreEvent = true;
            this.ShowInTaskbar = this.CxNotifyIcon.Checked == false;
            SetViewState();
            this.IgnoreEvent = false;
        }
        private void CxTipTimerCheckStateChanged(object sender, EventArgs e)
        {
            if (this.IgnoreEvent == false) SetViewState();
        }
        /// <summary>
        /// A right-click prepares the menu here, and CmsNi makes the Opening event that follows
        /// skip a second rebuild.
        /// </summary>
        private void NiAvertSleepMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button.HasFlag(MouseButtons.Right))
            {
                CmsOpening(this.Cms, new CancelEventArgs());
                this.CmsNi = true;
            }
        }
        /// <summary>
        /// Any other button asks Util.bNeedShow whether to show; when it returns true the window is
        /// shown, restored and activated, otherwise hidden.
        /// </summary>
        private void NiAvertSleepMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button.HasFlag(MouseButtons.Right)) return;
            var bln = Util.bNeedShow(this, false, null);
            this.Visible = bln;
            if (bln == true)
            {
                if (this.WindowState == FormWindowState.Minimized)
                    this.WindowState = FormWindowState.Normal;
                Activate();
            }
        }
        #endregion Notify Icon
        #region CxIconValue
        /// <summary>
        /// Shift-click puts the three-state box back and instead switches between the colour and
        /// brightness families; a plain click stores the new value.
        /// </summary>
        private void CxIconValueCheckStateChanged(object sender, EventArgs e)
        {
            if (this.IgnoreEvent) return;
            if (ModifierKeys == Keys.Shift)
            {
                this.IgnoreEvent = true;
                this.CxIconValue.CheckState = Stgs.IconValue;
                this.IgnoreEvent = false;
                Stgs.IconColor = Stgs.IconColor == false;
                SetCxIconValueText();
            }
            else Stgs.IconValue = this.CxIconValue.CheckState;
            SetViewState();
        }
        internal void SetCxIconValueText()
        {
            this.CxIconValue.Text = Stgs.IconColor ? csIconColor : csIconBright;
        }
        #endregion CxIconValue
        #region Menu Strip
        /// <summary>
        /// Loads the developer or normal help text into this window and the help window, and
        /// refreshes the version tooltip.
        /// </summary>
        internal void DevEnvChanged()
        {
            var s = CMy.DevEnv ? Properties.Resources.AvertSleepHelpDev : Properties.Resources.AvertSleepHelp;
            this.RtHelp.Rtf = s;
            if (Help != null)
                Help.RtHelp.Rtf = s;
            SetTipBtAbout();
        }
        /// <summary>
        /// Sets each menu item's check, visibility and text from the current state before the menu
        /// opens.
        /// </summary>
        private void CmsOpening(object sender, CancelEventArgs e)
        {
            if (this.CmsNi)
            {
                this.CmsNi = false;
                return;
            }
            var cxs = this.CxSystem.Checked;
            var cxd = this.CxDisplay.Checked;
            var bprc = this.CxTpProcess.Checked;
            var btmr = this.CxTpTimer.Checked;
            this.TsmiSystem.Checked = cxs;
            this.TsmiDisplay.Checked = cxd;
            this.TsmiProcess.Visible = bprc;
            this.TsmiTimer.Visible = btmr;
            this.TsmiTimerExit.Visible = btmr;
            var shft = ModifierKeys == Keys.Shift;
            // From the tray icon there is no source control, so tab-specific items show only with
            // Shift.
            var ssrc = this.Cms.SourceControl == null ? null : this.TcAvaertSleep.SelectedTab;
            var bs = this.CxTpLog.Checked && (shft || ssrc == this.TpLog);
            var bt = bs;
            this.TsmiLogCopy.Visible = bs;
            this.TsmiLogClear.Visible = bs;
            // bt collects whether any tab-specific group is visible, which decides whether the
            // separator shows.
            bt |= bs = bprc && (shft || ssrc == this.TpProcess);
            this.TsmiProcUp.Visible = bs;
            this.TsmiProcDown.Visible = bs;
            this.TsmiProcAbbr.Visible = bs;
            if (bs)
            {
                // Moving needs at least two rows; up is enabled except on the first row and down
                // except on the last.
                var dis = this.LvProcess.Items.Count <= 1 ? null : LvProcessItem();
                this.TsmiProcUp.Enabled = dis != null && 0 < dis.Index;
                this.TsmiProcDown.Enabled = dis != null && dis.Index < this.LvProcess.Items.Count - 1;
            }
            this.TsmiProcExp.Visible = bs;
            this.TsmiProcInterval.Visible = bs;
            if (btmr)
            {
                var running = this.TimerRunning;
                this.TsmiTimer.Text = "タイマーを" + (running ? "停止" : "開始") + "する (&T)";
                // Tag records the running state when the menu opened; the click acts only if that
                // still holds.
                this.TsmiTimer.Tag = running;
                if (bs = btmr && (shft || ssrc == this.TpTimer))
                {
                    string tip;
                    bool ok;
                    if (cxs == false && cxd == false)
                    {
                        tip = "既に解除済み";
                        ok = false;
                    }
                    else
                    {
                        var ndtp = this.DtpTimer.Value;
                        var n = DateTime.Now;
                        var ok2 = ndtp > n;
                        tip = ok2 ? TimeSpanStr(ndtp - n) + "（" + DtS(ndtp) + "）" : DtS(ndtp) + " 過去のため不可";
                        ok = ok2;
                    }
                    this.TsmiTimer.ToolTipText = tip;
                    this.TsmiTimer.Enabled = ok;
                    this.TsmiTimerExit.Checked = this.CxTimerExit.Checked;
                }
            }
            // The show-settings item appears only while the settings page is hidden.
            this.TsmiShowStgs.Visible = bs = this.CxTpStgs.Checked == false;
            this.TssStgs.Visible = bs;
            bt |= bs = this.CxTpHelp.Checked && (shft || ssrc == this.TpHelp);
            this.TsmiHelpCopy.Visible = bs;
            bt |= bs = shft;
            this.TsmiResetSize.Visible = bs;
            if (bs)
            {
                var size = this.Size;
                // The tooltip shows the current size and the initial one when they differ.
                var sm = size == this.ThisSize;
                this.TsmiResetSize.ToolTipText = $"現在値 {size.Width} x {size.Height}" +
                    (sm ? "（初期値）" : $"\r\n初期値 {this.ThisSize.Width} x {this.ThisSize.Height}") + "\r\nShift+ でプロセスの列幅もリセット";
            }
            this.Tss01.Visible = bt;
            this.TsmiDevEnv.Checked = CMy.DevEnv;
            this.TsmiRtLogReadOnly.Checked = this.RtLog.ReadOnly;
        }
        /// <summary>
        /// Carries out the clicked menu item; the Help and Exit submenus route their clicks here
        /// too.
        /// </summary>
        private void CmsItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (!(e.ClickedItem is ToolStripMenuItem tmi)) return;
            var mfk = ModifierKeys;
            if (tmi == this.TsmiShowStgs)
            {
                // Shift shows every page at once, logged as one line instead of one per page.
                if (mfk == Keys.Shift)
                {
                    var no = NoLog;
                    NoLog = true;
                    ShowTabPageAll(true);
                    NoLog = no;
                    Log("全ページ表示");
                }
                else
                {
                    this.CxTpStgs.Checked = !this.CxTpStgs.Checked;
                    if (this.CxTpStgs.Checked == true)
                        this.TcAvaertSleep.SelectedTab = this.TpStgs;
                }
            }
            else if (tmi == this.TsmiSystem)
            {
                this.CxSystem.Checked = !this.CxSystem.Checked;
                if (mfk == Keys.Shift) this.CxDisplay.Checked = this.CxSystem.Checked;
            }
            else if (tmi == this.TsmiDisplay)
            {
                this.CxDisplay.Checked = !this.CxDisplay.Checked;
                if (mfk == Keys.Shift) this.CxSystem.Checked = this.CxDisplay.Checked;
            }
            else if (tmi == this.TsmiTimer)
            {
                // A timer that started or stopped while the menu was open makes the click do
                // nothing; an error from the start is shown in a message box.
                if ((bool)this.TsmiTimer.Tag == this.TimerRunning)
                {
                    BtTimerStartStopClick(this.BtTimerStartStop, null);
                    if (this.LaTimer.Text != "")
                        MBox(this.LaTimer.Text);
                }
            }
            else if (tmi == this.TsmiTimerExit) this.CxTimerExit.Checked = !this.CxTimerExit.Checked;
            else if (tmi == this.TsmiProcess) this.CxProcess.Checked = !this.TsmiProcess.Checked;
            else if (tmi == this.TsmiLogCopy)
                CopyRt(this.RtLog, mfk == Keys.Shift);
            else if (tmi == this.TsmiLogClear)
                this.RtLog.Clear();
            else if (tmi == this.TsmiProcUp || tmi == this.TsmiProcDown)
            {
                // Moves the selected row one place up or down, keeps it selected and visible,
                // updates both items' enabled state, and keeps the menu open for further moves.
                var lvi = LvProcessItem();
                if (lvi == null) return;
                var fr = lvi.Index;
                var to = fr + (tmi == this.TsmiProcUp ? -1 : 1);
                this.LvProcess.Items.RemoveAt(fr);
                this.LvProcess.Items.Insert(to, lvi);
                lvi.Selected = true;
                this.LvProcess.EnsureVisible(lvi.Index);
                this.TsmiProcUp.Enabled = to != 0;
                this.TsmiProcDown.Enabled = !(to == this.LvProcess.Items.Count - 1);
                this.KeepOpenMenu = true;
            }
            else if (tmi == this.TsmiProcAbbr)
            {
                this.TsmiProcAbbr.Checked = !this.TsmiProcAbbr.Checked;
                foreach (ListViewItem lvi in this.LvProcess.Items)
                {
                    SetLvProcessItem(lvi, ChTgt);
                    SetLvProcessItem(lvi, ChArg);
                }
            }
            else if (tmi == this.TsmiProcExp)
            {
                this.TsmiProcExp.Checked = !this.TsmiProcExp.Checked;
                UpdateCmbProcess();
            }
            else if (tmi == this.TsmiProcInterval) ;
            else if (tmi == this.TsmiHelpCopy)
                CopyRt(this.RtHelp, mfk == Keys.Shift);
            else if (tmi == this.TsmiHelp) ;
            else if (tmi == this.TsmiOpenHelp)
                DoRequest(EExeState.None, EWinState.ShowHelp, false, false);
            else if (tmi == this.TsmiOpenLatest)
            {
                if (mfk == Keys.Shift)
                    try
                    {
                        Clipboard.SetText(CMy.LatestInfoUrl);
                    }
                    catch (Exception ex)
                    {
                        if (CMy.DevEnv)
                            MBox("CmsItemClicked(): Clipboard.SetText() failed.\r\n" + ex.Message, "DEVENV");
                    }
                else AboutC.OpenLatestUrl();
            }
            else if (tmi == this.TsmiAbout)
            {
                ShowAbout();
            }
            else if (tmi == this.TsmiExit)
            {
                Close();
            }
            else if (tmi == this.TsmiDevEnv)
            {
                // Shift turns developer mode off and hides every item of the Exit submenu, this
                // one included.
                if (mfk == Keys.Shift)
                {
                    CMy.DevEnv = false;
                    foreach (ToolStripItem i in this.TsmiExit.DropDownItems) i.Visible = false;
                }
                else CMy.DevEnv = !this.TsmiDevEnv.Checked;
            }
            else if (tmi == this.TsmiResetSize)
            {
                // Restores the initial size; Shift also restores the initial column widths.
                this.Size = this.ThisSize;
                if (mfk == Keys.Shift)
                {
                    var lisc = this.LvProcess.Columns;
                    for (int i = 0; i < lisc.Count; i++)
                        lisc[i].Width = this.LvProcessCol[i];
                }
            }
            else if (tmi == this.TsmiQuerySearch)
                this.TsmiQuerySearch.Checked = !this.TsmiQuerySearch.Checked;
            else if (tmi == this.TsmiQueryUiState)
            {
                // Shows the raw WM_QUERYUISTATE result for this window.
                var ret = SendMessage(this.Handle, 0x0129, 0, 0);
                MBox(this, $"SendMessage(0x{this.Handle.ToString("X")}, WM_QUERYUISTATE, 0, 0)\r\n" +
                    $"ret 0x{ret:X}\r\n\r\n" +
                    "UISF_ACTIVE 0x4: A control should be drawn in the style used for active controls.\r\n" +
                    "UISF_HIDEACCEL 0x2: Keyboard accelerators are hidden.\r\n" +
                    "UISF_HIDEFOCUS 0x1: Focus indicators are hidden.", MBIcon.NoSound);
            }
            else if (tmi == this.TsmiHideFocusBorder)
            {
                // Passes HideFocus, or HideAccel with Shift, to Util.ChanegeUiState; a nonzero
                // error closes the menu and is shown.
                var access = mfk == Keys.Shift;
                var ui = access ? Util.EUISF.HideAccel : Util.EUISF.HideFocus;
                var err = Util.ChanegeUiState(this.Handle, Util.EUIS.Set, ui);
                if (err != 0)
                {
                    Cms.Close();
                    var mg = (access ? "アクセスキー" : "フォカス枠") + "表示を戻すのに失敗しました。\r\n" +
                        Util.sWin32Error(err);
                    MBox(this, mg);
                }
            }
            else if (tmi == this.TsmiRtLogReadOnly)
                this.RtLog.ReadOnly = !this.TsmiRtLogReadOnly.Checked;
            else if (CMy.DevEnv)
                MBox(this, $"Item not defined. Name {tmi.Name}, Text {tmi.Text}", "DEVENV");
        }
        /// <summary>
        /// One-shot flag read by CmsClosing to keep the menu open after a move.
        /// </summary>
        private bool KeepOpenMenu;
        #endregion
        #region Log
        /// <summary>
        /// Consecutive SendInput calls that inserted input but reported an error; reset on success
        /// and when nudging stops.
        /// </summary>
        private static int MouseRetry;
        /// <summary>
        /// Consecutive SendInput calls that inserted no input; reset on success.
        /// </summary>
        private static int MouseRetryB;
        /// <summary>
        /// Set once the developer log has shown the nudge settings.
        /// </summary>
        private static bool SendInputLog;
        #endregion Log
        #region メンバー
        /// <summary>
        /// The tray icon shows only with the tray option on, after a visible-window request, and
        /// without a pending Hidden request.
        /// </summary>
        private void SetNiAvertSleepVisible()
        {
            this.NiAvertSleep.Visible = this.CxNotifyIcon.Checked == true && ShowReqd == true && HideReq == false;
        }
        /// <summary>
        /// Each box change runs CxTpCheckedChanged, which adds or removes its page.
        /// </summary>
        private void ShowTabPageAll(bool show)
        {
            this.CxTpLog.Checked = show;
            this.CxTpProcess.Checked = show;
            this.CxTpTimer.Checked = show;
            this.CxTpHelp.Checked = show;
            this.CxTpStgs.Checked = show;
        }
        /// <summary>
        /// Version tooltip for the About buttons, with the build date in developer mode.
        /// </summary>
        private void SetTipBtAbout()
        {
            var sz2 = CMy.DevEnv ?
                "\r\nDEVENV Release, " + Dt(BuildDate.Date) : null;
            var s = "Version " + CMy.Version + sz2;
            this.TtGeneral.SetToolTip(this.BtAbout, s);
            Help?.TtGeneral.SetToolTip(Help.BtAbout, s);
        }
        /// <summary>
        /// Adds or removes the page belonging to the clicked box; pages always return to the order
        /// log, process, timer, settings, help.
        /// </summary>
        private void CxTpCheckedChanged(object sender, EventArgs e)
        {
            var mfk = ModifierKeys;
            var cx = (CheckBox)sender;
            var chk = cx.Checked;
            var tp = cx == this.CxTpLog ? this.TpLog :
                cx == this.CxTpProcess ? this.TpProcess : cx == this.CxTpTimer ? this.TpTimer :
                cx == this.CxTpStgs ? this.TpStgs : cx == this.CxTpHelp ? this.TpHelp : null;
            var tps = this.TcAvaertSleep.TabPages;
            string itr = null;
            if (chk == false)
            {
                if (tp == this.TpLog)
                {
                    // The log box moves onto a hidden panel so logging keeps working while the
                    // page is gone; its RTF is copied out and back so text and colours survive the
                    // move.
                    var rt = this.RtLog.Rtf;
                    this.TpLog.Controls.Remove(this.RtLog);
                    this.PnRtLog.Controls.Add(this.RtLog);
                    this.RtLog.Rtf = rt;
                }
                if (tps.Contains(tp)) tps.Remove(tp);
                string inact = null;
                if (tp != this.TpLog)
                {
                    if (tp == this.TpProcess)
                    {
                        if (this.CxProcess.Checked)
                            inact = $"「{this.CxProcess.Text}」解除";
                        // Hiding the process page turns process mode off, and hiding the timer
                        // page stops a running timer without logging the stop.
                        this.CxProcess.Checked = false;
                    }
                    else if (tp == this.TpTimer)
                    {
                        if (this.TimerRunning)
                        {
                            var no = NoLog;
                            NoLog = true;
                            BtTimerStartStopClick(this.BtTimerStartStop, null);
                            NoLog = no;
                            inact = "タイマー停止";
                        }
                    }
                }
                if (this.IgnoreEvent == false)
                {
                    itr = "ページ「" + tp.Text.Trim() + "」非表示" + (inact == null ? null : $"（{inact}）");
                    if (tp == this.TpStgs)
                    {
                        var tsmiHstg = this.TsmiShowStgs;
                        var msg = $"非表示にした「設定」を再度表示するには右クリックしてメニューの\r\n「{tsmiHstg.Text.Replace("&", "")}」を選択します。";
                        // Hiding the settings page by hand explains how to bring it back through
                        // the menu.
                        MBox(this, msg, MBIcon.NoSound);
                    }
                }
            }
            else
            {
                // Showing: a page already present is left alone; otherwise it is inserted after
                // whichever earlier pages are shown.
                if (tps.Contains(tp)) return;
                if (tp == this.TpLog)
                {
                    tps.Insert(0, tp);
                    var rt = this.RtLog.Rtf;
                    this.RtLog.Parent.Controls.Remove(this.RtLog);
                    tp.Controls.Add(this.RtLog);
                    this.RtLog.Rtf = rt;
                }
                else if (tp == this.TpProcess)
                    tps.Insert(tps.Contains(this.TpLog) ? 1 : 0, tp);
                else if (tp == this.TpTimer)
                {
                    var ix = 0;
                    if (tps.Contains(this.TpLog)) ix++;
                    if (tps.Contains(this.TpProcess)) ix++;
                    tps.Insert(ix, tp);
                }
                else if (tp == this.TpStgs)
                {
                    var s = 0;
                    for (; s < tps.Count; s++)
                        if (tps[s] == this.TpHelp) break;
                    if (s < tps.Count)
                        tps.Insert(s, tp);
                    else tps.Add(tp);
                }
                else if (tp == this.TpHelp)
                    tps.Add(this.TpHelp);
                itr = "ページ「" + tp.Text.Trim() + "」表示";
            }
            // With Shift the same value goes to every page once; the guard stops the nested
            // handler calls from spreading it again, and one summary line is logged.
            if (mfk == Keys.Shift && CxTpCheckedChangedAll == false)
            {
                CxTpCheckedChangedAll = true;
                var no = NoLog;
                NoLog = true;
                ShowTabPageAll(chk);
                NoLog = no;
                CxTpCheckedChangedAll = false;
                itr = chk ? "全ページ表示" : "全ページ非表示";
            }
            if (CxTpCheckedChangedAll == false && itr != null) Log(itr);
            if (this.IgnoreEvent == false) SetMinimumSize();
        }
        private void CmsClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The menu stays open only for the close that follows a move.
            e.Cancel = this.KeepOpenMenu;
            this.KeepOpenMenu = false;
        }
        /// <summary>
        /// Passes suspend and resume on to AboutC.
        /// </summary>
        private void OnSuspendResume(bool suspend)
        {
            AboutC.SuspendResume(suspend);
        }
        private void CxMouseInputCheckedChanged(object sender, EventArgs e)
        {
            SetTipCxDisplay();
            if (this.IgnoreEvent == false) TmMouseInputStartStop();
        }
        private void SetTipCxDisplay()
        {
            this.TtGeneral.SetToolTip(this.CxDisplay,
                this.CxMouseInput.CheckState == CheckState.Unchecked ? null : "マウス入力併用");
        }
        private void TmMouseInputStartStop()
        {
            // Nudging runs when mouse input is not unchecked and display is kept on, manually or
            // by a process; stopping resets the error retry count.
            var on = this.CxMouseInput.CheckState != CheckState.Unchecked && (this.CxDisplay.Checked || ProcDsp);
            if (on == false) MouseRetry = 0;
            this.TmMouseInput.Enabled = on;
        }
        /// <summary>
        /// Sends one zero-distance relative mouse move per tick.
        /// </summary>
        private void TmMouseInputTick(object sender, EventArgs e)
        {
            const int CIntvlFail = 1800;
            const int CMaxFail = 5;
            string IntvlS(int v) => $"{v * .001f:0.#} 秒";
            string s;
            if (CMy.DevEnv && SendInputLog == false)
            {
                s = "SendInput(): 周期 " + IntvlS(this.TmMouseInput.Interval) +
                    "、再試行周期 " + IntvlS(CIntvlFail) +
                    "、" + string.Format("エラー最大再試行数 {0}", CMaxFail);
                Log(s, ELog.Develop);
                SendInputLog = true;
            }
            string s2 = null;
            // A relative move of 0,0 counts as input without moving the pointer.
            var inp = new INPUT { type = (uint)INPUTTYPE.INPUT_MOUSE, };
            inp.U.mi = new MOUSEINPUT { dwFlags = (uint)MOUSEEVENTF.MOVE, dwExtraInfo = IntPtr.Zero, dx = 0, dy = 0, mouseData = 0, time = 0 };
#pragma warning disable CS0618
            var mov = SendInput(1, ref inp, Marshal.SizeOf(typeof(INPUT)));
#pragma warning restore
            int lst = Marshal.GetLastWin32Error();
            // Success puts the normal interval back and resets both counters.
            if (mov == 1 && lst == 0)
            {
                if (this.TmMouseInput.Interval != Stgs.MouseInterval)
                    this.TmMouseInput.Interval = Stgs.MouseInterval;
                MouseRetry = MouseRetryB = 0;
                return;
            }
            int rt;
            // No input inserted counts as blocked; it is retried every 1.8 seconds without limit.
            if (mov == 0)
            {
                MouseRetryB++;
                s = "マウス入力ブロック";
                rt = MouseRetryB;
            }
            else
            {
                // Input inserted but with an error code: the sixth such failure in a row switches
                // mouse input off and logs an error; unchecking the box also stops the timer
                // through its handler.
                if (MouseRetry >= CMaxFail)
                {
                    this.CxMouseInput.CheckState = CheckState.Unchecked;
                    Log("マウス入力が連続して失敗したため「" + this.CxMouseInput.Text + "」を強制的に無効に設定", ELog.Error);
                    return;
                }
                MouseRetry++;
                s = "マウス入力失敗";
                rt = MouseRetry;
                s2 = Util.sWin32Error(lst).Replace("\r\n", " ").Replace("\n", " ");
            }
            // Any failure switches to the 1.8-second retry interval; the count is shown from the
            // second attempt on.
            if (this.TmMouseInput.Interval != CIntvlFail)
                this.TmMouseInput.Interval = CIntvlFail;
            s += "、" + IntvlS(CIntvlFail) + "後に再試行";
            if (rt != 1) s += string.Format(" {0}", rt);
            if (s2 != null) s += "。" + s2;
            // Indeterminate logs only errors, so retry notices are dropped.
            if (this.CxMouseInput.CheckState == CheckState.Indeterminate) return;
            Log(s, ELog.Info);
        }
        #endregion メンバー
        #region Windows フォーム デザイナー
        private IContainer components;
        private RichTextBox RtLog;
        private Button BtAbout;
        private CheckBox CxSystem;
        private CheckBox CxDisplay;
        private Button BtHide;
        private TabControl TcAvaertSleep;
        private TabPage TpLog;
        private TabPage TpHelp;
        private RichTextBox RtHelp;
        private TabPage TpTimer;
        /// <summary>
        /// Its Tag also serves as the timer-running flag.
        /// </summary>
        private Button BtTimerStartStop;
        private Label LaTimer;
        private TextBox TbTimer;
        private CheckBox CxTimerExit;
        private Label LaTmDesc;
        private DateTimePicker DtpTimer;
        private Button BtHour;
        private Button BtSec;
        private Button BtMin;
        private Panel PnTimer;
        private Button BtDay;
        /// <summary>
        /// Countdown tick; UpdateTimerStateAndRemain sets each interval.
        /// </summary>
        private System.Windows.Forms.Timer TmTimer;
        private Label LaTimerT;
        private Panel PnTimerR;
        private Label LaTimerPL;
        private Label LaTimerPU;
        private TabPage TpStgs;
        private CheckBox CxSave;
        private CheckBox CxTitleState;
        private CheckBox CxRestoreTp;
        private CheckBox CxRestoreBounds;
        private ToolTip TtGeneral;
        private CheckBox CxRestoreTimerDate;
        private CheckBox CxAnim;
        private CheckBox CxNotifyIcon;
        /// <summary>
        /// Tray icon; shows the state icon and tooltip and shares the window's menu.
        /// </summary>
        private NotifyIcon NiAvertSleep;
        private CheckBox CxIconValue;
        private CheckBox CxIconState;
        private Panel PnStgsBottom;
        /// <summary>
        /// Menu shared by the window, the log and help boxes and the tray icon.
        /// </summary>
        private ContextMenuStrip Cms;
        private ToolStripMenuItem TsmiHelp;
        private ToolStripMenuItem TsmiExit;
        private ToolStripMenuItem TsmiSystem;
        private ToolStripMenuItem TsmiTimer;
        private CheckBox CxShowLog;
        private CheckBox CxTipTimer;
        private ToolStripMenuItem TsmiDisplay;
        private ToolStripMenuItem TsmiTimerExit;
        private ToolStripSeparator Tss00;
        private TabPage TpProcess;
        private Panel PnProcL;
        private Label LaProcArg;
        private TextBox TbProcArg;
        /// <summary>
        /// Rows hold their CProcItem in Tag; a checked row is ON, and one row at a time can be
        /// selected.
        /// </summary>
        private ListView LvProcess;
        private ColumnHeader ChName;
        private ColumnHeader ChTgt;
        private ColumnHeader ChArg;
        private ColumnHeader ChPath;
        private Panel PnProcU;
        private Label LaProcAdd;
        private Button BtProcRemove;
        /// <summary>
        /// Add-process drop-down filled by UpdateCmbProcess.
        /// </summary>
        private ComboBox CmbProcess;
        private CheckBox CxProcess;
        private Label LaProcOn;
        /// <summary>
        /// Items are indexed by EProcArg values, so their order has to match that enum.
        /// </summary>
        private ComboBox CmbProcArg;
        private Panel PnSystem;
        private Panel PnDisplay;
        private ToolStripMenuItem TsmiProcess;
        /// <summary>
        /// Items are indexed by EProcTgt values, so their order has to match that enum.
        /// </summary>
        private ComboBox CmbProcTgt;
        private Label LaProcTgt;
        /// <summary>
        /// Process poll timer, 3000 ms until a saved or chosen interval replaces it.
        /// </summary>
        private System.Windows.Forms.Timer TmProcess;
        private ToolStripMenuItem TsmiLogCopy;
        private ToolStripMenuItem TsmiLogClear;
        private ToolStripMenuItem TsmiProcAbbr;
        private ToolStripMenuItem TsmiProcExp;
        private ToolStripMenuItem TsmiProcInterval;
        private ToolStripMenuItem TsmiHelpCopy;
        private ToolStripSeparator Tss01;
        private ToolStripMenuItem TsmiOpenHelp;
        private ToolStripMenuItem TsmiAbout;
        private ToolStripMenuItem TsmiDevEnv;
        private CheckBox CxShowButton;
        private CheckBox CxTpHelp;
        private CheckBox CxTpTimer;
        private CheckBox CxTpProcess;
        private CheckBox CxRestoreMan;
        private ToolStripMenuItem TsmiQuerySearch;
        private ToolStripMenuItem TsmiProcUp;
        private ToolStripMenuItem TsmiProcDown;
        private ToolStripMenuItem TsmiResetSize;
        private ToolStripMenuItem TsmiHideFocusBorder;
        private ToolStripMenuItem TsmiRtLogReadOnly;
        private ToolStripMenuItem TsmiQueryUiState;
        private CheckBox CxMouseInput;
        /// <summary>
        /// Mouse nudge timer; 50000 ms unless saved settings give another interval.
        /// </summary>
        private System.Windows.Forms.Timer TmMouseInput;
        private ToolStripMenuItem TsmiOpenLatest;
        private Panel PnStgsSep0;
        private Panel PnStgsSep1;
        private Panel PnStgsSep2;
        private CheckBox CxTpStgs;
        private ToolStripMenuItem TsmiShowStgs;
        private ToolStripSeparator TssStgs;
        private CheckBox CxTpLog;
        private CheckBox CxSavePrev;
        private CheckBox CxTpLogLog;
        /// <summary>
        /// Hidden holder for the log box while the log page is removed.
        /// </summary>
        private Panel PnRtLog;
        /// <summary>
        /// Disposes the components container, which owns the timers, tooltip, tray icon and menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds every control with its texts, defaults and event wiring; the form starts at
        /// opacity 0 until Shown sets it to 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.RtLog = new RichTextBox();
            this.Cms = new ContextMenuStrip(this.components);
            this.TsmiShowStgs = new ToolStripMenuItem();
            this.TssStgs = new ToolStripSeparator();
            this.TsmiSystem = new ToolStripMenuItem();
            this.TsmiDisplay = new ToolStripMenuItem();
            this.TsmiProcess = new ToolStripMenuItem();
            this.TsmiTimer = new ToolStripMenuItem();
            this.TsmiTimerExit = new ToolStripMenuItem();
            this.Tss00 = new ToolStripSeparator();
            this.TsmiLogCopy = new ToolStripMenuItem();
            this.TsmiLogClear = new ToolStripMenuItem();
            this.TsmiProcUp = new ToolStripMenuItem();
            this.TsmiProcDown = new ToolStripMenuItem();
            this.TsmiProcAbbr = new ToolStripMenuItem();
            this.TsmiProcExp = new ToolStripMenuItem();
            this.TsmiProcInterval = new ToolStripMenuItem();
            this.TsmiHelpCopy = new ToolStripMenuItem();
            this.TsmiResetSize = new ToolStripMenuItem();
            this.Tss01 = new ToolStripSeparator();
            this.TsmiHelp = new ToolStripMenuItem();
            this.TsmiOpenHelp = new ToolStripMenuItem();
            this.TsmiAbout = new ToolStripMenuItem();
            this.TsmiOpenLatest = new ToolStripMenuItem();
            this.TsmiExit = new ToolStripMenuItem();
            this.TsmiDevEnv = new ToolStripMenuItem();
            this.TsmiQuerySearch = new ToolStripMenuItem();
            this.TsmiQueryUiState = new ToolStripMenuItem();
            this.TsmiHideFocusBorder = new ToolStripMenuItem();
            this.TsmiRtLogReadOnly = new ToolStripMenuItem();
            this.BtAbout = new Button();
            this.CxSystem = new CheckBox();
            this.CxDisplay = new CheckBox();
            this.BtHide = new Button();
            this.TcAvaertSleep = new TabControl();
            this.TpLog = new TabPage();
            this.TpProcess = new TabPage();
            this.LvProcess = new ListView();
            this.ChName = new ColumnHeader();
            this.ChTgt = new ColumnHeader();
            this.ChArg = new ColumnHeader();
            this.ChPath = new ColumnHeader();
            this.PnProcL = new Panel();
            this.CmbProcTgt = new ComboBox();
            this.LaProcTgt = new Label();
            this.CmbProcArg = new ComboBox();
            this.BtProcRemove = new Button();
            this.LaProcArg = new Label();
            this.TbProcArg = new TextBox();
            this.PnProcU = new Panel();
            this.LaProcOn = new Label();
            this.LaProcAdd = new Label();
            this.CmbProcess = new ComboBox();
            this.CxProcess = new CheckBox();
            this.TpTimer = new TabPage();
            this.LaTimerT = new Label();
            this.PnTimer = new Panel();
            this.BtDay = new Button();
            this.TbTimer = new TextBox();
            this.BtSec = new Button();
            this.LaTimer = new Label();
            this.BtMin = new Button();
            this.BtHour = new Button();
            this.DtpTimer = new DateTimePicker();
            this.LaTmDesc = new Label();
            this.CxTimerExit = new CheckBox();
            this.BtTimerStartStop = new Button();
            this.TpStgs = new TabPage();
            this.CxTpLogLog = new CheckBox();
            this.CxSavePrev = new CheckBox();
            this.CxTpLog = new CheckBox();
            this.CxTpStgs = new CheckBox();
            this.PnStgsSep2 = new Panel();
            this.PnStgsSep1 = new Panel();
            this.PnStgsSep0 = new Panel();
            this.CxMouseInput = new CheckBox();
            this.CxRestoreMan = new CheckBox();
            this.CxTpHelp = new CheckBox();
            this.CxTpTimer = new CheckBox();
            this.CxTpProcess = new CheckBox();
            this.CxShowButton = new CheckBox();
            this.CxTipTimer = new CheckBox();
            this.CxShowLog = new CheckBox();
            this.PnStgsBottom = new Panel();
            this.CxIconValue = new CheckBox();
            this.CxIconState = new CheckBox();
            this.CxNotifyIcon = new CheckBox();
            this.CxAnim = new CheckBox();
            this.CxRestoreTimerDate = new CheckBox();
            this.CxRestoreTp = new CheckBox();
            this.CxRestoreBounds = new CheckBox();
            this.CxTitleState = new CheckBox();
            this.CxSave = new CheckBox();
            this.TpHelp = new TabPage();
            this.RtHelp = new RichTextBox();
            this.TmTimer = new System.Windows.Forms.Timer(this.components);
            this.PnTimerR = new Panel();
            this.LaTimerPL = new Label();
            this.LaTimerPU = new Label();
            this.TtGeneral = new ToolTip(this.components);
            this.NiAvertSleep = new NotifyIcon(this.components);
            this.PnSystem = new Panel();
            this.PnDisplay = new Panel();
            this.TmProcess = new System.Windows.Forms.Timer(this.components);
            this.TmMouseInput = new System.Windows.Forms.Timer(this.components);
            this.PnRtLog = new Panel();
            this.Cms.SuspendLayout();
            this.TcAvaertSleep.SuspendLayout();
            this.TpLog.SuspendLayout();
            this.TpProcess.SuspendLayout();
            this.PnProcL.SuspendLayout();
            this.PnProcU.SuspendLayout();
            this.TpTimer.SuspendLayout();
            this.PnTimer.SuspendLayout();
            this.TpStgs.SuspendLayout();
            this.TpHelp.SuspendLayout();
            this.PnTimerR.SuspendLayout();
            this.PnSystem.SuspendLayout();
            this.PnDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // RtLog
            // 
            this.RtLog.BorderStyle = BorderStyle.None;
            this.RtLog.ContextMenuStrip = this.Cms;
            this.RtLog.Dock = DockStyle.Fill;
            this.RtLog.Location = new Point(3, 3);
            this.RtLog.Margin = new Padding(3, 8, 3, 3);
            this.RtLog.Name = "RtLog";
            this.RtLog.ReadOnly = true;
            this.RtLog.Size = new Size(493, 254);
            this.RtLog.TabIndex = 0;
            this.RtLog.Text = "";
            this.RtLog.WordWrap = false;
            // 
            // Cms
            // 
            this.Cms.Items.AddRange(new ToolStripItem[] {
            this.TsmiShowStgs,
            this.TssStgs,
            this.TsmiSystem,
            this.TsmiDisplay,
            this.TsmiProcess,
            this.TsmiTimer,
            this.TsmiTimerExit,
            this.Tss00,
            this.TsmiLogCopy,
            this.TsmiLogClear,
            this.TsmiProcUp,
            this.TsmiProcDown,
            this.TsmiProcAbbr,
            this.TsmiProcExp,
            this.TsmiProcInterval,
            this.TsmiHelpCopy,
            this.TsmiResetSize,
            this.Tss01,
            this.TsmiHelp,
            this.TsmiExit});
            this.Cms.Name = "Cms";
            this.Cms.ShowCheckMargin = true;
            this.Cms.ShowImageMargin = false;
            this.Cms.Size = new Size(210, 396);
            this.Cms.Closing += new ToolStripDropDownClosingEventHandler(this.CmsClosing);
            this.Cms.Opening += new CancelEventHandler(this.CmsOpening);
            this.Cms.ItemClicked += new ToolStripItemClickedEventHandler(this.CmsItemClicked);
            // 
            // TsmiShowStgs
            // 
            this.TsmiShowStgs.Name = "TsmiShowStgs";
            this.TsmiShowStgs.Size = new Size(209, 22);
            this.TsmiShowStgs.Text = "「設定」ページを表示する (&F)";
            this.TsmiShowStgs.ToolTipText = "Shift+ で全ページを表示";
            this.TsmiShowStgs.Visible = false;
            // 
            // TssStgs
            // 
            this.TssStgs.Name = "TssStgs";
            this.TssStgs.Size = new Size(206, 6);
            this.TssStgs.Visible = false;
            // 
            // TsmiSystem
            // 
            this.TsmiSystem.Name = "TsmiSystem";
            this.TsmiSystem.Size = new Size(209, 22);
            this.TsmiSystem.Text = "システム使用中 (&S)";
            this.TsmiSystem.ToolTipText = "Shift+ で切替て両方を同じにする";
            // 
            // TsmiDisplay
            // 
            this.TsmiDisplay.Name = "TsmiDisplay";
            this.TsmiDisplay.Size = new Size(209, 22);
            this.TsmiDisplay.Text = "ディスプレー使用中 (&D)";
            this.TsmiDisplay.ToolTipText = "Shift+ で切替て両方を同じにする";
            // 
            // TsmiProcess
            // 
            this.TsmiProcess.Name = "TsmiProcess";
            this.TsmiProcess.Size = new Size(209, 22);
            this.TsmiProcess.Text = "プロセスでの使用中設定 (&P)";
            // 
            // TsmiTimer
            // 
            this.TsmiTimer.Name = "TsmiTimer";
            this.TsmiTimer.Size = new Size(209, 22);
            this.TsmiTimer.Text = "タイマーを停止する (&T)";
            // 
            // TsmiTimerExit
            // 
            this.TsmiTimerExit.Name = "TsmiTimerExit";
            this.TsmiTimerExit.Size = new Size(209, 22);
            this.TsmiTimerExit.Text = "時間後終了する (&E)";
            // 
            // Tss00
            // 
            this.Tss00.Name = "Tss00";
            this.Tss00.Size = new Size(206, 6);
            // 
            // TsmiLogCopy
            // 
            this.TsmiLogCopy.Name = "TsmiLogCopy";
            this.TsmiLogCopy.Size = new Size(209, 22);
            this.TsmiLogCopy.Text = "記録をコピーする (&C)";
            this.TsmiLogCopy.ToolTipText = "クリップボードにコピー\r\nShift+ で RTF をコピー\r\n他に Ctrl+C で部分コピーも可";
            this.TsmiLogCopy.Visible = false;
            // 
            // TsmiLogClear
            // 
            this.TsmiLogClear.Name = "TsmiLogClear";
            this.TsmiLogClear.Size = new Size(209, 22);
            this.TsmiLogClear.Text = "記録を消去する (&K)";
            this.TsmiLogClear.Visible = false;
            // 
            // TsmiProcUp
            // 
            this.TsmiProcUp.Name = "TsmiProcUp";
            this.TsmiProcUp.Size = new Size(209, 22);
            this.TsmiProcUp.Text = "上へ (&U)";
            this.TsmiProcUp.Visible = false;
            // 
            // TsmiProcDown
            // 
            this.TsmiProcDown.Name = "TsmiProcDown";
            this.TsmiProcDown.Size = new Size(209, 22);
            this.TsmiProcDown.Text = "下へ (&W)";
            this.TsmiProcDown.Visible = false;
            // 
            // TsmiProcAbbr
            // 
            this.TsmiProcAbbr.Name = "TsmiProcAbbr";
            this.TsmiProcAbbr.Size = new Size(209, 22);
            this.TsmiProcAbbr.Text = "省略形で表示する (&A)";
            this.TsmiProcAbbr.Visible = false;
            // 
            // TsmiProcExp
            // 
            this.TsmiProcExp.Name = "TsmiProcExp";
            this.TsmiProcExp.Size = new Size(209, 22);
            this.TsmiProcExp.Text = "プロセス範囲を拡張する (&N)";
            this.TsmiProcExp.ToolTipText = "アクセスが制限されたプロセスも含める";
            this.TsmiProcExp.Visible = false;
            // 
            // TsmiProcInterval
            // 
            this.TsmiProcInterval.Name = "TsmiProcInterval";
            this.TsmiProcInterval.Size = new Size(209, 22);
            this.TsmiProcInterval.Text = "巡回周期 (&I)";
            this.TsmiProcInterval.Visible = false;
            this.TsmiProcInterval.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.TsmiProcIntervalDropDownItemClicked);
            // 
            // TsmiHelpCopy
            // 
            this.TsmiHelpCopy.Name = "TsmiHelpCopy";
            this.TsmiHelpCopy.Size = new Size(209, 22);
            this.TsmiHelpCopy.Text = "説明をコピーする (&M)";
            this.TsmiHelpCopy.ToolTipText = "クリップボードにコピー\r\nShift+ で RTF をコピー";
            this.TsmiHelpCopy.Visible = false;
            // 
            // TsmiResetSize
            // 
            this.TsmiResetSize.Name = "TsmiResetSize";
            this.TsmiResetSize.Size = new Size(209, 22);
            this.TsmiResetSize.Text = "サイズをリセットする (&Z)";
            // 
            // Tss01
            // 
            this.Tss01.Name = "Tss01";
            this.Tss01.Size = new Size(206, 6);
            this.Tss01.Visible = false;
            // 
            // TsmiHelp
            // 
            this.TsmiHelp.DropDownItems.AddRange(new ToolStripItem[] {
            this.TsmiOpenHelp,
            this.TsmiAbout,
            this.TsmiOpenLatest});
            this.TsmiHelp.Name = "TsmiHelp";
            this.TsmiHelp.Size = new Size(209, 22);
            this.TsmiHelp.Text = "ヘルプ (&H)";
            this.TsmiHelp.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.CmsItemClicked);
            // 
            // TsmiOpenHelp
            // 
            this.TsmiOpenHelp.Name = "TsmiOpenHelp";
            this.TsmiOpenHelp.Size = new Size(208, 22);
            this.TsmiOpenHelp.Text = "説明書を開く (&H)";
            // 
            // TsmiAbout
            // 
            this.TsmiAbout.Name = "TsmiAbout";
            this.TsmiAbout.Size = new Size(208, 22);
            this.TsmiAbout.Text = "このアプリについて (&A)";
            // 
            // TsmiOpenLatest
            // 
            this.TsmiOpenLatest.Name = "TsmiOpenLatest";
            this.TsmiOpenLatest.Size = new Size(208, 22);
            this.TsmiOpenLatest.Text = "アプリ最新情報 WEB へ (&N)";
            // 
            // TsmiExit
            // 
            this.TsmiExit.DropDownItems.AddRange(new ToolStripItem[] {
            this.TsmiDevEnv,
            this.TsmiQuerySearch,
            this.TsmiQueryUiState,
            this.TsmiHideFocusBorder,
            this.TsmiRtLogReadOnly});
            this.TsmiExit.Name = "TsmiExit";
            this.TsmiExit.Size = new Size(209, 22);
            this.TsmiExit.Text = "終了 (&X)";
            this.TsmiExit.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.CmsItemClicked);
            // 
            // TsmiDevEnv
            // 
            this.TsmiDevEnv.Name = "TsmiDevEnv";
            this.TsmiDevEnv.Size = new Size(185, 22);
            this.TsmiDevEnv.Text = "DevEnv (&D)";
            this.TsmiDevEnv.ToolTipText = "Shift+ で解除してメニューも非表示";
            // 
            // TsmiQuerySearch
            // 
            this.TsmiQuerySearch.Checked = true;
            this.TsmiQuerySearch.CheckState = CheckState.Checked;
            this.TsmiQuerySearch.Name = "TsmiQuerySearch";
            this.TsmiQuerySearch.Size = new Size(185, 22);
            this.TsmiQuerySearch.Text = "QuerySearch (&Q)";
            // 
            // TsmiQueryUiState
            // 
            this.TsmiQueryUiState.Name = "TsmiQueryUiState";
            this.TsmiQueryUiState.Size = new Size(185, 22);
            this.TsmiQueryUiState.Text = "QueryUiState (&U)";
            // 
            // TsmiHideFocusBorder
            // 
            this.TsmiHideFocusBorder.Name = "TsmiHideFocusBorder";
            this.TsmiHideFocusBorder.Size = new Size(185, 22);
            this.TsmiHideFocusBorder.Text = "HideFocusBorder (&H)";
            this.TsmiHideFocusBorder.ToolTipText = "Shift+ でアクセスキー表示";
            // 
            // TsmiRtLogReadOnly
            // 
            this.TsmiRtLogReadOnly.Name = "TsmiRtLogReadOnly";
            this.TsmiRtLogReadOnly.Size = new Size(185, 22);
            this.TsmiRtLogReadOnly.Text = "RtLog.ReadOnly (&R)";
            // 
            // BtAbout
            // 
            this.BtAbout.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtAbout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtAbout.Location = new Point(433, 6);
            this.BtAbout.Name = "BtAbout";
            this.BtAbout.Size = new Size(70, 25);
            this.BtAbout.TabIndex = 2;
            this.BtAbout.Text = "アプリ情報";
            this.BtAbout.UseVisualStyleBackColor = true;
            this.BtAbout.Click += new EventHandler(this.BtAboutClick);
            // 
            // CxSystem
            // 
            this.CxSystem.AutoSize = true;
            this.CxSystem.Location = new Point(6, 5);
            this.CxSystem.Margin = new Padding(3, 3, 0, 3);
            this.CxSystem.Name = "CxSystem";
            this.CxSystem.Size = new Size(99, 19);
            this.CxSystem.TabIndex = 0;
            this.CxSystem.Text = "システム使用中";
            this.CxSystem.UseVisualStyleBackColor = true;
            this.CxSystem.CheckedChanged += new EventHandler(this.CxSystemDisplayCheckedChanged);
            // 
            // CxDisplay
            // 
            this.CxDisplay.AutoSize = true;
            this.CxDisplay.Location = new Point(6, 3);
            this.CxDisplay.Margin = new Padding(3, 3, 0, 3);
            this.CxDisplay.Name = "CxDisplay";
            this.CxDisplay.Size = new Size(113, 19);
            this.CxDisplay.TabIndex = 0;
            this.CxDisplay.Text = "ディスプレー使用中";
            this.CxDisplay.UseVisualStyleBackColor = true;
            this.CxDisplay.CheckedChanged += new EventHandler(this.CxSystemDisplayCheckedChanged);
            // 
            // BtHide
            // 
            this.BtHide.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtHide.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtHide.Location = new Point(433, 37);
            this.BtHide.Name = "BtHide";
            this.BtHide.Size = new Size(70, 25);
            this.BtHide.TabIndex = 3;
            this.BtHide.Text = "非表示";
            this.BtHide.UseVisualStyleBackColor = true;
            this.BtHide.Visible = false;
            this.BtHide.Click += new EventHandler(this.BtHideClick);
            // 
            // TcAvaertSleep
            // 
            this.TcAvaertSleep.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.TcAvaertSleep.Controls.Add(this.TpLog);
            this.TcAvaertSleep.Controls.Add(this.TpProcess);
            this.TcAvaertSleep.Controls.Add(this.TpTimer);
            this.TcAvaertSleep.Controls.Add(this.TpStgs);
            this.TcAvaertSleep.Controls.Add(this.TpHelp);
            this.TcAvaertSleep.ItemSize = new Size(68, 20);
            this.TcAvaertSleep.Location = new Point(0, 64);
            this.TcAvaertSleep.Name = "TcAvaertSleep";
            this.TcAvaertSleep.SelectedIndex = 0;
            this.TcAvaertSleep.Size = new Size(507, 288);
            this.TcAvaertSleep.SizeMode = TabSizeMode.Fixed;
            this.TcAvaertSleep.TabIndex = 4;
            this.TcAvaertSleep.SelectedIndexChanged += new EventHandler(this.TcAvaertSleepSelectedIndexChanged);
            // 
            // TpLog
            // 
            this.TpLog.Controls.Add(this.RtLog);
            this.TpLog.Location = new Point(4, 24);
            this.TpLog.Name = "TpLog";
            this.TpLog.Padding = new Padding(3);
            this.TpLog.Size = new Size(499, 260);
            this.TpLog.TabIndex = 0;
            this.TpLog.Text = "記録";
            this.TpLog.UseVisualStyleBackColor = true;
            // 
            // TpProcess
            // 
            this.TpProcess.Controls.Add(this.LvProcess);
            this.TpProcess.Controls.Add(this.PnProcL);
            this.TpProcess.Controls.Add(this.PnProcU);
            this.TpProcess.Location = new Point(4, 24);
            this.TpProcess.Name = "TpProcess";
            this.TpProcess.Padding = new Padding(5);
            this.TpProcess.Size = new Size(499, 260);
            this.TpProcess.TabIndex = 4;
            this.TpProcess.Text = "\u3000プロセス";
            this.TpProcess.UseVisualStyleBackColor = true;
            // 
            // LvProcess
            // 
            this.LvProcess.CheckBoxes = true;
            this.LvProcess.Columns.AddRange(new ColumnHeader[] {
            this.ChName,
            this.ChTgt,
            this.ChArg,
            this.ChPath});
            this.LvProcess.Dock = DockStyle.Fill;
            this.LvProcess.FullRowSelect = true;
            this.LvProcess.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.LvProcess.HideSelection = false;
            this.LvProcess.LabelWrap = false;
            this.LvProcess.Location = new Point(5, 68);
            this.LvProcess.MultiSelect = false;
            this.LvProcess.Name = "LvProcess";
            this.LvProcess.ShowItemToolTips = true;
            this.LvProcess.Size = new Size(489, 154);
            this.LvProcess.TabIndex = 2;
            this.LvProcess.UseCompatibleStateImageBehavior = false;
            this.LvProcess.View = View.Details;
            this.LvProcess.ItemChecked += new ItemCheckedEventHandler(this.LvProcessItemChecked);
            this.LvProcess.SelectedIndexChanged += new EventHandler(this.LvProcessSelectedIndexChanged);
            // 
            // ChName
            // 
            this.ChName.Text = "ON プロセス名";
            this.ChName.Width = 100;
            // 
            // ChTgt
            // 
            this.ChTgt.Text = "対象 ";
            this.ChTgt.Width = 65;
            // 
            // ChArg
            // 
            this.ChArg.Text = "引数";
            this.ChArg.Width = 70;
            // 
            // ChPath
            // 
            this.ChPath.Text = "パス";
            this.ChPath.Width = 300;
            // 
            // PnProcL
            // 
            this.PnProcL.Controls.Add(this.CmbProcTgt);
            this.PnProcL.Controls.Add(this.LaProcTgt);
            this.PnProcL.Controls.Add(this.CmbProcArg);
            this.PnProcL.Controls.Add(this.BtProcRemove);
            this.PnProcL.Controls.Add(this.LaProcArg);
            this.PnProcL.Controls.Add(this.TbProcArg);
            this.PnProcL.Dock = DockStyle.Bottom;
            this.PnProcL.Location = new Point(5, 222);
            this.PnProcL.Name = "PnProcL";
            this.PnProcL.Size = new Size(489, 33);
            this.PnProcL.TabIndex = 0;
            // 
            // CmbProcTgt
            // 
            this.CmbProcTgt.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbProcTgt.Enabled = false;
            this.CmbProcTgt.FormattingEnabled = true;
            this.CmbProcTgt.Items.AddRange(new object[] {
            "両方",
            "システム",
            "ディスプレー"});
            this.CmbProcTgt.Location = new Point(107, 8);
            this.CmbProcTgt.Margin = new Padding(0, 3, 3, 3);
            this.CmbProcTgt.Name = "CmbProcTgt";
            this.CmbProcTgt.Size = new Size(78, 23);
            this.CmbProcTgt.TabIndex = 2;
            this.CmbProcTgt.SelectedIndexChanged += new EventHandler(this.ProcItemValueChanged);
            // 
            // LaProcTgt
            // 
            this.LaProcTgt.AutoSize = true;
            this.LaProcTgt.Enabled = false;
            this.LaProcTgt.Location = new Point(76, 11);
            this.LaProcTgt.Margin = new Padding(3, 0, 0, 0);
            this.LaProcTgt.Name = "LaProcTgt";
            this.LaProcTgt.Size = new Size(31, 15);
            this.LaProcTgt.TabIndex = 1;
            this.LaProcTgt.Text = "対象";
            // 
            // CmbProcArg
            // 
            this.CmbProcArg.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbProcArg.Enabled = false;
            this.CmbProcArg.FormattingEnabled = true;
            this.CmbProcArg.Items.AddRange(new object[] {
            "無条件",
            "指定値",
            "正規表現"});
            this.CmbProcArg.Location = new Point(222, 8);
            this.CmbProcArg.Margin = new Padding(0, 3, 3, 3);
            this.CmbProcArg.Name = "CmbProcArg";
            this.CmbProcArg.Size = new Size(78, 23);
            this.CmbProcArg.TabIndex = 4;
            this.CmbProcArg.SelectedIndexChanged += new EventHandler(this.ProcItemValueChanged);
            // 
            // BtProcRemove
            // 
            this.BtProcRemove.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtProcRemove.Enabled = false;
            this.BtProcRemove.Location = new Point(0, 6);
            this.BtProcRemove.Name = "BtProcRemove";
            this.BtProcRemove.Size = new Size(70, 25);
            this.BtProcRemove.TabIndex = 0;
            this.BtProcRemove.Text = "削除";
            this.BtProcRemove.UseVisualStyleBackColor = true;
            this.BtProcRemove.Click += new EventHandler(this.BtProcRemoveClick);
            // 
            // LaProcArg
            // 
            this.LaProcArg.AutoSize = true;
            this.LaProcArg.Enabled = false;
            this.LaProcArg.Location = new Point(191, 11);
            this.LaProcArg.Margin = new Padding(3, 0, 0, 0);
            this.LaProcArg.Name = "LaProcArg";
            this.LaProcArg.Size = new Size(31, 15);
            this.LaProcArg.TabIndex = 3;
            this.LaProcArg.Text = "引数";
            // 
            // TbProcArg
            // 
            this.TbProcArg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TbProcArg.Enabled = false;
            this.TbProcArg.Location = new Point(304, 8);
            this.TbProcArg.Margin = new Padding(1, 3, 3, 3);
            this.TbProcArg.Name = "TbProcArg";
            this.TbProcArg.Size = new Size(184, 23);
            this.TbProcArg.TabIndex = 5;
            this.TbProcArg.TextChanged += new EventHandler(this.ProcItemValueChanged);
            // 
            // PnProcU
            // 
            this.PnProcU.Controls.Add(this.LaProcOn);
            this.PnProcU.Controls.Add(this.LaProcAdd);
            this.PnProcU.Controls.Add(this.CmbProcess);
            this.PnProcU.Controls.Add(this.CxProcess);
            this.PnProcU.Dock = DockStyle.Top;
            this.PnProcU.Location = new Point(5, 5);
            this.PnProcU.Name = "PnProcU";
            this.PnProcU.Size = new Size(489, 63);
            this.PnProcU.TabIndex = 1;
            // 
            // LaProcOn
            // 
            this.LaProcOn.BackColor = Color.Transparent;
            this.LaProcOn.Location = new Point(218, 5);
            this.LaProcOn.Name = "LaProcOn";
            this.LaProcOn.Size = new Size(48, 20);
            this.LaProcOn.TabIndex = 0;
            this.LaProcOn.Text = "ON 0";
            this.LaProcOn.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // LaProcAdd
            // 
            this.LaProcAdd.AutoSize = true;
            this.LaProcAdd.Location = new Point(0, 36);
            this.LaProcAdd.Margin = new Padding(0);
            this.LaProcAdd.Name = "LaProcAdd";
            this.LaProcAdd.Size = new Size(31, 15);
            this.LaProcAdd.TabIndex = 2;
            this.LaProcAdd.Text = "追加";
            // 
            // CmbProcess
            // 
            this.CmbProcess.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.CmbProcess.DropDownHeight = 218;
            this.CmbProcess.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbProcess.FormattingEnabled = true;
            this.CmbProcess.IntegralHeight = false;
            this.CmbProcess.Location = new Point(34, 33);
            this.CmbProcess.Name = "CmbProcess";
            this.CmbProcess.Size = new Size(454, 23);
            this.CmbProcess.TabIndex = 3;
            this.CmbProcess.SelectedIndexChanged += new EventHandler(this.CmbProcessSelectedIndexChanged);
            // 
            // CxProcess
            // 
            this.CxProcess.AutoSize = true;
            this.CxProcess.Location = new Point(0, 7);
            this.CxProcess.Name = "CxProcess";
            this.CxProcess.Size = new Size(195, 19);
            this.CxProcess.TabIndex = 1;
            this.CxProcess.Text = "プロセスの有無で使用中を設定する";
            this.CxProcess.UseVisualStyleBackColor = true;
            this.CxProcess.CheckedChanged += new EventHandler(this.CxProcessCheckedChanged);
            // 
            // TpTimer
            // 
            this.TpTimer.Controls.Add(this.LaTimerT);
            this.TpTimer.Controls.Add(this.PnTimer);
            this.TpTimer.Controls.Add(this.LaTmDesc);
            this.TpTimer.Controls.Add(this.CxTimerExit);
            this.TpTimer.Controls.Add(this.BtTimerStartStop);
            this.TpTimer.Location = new Point(4, 24);
            this.TpTimer.Name = "TpTimer";
            this.TpTimer.Size = new Size(499, 260);
            this.TpTimer.TabIndex = 2;
            this.TpTimer.Text = "タイマー";
            this.TpTimer.UseVisualStyleBackColor = true;
            // 
            // LaTimerT
            // 
            this.LaTimerT.AutoSize = true;
            this.LaTimerT.Location = new Point(7, 32);
            this.LaTimerT.Name = "LaTimerT";
            this.LaTimerT.Size = new Size(224, 15);
            this.LaTimerT.TabIndex = 1;
            this.LaTimerT.Text = "時間、または、日時のどちらでも指定できます。\r\n";
            // 
            // PnTimer
            // 
            this.PnTimer.BackColor = Color.LemonChiffon;
            this.PnTimer.Controls.Add(this.BtDay);
            this.PnTimer.Controls.Add(this.TbTimer);
            this.PnTimer.Controls.Add(this.BtSec);
            this.PnTimer.Controls.Add(this.LaTimer);
            this.PnTimer.Controls.Add(this.BtMin);
            this.PnTimer.Controls.Add(this.BtHour);
            this.PnTimer.Controls.Add(this.DtpTimer);
            this.PnTimer.Location = new Point(4, 51);
            this.PnTimer.Margin = new Padding(3, 10, 3, 3);
            this.PnTimer.Name = "PnTimer";
            this.PnTimer.Size = new Size(377, 80);
            this.PnTimer.TabIndex = 2;
            // 
            // BtDay
            // 
            this.BtDay.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtDay.Location = new Point(88, 4);
            this.BtDay.Name = "BtDay";
            this.BtDay.Size = new Size(70, 25);
            this.BtDay.TabIndex = 1;
            this.BtDay.Text = "日後";
            this.BtDay.UseVisualStyleBackColor = true;
            this.BtDay.Click += new EventHandler(this.BtTimeClick);
            // 
            // TbTimer
            // 
            this.TbTimer.Location = new Point(4, 5);
            this.TbTimer.Margin = new Padding(3, 10, 3, 3);
            this.TbTimer.Name = "TbTimer";
            this.TbTimer.Size = new Size(80, 23);
            this.TbTimer.TabIndex = 0;
            this.TbTimer.Text = "5.5";
            this.TbTimer.TextAlign = HorizontalAlignment.Center;
            this.TbTimer.TextChanged += new EventHandler(this.TbTimerTextChanged);
            // 
            // BtSec
            // 
            this.BtSec.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtSec.Location = new Point(304, 4);
            this.BtSec.Name = "BtSec";
            this.BtSec.Size = new Size(70, 25);
            this.BtSec.TabIndex = 4;
            this.BtSec.Text = "秒後";
            this.BtSec.UseVisualStyleBackColor = true;
            this.BtSec.Click += new EventHandler(this.BtTimeClick);
            // 
            // LaTimer
            // 
            this.LaTimer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LaTimer.AutoEllipsis = true;
            this.LaTimer.Location = new Point(4, 60);
            this.LaTimer.Margin = new Padding(3, 5, 3, 0);
            this.LaTimer.Name = "LaTimer";
            this.LaTimer.Size = new Size(367, 17);
            this.LaTimer.TabIndex = 6;
            this.LaTimer.Text = "LaTimer";
            this.LaTimer.TextAlign = ContentAlignment.BottomLeft;
            // 
            // BtMin
            // 
            this.BtMin.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtMin.Location = new Point(232, 4);
            this.BtMin.Name = "BtMin";
            this.BtMin.Size = new Size(70, 25);
            this.BtMin.TabIndex = 3;
            this.BtMin.Text = "分後";
            this.BtMin.UseVisualStyleBackColor = true;
            this.BtMin.Click += new EventHandler(this.BtTimeClick);
            // 
            // BtHour
            // 
            this.BtHour.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtHour.Location = new Point(160, 4);
            this.BtHour.Name = "BtHour";
            this.BtHour.Size = new Size(70, 25);
            this.BtHour.TabIndex = 2;
            this.BtHour.Text = "時間後";
            this.BtHour.UseVisualStyleBackColor = true;
            this.BtHour.Click += new EventHandler(this.BtTimeClick);
            // 
            // DtpTimer
            // 
            this.DtpTimer.CustomFormat = " yyyy/MM/dd ddd HH:mm:ss";
            this.DtpTimer.Format = DateTimePickerFormat.Custom;
            this.DtpTimer.Location = new Point(4, 34);
            this.DtpTimer.Margin = new Padding(3, 10, 3, 3);
            this.DtpTimer.MaxDate = new DateTime(2124, 12, 31, 0, 0, 0, 0);
            this.DtpTimer.MinDate = new DateTime(2023, 1, 1, 0, 0, 0, 0);
            this.DtpTimer.Name = "DtpTimer";
            this.DtpTimer.Size = new Size(172, 23);
            this.DtpTimer.TabIndex = 5;
            this.DtpTimer.Value = new DateTime(2024, 1, 20, 12, 0, 0, 0);
            this.DtpTimer.ValueChanged += new EventHandler(this.DtpTimerValueChanged);
            // 
            // LaTmDesc
            // 
            this.LaTmDesc.AutoSize = true;
            this.LaTmDesc.Location = new Point(7, 10);
            this.LaTmDesc.Name = "LaTmDesc";
            this.LaTmDesc.Size = new Size(286, 15);
            this.LaTmDesc.TabIndex = 0;
            this.LaTmDesc.Text = "設定して［開始］すると時間経過で使用中を解除します。";
            // 
            // CxTimerExit
            // 
            this.CxTimerExit.AutoSize = true;
            this.CxTimerExit.Location = new Point(9, 136);
            this.CxTimerExit.Margin = new Padding(3, 10, 3, 3);
            this.CxTimerExit.Name = "CxTimerExit";
            this.CxTimerExit.Size = new Size(105, 19);
            this.CxTimerExit.TabIndex = 3;
            this.CxTimerExit.Text = "時間後終了する";
            this.CxTimerExit.UseVisualStyleBackColor = true;
            this.CxTimerExit.CheckedChanged += new EventHandler(this.CxTimerExitCheckedChanged);
            // 
            // BtTimerStartStop
            // 
            this.BtTimerStartStop.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtTimerStartStop.Location = new Point(308, 136);
            this.BtTimerStartStop.Name = "BtTimerStartStop";
            this.BtTimerStartStop.Size = new Size(70, 25);
            this.BtTimerStartStop.TabIndex = 5;
            this.BtTimerStartStop.Text = "開始";
            this.BtTimerStartStop.UseVisualStyleBackColor = true;
            this.BtTimerStartStop.Click += new EventHandler(this.BtTimerStartStopClick);
            // 
            // TpStgs
            // 
            this.TpStgs.AutoScroll = true;
            this.TpStgs.Controls.Add(this.CxTpLogLog);
            this.TpStgs.Controls.Add(this.CxSavePrev);
            this.TpStgs.Controls.Add(this.CxTpLog);
            this.TpStgs.Controls.Add(this.CxTpStgs);
            this.TpStgs.Controls.Add(this.PnStgsSep2);
            this.TpStgs.Controls.Add(this.PnStgsSep1);
            this.TpStgs.Controls.Add(this.PnStgsSep0);
            this.TpStgs.Controls.Add(this.CxMouseInput);
            this.TpStgs.Controls.Add(this.CxRestoreMan);
            this.TpStgs.Controls.Add(this.CxTpHelp);
            this.TpStgs.Controls.Add(this.CxTpTimer);
            this.TpStgs.Controls.Add(this.CxTpProcess);
            this.TpStgs.Controls.Add(this.CxShowButton);
            this.TpStgs.Controls.Add(this.CxTipTimer);
            this.TpStgs.Controls.Add(this.CxShowLog);
            this.TpStgs.Controls.Add(this.PnStgsBottom);
            this.TpStgs.Controls.Add(this.CxIconValue);
            this.TpStgs.Controls.Add(this.CxIconState);
            this.TpStgs.Controls.Add(this.CxNotifyIcon);
            this.TpStgs.Controls.Add(this.CxAnim);
            this.TpStgs.Controls.Add(this.CxRestoreTimerDate);
            this.TpStgs.Controls.Add(this.CxRestoreTp);
            this.TpStgs.Controls.Add(this.CxRestoreBounds);
            this.TpStgs.Controls.Add(this.CxTitleState);
            this.TpStgs.Controls.Add(this.CxSave);
            this.TpStgs.Location = new Point(4, 24);
            this.TpStgs.Name = "TpStgs";
            this.TpStgs.Size = new Size(499, 260);
            this.TpStgs.TabIndex = 3;
            this.TpStgs.Text = "設定";
            this.TpStgs.UseVisualStyleBackColor = true;
            // 
            // CxTpLogLog
            // 
            this.CxTpLogLog.AutoSize = true;
            this.CxTpLogLog.Location = new Point(8, 409);
            this.CxTpLogLog.Name = "CxTpLogLog";
            this.CxTpLogLog.Size = new Size(160, 19);
            this.CxTpLogLog.TabIndex = 24;
            this.CxTpLogLog.Text = "「記録」非表示でも記録する";
            this.CxTpLogLog.UseVisualStyleBackColor = true;
            // 
            // CxSavePrev
            // 
            this.CxSavePrev.AutoSize = true;
            this.CxSavePrev.Enabled = false;
            this.CxSavePrev.Location = new Point(8, 37);
            this.CxSavePrev.Name = "CxSavePrev";
            this.CxSavePrev.Size = new Size(114, 19);
            this.CxSavePrev.TabIndex = 23;
            this.CxSavePrev.Text = "旧設定を保存する";
            this.TtGeneral.SetToolTip(this.CxSavePrev, "後部に Prev を付けたファイルに保存\r\n（手動だが設定を戻せるようになる）");
            this.CxSavePrev.UseVisualStyleBackColor = true;
            // 
            // CxTpLog
            // 
            this.CxTpLog.AutoSize = true;
            this.CxTpLog.Checked = true;
            this.CxTpLog.CheckState = CheckState.Checked;
            this.CxTpLog.Location = new Point(8, 384);
            this.CxTpLog.Name = "CxTpLog";
            this.CxTpLog.Size = new Size(142, 19);
            this.CxTpLog.TabIndex = 15;
            this.CxTpLog.Text = "「記録」ページを表示する";
            this.TtGeneral.SetToolTip(this.CxTpLog, "Shift+ で全ページ同じ値に切替\r\n（以下同様）");
            this.CxTpLog.UseVisualStyleBackColor = true;
            this.CxTpLog.CheckedChanged += new EventHandler(this.CxTpCheckedChanged);
            // 
            // CxTpStgs
            // 
            this.CxTpStgs.AutoSize = true;
            this.CxTpStgs.Checked = true;
            this.CxTpStgs.CheckState = CheckState.Checked;
            this.CxTpStgs.Location = new Point(8, 484);
            this.CxTpStgs.Name = "CxTpStgs";
            this.CxTpStgs.Size = new Size(142, 19);
            this.CxTpStgs.TabIndex = 18;
            this.CxTpStgs.Text = "「設定」ページを表示する";
            this.CxTpStgs.UseVisualStyleBackColor = true;
            this.CxTpStgs.CheckedChanged += new EventHandler(this.CxTpCheckedChanged);
            // 
            // PnStgsSep2
            // 
            this.PnStgsSep2.BackColor = Color.LightGray;
            this.PnStgsSep2.Font = new Font("Yu Gothic UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.PnStgsSep2.Location = new Point(2, 536);
            this.PnStgsSep2.Margin = new Padding(2, 5, 5, 5);
            this.PnStgsSep2.Name = "PnStgsSep2";
            this.PnStgsSep2.Size = new Size(200, 1);
            this.PnStgsSep2.TabIndex = 20;
            // 
            // PnStgsSep1
            // 
            this.PnStgsSep1.BackColor = Color.LightGray;
            this.PnStgsSep1.Font = new Font("Yu Gothic UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.PnStgsSep1.Location = new Point(2, 375);
            this.PnStgsSep1.Margin = new Padding(2, 5, 5, 5);
            this.PnStgsSep1.Name = "PnStgsSep1";
            this.PnStgsSep1.Size = new Size(200, 1);
            this.PnStgsSep1.TabIndex = 14;
            // 
            // PnStgsSep0
            // 
            this.PnStgsSep0.BackColor = Color.LightGray;
            this.PnStgsSep0.Font = new Font("Yu Gothic UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.PnStgsSep0.Location = new Point(2, 164);
            this.PnStgsSep0.Margin = new Padding(2, 5, 5, 5);
            this.PnStgsSep0.Name = "PnStgsSep0";
            this.PnStgsSep0.Size = new Size(200, 1);
            this.PnStgsSep0.TabIndex = 5;
            // 
            // CxMouseInput
            // 
            this.CxMouseInput.AutoSize = true;
            this.CxMouseInput.Checked = true;
            this.CxMouseInput.CheckState = CheckState.Indeterminate;
            this.CxMouseInput.Location = new Point(8, 545);
            this.CxMouseInput.Name = "CxMouseInput";
            this.CxMouseInput.Size = new Size(129, 19);
            this.CxMouseInput.TabIndex = 21;
            this.CxMouseInput.Text = "マウス入力を併用する";
            this.CxMouseInput.ThreeState = true;
            this.TtGeneral.SetToolTip(this.CxMouseInput, "ディスプレー使用中時にマウス入力を\r\n併用してスクリーン・セーバーを抑止。\r\n▣ ではエラー以外の情報を記録しない。");
            this.CxMouseInput.UseVisualStyleBackColor = true;
            this.CxMouseInput.CheckedChanged += new EventHandler(this.CxMouseInputCheckedChanged);
            // 
            // CxRestoreMan
            // 
            this.CxRestoreMan.AutoSize = true;
            this.CxRestoreMan.Enabled = false;
            this.CxRestoreMan.Location = new Point(8, 112);
            this.CxRestoreMan.Name = "CxRestoreMan";
            this.CxRestoreMan.Size = new Size(114, 19);
            this.CxRestoreMan.TabIndex = 3;
            this.CxRestoreMan.Text = "使用中を復元する";
            this.CxRestoreMan.UseVisualStyleBackColor = true;
            // 
            // CxTpHelp
            // 
            this.CxTpHelp.AutoSize = true;
            this.CxTpHelp.Checked = true;
            this.CxTpHelp.CheckState = CheckState.Checked;
            this.CxTpHelp.Location = new Point(8, 509);
            this.CxTpHelp.Name = "CxTpHelp";
            this.CxTpHelp.Size = new Size(142, 19);
            this.CxTpHelp.TabIndex = 19;
            this.CxTpHelp.Text = "「説明」ページを表示する";
            this.CxTpHelp.UseVisualStyleBackColor = true;
            this.CxTpHelp.CheckedChanged += new EventHandler(this.CxTpCheckedChanged);
            // 
            // CxTpTimer
            // 
            this.CxTpTimer.AutoSize = true;
            this.CxTpTimer.Checked = true;
            this.CxTpTimer.CheckState = CheckState.Checked;
            this.CxTpTimer.Location = new Point(8, 459);
            this.CxTpTimer.Name = "CxTpTimer";
            this.CxTpTimer.Size = new Size(153, 19);
            this.CxTpTimer.TabIndex = 17;
            this.CxTpTimer.Text = "「タイマー」ページを表示する";
            this.TtGeneral.SetToolTip(this.CxTpTimer, "非表示では機能は無効");
            this.CxTpTimer.UseVisualStyleBackColor = true;
            this.CxTpTimer.CheckedChanged += new EventHandler(this.CxTpCheckedChanged);
            // 
            // CxTpProcess
            // 
            this.CxTpProcess.AutoSize = true;
            this.CxTpProcess.Checked = true;
            this.CxTpProcess.CheckState = CheckState.Checked;
            this.CxTpProcess.Location = new Point(8, 434);
            this.CxTpProcess.Name = "CxTpProcess";
            this.CxTpProcess.Size = new Size(155, 19);
            this.CxTpProcess.TabIndex = 16;
            this.CxTpProcess.Text = "「プロセス」ページを表示する";
            this.TtGeneral.SetToolTip(this.CxTpProcess, "非表示では機能は無効");
            this.CxTpProcess.UseVisualStyleBackColor = true;
            this.CxTpProcess.CheckedChanged += new EventHandler(this.CxTpCheckedChanged);
            // 
            // CxShowButton
            // 
            this.CxShowButton.AutoSize = true;
            this.CxShowButton.Checked = true;
            this.CxShowButton.CheckState = CheckState.Indeterminate;
            this.CxShowButton.Location = new Point(8, 348);
            this.CxShowButton.Name = "CxShowButton";
            this.CxShowButton.Size = new Size(106, 19);
            this.CxShowButton.TabIndex = 13;
            this.CxShowButton.Text = "ボタンを表示する";
            this.CxShowButton.ThreeState = true;
            this.TtGeneral.SetToolTip(this.CxShowButton, "☐  表示しない\r\n▣［アプリ情報］を表示\r\n☑［非表示］も表示\r\n");
            this.CxShowButton.UseVisualStyleBackColor = true;
            this.CxShowButton.CheckStateChanged += new EventHandler(this.CxShowButtonCheckStateChanged);
            // 
            // CxTipTimer
            // 
            this.CxTipTimer.AutoSize = true;
            this.CxTipTimer.Enabled = false;
            this.CxTipTimer.Location = new Point(8, 223);
            this.CxTipTimer.Name = "CxTipTimer";
            this.CxTipTimer.Size = new Size(148, 19);
            this.CxTipTimer.TabIndex = 8;
            this.CxTipTimer.Text = "タイマーのツールチップ表示";
            this.CxTipTimer.ThreeState = true;
            this.TtGeneral.SetToolTip(this.CxTipTimer, "通知領域アイコン\r\n☐ 時間\r\n▣ 日時\r\n☑ 時間と日時");
            this.CxTipTimer.UseVisualStyleBackColor = true;
            this.CxTipTimer.CheckStateChanged += new EventHandler(this.CxTipTimerCheckStateChanged);
            // 
            // CxShowLog
            // 
            this.CxShowLog.AutoSize = true;
            this.CxShowLog.Checked = true;
            this.CxShowLog.CheckState = CheckState.Indeterminate;
            this.CxShowLog.Location = new Point(8, 323);
            this.CxShowLog.Name = "CxShowLog";
            this.CxShowLog.Size = new Size(152, 19);
            this.CxShowLog.TabIndex = 12;
            this.CxShowLog.Text = "記録を記入したら表示する";
            this.CxShowLog.ThreeState = true;
            this.TtGeneral.SetToolTip(this.CxShowLog, "通常表示にして記録ページを開く\r\n▣ 内容がエラーの場合");
            this.CxShowLog.UseVisualStyleBackColor = true;
            // 
            // PnStgsBottom
            // 
            this.PnStgsBottom.Location = new Point(185, 562);
            this.PnStgsBottom.Name = "PnStgsBottom";
            this.PnStgsBottom.Size = new Size(10, 14);
            this.PnStgsBottom.TabIndex = 22;
            // 
            // CxIconValue
            // 
            this.CxIconValue.AutoSize = true;
            this.CxIconValue.Checked = true;
            this.CxIconValue.CheckState = CheckState.Indeterminate;
            this.CxIconValue.Location = new Point(8, 273);
            this.CxIconValue.Name = "CxIconValue";
            this.CxIconValue.Size = new Size(100, 19);
            this.CxIconValue.TabIndex = 10;
            this.CxIconValue.Text = csIconBright;
            this.CxIconValue.ThreeState = true;
            this.CxIconValue.UseVisualStyleBackColor = true;
            this.CxIconValue.CheckStateChanged += new EventHandler(this.CxIconValueCheckStateChanged);
            // 
            // CxIconState
            // 
            this.CxIconState.AutoSize = true;
            this.CxIconState.Checked = true;
            this.CxIconState.CheckState = CheckState.Checked;
            this.CxIconState.Location = new Point(8, 248);
            this.CxIconState.Name = "CxIconState";
            this.CxIconState.Size = new Size(174, 19);
            this.CxIconState.TabIndex = 9;
            this.CxIconState.Text = "アイコンを状態に合わせて変える";
            this.CxIconState.UseVisualStyleBackColor = true;
            this.CxIconState.CheckedChanged += new EventHandler(this.CxIconStateCheckedChanged);
            // 
            // CxNotifyIcon
            // 
            this.CxNotifyIcon.AutoSize = true;
            this.CxNotifyIcon.Location = new Point(8, 198);
            this.CxNotifyIcon.Name = "CxNotifyIcon";
            this.CxNotifyIcon.Size = new Size(162, 19);
            this.CxNotifyIcon.TabIndex = 7;
            this.CxNotifyIcon.Text = "通知領域アイコンで表示する";
            this.CxNotifyIcon.UseVisualStyleBackColor = true;
            this.CxNotifyIcon.CheckedChanged += new EventHandler(this.CxNotifyIconCheckedChanged);
            // 
            // CxAnim
            // 
            this.CxAnim.AutoSize = true;
            this.CxAnim.Checked = true;
            this.CxAnim.CheckState = CheckState.Checked;
            this.CxAnim.Location = new Point(8, 298);
            this.CxAnim.Name = "CxAnim";
            this.CxAnim.Size = new Size(162, 19);
            this.CxAnim.TabIndex = 11;
            this.CxAnim.Text = "アニメーション効果を使用する";
            this.CxAnim.UseVisualStyleBackColor = true;
            this.CxAnim.CheckedChanged += new EventHandler(this.CxAnimCheckedChanged);
            // 
            // CxRestoreTimerDate
            // 
            this.CxRestoreTimerDate.AutoSize = true;
            this.CxRestoreTimerDate.Enabled = false;
            this.CxRestoreTimerDate.Location = new Point(8, 137);
            this.CxRestoreTimerDate.Name = "CxRestoreTimerDate";
            this.CxRestoreTimerDate.Size = new Size(137, 19);
            this.CxRestoreTimerDate.TabIndex = 4;
            this.CxRestoreTimerDate.Text = "タイマー日時を復元する";
            this.TtGeneral.SetToolTip(this.CxRestoreTimerDate, "時間後などの時間は\r\n設定に関わらず復元");
            this.CxRestoreTimerDate.UseVisualStyleBackColor = true;
            // 
            // CxRestoreTp
            // 
            this.CxRestoreTp.AutoSize = true;
            this.CxRestoreTp.Enabled = false;
            this.CxRestoreTp.Location = new Point(8, 87);
            this.CxRestoreTp.Name = "CxRestoreTp";
            this.CxRestoreTp.Size = new Size(123, 19);
            this.CxRestoreTp.TabIndex = 2;
            this.CxRestoreTp.Text = "タブページを復元する";
            this.CxRestoreTp.UseVisualStyleBackColor = true;
            // 
            // CxRestoreBounds
            // 
            this.CxRestoreBounds.AutoSize = true;
            this.CxRestoreBounds.Checked = true;
            this.CxRestoreBounds.CheckState = CheckState.Checked;
            this.CxRestoreBounds.Enabled = false;
            this.CxRestoreBounds.Location = new Point(8, 62);
            this.CxRestoreBounds.Name = "CxRestoreBounds";
            this.CxRestoreBounds.Size = new Size(139, 19);
            this.CxRestoreBounds.TabIndex = 1;
            this.CxRestoreBounds.Text = "位置とサイズを復元する";
            this.CxRestoreBounds.UseVisualStyleBackColor = true;
            // 
            // CxTitleState
            // 
            this.CxTitleState.AutoSize = true;
            this.CxTitleState.Checked = true;
            this.CxTitleState.CheckState = CheckState.Indeterminate;
            this.CxTitleState.Location = new Point(8, 173);
            this.CxTitleState.Name = "CxTitleState";
            this.CxTitleState.Size = new Size(147, 19);
            this.CxTitleState.TabIndex = 6;
            this.CxTitleState.Text = "タイトルに状態を表示する";
            this.CxTitleState.ThreeState = true;
            this.TtGeneral.SetToolTip(this.CxTitleState, "▣ 状態を表示\r\n☑ タイマー日時も表示");
            this.CxTitleState.UseVisualStyleBackColor = true;
            this.CxTitleState.CheckStateChanged += new EventHandler(this.CxTitleStateCheckStateChanged);
            // 
            // CxSave
            // 
            this.CxSave.AutoSize = true;
            this.CxSave.Location = new Point(8, 12);
            this.CxSave.Name = "CxSave";
            this.CxSave.Size = new Size(102, 19);
            this.CxSave.TabIndex = 0;
            this.CxSave.Text = "設定を保存する";
            this.CxSave.ThreeState = true;
            this.TtGeneral.SetToolTip(this.CxSave, "▣ 文字列で保存\r\n☑ バイナリで保存");
            this.CxSave.UseVisualStyleBackColor = true;
            this.CxSave.CheckStateChanged += new EventHandler(this.CxSaveCheckStateChanged);
            // 
            // TpHelp
            // 
            this.TpHelp.Controls.Add(this.RtHelp);
            this.TpHelp.Location = new Point(4, 24);
            this.TpHelp.Name = "TpHelp";
            this.TpHelp.Padding = new Padding(3);
            this.TpHelp.Size = new Size(499, 260);
            this.TpHelp.TabIndex = 1;
            this.TpHelp.Text = "説明";
            this.TpHelp.UseVisualStyleBackColor = true;
            // 
            // RtHelp
            // 
            this.RtHelp.BorderStyle = BorderStyle.None;
            this.RtHelp.ContextMenuStrip = this.Cms;
            this.RtHelp.Dock = DockStyle.Fill;
            this.RtHelp.Font = new Font("游ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.RtHelp.Location = new Point(3, 3);
            this.RtHelp.Margin = new Padding(3, 8, 3, 3);
            this.RtHelp.Name = "RtHelp";
            this.RtHelp.ReadOnly = true;
            this.RtHelp.Size = new Size(493, 254);
            this.RtHelp.TabIndex = 0;
            this.RtHelp.Text = "";
            // 
            // TmTimer
            // 
            this.TmTimer.Interval = 60000;
            this.TmTimer.Tick += new EventHandler(this.TmTimerTick);
            // 
            // PnTimerR
            // 
            this.PnTimerR.BackColor = Color.PowderBlue;
            this.PnTimerR.Controls.Add(this.LaTimerPL);
            this.PnTimerR.Controls.Add(this.LaTimerPU);
            this.PnTimerR.Location = new Point(133, 8);
            this.PnTimerR.Name = "PnTimerR";
            this.PnTimerR.Size = new Size(184, 50);
            this.PnTimerR.TabIndex = 5;
            this.PnTimerR.Visible = false;
            // 
            // LaTimerPL
            // 
            this.LaTimerPL.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LaTimerPL.AutoEllipsis = true;
            this.LaTimerPL.Location = new Point(3, 29);
            this.LaTimerPL.Name = "LaTimerPL";
            this.LaTimerPL.Size = new Size(178, 15);
            this.LaTimerPL.TabIndex = 1;
            this.LaTimerPL.Text = "LaTimerPL";
            // 
            // LaTimerPU
            // 
            this.LaTimerPU.AutoSize = true;
            this.LaTimerPU.Location = new Point(3, 6);
            this.LaTimerPU.Name = "LaTimerPU";
            this.LaTimerPU.Size = new Size(63, 15);
            this.LaTimerPU.TabIndex = 0;
            this.LaTimerPU.Text = "LaTimerPU";
            // 
            // TtGeneral
            // 
            this.TtGeneral.ShowAlways = true;
            // 
            // NiAvertSleep
            // 
            this.NiAvertSleep.ContextMenuStrip = this.Cms;
            this.NiAvertSleep.MouseDown += new MouseEventHandler(this.NiAvertSleepMouseDown);
            this.NiAvertSleep.MouseUp += new MouseEventHandler(this.NiAvertSleepMouseUp);
            // 
            // PnSystem
            // 
            this.PnSystem.BackColor = Color.PowderBlue;
            this.PnSystem.Controls.Add(this.CxSystem);
            this.PnSystem.Location = new Point(6, 8);
            this.PnSystem.Name = "PnSystem";
            this.PnSystem.Size = new Size(121, 25);
            this.PnSystem.TabIndex = 0;
            this.PnSystem.Click += new EventHandler(this.PnSystemDisplayClick);
            // 
            // PnDisplay
            // 
            this.PnDisplay.BackColor = Color.PowderBlue;
            this.PnDisplay.Controls.Add(this.CxDisplay);
            this.PnDisplay.Location = new Point(6, 33);
            this.PnDisplay.Name = "PnDisplay";
            this.PnDisplay.Size = new Size(121, 25);
            this.PnDisplay.TabIndex = 1;
            this.PnDisplay.Click += new EventHandler(this.PnSystemDisplayClick);
            // 
            // TmProcess
            // 
            this.TmProcess.Interval = 3000;
            this.TmProcess.Tick += new EventHandler(this.TmProcessTick);
            // 
            // TmMouseInput
            // 
            this.TmMouseInput.Interval = 50000;
            this.TmMouseInput.Tick += new EventHandler(this.TmMouseInputTick);
            // 
            // PnRtLog
            // 
            this.PnRtLog.BackColor = Color.PowderBlue;
            this.PnRtLog.Location = new Point(323, 9);
            this.PnRtLog.Name = "PnRtLog";
            this.PnRtLog.Size = new Size(67, 49);
            this.PnRtLog.TabIndex = 6;
            this.PnRtLog.Visible = false;
            // 
            // FmAvertSleep
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(509, 354);
            this.ContextMenuStrip = this.Cms;
            this.Controls.Add(this.PnRtLog);
            this.Controls.Add(this.PnTimerR);
            this.Controls.Add(this.BtAbout);
            this.Controls.Add(this.TcAvaertSleep);
            this.Controls.Add(this.BtHide);
            this.Controls.Add(this.PnSystem);
            this.Controls.Add(this.PnDisplay);
            this.Font = new Font("Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new Padding(4);
            this.Name = "FmAvertSleep";
            this.Opacity = 0D;
            this.Text = "AvertSleep";
            this.FormClosing += new FormClosingEventHandler(this.FmAvertSleepFormClosing);
            this.Load += new EventHandler(this.FmAvertSleepLoad);
            this.Shown += new EventHandler(this.FmAvertSleepShown);
            this.Resize += new EventHandler(this.FmAvertSleepResize);
            this.Cms.ResumeLayout(false);
            this.TcAvaertSleep.ResumeLayout(false);
            this.TpLog.ResumeLayout(false);
            this.TpProcess.ResumeLayout(false);
            this.PnProcL.ResumeLayout(false);
            this.PnProcL.PerformLayout();
            this.PnProcU.ResumeLayout(false);
            this.PnProcU.PerformLayout();
            this.TpTimer.ResumeLayout(false);
            this.TpTimer.PerformLayout();
            this.PnTimer.ResumeLayout(false);
            this.PnTimer.PerformLayout();
            this.TpStgs.ResumeLayout(false);
            this.TpStgs.PerformLayout();
            this.TpHelp.ResumeLayout(false);
            this.PnTimerR.ResumeLayout(false);
            this.PnTimerR.PerformLayout();
            this.PnSystem.ResumeLayout(false);
            this.PnSystem.PerformLayout();
            this.PnDisplay.ResumeLayout(false);
            this.PnDisplay.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion Windows フォーム デザイナー
    }
}
