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

    internal CWorldTour.CCompetition[] Compet = CCompetList.Create(2);	
    internal short[] BestRank = new short[2];
    internal short[] Partner = new short[2];

    /// <summary>
    /// Flags are stored in one byte, so only the low eight bits of EHumanFlag values take effect.
    /// </summary>
    internal bool HasFlag(EHumanFlag a)
    {
        return (buflags & a) != 0;
    }

    internal void Set(EHumanFlag a)
    {
        buflags |= a;
    }

    internal void ClearFlag(EHumanFlag a)
    {
        buflags &= ~a;
    }

    #region Properties

    /// <summary>
    /// Always reads as 0; setting any other value fails the assertion.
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

    /// <summary>
    /// Field order here is the save format and must match Load exactly; writes flags, region, two
    /// competitions each followed by its best rank, partners, then the scalar fields.
    /// </summary>
    internal int Save(CBaseIO a)
    {
        a.WriteByte((byte)buflags);

        a.WriteByte(Region);
        
        // Loops a fixed 2 times while Load loops Compet.Length; both hold only while Compet keeps
        // two entries.
        for (int i = 0; i < 2; i ++)
        {
            Compet[i].Save(a);

            a.WriteShort(BestRank[i]);
        }
        
        for (int i = 0; i < Partner.Length; i ++)
        {
            a.WriteShort(Partner[i]);
        }

        a.WriteShort(Score);
        a.WriteSByte(Morale);
        a.WriteSByte(Fatigue);
        a.WriteFloat(Energy);
        a.WriteShort(CurrentLocation);
        a.WriteShort(TourNum);
        a.WriteSByte(NbTrainingHour);
        a.WriteSByte(Form);
        a.WriteByte(Condition);
        a.WriteByte(Mood);
        a.WriteFloat(Confidence);
        a.WriteShort(TrainingSurface);

        return 1;
    }

    /// <summary>
    /// iSaveCfgID is passed to each competition so it can read older layouts; the fields read here
    /// have no version branches.
    /// </summary>
    internal void Load(CBaseIO a, int iSaveCfgID)
    {
        buflags = (EHumanFlag)a.ReadByte(); Region = a.ReadByte();
        for (int i = 0; i < Compet.Length; i++)
        {
            Compet[i].Load(a, iSaveCfgID); BestRank[i] = a.ReadShort();
        }
        for (int i = 0; i < Partner.Length; i++)
        {
            Partner[i] = a.ReadShort();
        }
        Score = a.ReadShort(); Morale = a.ReadSByte(); Fatigue = a.ReadSByte(); Energy = a.ReadFloat(); CurrentLocation = a.ReadShort(); TourNum = a.ReadShort(); NbTrainingHour = a.ReadSByte(); Form = a.ReadSByte(); Condition = a.ReadByte(); Mood = a.ReadByte(); Confidence = a.ReadFloat(); TrainingSurface = a.ReadShort();
    }

    /// <summary>
    /// Returns the first entry of rank kind b for competition a; a must be 0 or 1.
    /// </summary>
    internal int GetRank(int a, ERankKind b)
    {
        return Compet[a].Rank[(int)b][0].Value;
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

    internal void Set(EMatchFlag a)
    {
        buflags |= a;
    }

    /// <summary>
    /// Side-specific flags are the base flag shifted left by the side value, e.g. a flag of 1 on
    /// side 1 sets bit 2. The shifted bit must still fit in the byte or it is lost.
    /// </summary>
    internal void Set(EMatchFlag a, ESide b)
    {
        buflags |= (EMatchFlag)((byte)a << (int)b);
    }

    internal void ClearFlag(EMatchFlag a)
    {
        buflags &= ~a;
    }

    internal void ClearFlagAt(EMatchFlag a, ESide b)
    {
        buflags &= ~(EMatchFlag)((byte)a << (int)b);
    }

    internal bool HasFlag(EMatchFlag a)
    {
        return (buflags & a) != 0;
    }

    internal bool HasFlagAt(EMatchFlag a, ESide b)
    {
        return (buflags & (EMatchFlag)((byte)a << (int)b)) != 0;
    }

    /// <summary>
    /// Writes 2x2 entries interleaved per cell (points, position, set outcome), then the scalars;
    /// Load reads the same order.
    /// </summary>
    internal int Write(CBaseIO a)
    {
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                a.WriteShort(Points[i][j]);
                a.WriteShort(Pos[i][j]);
                a.WriteSByte(SetOutcomes[i][j]);
            }
        }

        a.WriteShort(Score);
        a.WriteShort(Partner);
        a.WriteByte((byte)buflags);
        a.WriteSByte(LostRound);
        a.WriteInt(Gain);

        return 0;
    }

    internal void Load(CBaseIO a, int iSaveCfgID)
    {
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                Points[i][j] = a.ReadShort();
                Pos[i][j] = a.ReadShort();
                SetOutcomes[i][j] = a.ReadSByte();
            }
        }

        Score = a.ReadShort();
        Partner = a.ReadShort();
        buflags = (EMatchFlag)a.ReadByte();
        LostRound = a.ReadSByte();
        Gain = a.ReadInt();
    }

    /// <summary>
    /// After a reset, -1 marks Pos, Score, Partner and LostRound as unset, while Points and
    /// SetOutcomes are zeroed.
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

    internal void CopyFrom(MatchRecord a)
    {
        CArray.Copy(Points, a.Points, 0);
        CArray.Copy(Pos, a.Pos, 0);
        CArray.Copy(SetOutcomes, a.SetOutcomes, 0);
        Score = a.Score;
        Partner = a.Partner;
        buflags = a.buflags;
        LostRound = a.LostRound;
        Gain = a.Gain;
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
    /// A negative model count marks the model set as disabled.
    /// </summary>
    internal bool IsModelDisabled (int a)
    {
        return NbModel [a] < 0;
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

    public OutfitConfig ()
    {
        SetEmpty ();
    }

    internal static int GetDefaultCount ()
    {
        return 30;
    }
    
    public void Write (CNetComSession a)
    {
        a.WriteString (Name);

        a.WriteUInt16 (Num);
        a.WriteUInt16 (Hue);
        a.WriteSByte (Preset);
        a.WriteByte (Saturation);
        a.WriteByte (Brightness);
        a.WriteByte (MinSat);
        a.WriteByte (Model);
        a.WriteBool (Invert);
    }
    
    public void Read (CNetComReader a)
    {
        Name = a.ReadString ();

        Num = a.ReadUInt16 ();
        Hue = a.ReadUInt16 ();
        Preset = a.ReadSByte ();
        Saturation = a.ReadByte ();
        Brightness = a.ReadByte ();
        MinSat = a.ReadByte ();
        Model = a.ReadByte ();
        Invert = a.ReadBoolean ();
    }
    
    internal void SetEmpty ()
    {
        // 0xFFFF in Num marks an empty outfit.
        Num = 0xFFFF;
    }

    internal bool IsEmpty ()
    {
        return Num == 0xFFFF;
    }
    
    /// <summary>
    /// Name is not copied; callers that need it copy it separately.
    /// </summary>
    internal void CopyValuesFrom (OutfitConfig a)
    {
        Num = a.Num;
        Hue = a.Hue;
        Preset = a.Preset;
        Saturation = a.Saturation;
        Brightness = a.Brightness;
        MinSat = a.MinSat;
        Model = a.Model;
        Invert = a.Invert;
    }
    
    /// <summary>
    /// Compares every value field except Name; both arguments must be non-null or this throws.
    /// Invert uses XOR, which is true when they differ.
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

    public override bool Equals (object a)
    {
        OutfitConfig other = a as OutfitConfig;
        if (ReferenceEquals (other, null))
        {
            return false;
        }
        return this == other;
    }

    /// <summary>
    /// Hash comes from object identity, so equal outfits can have different hashes; do not use
    /// these as dictionary keys by value.
    /// </summary>
    public override int GetHashCode ()
    {
        return base.GetHashCode ();
    }
}
