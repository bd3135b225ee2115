/*
 * Reads the sfnt table directory and the header, metrics, name, loca and glyf data of a TrueType
 * or OpenType font from one shared BinaryReader. ReadFaceHeader turns the directory into
 * TableRecords, and every table reader then calls SeekToTable to jump to its table before reading.
 * Each reader leaves the stream wherever it stopped, and the metrics readers do not seek at all,
 * so their caller must position the reader first. Values feed later calls: IndexFormat from
 * ReadHead and GlyphCount from ReadMaxp go into ReadLoca, whose locations ReadGlyph then uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Elnonia.EmojiAssist.TTF
{
    /// <summary>
    /// A tag is four characters packed big-endian into a uint, the same way the table directory
    /// stores it.
    /// </summary>
    public struct FourCC
    {
        public static readonly FourCC Head = new FourCC("head");
        public static readonly FourCC Maxp = new FourCC("maxp");
        public static readonly FourCC Post = new FourCC("post");
        /// <summary>
        /// The slash is part of this four-character tag.
        /// </summary>
        public static readonly FourCC OS_2 = new FourCC("OS/2");
        public static readonly FourCC Name = new FourCC("name");
        public static readonly FourCC Cmap = new FourCC("cmap");
        public static readonly FourCC Kern = new FourCC("kern");
        public static readonly FourCC Hhea = new FourCC("hhea");
        public static readonly FourCC Hmtx = new FourCC("hmtx");
        public static readonly FourCC Vhea = new FourCC("vhea");
        public static readonly FourCC Vmtx = new FourCC("vmtx");
        public static readonly FourCC Loca = new FourCC("loca");
        public static readonly FourCC Glyf = new FourCC("glyf");
        public static readonly FourCC CBLC = new FourCC("CBLC");
        public static readonly FourCC CBDT = new FourCC("CBDT");
        public static readonly FourCC EBLC = new FourCC("EBLC");
        public static readonly FourCC Sbix = new FourCC("sbix");

        public readonly uint Value;

        public FourCC(uint value)
        {
            Value = value;
        }

        /// <summary>
        /// "cmap" packs to 0x636D6170; a tag shorter than four characters throws, and characters
        /// after the fourth are ignored.
        /// </summary>
        public FourCC(string tag) : this((uint)(tag[0] << 24 | tag[1] << 16 | tag[2] << 8 | tag[3]))
        {
        }

        public override string ToString()
        {
            // This reverses the string constructor, turning each byte into one character.
            return new string(new[] { (char)(Value >> 24), (char)(Value >> 16 & 0xFF), (char)(Value >> 8 & 0xFF), (char)(Value & 0xFF) });
        }
    }

    public struct TableRecord
    {
        public FourCC Tag;
        /// <summary>
        /// The offset is counted from the start of the file; ReadFaceHeader copies it straight from
        /// the directory.
        /// </summary>
        public uint Offset;
        public uint Length;
    }

    [Flags]
    public enum HeadFlags : ushort
    {
        None = 0,
        /// <summary>
        /// This is bit 3 of the head table flags, value 8.
        /// </summary>
        IntegerPpem = 1 << 3
    }

    public struct FaceHeader
    {
        public int UnitsPerEm;
        public HeadFlags Flags;
        /// <summary>
        /// ReadLoca uses this value: 0 means 16-bit halved offsets and 1 means 32-bit offsets.
        /// </summary>
        public int IndexFormat;
        public int GlyphCount;
        public bool IsFixedPitch;
    }

    public struct MetricsHeader
    {
        /// <summary>
        /// This is the number of full advance and bearing records in hmtx or vmtx.
        /// </summary>
        public int MetricCount;
    }

    public struct MetricsEntry
    {
        public int Advance;
        public int FrontSideBearing;
    }

    /// <summary>
    /// usWeightClass is cast directly to this enum, so a value such as 450 is kept even though it
    /// has no named member.
    /// </summary>
    public enum FontWeight
    {
        Unknown = 0,
        Thin = 100,
        ExtraLight = 200,
        Light = 300,
        Normal = 400,
        Medium = 500,
        SemiBold = 600,
        Bold = 700,
        ExtraBold = 800,
        Black = 900
    }

    public enum FontStretch
    {
        Unknown = 0,
        UltraCondensed = 1,
        ExtraCondensed = 2,
        Condensed = 3,
        SemiCondensed = 4,
        Normal = 5,
        SemiExpanded = 6,
        Expanded = 7,
        ExtraExpanded = 8,
        UltraExpanded = 9
    }

    /// <summary>
    /// ReadOS2 derives this style from the fsSelection bits.
    /// </summary>
    public enum FontStyle
    {
        Regular,
        Italic,
        Oblique
    }

    public struct OS2Data
    {
        /// <summary>
        /// XHeight and CapHeight stay 0 unless the OS/2 table is version 2 or later.
        /// </summary>
        public int XHeight;
        public int CapHeight;
        public FontWeight Weight;
        public FontStretch Stretch;
        public FontStyle Style;
    }

    /// <summary>
    /// Any field with no matching name record stays null.
    /// </summary>
    public class NameData
    {
        public string FamilyName;
        public string SubfamilyName;
        public string UniqueID;
        public string FullName;
        public string Version;
        public string Description;
        public string TypographicFamilyName;
        public string TypographicSubfamilyName;
    }

    /// <summary>
    /// Readers for the sfnt table directory and the tables of an OpenType font.
    /// </summary>
    public static class SfntTables
    {
        /// <summary>
        /// The directory is read from the current position, so the reader must already be at the
        /// start of the font; each record is 16 bytes and the checksum is skipped.
        /// </summary>
        public static TableRecord[] ReadFaceHeader(BinaryReader reader)
        {
            reader.ReadUInt32BE(); // sfntVersion
            int count = reader.ReadUInt16BE();
            reader.ReadBytes(6); // searchRange, entrySelector, rangeShift

            var tables = new TableRecord[count];
            for (int i = 0; i < count; ++i)
            {
                tables[i].Tag = new FourCC(reader.ReadUInt32BE());
                reader.ReadUInt32BE(); // checksum
                tables[i].Offset = reader.ReadUInt32BE();
                tables[i].Length = reader.ReadUInt32BE();
            }
            return tables;
        }

        public static int FindTable(TableRecord[] tables, FourCC tag)
        {
            // This is a linear search, and the first record with a given tag wins.
            for (int i = 0; i < tables.Length; ++i)
                if (tables[i].Tag.Value == tag.Value)
                    return i;
            return -1;
        }

        /// <summary>
        /// When the table is missing, a required one throws InvalidDataException and an optional
        /// one returns false with the reader left where it was.
        /// </summary>
        public static bool SeekToTable(BinaryReader reader, TableRecord[] tables, FourCC tag, bool required)
        {
            int index = FindTable(tables, tag);
            if (index == -1)
            {
                if (required)
                    throw new InvalidDataException("Missing required table '" + tag + "'.");
                return false;
            }
            reader.Seek(tables[index].Offset);
            return true;
        }

        public static void ReadHead(BinaryReader reader, TableRecord[] tables, out FaceHeader header)
        {
            SeekToTable(reader, tables, FourCC.Head, true);
            header = new FaceHeader();
            // The fields skipped here are 4 bytes each; flags and unitsPerEm follow.
            reader.ReadBytes(16); // version, fontRevision, checkSumAdjustment, magicNumber
            header.Flags = (HeadFlags)reader.ReadUInt16BE();
            header.UnitsPerEm = reader.ReadUInt16BE();
            // The skip covers 8 + 8 bytes of dates, an 8-byte box and three 2-byte fields, 30 in
            // all, leaving indexToLocFormat next.
            reader.ReadBytes(30); // created, modified, bounding box, macStyle, lowestRecPPEM, fontDirectionHint
            header.IndexFormat = reader.ReadInt16BE();
        }

        public static void ReadMaxp(BinaryReader reader, TableRecord[] tables, ref FaceHeader header)
        {
            SeekToTable(reader, tables, FourCC.Maxp, true);
            reader.ReadFixedBE(); // version
            // numGlyphs follows the 4-byte version.
            header.GlyphCount = reader.ReadUInt16BE();
        }

        public static void ReadPost(BinaryReader reader, TableRecord[] tables, ref FaceHeader header)
        {
            // When the post table is missing, IsFixedPitch stays false.
            if (!SeekToTable(reader, tables, FourCC.Post, false))
                return;
            reader.ReadBytes(12); // version, italicAngle, underlinePosition, underlineThickness
            header.IsFixedPitch = reader.ReadUInt32BE() != 0;
        }

        // hhea and vhea share their layout; the count of long metrics is their last field.
        public static MetricsHeader ReadMetricsHeader(BinaryReader reader)
        {
            // The skip covers a 4-byte version, ten 2-byte fields, 8 reserved bytes and
            // metricDataFormat, 34 in all; this method does not seek, so the reader must already
            // be at the start of hhea or vhea.
            reader.ReadBytes(34);
            return new MetricsHeader { MetricCount = reader.ReadUInt16BE() };
        }

        // Glyphs past metricCount have only a side bearing and keep the last advance.
        public static MetricsEntry[] ReadMetricsTable(BinaryReader reader, int glyphCount, int metricCount)
        {
            var metrics = new MetricsEntry[glyphCount];
            for (int i = 0; i < glyphCount; ++i)
            {
                // With metricCount 2 and glyphCount 4, glyphs 0 and 1 read both values, while
                // glyphs 2 and 3 read only a bearing and reuse glyph 1's advance; glyph 0 needs a
                // full record, as there is no earlier advance to copy.
                metrics[i].Advance = i < metricCount ? reader.ReadUInt16BE() : metrics[i - 1].Advance;
                metrics[i].FrontSideBearing = reader.ReadInt16BE();
            }
            return metrics;
        }

        public static OS2Data ReadOS2(BinaryReader reader, TableRecord[] tables)
        {
            var data = new OS2Data();
            if (!SeekToTable(reader, tables, FourCC.OS_2, false))
                return data;

            int version = reader.ReadUInt16BE();
            reader.ReadInt16BE(); // xAvgCharWidth
            // usWeightClass and usWidthClass come right after xAvgCharWidth.
            data.Weight = (FontWeight)reader.ReadUInt16BE();
            data.Stretch = (FontStretch)reader.ReadUInt16BE();
            // The skip covers fsType, ten subscript, superscript and strikeout fields,
            // sFamilyClass, the 10-byte panose, 16 bytes of Unicode ranges and the vendor ID, 54
            // bytes in all.
            reader.ReadBytes(54); // fsType up to achVendID
            int selection = reader.ReadUInt16BE();
            // Bit 9 (oblique) takes precedence over bit 0 (italic): 0x201 gives Oblique.
            data.Style = (selection & 0x200) != 0 ? FontStyle.Oblique : (selection & 1) != 0 ? FontStyle.Italic : FontStyle.Regular;
            if (version >= 2)
            {
                // The skip covers seven 2-byte fields and two 4-byte code page ranges, 22 bytes,
                // reaching sxHeight and sCapHeight.
                reader.ReadBytes(22); // first and last char, typo and win metrics, code page ranges
                data.XHeight = reader.ReadInt16BE();
                data.CapHeight = reader.ReadInt16BE();
            }
            return data;
        }

        // Windows Unicode records are taken first (US English where there are several), Macintosh
        // Roman ones otherwise.
        public static NameData ReadNames(BinaryReader reader, TableRecord[] tables)
        {
            var names = new NameData();
            if (!SeekToTable(reader, tables, FourCC.Name, false))
                return names;

            int start = reader.GetPosition();
            reader.ReadUInt16BE(); // format
            int count = reader.ReadUInt16BE();
            // The offset to the string storage counts from the start of the name table.
            int stringOffset = reader.ReadUInt16BE();

            var windows = new Dictionary<int, string>();
            var mac = new Dictionary<int, string>();
            for (int i = 0; i < count; ++i)
            {
                int platform = reader.ReadUInt16BE();
                int encoding = reader.ReadUInt16BE();
                int language = reader.ReadUInt16BE();
                int nameID = reader.ReadUInt16BE();
                int length = reader.ReadUInt16BE();
                int offset = reader.ReadUInt16BE();

                // A Windows record is taken if it is the first for its nameID or if it is US
                // English, so 0x407 then 0x409 keeps 0x409, while 0x409 then 0x407 also keeps
                // 0x409.
                bool isWindows = platform == 3 && (encoding == 1 || encoding == 10) && (!windows.ContainsKey(nameID) || language == 0x409);
                // Only the first Macintosh Roman record per nameID is kept, whatever its language.
                bool isMac = platform == 1 && encoding == 0 && !mac.ContainsKey(nameID);
                if (!isWindows && !isMac)
                    continue;

                // The record position is saved because the string lives elsewhere in the table.
                int next = reader.GetPosition();
                reader.Seek((uint)(start + stringOffset + offset));
                byte[] bytes = reader.ReadBytes(length);
                reader.Seek((uint)next);

                if (isWindows)
                    windows[nameID] = Encoding.BigEndianUnicode.GetString(bytes);
                else
                    mac[nameID] = CodePagesEncodingProvider.Instance.GetEncoding(10000).GetString(bytes);
            }

            // A Windows string wins over a Macintosh one for the same ID; an ID with neither gives
            // null.
            Func<int, string> get = id => windows.ContainsKey(id) ? windows[id] : mac.ContainsKey(id) ? mac[id] : null;
            names.FamilyName = get(1);
            names.SubfamilyName = get(2);
            names.UniqueID = get(3);
            names.FullName = get(4);
            names.Version = get(5);
            names.Description = get(10);
            names.TypographicFamilyName = get(16);
            names.TypographicSubfamilyName = get(17);
            return names;
        }

        // loca holds one offset more than there are glyphs; the last one ends the last glyph.
        public static void ReadLoca(BinaryReader reader, TableRecord[] tables, int indexFormat, ref uint[] locations, int glyphCount, int locaOffset)
        {
            // The loca table is required, and a missing one throws.
            SeekToTable(reader, tables, FourCC.Loca, true);
            locations = new uint[glyphCount + 1];
            for (int i = 0; i <= glyphCount; ++i)
                locations[i] = (indexFormat == 0 ? reader.ReadUInt16BE() * 2u : reader.ReadUInt32BE()) + (uint)locaOffset;
        }

        // A composite glyph's components are read with it; a glyph already read is left as it is.
        public static void ReadGlyph(BinaryReader reader, int glyphIndex, int depth, ref BaseGlyph[] glyphs, uint glyfOffset, uint glyfLength, ref uint[] locations, ref int prevSourceOffset)
        {
            // Because a composite is stored before its components are read, a component that
            // refers back to it stops here.
            if (glyphs[glyphIndex] != null)
                return;

            uint offset = locations[glyphIndex];
            // A glyph with the same start as the next one, for example both at 120, or one
            // starting past glyfLength becomes an empty simple glyph.
            if (offset == locations[glyphIndex + 1] || offset >= glyfLength)
            {
                glyphs[glyphIndex] = new SimpleGlyph { ContourEndPoints = new ushort[0], Points = new GlyphPoint[0] };
                return;
            }

            reader.Seek(glyfOffset + offset);
            // Shared by ref through the recursion, this holds the glyf offset of the glyph read
            // most recently.
            prevSourceOffset = (int)offset;
            int contours = reader.ReadInt16BE();
            reader.ReadBytes(8); // bounding box

            // A negative contour count marks a composite glyph.
            if (contours >= 0)
            {
                glyphs[glyphIndex] = ReadSimpleGlyph(reader, contours);
                return;
            }

            var composite = new CompositeGlyph();
            glyphs[glyphIndex] = composite;
            int flags;
            do
            {
                flags = reader.ReadUInt16BE();
                var component = new GlyphComponent { GlyphIndex = reader.ReadUInt16BE() };
                // With flag bit 0 the two arguments are int16 values; otherwise they are signed
                // bytes.
                int x = (flags & 1) != 0 ? reader.ReadInt16BE() : reader.ReadSByte();
                int y = (flags & 1) != 0 ? reader.ReadInt16BE() : reader.ReadSByte();
                // Without ARGS_ARE_XY_VALUES the arguments are point numbers, not offsets.
                if ((flags & 2) != 0)
                {
                    component.X = x;
                    component.Y = y;
                }
                // Scale data of 2, 4 or 8 bytes (flags 0x08, 0x40, 0x80) is skipped, so each
                // component keeps only its offset.
                reader.ReadBytes((flags & 8) != 0 ? 2 : (flags & 0x40) != 0 ? 4 : (flags & 0x80) != 0 ? 8 : 0);
                composite.Components.Add(component);
            }
            while ((flags & 0x20) != 0);

            // Components are read only after the whole list, since each recursive read seeks
            // elsewhere in glyf; indices past the glyph array are skipped.
            foreach (var component in composite.Components)
                if (component.GlyphIndex < glyphs.Length)
                    ReadGlyph(reader, component.GlyphIndex, depth + 1, ref glyphs, glyfOffset, glyfLength, ref locations, ref prevSourceOffset);
        }

        static SimpleGlyph ReadSimpleGlyph(BinaryReader reader, int contours)
        {
            var glyph = new SimpleGlyph { ContourEndPoints = reader.ReadUInt16ArrayBE(contours) };
            // The point count is the last contour end plus one: ends [3, 7] give 8 points, and 0
            // contours give none.
            int count = contours == 0 ? 0 : glyph.ContourEndPoints[contours - 1] + 1;
            // The instruction bytes are skipped using their length prefix.
            reader.ReadBytes(reader.ReadUInt16BE()); // instructions

            var flags = new byte[count];
            for (int i = 0; i < count;)
            {
                byte flag = reader.ReadByte();
                flags[i++] = flag;
                // Flag bit 3 means the next byte gives extra copies, so flag 0x09 followed by 3
                // fills four entries; the i < count check stops the copies at the point count.
                if ((flag & 8) != 0)
                    for (int repeat = reader.ReadByte(); repeat > 0 && i < count; --repeat)
                        flags[i++] = flag;
            }

            glyph.Points = new GlyphPoint[count];
            int x = 0, y = 0;
            // All x deltas are stored before all y deltas, so the coordinates are read in two
            // passes that each add up a running sum.
            for (int i = 0; i < count; ++i)
            {
                // For x, the short bit is 0x02 and the same-or-positive bit is 0x10; for y they
                // are 0x04 and 0x20.
                x += ReadCoordinate(reader, flags[i], 2, 0x10);
                glyph.Points[i].X = x;
                glyph.Points[i].OnCurve = (flags[i] & 1) != 0;
            }
            for (int i = 0; i < count; ++i)
            {
                y += ReadCoordinate(reader, flags[i], 4, 0x20);
                glyph.Points[i].Y = y;
            }
            return glyph;
        }

        // A short coordinate is one byte with its sign in the flags; a long one is an int16 delta,
        // and a repeated one is 0.
        static int ReadCoordinate(BinaryReader reader, byte flag, int isShort, int sameOrPositive)
        {
            // For a short coordinate, byte 5 gives +5 with the sign bit set and -5 without it; for
            // a long one the bit means no bytes and a delta of 0.
            if ((flag & isShort) != 0)
                return (flag & sameOrPositive) != 0 ? reader.ReadByte() : -reader.ReadByte();
            return (flag & sameOrPositive) != 0 ? 0 : reader.ReadInt16BE();
        }
    }
}
