using System;
using System.Collections.Generic;

namespace vortex10lib
{
    public class v10Read
    {
     char[] trims = { '\"', ' ' };
    
     public v10Read() 
      {
      }  
     
    /// <summary>
    /// Splits s on any char in delims, but only at bracket depth zero, so "f(a;b);c" on ';' gives
    /// "f(a;b)" and "c". Delimiters that are brackets themselves are never split on.
    /// </summary>
    private string[] specialSplit(string s, char[] delims)
        {
            List<string> retval = new List<string>();  // List of Parameters to be returned

            int bracketCount = 0; // Track as we go along if program string is in mismatched brackets  
            int fieldEnd = 0;  // Indicate end position of string being tracked

            int i;

            for (i = 0; i < s.Length; i++)
            {
                switch (s[i])
                {
                    case '(' : case '[':    // Go Forward one Bracket
                        bracketCount++;
                        break;
                    case ']': case ')':    // Go Back one Bracket
                        bracketCount--;
                        break;
                    default:   // Separation character outside of brackets
                        if (bracketCount <= 0)
                        {
                            foreach (char c in delims)
                            {
                                if (s[i] == c)
                                {
                                    // Two adjacent delimiters, or one at the start, yield an empty
                                    // field, so ";a" gives "" and "a".
                                    if (fieldEnd < i) 
                                        retval.Add(s.Substring(fieldEnd, i - fieldEnd));
                                    else retval.Add(""); // There was an empty parameter
                                    fieldEnd = i + 1;
                                    break;
                                }
                            }
                        }
                        break;
                } // end switch
            } // end for

            // Any unbalanced '(' '[' or ')' ']' by the end throws, even after fields were found.
            if (bracketCount != 0)
            {
                throw new Exception("Mismatched parentheses in input function");
            }
            // A trailing delimiter adds no final empty field: "a;" gives only "a".
            if (fieldEnd < s.Length)  // Add the remaining field
            {
                retval.Add(s.Substring(fieldEnd, s.Length - fieldEnd));
            }

            return retval.ToArray();
        }
    
    public  bool vinBool(string instr)
    {
      instr = vinread(instr);
      // Any text starting with uppercase "F" or exactly "0" is false; everything else, including
      // empty, is true.
      if (instr.StartsWith("F")) {return false;}
      if (instr == "0") { return false;}
      return true;
    }
    
    public  int vinInt(string instr)
    {
      instr = vinread(instr);
      if (instr=="null" || instr=="Empty" || instr=="") {return 0;}
      return Convert.ToInt32(instr);
    }

    public double vinDbl(string instr)
    {
      instr = vinread(instr);
      if (instr == "null" || instr == "Empty" || instr == "") { return 0; }
      return Convert.ToDouble(instr);
    }
    public string vinFunc0(string instr)
    {
      instr = vinread(instr);
      if (instr == "null" || instr == "Empty" || instr == "") { return "0";}
      return instr;
    }
    
    public object vinObject(string instr)
    {
      object retObject;
      // Leading and trailing quotes and spaces are removed before the checks; ss[0] below relies
      // on the empty case returning first.
      string ss = instr.Trim(trims);
      if (ss == "null" || ss == "Empty" || ss == "") { retObject = 0.0; return retObject; }
      if (ss[0] == '=')
      {
        //  V E R Y   I M P O R T A N T   C O N C E P T  
        // if we start with an expression we do not in any way
        // use this vindouble number
        retObject = new EvaluatorLibrary.Evaluator(ss);
      }
      else
        retObject = Convert.ToDouble(ss);
      return retObject;
    }

    public object vinThing(string instr)
    {
      object retObject;
      string ss = instr.Trim(trims);
      if (ss == "null" || ss == "Empty" || ss == "") { retObject = 0.0; return retObject; }
      // Expressions are returned as the trimmed text, starting with '=', not evaluated.
      if (ss[0] == '=') { return ss; }
      retObject = Convert.ToDouble(ss);
      return retObject;
    }
   

    public string vinread(string instr)   // To Be Phased Out if possible?
    {
      string retstr = instr.Trim(trims);
      if (retstr == "") {return retstr;}
      char[] sq ={'[',']'};
      // Tests the untrimmed instr, so a '[' behind a space or quote is not unwrapped. For "[abc]x"
      // this returns "abc"; a field with no ']' returns everything after '['.
      if (instr[0] == '[')
      {
        string[] fullData = instr.Split(sq);
        return fullData[1];
      }
      return retstr;
    }
    
    public List<string> vinreadarray(string instr)
    {
      List<string> alist = new List<string>();
      char[] stupidarray = { '{', '}' };
      
      // Only braces at the very ends are removed; the rest is split on ':' or ';' outside
      // brackets.
      instr = instr.Trim(stupidarray);
      stupidarray[0] = ':'; // we no longer need those braces...
      stupidarray[1] = ';';
      string sss;
      string[] parts = specialSplit(instr, stupidarray);
      for (int i = 0; i <= parts.GetUpperBound(0); i++)
      { sss = parts[i].Trim(trims); 
      if (sss=="null" || sss =="" || sss=="Empty") {sss = "0";}
      alist.Add(sss);
      }
        return alist;
    }
    
    public List<List<string>> vinread2Darray(string instr)
    {
      List<List<string>> bList = new List<List<string>>();
      char[] stupidarray ={ '{', '}' };
      instr = instr.Trim(stupidarray);
      // Rows split on ':' and cells on ';', so "{1;2:3;4}" gives [[1,2],[3,4]]. Empty, "null" or
      // "Empty" cells become "0".
      stupidarray = new char[] { ':' };
  
      string[] partsX = specialSplit(instr, stupidarray);

      List<string> alist;
      stupidarray[0] = ';';
      foreach (string part in partsX)
      {
        alist = new List<string>();
        string[] listl = specialSplit(part, stupidarray);
        string sss;
        for (int i = 0; i <= listl.GetUpperBound(0); i++)
        {
          sss = listl[i].Trim(trims);
          if (sss == "null" || sss == "" || sss == "Empty") { sss = "0"; }
          alist.Add(sss);
        }
        bList.Add(alist);
      }
      return bList;
    }
  }
}
