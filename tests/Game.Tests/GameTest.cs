using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs each test in an empty game folder with the game's statics cleared, and keeps what the
/// game logs.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string m_Folder = Directory.CreateTempSubdirectory().FullName;
    readonly string m_PreviousFolder = Directory.GetCurrentDirectory();
    readonly TextWriter m_PreviousOut = Console.Out;
    internal readonly StringWriter m_Log = new StringWriter();

    protected GameTest()
    {
        Directory.SetCurrentDirectory(m_Folder);
        Console.SetOut(m_Log);
        CGame.SaveData = null;
        CGame.SkipSave = false;
        CGlobal.m_pLocalFile = null;
        CSession.Clear();
    }

    public void Dispose()
    {
        Console.SetOut(m_PreviousOut);
        Directory.SetCurrentDirectory(m_PreviousFolder);
        Directory.Delete(m_Folder, true);
    }

    /// <summary>
    /// Creates the game component and sends it Start, as the engine does.
    /// </summary>
    internal static CGame Start()
    {
        CGame Game = new CGame();
        typeof(CGame).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game, null);
        return Game;
    }
}
