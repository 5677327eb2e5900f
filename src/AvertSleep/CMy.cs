/*
 * Holds the program's fixed identity strings and its app-wide static state. Init fills the runtime
 * values: executable name, settings folder under Application Data, process id, DevEnv, ShmName,
 * parsed command line, help title and info link. These must be filled before they are read, and
 * Main calls Init first.
 */
using Library;
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AvertSleep.Properties;

namespace AvertSleep;

internal class CMy
{
    internal const string csVsProj = "VS Projects";

    internal const string
        Title = "スクリーンセーバー、スリープ抑止",
        Description = "時間経過によるスクリーンセーバーやスリープを抑止します。",
        Configuration = "Release",
        Company = "Sample Author",
        Product = "AvertSleep",
        Copyright = "Copyright 2024-2025 Sample Author",
        Trademark = "",
        Culture = "",
        Guid = "D1FD144A-7137-4CA6-B7F9-50ADA1BB20F0",
        Version = "2.2.0.1";

    internal const int Key = 1285994489;

    internal const string NameSpace = "http://schemas.datacontract.org/2004/07/AvertSleep";

    internal const string Stgs = "AvertSleep";

    internal const string StgsHelp = Stgs + "Help";

    private static bool DevEnv_;

    internal static Mutex Mutex = null;

    internal static string Name, StgsDir;

    internal static bool StgsRead, StgsBin;

    internal static readonly IntPtr USERDATA = new(0x33333333);

    internal static uint PId;

    internal static Icon Icon = Resources.MMMM;

    internal static int OsBuild, OsUbr;

    internal static string ShmName;

    internal static string Args, CmdLn, TextHelp, LatestInfoUrl;

    /// <summary>
    /// Changing the value updates AboutC.DevEnv and notifies the main form when FmAvertSleep.This
    /// is set; assigning the current value does nothing.
    /// </summary>
    internal static bool DevEnv
    {
        get => DevEnv_;
        set
        {
            if (value == DevEnv_)
            {
                return;
            }

            DevEnv_ = value;
            AboutC.DevEnv = value;
            FmAvertSleep.This?.DevEnvChanged();
        }
    }

    internal static void Init()
    {
        Name = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
        StgsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Stgs);

        PId = NativeMethods.GetCurrentProcessId();

        // True when a folder named Stgs exists under csVsProj in the user's Documents folder; it
        // is set through the property so AboutC follows.
        DevEnv = Directory.Exists(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), csVsProj), Stgs));
        // The GUID with its hyphens removed.
        ShmName = Guid.Replace("-", "");
        (Args, CmdLn) = Util.CmdLineArg(true);
        TextHelp = Name + " 説明";
        LatestInfoUrl = "https://homepage.example/" + Stgs.ToLower() + "/#New";
    }
}
