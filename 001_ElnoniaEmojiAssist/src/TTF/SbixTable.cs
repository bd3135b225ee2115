using System.Collections.Generic;
using System.IO;

namespace Elnonia.EmojiAssist.TTF
{
    public class SbixGlyph
    {
        public short OriginOffsetX;
        public short OriginOffsetY;
        public FourCC GraphicType;
        public byte[] Data;
    }

    public class SbixStrike
    {
        public int Ppem;
        public int Ppi;
        // One image record per glyph; null where the glyph has no image in this strike.
        public SbixGlyph[] Glyphs;
    }

    /// <summary>
    /// The standard bitmap graphics table: strikes of per-glyph images such as PNG.
    /// </summary>
    public class SbixTable
    {
        public List<SbixStrike> Strikes = new List<SbixStrike>();

        public static SbixTable Read(BinaryReader reader, TableRecord[] tables, BaseGlyph[] glyphs)
        {
            if (!SfntTables.SeekToTable(reader, tables, FourCC.Sbix, false))
                return null;

            int start = reader.GetPosition();
            reader.ReadBytes(4); // version, flags
            uint[] strikeOffsets = reader.ReadUInt32ArrayBE((int)reader.ReadUInt32BE());

            var sbix = new SbixTable();
            foreach (uint strikeOffset in strikeOffsets)
            {
                uint strikeStart = (uint)start + strikeOffset;
                reader.Seek(strikeStart);
                var strike = new SbixStrike { Ppem = reader.ReadUInt16BE(), Ppi = reader.ReadUInt16BE() };

                // Without glyphs the count comes from the first glyph data offset, which follows
                // the numGlyphs + 1 offsets.
                int glyphCount = glyphs != null ? glyphs.Length : (int)(reader.ReadUInt32BE() - 4) / 4 - 1;
                reader.Seek(strikeStart + 4);
                uint[] offsets = reader.ReadUInt32ArrayBE(glyphCount + 1);

                strike.Glyphs = new SbixGlyph[glyphCount];
                for (int i = 0; i < glyphCount; ++i)
                {
                    if (offsets[i + 1] <= offsets[i])
                        continue;
                    reader.Seek(strikeStart + offsets[i]);
                    strike.Glyphs[i] = new SbixGlyph
                    {
                        OriginOffsetX = reader.ReadInt16BE(),
                        OriginOffsetY = reader.ReadInt16BE(),
                        GraphicType = new FourCC(reader.ReadUInt32BE()),
                        Data = reader.ReadBytes((int)(offsets[i + 1] - offsets[i]) - 8)
                    };
                }
                sbix.Strikes.Add(strike);
            }
            return sbix;
        }
    }

    /// <summary>
    /// The header of the embedded bitmap location table (EBLC).
    /// </summary>
    public class SbitTable
    {
        public uint Version;
        public uint NumSizes;

        public static SbitTable Read(BinaryReader reader, TableRecord[] tables)
        {
            if (!SfntTables.SeekToTable(reader, tables, FourCC.EBLC, false))
                return null;
            return new SbitTable { Version = reader.ReadFixedBE(), NumSizes = reader.ReadUInt32BE() };
        }
    }
}
