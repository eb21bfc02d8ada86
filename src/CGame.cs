/*
 * Sets up the tennis game at startup, then loads or recovers the saved world tour, and saves the
 * current tour on quit. Start runs the base Init with "Tennis.ini" and then Init_Phase2, creates
 * the shared static SaveData, and calls LoadOrRecoverSave when m_LoadTour is set.
 * LoadOrRecoverSave guards the load with a "SaveCorrupted" flag in the local ini file, so a crash
 * during a load is detected on the next start. UpdateTeamFlag sets the static SkipSave whenever
 * GetActiveSaveName finds a save. That flag then stops OnApplicationQuit from writing
 * "WT_Current.Sav".
 */
using System;
using UnityEngine;

partial class CGame : CGameSys
{
    internal const int NoSaveSlot = -1;
    internal const string Version = "0.0";
    internal const int MinSaveVersion = 1;
    internal const int CurrentSaveVersion = 1;
    internal const int MaxSaveVersion = 2;

    public bool m_LoadMenuWhenStartGame;
    public bool m_LoadTour;

    internal static CWorldTour SaveData;
    internal static CGameSys.CIniEntry IniEntry;
    internal static bool LoadFlag;
    internal static bool SkipSave;

    /// <summary>
    /// Twenty surface entries; only index 13 differs from None.
    /// </summary>
    internal CStadium.ESurface[] Slots = new CStadium.ESurface[]
    {
        CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None,
        CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.Hardcourt_indoor,
        CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None, CStadium.ESurface.None
    };
    internal static CCoachCenter CoachCenter;

    internal static string[] EmptyArgs = new string[0];
    /// <summary>
    /// Plain static field; NoSaveSlot (-1) above is the matching sentinel for no slot.
    /// </summary>
    internal static int MaxSaveSlots = 7;
    internal static bool IsDebugBuild = false;
    internal static bool IsTrialBuild = false;
    internal static string[] ScreenNames = new string[]
    {
        "Game", "Win", "Lost", "Menu", "Menu_Ingame", "MatchEnd"
    };
    internal static string[] AchievementNames = new string[]
    {
        "NbAce_1", "NbAce_10", "NbAce_100", "NbAce_1000",
        "NbSeason_1", "NbSeason_2", "NbSeason_5", "NbSeason_10","NbSeason_16",
        "NbMatchWT_1", "NbMatchWT_10","NbMatchWT_100","NbMatchWT_1000",
        "NbReturnWinner_1", "NbReturnWinner_10", "NbReturnWinner_100",
        "RunDistance_1", "RunDistance_10", "RunDistance_100",
        "ShoulderHeightAccWinnerFH_1", "ShoulderHeightAccWinnerFH_10", "ShoulderHeightAccWinnerFH_100",
        "Rank1_0", "Rank1_1", "Rank1_2", "Rank1_3", "Rank1_4", "Rank10", "Rank20", "Rank50", "Rank100", "Rank200", "Rank500",
        "GrandSlamNonYear", "GrandSlam", "GrandSlamCareer",
        "SaveBreakPointWithAce", "Save3BreakPointInSameGameWithAce",
        "Win6_0", "Lose6_0",
        "BeatNumber1", "WinTieBreak", "VolleyDropShotWinner",
        "WinMatchAfterSavingMatchPoint", "LongRally",
        "Modding", "TheCoach", "Tactician", "ATeam", "FullyStaffed",
        "WithTennisCourtView","DanceWithTheStar",
        "AnOfferHeCantRefuse"
    };
    internal static string[] StatKeys = new string[]
    {
        "StatsVersion","LastRunTime",
        "Difficulty", "Difficulty3D",
        "PlayTimeWin","PlayTimeMac","PlayTimeLinux",
        "NbAce","NbSeason","NbMatchWT",
        "GrandSlamFlag","CareerScore","NbReturnWinner","RunDistance",
        "ShoulderHeightAccWinnerFH",
        "NbOnlineSingles", "NbOnlineDoublesVs", "NbOnlineDoublesCoop",
        "NbRealtTimeWorldTourMatchCoached","NbRealtTimeWorldTourMatchPlayed"
    };

    /// <summary>
    /// The game starts in world tour mode and will try to load the tour in Start unless m_LoadTour
    /// is cleared first.
    /// </summary>
    internal CGame()
    {
        m_StartGame = EStartGame.WorldTour;
        m_LoadTour = true;
    }

    public override bool IsEnabled(int _Index = 0)
    {

        return true;
    }

    void Start()
    {
        Debug.Log("Start - CGame");
        
        base.Init("Tennis.ini");
        Init_Phase2("Tennis Elbow Manager");

        // SaveData must exist before LoadOrRecoverSave, which dereferences it without a null
        // check.
        SaveData = new CWorldTour();
        if (m_LoadTour)
        {
            string SReport = LoadOrRecoverSave();
            if (SReport != null)
            {
                Debug.Log(SReport);
            }
        }
    }

    internal void ResetGame()
    {
        CSession.Clear();
        m_pPlayerDB = null;

        base.Finish();
    }

    public override void ResetState()
    {
        base.ResetState();
        CSelection.SelectedIndex = -1;
    }

    /// <summary>
    /// Returns SaveData.m_SaveFiles[0] only when all of these hold: there is no local ini file, or
    /// its InWT flag is set, or init is still in Phase1; SaveData exists; the first path is
    /// non-null; and that file exists. In every other case it returns null. The null check on
    /// m_pLocalFile comes first, so GetBool is never called on null.
    /// </summary>
    internal static string GetActiveSaveName()
    {
        return (CGlobal.m_pLocalFile == null
                || CGlobal.m_pLocalFile.GetBool("WT_Intern", "InWT", false) || m_Initializing == EInitPhase.Phase1)
               && SaveData != null && SaveData.m_SaveFiles[0] != null && CBaseIO.FileExists(SaveData.m_SaveFiles[0], true) ? SaveData.m_SaveFiles[0] : null;
    }

    public override void UpdateTeamFlag()
    {
        // The |= makes the flag sticky: once a save name is found, SkipSave stays true, and this
        // file never clears it.
        SkipSave |= GetActiveSaveName() != null;

        base.UpdateTeamFlag();
    }

    public override string GetSaveSummary()
    {
        return SaveData.GetCurrentPlayerDBFile();
    }

    internal void OnApplicationQuit()
    {
        // The tour is saved only when all five conditions hold: no new game is being created,
        // NoSave is off, the player is in the world tour, dev mode is off or the session allows
        // saving in it, and SkipSave is false.
        if (!CGlobal.m_pLocalFile.GetBool("WT_Intern", "CreatingNewGame", false)
            && !CGlobal.m_pLocalFile.GetBool("WT_Intern", "NoSave", false) && SaveData.m_IsInWT
            && (!m_pDevMode.IsActive() || CSession.SaveInDevMode)
            && !SkipSave)
        {
            SaveData.SaveTour("WT_Current.Sav", CWorldTour.ESaveMode.Current);
        }

        // Runs whether or not the save happened, and before the base quit handling.
        SaveData.FreeUnnecessaryStructures();
        base.OnApplicationQuit();
    }

    /// <summary>
    /// Returns a report key or null: "WT_Locked" when the load finished but marked the data
    /// corrupted, "WT_LoadCrashed" the first time a crashed load is detected, and null otherwise.
    /// </summary>
    internal string LoadOrRecoverSave()
    {
        bool FUseProfilerTimer = CGlobal.m_Timer.IsEnabled();
        double DHighResTimerValue = CGlobal.m_Timer.GetValue();
        string SCrashReport = null;

        SaveData.InitService();

        // Test if last current save loaded ok
        if (!CGlobal.m_pLocalFile.GetBool("Game", "SaveCorrupted", false))
        {
            // The flag is written and flushed before Load, so if the process dies inside Load, the
            // next start finds it still set and takes the else branch.
            CGlobal.m_pLocalFile.SetBool("Game", "SaveCorrupted", true);
            CGlobal.m_pLocalFile.WriteToPath(null); // ensure the flag is recorded in ini file

            SaveData.Load("WT_Current.Sav", true);

            // This line is reached only if Load returned normally.
            CGlobal.m_pLocalFile.SetBool("Game", "SaveCorrupted", false);
            CGlobal.m_pLocalFile.WriteToPath(null); // ensure the flag is recorded in ini file

            if (SaveData.m_SaveCorrupted)
            {
                SaveData.ResetForFreshStart(true);
                SCrashReport = "WT_Locked";
            }
        }
        else
        {
            // La derniere sauvegarde a crashee, on efface la sauvegarde courante
            Debug.Log(
                "Info: last attempt to load the current saved game crashed ! Starting a new game instead\n"
                );
            if (m_Trial)
            {
                CGlobal.m_pLocalFile.SetDouble("WT_Static", "WTA", CGlobal.GetTrialValue(2));
            }

            // After a crashed load, the current save is not loaded again; the tour database is
            // reset instead.
            SaveData.reset_tour_db(CWorldTour.EResetMode.Normal);

            // Storing 2 marks the crash as already reported, so a later pass through this branch
            // skips the report and returns null.
            if (CGlobal.m_pLocalFile.GetInt("Game", "SaveCorrupted", 0, true) != 2)
            {
                SCrashReport = "WT_LoadCrashed";
                CGlobal.m_pLocalFile.SetDouble("Game", "SaveCorrupted", 2d);
            }
        }

        Debug.LogFormat(
            "Time to init World Tour : {0:f1}ms",
            CGlobal.m_Timer.GetValue() - DHighResTimerValue
            );

        // The timer is stopped only when it was enabled on entry.
        if (FUseProfilerTimer)
        {
            CGlobal.m_Timer.Stop();
        }

        return SCrashReport;
    }
}
