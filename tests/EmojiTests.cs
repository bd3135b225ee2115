/*
 * Checks Shortcodes' conversions both ways and the tile layout of EmojiFontCache's shared atlas.
 * The cache test depends on call order: each new key takes the next free tile, so every expected
 * UV follows from how many keys came before it.
 */
using System.Collections.Generic;
using System.Linq;
using Elnonia.EmojiAssist;
using UnityEngine;
using Xunit;

public class EmojiTests
{
    const string Smile = "\U0001F604", ThumbsUp = "\U0001F44D";

    [Fact]
    public void Emojify_ReplacesKnownCodes_AndLeavesUnknownOnes()
    {
        Assert.Equal(Smile + " and " + ThumbsUp + " :nope:", Shortcodes.Emojify(":smile: and :+1: :nope:"));
        Assert.Equal(Smile + " and " + ThumbsUp + " :nope:", Shortcodes.EmojifyRP(":smile: and :+1: :nope:"));
    }

    [Fact]
    public void Emojify_Null()
    {
        Assert.Null(Shortcodes.Emojify(null));
        // The two differ on null: Emojify returns null, while EmojifyRP returns an empty string.
        Assert.Equal("", Shortcodes.EmojifyRP(null));
    }

    [Fact]
    public void Unemojify_GivesTheCodesBack_ExceptThoseIgnored()
    {
        Assert.Equal(":smile: and :+1:", Shortcodes.Unemojify(Smile + " and " + ThumbsUp));
        // Emojis in the ignore list are left as emojis.
        Assert.Equal(Smile + " and :+1:", Shortcodes.Unemojify(Smile + " and " + ThumbsUp, new List<string> { Smile }));
    }

    [Fact]
    public void Unemojify_KeepsTheFirstOfTwoCodesForOneEmoji()
    {
        // :thumbsup: and :+1: give the same emoji, which turns back into :+1:.
        Assert.Equal(":+1:", Shortcodes.Unemojify(Shortcodes.Emojify(":thumbsup:")));
    }

    [Fact]
    public void RandomEmoji_IsAnEmoticon_AsItsShortcodeWhereItHasOne()
    {
        var draws = Enumerable.Range(0, 300).Select(i => Shortcodes.RandomEmoji).ToArray();
        foreach (string emoji in draws)
        {
            bool shortcode = emoji.StartsWith(":");
            // A draw is either a shortcode or a raw emoji. Either way it must come to one code
            // point between 0x1F600 and 0x1F64E. A raw draw must have no shortcode, so Unemojify
            // leaves it unchanged.
            Assert.InRange((shortcode ? Shortcodes.Emojify(emoji) : emoji).AsCodePoints().Single(), 0x1F600, 0x1F64E);
            if (!shortcode)
                Assert.Equal(emoji, Shortcodes.Unemojify(emoji));
        }
        Assert.Contains(draws, emoji => emoji.StartsWith(":"));
    }

    [Fact]
    public void EmojiFontCache_GivesTheNthEmojiTheNthTile_RowByRow()
    {
        // Tiles are 1/8 of the atlas each way, eight to a row, given as (xMin, yMin, xMax, yMax).
        // key2 spans x 0.25 to 0.375 in row 0, and key8 starts row 1.
        var uvs = Enumerable.Range(0, 9).Select(i => EmojiFontCache.GetUVs("key" + i, new Texture2D(8, 8))).ToArray();
        Assert.Equal(new Vector4(0.25f, 0, 0.375f, 0.125f), uvs[2]);
        Assert.Equal(new Vector4(0, 0.125f, 0.125f, 0.25f), uvs[8]);
        Assert.Equal(uvs[2], EmojiFontCache.GetUVs("key2", new Texture2D(8, 8)));

        // key9 gets the next tile, 9, which is column 1 of row 1.
        EmojiFontCache.Instance.SetNeedsEmoji("key9", null);
        Assert.Equal(new Vector4(0.125f, 0.125f, 0.25f, 0.25f), EmojiFontCache.GetUVs("key9", null));
        // After Clear, key10 starts again at tile 0.
        EmojiFontCache.Clear();
        Assert.Equal(new Vector4(0, 0, 0.125f, 0.125f), EmojiFontCache.GetUVs("key10", null));
        var texture = Assert.IsType<RenderTexture>(EmojiFontCache.Instance.Texture);
        Assert.Equal((512, 512), (texture.width, texture.height));
        Assert.NotNull(EmojiFontCache.Material);

        // The 64 tiles are full: the 65th emoji starts the atlas over.
        for (int i = 11; i < 74; i++)
            EmojiFontCache.GetUVs("key" + i, null);
        // key10 and keys 11 to 73 fill all 64 tiles, so key74 lands on tile 0.
        Assert.Equal(new Vector4(0, 0, 0.125f, 0.125f), EmojiFontCache.GetUVs("key74", null));
    }
}
