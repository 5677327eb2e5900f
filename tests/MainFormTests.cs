/*
 * Drives FmAvertSleep through its controls, as a user would, on the thread Ui.Run gives. It reads
 * back the shared statics ExeState, Stgs and Help, along with the log text. Each test starts the
 * form with Ui.Start and launch arguments, which the form applies once shown, and closes it at the
 * end. Timer tests pump messages with Ui.Pump until a log line or disposal appears or the limit
 * passes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AvertSleep.Tests;

[Collection(Ui.Collection)]
public class MainFormTests
{
    [Fact]
    public void HoldingByHand() => Ui.Run(() =>
    {
        // "-release" starts with nothing held, so each check box below changes the state by
        // itself.
        var fm = Ui.Start("-release");
        var sx = Ui.Ctl<CheckBox>(fm, "CxSystem");
        var dx = Ui.Ctl<CheckBox>(fm, "CxDisplay");
        Assert.False(sx.Checked || dx.Checked);
        sx.Checked = true;
        // The title gains S while the system is held and D while the display is held, with nothing
        // added when both are released.
        Assert.Equal((EExeState.System, CMy.Name + " S"), (Ui.ExeState, fm.Text));
        dx.Checked = true;
        Assert.Equal((EExeState.Both, CMy.Name + " SD"), (Ui.ExeState, fm.Text));
        Assert.Contains("両方使用中に更新", Ui.LastLog(fm));
        sx.Checked = false;
        dx.Checked = false;
        Assert.Equal((EExeState.Release, CMy.Name), (Ui.ExeState, fm.Text));
        Assert.EndsWith("両方解除に更新", Ui.LastLog(fm));
        fm.Close();
    });

    [Fact]
    public void LaunchRequestIsAppliedWhenShown() => Ui.Run(() =>
    {
        var fm = Ui.Start("-display");
        Assert.False(Ui.Ctl<CheckBox>(fm, "CxSystem").Checked);
        Assert.True(Ui.Ctl<CheckBox>(fm, "CxDisplay").Checked);
        Assert.Equal(EExeState.Display, Ui.ExeState);
        fm.Close();
    });

    private static Button StartTimer(FmAvertSleep fm, bool exit)
    {
        // The target is 1.5 s ahead, so the timer fires well inside the 5 s pumps of the tests
        // that call this.
        Ui.Ctl<TabControl>(fm, "TcAvaertSleep").SelectedTab = Ui.Ctl<TabPage>(fm, "TpTimer");
        Ui.Ctl<DateTimePicker>(fm, "DtpTimer").Value = DateTime.Now.AddSeconds(1.5);
        Ui.Ctl<CheckBox>(fm, "CxTimerExit").Checked = exit;
        var bt = Ui.Ctl<Button>(fm, "BtTimerStartStop");
        bt.PerformClick();
        return bt;
    }

    [Fact]
    public void TimerReleasesAtItsTarget() => Ui.Run(() =>
    {
        var fm = Ui.Start("-both");
        var bt = StartTimer(fm, false);
        Assert.Equal("停止", bt.Text);
        // Starting a timer that releases adds " R" after the held-state letters.
        Assert.Equal(CMy.Name + " SD R", fm.Text);
        Assert.True(Ui.Pump(() => Ui.LogText(fm).Contains("タイマー時刻到達"), 5000));
        Assert.Equal((EExeState.Release, "開始"), (Ui.ExeState, bt.Text));
        Assert.False(Ui.Ctl<CheckBox>(fm, "CxSystem").Checked || Ui.Ctl<CheckBox>(fm, "CxDisplay").Checked);
        fm.Close();
    });

    [Fact]
    public void TimerWithExitClosesTheProgram() => Ui.Run(() =>
    {
        var fm = Ui.Start("-system");
        StartTimer(fm, true);
        // With exit checked, the form disposes itself at the target, and ReturnCode moves from the
        // OK that Ui.Start set to Success.
        Assert.True(Ui.Pump(() => fm.IsDisposed, 5000));
        Assert.Equal(ERetCode.Success, AvertSleep.ReturnCode);
    });

    [Fact]
    public void TimerRefusesWhenNothingIsHeldOrTheValueIsWrong() => Ui.Run(() =>
    {
        var fm = Ui.Start("-release");
        var bt = StartTimer(fm, false);
        // With nothing held, pressing start leaves the button at 開始, and the label gives the
        // reason.
        Assert.Equal("開始", bt.Text);
        Assert.Equal("既に解除済みです。", Ui.Ctl<Label>(fm, "LaTimer").Text);
        var tb = Ui.Ctl<TextBox>(fm, "TbTimer");
        tb.Text = "x";
        Assert.Equal("値が不正です。", Ui.Ctl<Label>(fm, "LaTimer").Text);
        // Invalid text also disables BtHour.
        Assert.False(Ui.Ctl<Button>(fm, "BtHour").Enabled);
        tb.Text = "";
        Assert.Equal("値が入力されていません。", Ui.Ctl<Label>(fm, "LaTimer").Text);
        fm.Close();
    });

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MouseInputNudgesWhileTheDisplayIsHeld(bool savedWithoutInterval) => Ui.Run(() =>
    {
        if (savedWithoutInterval)
        {
            // Settings whose file holds no mouse interval: the default one stays.
            var saved = Ui.Start("-normal");
            // Indeterminate saves to the XML file, so this close writes settings with
            // MouseInterval 0 for the next start to read.
            Ui.Ctl<CheckBox>(saved, "CxSave").CheckState = CheckState.Indeterminate;
            FmAvertSleep.Stgs.MouseInterval = 0;
            saved.Close();
        }
        var fm = Ui.Start("-display");
        // TmMouseInput is private, so it is read by reflection.
        var tm = (Timer)typeof(FmAvertSleep).GetField("TmMouseInput", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);
        Assert.True(tm.Enabled);
        // A tick at once: SendInput succeeds and the normal interval comes back.
        tm.Interval = 100;
        Assert.True(Ui.Pump(() => tm.Interval != 100, 3000));
        // 50000 ms is the interval a successful tick restores, whether or not the settings held
        // one.
        Assert.Equal(50000, tm.Interval);
        Assert.DoesNotContain("マウス入力失敗", Ui.LogText(fm));
        Ui.Ctl<CheckBox>(fm, "CxDisplay").Checked = false;
        // Releasing the display stops the mouse timer.
        Assert.False(tm.Enabled);
        // Unchecked makes the close delete the settings files, so later tests do not start from
        // this test's settings.
        Ui.Ctl<CheckBox>(fm, "CxSave").CheckState = CheckState.Unchecked;
        fm.Close();
    });

    [Fact]
    public void HelpRequestOpensTheHelpWindow() => Ui.Run(() =>
    {
        var fm = Ui.Start("-help");
        var help = FmAvertSleep.Help;
        Assert.NotNull(help);
        Assert.True(help.Visible);
        var text = Ui.Ctl<RichTextBox>(help, "RtHelp").Text;
        Assert.Contains("-timer <時間>", text);
        Assert.DoesNotContain("QuerySearch", text);
        // The help window holds exactly these two controls.
        Assert.Equal(new[] { "BtAbout", "RtHelp" }, help.Controls.Cast<Control>().Select(c => c.Name).OrderBy(n => n));
        fm.Close();
    });

    [Fact]
    public void HiddenLogPageKeepsLogging() => Ui.Run(() =>
    {
        var fm = Ui.Start("-release");
        var rt = Ui.Ctl<RichTextBox>(fm, "RtLog");
        Ui.Ctl<CheckBox>(fm, "CxTpLogLog").Checked = true;
        var tpLog = Ui.Ctl<TabPage>(fm, "TpLog");
        var cxTpLog = Ui.Ctl<CheckBox>(fm, "CxTpLog");
        // Only nonempty lines are counted.
        int Lines() => Ui.LogText(fm).Split('\n').Count(l => l.Length != 0);
        var lines = Lines();
        cxTpLog.Checked = false;
        Assert.DoesNotContain(tpLog, Ui.Ctl<TabControl>(fm, "TcAvaertSleep").TabPages.Cast<TabPage>());
        Assert.EndsWith("ページ「記録」非表示", Ui.LastLog(fm));
        Ui.Ctl<CheckBox>(fm, "CxSystem").Checked = true;
        Assert.EndsWith("システム使用中に更新", Ui.LastLog(fm));
        cxTpLog.Checked = true;
        Assert.Same(tpLog, rt.Parent);
        // The log moves through RichTextBox.Rtf, which under Mono garbles text that is not ASCII:
        // the lines are counted.
        Assert.Equal(lines + 3, Lines());
        Assert.EndsWith("ページ「記録」表示", Ui.LastLog(fm));
        fm.Close();
    });
}
