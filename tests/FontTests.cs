/*
 * Reads three small font files from the fonts folder beside the test assembly through TTFFont and
 * checks the tables it fills. For the outline font these are names, metrics, character map,
 * kerning and outlines. For one emoji font they are the colour bitmap location tables, and for the
 * other the sbix strikes. ReadWithout edits the table directory of a temporary copy to test how a
 * missing table is handled.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Elnonia.EmojiAssist.TTF;
using Xunit;

public class FontTests
{
    /// <summary>
    /// Analyze runs before the reader is disposed, so every value the tests check must already be
    /// held by the font object.
    /// </summary>
    static TTFFont Read(string name)
    {
        var font = TTFFont.Read(Path.Combine(AppContext.BaseDirectory, "fonts", name));
        font.verbose = true;
        font.Analyze();
        font.reader.Dispose();
        return font;
    }

    [Fact]
    public void OutlineFont_IsReadEndToEnd()
    {
        var font = Read("dejavu-subset.ttf");
        Assert.Equal(new object[] { "DejaVu Sans", "Book", "DejaVu Sans", 2048, true, 8, false },
            new object[] { font.Family, font.Subfamily, font.FullName, font.unitsPerEm, font.integerPpems, font.glyphs.Length, font.IsFixedWidth });
        Assert.StartsWith("Version 2.37", font.Version);
        Assert.Equal((FontWeight.Normal, FontStretch.Normal, FontStyle.Regular, 0), (font.Weight, font.Stretch, font.Style, font.xHeight));
        Assert.Equal(1401, font.hmetrics[1].Advance);
        Assert.Equal(16, font.hmetrics[1].FrontSideBearing);
        Assert.Null(font.vmetrics);
        Assert.Equal(1, font.charMap.Table['A']);
        Assert.Equal(5, font.charMap.Table.Count);
        // Kerning pairs are keyed by (left, right) glyph index. The pair of glyphs 1 and 2 moves
        // closer by 159 font units.
        Assert.Equal(-159, font.kernTable.Pairs[(1, 2)]);
        var a = (SimpleGlyph)font.glyphs[1];
        // Glyph 1 has two contours, ending at points 2 and 10, so it has 11 points in all.
        Assert.Equal(new ushort[] { 2, 10 }, a.ContourEndPoints);
        Assert.Equal((700, 1294, true), (a.Points[0].X, a.Points[0].Y, a.Points[0].OnCurve));
        Assert.Null(font.sbix);
        Assert.Null(font.cblc);
    }

    [Fact]
    public void ColourBitmapFont_IsReadEndToEnd()
    {
        var font = Read("noto-emoji-subset.ttf");
        var size = font.cblc.bmstList.Single();
        Assert.Equal(new object[] { (sbyte)101, (sbyte)-27, (ushort)4, (ushort)3967, (byte)109, (byte)32, (sbyte)1 },
            new object[] { size.Hori.ascender, size.Hori.descender, size.startGlyphIndex, size.endGlyphIndex, size.ppemX, size.bitDepth, size.Flags });
        var header = size.indexSubtableArray[0].indexSubHeader;
        Assert.Equal((1, 17), (header.indexFormat, header.imageFormat));
        // Index format 1 holds one offset per glyph plus one after the last. Here the two offsets
        // span a single glyph image 876 bytes long.
        Assert.Equal(new uint[] { 0, 876 }, ((EBLC_IndexSubElem_Format1)size.indexSubtableArray[0].indexSubElem).offsetArray);
        // The bitmap font has no outline glyphs and no kern table, but its vertical metrics are
        // read.
        Assert.Null(font.glyphs);
        Assert.Null(font.kernTable);
        Assert.Equal(2500, font.vmetrics[883].Advance);
        Assert.Equal(883, font.charMap.Table[0x1F600]);
        Assert.Equal(1900, font.capHeight);
        Assert.Equal("Noto Color Emoji", font.Family);
    }

    [Fact]
    public void SbixFont_IsReadEndToEnd()
    {
        var font = Read("sbix-test.ttf");
        Assert.Null(font.glyphs);
        Assert.Equal(new[] { (20, 72), (40, 72) }, font.sbix.Strikes.Select(s => (s.Ppem, s.Ppi)));
        var strike = font.sbix.Strikes[1];
        Assert.Equal(3, strike.Glyphs.Length);
        // A glyph with no data in the strike is held as null.
        Assert.Null(strike.Glyphs[0]);
        var smile = strike.Glyphs[font.charMap.Table[0x1F604]];
        // The graphic type is a four-character tag that ends in a space.
        Assert.Equal(("png ", 1, -2), (smile.GraphicType.ToString(), (int)smile.OriginOffsetX, (int)smile.OriginOffsetY));
        // The image data begins with the PNG signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, smile.Data.Take(4));
    }

    [Fact]
    public void MetricsPastMetricCount_KeepTheLastAdvance()
    {
        var font = Read("sbix-test.ttf");
        // Glyphs past hmtx's metric count repeat the last advance, 1000, while each keeps its own
        // side bearing.
        Assert.Equal(new[] { (1000, 0), (1000, 50), (1000, 70) }, font.hmetrics.Select(m => (m.Advance, m.FrontSideBearing)));
    }

    // A copy of the outline font whose directory no longer names the table.
    static TTFFont ReadWithout(string tag)
    {
        byte[] bytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "fonts", "dejavu-subset.ttf"));
        // The table directory starts at byte 12, after the offset table, whose bytes 4 and 5 hold
        // the big-endian table count. Each 16-byte record begins with its 4-byte tag. With 10
        // tables, the records run from byte 12 to 172.
        for (int record = 12; record < 12 + 16 * (bytes[4] << 8 | bytes[5]); record += 16)
            if (Encoding.ASCII.GetString(bytes, record, 4) == tag)
                Encoding.ASCII.GetBytes("none").CopyTo(bytes, record);
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, bytes);
        try
        {
            // Analyze is not called here, so only what TTFFont.Read loads by itself is checked.
            var font = TTFFont.Read(path);
            font.reader.Dispose();
            return font;
        }
        finally
        {
            // The temporary copy is deleted even when Read throws, as it does for a missing hhea.
            File.Delete(path);
        }
    }

    [Fact]
    public void MissingTable_IsPassedOverWhenOptional_AndThrowsWhenRequired()
    {
        var font = ReadWithout("kern");
        Assert.Null(font.kernTable);
        Assert.Equal(1, font.charMap.Table['A']);
        Assert.Throws<InvalidDataException>(() => ReadWithout("hhea"));
    }

    [Fact]
    public void CompositeGlyph_HoldsItsComponents()
    {
        var agrave = (CompositeGlyph)Read("dejavu-subset.ttf").glyphs[5];
        // Glyph 1, which the character map gives for A, sits at the origin, and glyph 7 is shifted
        // by (1212, 373).
        Assert.Equal(new[] { (1, 0, 0), (7, 1212, 373) }, agrave.Components.Select(c => (c.GlyphIndex, c.X, c.Y)));
    }
}
