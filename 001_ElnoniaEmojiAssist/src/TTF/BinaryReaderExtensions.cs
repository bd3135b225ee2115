/*
 * Reads big-endian integers and arrays from a BinaryReader, and gets or sets its stream position.
 * The font readers use these helpers to seek to an absolute offset and read fields in file order.
 */
using System.IO;

namespace Elnonia.EmojiAssist.TTF
{
    /// <summary>
    /// Big-endian reads, as every OpenType table stores its numbers.
    /// </summary>
    public static class BinaryReaderExtensions
    {
        public static int GetPosition(this BinaryReader reader)
        {
            return (int)reader.BaseStream.Position;
        }

        /// <summary>
        /// The position is absolute, counted from the start of the stream.
        /// </summary>
        public static void Seek(this BinaryReader reader, uint position)
        {
            reader.BaseStream.Seek(position, SeekOrigin.Begin);
        }

        public static ushort ReadUInt16BE(this BinaryReader reader)
        {
            // C# evaluates operands left to right, so the first byte read is the high one: bytes
            // 12 34 give 0x1234.
            return (ushort)(reader.ReadByte() << 8 | reader.ReadByte());
        }

        public static short ReadInt16BE(this BinaryReader reader)
        {
            // The 16 bits are reinterpreted as signed: 0xFFFE gives -2.
            return (short)reader.ReadUInt16BE();
        }

        public static uint ReadUInt32BE(this BinaryReader reader)
        {
            // The high half is read first: bytes 00 01 00 02 give 0x00010002.
            return (uint)reader.ReadUInt16BE() << 16 | reader.ReadUInt16BE();
        }

        // An OpenType ULONG is 32 bits.
        public static uint ReadULongBE(this BinaryReader reader)
        {
            return reader.ReadUInt32BE();
        }

        // The raw 16.16 value, e.g. 0x00020000 for version 2.0.
        public static uint ReadFixedBE(this BinaryReader reader)
        {
            return reader.ReadUInt32BE();
        }

        public static ushort[] ReadUInt16ArrayBE(this BinaryReader reader, int count)
        {
            // A count of 0 gives an empty array; a negative count throws when the array is
            // created.
            var values = new ushort[count];
            for (int i = 0; i < count; ++i)
                values[i] = reader.ReadUInt16BE();
            return values;
        }

        public static uint[] ReadUInt32ArrayBE(this BinaryReader reader, int count)
        {
            var values = new uint[count];
            for (int i = 0; i < count; ++i)
                values[i] = reader.ReadUInt32BE();
            return values;
        }
    }
}
