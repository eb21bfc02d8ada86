/*
 * Adds save-file serialization and reset and copy helpers to OutfitConfig. In the save format an
 * empty outfit (Num 0xFFFF) writes no Name, and Load uses Num, which it reads first, to decide
 * whether a name follows.
 */
namespace m
{
    using UnityEngine;

    class SOutfitCfg : OutfitConfig
    {
        public SOutfitCfg()
        {
        }

        public override string ToString ()
		{
            return Name ?? "--null--";
		}

        internal int WriteOutfit(CBaseIO io)
        {
            io.WriteUInt16(Num);
            if (!IsEmpty())
                io.WriteString (Name);
            io.WriteUInt16(Hue);
            io.WriteSByte(Preset);
            io.WriteByte(Saturation);
            io.WriteByte(Brightness);
            io.WriteByte(MinSat);
            io.WriteByte(Model);
            io.WriteBool(Invert);

            return 0;
        }

        internal void Load(CBaseIO io, int iSaveCfgID)
        {
            Num = io.ReadUInt16();
            Name = IsEmpty()
                       ? string.Empty
                       : io.ReadString();

            Hue = io.ReadUInt16();
            Preset = io.ReadSByte();
            Saturation = io.ReadByte();
            Brightness = io.ReadByte();
            MinSat = io.ReadByte();
            Model = io.ReadByte();
            Invert = io.ReadBoolean();
        }

        /// <summary>
        /// ResetAll clears the name as well; ResetOutfit below only marks the outfit empty and
        /// leaves Name as it is.
        /// </summary>
        internal void ResetAll ()
        {
            Name = string.Empty;
            SetEmpty ();
        }

        internal void ResetOutfit ()
        {
            SetEmpty ();
        }

        internal void CopyFrom(SOutfitCfg other)
        {
            CopyValuesFrom (other);

            Name = other.Name;
        }

        /// <summary>
        /// MemberwiseClone copies the fields one by one. Name is a string, so sharing it between
        /// the copies is harmless.
        /// </summary>
        internal SOutfitCfg CloneShallow ()
        {
            return base.MemberwiseClone() as SOutfitCfg;
        }

        internal SOutfitCfg Clone ()
        {
            return CloneShallow ();
        }
    }
}
