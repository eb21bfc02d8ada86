/*
 * Drives the game component through the engine's calls and checks the ini file, CGame.SaveData,
 * the save file and the log it leaves. Each test starts in an empty folder, and Start invokes the
 * game's Start by reflection, so its exceptions arrive wrapped in TargetInvocationException.
 */
using System.IO;
using System.Reflection;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void Start_ReadsTheIniAndStartsAFreshTour()
    {
        File.WriteAllText("Tennis.ini", "[WT_Intern]\nInWT=1\n");

        // With no save in the folder, Start must build a fresh tour.
        Start();

        Assert.True(CGlobal.m_pLocalFile.GetBool("WT_Intern", "InWT", false));
        Assert.Equal(CGameSys.EInitPhase.None, CGameSys.m_Initializing);
        Assert.True(CGame.SaveData.m_IsInWT);
        PlayerRecord Player = Assert.Single(CGame.SaveData.m_Players);
        Assert.True(Player.Human && Player.Active);
        Assert.Empty(CGame.SaveData.m_Matches);
        Assert.Contains("Time to init World Tour", m_Log.ToString());
    }

    [Fact]
    public void LoadOrRecoverSave_LoadsAGoodSave()
    {
        CGame Game = Start();
        CGame.SaveData.m_Players[0].Score = 7;
        Game.OnApplicationQuit();

        Start();

        Assert.Equal(7, CGame.SaveData.m_Players[0].Score);
        // No log line holds WT_, so the good save raises none of the reports the next tests check.
        Assert.DoesNotContain("WT_", m_Log.ToString());
    }

    [Fact]
    public void LoadOrRecoverSave_AVersionOutOfRangeStartsFreshAndReportsLocked()
    {
        // The four bytes form the little-endian version int, one past MaxSaveVersion; the tour is
        // then expected to restart fresh with the corrupted mark cleared.
        File.WriteAllBytes("WT_Current.Sav", new byte[] { CGame.MaxSaveVersion + 1, 0, 0, 0 });

        Start();

        Assert.Contains("WT_Locked", m_Log.ToString());
        Assert.True(CGame.SaveData.m_IsInWT);
        Assert.False(CGame.SaveData.m_SaveCorrupted);
        Assert.Single(CGame.SaveData.m_Players);
        Assert.False(CGlobal.m_pLocalFile.GetBool("Game", "SaveCorrupted", true));
    }

    [Fact]
    public void LoadOrRecoverSave_ACrashedLoadResetsAndIsReportedOnce()
    {
        // Four bytes of version leave one byte, so ReadShort for the player count throws
        // EndOfStreamException.
        File.WriteAllBytes("WT_Current.Sav", new byte[] { CGame.CurrentSaveVersion, 0, 0, 0, 1 });

        var Crash = Assert.Throws<TargetInvocationException>(() => Start());
        Assert.IsType<EndOfStreamException>(Crash.InnerException);
        // The mark is on disk before the throw, so it is written before the load.
        Assert.Contains("SaveCorrupted=1", File.ReadAllText("Tennis.ini"));

        // The next run logs WT_LoadCrashed, starts fresh, and its quit stores the mark as 2.
        Start().OnApplicationQuit();
        Assert.Contains("WT_LoadCrashed", m_Log.ToString());
        Assert.Single(CGame.SaveData.m_Players);
        Assert.Contains("SaveCorrupted=2", File.ReadAllText("Tennis.ini"));

        // At mark 2 a third run logs only a plain crashed line, so WT_LoadCrashed appears once.
        m_Log.GetStringBuilder().Clear();
        Start();
        Assert.Contains("crashed", m_Log.ToString());
        Assert.DoesNotContain("WT_LoadCrashed", m_Log.ToString());
    }

    /// <summary>
    /// Columns: ini, SaveInDevMode, SkipSave, m_IsInWT, expected save. NoSave, CreatingNewGame,
    /// DevMode without SaveInDevMode, SkipSave or being outside the tour each block the save.
    /// </summary>
    [Theory]
    [InlineData("", false, false, true, true)]
    [InlineData("[WT_Intern]\nNoSave=1\n", false, false, true, false)]
    [InlineData("[WT_Intern]\nCreatingNewGame=1\n", false, false, true, false)]
    [InlineData("[Game]\nDevMode=1\n", false, false, true, false)]
    [InlineData("[Game]\nDevMode=1\n", true, false, true, true)]
    [InlineData("", false, true, true, false)]
    [InlineData("", false, false, false, false)]
    public void OnApplicationQuit_SavesOnlyWhenAllowed(string a_Ini, bool a_SaveInDevMode, bool a_SkipSave, bool a_InWT, bool a_Saved)
    {
        File.WriteAllText("Tennis.ini", a_Ini);
        CGame Game = Start();
        CSession.SaveInDevMode = a_SaveInDevMode;
        CGame.SkipSave = a_SkipSave;
        CGame.SaveData.m_IsInWT = a_InWT;

        Game.OnApplicationQuit();

        Assert.Equal(a_Saved, File.Exists("WT_Current.Sav"));
        Assert.True(File.Exists("Tennis.ini"));
    }

    [Fact]
    public void UpdateTeamFlag_SetsSkipSaveOnceAnActiveSaveIsSeen()
    {
        File.WriteAllText("Tennis.ini", "[WT_Intern]\nInWT=1\n");
        CGame Game = Start();

        // Without a save file there is no active save; once SaveTour writes one, the same call
        // sets SkipSave.
        Game.UpdateTeamFlag();
        Assert.Null(CGame.GetActiveSaveName());
        Assert.False(CGame.SkipSave);

        CGame.SaveData.SaveTour("WT_Current.Sav", CWorldTour.ESaveMode.Current);
        Game.UpdateTeamFlag();
        Assert.Equal("WT_Current.Sav", CGame.GetActiveSaveName());
        Assert.True(CGame.SkipSave);
    }

    [Fact]
    public void GetSaveSummary_IsTheCurrentPlayerDBFile()
    {
        Assert.Equal("WT_Current.Sav", Start().GetSaveSummary());
    }

    [Fact]
    public void ResetGame_ClearsSessionPlayerDBAndSelection()
    {
        CGame Game = Start();
        CSession.SaveInDevMode = true;
        Game.m_pPlayerDB = new object();
        CSelection.SelectedIndex = 3;

        Game.ResetGame();

        Assert.False(CSession.SaveInDevMode);
        Assert.Null(Game.m_pPlayerDB);
        Assert.Equal(-1, CSelection.SelectedIndex);
    }
}
