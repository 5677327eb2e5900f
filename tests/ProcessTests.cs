using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AvertSleep.Tests;

[Collection(Ui.Collection)]
public class ProcessTests
{
    /// <summary>
    /// Adds the process listed as text in the drop-down, as a user picks it.
    /// </summary>
    private static void AddFromList(FmAvertSleep fm, string text)
    {
        var cmb = Ui.Ctl<ComboBox>(fm, "CmbProcess");
        cmb.SelectedIndex = 0;
        cmb.SelectedIndex = cmb.Items.Cast<object>().ToList().FindIndex(o => o.ToString() == text);
        // Windows raises ItemChecked for an item added checked, Mono does not: it is checked again.
        var item = Ui.Ctl<ListView>(fm, "LvProcess").Items[0];
        item.Checked = false;
        item.Checked = true;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SystemIsHeldWhileTheProcessRuns(bool querySearch) => Ui.Run(() =>
    {
        // A process of a name of its own: a copy of sleep.
        Directory.CreateDirectory(Ui.Dir);
        var exe = Path.Combine(Ui.Dir, "sleeper");
        if (!File.Exists(exe))
            File.Copy("/bin/sleep", exe);
        using var child = Process.Start(exe, "60");
        var fm = Ui.Start("-release");
        var query = Ui.Item<ToolStripMenuItem>(fm, "TsmiQuerySearch");
        if (query.Checked != querySearch)
            query.PerformClick();
        AddFromList(fm, "sleeper 60 " + exe);
        Assert.Equal("ON 1", Ui.Ctl<Label>(fm, "LaProcOn").Text);
        Ui.Ctl<ComboBox>(fm, "CmbProcTgt").SelectedIndex = (int)EProcTgt.System;
        Ui.Ctl<ComboBox>(fm, "CmbProcArg").SelectedIndex = (int)EProcArg.Unset;
        Ui.Ctl<CheckBox>(fm, "CxProcess").Checked = true;
        Assert.True(FmAvertSleep.ProcSys);
        Assert.Equal((EExeState.System, CMy.Name + " S"), (Ui.ExeState, fm.Text));
        child.Kill();
        child.WaitForExit();
        Assert.True(Ui.Pump(() => Ui.ExeState == EExeState.Release, 6000));
        Assert.False(FmAvertSleep.ProcSys);
        fm.Close();
    });

    [Fact]
    public void QuotedPathWithoutArgumentsIsListedAndMatched() => Ui.Run(() =>
    {
        // A copy of cat in a folder with a space, started with no argument: its command line is
        // only the quoted path.
        var dir = Path.Combine(Ui.Dir, "a b");
        Directory.CreateDirectory(dir);
        var exe = Path.Combine(dir, "catter");
        if (!File.Exists(exe))
            File.Copy("/bin/cat", exe);
        using var child = Process.Start(new ProcessStartInfo(exe) { UseShellExecute = false, RedirectStandardInput = true });
        var fm = Ui.Start("-release");
        AddFromList(fm, "catter  " + exe);
        // The argument must equal "", which the command line without its path does.
        Ui.Ctl<ComboBox>(fm, "CmbProcArg").SelectedIndex = (int)EProcArg.Any;
        Ui.Ctl<CheckBox>(fm, "CxProcess").Checked = true;
        Assert.Equal(EExeState.Both, Ui.ExeState);
        child.Kill();
        child.WaitForExit();
        fm.Close();
    });
}
