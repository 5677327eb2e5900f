/*
 * Checks how AvertSleep.ReadArgs maps command-line words onto SParam. Each Read first gives
 * AvertSleep.Param a fresh SParam, because ReadArgs writes into that shared static and would
 * otherwise build on the previous call.
 */
using System;
using Xunit;

namespace AvertSleep.Tests;

[Collection(Ui.Collection)]
public class ArgsTests
{
    private static SParam Read(params string[] args)
    {
        AvertSleep.Param = new SParam();
        Assert.True(AvertSleep.ReadArgs(args));
        return AvertSleep.Param;
    }

    [Fact]
    public void OptionsAndTheirShortForms()
    {
        Assert.Equal(EExeState.System, Read("-sy").ExeState);
        Assert.Equal(EExeState.Display, Read("-d").ExeState);
        Assert.Equal(EWinState.Minimized, Read("-min").WinState);
        // Two state options combine: system plus display gives Both.
        Assert.Equal(EExeState.Both, Read("-system", "-display").ExeState);
        // A state option alone leaves WinState at None, while no arguments at all give Normal.
        Assert.Equal(EWinState.None, Read("-display").WinState);
        var none = Read();
        Assert.Equal((EExeState.Both, EWinState.Normal), (none.ExeState, none.WinState));
        // A leading comment counts as no argument.
        Assert.Equal(EExeState.Both, Read("; -display").ExeState);
        // An unknown option after -help still ends in ShowHelp, and ReadArgs returns true.
        Assert.Equal(EWinState.ShowHelp, Read("-help", "-unknown").WinState);
    }

    [Fact]
    public void TimerForms()
    {
        var before = DateTime.Now;
        var p = Read("-timer", "+1.5hours");
        Assert.Equal(ETimer.Start, p.Timer);
        // A relative time counts from the moment of parsing, so +1.5hours must lie between
        // before+90 minutes and now+90 minutes.
        Assert.InRange(p.TimerDate, before.AddMinutes(90), DateTime.Now.AddMinutes(90));
        Assert.Equal(ETimer.StartExit, Read("-timer", "+10m,exit").Timer);
        Assert.Equal(ETimer.StartExit, Read("-timer", "＋2時間後,終了").Timer);
        Assert.Equal(ETimer.Stop, Read("-timer", "stop").Timer);
        // The absolute form is tomorrow at 03:00 written to the minute, so the parsed date must
        // equal it exactly.
        var at = DateTime.Now.AddDays(1).Date.AddHours(3);
        p = Read("-timer", at.ToString("yyyy/MM/dd HH:mm"));
        Assert.Equal((ETimer.Start, at), (p.Timer, p.TimerDate));
    }
}
