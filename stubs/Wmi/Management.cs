// Stand-in for WMI (System.Management), which exists only on Windows: Mono's assembly of that name
// leaves it unimplemented. It serves the class Win32_Process from /proc, with only the members that
// AvertSleep calls: Name, ExecutablePath and CommandLine of each process, all of them or those
// that a WHERE clause of the form  Name = "a" OR Name = "b"  selects.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management;

public class ManagementBaseObject
{
    private readonly Dictionary<string, object> Properties;

    internal ManagementBaseObject(Dictionary<string, object> properties)
    {
        Properties = properties;
    }

    /// <summary>
    /// An unknown property name throws KeyNotFoundException here, while System.Management throws
    /// ManagementException.
    /// </summary>
    public object this[string propertyName] => Properties[propertyName];
}

public class ManagementObjectCollection : IEnumerable, IDisposable
{
    private readonly List<ManagementBaseObject> Objects;

    internal ManagementObjectCollection(List<ManagementBaseObject> objects)
    {
        Objects = objects;
    }

    public IEnumerator GetEnumerator() => Objects.GetEnumerator();

    public void Dispose()
    {
    }

    [DllImport("libc", SetLastError = true)]
    private static extern int readlink(string path, byte[] buf, int bufsiz);

    private static string ReadLink(string path)
    {
        var buf = new byte[4096];
        int len = readlink(path, buf, buf.Length);
        return len <= 0 ? null : Encoding.UTF8.GetString(buf, 0, len);
    }

    /// <summary>
    /// Every process of /proc whose name passes the filter (null: all).
    /// </summary>
    internal static ManagementObjectCollection Win32Process(Predicate<string> name)
    {
        var ls = new List<ManagementBaseObject>();
        foreach (var dir in Directory.GetDirectories("/proc"))
        {
            if (!int.TryParse(Path.GetFileName(dir), out _))
            {
                continue;
            }
            try
            {
                string exe = ReadLink(Path.Combine(dir, "exe"));
                string nm = exe != null ? Path.GetFileName(exe) : File.ReadAllText(Path.Combine(dir, "comm")).TrimEnd('\n');
                if (name != null && !name(nm))
                {
                    continue;
                }
                // The command line is rebuilt from the arguments, with quotes added around any
                // that contain a space; Windows reports the command line as the process received
                // it.
                var args = File.ReadAllText(Path.Combine(dir, "cmdline")).TrimEnd('\0').Split('\0');
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].IndexOf(' ') >= 0)
                    {
                        args[i] = "\"" + args[i] + "\"";
                    }
                }
                string cl = string.Join(" ", args);
                ls.Add(new ManagementBaseObject(new Dictionary<string, object>
                {
                    ["Name"] = nm,
                    ["ExecutablePath"] = exe,
                    ["CommandLine"] = cl.Length == 0 ? null : cl,
                }));
            }
            catch (IOException)
            {
                // The process ended while it was read.
            }
        }
        return new ManagementObjectCollection(ls);
    }
}

public class ManagementClass : IDisposable
{
    private readonly string Path;

    public ManagementClass(string path)
    {
        Path = path;
    }

    public ManagementObjectCollection GetInstances()
    {
        // WMI can enumerate any class, but this stub serves only Win32_Process and throws
        // NotSupportedException for any other class.
        if (string.Compare(Path, "Win32_Process", true) != 0)
        {
            throw new NotSupportedException("WMI stand-in: class " + Path);
        }
        return ManagementObjectCollection.Win32Process(null);
    }

    public void Dispose()
    {
    }
}

public class ManagementObjectSearcher : IDisposable
{
    private static readonly Regex Select = new(@"^\s*SELECT\s+\*\s+FROM\s+Win32_Process(?:\s+WHERE\s+(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

    private static readonly Regex NameIs = new(@"^\s*Name\s*=\s*""((?:[^""\\]|\\.)*)""\s*(?:OR\s|$)", RegexOptions.IgnoreCase);

    private readonly string Query;

    public ManagementObjectSearcher(string queryString)
    {
        Query = queryString;
    }

    public ManagementObjectCollection Get()
    {
        // WMI runs any WQL, but this stub parses only this SELECT and Name = "..." terms joined by
        // OR, and throws NotSupportedException for anything else.
        var m = Select.Match(Query);
        if (!m.Success)
        {
            throw new NotSupportedException("WMI stand-in: query " + Query);
        }
        if (!m.Groups[1].Success)
        {
            return ManagementObjectCollection.Win32Process(null);
        }
        var names = new List<string>();
        for (string rest = m.Groups[1].Value; rest.Trim().Length != 0;)
        {
            var n = NameIs.Match(rest);
            if (!n.Success)
            {
                throw new NotSupportedException("WMI stand-in: condition " + rest);
            }
            names.Add(Regex.Replace(n.Groups[1].Value, @"\\(.)", "$1"));
            rest = rest.Substring(n.Length);
        }
        // WMI compares strings without regard to case.
        return ManagementObjectCollection.Win32Process(nm => names.Exists(na => string.Compare(na, nm, true) == 0));
    }

    public void Dispose()
    {
    }
}
