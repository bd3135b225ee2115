#!/usr/bin/python3
# Makes the small test fonts beside this script from Debian's fonts (fonts-dejavu-core,
# fonts-noto-color-emoji) with Debian's python3-fonttools. Run once; the fonts are kept in git.
import io
import os
import struct
import zlib

from fontTools import subset
from fontTools.fontBuilder import FontBuilder
from fontTools.pens.ttGlyphPen import TTGlyphPen
from fontTools.ttLib import TTFont, newTable
from fontTools.ttLib.tables._s_b_i_x import table__s_b_i_x
from fontTools.ttLib.tables.sbixGlyph import Glyph as SbixGlyph
from fontTools.ttLib.tables.sbixStrike import Strike

here = os.path.dirname(os.path.abspath(__file__))


def subset_font(source, target, unicodes, gids=(), retain_gids=False, format4_only=False):
    options = subset.Options()
    options.retain_gids = retain_gids
    options.layout_features = ['kern']
    options.hinting = False
    options.legacy_kern = True
    options.drop_tables += ['GDEF', 'GPOS', 'GSUB', 'MATH', 'FFTM']
    options.name_IDs = ['*']
    font = TTFont(source)
    subsetter = subset.Subsetter(options)
    subsetter.populate(unicodes=unicodes, gids=gids)
    subsetter.subset(font)
    if format4_only:
        # Only the (3,1) format 4 subtable, so that a reader test reaches format 4.
        font['cmap'].tables = [t for t in font['cmap'].tables if (t.platformID, t.platEncID, t.format) == (3, 1, 4)]
    font.save(os.path.join(here, target))


def png(width, height, rgba):
    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))
    rows = b''.join(b'\0' + bytes(rgba) * width for _ in range(height))
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', width, height, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(rows)) + chunk(b'IEND', b''))


def sbix_font(target):
    names = ['.notdef', 'smile', 'heart']
    builder = FontBuilder(1000, isTTF=True)
    builder.setupGlyphOrder(names)
    builder.setupCharacterMap({0x1F604: 'smile', 0x2764: 'heart'})
    pen = TTGlyphPen(None)
    builder.setupGlyf({name: pen.glyph() for name in names})
    builder.setupHorizontalMetrics({'.notdef': (1000, 0), 'smile': (1000, 50), 'heart': (1000, 70)})
    builder.setupHorizontalHeader(ascent=800, descent=-200)
    builder.setupNameTable({'familyName': 'Sbix Test', 'styleName': 'Regular'})
    builder.setupOS2()
    builder.setupPost()
    sbix = table__s_b_i_x()
    for ppem in (20, 40):
        strike = Strike(ppem=ppem, resolution=72)
        strike.glyphs['.notdef'] = SbixGlyph(glyphName='.notdef')
        strike.glyphs['smile'] = SbixGlyph(glyphName='smile', graphicType='png ', originOffsetX=1, originOffsetY=-2, imageData=png(ppem, ppem, (255, 200, 0, 255)))
        strike.glyphs['heart'] = SbixGlyph(glyphName='heart', graphicType='png ', imageData=png(ppem, ppem, (220, 0, 0, 255)))
        sbix.strikes[ppem] = strike
    builder.font['sbix'] = sbix
    # Like a colour font made of bitmaps only: no glyf or loca.
    del builder.font['glyf']
    del builder.font['loca']
    builder.font['maxp'].tableVersion = 0x00005000
    builder.save(os.path.join(here, target))


subset_font('/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf', 'dejavu-subset.ttf',
            [0x41, 0x54, 0x56, 0x6F, 0xC0, 0x10300], format4_only=True)
subset_font('/usr/share/fonts/truetype/noto/NotoColorEmoji.ttf', 'noto-emoji-subset.ttf',
            [0x1F600, 0x1F604], gids=[4, 3967], retain_gids=True)
sbix_font('sbix-test.ttf')
