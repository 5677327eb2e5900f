using Library;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AvertSleep.Tests;

/// <summary>
/// Starts the program's forms as Main does, on a thread of their own that pumps their messages.
/// The tests share the program's static state, so they run in one collection.
/// </summary>
internal static class Ui
{
    internal const string Collection = "AvertSleep";

    internal static readonly string Dir = Path.Combine(Path.GetTempPath(), "AvertSleep.Tests." + Process.GetCurrentProcess().Id);

    static Ui()
    {
        CMy.Init();
        CMy.StgsDir = Dir;
        MsgBoxA.MBTitleDefault = CMy.Name;
    }

    internal static void Run(Action body)
    {
        Exception ex = null;
        var th = new Thread(() =>
        {
            try
            {
                body();
            }
            catch (Exception e)
            {
                ex = e;
            }
            finally
            {
                foreach (Form fm in Application.OpenForms.Cast<Form>().ToArray())
                    fm.Dispose();
            }
        });
        th.SetApartmentState(ApartmentState.STA);
        th.Start();
        Assert.True(th.Join(TimeSpan.FromSeconds(90)), "UI thread timed out");
        if (ex != null)
            ExceptionDispatchInfo.Capture(ex).Throw();
    }

    /// <summary>
    /// Parses args as Main does, then shows the main form, which applies them when shown.
    /// </summary>
    internal static FmAvertSleep Start(params string[] args)
    {
        AvertSleep.Param = new SParam { Start = DateTime.Now };
        AvertSleep.ReturnCode = ERetCode.OK;
        Assert.True(AvertSleep.ReadArgs(args));
        // What one process's earlier form left behind: a main form starts once in a process.
        FmAvertSleep.Help = null;
        CMy.StgsRead = false;
        typeof(FmAvertSleep).GetField("Shm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        var fm = new FmAvertSleep(false);
        fm.Show();
        Assert.True(Pump(() => fm.IsDisposed || fm.Opacity == 1, 5000), "not shown");
        return fm;
    }

    /// <summary>
    /// Pumps messages until done() or the time is up; returns done().
    /// </summary>
    internal static bool Pump(Func<bool> done, int ms)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return done();
    }

    internal static void Pump(int ms) => Pump(() => false, ms);

    internal static EExeState ExeState =>
        (EExeState)typeof(FmAvertSleep).GetField("ExeState", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    internal static T Ctl<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true)[0];

    internal static T Item<T>(Form fm, string name) where T : ToolStripItem
    {
        ToolStripItem Find(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().Select(i => i.Name == name ? i : i is ToolStripMenuItem m ? Find(m.DropDownItems) : null).FirstOrDefault(i => i != null);
        return (T)Find(fm.ContextMenuStrip.Items);
    }

    internal static string LogText(Form fm) => Ctl<RichTextBox>(fm, "RtLog").Text;

    internal static string LastLog(Form fm) => LogText(fm).TrimEnd('\n').Split('\n').Last();
}
