/*
 * Reads a TrueType or OpenType font file into a TTFFont. Read opens the file and reads the table
 * directory. It then fills in head and maxp values, horizontal and optional vertical metrics,
 * OS/2, post, the character map, kerning, names, outline glyphs, sbix data and the CBLC bitmap
 * index. Most steps are handed to SfntTables, CharacterMap, KerningTable, SbitTable and SbixTable.
 * They all share one BinaryReader and the table record array, so each step starts wherever the
 * stream was left. Analyze only reports the result, and logs nothing unless verbose is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Elnonia.EmojiAssist.TTF;

using System;
using System.IO;

namespace Elnonia.EmojiAssist.TTF
{
    public class TTFFont 
    {
        /// <summary>
        /// Gates the Debug.Log output in Analyze; Read never sets it, so a caller sets it on the
        /// returned object before calling Analyze.
        /// </summary>
        public bool verbose = false;

        /// <summary>
        /// Copied from the head table's UnitsPerEm, the scale that glyph coordinates and metrics
        /// are measured against.
        /// </summary>
        public int unitsPerEm;

        /// <summary>
        /// True when the head table's flags have the IntegerPpem bit set; the value is only tested
        /// against zero after masking.
        /// </summary>
        public bool integerPpems;

        /// <summary>
        /// Read from hmtx with faceHeader.GlyphCount and the hhea MetricCount, so it is filled for
        /// every font that Read returns.
        /// </summary>
        public MetricsEntry[] hmetrics;

        /// <summary>
        /// Stays null unless the font has a vhea table, since vmtx is only read inside that branch.
        /// </summary>
        public MetricsEntry[] vmetrics;

        public int xHeight;

        public int capHeight;

        public FontStretch Stretch;
        public FontWeight Weight;
        public FontStyle Style;
        public bool IsFixedWidth;

        /// <summary>
        /// Built by CharacterMap.ReadCmap from the shared reader; it maps code points to glyph
        /// indices.
        /// </summary>
        public CharacterMap charMap;

        public KerningTable kernTable;

        /// <summary>
        /// Takes the typographic family name from the name table when there is one, otherwise the
        /// plain family name.
        /// </summary>
        public string Family;

        public string Subfamily;

        public string FullName;

        public string UniqueID;

        public string Version;

        public string Description;

        /// <summary>
        /// Stays null for fonts without a glyf table, such as bitmap-only emoji fonts; it is then
        /// passed on as null to SbixTable.Read.
        /// </summary>
        public BaseGlyph[] glyphs;

        public SbixTable sbix;

        /// <summary>
        /// Stays null when the font has no CBLC table; when set, its bmstList is the same list
        /// object that Read fills entry by entry.
        /// </summary>
        public CBLCTable cblc;

        /// <summary>
        /// The path passed to Read, used only for the log in Analyze.
        /// </summary>
        public string fn = string.Empty;


        public TableRecord[] tables;
        /// <summary>
        /// Left open and positioned wherever the last read stopped.
        /// </summary>
        public BinaryReader reader;

        public void Analyze() 
        {
            string str = string.Empty;
            // Joins the tags with commas by putting a comma before every tag but the first; a font
            // with no tables gives an empty string.
            for (int i = 0; i < tables.Length; ++i)
                str += ((str != string.Empty) ? "," : string.Empty) + tables[i].Tag.ToString();

            if (verbose)
            {
                Debug.Log("Tables : " + str);
                if (glyphs != null)
                    Debug.Log("Glyphs #" + glyphs.Length);
                Debug.Log("Has sbix : " + (sbix != null ? "yes" : "no"));
                Debug.Log("Filename : " + fn);
            }
        }


        public static TTFFont Read(string spath)
        {
            TTFFont res = new TTFFont();


            // Once the font is read, the stream stays open in res.reader for callers to read from
            // later, so the caller owns it and must dispose it; a parse step that throws closes it.
            var fs = File.OpenRead(spath);
            var reader = new BinaryReader(fs);
            res.reader = reader;

            try
            {
                // The table records are read first, because every later Seek and Read call finds
                // its table through this array.
                var tableRecords = SfntTables.ReadFaceHeader(reader);
                res.tables = tableRecords;


                res.fn = spath;


                FaceHeader faceHeader;

                // head fills faceHeader first and maxp then adds to it by ref. GlyphCount and
                // IndexFormat from these are needed for hmtx, vmtx and loca below.
                SfntTables.ReadHead(reader, tableRecords, out faceHeader);
                SfntTables.ReadMaxp(reader, tableRecords, ref faceHeader);
                res.unitsPerEm = faceHeader.UnitsPerEm;
                res.integerPpems = (faceHeader.Flags & HeadFlags.IntegerPpem) != 0;

                // hhea and hmtx are sought with true and their result is not checked. vhea below
                // is tested through the returned bool, so vertical metrics are optional.
                SfntTables.SeekToTable(reader, tableRecords, FourCC.Hhea, true);
                var hheaHeader = SfntTables.ReadMetricsHeader(reader);

                SfntTables.SeekToTable(reader, tableRecords, FourCC.Hmtx, true);
                res.hmetrics = SfntTables.ReadMetricsTable(
                    reader,
                    faceHeader.GlyphCount,
                    hheaHeader.MetricCount
                );

                if (SfntTables.SeekToTable(reader, tableRecords, FourCC.Vhea, false))
                {
                    var vheaHeader = SfntTables.ReadMetricsHeader(reader);
                    SfntTables.SeekToTable(reader, tableRecords, FourCC.Vmtx, true);
                    res.vmetrics = SfntTables.ReadMetricsTable(
                        reader,
                        faceHeader.GlyphCount,
                        vheaHeader.MetricCount
                    );
                }



                // Records whether a CBLC table was found; it is later passed as the last argument
                // when seeking CBDT.
                var xCBLC = false;

                List<BitmapSizeTable> bmstList = new List<BitmapSizeTable>();

            
            
                /*
                 * The EBLC table consists of the Microsoft Windows version number (expected to be 0x00020000
                   for fonts with the EBLC table), a count of the number of sbitLineMetrics arrays to follow
                   and the arrays of sbitLineMetrics.*/
                if (SfntTables.SeekToTable(reader, tableRecords, FourCC.CBLC, false))
                {
                    res.cblc = new CBLCTable();

                    res.cblc.bmstList = bmstList;


                    // Every offset in CBLC is relative to the table start, so the position is
                    // saved before the version is read.
                    int startCblc = reader.GetPosition();

                    uint cblcVersion = reader.ReadFixedBE();

                    xCBLC = true;


                    // A version other than 2.0 or 3.0 is only logged, and parsing goes on with the
                    // same layout.
                    if (cblcVersion != 0x00030000 && cblcVersion != 0x00020000)
                    {
                        Debug.LogError("invalid version : " + cblcVersion.ToString("X"));
                    }

                    // The count of BitmapSize records. Each record read below takes 48 bytes: four
                    // uint32 fields, two 12-byte line metrics, two uint16 glyph indices and four
                    // single bytes.
                    uint cnt = reader.ReadULongBE();
                    for (int i = 0; i < cnt; i++)
                    {
                        BitmapSizeTable bmst = new BitmapSizeTable();
                        bmstList.Add(bmst);

                        bmst.indexSubTableArrayOffset = reader.ReadUInt32BE();

                        bmst.indexTablesSize = reader.ReadUInt32BE();

                        bmst.numberofIndexSubTables = reader.ReadUInt32BE();

                        bmst.colorRef = reader.ReadUInt32BE();

                        /* Horizontal Device Metrics */
                        SbitLineMetrics horizD = new SbitLineMetrics()
                        {
                            ascender = reader.ReadSByte(),
                            descender = reader.ReadSByte(),
                            widthMax = reader.ReadByte(),
                            caretSlopeNumerator = reader.ReadSByte(),
                            caretSlopeDenominator = reader.ReadSByte(),
                            caretOffset = reader.ReadSByte(),
                            minOriginSB = reader.ReadSByte(),
                            minAdvanceSB = reader.ReadSByte(),
                            maxBeforeBL = reader.ReadSByte(),
                            minAfterBL = reader.ReadSByte(),
                            pad1 = reader.ReadSByte(),
                            pad2 = reader.ReadSByte(),
                        };

                        bmst.Hori = horizD;

                        // The vertical metrics follow the horizontal ones directly and use the
                        // same 12-byte layout.
                        SbitLineMetrics vertD = new SbitLineMetrics()
                        {                    
                            ascender = reader.ReadSByte(),
                            descender = reader.ReadSByte(),
                            widthMax = reader.ReadByte(),
                            caretSlopeNumerator = reader.ReadSByte(),
                            caretSlopeDenominator = reader.ReadSByte(),
                            caretOffset = reader.ReadSByte(),
                            minOriginSB = reader.ReadSByte(),
                            minAdvanceSB = reader.ReadSByte(),
                            maxBeforeBL = reader.ReadSByte(),
                            minAfterBL = reader.ReadSByte(),
                            pad1 = reader.ReadSByte(),
                            pad2 = reader.ReadSByte(),
                        };

                        bmst.Vert = vertD;

                        bmst.startGlyphIndex = reader.ReadUInt16BE();
                        bmst.endGlyphIndex = reader.ReadUInt16BE();


                        bmst.ppemX = reader.ReadByte();
                        bmst.ppemY = reader.ReadByte();
                        bmst.bitDepth = reader.ReadByte();

                        bmst.Flags = reader.ReadSByte();
                    }


                    /*
                     * Following the BitmapSize tables in the EBLC table are groups of bitmap data called index subtables.
                     * The index subtables consist of offsets and other data relative to the actual bitmaps in the EBDT font table. 
                     * The offsets within an index subtable are in increasing order,
                     * some elements may be empty, an empty element has the same offset as the next element.
                     * Example: imageOffset = offsetArray[glyphIndex + 1] - offsetArray[glyphIndex - indexSubTable1.firstGlyphIndex];
                     * */
                    foreach (var bmst in bmstList)
                    {
                        // Example: if CBLC starts at byte 1000 and indexSubTableArrayOffset is 56,
                        // the index subtable array is read at byte 1056.
                        long index_subtable_array = startCblc + bmst.indexSubTableArrayOffset;

                        // A negative result is only logged; the uint cast below still runs.
                        if (index_subtable_array < 0) 
                        {
                            Debug.LogError("Error offset is less than zero");
                        }

                        reader.Seek((uint)index_subtable_array);


                        EBLC_IndexSubTableArrayElement subTableArrayElement = new EBLC_IndexSubTableArrayElement();
                        // Only the first element of the index subtable array is read here,
                        // whatever numberofIndexSubTables says.
                        subTableArrayElement.firstGlyphIndex = reader.ReadUInt16BE();
                        subTableArrayElement.lastGlyphIndex = reader.ReadUInt16BE();
                        subTableArrayElement.additionalOffset = reader.ReadUInt32BE();
                        bmst.indexSubtableArray.Add(subTableArrayElement);

                        // additionalOffset counts from the start of the index subtable array, not
                        // from the start of CBLC, so both offsets are added to startCblc.
                        index_subtable_array = startCblc + bmst.indexSubTableArrayOffset + subTableArrayElement.additionalOffset;

                        reader.Seek((uint)index_subtable_array);

                        EBLC_IndexSubHeader header = new EBLC_IndexSubHeader();
                        header.indexFormat = reader.ReadUInt16BE();
                        header.imageFormat = reader.ReadUInt16BE();
                        header.imageDataOffset = reader.ReadUInt32BE();

                        subTableArrayElement.indexSubHeader = header;

                        // Formats 2 to 4 are only logged here; the branch below keeps no offsets
                        // for them.
                        if (header.indexFormat == 1)
                            ;
                        else if (header.indexFormat == 2)
                            Debug.Log("format 2 of indexsubtable");
                        else if (header.indexFormat == 3)
                            Debug.Log("format 3 of indexsubtable");
                        else if (header.indexFormat == 4)
                            Debug.Log("format 4 of indexsubtable");
                        else
                        {
                            Debug.LogError("Unknown format of indexsubtable! : " + header.indexFormat);
                        }

                        if (header.indexFormat == 1)
                        {
                            EBLC_IndexSubElem_Format1 format1 = new EBLC_IndexSubElem_Format1();

                            // The count matches the loop bounds below, so idx ends exactly at the
                            // end of the array.
                            int cntElems = subTableArrayElement.lastGlyphIndex - subTableArrayElement.firstGlyphIndex + 1 + 1;

                            format1.offsetArray = new uint[cntElems];
                            int idx = 0;
                            // One big-endian uint32 offset is read per glyph from first to last
                            // inclusive, then the closing one that ends the last glyph's image, e.g.
                            // glyphs 4..6 read four offsets.
                            for (int i = subTableArrayElement.firstGlyphIndex; i <= subTableArrayElement.lastGlyphIndex + 1; i++)
                            {
                                format1.offsetArray[idx] = reader.ReadUInt32BE();
                                idx++;
                            }

                            // Format 1 elements are the only ones that get an indexSubElem; for
                            // any other format it stays unset.
                            subTableArrayElement.indexSubElem = format1;


                        }
                        else
                        {
                            Debug.LogError("unimplemented support for : " + header.indexFormat);
                        }


                    }
                }


                // xCBLC is passed as the last argument, so a font with CBLC is sought for its CBDT
                // the same way hmtx is. Only the version is checked; no bitmap data is read here.
                if (SfntTables.SeekToTable(reader, tableRecords, FourCC.CBDT, xCBLC))
                {
                    uint cblcVersion = reader.ReadFixedBE();

                    if (cblcVersion != 0x00030000 && cblcVersion != 0x00020000)
                    {
                        Debug.LogError("invalid version : " + cblcVersion.ToString("X"));
                    }
                }


                OS2Data os2Data = SfntTables.ReadOS2(reader, tableRecords);
                res.xHeight = os2Data.XHeight;
                res.capHeight = os2Data.CapHeight;
                res.Weight = os2Data.Weight;
                res.Stretch = os2Data.Stretch;
                res.Style = os2Data.Style;

                // post adds to faceHeader by ref, and IsFixedPitch is taken from it after this
                // call.
                SfntTables.ReadPost(reader, tableRecords, ref faceHeader);
                res.IsFixedWidth = faceHeader.IsFixedPitch;

                res.charMap = CharacterMap.ReadCmap(reader, tableRecords);

                res.kernTable = KerningTable.ReadKerningTable(reader, tableRecords);

                NameData nameData = SfntTables.ReadNames(reader, tableRecords);
                // The ?? falls back to the plain family and subfamily names when the font has no
                // typographic ones.
                res.Family = nameData.TypographicFamilyName ?? nameData.FamilyName;
                res.Subfamily = nameData.TypographicSubfamilyName ?? nameData.SubfamilyName;
                res.FullName = nameData.FullName;
                res.UniqueID = nameData.UniqueID;
                res.Version = nameData.Version;
                res.Description = nameData.Description;

                if (SfntTables.SeekToTable(reader, tableRecords, FourCC.Glyf, false))
                {
                    // One loca entry per glyph, sized from maxp's GlyphCount; IndexFormat from
                    // head tells ReadLoca how to read the entries.
                    var locations = new uint[faceHeader.GlyphCount];
                    int prevSourceOffset = 0;
                    int locaOffset = 0;
                    SfntTables.ReadLoca(
                        reader,
                        tableRecords,
                        faceHeader.IndexFormat,
                        ref locations,
                        faceHeader.GlyphCount,
                        locaOffset
                    );

                    // glyf is sought again so that GetPosition below returns the start of the glyf
                    // table, whatever position ReadLoca left the reader at.
                    SfntTables.SeekToTable(reader, tableRecords, FourCC.Glyf, false);

                    int glyfOffset = reader.GetPosition();

                    // The glyf length comes from the table record, so it does not depend on the
                    // stream position.
                    uint glyfLength = tableRecords[SfntTables.FindTable(tableRecords, FourCC.Glyf)].Length;


                    res.glyphs = new BaseGlyph[faceHeader.GlyphCount];
                    for (int i = 0; i < res.glyphs.Length; ++i)
                    {
                        // Glyphs are read in index order, and prevSourceOffset is carried by ref
                        // from one call to the next.
                        SfntTables.ReadGlyph(
                            reader,
                            i,
                            0,
                            ref res.glyphs,
                            (uint)glyfOffset,
                            glyfLength,
                            ref locations,
                            ref prevSourceOffset
                        );
                    }
                }

                // Its return value is not kept.
                SbitTable.Read(reader, tableRecords);

                // Gets res.glyphs, which is null when there was no glyf table.
                res.sbix = SbixTable.Read(reader, tableRecords, res.glyphs);


                return res;
            }
            catch
            {
                // On any exception the reader, and so the file stream, is disposed before the
                // exception is rethrown, and no partly filled TTFFont is returned.
                reader.Dispose();
                throw;
            }
        }
    }
}
