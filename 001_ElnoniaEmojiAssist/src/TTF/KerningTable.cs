using System.Collections.Generic;
using System.IO;

namespace Elnonia.EmojiAssist.TTF
{
    /// <summary>
    /// The pairs of the 'kern' table's format 0 subtables: (left glyph, right glyph) to the
    /// adjustment in font units.
    /// </summary>
    public class KerningTable
    {
        public readonly Dictionary<(int, int), int> Pairs = new Dictionary<(int, int), int>();

        public static KerningTable ReadKerningTable(BinaryReader reader, TableRecord[] tables)
        {
            if (!SfntTables.SeekToTable(reader, tables, FourCC.Kern, false))
                return null;

            var kern = new KerningTable();
            // Version 0 is the OpenType layout; other versions are passed over.
            if (reader.ReadUInt16BE() != 0)
                return kern;

            int count = reader.ReadUInt16BE();
            for (int t = 0; t < count; ++t)
            {
                int start = reader.GetPosition();
                reader.ReadUInt16BE(); // version
                int length = reader.ReadUInt16BE();
                int coverage = reader.ReadUInt16BE();
                if (coverage >> 8 != 0)
                {
                    reader.Seek((uint)(start + length));
                    continue;
                }

                // The uint16 length overflows in large subtables, so a format 0 one ends with its
                // last pair.
                int pairs = reader.ReadUInt16BE();
                reader.ReadBytes(6); // searchRange, entrySelector, rangeShift
                for (int p = 0; p < pairs; ++p)
                {
                    int left = reader.ReadUInt16BE();
                    int right = reader.ReadUInt16BE();
                    kern.Pairs[(left, right)] = reader.ReadInt16BE();
                }
            }
            return kern;
        }
    }
}
