// Stand-in for the NGUI interface kit: NGUIText, text alignment and the measuring of printed text.
using System.Text;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}

	/// <summary>Removes NGUI's inline symbols: colors ([ff0000], [-]) and styles ([b], [/i], [url=...]).</summary>
	internal static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0) return text ?? "";
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int len = SymbolLength(text, i);
			if (len > 0) { i += len; continue; }
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	static int SymbolLength(string text, int index)
	{
		if (text[index] != '[') return 0;
		int close = text.IndexOf(']', index);
		if (close < 0) return 0;
		string inner = text.Substring(index + 1, close - index - 1);
		switch (inner)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "c": case "/c": case "sub": case "/sub": case "sup": case "/sup": case "/url":
				return close - index + 1;
		}
		if (inner.StartsWith("url=")) return close - index + 1;
		if (inner.Length == 6 || inner.Length == 8)
		{
			for (int i = 0; i < inner.Length; ++i)
				if (!System.Uri.IsHexDigit(inner[i])) return 0;
			return close - index + 1;
		}
		return 0;
	}

	/// <summary>Width of one printed character: full-width (CJK) characters take the whole font size.</summary>
	internal static float GlyphWidth(char ch, int fontSize)
	{
		bool full = (ch >= 0x1100 && ch <= 0x11FF) || (ch >= 0x2E80 && ch <= 0xA4CF) || (ch >= 0xAC00 && ch <= 0xD7A3)
			|| (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFE30 && ch <= 0xFE4F) || (ch >= 0xFF00 && ch <= 0xFF60) || (ch >= 0xFFE0 && ch <= 0xFFE6);
		return full ? fontSize : fontSize * 0.5f;
	}

	/// <summary>
	/// Size of the text as printed with the font size, wrapping lines wider than maxWidth (0: no wrapping).
	/// </summary>
	internal static Vector2 CalculatePrintedSize(string text, int fontSize, int maxWidth)
	{
		text = StripSymbols(text);
		if (text.Length == 0) return new Vector2(0f, 0f);
		float widest = 0f, x = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; ++i)
		{
			char ch = text[i];
			if (ch == '\r') continue;
			if (ch == '\n')
			{
				if (x > widest) widest = x;
				x = 0f;
				++lines;
				continue;
			}
			float w = GlyphWidth(ch, fontSize);
			if (maxWidth > 0 && x > 0f && x + w > maxWidth)
			{
				if (x > widest) widest = x;
				x = 0f;
				++lines;
			}
			x += w;
		}
		if (x > widest) widest = x;
		return new Vector2(widest, lines * fontSize);
	}
}
