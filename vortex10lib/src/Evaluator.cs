/*
 * Compiles a user's formula once into a tree of nodes by recursive descent, then evaluates that
 * tree against arrays passed on each call. Precedence runs from comparisons (lowest), through +
 * and -, then * and /, to unary signs and right-associative ^, then numbers, brackets, names and
 * calls. Names are looked up in the static funcs table; numbered family names are split into a
 * base name plus an index, which becomes the first argument. Evaluation threads one Ctx holding
 * every array through the tree. REVAL calls go to the process-wide R session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace EvaluatorLibrary
{
    /// <summary>
    /// A formula typed by the user. The text (with or without a leading '=') is kept as given;
    /// FuncStr is its working copy in upper case. Translate parses FuncStr with the current
    /// synonymies and specials and binds every name to an array slot: letters A..Z to vars[0..25],
    /// VARn/CATn to vars[25+n], specials to specvars[position-1], GSn/PSn/ISn to the state arrays,
    /// PPSn(p) to ppsvars, and the LIST/NUMLIST/GDIST families to the history lists. doEval then
    /// reads the arrays as they are at the time of the call.
    /// </summary>
    public class Evaluator
    {
        /// <summary>
        /// The text exactly as given: returned by ToString, copied by copyEvalSmall, and searched
        /// by Reval to keep the R code's case.
        /// </summary>
        private string text;
        /// <summary>
        /// Keys and values are upper case. Each name is replaced once, with no chaining, before any
        /// other lookup.
        /// </summary>
        private Dictionary<string, string> synonymies = new Dictionary<string, string>();
        private List<string> specials = new List<string>();
        /// <summary>
        /// Null until a Translate succeeds; checkEval and doEval translate on demand. A tree
        /// already built does not see later changes to synonymies or specials until Translate is
        /// called again.
        /// </summary>
        private Node root;
        private string src;
        /// <summary>
        /// nreval counts the REVAL calls met so far in the current translation, so Reval can find
        /// the matching occurrence in the original text.
        /// </summary>
        private int pos, nreval;

        public string FuncStr { get; set; }

        public Evaluator(string s)
        {
            text = s ?? "";
            // " = 2*a " becomes "2*A".
            FuncStr = text.Trim().TrimStart('=').Trim().ToUpper();
        }

        public override string ToString()
        {
            return text;
        }

        public void clearSynonymies() { synonymies.Clear(); }
        public void addSynonymy(string name, string replacement) { synonymies[name.ToUpper()] = replacement.ToUpper(); }
        public void clearSpecials() { specials.Clear(); }

        /// <summary>
        /// Returns the special's 1-based position, which Translate binds to specvars[position-1].
        /// </summary>
        public int addSpecial(string name)
        {
            // A name added twice keeps its first position; the first special gets 1, and Prim
            // stores its 0-based index 0 for @S.
            int k = specials.IndexOf(name.ToUpper());
            if (k < 0) { specials.Add(name.ToUpper()); k = specials.Count - 1; }
            return k + 1;
        }

        /// <summary>
        /// Whole-name test on the names the user wrote (before synonymies), so C is not found in
        /// SCHOOSE or SCENE.
        /// </summary>
        public bool contains(string name)
        {
            string s = FuncStr;
            name = name.ToUpper();
            for (int i = 0; i < s.Length; )
            {
                // Numbers are skipped whole, so the E of 1E5 is not taken as the name E.
                if (char.IsDigit(s[i]) || s[i] == '.' || s[i] == Dec) i = NumEnd(s, i);
                else if (char.IsLetter(s[i]) || s[i] == '_')
                {
                    int j = NameEnd(s, i);
                    // Synonymies and specials are not applied here; VAR3 is the single name
                    // "VAR3".
                    if (s.Substring(i, j - i) == name) return true;
                    i = j;
                }
                else i++;
            }
            return false;
        }

        public bool Translate()
        {
            try
            {
                // Parsing always restarts from the current FuncStr.
                src = FuncStr; pos = 0; nreval = 0;
                root = Cmp();
                // Text left over after a complete expression, as in "A B", is an error.
                if (Peek() != '\0') throw new FormatException();
            }
            catch { root = null; }
            return root != null;
        }

        /// <summary>
        /// Evaluates once with every variable at 1 and every list empty; false when the formula
        /// does not translate or its evaluation fails (for example a function given too few
        /// arguments).
        /// </summary>
        public bool checkEval()
        {
            if (root == null && !Translate()) return false;
            // With check set, every variable and state reads 1, every list is empty and REVAL
            // gives 1, so no arrays are needed. "GS" with no number, or "MIN()", fails by indexing
            // a missing argument.
            try { root.Ev(new Ctx { check = true }); }
            catch { return false; }
            return true;
        }

        public Evaluator copyEvalSmall()
        {
            // The copy shares the parsed tree, whose nodes are never changed after parsing, but
            // starts with empty synonymies and specials. A later Translate on the copy would
            // therefore bind names without them.
            Evaluator e = new Evaluator(text);
            e.FuncStr = FuncStr;
            e.root = root;
            return e;
        }

        public double doEval(double[] vars, double[] specvars, double[] gsvars, double[] psvars, double[] isvars, double[,] ppsvars)
        {
            return doEval(vars, specvars, gsvars, psvars, isvars, ppsvars, null, null, null);
        }

        public double doEval(double[] vars, double[] specvars, double[] gsvars, double[] psvars, double[] isvars, double[,] ppsvars,
            List<List<double>> gsHvars, List<List<double>> psHvars, List<List<double>> isHvars)
        {
            // Unlike checkEval, a formula that does not translate throws here instead of returning
            // a value.
            if (root == null && !Translate())
                throw new InvalidOperationException("Function failed to translate properly: " + text);
            // A new Ctx is built per call, so values are read from the arrays as they stand at
            // this moment.
            return root.Ev(new Ctx { v = vars, sp = specvars, gs = gsvars, ps = psvars, iv = isvars, pps = ppsvars, gh = gsHvars, ph = psHvars, ih = isHvars });
        }

        #region parser
        private static char Dec { get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]; } }

        /// <summary>
        /// ';' always separates arguments; ',' does so only when the culture's decimal mark is not
        /// ','. Under such a culture, MIN(1,5;2) reads 1,5 as 1.5.
        /// </summary>
        private static bool Sep(char c) { return c == ';' || (c == ',' && Dec != ','); }

        /// <summary>
        /// Digits after the first letter belong to the name, so GS12 is one name.
        /// </summary>
        private static int NameEnd(string s, int i)
        {
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
            return i;
        }

        // Numbers take the current culture's decimal mark (or '.') and an optional exponent: 5. and 1E-05.
        private static int NumEnd(string s, int i)
        {
            while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || s[i] == Dec)) i++;
            if (i < s.Length && s[i] == 'E')
            {
                int j = i + 1;
                if (j < s.Length && (s[j] == '+' || s[j] == '-')) j++;
                // The exponent is taken only when a digit follows (after an optional sign); "2E"
                // stops before E, which is then read as a name.
                if (j < s.Length && char.IsDigit(s[j])) for (i = j; i < s.Length && char.IsDigit(s[i]); ) i++;
            }
            return i;
        }

        // The raw text of an R argument: up to the ';' or closing bracket at its own level.
        private static int RawEnd(string s, int i)
        {
            // Quotes are tracked so a ';' or bracket inside an R string does not end the argument.
            int depth = 0; char q = '\0';
            for (; i < s.Length; i++)
            {
                char c = s[i];
                if (q != '\0') { if (c == q) q = '\0'; }
                else if (c == '"' || c == '\'') q = c;
                else if (c == '(' || c == '[') depth++;
                else if ((c == ')' || c == ']') && depth-- == 0) return i;
                else if (c == ';' && depth == 0) return i;
            }
            // Text that ends before the argument closes is an error.
            throw new FormatException();
        }

        private char Peek()
        {
            while (pos < src.Length && char.IsWhiteSpace(src[pos])) pos++;
            return pos < src.Length ? src[pos] : '\0';
        }

        private void Close()
        {
            char c = Peek();
            // Either closing bracket is accepted, whichever opening bracket was used.
            if (c != ')' && c != ']') throw new FormatException();
            pos++;
        }

        private Node Cmp()
        {
            Node a = Add();
            for (; ; )
            {
                char c = Peek(), op;
                if (c == '=') op = '=';
                else if (c == '<' || c == '>')
                {
                    op = c;
                    // "<=" is stored as 'l', ">=" as 'g' and "<>" as 'n', which Op handles as
                    // not-equal in its default case. Comparisons chain from the left: A<B<C
                    // compares the 0 or 1 of A<B with C.
                    if (pos + 1 < src.Length && src[pos + 1] == '=') { op = (c == '<') ? 'l' : 'g'; pos++; }
                    else if (c == '<' && pos + 1 < src.Length && src[pos + 1] == '>') { op = 'n'; pos++; }
                }
                else return a;
                pos++;
                a = new Op(op, a, Add());
            }
        }

        private Node Add()
        {
            Node a = Mul();
            // Operators group from the left: 8-2-1 gives (8-2)-1 = 5.
            for (char c = Peek(); c == '+' || c == '-'; c = Peek()) { pos++; a = new Op(c, a, Mul()); }
            return a;
        }

        private Node Mul()
        {
            Node a = Un();
            for (char c = Peek(); c == '*' || c == '/'; c = Peek()) { pos++; a = new Op(c, a, Un()); }
            return a;
        }

        private Node Un()
        {
            char c = Peek();
            // Unary minus becomes 0 minus an operand parsed by Un, so it binds looser than ^: -2^2
            // gives 0-(2^2) = -4.
            if (c == '-') { pos++; return new Op('-', new Num(0), Un()); }
            if (c == '+') { pos++; return Un(); }
            Node a = Prim();
            // The right side is parsed by Un again, making ^ right-associative: 2^3^2 = 2^9 = 512,
            // and 2^-1 = 0.5.
            if (Peek() == '^') { pos++; return new Op('^', a, Un()); }
            return a;
        }

        private Node Prim()
        {
            char c = Peek();
            if (c == '(' || c == '[') { pos++; Node n = Cmp(); Close(); return n; }
            if (char.IsDigit(c) || c == '.' || c == Dec)
            {
                int e = NumEnd(src, pos);
                // The culture's decimal mark is turned into '.' so the invariant parse reads 1,5
                // as 1.5 where ',' is the mark.
                string s = src.Substring(pos, e - pos).Replace(Dec, '.');
                pos = e;
                return new Num(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture));
            }
            if (!char.IsLetter(c) && c != '_') throw new FormatException();
            int ne = NameEnd(src, pos);
            string nm = src.Substring(pos, ne - pos), syn;
            pos = ne;
            // Because the synonym is applied first, it may stand for a letter, a special, a family
            // name or a function.
            if (synonymies.TryGetValue(nm, out syn)) nm = syn;
            bool call = Peek() == '(' || Peek() == '[';
            List<Node> args = new List<Node>();
            Func<Ctx, Node[], double> f;
            if (call && nm == "REVAL") return Reval();
            // Specials are checked before letters, so a special named A would take the place of
            // vars[0].
            if (!call && specials.IndexOf(nm) >= 0) { args.Add(new Num(specials.IndexOf(nm))); f = funcs["@S"]; }
            else if (!call && nm.Length == 1 && nm[0] >= 'A' && nm[0] <= 'Z') { args.Add(new Num(nm[0] - 'A')); f = funcs["@V"]; }
            else
            {
                // Trailing digits are split off only for family names: GS3 becomes GS with first
                // argument 3 and reads gs[2]; LISTB2(4) gets the arguments 2 and 4. Other names
                // with digits must be in funcs whole.
                string b = nm.TrimEnd("0123456789".ToCharArray());
                if (b.Length < nm.Length && families.Contains(b)) { args.Add(new Num(int.Parse(nm.Substring(b.Length)))); nm = b; }
                if (!funcs.TryGetValue(nm, out f)) throw new FormatException();
            }
            if (call)
            {
                pos++;
                // Empty brackets, as in F(), add no arguments.
                if (Peek() == ')' || Peek() == ']') pos++;
                else
                {
                    for (; ; )
                    {
                        args.Add(Cmp());
                        if (!Sep(Peek())) break;
                        pos++;
                    }
                    Close();
                }
            }
            // A family's index comes first in args, followed by the bracketed arguments.
            return new Call(f, args.ToArray());
        }

        /// <summary>
        /// REVAL(code) evaluates the R code in the session R.Rmacro started; REVAL(fname;a;b;...)
        /// calls the R function fname with the values of a, b, ... The code keeps the case of the
        /// user's text.
        /// </summary>
        private Node Reval()
        {
            // The raw code is taken up to the ';' or closing bracket at its own level, whatever it
            // contains.
            pos++;
            int e = RawEnd(src, pos);
            string code = src.Substring(pos, e - pos);
            pos = e;
            string up = text.ToUpper();
            int at = -1, k = -1;
            // Finds the (nreval+1)-th REVAL followed by '(' or '[' in the original text.
            // PadRight(1) supplies a character when REVAL ends the text. For the second REVAL,
            // nreval is 1, and the loop stops when k reaches 1.
            while (k < nreval && (at = up.IndexOf("REVAL", at + 1)) >= 0)
                if ("([".IndexOf(up.Substring(at + 5).TrimStart().PadRight(1)[0]) >= 0) k++;
            nreval++;
            // Positions line up only if upper-casing kept the length; otherwise the upper-case
            // code from src is used.
            if (at >= 0 && up.Length == text.Length)
            {
                int p = text.IndexOfAny("([".ToCharArray(), at) + 1;
                code = text.Substring(p, RawEnd(text, p) - p);
            }
            code = code.Trim();
            List<Node> args = new List<Node>();
            // Each ';' after the code adds a formula argument, which is evaluated to a number at
            // call time.
            while (Sep(Peek())) { pos++; args.Add(Cmp()); }
            Close();
            return new Call((c, a) =>
            {
                // In check mode, R is never called.
                if (c.check) return 1;
                if (a.Length == 0) return R.Reval(code);
                string s = code + "(";
                // The "R" format gives a round-trip invariant text, so REVAL(f;0.1;2) sends
                // f(0.1,2).
                for (int i = 0; i < a.Length; i++) s += ((i > 0) ? "," : "") + a[i].Ev(c).ToString("R", CultureInfo.InvariantCulture);
                return R.Reval(s + ")");
            }, args.ToArray());
        }
        #endregion

        #region evaluation
        private class Ctx
        {
            public double[] v, sp, gs, ps, iv;
            public double[,] pps;
            public List<List<double>> gh, ph, ih;
            public bool check;
        }

        private abstract class Node
        {
            public abstract double Ev(Ctx c);
        }

        private class Num : Node
        {
            private double v;
            public Num(double d) { v = d; }
            public override double Ev(Ctx c) { return v; }
        }

        private class Op : Node
        {
            private char op;
            private Node a, b;
            public Op(char o, Node x, Node y) { op = o; a = x; b = y; }
            public override double Ev(Ctx c)
            {
                double x = a.Ev(c), y = b.Ev(c);
                switch (op)
                {
                    case '+': return x + y;
                    case '-': return x - y;
                    case '*': return x * y;
                    case '/': return x / y;
                    case '^': return Math.Pow(x, y);
                    case '=': return (x == y) ? 1 : 0;
                    case '<': return (x < y) ? 1 : 0;
                    case '>': return (x > y) ? 1 : 0;
                    case 'l': return (x <= y) ? 1 : 0;
                    case 'g': return (x >= y) ? 1 : 0;
                    default: return (x != y) ? 1 : 0;
                }
            }
        }

        private class Call : Node
        {
            private Func<Ctx, Node[], double> f;
            private Node[] args;
            public Call(Func<Ctx, Node[], double> fn, Node[] a) { f = fn; args = a; }
            public override double Ev(Ctx c) { return f(c, args); }
        }

        /// <summary>
        /// Math.Round rounds halves to even: an index of 2.5 gives 2, and 3.5 gives 4.
        /// </summary>
        private static int N(Ctx c, Node n) { return (int)Math.Round(n.Ev(c)); }
        /// <summary>
        /// In check mode the array is not indexed, so null arrays and any index are accepted.
        /// </summary>
        private static double A(Ctx c, double[] a, int i) { return c.check ? 1 : a[i]; }
        /// <summary>
        /// The value goes through long, then an unchecked cast to int, so large seeds wrap instead
        /// of throwing.
        /// </summary>
        private static int Seed(Ctx c, Node n) { return unchecked((int)(long)Math.Round(n.Ev(c))); }

        private static List<double> L(Ctx c, List<List<double>> h, int n)
        {
            // Lists are numbered from 1; with no history given, the list is empty.
            return (c.check || h == null) ? new List<double>() : h[n - 1];
        }

        private static double Item(List<double> l, int i)
        {
            // Out-of-range positions give 0 rather than throwing.
            return (i >= 0 && i < l.Count) ? l[i] : 0;
        }

        // LISTxn(j): entry j counted from the first, 1-based; without j: the number of entries.
        private static double Lst(Ctx c, List<double> l, Node[] a)
        {
            // a[0] is the family number, so LISTB2(3) reads the entry at index 2 of the second
            // list, and LISTB2 alone gives its length.
            return (a.Length < 2) ? l.Count : Item(l, N(c, a[1]) - 1);
        }

        // NUMLISTxn(k): the entry k steps before the latest (0 = latest, also without k).
        private static double Hist(Ctx c, List<double> l, Node[] a)
        {
            // NUMLISTB1(1) is the second-latest entry; stepping back past the first entry gives 0.
            return Item(l, l.Count - 1 - ((a.Length < 2) ? 0 : N(c, a[1])));
        }

        private static List<double> PpsRow(Ctx c, int n)
        {
            List<double> l = new List<double>();
            // Row n-1 holds state n across every population, in population order.
            if (!c.check && c.pps != null) for (int p = 0; p < c.pps.GetLength(1); p++) l.Add(c.pps[n - 1, p]);
            return l;
        }

        private static double Fold(Ctx c, Node[] a, Func<double, double, double> f)
        {
            double r = a[0].Ev(c);
            // Values are combined from the left; a single argument is returned as it is.
            for (int i = 1; i < a.Length; i++) r = f(r, a[i].Ev(c));
            return r;
        }

        /// <summary>
        /// The names whose trailing number is taken as the first argument.
        /// </summary>
        private static readonly HashSet<string> families = new HashSet<string> {
            "VAR", "CAT", "GS", "PS", "IS", "PPS", "LISTA", "LISTB", "LISTC", "LISTD", "NUMLISTB", "NUMLISTC", "NUMLISTD", "GDIST" };

        private static readonly Dictionary<string, Func<Ctx, Node[], double>> funcs = new Dictionary<string, Func<Ctx, Node[], double>>
        {
            { "@V", (c, a) => A(c, c.v, N(c, a[0])) },
            { "@S", (c, a) => A(c, c.sp, N(c, a[0])) },
            { "VAR", (c, a) => A(c, c.v, 25 + N(c, a[0])) },
            { "CAT", (c, a) => A(c, c.v, 25 + N(c, a[0])) },
            { "GS", (c, a) => A(c, c.gs, N(c, a[0]) - 1) },
            { "PS", (c, a) => A(c, c.ps, N(c, a[0]) - 1) },
            { "IS", (c, a) => A(c, c.iv, N(c, a[0]) - 1) },
            // PPSn(p): state n of population p; without p, of the current population (P).
            { "PPS", (c, a) => c.check ? 1 : c.pps[N(c, a[0]) - 1, ((a.Length > 1) ? N(c, a[1]) : (int)c.v[15]) - 1] },
            { "LISTA", (c, a) => Lst(c, PpsRow(c, N(c, a[0])), a) },
            { "LISTB", (c, a) => Lst(c, L(c, c.gh, N(c, a[0])), a) },
            { "LISTC", (c, a) => Lst(c, L(c, c.ph, N(c, a[0])), a) },
            { "LISTD", (c, a) => Lst(c, L(c, c.ih, N(c, a[0])), a) },
            { "NUMLISTB", (c, a) => Hist(c, L(c, c.gh, N(c, a[0])), a) },
            { "NUMLISTC", (c, a) => Hist(c, L(c, c.ph, N(c, a[0])), a) },
            { "NUMLISTD", (c, a) => Hist(c, L(c, c.ih, N(c, a[0])), a) },
            // GDISTm(i;j): the genetic distance between populations i and j, in the lists after the m population states.
            { "GDIST", (c, a) => Item(L(c, c.ph, N(c, a[0]) + N(c, a[1])), N(c, a[2]) - 1) },
            { "MIN", (c, a) => Fold(c, a, Math.Min) },
            // SCHOOSE(seed;v1;...;vn): one of the values, the same one for the same seed.
            { "SCHOOSE", (c, a) => a[1 + new Random(Seed(c, a[0])).Next(a.Length - 1)].Ev(c) },
            // SUNIFORM(min;max;seed): uniform between min and max, the same for the same seed.
            { "SUNIFORM", (c, a) => { double lo = a[0].Ev(c), hi = a[1].Ev(c); return lo + (hi - lo) * new Random(Seed(c, a[2])).NextDouble(); } },
            // RETURNLIST(n;expr): the value of expr, stored by the macro as CTn.
            { "RETURNLIST", (c, a) => a[1].Ev(c) },
        };
        #endregion
    }
}
