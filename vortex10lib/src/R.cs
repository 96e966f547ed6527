using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace EvaluatorLibrary
{
    /// <summary>
    /// One persistent R session (R --vanilla --slave, started on first use) shared by the whole
    /// process. Rmacro sources a scenario's R initialisation file into it; REVAL formulas evaluate
    /// their code in it. Each request is followed by a marker line, so the reply is everything
    /// printed before the marker.
    /// </summary>
    public static class R
    {
        private const string Marker = "#EvaluatorLibrary.R.done#";
        private static Process proc;
        private static string lastError;
        private static readonly object sync = new object();

        /// <summary>
        /// Sources the file (in its own folder); an R error is reported as an exception.
        /// </summary>
        public static void Rmacro(string file)
        {
            Run("source(\"" + Esc(Path.GetFullPath(file)) + "\", chdir = TRUE)", file);
        }

        /// <summary>
        /// The first number of the R expression's value. NaN when R gives none or fails (the R
        /// message goes to stderr): formulas are also evaluated before a scenario's R file is
        /// sourced (deterministic calculations), and those must not stop the run.
        /// </summary>
        internal static double Reval(string code)
        {
            List<string> reply;
            try { reply = Run("cat(sprintf(\"%.17g\", as.numeric(eval(parse(text = \"" + Esc(code) + "\"), envir = globalenv()))[1]), \"\\n\")", code); }
            catch (InvalidOperationException e) { if (e.Message != lastError) Console.Error.WriteLine(lastError = e.Message); return double.NaN; }
            double d;
            if (reply.Count > 0 && double.TryParse(reply[reply.Count - 1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return double.NaN;
        }

        private static string Esc(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        private static List<string> Run(string command, string what)
        {
            lock (sync)
            {
                if (proc == null || proc.HasExited)
                {
                    ProcessStartInfo psi = new ProcessStartInfo("R", "--vanilla --slave");
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;
                    psi.RedirectStandardInput = true;
                    psi.RedirectStandardOutput = true;
                    proc = Process.Start(psi);
                }
                proc.StandardInput.WriteLine("tryCatch({ " + command + "; invisible() }, error = function(e) cat(\"\\n" + Marker + "\", conditionMessage(e), \"\\n\"))");
                proc.StandardInput.WriteLine("cat(\"\\n" + Marker + "\\n\")");
                proc.StandardInput.Flush();
                List<string> reply = new List<string>();
                string error = null;
                for (string s = proc.StandardOutput.ReadLine(); s != Marker; s = proc.StandardOutput.ReadLine())
                {
                    if (s == null) throw new InvalidOperationException("R session ended");
                    if (s.StartsWith(Marker)) error = "R error in " + what + ":" + s.Substring(Marker.Length);
                    else if (s.Trim() != "") reply.Add(s);
                }
                if (error != null) throw new InvalidOperationException(error);
                return reply;
            }
        }
    }
}
