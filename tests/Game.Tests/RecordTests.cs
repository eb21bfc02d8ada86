/*
 * Checks the record types directly, without starting the game: the tour's file round trip, player
 * and match flags, match reset and copy, outfit save, copy and comparison, and an outfit's trip
 * over a loopback TCP connection.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using m;
using Xunit;

public class RecordTests : GameTest
{
    [Fact]
    public void Tour_SaveAndLoad_KeepsPlayerMatchAndOutfitRecords()
    {
        CWorldTour Tour = new CWorldTour();
        PlayerRecord Player = Tour.m_Players[0];
        // A new tour already holds one human, active player, so YearOff adds a third flag to check
        // after the load.
        Player.YearOff = true;
        Player.Region = 3; Player.Score = 1200; Player.Morale = -4; Player.Fatigue = 5; Player.Energy = 0.75f;
        Player.CurrentLocation = 12; Player.TourNum = 41; Player.NbTrainingHour = 6; Player.Form = -2;
        Player.Condition = 90; Player.Mood = 8; Player.Confidence = 0.5f; Player.TrainingSurface = 2;
        // The competition starts with one entry per rank kind, so the added entry sits at index 1,
        // which the load must restore.
        Player.Compet[1].Rank[1].Add(new CWorldTour.CCompetition.CEntry { Value = 17 });
        Player.BestRank[1] = 9; Player.Partner[0] = 33;
        MatchRecord Match = new MatchRecord();
        Match.Reset();
        Match.Points[1][0] = 4; Match.Pos[0][1] = 2; Match.SetOutcomes[1][1] = 1; Match.Gain = 5000;
        // Side Right shifts the flag left by one, storing the value 2.
        Match.Set((EMatchFlag)1, ESide.Right);
        Tour.m_Matches.Add(Match);
        // Index 1 relies on the tour holding at least two outfits, a count taken from
        // OutfitConfig.GetDefaultCount.
        Tour.m_Outfits[1].Num = 7; Tour.m_Outfits[1].Name = "Home"; Tour.m_Outfits[1].Hue = 300;
        Tour.SaveTour("WT_Current.Sav", CWorldTour.ESaveMode.Current);

        CWorldTour Loaded = new CWorldTour();
        // Load ignores the local flag and opens the name in the working directory, the test's
        // folder.
        Loaded.Load("WT_Current.Sav", true);

        PlayerRecord LoadedPlayer = Assert.Single(Loaded.m_Players);
        Assert.True(LoadedPlayer.Human && LoadedPlayer.Active && LoadedPlayer.YearOff);
        Assert.Equal(17, LoadedPlayer.Compet[1].Rank[1][1].Value);
        MatchRecord LoadedMatch = Assert.Single(Loaded.m_Matches);
        Assert.Equal(4, LoadedMatch.Points[1][0]);
        Assert.True(LoadedMatch.HasFlagAt((EMatchFlag)1, ESide.Right));
        Assert.Equal("Home", Loaded.m_Outfits[1].Name);
        // Every field was set apart from its neighbours, so a field read out of order saves again
        // differently.
        Loaded.SaveTour("Again.Sav", CWorldTour.ESaveMode.Current);
        Assert.Equal(File.ReadAllBytes("WT_Current.Sav"), File.ReadAllBytes("Again.Sav"));
    }

    [Fact]
    public void PlayerRecord_EachFlagIsSetAndClearedAlone()
    {
        var Flags = new (EHumanFlag Flag, Func<PlayerRecord, bool> Get, Action<PlayerRecord, bool> Set)[]
        {
            (EHumanFlag.E_HUMAN, p => p.Human, (p, v) => p.Human = v),
            (EHumanFlag.E_INCAPACITATED, p => p.Incapacitated, (p, v) => p.Incapacitated = v),
            (EHumanFlag.E_IN_COACH_CENTER, p => p.InCoachCenter, (p, v) => p.InCoachCenter = v),
            (EHumanFlag.E_ACTIVE, p => p.Active, (p, v) => p.Active = v),
            (EHumanFlag.E_YEAROFF, p => p.YearOff, (p, v) => p.YearOff = v),
            (EHumanFlag.E_LASTYEAR, p => p.LastYear, (p, v) => p.LastYear = v),
            (EHumanFlag.E_WASHUMAN, p => p.WasHuman, (p, v) => p.WasHuman = v)
        };
        foreach (var F in Flags)
        {
            PlayerRecord Player = new PlayerRecord();
            // On a fresh record the setter must produce exactly its own bit, nothing else.
            F.Set(Player, true);
            Assert.Equal(F.Flag, Player.buflags);
            Assert.True(F.Get(Player));

            // 0x7F is all seven flags, 1+2+4+8+16+32+64 = 127; clearing one must leave the other
            // six.
            Player.buflags = (EHumanFlag)0x7F;
            F.Set(Player, false);
            Assert.Equal((EHumanFlag)0x7F & ~F.Flag, Player.buflags);
            Assert.False(F.Get(Player));
        }
    }

    [Fact]
    public void PlayerRecord_GetRankReadsTheFirstEntryAndCoachNumChecks()
    {
        PlayerRecord Player = new PlayerRecord();
        // The first entry of competition 1, rank kind 1, gets 5; the appended 9 must not be what
        // GetRank returns.
        Player.Compet[1].Rank[1][0].Value = 5;
        Player.Compet[1].Rank[1].Add(new CWorldTour.CCompetition.CEntry { Value = 9 });

        Assert.Equal(5, Player.GetRank(1, (ERankKind)1));
        // Competition 0 keeps its default entry, whose Value is 0.
        Assert.Equal(0, Player.GetRank(0, (ERankKind)1));
        Player.CoachNum = 0;
        // CoachNum accepts 0 and throws InvalidOperationException for 1.
        Assert.Throws<InvalidOperationException>(() => Player.CoachNum = 1);
    }

    [Fact]
    public void MatchRecord_SideFlagsShiftBySide()
    {
        MatchRecord Match = new MatchRecord();
        // Right is 1, so flag 1 is stored as 1 << 1 = 2, and the same flag seen from Left, bit 1,
        // stays clear.
        Match.Set((EMatchFlag)1, ESide.Right);
        Assert.Equal((EMatchFlag)2, Match.buflags);
        Assert.True(Match.HasFlagAt((EMatchFlag)1, ESide.Right));
        Assert.False(Match.HasFlagAt((EMatchFlag)1, ESide.Left));

        // Without a side the flag is set unshifted, giving 3; clearing it at Right removes only
        // the 2.
        Match.Set((EMatchFlag)1);
        Match.ClearFlagAt((EMatchFlag)1, ESide.Right);
        Assert.Equal((EMatchFlag)1, Match.buflags);
        Match.ClearFlag((EMatchFlag)1);
        Assert.False(Match.HasFlag((EMatchFlag)1));
    }

    [Fact]
    public void MatchRecord_ResetAndCopyFrom()
    {
        MatchRecord Match = new MatchRecord();
        Match.Points[0][1] = 3; Match.SetOutcomes[1][0] = 2; Match.Gain = 10;
        Match.Set((EMatchFlag)4);

        Match.Reset();

        // Reset leaves Points and SetOutcomes at zero but Pos, Score, Partner and LostRound at -1.
        Assert.Equal(new[] { new short[] { 0, 0 }, new short[] { 0, 0 } }, Match.Points);
        Assert.Equal(new[] { new short[] { -1, -1 }, new short[] { -1, -1 } }, Match.Pos);
        Assert.Equal(new[] { new sbyte[] { 0, 0 }, new sbyte[] { 0, 0 } }, Match.SetOutcomes);
        Assert.Equal(new int[] { -1, -1, -1 }, new int[] { Match.Score, Match.Partner, Match.LostRound });
        Assert.Equal(0, Match.Gain);
        Assert.Equal((EMatchFlag)0, Match.buflags);

        Match.Points[1][1] = 6; Match.Pos[1][0] = 4; Match.Score = 2; Match.Set((EMatchFlag)8);
        MatchRecord Copy = new MatchRecord();
        Copy.CopyFrom(Match);
        // Changing the source after CopyFrom must not reach the copy, so its rows are not shared;
        // LostRound -1 comes over from the reset.
        Match.Points[1][1] = 0;
        Assert.Equal(6, Copy.Points[1][1]);
        Assert.Equal(4, Copy.Pos[1][0]);
        Assert.Equal(-1, Copy.LostRound);
        Assert.Equal(2, Copy.Score);
        Assert.True(Copy.HasFlag((EMatchFlag)8));
    }

    [Fact]
    public void SOutfitCfg_AnEmptyOutfitIsSavedWithoutAName()
    {
        // The name does not make an outfit non-empty: this one writes 10 bytes and no name.
        SOutfitCfg Empty = new SOutfitCfg { Name = "Lost" };
        SOutfitCfg Named = new SOutfitCfg { Name = "Away", Num = 2, Model = 4, Invert = true };
        MemoryStream Stream = new MemoryStream();
        using (CBaseIO IO = new CBaseIO(Stream))
        {
            Empty.WriteOutfit(IO);
            Assert.Equal(10, Stream.Length);
            Named.WriteOutfit(IO);
            // Both outfits went into the same stream, so it is rewound to read them back in order.
            Stream.Position = 0;
            SOutfitCfg Loaded = new SOutfitCfg { Name = "Old" };
            Loaded.Load(IO, CGame.CurrentSaveVersion);
            // Loading the empty outfit replaces the old name with an empty one.
            Assert.Equal(string.Empty, Loaded.Name);
            Loaded.Load(IO, CGame.CurrentSaveVersion);
            Assert.Equal("Away", Loaded.Name);
            Assert.True(Loaded == Named);
        }
    }

    [Fact]
    public void SOutfitCfg_ResetCopyAndClone()
    {
        SOutfitCfg Outfit = new SOutfitCfg { Name = "Home", Num = 3, Hue = 12 };

        SOutfitCfg Clone = Outfit.Clone();
        SOutfitCfg Copy = new SOutfitCfg();
        Copy.CopyFrom(Outfit);
        // ResetOutfit empties the values but keeps the name; ResetAll clears the name too.
        Outfit.ResetOutfit();

        Assert.True(Outfit.IsEmpty());
        Assert.Equal("Home", Outfit.Name);
        Outfit.ResetAll();
        Assert.Equal(string.Empty, Outfit.Name);
        // Clone and Copy were taken before the resets and must still hold Home and 3.
        Assert.NotSame(Outfit, Clone);
        Assert.True(Clone == Copy);
        Assert.Equal("Home", Clone.Name);
        Assert.Equal("Home", Copy.Name);
        Assert.Equal(3, Copy.Num);
    }

    [Fact]
    public void OutfitConfig_CrossesTheOnlineSessionAndCompares()
    {
        OutfitConfig Sent = new OutfitConfig { Name = "Net", Num = 1, Hue = 2, Preset = -3, Saturation = 4, Brightness = 5, MinSat = 6, Model = 7, Invert = true };
        // Port 0 lets the system choose a free port, read back from LocalEndpoint for the connect.
        TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
        Listener.Start();
        OutfitConfig Received = new OutfitConfig();
        using (TcpClient Client = new TcpClient())
        {
            // The listener queues the connection, so Connect returns before AcceptTcpClient is
            // called on the same thread.
            Client.Connect(IPAddress.Loopback, ((IPEndPoint)Listener.LocalEndpoint).Port);
            using (TcpClient Server = Listener.AcceptTcpClient())
            {
                Sent.Write(new CNetComSession(Client.GetStream()));
                Received.Read(new CNetComReader(Server.GetStream()));
            }
        }
        Listener.Stop();

        Assert.Equal("Net", Received.Name);
        Assert.True(Received == Sent);
        Assert.True(Received.Equals(Sent));
        Assert.False(Received.Equals(null));
        // Each change alters one field of a copy, so each field must take part in the comparison.
        foreach (Action<OutfitConfig> Change in new Action<OutfitConfig>[]
        {
            o => o.Num++, o => o.Hue++, o => o.Preset++, o => o.Saturation++, o => o.Brightness++,
            o => o.MinSat++, o => o.Model++, o => o.Invert = false
        })
        {
            OutfitConfig Changed = new OutfitConfig();
            Changed.CopyValuesFrom(Sent);
            Change(Changed);
            Assert.True(Changed != Sent);
        }
    }

    [Fact]
    public void ModelPreset_IsModelDisabledFor()
    {
        ModelPreset Preset = new ModelPreset();
        // With -1 in the first slot and 3 in the second, the model is expected disabled for false
        // and enabled for true.
        Preset.NbModel[0] = -1;
        Preset.NbModel[1] = 3;

        Assert.True(Preset.IsModelDisabledFor(false));
        Assert.False(Preset.IsModelDisabledFor(true));
    }
}
