/*
 * Parses field strings of the form name=value into booleans, numbers, strings, expression
 * Evaluators, and one- or two-dimensional string arrays. Most readers take the text after the
 * first '=', strip quotes and spaces, and map the substitute characters in fixSpecChars back to
 * ':' and ';'. The array readers split on ':' and ';' but leave quoted text whole. A blank value
 * or "Empty" becomes zero or "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvaluatorLibrary;

namespace vortex10lib
{
	public  class vRead
	{

		public vRead()
		{
		}

        char[] eq = new char[] { '=' };
        char[] trims = new char[] { '\"', ' ' };
        private string[] specialSplit(string s, char[] delims)
        {
            /* splits the string s on the characters stored in delims, with respect to strings contained within quotation
               marks. Thus anything within a quote mark is not separated at a delimiting character */

            List<string> parts = new List<string>();
            bool inbigq = false;
            int startSubstr = 0;
            // Quote characters only toggle inbigq and stay in the parts. For example "a:b" gives
            // ["a","b"], "a::b" gives ["a","","b"], and a trailing delimiter adds no empty last
            // part.
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\"')
                {
                    inbigq = !inbigq;
                } else if (!inbigq)
                {
                    foreach (char c in delims)
                    {
                        if (c == s[i])
                        {
                            if(startSubstr < i)
                                parts.Add(s.Substring(startSubstr, i - startSubstr));
                            else
                                parts.Add("");
                            startSubstr = i + 1;
                            break;
                        }
                    }
                }
            }
            if(startSubstr<s.Length)
                parts.Add(s.Substring(startSubstr, s.Length - startSubstr));
            return parts.ToArray();
        }
        private string fixSpecChars(string instr)
        {
            // Two more characters, made from numeric codes, are also mapped to ':' and ';' below,
            // along with 'ü', 'ý', '`' and '@'.
            char c1 = System.Convert.ToChar(372);
            char c2 = System.Convert.ToChar(373);
            return instr.Replace('ü', ':').Replace('ý', ';').Replace(c1, ':').Replace(c2, ';').Replace('`', ':').Replace('@', ';');
        }
        public bool vinBool(string instr)
        {
            instr = vinread(instr);
            // Any value starting with "F", or exactly "0", is false. Everything else is true,
            // including an empty value.
            if (instr.StartsWith("F"))
            {
                return false;
            }
            else if (instr == "0")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public int vinInt(string instr)
        {
            instr = vinread(instr);
            if (instr == "Empty" || instr == "")
            {
                return 0;
            }
            else
                return Convert.ToInt32(instr);
        }

        public double vinDbl(string instr)
		{
			instr = vinread(instr);
			if (instr == "Empty" || instr=="" )
			{
				return 0;
			}
			else
				return Convert.ToDouble(instr);
		}
        public string vinFunc0(string instr)
        {
            instr = vinread(instr);
            if (instr == "Empty" || instr == "")
            {
                return ("0");
            }
            else
                return instr;
        }

        /// <summary>
        /// A value starting with '=' is always compiled into an Evaluator. Otherwise it becomes a
        /// boxed double if it parses as one, or an Evaluator if it does not. A blank value or
        /// "Empty" gives 0.0.
        /// </summary>
        public Object vinObject(string instr)           // null string is not checked
        {
            object temp;
            // If there is no '=', IndexOfAny returns -1, so Substring(0) keeps the whole string.
            int i = instr.IndexOfAny(eq);
            string endstr = instr.Substring(i + 1).Trim(trims);
            if (endstr == "Empty" || endstr == "")
            {
                temp = 0.0;
                return temp;
            }
            else
            {
                if (endstr[0] == '=')
                {
                    endstr = fixSpecChars(endstr);
                    temp = new Evaluator(endstr);
                }
                else
                {
                    try
                    {
                        temp = Convert.ToDouble(endstr);
                    }
                    catch
                    {
                        endstr = fixSpecChars(endstr);
                        temp = new Evaluator(endstr);
                    }
                }
                return temp;
            }
        }

		/// <summary>
		/// Works like vinObject, but a formula comes back as the corrected string instead of an
		/// Evaluator, so the caller decides when to compile it.
		/// </summary>
		public Object vinThing(string instr)			// null string is not checked
		{
            Object ref1;
			int i = instr.IndexOfAny(eq);
			string endstr = instr.Substring(i + 1).Trim(trims);
			if (endstr == "Empty" || endstr == "")
			{
				ref1 = 0.0;
                return ref1;
			}
			else
			{
				if (endstr[0] == '=')
				{
					endstr = fixSpecChars(endstr);
					return endstr;
				}
				else
				{
                    try
                    {
                        ref1 = Convert.ToDouble(endstr);
                    }
                    catch
                    {
                        endstr = fixSpecChars(endstr);
                        return endstr;
                    }
                    return ref1;
				}
			}
		}

		public string vinread(string instr)						// null string is not checked
		{
            char[] delim1 = new char[] { '[', ']' };

            // An empty string throws here. For the bracket form, "[abc]" splits into "", "abc" and
            // "", so field 1 is returned. That path skips fixSpecChars.
            if (instr[0] == '[')									// older xml format
			{
                string[] blankfield = instr.Split(delim1);
				return blankfield[1];								
			}
            int i = instr.IndexOfAny(eq);
            string endstr = instr.Substring(i + 1).Trim(trims);
            return (fixSpecChars(endstr));							// newer xml format
		}

        public List<string> vinreadarray(string instr)
        {
            List<string> varr = new List<string>();
            char[] delim1 = new char[] { '{', '}' };

            int i = instr.IndexOfAny(eq);
            // Only braces are trimmed from the ends here, not quotes or spaces. Each item is
            // trimmed later.
            string endstr = instr.Substring(i + 1).Trim(delim1);

            char[] delim2 = new char[] { ':', ';' };
            // Both ':' and ';' separate items, so "v={1:2;3}" gives ["1","2","3"].
            string[] blankfield = specialSplit(endstr, delim2);

            for (int j = 0; j <= blankfield.GetUpperBound(0); j++)
            {
                string item = blankfield[j].Trim(trims);
                if (item == "" || item == "Empty") item = "0";
                varr.Add(fixSpecChars(item));
            }
            return varr;
        }

        public List<List<string>> vinread2Darray(string instr)
        {
            List<List<string>> varr = new List<List<string>>();
            char[] delim1 = new char[] { '{', '}' };

            int i = instr.IndexOfAny(eq);
            string endstr = instr.Substring(i + 1).Trim(delim1);

            // Rows are split on ':' first. Then the same array is changed to ';' to split the
            // columns, so "{1;2:3;4}" gives [["1","2"],["3","4"]].
            char[] delim2 = new char[] { ':' };
            string[] blankfield = specialSplit(endstr, delim2);

            delim2[0] = ';';
            foreach (string s in blankfield)
            {
                List<string> vvec = new List<string>();
                string[] blankfield1 = specialSplit(s, delim2);
                for (int j = 0; j <= blankfield1.GetUpperBound(0); j++)
                {
                    string item = blankfield1[j].Trim(trims);
                    // Blank cells become "0" so every row keeps its column positions.
                    if (item == "" || item == "Empty") item = "0";
                    vvec.Add(fixSpecChars(item));
                }
                varr.Add(vvec);
            }
            return varr;
        }

    }
}
