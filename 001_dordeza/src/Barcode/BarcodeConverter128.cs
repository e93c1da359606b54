/*
 * Converts printable ASCII text into a string of Code 128 font characters. StringToBarcode first
 * checks every character. It then walks the text, copying characters one at a time, and packs two
 * digits per symbol whenever GetNextNumberSubstring finds a long enough even run of digits.
 * IsNumber looks ahead at each pair to decide when to leave that mode. A weighted modulo 103 check
 * character and the stop character close the result.
 */
using System;

namespace dordeza.Barcode
{
    public static class BarcodeConverter128
    {
        /// <summary>
        /// Method based on:
        /// https://social.msdn.microsoft.com/Forums/vstudio/en-US/48ec351e-f0e4-4822-8f93-4d8e694c271e/how-to-create-the-barcode128?forum=csharpgeneral
        /// </summary>
        public static string StringToBarcode(string value)
        {
            //START = 'Í', START_C = 'Ç', START_B = 'Ì', STOP = 'Î', SPACE = 'Â', NEWCODE = 'È'

            int i, j, sum;
            bool exec = true;
            // matro turns false if any character lies outside 32..126, and then the method returns
            // an empty string, as it also does for empty input.
            bool matro = true;
            string final;
            final = "";
            if (value.Length > 0)
            {
                for (i = 0; i < value.Length; i++)
                {
                    var ch = (int)char.Parse(value.Substring(i, 1));
                    if (ch < 32 || ch > 126)
                    {
                        matro = false;
                        break;
                    }
                }
                if (matro)
                {
                    i = 0;
                    while (i < value.Length)
                    {
                        if (exec)
                        {
                            string k = GetNextNumberSubstring(value, i);
                            // Only an even run of four or more digits switches mode. For "12345"
                            // at the start, the code opens with 'Ì' and '1' is copied; on the next
                            // pass "2345" qualifies, so 'Ç' is added and the pairs line up with
                            // the end of the run.
                            if (k.Length % 2 == 0 && !string.IsNullOrEmpty(k) && k.Length >= 4) 
                            {
                                if (i == 0) final = "Í"; else final += "Ç";
                                exec = false;
                            }
                            else if (i == 0)
                                final = "Ì";
                        }

                        if (!exec)
                        {
                            j = 2;

                            // IsNumber returns -1 only when the characters at i and i+1 are both
                            // digits; a lone trailing digit or a non-digit ends pair mode.
                            j = IsNumber(value, i, j); //Look ahead for NEWCODE section
                            if (j < 0)
                            {
                                var ch = Int32.Parse(value.Substring(i, 2));
                                // Pairs 00..94 map to characters 32..126 and pairs 95..99 map to
                                // 195..199, so "12" becomes 44 (','). Pair "00" would give a
                                // space, which is written as 'Â' instead.
                                if (ch < 95)
                                    ch = ch + 32;
                                else
                                    ch = ch + 100;

                                char c = (char)ch;
                                if (c == ' ')
                                    c = 'Â';

                                final += c.ToString();
                                i += 2;
                            }
                            else                    //Non-number section found
                            {
                                final += "È";  //Shift to Code B or Shift to Code A
                                exec = true;
                            }
                        }

                        if (exec)
                        {
                            final += value.Substring(i, 1);
                            i++;
                        }

                    }
                    //Compute Checksum using the Modulo 103 algorithm
                    sum = 0;
                    // Each symbol value is recovered by reversing that mapping, with 'Â' read as
                    // 0. The first character counts once and each later one is weighted by its
                    // index. For "1234" the text so far is "Í,B": the sum starts at 105, then
                    // (105+1*12)%103 gives 14, then (14+2*34)%103 gives 82, so the check character
                    // is 'r'.
                    for (i = 0; i < final.Length; i++)
                    {
                        var ch = (int)char.Parse(final.Substring(i, 1));
                        if (ch == 194)
                            ch = 32;
                        if (ch < 127)
                            ch = ch - 32;
                        else
                            ch = ch - 100;

                        if (i == 0)
                            sum = ch;
                        else
                            sum = (sum + (i * ch)) % 103;
                    }

                    if (sum < 95)
                        sum = sum + 32;
                    else
                        sum = sum + 100;

                    final += ((char)sum).ToString() + 'Î';
                }
            }
            return final;
        }

        private static string GetNextNumberSubstring(string InputValue, int CharPos)
        {
            string resultString = string.Empty;

            for(int i = CharPos; i < InputValue.Length; i++)
            {
                var numChar = char.Parse(InputValue.Substring(i, 1));
                if (numChar >= 48 && numChar <= 57) 
                {
                    resultString += ((char)numChar).ToString();
                }
                else 
                    break;
            }
            return resultString;
        }

        private static int IsNumber(string InputValue, int CharPos, int MinCharPos)
        {
            MinCharPos--;
            if (CharPos + MinCharPos < InputValue.Length)
            {
                for (; MinCharPos >= 0; MinCharPos--)
                {
                    int chrValue = (int)char.Parse(InputValue.Substring(CharPos + MinCharPos, 1));
                    if (chrValue < 48 || chrValue > 57)
                        break;
                }
            }
            return MinCharPos;
        }
    }
}
