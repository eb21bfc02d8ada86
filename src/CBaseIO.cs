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

    internal CBaseIO(Stream stream)
    {
        m_Stream = stream;
        m_Reader = stream.CanRead ? new BinaryReader(stream, Encoding.UTF8, true) : null;
        m_Writer = stream.CanWrite ? new BinaryWriter(stream, Encoding.UTF8, true) : null;
    }

    /// <summary>
    /// The game's files all live in its folder, the working directory, so a name is looked up
    /// there whether it is marked as local or not.
    /// </summary>
    internal static bool FileExists(string fileName, bool local)
    {
        return File.Exists(fileName);
    }

    public void Dispose()
    {
        m_Writer?.Flush();
        m_Stream.Dispose();
    }

    internal void WriteByte(byte value) { m_Writer.Write(value); }
    internal void WriteSByte(sbyte value) { m_Writer.Write(value); }
    internal void WriteBool(bool value) { m_Writer.Write(value); }
    internal void WriteShort(short value) { m_Writer.Write(value); }
    internal void WriteUInt16(ushort value) { m_Writer.Write(value); }
    internal void WriteInt(int value) { m_Writer.Write(value); }
    internal void WriteFloat(float value) { m_Writer.Write(value); }
    internal void WriteString(string value) { m_Writer.Write(value); }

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
    internal CNetComSession(Stream stream) : base(stream)
    {
    }
}

/// <summary>
/// The online session's receiving end over a network stream.
/// </summary>
internal class CNetComReader : CBaseIO
{
    internal CNetComReader(Stream stream) : base(stream)
    {
    }
}
