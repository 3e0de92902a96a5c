// Stand-in for the ArabicFixerTool of the Arabic support plugin: shapes one line of Arabic into its Unicode
// presentation forms (isolated/initial/medial/final by the neighbouring letters, lam-alef ligatures), keeps or
// drops tashkeel, writes Hindu digits if asked, and lays the line out in visual order for a renderer that does
// neither shaping nor right-to-left layout.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixerTool
    {
        public static bool showTashkeel = true;
        public static bool combineTashkeel = true;
        public static bool useHinduNumbers = true;

        // Letter -> its isolated presentation form and how many forms follow in the table (in the order isolated,
        // final, initial, medial): 1 = never joins, 2 = joins to the letter before only, 4 = joins both ways.
        static readonly Dictionary<char, (int iso, int forms)> letters = BuildLetters();

        static Dictionary<char, (int, int)> BuildLetters()
        {
            var table = new Dictionary<char, (int, int)>();
            // U+0621..U+064A map in order onto Arabic Presentation Forms-B from U+FE80 (U+063B..U+0640 have none).
            const string counts = "12222" + "4242" + "44444" + "2222" + "44444444" + "000000" + "4444444" + "224";
            int form = 0xFE80;
            for (int i = 0; i < counts.Length; i++)
            {
                int n = counts[i] - '0';
                if (n > 0)
                    table[(char)(0x0621 + i)] = (form, n);
                form += n;
            }
            // Persian letters, in Presentation Forms-A.
            table['\u067E'] = (0xFB56, 4); table['\u0686'] = (0xFB7A, 4); table['\u0698'] = (0xFB8A, 2);
            table['\u06A9'] = (0xFB8E, 4); table['\u06AF'] = (0xFB92, 4); table['\u06CC'] = (0xFBFC, 4);
            return table;
        }

        const char Lam = '\u0644', Tatweel = '\u0640', Shadda = '\u0651';

        static bool IsTashkeel(char c) => (c >= '\u064B' && c <= '\u0652') || c == '\u0670';

        static int Forms(char c) => c == Tatweel ? 4 : letters.TryGetValue(c, out var l) ? l.forms : 0;

        static int LamAlef(char alef) => alef switch { '\u0622' => 0xFEF5, '\u0623' => 0xFEF7, '\u0625' => 0xFEF9, '\u0627' => 0xFEFB, _ => 0 };

        // Shadda and a haraka next to it as one combined mark (ligature isolated forms U+FC5E..U+FC63).
        static char CombinedShadda(char haraka) => haraka switch
        {
            '\u064C' => '\uFC5E', '\u064D' => '\uFC5F', '\u064E' => '\uFC60', '\u064F' => '\uFC61', '\u0650' => '\uFC62', '\u0670' => '\uFC63', _ => '\0'
        };

        public static string FixLine(string str)
        {
            // Clusters in logical order: a base character followed by its marks.
            var bases = new List<char>();
            var marks = new List<string>();
            foreach (char c in str)
            {
                if (IsTashkeel(c))
                {
                    if (!showTashkeel)
                        continue;
                    if (bases.Count == 0) { bases.Add(c); marks.Add(""); continue; }
                    var m = marks[^1];
                    char last = m.Length > 0 ? m[^1] : '\0';
                    char combined = !combineTashkeel ? '\0' : last == Shadda ? CombinedShadda(c) : c == Shadda ? CombinedShadda(last) : '\0';
                    marks[^1] = combined != '\0' ? m.Substring(0, m.Length - 1) + combined : m + c;
                    continue;
                }
                bases.Add(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c);
                marks.Add("");
            }

            // Shaping: each letter takes its form from whether the letters around it join to it.
            var shaped = new List<string>();
            for (int i = 0; i < bases.Count; i++)
            {
                char c = bases[i];
                bool joinsBefore = i > 0 && Forms(bases[i - 1]) == 4;
                if (c == Lam && i + 1 < bases.Count && LamAlef(bases[i + 1]) != 0)
                {
                    shaped.Add((char)(LamAlef(bases[i + 1]) + (joinsBefore ? 1 : 0)) + marks[i] + marks[i + 1]);
                    i++;
                    continue;
                }
                if (!letters.TryGetValue(c, out var l))
                {
                    shaped.Add(c + marks[i]);
                    continue;
                }
                joinsBefore &= l.forms >= 2;
                bool joinsAfter = l.forms == 4 && i + 1 < bases.Count && Forms(bases[i + 1]) >= 2;
                int offset = joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0);
                shaped.Add((char)(l.iso + offset) + marks[i]);
            }
            return VisualOrder(shaped);
        }

        static bool IsRtl(char c) => (c >= '\u0600' && c <= '\u06FF' && !(c >= '\u0660' && c <= '\u0669') && !(c >= '\u06F0' && c <= '\u06F9'))
            || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');

        static bool IsLtr(char c) => char.IsLetterOrDigit(c) && !IsRtl(c);

        // Right-to-left line to left-to-right display order: clusters are reversed, except runs of left-to-right
        // text (Latin words, numbers, with the spaces inside them) which keep their order; brackets are mirrored.
        static string VisualOrder(List<string> clusters)
        {
            var sb = new StringBuilder();
            int end = clusters.Count;
            while (end > 0)
            {
                int i = end - 1;
                if (IsLtr(clusters[i][0]))
                {
                    int start = i;
                    for (int k = i - 1; k >= 0 && !IsRtl(clusters[k][0]); k--)
                        if (IsLtr(clusters[k][0]))
                            start = k;
                    for (int k = start; k <= i; k++)
                        sb.Append(clusters[k]);
                    end = start;
                    continue;
                }
                sb.Append(Mirror(clusters[i]));
                end = i;
            }
            return sb.ToString();
        }

        static string Mirror(string s) => s switch { "(" => ")", ")" => "(", "[" => "]", "]" => "[", "{" => "}", "}" => "{", "<" => ">", ">" => "<", _ => s };
    }
}
