/*
 * Draws text with a bitmap font: fields and setters only store settings, and Build pushes them
 * into a BitmapFontGui made from textureFont and textAsset on the first call, then rebuilds it.
 * Set text and style first, and call Build again after any change.
 */
using UnityEngine;

namespace EvmeTo
{
    public class LabelGui : MonoBehaviour
    {
        public string text = string.Empty;
        private BitmapFontGui bitmapFont = null;
        public Texture2D textureFont = null;
        public TextAsset textAsset = null;
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 scale = new Vector2(1, 1);
        private int layer = -1;
        public float kerning = 0.0f;
        public TextAlignment alignment = TextAlignment.Left;
        public string SortingLayer { get; set; }
        public int OrderInLayer { get; set; }
        /// <summary>
        /// Needs bitmapFont to exist already; only Build calls it, after making sure of that.
        /// </summary>
        void build()
        {
            bitmapFont.setParams(text, kerning);
            bitmapFont.setColor(color);
            bitmapFont.setScale(scale.x, scale.y);
            bitmapFont.setAlignment(alignment);
            bitmapFont.setKerning(kerning);
            bitmapFont.build();
        }
        public void Build()
        {
            if (bitmapFont != null)
            {
                build();
            }
            else
            {
                // Made once and tied to this GameObject; later Build calls reuse it, so changes to
                // textureFont or textAsset after the first Build are not applied.
                bitmapFont = new BitmapFontGui(new BitmapFontGui(textureFont, textAsset), this.gameObject);
                build();
            }
        }
        public void setText(string text)
        {
            this.text = text;
        }

        public void setLayer(int layer)
        {
            this.layer = layer;
        }

        public void setScale(float scaleX, float scaleY)
        {
            this.scale = new Vector2(scaleX, scaleY);
        }

        public void setColor(Color color)
        {
            this.color = color;
        }
        public void setAlignment(TextAlignment alignment)
        {
            this.alignment = alignment;
        }
    }
}
