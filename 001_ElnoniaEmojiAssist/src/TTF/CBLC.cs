/*
 * Holds the parsed structure of a colour bitmap location table. Each BitmapSizeTable describes one
 * strike, giving its line metrics, glyph range, ppem and bit depth, plus the index subtable
 * elements that locate its glyph images. Each element pairs a header with a body whose subclass
 * depends on the index format. Only plain fields are kept here; no reading code is in this file.
 */
using System.Collections.Generic;

namespace Elnonia.EmojiAssist.TTF
{
    /// <summary>
    /// The colour bitmap location table: one BitmapSizeTable per strike.
    /// </summary>
    public class CBLCTable
    {
        /// <summary>
        /// This list has no initializer, so it stays null until a reader assigns it.
        /// </summary>
        public List<BitmapSizeTable> bmstList;
    }

    public class SbitLineMetrics
    {
        public sbyte ascender;
        public sbyte descender;
        public byte widthMax;
        public sbyte caretSlopeNumerator;
        public sbyte caretSlopeDenominator;
        public sbyte caretOffset;
        public sbyte minOriginSB;
        public sbyte minAdvanceSB;
        public sbyte maxBeforeBL;
        public sbyte minAfterBL;
        public sbyte pad1;
        public sbyte pad2;
    }

    public class BitmapSizeTable
    {
        /// <summary>
        /// The offset is counted from the start of the CBLC table to this strike's array of index
        /// subtables.
        /// </summary>
        public uint indexSubTableArrayOffset;
        public uint indexTablesSize;
        public uint numberofIndexSubTables;
        public uint colorRef;
        public SbitLineMetrics Hori;
        public SbitLineMetrics Vert;
        /// <summary>
        /// The glyph range includes both ends; the example prints it as start..end.
        /// </summary>
        public ushort startGlyphIndex;
        public ushort endGlyphIndex;
        public byte ppemX;
        public byte ppemY;
        /// <summary>
        /// This is the number of bits per pixel for the strike's bitmaps.
        /// </summary>
        public byte bitDepth;
        public sbyte Flags;
        /// <summary>
        /// Unlike bmstList, this list starts empty rather than null.
        /// </summary>
        public List<EBLC_IndexSubTableArrayElement> indexSubtableArray = new List<EBLC_IndexSubTableArrayElement>();
    }

    public class EBLC_IndexSubTableArrayElement
    {
        public ushort firstGlyphIndex;
        public ushort lastGlyphIndex;
        /// <summary>
        /// This offset is added to indexSubTableArrayOffset to reach this element's index subtable.
        /// </summary>
        public uint additionalOffset;
        public EBLC_IndexSubHeader indexSubHeader;
        public EBLC_IndexSubElem indexSubElem;
    }

    public class EBLC_IndexSubHeader
    {
        public ushort indexFormat;
        public ushort imageFormat;
        /// <summary>
        /// This offset points into the CBDT table, where this subtable's image data starts.
        /// </summary>
        public uint imageDataOffset;
    }

    /// <summary>
    /// The body of an index subtable, after its header; one subclass per index format.
    /// </summary>
    public class EBLC_IndexSubElem
    {
    }

    public class EBLC_IndexSubElem_Format1 : EBLC_IndexSubElem
    {
        /// <summary>
        /// In format 1 there is one offset more than there are glyphs, so the image size of glyph i
        /// is offsetArray[i+1] - offsetArray[i].
        /// </summary>
        public uint[] offsetArray;
    }
}
