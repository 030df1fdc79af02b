// Stand-in for the RTLService plug-in (namespace RTLService): turns Arabic text from logical order
// into the order and glyphs a left-to-right text renderer must draw. Each letter takes its
// contextual form from Unicode's Arabic Presentation Forms-B block (isolated, final, initial,
// medial; lam-alef as one ligature), following the Unicode joining types; then each line is laid
// out right to left, with Latin and digit runs kept left to right and brackets mirrored.
using System.Collections.Generic;
using System.Text;

namespace RTLService
{
    public static class RTLExtensions
    {
        // Letters U+0621..U+064A with their joining type: U non-joining, R joins to the letter
        // before only, D joins on both sides, '-' not a letter. Their forms stand in this order in
        // Forms-B from U+FE80: isolated, final, then (D only) initial and medial.
        private const string JoiningTypes = "URRRRDRDRDDDDDRRRRDDDDDDDD-----" + "-DDDDDDDRRD";
        private static readonly Dictionary<char, int> FirstForm = new Dictionary<char, int>();

        static RTLExtensions()
        {
            int form = 0xFE80;
            for (int i = 0; i < JoiningTypes.Length; i++)
            {
                char type = JoiningTypes[i];
                if (type == '-') continue;
                FirstForm[(char)(0x0621 + i)] = form;
                form += type == 'D' ? 4 : type == 'R' ? 2 : 1;
            }
        }

        private static char JoiningType(char c)
        {
            if (c == 0x0640 || c == 0x200D) return 'C'; // tatweel and zero-width joiner join both sides
            if (c >= 0x0621 && c <= 0x064A) return JoiningTypes[c - 0x0621];
            if ((c >= 0x064B && c <= 0x065F) || c == 0x0670 || (c >= 0x0610 && c <= 0x061A) || (c >= 0x06D6 && c <= 0x06ED)) return 'T';
            return 'U';
        }

        // The lam-alef ligature for an alef after lam (isolated form; final is one more), or 0.
        private static int LamAlef(char alef)
        {
            switch (alef)
            {
                case '\u0622': return 0xFEF5;
                case '\u0623': return 0xFEF7;
                case '\u0625': return 0xFEF9;
                case '\u0627': return 0xFEFB;
                default: return 0;
            }
        }

        public static string Convert(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = Reorder(Shape(lines[i]));
            }
            return string.Join("\n", lines);
        }

        private static string Shape(string text)
        {
            StringBuilder shaped = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char type = JoiningType(c);
                if (type != 'D' && type != 'R')
                {
                    shaped.Append(c);
                    continue;
                }
                int prev = i - 1;
                while (prev >= 0 && JoiningType(text[prev]) == 'T') prev--;
                char prevType = prev >= 0 ? JoiningType(text[prev]) : 'U';
                bool joinsBefore = prevType == 'D' || prevType == 'C';

                int next = i + 1;
                while (next < text.Length && JoiningType(text[next]) == 'T') next++;
                char nextType = next < text.Length ? JoiningType(text[next]) : 'U';

                int ligature = c == '\u0644' && next < text.Length ? LamAlef(text[next]) : 0;
                if (ligature != 0)
                {
                    // The ligature joins only to the letter before it; marks between lam and alef
                    // follow it.
                    shaped.Append((char)(ligature + (joinsBefore ? 1 : 0)));
                    shaped.Append(text, i + 1, next - i - 1);
                    i = next;
                    continue;
                }
                bool joinsAfter = type == 'D' && (nextType == 'D' || nextType == 'R' || nextType == 'C');
                int form = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
                shaped.Append((char)(FirstForm[c] + form));
            }
            return shaped.ToString();
        }

        private static bool IsRightToLeft(char c)
        {
            return (c >= 0x0590 && c <= 0x08FF && !(c >= 0x0660 && c <= 0x0669) && !(c >= 0x06F0 && c <= 0x06F9))
                || (c >= 0xFB1D && c <= 0xFDFF) || (c >= 0xFE70 && c <= 0xFEFF);
        }

        private static bool IsLeftToRight(char c)
        {
            return char.IsLetterOrDigit(c) && !IsRightToLeft(c);
        }

        // A right-to-left line drawn left to right: the whole line is reversed, then each run that
        // reads left to right (letters and digits, and the neutrals between two of them) is turned
        // back, and brackets in the rest are mirrored.
        private static string Reorder(string line)
        {
            int n = line.Length;
            bool[] ltr = new bool[n];
            int lastStrong = -1;
            for (int i = 0; i < n; i++)
            {
                if (IsLeftToRight(line[i]))
                {
                    if (lastStrong >= 0 && IsLeftToRight(line[lastStrong]))
                    {
                        for (int j = lastStrong + 1; j < i; j++) ltr[j] = true;
                    }
                    ltr[i] = true;
                    lastStrong = i;
                }
                else if (IsRightToLeft(line[i]))
                {
                    lastStrong = i;
                }
            }

            char[] visual = new char[n];
            for (int i = 0; i < n; )
            {
                int end = i;
                while (end < n && ltr[end] == ltr[i]) end++;
                for (int j = i; j < end; j++)
                {
                    // A run starting at logical i lands, reversed as a whole, ending at n-1-i.
                    int at = ltr[i] ? n - end + (j - i) : n - 1 - j;
                    visual[at] = ltr[i] ? line[j] : Mirror(line[j]);
                }
                i = end;
            }
            return new string(visual);
        }

        private static char Mirror(char c)
        {
            const string pairs = "()[]{}<>\u00AB\u00BB";
            int at = pairs.IndexOf(c);
            if (at < 0) return c;
            return pairs[at ^ 1];
        }
    }
}
