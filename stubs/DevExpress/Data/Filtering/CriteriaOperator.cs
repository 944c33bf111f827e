// Stands in for DevExpress.Data.Filtering.CriteriaOperator's parser: TryParse reads an expression of the criteria
// language (fields in brackets, ?parameters, 'strings', numbers, #dates#, unary and binary operators, function calls,
// Is [Not] Null, In (...), Between (...)) and gives back the parsed expression, or null where the text is not one.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DevExpress.Data.Filtering
{
    public class CriteriaOperator
    {
        private readonly string text;

        private CriteriaOperator(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }

        /// <summary>The parsed expression; null for empty text or text that does not parse.</summary>
        public static CriteriaOperator TryParse(string criteria, params object[] parameters)
        {
            // The parameters are ignored here, whereas DevExpress binds them, in order, to the ?
            // placeholders of the text.
            if (string.IsNullOrWhiteSpace(criteria)) return null;
            try
            {
                var parser = new Parser(Tokenize(criteria));
                parser.Expression();
                if (!parser.AtEnd) return null;
                // This stub gives a plain CriteriaOperator holding the trimmed text, and ToString
                // returns that text. DevExpress instead builds a tree of operator objects (such as
                // BinaryOperator and OperandProperty) and writes ToString from that tree, so its
                // text can differ from the input in spacing and form.
                return new CriteriaOperator(criteria.Trim());
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static readonly string[] Operators = { "==", "!=", "<>", "<=", ">=", "&&", "||", "=", "<", ">", "+", "-", "*", "/", "%", "!", "~", "&", "|", "^", "(", ")", "," };

        private static List<string> Tokenize(string s)
        {
            var tokens = new List<string>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int start = i;
                if (c == '[') i = Close(s, i, ']');
                else if (c == '\'') i = CloseString(s, i);
                else if (c == '#') i = Close(s, i, '#');
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    string number = s.Substring(start, i - start).TrimEnd('m', 'M', 'f', 'F', 'd', 'D', 'l', 'L', 'u', 'U');
                    double unused;
                    if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out unused)) throw new FormatException();
                    tokens.Add("0");
                    continue;
                }
                else if (c == '?' || char.IsLetter(c) || c == '_')
                {
                    i++;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '.')) i++;
                }
                else
                {
                    string op = Array.Find(Operators, o => string.CompareOrdinal(s, i, o, 0, o.Length) == 0);
                    if (op == null) throw new FormatException();
                    i += op.Length;
                }
                tokens.Add(s.Substring(start, i - start));
            }
            return tokens;
        }

        /// <summary>The end of a quoted string, where two quotes stand for one.</summary>
        private static int CloseString(string s, int open)
        {
            int i = open + 1;
            while (true)
            {
                if (i >= s.Length) throw new FormatException();
                if (s[i] == '\'')
                {
                    if (i + 1 < s.Length && s[i + 1] == '\'') { i += 2; continue; }
                    return i + 1;
                }
                i++;
            }
        }

        private static int Close(string s, int open, char closing)
        {
            int end = s.IndexOf(closing, open + 1);
            if (end < 0) throw new FormatException();
            return end + 1;
        }

        private sealed class Parser
        {
            private static readonly HashSet<string> BinaryWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "And", "Or", "Like" };
            private static readonly HashSet<string> BinarySymbols = new HashSet<string> { "==", "!=", "<>", "<=", ">=", "&&", "||", "=", "<", ">", "+", "-", "*", "/", "%", "&", "|", "^" };
            private readonly List<string> tokens;
            private int pos;

            public Parser(List<string> tokens)
            {
                this.tokens = tokens;
            }

            public bool AtEnd
            {
                get { return pos == tokens.Count; }
            }

            private string Peek
            {
                get { return pos < tokens.Count ? tokens[pos] : null; }
            }

            private bool Is(string word)
            {
                return Peek != null && string.Equals(Peek, word, StringComparison.OrdinalIgnoreCase);
            }

            private void Expect(string token)
            {
                if (!Is(token)) throw new FormatException();
                pos++;
            }

            public void Expression()
            {
                Unary();
                while (Peek != null && (BinarySymbols.Contains(Peek) || BinaryWords.Contains(Peek)))
                {
                    pos++;
                    Unary();
                }
            }

            private void Unary()
            {
                while (Is("-") || Is("!") || Is("~") || Is("Not")) pos++;
                Primary();
                Postfix();
            }

            private void Primary()
            {
                string t = Peek;
                if (t == null) throw new FormatException();
                pos++;
                if (t == "(") { Expression(); Expect(")"); return; }
                if (t[0] == '[' || t[0] == '\'' || t[0] == '#' || t[0] == '?' || char.IsDigit(t[0])) return;
                if (!char.IsLetter(t[0]) && t[0] != '_') throw new FormatException();
                if (BinaryWords.Contains(t) || string.Equals(t, "Is", StringComparison.OrdinalIgnoreCase)) throw new FormatException();
                if (Is("(")) List();
            }

            private void Postfix()
            {
                if (Is("Is"))
                {
                    pos++;
                    if (Is("Not")) pos++;
                    Expect("Null");
                }
                else if (Is("In") || Is("Between"))
                {
                    pos++;
                    List();
                }
            }

            private void List()
            {
                Expect("(");
                if (Is(")")) { pos++; return; }
                Expression();
                while (Is(",")) { pos++; Expression(); }
                Expect(")");
            }
        }
    }
}
