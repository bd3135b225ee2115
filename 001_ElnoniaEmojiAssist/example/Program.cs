/*
 * Runs the shortcode helpers on a text and prints each result with its code points in hex, then
 * reads and analyzes the font file and prints its names, metrics, glyph count, cmap size and any
 * sbix or CBLC bitmap strikes. Finally it looks up each non-ASCII code point of the emojified text
 * through EmojiFontCache.GetUVs.
 */
using System;
using System.Linq;
using Elnonia.EmojiAssist;
using Elnonia.EmojiAssist.TTF;
using UnityEngine;

namespace Elnonia.EmojiAssist.Example
{
    /// <summary>
    /// The emoji asset's start. Arguments: a font file and a text with shortcodes.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The font path is required, so with no arguments the program prints usage and stops
            // before any work.
            if (args.Length == 0)
            {
                Console.WriteLine("usage: EmojiExample <font file> [text]");
                return;
            }
            // The second argument is optional; without it a sample text with two shortcodes is
            // used.
            string text = args.Length > 1 ? args[1] : ":smile: and :+1:";
            string emojified = Shortcodes.Emojify(text);
            Console.WriteLine("Emojify   : " + emojified + " " + Hex(emojified));
            Console.WriteLine("EmojifyRP : " + Shortcodes.EmojifyRP(text) + " " + Hex(Shortcodes.EmojifyRP(text)));
            Console.WriteLine("Unemojify : " + Shortcodes.Unemojify(emojified));
            Console.WriteLine("Random    : " + Shortcodes.RandomEmoji);

            TTFFont font = TTFFont.Read(args[0]);
            font.verbose = true;
            font.Analyze();
            Console.WriteLine("Family    : " + font.Family);
            Console.WriteLine("Full name : " + font.FullName);
            Console.WriteLine("unitsPerEm: " + font.unitsPerEm);
            // When the font has no glyphs array, the count comes from the horizontal metrics
            // instead.
            Console.WriteLine("Glyphs    : " + (font.glyphs != null ? font.glyphs.Length : font.hmetrics.Length));
            Console.WriteLine("cmap      : " + font.charMap.Table.Count + " entries");
            if (font.sbix != null)
                foreach (var strike in font.sbix.Strikes)
                    Console.WriteLine("sbix strike: ppem " + strike.Ppem + ", ppi " + strike.Ppi + ", " + strike.Glyphs.Count(g => g != null) + " images");
            if (font.cblc != null)
                foreach (var size in font.cblc.bmstList)
                    Console.WriteLine("CBLC size : ppem " + size.ppemX + ", glyphs " + size.startGlyphIndex + ".." + size.endGlyphIndex + ", bitDepth " + size.bitDepth);
            // The font's reader is closed here; the loop below does not use the font.
            font.reader.Dispose();

            // Only code points above 0x7F are looked up, each once; the key is uppercase hex with
            // no padding, so 0xE9 becomes "E9".
            foreach (int codePoint in emojified.AsCodePoints().Where(c => c > 0x7F).Distinct())
                Console.WriteLine("UVs " + codePoint.ToString("X") + " : " + EmojiFontCache.GetUVs(codePoint.ToString("X"), new Texture2D(8, 8)));
        }

        static string Hex(string s)
        {
            // Because AsCodePoints joins surrogate pairs, a pair prints as one value; "ab" gives
            // "[61 62]".
            return "[" + string.Join(" ", s.AsCodePoints().Select(c => c.ToString("X"))) + "]";
        }
    }
}
