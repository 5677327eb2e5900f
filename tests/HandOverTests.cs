using System;
using System.Windows.Forms;
using Xunit;

namespace AvertSleep.Tests;

[Collection(Ui.Collection)]
public class HandOverTests
{
    /// <summary>
    /// Delivers WM_APP to the form as Windows would deliver the second start's SendMessage.
    /// </summary>
    private static void Deliver(Form fm, long key)
    {
        var m = Message.Create(fm.Handle, 0x8000, new IntPtr(key), new IntPtr(CMy.PId));
        fm.WindowTarget.OnMessage(ref m);
    }

    [Fact]
    public void SecondStartHandsItsRequestOver() => Ui.Run(() =>
    {
        var fm = Ui.Start();
        // Minimized goes to the tray icon: under Mono a window that is minimized comes back as
        // soon as its title changes.
        Ui.Ctl<CheckBox>(fm, "CxNotifyIcon").Checked = true;
        AvertSleep.Param = new SParam { Start = DateTime.Now };
        Assert.True(AvertSleep.ReadArgs(new[] { "-display", "-minimize", "-timer", "+10m" }));
        Assert.True(AvertSleep.SendRequest());
        Deliver(fm, CMy.Key);
        Assert.False(Ui.Ctl<CheckBox>(fm, "CxSystem").Checked);
        Assert.True(Ui.Ctl<CheckBox>(fm, "CxDisplay").Checked);
        Assert.False(fm.Visible);
        Assert.Equal("停止", Ui.Ctl<Button>(fm, "BtTimerStartStop").Text);
        Assert.DoesNotContain("失敗", Ui.LogText(fm));
        Assert.DoesNotContain("エラー", Ui.LogText(fm));
        // The request was cleared once read: the same message again finds none.
        Deliver(fm, CMy.Key);
        Assert.Contains("受信時に失敗。-2", Ui.LastLog(fm));
        fm.Close();
    });

    [Fact]
    public void MessageWithAnotherKeyIsRefused() => Ui.Run(() =>
    {
        var fm = Ui.Start("-both");
        AvertSleep.Param = new SParam { Start = DateTime.Now, ExeState = EExeState.Release };
        Assert.True(AvertSleep.SendRequest());
        Deliver(fm, CMy.Key + 1);
        Assert.Contains("受信時に失敗。-1", Ui.LastLog(fm));
        Assert.True(Ui.Ctl<CheckBox>(fm, "CxSystem").Checked);
        fm.Close();
    });
}
