/*
 * Reads the char lines of a BMFont text descriptor into a map from each character to its integer
 * fields. For each owner object it turns a string into one child sprite per known character, cut
 * from the shared texture. build first destroys the previous build's glyphs, then measures the
 * total advance to apply alignment. It then places each glyph at the pen position plus its
 * offsets, scaled and converted from pixels at 100 per unit. Characters without a glyph are
 * skipped in both passes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace EvmeTo
{
    /// <summary>
    /// A bitmap font in BMFont text format. The first constructor reads the font; the second binds
    /// a copy to the object whose children build() lays out, one sprite a glyph.
    /// </summary>
    public class BitmapFontGui
    {
        /// <summary>
        /// Font metrics are in pixels; dividing by 100 turns them into world units, so a 50 pixel
        /// advance at scale 1 is 0.5.
        /// </summary>
        private const float PIXELS_PER_UNIT = 100f;
        private Texture2D texture;
        private Dictionary<char, Dictionary<string, int>> glyphs = new Dictionary<char, Dictionary<string, int>>();
        private GameObject owner;
        private List<GameObject> built = new List<GameObject>();
        private string text = string.Empty;
        private Color color = Color.white;
        private float scaleX = 1, scaleY = 1;
        private float kerning = 0;
        private TextAlignment alignment = TextAlignment.Left;

        public BitmapFontGui(Texture2D texture, TextAsset textAsset)
        {
            this.texture = texture;
            foreach (string line in textAsset.text.Split('\n'))
            {
                // Only lines starting with "char " are read.
                if (!line.StartsWith("char "))
                {
                    continue;
                }
                Dictionary<string, int> glyph = new Dictionary<string, int>();
                foreach (string pair in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    // The leading "char" word has no '=' and is skipped. Every key=value pair
                    // becomes an int, and a value that isn't an integer makes int.Parse throw.
                    string[] keyValue = pair.Split('=');
                    if (keyValue.Length == 2)
                    {
                        glyph[keyValue[0]] = int.Parse(keyValue[1]);
                    }
                }
                // The glyph is stored under the character of its id; a later line with the same id
                // replaces the earlier one.
                glyphs[(char)glyph["id"]] = glyph;
            }
        }

        public BitmapFontGui(BitmapFontGui font, GameObject owner)
        {
            texture = font.texture;
            // The glyph table is shared by reference with the source font, not copied.
            glyphs = font.glyphs;
            this.owner = owner;
        }

        /// <summary>
        /// Nothing changes on screen until build is called.
        /// </summary>
        public void setParams(string text, float kerning)
        {
            this.text = text;
            this.kerning = kerning;
        }

        public void setColor(Color color)
        {
            this.color = color;
        }

        public void setScale(float scaleX, float scaleY)
        {
            this.scaleX = scaleX;
            this.scaleY = scaleY;
        }

        public void setAlignment(TextAlignment alignment)
        {
            this.alignment = alignment;
        }

        public void setKerning(float kerning)
        {
            this.kerning = kerning;
        }

        public void build()
        {
            foreach (GameObject glyphObject in built)
            {
                // Object.Destroy takes effect at the end of the frame, so the old glyphs remain in
                // the scene until then.
                UnityEngine.Object.Destroy(glyphObject);
            }
            built.Clear();
            float width = 0;
            foreach (char c in text)
            {
                if (glyphs.ContainsKey(c))
                {
                    // kerning, in font pixels, is added to each glyph's advance before scaling.
                    width += (glyphs[c]["xadvance"] + kerning) * scaleX / PIXELS_PER_UNIT;
                }
            }
            // Alignment moves the starting pen position. For example, two glyphs of advance 40 at
            // scale 1 measure 0.8, so centred text starts at -0.4 and right-aligned text at -0.8.
            float x = alignment == TextAlignment.Center ? -width / 2 : alignment == TextAlignment.Right ? -width : 0;
            foreach (char c in text)
            {
                if (!glyphs.ContainsKey(c))
                {
                    continue;
                }
                Dictionary<string, int> glyph = glyphs[c];
                GameObject glyphObject = new GameObject("Glyph");
                glyphObject.transform.parent = owner.transform;
                // The sprite's pivot is its middle, so half the glyph's width and height are added
                // to its offsets. y goes down from the owner's origin.
                glyphObject.transform.localPosition = new Vector3(x + (glyph["xoffset"] + glyph["width"] / 2f) * scaleX / PIXELS_PER_UNIT,
                    -(glyph["yoffset"] + glyph["height"] / 2f) * scaleY / PIXELS_PER_UNIT, 0);
                glyphObject.transform.localScale = new Vector3(scaleX, scaleY, 1);
                SpriteRenderer renderer = glyphObject.AddComponent<SpriteRenderer>();
                // Each glyph gets a new Sprite with a centred pivot. Sprite.Create defaults to 100
                // pixels per unit, which matches PIXELS_PER_UNIT.
                renderer.sprite = Sprite.Create(texture, new Rect(glyph["x"], glyph["y"], glyph["width"], glyph["height"]), new Vector2(0.5f, 0.5f));
                renderer.color = color;
                built.Add(glyphObject);
                x += (glyph["xadvance"] + kerning) * scaleX / PIXELS_PER_UNIT;
            }
        }
    }
}
