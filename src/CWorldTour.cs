using System.Collections.Generic;
using System.IO;
using m;

/// <summary>
/// The world tour: its records and their save. A save holds the version, then the player
/// records, the match records and the outfits, each record in its own format.
/// </summary>
internal class CWorldTour
{
    internal enum ESaveMode
    {
        Current
    }

    internal enum EResetMode
    {
        Normal
    }

    /// <summary>
    /// A player's standing in one competition: per rank kind, a list of entries, the current one
    /// first.
    /// </summary>
    internal class CCompetition
    {
        internal const int NbRankKind = 2;

        internal class CEntry
        {
            internal int Value;
        }

        internal List<CEntry>[] Rank = new List<CEntry>[NbRankKind];

        internal CCompetition()
        {
            for (int i = 0; i < NbRankKind; i++)
            {
                Rank[i] = new List<CEntry> { new CEntry() };
            }
        }

        internal void Save(CBaseIO io)
        {
            foreach (List<CEntry> Entries in Rank)
            {
                io.WriteShort((short)Entries.Count);
                foreach (CEntry Entry in Entries)
                {
                    io.WriteInt(Entry.Value);
                }
            }
        }

        internal void Load(CBaseIO io, int iSaveCfgID)
        {
            foreach (List<CEntry> Entries in Rank)
            {
                Entries.Clear();
                for (int i = io.ReadShort(); i > 0; i--)
                {
                    Entries.Add(new CEntry { Value = io.ReadInt() });
                }
            }
        }
    }

    internal string[] m_SaveFiles = new string[] { "WT_Current.Sav" };
    internal bool m_IsInWT;
    internal bool m_SaveCorrupted;

    internal List<PlayerRecord> m_Players = new List<PlayerRecord>();
    internal List<MatchRecord> m_Matches = new List<MatchRecord>();
    internal SOutfitCfg[] m_Outfits = new SOutfitCfg[OutfitConfig.GetDefaultCount()];

    internal CWorldTour()
    {
        reset_tour_db(EResetMode.Normal);
    }

    internal void InitService()
    {
        ResetForFreshStart(true);
    }

    /// <summary>
    /// A fresh tour has one active human player, no matches and empty outfits.
    /// </summary>
    internal void reset_tour_db(EResetMode mode)
    {
        m_Players.Clear();
        m_Players.Add(new PlayerRecord { Human = true, Active = true });
        m_Matches.Clear();
        for (int i = 0; i < m_Outfits.Length; i++)
        {
            m_Outfits[i] = new SOutfitCfg();
        }
    }

    /// <summary>
    /// Starts a fresh tour, in the world tour when inWT is set.
    /// </summary>
    internal void ResetForFreshStart(bool inWT)
    {
        reset_tour_db(EResetMode.Normal);
        m_SaveCorrupted = false;
        m_IsInWT = inWT;
    }

    /// <summary>
    /// The player records live in the current save.
    /// </summary>
    internal string GetCurrentPlayerDBFile()
    {
        return m_SaveFiles[0];
    }

    /// <summary>
    /// The match records are needed only for the save.
    /// </summary>
    internal void FreeUnnecessaryStructures()
    {
        m_Matches.Clear();
    }

    internal void SaveTour(string fileName, ESaveMode mode)
    {
        using (CBaseIO IO = new CBaseIO(File.Create(fileName)))
        {
            IO.WriteInt(CGame.CurrentSaveVersion);
            IO.WriteShort((short)m_Players.Count);
            foreach (PlayerRecord Player in m_Players)
            {
                Player.Save(IO);
            }
            IO.WriteShort((short)m_Matches.Count);
            foreach (MatchRecord Match in m_Matches)
            {
                Match.Write(IO);
            }
            foreach (SOutfitCfg Outfit in m_Outfits)
            {
                Outfit.WriteOutfit(IO);
            }
        }
    }

    /// <summary>
    /// Loads the save, if there is one; a version outside the game's range marks the save as
    /// corrupted and loads nothing. A file that breaks off throws.
    /// </summary>
    internal void Load(string fileName, bool local)
    {
        m_SaveCorrupted = false;
        if (!CBaseIO.FileExists(fileName, local))
        {
            return;
        }
        using (CBaseIO IO = new CBaseIO(File.OpenRead(fileName)))
        {
            int iSaveCfgID = IO.ReadInt();
            if (iSaveCfgID < CGame.MinSaveVersion || iSaveCfgID > CGame.MaxSaveVersion)
            {
                m_SaveCorrupted = true;
                return;
            }
            m_Players.Clear();
            for (int i = IO.ReadShort(); i > 0; i--)
            {
                PlayerRecord Player = new PlayerRecord();
                Player.Load(IO, iSaveCfgID);
                m_Players.Add(Player);
            }
            m_Matches.Clear();
            for (int i = IO.ReadShort(); i > 0; i--)
            {
                MatchRecord Match = new MatchRecord();
                Match.Load(IO, iSaveCfgID);
                m_Matches.Add(Match);
            }
            foreach (SOutfitCfg Outfit in m_Outfits)
            {
                Outfit.Load(IO, iSaveCfgID);
            }
        }
    }
}
