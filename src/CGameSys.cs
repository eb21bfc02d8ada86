using UnityEngine;

/// <summary>
/// Base of the game component: the init phases, the local ini file and the hooks that the game
/// overrides.
/// </summary>
internal class CGameSys : MonoBehaviour
{
    internal enum EStartGame
    {
        WorldTour
    }

    internal enum EInitPhase
    {
        None,
        Phase1
    }

    internal class CIniEntry
    {
    }

    /// <summary>
    /// Dev mode is switched on by DevMode under [Game] in the local ini file.
    /// </summary>
    internal class CDevMode
    {
        internal bool IsActive()
        {
            return CGlobal.m_pLocalFile.GetBool("Game", "DevMode", false);
        }
    }

    internal static EInitPhase m_Initializing;

    internal EStartGame m_StartGame;
    internal object m_pPlayerDB;
    internal CDevMode m_pDevMode = new CDevMode();
    internal bool m_Trial;

    /// <summary>
    /// Phase 1: starts the init timer and reads the local ini file from the game's folder.
    /// </summary>
    internal void Init(string iniFileName)
    {
        m_Initializing = EInitPhase.Phase1;
        CGlobal.m_Timer.Start();
        CGlobal.m_pLocalFile = new CIniFile(iniFileName);
    }

    internal void Init_Phase2(string gameName)
    {
        Debug.Log("Init_Phase2 - " + gameName);
        m_Initializing = EInitPhase.None;
    }

    internal void Finish()
    {
        ResetState();
    }

    /// <summary>
    /// Writes the local ini file, so flags set without a write are kept.
    /// </summary>
    internal void OnApplicationQuit()
    {
        CGlobal.m_pLocalFile.WriteToPath(null);
    }

    public virtual void ResetState()
    {
    }

    public virtual void UpdateTeamFlag()
    {
    }

    public virtual string GetSaveSummary()
    {
        return string.Empty;
    }

    public virtual bool IsEnabled(int _Index = 0)
    {
        return false;
    }
}
