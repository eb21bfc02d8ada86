/*
 * Holds the save-file records for players and matches, plus the preset and outfit settings types.
 * PlayerRecord and MatchRecord each write their fields to a CBaseIO in a fixed order, and their
 * Load methods must read in that exact order. Each record keeps its bit flags in buflags, which is
 * stored as a single byte. OutfitConfig serializes over a network session instead, and marks an
 * empty outfit with Num 0xFFFF.
 */
using System;    

internal partial class PlayerRecord
{
    internal byte Region;
    internal short Score;
    internal short CurrentLocation;
    internal short TourNum;
    internal short TrainingSurface;
    internal sbyte Morale;
    internal sbyte Fatigue;
    internal sbyte NbTrainingHour;
    internal sbyte Form;
    internal float Energy;
    internal float Confidence;
    internal byte Condition;
    internal byte Mood;

    /// <summary>
    /// Compet, BestRank and Partner each have two slots, read in parallel. Save loops a fixed 2
    /// times, but Load loops Compet.Length times, so all three arrays must keep length 2 for the
    /// formats to line up.
    /// </summary>
    internal CWorldTour.CCompetition[] Compet = CCompetList.Create(2);	
    internal short[] BestRank = new short[2];
    internal short[] Partner = new short[2];

    /// <summary>
    /// Returns true if any bit of the given mask is set, so passing a mask of several flags tests
    /// "any", not "all".
    /// </summary>
    internal bool HasFlag(EHumanFlag flag)
    {
        return (buflags & flag) != 0;
    }

    internal void Set(EHumanFlag flag)
    {
        buflags |= flag;
    }

    internal void ClearFlag(EHumanFlag flag)
    {
        buflags &= ~flag;
    }

    #region Properties

    /// <summary>
    /// Always reads 0; the setter stores nothing and only asserts that the value is 0.
    /// </summary>
    internal int CoachNum {
        get { return 0; }
        set { CAssert.Check(value == 0, string.Empty); }
    }

    internal bool Human
    {
        get { return HasFlag(EHumanFlag.E_HUMAN); }
        set
        {
            if (value)
            {
                Set(EHumanFlag.E_HUMAN);
            }
            else
            {
                ClearFlag(EHumanFlag.E_HUMAN);
            }
        }
    }

    internal bool Incapacitated {
        get { return HasFlag(EHumanFlag.E_INCAPACITATED); }
        set {
            if (value)
                Set(EHumanFlag.E_INCAPACITATED);
            else
                ClearFlag(EHumanFlag.E_INCAPACITATED); }
    }

    internal bool InCoachCenter
    {
        get { return HasFlag(EHumanFlag.E_IN_COACH_CENTER); }
        set
        {
            if (value)
            {
                Set(EHumanFlag.E_IN_COACH_CENTER);
            }
            else
            {
                ClearFlag(EHumanFlag.E_IN_COACH_CENTER);
            }
        }
    }

    internal bool Active
    {
        get { return HasFlag(EHumanFlag.E_ACTIVE); }
        set
        {
            if (value)
            {
                Set(EHumanFlag.E_ACTIVE);
            }
            else
            {
                ClearFlag(EHumanFlag.E_ACTIVE);
            }
        }
    }

    internal bool YearOff {
        get { return HasFlag(EHumanFlag.E_YEAROFF); }
        set {
            if (value)
                Set(EHumanFlag.E_YEAROFF);
            else
                ClearFlag(EHumanFlag.E_YEAROFF); }
    }

    internal bool LastYear
    {
        get { return HasFlag(EHumanFlag.E_LASTYEAR); }
        set
        {
            if (value)
            {
                Set(EHumanFlag.E_LASTYEAR);
            }
            else
            {
                ClearFlag(EHumanFlag.E_LASTYEAR);
            }
        }
    }

    internal bool WasHuman {
        get { return HasFlag(EHumanFlag.E_WASHUMAN); }
        set {
            if (value)
                Set(EHumanFlag.E_WASHUMAN);
            else
                ClearFlag(EHumanFlag.E_WASHUMAN); }
    }
    #endregion

    public override string ToString ()
	{
        return TourNum.ToString();
	}

    internal int Save(CBaseIO io)
    {
        // Only the low 8 bits of the flags are persisted.
        io.WriteByte((byte)buflags);

        io.WriteByte(Region);
        
        // For each competition, its data is followed at once by its best rank, interleaved rather
        // than grouped.
        for (int i = 0; i < 2; i ++)
        {
            Compet[i].Save(io);

            io.WriteShort(BestRank[i]);
        }
        
        for (int i = 0; i < Partner.Length; i ++)
        {
            io.WriteShort(Partner[i]);
        }

        io.WriteShort(Score);
        io.WriteSByte(Morale);
        io.WriteSByte(Fatigue);
        io.WriteFloat(Energy);
        io.WriteShort(CurrentLocation);
        io.WriteShort(TourNum);
        io.WriteSByte(NbTrainingHour);
        io.WriteSByte(Form);
        io.WriteByte(Condition);
        io.WriteByte(Mood);
        io.WriteFloat(Confidence);
        io.WriteShort(TrainingSurface);

        // Always returns 1.
        return 1;
    }

    /// <summary>
    /// iSaveCfgID is only passed on to the competition loads; the other fields are read the same
    /// way for every save version.
    /// </summary>
    internal void Load(CBaseIO io, int iSaveCfgID)
    {
        buflags = (EHumanFlag)io.ReadByte(); Region = io.ReadByte();
        for (int i = 0; i < Compet.Length; i++)
        {
            Compet[i].Load(io, iSaveCfgID); BestRank[i] = io.ReadShort();
        }
        for (int i = 0; i < Partner.Length; i++)
        {
            Partner[i] = io.ReadShort();
        }
        // Must stay in the same order as the writes in Save, from Score through TrainingSurface.
        Score = io.ReadShort(); Morale = io.ReadSByte(); Fatigue = io.ReadSByte(); Energy = io.ReadFloat(); CurrentLocation = io.ReadShort(); TourNum = io.ReadShort(); NbTrainingHour = io.ReadSByte(); Form = io.ReadSByte(); Condition = io.ReadByte(); Mood = io.ReadByte(); Confidence = io.ReadFloat(); TrainingSurface = io.ReadShort();
    }

    /// <summary>
    /// Returns the first entry of the given rank kind for competition competIndex, which must be 0 or 1.
    /// </summary>
    internal int GetRank(int competIndex, ERankKind kind)
    {
        // Example: GetRank(1, kind) returns Compet[1].Rank[(int)kind][0].Value. An index outside
        // 0–1 throws IndexOutOfRangeException.
        return Compet[competIndex].Rank[(int)kind][0].Value;
    }
}

internal partial class MatchRecord
{
    internal short Score;
    internal short Partner;
    internal sbyte LostRound;
    internal int Gain;
    internal short[][] Points = CArray.Create2D<short>(2, 2, true);
    internal short[][] Pos = CArray.Create2D<short>(2, 2, true);
    internal sbyte[][] SetOutcomes = CArray.Create2D<sbyte>(2, 2, true);

    internal void Set(EMatchFlag flag)
    {
        buflags |= flag;
    }

    /// <summary>
    /// The flag's bits are shifted left by the side's numeric value. For example, a flag of 0x01
    /// with a side value of 1 becomes 0x02. Bits shifted above bit 7 are lost when Write stores
    /// buflags as one byte.
    /// </summary>
    internal void Set(EMatchFlag flag, ESide side)
    {
        buflags |= (EMatchFlag)((byte)flag << (int)side);
    }

    internal void ClearFlag(EMatchFlag flag)
    {
        buflags &= ~flag;
    }

    /// <summary>
    /// Uses the same shift as Set(flag, side), so it clears only that side's copy of the flag.
    /// </summary>
    internal void ClearFlagAt(EMatchFlag flag, ESide side)
    {
        buflags &= ~(EMatchFlag)((byte)flag << (int)side);
    }

    internal bool HasFlag(EMatchFlag flag)
    {
        return (buflags & flag) != 0;
    }

    internal bool HasFlagAt(EMatchFlag flag, ESide side)
    {
        return (buflags & (EMatchFlag)((byte)flag << (int)side)) != 0;
    }

    /// <summary>
    /// For each (i, j) pair it writes Points, Pos and SetOutcomes interleaved, then the scalar
    /// fields. Load reads in this same order. Always returns 0.
    /// </summary>
    internal int Write(CBaseIO io)
    {
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                io.WriteShort(Points[i][j]);
                io.WriteShort(Pos[i][j]);
                io.WriteSByte(SetOutcomes[i][j]);
            }
        }

        io.WriteShort(Score);
        io.WriteShort(Partner);
        io.WriteByte((byte)buflags);
        io.WriteSByte(LostRound);
        io.WriteInt(Gain);

        return 0;
    }

    internal void Load(CBaseIO io, int iSaveCfgID)
    {
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                Points[i][j] = io.ReadShort();
                Pos[i][j] = io.ReadShort();
                SetOutcomes[i][j] = io.ReadSByte();
            }
        }

        Score = io.ReadShort();
        Partner = io.ReadShort();
        buflags = (EMatchFlag)io.ReadByte();
        LostRound = io.ReadSByte();
        Gain = io.ReadInt();
    }

    /// <summary>
    /// Pos, Score, Partner and LostRound use -1, while Points, SetOutcomes and Gain are reset to
    /// zero.
    /// </summary>
    internal void Reset()
    {
        buflags = 0;
        CArray.Clear(Points);
        CArray.Fill(Pos, (short)-1);
        CArray.Clear(SetOutcomes);
        Score = -1;
        Partner = -1;
        LostRound = -1;
        Gain = 0;
    }

    /// <summary>
    /// The arrays are not reassigned, so this record keeps its own array instances and takes the
    /// other record's values into them.
    /// </summary>
    internal void CopyFrom(MatchRecord other)
    {
        CArray.Copy(Points, other.Points, 0);
        CArray.Copy(Pos, other.Pos, 0);
        CArray.Copy(SetOutcomes, other.SetOutcomes, 0);
        Score = other.Score;
        Partner = other.Partner;
        buflags = other.buflags;
        LostRound = other.LostRound;
        Gain = other.Gain;
    }
}

internal class ModelPreset
{
    internal string Name;
    internal int NbPreset;
    internal bool IsHidden;
    internal float MinRate;
    internal float MaxRate;
    internal int[] Ranks = new int[2];
    internal int[] NbModel = new int[2];
    internal int[][] Models = new int[2][];

    /// <summary>
    /// index must be 0 or 1; a negative NbModel entry means that slot is disabled.
    /// </summary>
    internal bool IsModelDisabled (int index)
    {
        return NbModel [index] < 0;
    }

    internal bool IsModelDisabledFor (bool a)
    {
        return IsModelDisabled (CGlobal.Index (a));
    }
}

internal class OutfitConfig
{
    internal ushort Num;
    internal ushort Hue;
    internal sbyte Preset;
    internal byte Saturation;
    internal byte Brightness;
    internal byte MinSat;
    internal byte Model;
    internal bool Invert;

    internal string	Name = string.Empty;

    /// <summary>
    /// A new config starts empty (Num 0xFFFF), while the other numeric fields keep their zero
    /// defaults.
    /// </summary>
    public OutfitConfig ()
    {
        SetEmpty ();
    }

    internal static int GetDefaultCount ()
    {
        return 30;
    }
    
    /// <summary>
    /// The network layout always sends Name first, even for an empty outfit. Read consumes the
    /// fields in this order.
    /// </summary>
    public void Write (CNetComSession session)
    {
        session.WriteString (Name);

        session.WriteUInt16 (Num);
        session.WriteUInt16 (Hue);
        session.WriteSByte (Preset);
        session.WriteByte (Saturation);
        session.WriteByte (Brightness);
        session.WriteByte (MinSat);
        session.WriteByte (Model);
        session.WriteBool (Invert);
    }
    
    public void Read (CNetComReader reader)
    {
        Name = reader.ReadString ();

        Num = reader.ReadUInt16 ();
        Hue = reader.ReadUInt16 ();
        Preset = reader.ReadSByte ();
        Saturation = reader.ReadByte ();
        Brightness = reader.ReadByte ();
        MinSat = reader.ReadByte ();
        Model = reader.ReadByte ();
        Invert = reader.ReadBoolean ();
    }
    
    internal void SetEmpty ()
    {
        Num = 0xFFFF;
    }

    internal bool IsEmpty ()
    {
        return Num == 0xFFFF;
    }
    
    /// <summary>
    /// Copies every value field except Name.
    /// </summary>
    internal void CopyValuesFrom (OutfitConfig other)
    {
        Num = other.Num;
        Hue = other.Hue;
        Preset = other.Preset;
        Saturation = other.Saturation;
        Brightness = other.Brightness;
        MinSat = other.MinSat;
        Model = other.Model;
        Invert = other.Invert;
    }
    
    /// <summary>
    /// Compares every value field but not Name, so two configs with different names can still be
    /// equal. Both operands must be non-null, because their fields are read directly.
    /// </summary>
    public static bool operator != (OutfitConfig a, OutfitConfig b)
    {
        return a.Num != b.Num
               || a.Hue != b.Hue ||
               a.Preset != b.Preset ||
               a.Saturation != b.Saturation ||
               a.Brightness != b.Brightness ||
               a.MinSat != b.MinSat ||
               a.Model != b.Model ||
               a.Invert ^ b.Invert;
    }
    
    public static bool operator == (OutfitConfig a, OutfitConfig b)
    {
        return !(a != b);
    }

    public override bool Equals (object obj)
    {
        OutfitConfig other = obj as OutfitConfig;
        // ReferenceEquals is used for the null test because == here would call the overloaded
        // operator.
        if (ReferenceEquals (other, null))
        {
            return false;
        }
        return this == other;
    }

    public override int GetHashCode ()
    {
        return base.GetHashCode ();
    }
}
