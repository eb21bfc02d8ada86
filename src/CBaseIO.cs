using System;
using System.IO;
using System.Text;

/// <summary>
/// Binary reads and writes over a stream, little-endian, strings length-prefixed in UTF-8. Reading
/// past the end of the stream throws.
/// </summary>
internal class CBaseIO : IDisposable
{
    readonly Stream m_Stream;
    readonly BinaryReader m_Reader;
    readonly BinaryWriter m_Writer;

    internal CBaseIO(Stream a)
    {
        m_Stream = a;
        m_Reader = a.CanRead ? new BinaryReader(a, Encoding.UTF8, true) : null;
        m_Writer = a.CanWrite ? new BinaryWriter(a, Encoding.UTF8, true) : null;
    }

    /// <summary>
    /// The game's files all live in its folder, the working directory, so a name is looked up
    /// there whether b marks it as local or not.
    /// </summary>
    internal static bool FileExists(string a, bool b)
    {
        return File.Exists(a);
    }

    public void Dispose()
    {
        m_Writer?.Flush();
        m_Stream.Dispose();
    }

    internal void WriteByte(byte a) { m_Writer.Write(a); }
    internal void WriteSByte(sbyte a) { m_Writer.Write(a); }
    internal void WriteBool(bool a) { m_Writer.Write(a); }
    internal void WriteShort(short a) { m_Writer.Write(a); }
    internal void WriteUInt16(ushort a) { m_Writer.Write(a); }
    internal void WriteInt(int a) { m_Writer.Write(a); }
    internal void WriteFloat(float a) { m_Writer.Write(a); }
    internal void WriteString(string a) { m_Writer.Write(a); }

    internal byte ReadByte() { return m_Reader.ReadByte(); }
    internal sbyte ReadSByte() { return m_Reader.ReadSByte(); }
    internal bool ReadBoolean() { return m_Reader.ReadBoolean(); }
    internal short ReadShort() { return m_Reader.ReadInt16(); }
    internal ushort ReadUInt16() { return m_Reader.ReadUInt16(); }
    internal int ReadInt() { return m_Reader.ReadInt32(); }
    internal float ReadFloat() { return m_Reader.ReadSingle(); }
    internal string ReadString() { return m_Reader.ReadString(); }
}

/// <summary>
/// The online session's sending end over a network stream.
/// </summary>
internal class CNetComSession : CBaseIO
{
    internal CNetComSession(Stream a) : base(a)
    {
    }
}

/// <summary>
/// The online session's receiving end over a network stream.
/// </summary>
internal class CNetComReader : CBaseIO
{
    internal CNetComReader(Stream a) : base(a)
    {
    }
}
