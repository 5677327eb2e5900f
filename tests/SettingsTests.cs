/*
 * Checks that settings survive a close and restart of the main form in the file AvertSleep, in
 * AvertSleep.xml and in the backup AvertSleepPrev, and that they are deleted or replaced by
 * defaults. The tests show how CxSave picks the file: Checked writes AvertSleep, Indeterminate
 * writes the XML file, and Unchecked deletes both on close. Clear first empties the per-process
 * folder Ui.Dir, so each test starts with no files.
 */
using Library;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AvertSleep.Tests;

[Collection(Ui.Collection)]
public class SettingsTests
{
    private static string PathOf(string name) => Path.Combine(Ui.Dir, name);

    private static void Clear()
    {
        // The folder is deleted recursively and then recreated, so later writes into it find it
        // present.
        if (Directory.Exists(Ui.Dir))
            Directory.Delete(Ui.Dir, true);
        Directory.CreateDirectory(Ui.Dir);
    }

    [Fact]
    public void SavedSettingsComeBackBinaryAndText() => Ui.Run(() =>
    {
        Clear();
        // Two days ahead at 10:00 on the hour, a date the picker keeps exactly through a save and
        // restore.
        var date = DateTime.Today.AddDays(2).AddHours(10);
        var bounds = new Rectangle(40, 50, 560, 400);
        var fm = Ui.Start("-normal");
        Ui.Ctl<CheckBox>(fm, "CxSave").CheckState = CheckState.Checked;
        Ui.Ctl<CheckBox>(fm, "CxSavePrev").Checked = true;
        Ui.Ctl<CheckBox>(fm, "CxRestoreMan").Checked = true;
        Ui.Ctl<CheckBox>(fm, "CxDisplay").Checked = true;
        Ui.Ctl<CheckBox>(fm, "CxRestoreTimerDate").Checked = true;
        Ui.Ctl<TextBox>(fm, "TbTimer").Text = "2.5";
        Ui.Ctl<DateTimePicker>(fm, "DtpTimer").Value = date;
        Ui.Ctl<CheckBox>(fm, "CxNotifyIcon").Checked = true;
        Ui.Ctl<CheckBox>(fm, "CxRestoreTp").Checked = true;
        Ui.Ctl<TabControl>(fm, "TcAvaertSleep").SelectedIndex = 2;
        // Choosing index 1 adds that process as the first item of LvProcess, whose name is read at
        // the end of the setup and compared after every restart.
        Ui.Ctl<ComboBox>(fm, "CmbProcess").SelectedIndex = 1;
        Ui.Ctl<ComboBox>(fm, "CmbProcTgt").SelectedIndex = (int)EProcTgt.System;
        Ui.Ctl<ComboBox>(fm, "CmbProcArg").SelectedIndex = (int)EProcArg.Regex;
        Ui.Ctl<TextBox>(fm, "TbProcArg").Text = "a.*";
        Ui.Ctl<ListView>(fm, "LvProcess").Columns[0].Width = 123;
        // The fourth interval entry comes back as 10000 ms in Stgs.Process.Interval.
        Ui.Item<ToolStripMenuItem>(fm, "TsmiProcInterval").DropDownItems[3].PerformClick();
        fm.Bounds = bounds;
        var name = ((FmAvertSleep.CProcItem)Ui.Ctl<ListView>(fm, "LvProcess").Items[0].Tag).Name;
        fm.Close();
        Assert.True(File.Exists(PathOf("AvertSleep")));

        // Runs after each restart; save is the CxSave state expected from the file that was read.
        void Check(FmAvertSleep f, CheckState save)
        {
            Assert.Equal(save, Ui.Ctl<CheckBox>(f, "CxSave").CheckState);
            Assert.Equal((false, true), (Ui.Ctl<CheckBox>(f, "CxSystem").Checked, Ui.Ctl<CheckBox>(f, "CxDisplay").Checked));
            Assert.Equal("2.5", Ui.Ctl<TextBox>(f, "TbTimer").Text);
            Assert.Equal(date, Ui.Ctl<DateTimePicker>(f, "DtpTimer").Value);
            Assert.True(Ui.Ctl<CheckBox>(f, "CxNotifyIcon").Checked);
            Assert.Equal(2, Ui.Ctl<TabControl>(f, "TcAvaertSleep").SelectedIndex);
            var lv = Ui.Ctl<ListView>(f, "LvProcess");
            var pi = (FmAvertSleep.CProcItem)lv.Items[0].Tag;
            // The item must come back switched on, with the system target and the regex argument
            // a.* that were chosen.
            Assert.Equal((name, true, EProcTgt.System, EProcArg.Regex, "a.*"), (pi.Name, pi.IsOn, pi.Tgt, pi.Arg, pi.ArgStr));
            Assert.Equal(123, lv.Columns[0].Width);
            Assert.Equal(10000, FmAvertSleep.Stgs.Process.Interval);
            Assert.Equal(bounds, f.Bounds);
        }

        fm = Ui.Start("-normal");
        Check(fm, CheckState.Checked);
        fm.Close();
        // The second save kept the first under the name with Prev added.
        Assert.IsType<FmAvertSleep.CStgs>(CDataAndSettings.Load(Ui.Dir, "AvertSleepPrev", typeof(FmAvertSleep.CStgs), out _, out var err));
        Assert.Null(err);

        fm = Ui.Start("-normal");
        // Switching to Indeterminate before closing writes the settings as XML instead.
        Ui.Ctl<CheckBox>(fm, "CxSave").CheckState = CheckState.Indeterminate;
        fm.Close();
        Assert.StartsWith("<?xml", File.ReadAllText(PathOf("AvertSleep.xml")));
        fm = Ui.Start("-normal");
        Check(fm, CheckState.Indeterminate);
        fm.Close();
    });

    [Fact]
    public void UncheckedSaveDeletesBothFiles() => Ui.Run(() =>
    {
        Clear();
        var fm = Ui.Start("-normal");
        // The files are written after start, while CxSave is still Unchecked, so the close must
        // remove both.
        File.WriteAllText(PathOf("AvertSleep"), "");
        File.WriteAllText(PathOf("AvertSleep.xml"), "");
        Assert.Equal(CheckState.Unchecked, Ui.Ctl<CheckBox>(fm, "CxSave").CheckState);
        fm.Close();
        Assert.False(File.Exists(PathOf("AvertSleep")) || File.Exists(PathOf("AvertSleep.xml")));
    });

    [Fact]
    public void DamagedFileGivesAnErrorAndDefaults() => Ui.Run(() =>
    {
        Clear();
        var fm = Ui.Start("-normal");
        File.WriteAllText(PathOf("AvertSleep"), "damaged");
        FmAvertSleep.CStgs.Restore(false, out var err);
        // The error names the damaged file, and Stgs falls back to defaults: no process items and
        // RestoreMan false.
        Assert.Contains(PathOf("AvertSleep"), err);
        Assert.Empty(FmAvertSleep.Stgs.Process.Items);
        Assert.False(FmAvertSleep.Stgs.RestoreMan);
        fm.Close();
    });
}
