using Library;
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AvertSleep;

internal static partial class AvertSleep
{
    /// <summary>
    /// Hands Param to the running instance: reads its window handle from the shared memory, writes
    /// the request after it and sends WM_APP with the key and this process id. Returns whether the
    /// request was delivered.
    /// </summary>
    internal static bool SendRequest()
    {
        long hWnd;
        try
        {
            using (var mmf = MemoryMappedFile.OpenExisting(CMy.ShmName))
            using (var mmva = mmf.CreateViewAccessor(0, SzSum))
            {
                hWnd = mmva.ReadInt64(0);
                if (hWnd == 0)
                {
                    return false;
                }

                Param.FilePath = Application.ExecutablePath;
                Param.CommandLine = CMy.Args;
                Param.Send = DateTime.Now;
                // Minimized and Close are handled without activating the running window.
                Param.Minim_Close = Param.WinState == EWinState.Minimized || Param.WinState == EWinState.Close;
                Shrd.Save(mmva, Param);
            }
        }
        catch (Exception)
        {
            return false;
        }

        NativeMethods.SetLastError(0);
        _ = NativeMethods.SendMessage(new IntPtr(hWnd), 0x8000, CMy.Key, (int)CMy.PId);   // WM_APP
        return Marshal.GetLastWin32Error() == 0;
    }
}

/// <summary>
/// The request record in the shared memory CMy.ShmName, after the window handle: the key, the
/// sender's error (0: none), then the fields of SParam one by one, within SzParam bytes.
/// </summary>
internal static class Shrd
{
    private const string csSave = "Save()";

    /// <summary>
    /// The string fields that Save cuts when they are longer than their room; a cut is reported to
    /// the receiver as the field's number, from 1.
    /// </summary>
    private static readonly string[] StrFields = { nameof(SParam.FilePath), nameof(SParam.CommandLine) };

    internal static void Save(MemoryMappedViewAccessor mmva, SParam param)
    {
        long pos = AvertSleep.SzI64;
        int err = 0;
        void Long(long v)
        {
            mmva.Write(pos, v);
            pos += sizeof(long);
        }
        void Int(int v)
        {
            mmva.Write(pos, v);
            pos += sizeof(int);
        }
        void Str(string s, int room, int field)
        {
            s ??= "";
            if (s.Length >= room)
            {
                s = s.Substring(0, room - 1);
                err = field;
            }
            mmva.WriteArray(pos, (s + '\0').ToCharArray(), 0, s.Length + 1);
            pos += room * sizeof(char);
        }

        Int(CMy.Key);
        long posErr = pos;
        Int(0);
        Long(param.Start.ToBinary());
        Int((int)param.ExeState);
        Int((int)param.WinState);
        Int((int)param.Timer);
        Long(param.TimerDate.ToBinary());
        Int(param.DevEnv ? 1 : 0);
        Long(param.Send.ToBinary());
        Int(param.Minim_Close ? 1 : 0);
        Str(param.FilePath, SParam.cFilePath, 1);
        Str(param.CommandLine, SParam.cCommandLine, 2);
        mmva.Write(posErr, err);
    }

    /// <summary>
    /// Reads the request written under key. ret is 0 on success, negative when this side could not
    /// read it (another key, or no request), positive when the sender reported a cut field; id and
    /// op name what failed. With clear, the request is removed once read so it is not read twice.
    /// </summary>
    internal static SParam Load(out int ret, out string id, out string op, long key, bool clear)
    {
        var param = new SParam();
        ret = -1;
        id = key.ToString();
        op = "Key";
        if (key != CMy.Key)
        {
            return param;
        }

        id = CMy.ShmName;
        op = "OpenExisting()";
        try
        {
            using (var mmf = MemoryMappedFile.OpenExisting(CMy.ShmName))
            {
                op = "CreateViewAccessor()";
                using (var mmva = mmf.CreateViewAccessor(0, AvertSleep.SzSum))
                {
                    op = "Read()";
                    long pos = AvertSleep.SzI64;
                    long Long()
                    {
                        pos += sizeof(long);
                        return mmva.ReadInt64(pos - sizeof(long));
                    }
                    int Int()
                    {
                        pos += sizeof(int);
                        return mmva.ReadInt32(pos - sizeof(int));
                    }
                    string Str(int room)
                    {
                        var chars = new char[room];
                        mmva.ReadArray(pos, chars, 0, room);
                        pos += room * sizeof(char);
                        int len = Array.IndexOf(chars, '\0');
                        return new string(chars, 0, len < 0 ? room : len);
                    }

                    if (Int() != key)
                    {
                        // Nothing was written under this key, or it was read already.
                        ret = -2;
                        return param;
                    }
                    int err = Int();
                    param.Start = DateTime.FromBinary(Long());
                    param.ExeState = (EExeState)Int();
                    param.WinState = (EWinState)Int();
                    param.Timer = (ETimer)Int();
                    param.TimerDate = DateTime.FromBinary(Long());
                    param.DevEnv = Int() != 0;
                    param.Send = DateTime.FromBinary(Long());
                    param.Minim_Close = Int() != 0;
                    param.FilePath = Str(SParam.cFilePath);
                    param.CommandLine = Str(SParam.cCommandLine);
                    if (clear)
                    {
                        mmva.Write(AvertSleep.SzI64, 0);
                    }

                    ret = err;
                    id = err > 0 ? StrFields[err - 1] : null;
                    op = err > 0 ? csSave : null;
                }
            }
        }
        catch (Exception ex)
        {
            ret = -3;
            op += " " + ex.Message;
        }
        return param;
    }
}
