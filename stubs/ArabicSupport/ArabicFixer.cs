// Replacement for the ArabicSupport package's ArabicFixer (not the package itself): shapes Arabic text for display.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Letter -> its isolated form; the forms follow in the order isolated, final, initial, medial.
        // Letters with two forms (alef, dal, reh, waw, ...) never join the letter after them.
        static readonly Dictionary<char, (char iso, int count)> forms = new Dictionary<char, (char, int)>();

        static ArabicFixer()
        {
            // Presentation forms-B run from U+FE80 in the order of the letters U+0621..U+064A.
            string letters = "\u0621\u0622\u0623\u0624\u0625\u0626\u0627\u0628\u0629\u062A\u062B\u062C\u062D\u062E\u062F" +
                             "\u0630\u0631\u0632\u0633\u0634\u0635\u0636\u0637\u0638\u0639\u063A" +
                             "\u0641\u0642\u0643\u0644\u0645\u0646\u0647\u0648\u0649\u064A";
            int[] counts = { 1, 2, 2, 2, 2, 4, 2, 4, 2, 4, 4, 4, 4, 4, 2, 2, 2, 2, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 2, 2, 4 };
            int code = 0xFE80;
            for (int i = 0; i < letters.Length; i++) { forms[letters[i]] = ((char)code, counts[i]); code += counts[i]; }
            // Persian letters, from presentation forms-A.
            forms['\u067E'] = ('\uFB56', 4); forms['\u0686'] = ('\uFB7A', 4); forms['\u0698'] = ('\uFB8A', 2);
            forms['\u06A9'] = ('\uFB8E', 4); forms['\u06AF'] = ('\uFB92', 4); forms['\u06CC'] = ('\uFBFC', 4);
        }

        const char Lam = '\u0644', Tatweel = '\u0640';

        static bool IsTashkeel(char c) => c >= '\u064B' && c <= '\u0652';
        static bool IsMark(char c) => IsTashkeel(c) || c == '\u0670';
        static bool IsArabicLetter(char c) => char.IsLetter(c) && ((c >= '\u0600' && c <= '\u06FF') || (c >= '\u0750' && c <= '\u077F'));
        static bool IsRtl(char c) => char.IsLetter(c) && ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF'));
        static bool IsLtr(char c) => char.IsLetterOrDigit(c) && !IsRtl(c);

        static char LamAlef(char alef)
        {
            switch (alef)
            {
                case '\u0622': return '\uFEF5';
                case '\u0623': return '\uFEF7';
                case '\u0625': return '\uFEF9';
                case '\u0627': return '\uFEFB';
                default: return '\0';
            }
        }

        // Whether a letter joins the letter after it, and whether it joins the one before it.
        static bool JoinsNext(char c) => c == Tatweel || (forms.TryGetValue(c, out var f) && f.count == 4);
        static bool JoinsPrev(char c) => c == Tatweel || (forms.TryGetValue(c, out var f) && f.count >= 2);

        /// <summary>Joins the Arabic letters of each line and orders the line for left-to-right display.</summary>
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(str)) return str;
            var lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = FixLine(lines[i], showTashkeel, useHinduNumbers);
            return string.Join("\n", lines);
        }

        static string FixLine(string line, bool showTashkeel, bool useHinduNumbers)
        {
            if (line.EndsWith("\r")) return FixLine(line.Substring(0, line.Length - 1), showTashkeel, useHinduNumbers) + "\r";
            if (useHinduNumbers) line = HinduDigits(line);
            if (!line.Any(IsArabicLetter)) return line;
            if (!showTashkeel) line = new string(line.Where(c => !IsTashkeel(c)).ToArray());
            return Reorder(Shape(line));
        }

        static string HinduDigits(string s)
        {
            var sb = new StringBuilder(s);
            for (int i = 0; i < sb.Length; i++) if (sb[i] >= '0' && sb[i] <= '9') sb[i] = (char)('\u0660' + (sb[i] - '0'));
            return sb.ToString();
        }

        static int NextBase(string s, int i) { for (i++; i < s.Length && IsMark(s[i]); i++) { } return i < s.Length ? i : -1; }

        static string Shape(string s)
        {
            var sb = new StringBuilder(s.Length);
            char prev = '\0'; // the previous letter (marks skipped), or '\0' after anything that does not join
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (IsMark(c)) { sb.Append(c); continue; }
                int n = NextBase(s, i);
                char next = n < 0 ? '\0' : s[n];
                bool joinPrev = prev != '\0' && JoinsNext(prev) && JoinsPrev(c);

                if (c == Lam && LamAlef(next) != '\0')
                {
                    // Lam followed by alef becomes one ligature that joins only the letter before it.
                    sb.Append((char)(LamAlef(next) + (joinPrev ? 1 : 0)));
                    for (int k = i + 1; k < n; k++) sb.Append(s[k]);
                    i = n;
                    prev = next;
                    continue;
                }
                if (!forms.TryGetValue(c, out var f)) { sb.Append(c); prev = c == Tatweel ? c : '\0'; continue; }

                bool joinNext = f.count == 4 && next != '\0' && JoinsPrev(next);
                int form = joinPrev && joinNext ? 3 : joinNext ? 2 : joinPrev ? 1 : 0;
                sb.Append((char)(f.iso + form));
                prev = c;
            }
            return sb.ToString();
        }

        static char Mirror(char c)
        {
            switch (c)
            {
                case '(': return ')'; case ')': return '(';
                case '[': return ']'; case ']': return '[';
                case '{': return '}'; case '}': return '{';
                case '<': return '>'; case '>': return '<';
                case '\u00AB': return '\u00BB'; case '\u00BB': return '\u00AB';
                default: return c;
            }
        }

        // Reverses the line for left-to-right display. A letter keeps its marks after it, and a run that
        // starts and ends with a Latin letter or digit, with no Arabic letter inside, keeps its order.
        static string Reorder(string s)
        {
            var clusters = new List<string>();
            for (int i = 0; i < s.Length; i++)
            {
                if (IsMark(s[i]) && clusters.Count > 0) clusters[clusters.Count - 1] += s[i];
                else clusters.Add(s[i].ToString());
            }
            var sb = new StringBuilder(s.Length);
            int end = clusters.Count - 1;
            while (end >= 0)
            {
                if (!IsLtr(clusters[end][0]))
                {
                    string cl = clusters[end];
                    sb.Append(cl.Length == 1 ? Mirror(cl[0]).ToString() : cl);
                    end--;
                    continue;
                }
                int start = end;
                for (int k = end - 1; k >= 0 && !IsRtl(clusters[k][0]); k--)
                    if (IsLtr(clusters[k][0])) start = k;
                for (int k = start; k <= end; k++) sb.Append(clusters[k]);
                end = start - 1;
            }
            return sb.ToString();
        }
    }
}
