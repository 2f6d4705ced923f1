// Stands in for TextMesh Pro (namespace TMPro): TextMeshProUGUI and TextMeshPro keep their text and colour; SetText(format, number) fills {0} as TextMesh Pro does. Nothing is drawn.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public struct TMP_LineInfo
    {
        public float lineLength;
    }

    public class TMP_TextInfo
    {
        public TMP_LineInfo[] lineInfo;
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        // TextMesh Pro's default point size; no font is loaded to measure with.
        const float kFontSize = 36f;

        string m_Text = "";

        /// <summary>Set whenever the text changes; cleared when the mesh is rebuilt (ForceMeshUpdate).</summary>
        public bool hasChanged { get; set; }

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (v == m_Text) return;
                m_Text = v;
                hasChanged = true;
            }
        }

        public void SetText(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Puts the number into each {0} of the text, as TextMesh Pro does: "{0}" gives no decimals, "{0:N}" gives N
        /// decimals; the number is rounded half away from zero. Example: ("{0:2} m", 3.14159f) gives "3.14 m".
        /// </summary>
        public void SetText(string text, float arg0)
        {
            this.text = FormatNumber(text ?? "", arg0);
        }

        static string FormatNumber(string format, float arg0)
        {
            StringBuilder sb = new StringBuilder(format.Length + 8);
            int i = 0;
            while (i < format.Length)
            {
                char c = format[i];
                if (c == '{')
                {
                    int close = format.IndexOf('}', i);
                    if (close > i)
                    {
                        string inner = format.Substring(i + 1, close - i - 1);
                        int colon = inner.IndexOf(':');
                        string index = colon >= 0 ? inner.Substring(0, colon) : inner;
                        int decimals = 0;
                        if (index == "0" && (colon < 0 || int.TryParse(inner.Substring(colon + 1), out decimals)))
                        {
                            decimals = Math.Max(0, Math.Min(decimals, 9));
                            double rounded = Math.Round((double)arg0, decimals, MidpointRounding.AwayFromZero);
                            sb.Append(rounded.ToString("F" + decimals, CultureInfo.InvariantCulture));
                            i = close + 1;
                            continue;
                        }
                    }
                }
                sb.Append(c);
                i++;
            }
            return sb.ToString();
        }

        public void ForceMeshUpdate()
        {
            hasChanged = false;
        }

        /// <summary>
        /// The layout of the given text, line by line. No font is loaded, so every character is taken as half the
        /// font size wide; rich-text tags take no width.
        /// </summary>
        public TMP_TextInfo GetTextInfo(string text)
        {
            string[] lines = StripTags(text ?? "").Split('\n');
            TMP_TextInfo info = new TMP_TextInfo();
            info.lineInfo = new TMP_LineInfo[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                info.lineInfo[i].lineLength = lines[i].Length * kFontSize * 0.5f;
            }
            return info;
        }

        static string StripTags(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            int depth = 0;
            foreach (char c in s)
            {
                if (c == '<') { depth++; continue; }
                if (c == '>' && depth > 0) { depth--; continue; }
                if (depth == 0) sb.Append(c);
            }
            return sb.ToString();
        }
    }

    /// <summary>TextMesh Pro text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>TextMesh Pro text in the 3D world.</summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
