/*
 * Builds a code point to glyph index dictionary from the font's cmap table. ReadCmap scans the
 * encoding records, keeping only Unicode ones, and peeks at each subtable's format. It then parses
 * the first format 12 subtable if there is one, and otherwise the first format 4. A font without
 * cmap, or without a usable subtable, yields an empty map rather than null.
 */
using System.Collections.Generic;
using System.IO;

namespace Elnonia.EmojiAssist.TTF
{
    /// <summary>
    /// The font's map from Unicode code point to glyph index, read from its Unicode cmap subtable
    /// (format 12 where there is one, else format 4).
    /// </summary>
    public class CharacterMap
    {
        /// <summary>
        /// Keys are code points and values are glyph indices; glyph 0 is never stored by format 4.
        /// </summary>
        public readonly Dictionary<int, int> Table = new Dictionary<int, int>();

        public static CharacterMap ReadCmap(BinaryReader reader, TableRecord[] tables)
        {
            var map = new CharacterMap();
            if (!SfntTables.SeekToTable(reader, tables, FourCC.Cmap, false))
                return map;

            // Subtable offsets in the encoding records count from the start of the cmap table.
            int start = reader.GetPosition();
            reader.ReadUInt16BE(); // version
            int count = reader.ReadUInt16BE();
            uint format4 = 0, format12 = 0;
            for (int i = 0; i < count; ++i)
            {
                int platform = reader.ReadUInt16BE();
                int encoding = reader.ReadUInt16BE();
                uint offset = reader.ReadUInt32BE();
                // Platform 0 is accepted with any encoding; platform 3 is accepted only with
                // encodings 1 and 10.
                if (platform != 0 && !(platform == 3 && (encoding == 1 || encoding == 10)))
                    continue;

                // The reader jumps to the subtable to read its format, then returns so the next
                // record can be read.
                int next = reader.GetPosition();
                reader.Seek((uint)start + offset);
                int format = reader.ReadUInt16BE();
                reader.Seek((uint)next);
                // Only the first subtable of each format is kept.
                if (format == 12 && format12 == 0)
                    format12 = offset;
                else if (format == 4 && format4 == 0)
                    format4 = offset;
            }

            // Format 12 is preferred because its 32-bit groups reach code points above 0xFFFF,
            // which format 4 cannot.
            if (format12 != 0)
            {
                reader.Seek((uint)start + format12);
                map.ReadFormat12(reader);
            }
            else if (format4 != 0)
            {
                reader.Seek((uint)start + format4);
                map.ReadFormat4(reader);
            }
            return map;
        }

        void ReadFormat4(BinaryReader reader)
        {
            reader.ReadBytes(6); // format, length, language
            // The field holds twice the segment count.
            int segments = reader.ReadUInt16BE() / 2;
            reader.ReadBytes(6); // searchRange, entrySelector, rangeShift
            ushort[] ends = reader.ReadUInt16ArrayBE(segments);
            reader.ReadUInt16BE(); // reservedPad
            ushort[] starts = reader.ReadUInt16ArrayBE(segments);
            ushort[] deltas = reader.ReadUInt16ArrayBE(segments);
            // The position of the idRangeOffset array is kept because each of its entries is an
            // offset counted from its own location.
            int rangeOffsets = reader.GetPosition();
            ushort[] ranges = reader.ReadUInt16ArrayBE(segments);

            for (int s = 0; s < segments; ++s)
            {
                // The loop variable is an int and the loop stops at 0xFFFF, so the final 0xFFFF
                // segment adds nothing.
                for (int c = starts[s]; c <= ends[s] && c != 0xFFFF; ++c)
                {
                    int glyph = c;
                    if (ranges[s] != 0)
                    {
                        // idRangeOffset counts from its own place in the array into glyphIdArray.
                        reader.Seek((uint)(rangeOffsets + s * 2 + ranges[s] + (c - starts[s]) * 2));
                        glyph = reader.ReadUInt16BE();
                        if (glyph == 0)
                            continue;
                    }
                    // The delta adds modulo 65536: glyph 20 with delta 0xFFF6 gives 10.
                    glyph = (glyph + deltas[s]) & 0xFFFF;
                    if (glyph != 0)
                        Table[c] = glyph;
                }
            }
        }

        void ReadFormat12(BinaryReader reader)
        {
            // These 12 bytes are the format, reserved, length and language fields.
            reader.ReadBytes(12); // format, reserved, length, language
            uint groups = reader.ReadUInt32BE();
            for (uint g = 0; g < groups; ++g)
            {
                uint first = reader.ReadUInt32BE();
                uint last = reader.ReadUInt32BE();
                uint glyph = reader.ReadUInt32BE();
                // Each group maps a run of consecutive codes: first 0x41, last 0x43 and glyph 5
                // give 0x41→5, 0x42→6 and 0x43→7.
                for (uint c = first; c <= last; ++c)
                    Table[(int)c] = (int)(glyph + c - first);
            }
        }
    }
}
