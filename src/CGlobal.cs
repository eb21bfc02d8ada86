/*
 * Holds the game's shared statics (the local ini file, the init timer and the trial values) and
 * the classes behind the first two. CIniFile reads the whole file into sections of key and value
 * strings when it is built and answers typed lookups from memory. Setters change only memory, and
 * the file is rewritten only when WriteToPath runs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

internal static class CGlobal
{
    internal static CIniFile m_pLocalFile;
    internal static CTimer m_Timer = new CTimer();

    /// <summary>
    /// The trial build's values; these files set none.
    /// </summary>
    internal static double[] m_TrialValues = new double[3];

    internal static double GetTrialValue(int a)
    {
        // Only indexes 0 to 2 exist; any other index throws IndexOutOfRangeException.
        return m_TrialValues[a];
    }

    internal static int Index(bool value)
    {
        return value ? 1 : 0;
    }
}

/// <summary>
/// Times the game's init in milliseconds.
/// </summary>
internal class CTimer
{
    readonly Stopwatch m_Watch = new Stopwatch();

    internal void Start()
    {
        // Restart zeroes the elapsed time, so a second Start times from the new call.
        m_Watch.Restart();
    }

    internal void Stop()
    {
        m_Watch.Stop();
    }

    internal bool IsEnabled()
    {
        return m_Watch.IsRunning;
    }

    internal double GetValue()
    {
        // Gives the time so far while running, or the frozen time after Stop.
        return m_Watch.Elapsed.TotalMilliseconds;
    }
}

/// <summary>
/// An ini file of [Section] headers and Key=Value lines. Values are numbers: a bool is 1 or 0, and
/// any value but 0 reads as true.
/// </summary>
internal class CIniFile
{
    readonly string m_Path;
    readonly Dictionary<string, Dictionary<string, string>> m_Sections = new Dictionary<string, Dictionary<string, string>>();

    internal CIniFile(string path)
    {
        m_Path = path;
        // A missing file leaves no sections but keeps the path, so a later WriteToPath(null)
        // creates the file.
        if (!File.Exists(path))
        {
            return;
        }
        Dictionary<string, string> Section = null;
        foreach (string SRawLine in File.ReadAllLines(path))
        {
            string SLine = SRawLine.Trim();
            int IEquals = SLine.IndexOf('=');
            // The header test comes first, so "[A=B]" names a section; lines before any header,
            // and lines starting with '=', are skipped.
            if (SLine.StartsWith("[") && SLine.EndsWith("]"))
            {
                Section = GetSection(SLine.Substring(1, SLine.Length - 2));
            }
            else if (Section != null && IEquals > 0)
            {
                // Key and value are trimmed, so " DevMode = 1 " under [Game] stores "1"; a
                // repeated key keeps its last value, and a repeated header adds to the same
                // section.
                Section[SLine.Substring(0, IEquals).Trim()] = SLine.Substring(IEquals + 1).Trim();
            }
        }
    }

    Dictionary<string, string> GetSection(string name)
    {
        Dictionary<string, string> Section;
        if (!m_Sections.TryGetValue(name, out Section))
        {
            Section = new Dictionary<string, string>();
            m_Sections[name] = Section;
        }
        return Section;
    }

    double GetDouble(string section, string key, double defaultValue)
    {
        Dictionary<string, string> Entries;
        string SValue;
        double DValue;
        // A missing section or key, or text that is no number in invariant culture, gives
        // defaultValue.
        return m_Sections.TryGetValue(section, out Entries) && Entries.TryGetValue(key, out SValue)
               && double.TryParse(SValue, NumberStyles.Float, CultureInfo.InvariantCulture, out DValue)
               ? DValue : defaultValue;
    }

    internal void SetDouble(string section, string key, double value)
    {
        // "R" round-trips, so the value reads back unchanged; true is stored as "1".
        GetSection(section)[key] = value.ToString("R", CultureInfo.InvariantCulture);
    }

    internal bool GetBool(string section, string key, bool defaultValue)
    {
        return GetDouble(section, key, defaultValue ? 1 : 0) != 0;
    }

    internal void SetBool(string section, string key, bool value)
    {
        SetDouble(section, key, value ? 1 : 0);
    }

    /// <summary>
    /// With addIfMissing set, a missing key is added with its default value.
    /// </summary>
    internal int GetInt(string section, string key, int defaultValue, bool addIfMissing)
    {
        if (addIfMissing && !GetSection(section).ContainsKey(key))
        {
            SetDouble(section, key, defaultValue);
        }
        // The cast truncates toward zero: "2.9" reads as 2.
        return (int)GetDouble(section, key, defaultValue);
    }

    /// <summary>
    /// Writes the file to path, or to the path it was read from when path is null.
    /// </summary>
    internal void WriteToPath(string path)
    {
        List<string> Lines = new List<string>();
        foreach (KeyValuePair<string, Dictionary<string, string>> Section in m_Sections)
        {
            Lines.Add("[" + Section.Key + "]");
            foreach (KeyValuePair<string, string> Entry in Section.Value)
            {
                Lines.Add(Entry.Key + "=" + Entry.Value);
            }
        }
        // Only headers and entries are written, so comments and lines outside sections are lost.
        File.WriteAllLines(path ?? m_Path, Lines);
    }
}
