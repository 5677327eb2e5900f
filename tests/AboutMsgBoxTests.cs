/*
 * Tests the message box wrapper and the About window on the UI thread that Ui.Run provides, in the
 * shared Ui collection.
 */
using Library;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AvertSleep.Tests;

[Collection(Ui.Collection)]
public class AboutMsgBoxTests
{
    [Fact]
    public void MessageBoxReturnsTheButtonPressed() => Ui.Run(() =>
    {
        string title = null;
        // MBox blocks in its own modal loop, so this timer ticks inside that loop, clicks No once
        // a modal form exists, and stops itself so that it clicks only once.
        var tm = new Timer { Interval = 100 };
        tm.Tick += (o, e) =>
        {
            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
            if (box == null)
                return;
            tm.Stop();
            title = box.Text;
            box.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.No).PerformClick();
        };
        tm.Start();
        Assert.Equal(DialogResult.No, MsgBoxA.MBox("続けますか？", MsgBoxA.MBBtns.YesNo));
        // MBox gets no title here, so the box should show MBTitleDefault.
        Assert.Equal(MsgBoxA.MBTitleDefault, title);
        tm.Dispose();
    });

    [Fact]
    public void AboutWindowShowsVersionOsBuildAndSettingsFiles() => Ui.Run(() =>
    {
        AboutC.Prepare(null, 60, "19045.1234");
        AboutC.SetSettings(Ui.Dir, new[]
        {
            new AboutC.CStgsFile { Name = "AvertSleep", Read = true },
            new AboutC.CStgsFile { Name = "AvertSleep.xml", Read = false },
        }, false);
        AboutC.Show(null, null);
        var text = AboutC.About.Controls["TbInfo"].Text;
        Assert.Contains("バージョン " + CMy.Version, text);
        Assert.Contains("OS ビルド 19045.1234", text);
        Assert.Contains("設定フォルダー " + Ui.Dir, text);
        // Each settings file is listed by name, followed by a note that depends on its Read flag.
        Assert.Contains("AvertSleep（起動時に読み込み済み）", text);
        Assert.Contains("AvertSleep.xml（起動時に未読み込み）", text);
        // Closing hides the window, to be shown again.
        AboutC.About.Close();
        Assert.False(AboutC.About.Visible);
        // ReleaseResource is needed because Close only hides the window.
        AboutC.ReleaseResource();
    });
}
