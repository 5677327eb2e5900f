using System;
using System.Runtime.InteropServices;

namespace AvertSleep;

/// <summary>
/// The process exit codes. 1 is left to UnhandledException and PrepareDpi.
/// </summary>
internal enum ERetCode
{
    OK = 0,
    Success = 2,
    InvArg = 3,
    DeliveryErr = 4,
}

internal enum EExeState
{
    None = 0,
    Release,
    System,
    Display,
    Both,
}

internal enum EWinState
{
    None = 0,
    Normal,
    Minimized,
    Hidden,
    Close,
    ShowHelp,
}

internal enum ELog
{
    Normal,
    Info,
    Error,
    Develop,
}

/// <summary>
/// In the order of the CmbProcTgt items.
/// </summary>
internal enum EProcTgt
{
    Both,
    System,
    Display,
}

/// <summary>
/// In the order of the CmbProcArg items: Any compares the arguments whole with ArgStr.
/// </summary>
internal enum EProcArg
{
    Unset,
    Any,
    Regex,
}

internal enum ETimer
{
    None,
    Start,
    StartExit,
    Stop,
}

/// <summary>
/// The request of a start. A second start hands it to the running one through shared memory,
/// where Shrd writes it field by field within Marshal.SizeOf of this layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal struct SParam
{
    // The room of the two strings in characters, their terminating zero included.
    internal const int cFilePath = 260, cCommandLine = 4096;

    internal DateTime Start;
    internal EExeState ExeState;
    internal EWinState WinState;
    internal ETimer Timer;
    internal DateTime TimerDate;
    internal bool DevEnv;
    internal DateTime Send;
    internal bool Minim_Close;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = cFilePath)]
    internal string FilePath;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = cCommandLine)]
    internal string CommandLine;
}
