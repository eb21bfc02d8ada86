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
        return m_TrialValues[a];
    }

    internal static int Index(bool a)
    {
        return a ? 1 : 0;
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

    internal CIniFile(string a)
    {
        m_Path = a;
        if (!File.Exists(a))
        {
            return;
        }
        Dictionary<string, string> Section = null;
        foreach (string SLine in File.ReadAllLines(a))
        {
            string S = SLine.Trim();
            int I = S.IndexOf('=');
            if (S.StartsWith("[") && S.EndsWith("]"))
            {
                Section = GetSection(S.Substring(1, S.Length - 2));
            }
            else if (Section != null && I > 0)
            {
                Section[S.Substring(0, I).Trim()] = S.Substring(I + 1).Trim();
            }
        }
    }

    Dictionary<string, string> GetSection(string a)
    {
        Dictionary<string, string> Section;
        if (!m_Sections.TryGetValue(a, out Section))
        {
            Section = new Dictionary<string, string>();
            m_Sections[a] = Section;
        }
        return Section;
    }

    double GetDouble(string a, string b, double c)
    {
        Dictionary<string, string> Section;
        string S;
        double D;
        return m_Sections.TryGetValue(a, out Section) && Section.TryGetValue(b, out S)
               && double.TryParse(S, NumberStyles.Float, CultureInfo.InvariantCulture, out D) ? D : c;
    }

    internal void SetDouble(string a, string b, double c)
    {
        GetSection(a)[b] = c.ToString("R", CultureInfo.InvariantCulture);
    }

    internal bool GetBool(string a, string b, bool c)
    {
        return GetDouble(a, b, c ? 1 : 0) != 0;
    }

    internal void SetBool(string a, string b, bool c)
    {
        SetDouble(a, b, c ? 1 : 0);
    }

    /// <summary>
    /// With d set, a missing key is added with the default c.
    /// </summary>
    internal int GetInt(string a, string b, int c, bool d)
    {
        if (d && !GetSection(a).ContainsKey(b))
        {
            SetDouble(a, b, c);
        }
        return (int)GetDouble(a, b, c);
    }

    /// <summary>
    /// Writes the file to a, or to the path it was read from when a is null.
    /// </summary>
    internal void WriteToPath(string a)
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
        File.WriteAllLines(a ?? m_Path, Lines);
    }
}
