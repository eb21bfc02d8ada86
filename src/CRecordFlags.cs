using System;

/// <summary>
/// A player's flags, one bit each within a byte.
/// </summary>
[Flags]
internal enum EHumanFlag : byte
{
    E_HUMAN = 1,
    E_INCAPACITATED = 2,
    E_IN_COACH_CENTER = 4,
    E_ACTIVE = 8,
    E_YEAROFF = 16,
    E_LASTYEAR = 32,
    E_WASHUMAN = 64
}

/// <summary>
/// A match's flags within a byte; a side's flag is shifted left by the side.
/// </summary>
[Flags]
internal enum EMatchFlag : byte
{
}

internal enum ESide
{
    Left,
    Right
}

internal enum ERankKind
{
}

internal partial class PlayerRecord
{
    internal EHumanFlag buflags;
}

internal partial class MatchRecord
{
    internal EMatchFlag buflags;
}
