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

        /// <summary>
        /// The name is written only for non-empty outfits; Load reads Num first and skips the name
        /// on the same condition, so the order must stay in step.
        /// </summary>
        internal int WriteOutfit(CBaseIO a)
        {
            a.WriteUInt16(Num);
            if (!IsEmpty())
                a.WriteString (Name);
            a.WriteUInt16(Hue);
            a.WriteSByte(Preset);
            a.WriteByte(Saturation);
            a.WriteByte(Brightness);
            a.WriteByte(MinSat);
            a.WriteByte(Model);
            a.WriteBool(Invert);

            return 0;
        }

        internal void Load(CBaseIO a, int b)
        {
            Num = a.ReadUInt16();
            // Empty outfits carry no name in the stream, so the name is set to empty rather than
            // read.
            Name = IsEmpty()
                       ? string.Empty
                       : a.ReadString();

            Hue = a.ReadUInt16();
            Preset = a.ReadSByte();
            Saturation = a.ReadByte();
            Brightness = a.ReadByte();
            MinSat = a.ReadByte();
            Model = a.ReadByte();
            Invert = a.ReadBoolean();
        }

        internal void ResetAll ()
        {
            Name = string.Empty;
            SetEmpty ();
        }

        /// <summary>
        /// Unlike ResetAll, this keeps the name.
        /// </summary>
        internal void ResetOutfit ()
        {
            SetEmpty ();
        }

        internal void CopyFrom(SOutfitCfg a)
        {
            CopyValuesFrom (a);

            Name = a.Name;
        }

        /// <summary>
        /// Memberwise copy; Name is a string, so sharing it between copies has no side effects.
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
