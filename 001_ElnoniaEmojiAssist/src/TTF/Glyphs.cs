using System.Collections.Generic;

namespace Elnonia.EmojiAssist.TTF
{
    public class BaseGlyph
    {
    }

    public struct GlyphPoint
    {
        public int X;
        public int Y;
        public bool OnCurve;
    }

    /// <summary>
    /// A glyph drawn by its own contours; one with no outline has no points.
    /// </summary>
    public class SimpleGlyph : BaseGlyph
    {
        public ushort[] ContourEndPoints;
        public GlyphPoint[] Points;
    }

    public struct GlyphComponent
    {
        public int GlyphIndex;
        public int X;
        public int Y;
    }

    /// <summary>
    /// A glyph made of other glyphs, each placed at its offset.
    /// </summary>
    public class CompositeGlyph : BaseGlyph
    {
        public List<GlyphComponent> Components = new List<GlyphComponent>();
    }
}
