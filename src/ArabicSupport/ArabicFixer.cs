/*
 * Prepares Arabic text for display by passing each line through ArabicFixerTool.FixLine and
 * joining the results with the platform newline. The overloads chain into the three-argument Fix,
 * which first sets static options on ArabicFixerTool. Those options stay set for later calls. The
 * rtl overload keeps Latin words as they are and fixes only the runs of other words between them.
 */
using System;
using System.Linq;

namespace ArabicSupport
{
    public class ArabicFixer
    {

        public static string Fix(string str)
        {
          
          return Fix(str, false, true);
        }

       

        /// <summary>
        /// With rtl false, a word counts as Latin when its middle character, lowercased, is a
        /// lowercase letter. Words without letter case build up in a run, which is fixed and
        /// written out just before the next Latin word. Each Latin word keeps a trailing space. For
        /// "x y abc", "x y " is fixed and then "abc " follows. An empty word from a double space
        /// joins the pending run as a single space.
        /// </summary>
        public static string Fix(string str, bool rtl){
                 
          if(rtl)
            return Fix(str);
          
          var parts = str.Split(' ');
          
          string fixedString = string.Empty;
          string arabic = string.Empty;
          
          foreach (var word in parts)
          {
            if (word.Length > 0 && Char.IsLower(word.ToLower()[word.Length / 2]))
            {
              fixedString += Fix(arabic) + word + ' ';
              arabic = string.Empty;
            }
            else arabic += word + ' ';
          }
          
         
          
          // A run still pending after the last Latin word is fixed here, without a trailing space.
          if (arabic != string.Empty)
          {
            fixedString += Fix(arabic);
          }
          

          return fixedString;
      }


        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            ArabicFixerTool.showTashkeel = showTashkeel;
            ArabicFixerTool.useHinduNumbers = useHinduNumbers;

            // Turns "\n" and "\r\n" into the platform newline so every line is split out and fixed
            // on its own.
            if (str.Contains("\n"))
              str = str.Replace("\r\n", "\n").Replace("\n" , System.Environment.NewLine);

            if (str.Contains(System.Environment.NewLine))
            {
              string[] split = { System.Environment.NewLine };
              string[] fstr = str.Split(split, StringSplitOptions.None);
                switch (fstr.Length)
                {
                    case 0:
                        {
                            return ArabicFixerTool.FixLine(str);
                        }
                    case 1:
                        {   
                            return ArabicFixerTool.FixLine(str);
                        }
                    
                    default:
                        {
                            // The first line starts the result, and each later line is added after
                            // a platform newline. For "a\nb" the result is FixLine("a"), then
                            // NewLine, then FixLine("b").
                            string tstr = ArabicFixerTool.FixLine(fstr[0]);
                            int i;
                            for (i = 1; fstr.Length > 1 && i < fstr.Length; i++)
                            {
                                tstr =  tstr + System.Environment.NewLine +  ArabicFixerTool.FixLine(fstr[i]);
                            }
                            return tstr;
                        }
                }
            
            }
            return ArabicFixerTool.FixLine(str);
        }

                
        /// <summary>
        /// combineTashkeel stays set on ArabicFixerTool after this call, so later calls through the
        /// other overloads still use it.
        /// </summary>
        public static string Fix(string str, bool showTashkeel, bool combineTashkeel, bool useHinduNumbers)
        {
            ArabicFixerTool.combineTashkeel = combineTashkeel;
            return Fix(str, showTashkeel, useHinduNumbers);
        }
    }
}
