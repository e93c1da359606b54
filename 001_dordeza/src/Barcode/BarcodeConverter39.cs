/*
 * Produces Code 39 text for a barcode font. Input limited to digits, upper-case letters, space and
 * - . $ / + % is wrapped in '*' characters. With addChecksum, a modulo 43 check character is
 * placed before the closing '*'. The loop that copies characters also sums their Code 39 values,
 * and the checksum branch maps that sum back to a character.
 */
using System.Linq;

namespace dordeza.Barcode
{
    public static class BarcodeConverter39
    {
        /// <summary>
        /// This overload never adds the check character.
        /// </summary>
        public static string StringToBarcode(string value)
        {
            return StringToBarcode(value, false);
        }

        /// <summary>
        /// omitted from
        /// https://social.msdn.microsoft.com/Forums/vstudio/en-US/48ec351e-f0e4-4822-8f93-4d8e694c271e/how-to-create-the-barcode128?forum=csharpgeneral
        /// </summary>
        public static string StringToBarcode(string value, bool addChecksum)
        {

            bool matro = true;
            string final = string.Empty;
            char c;
            int sum = 0;


            if (value.Length > 0)
            {
                for (int i = 0; i < value.Length; i++)
                {
                    c = char.Parse(value.Substring(i, 1));

                    // Lower-case letters or any other character make the whole call return an
                    // empty string, as empty input does.
                    if (!((c >= '0' && c <= '9') ||
                        (c >= 'A' && c <= 'Z') ||
                        c == ' ' || c == '-' || c == '.' || c == '$' || c == '/' || c == '+' || c == '%'))
                    {
                        matro = false;
                        break;
                    }
                }
                if (matro)
                {
                    final = "*";

                    for (int i = 0; i < value.Length; i++)
                    {
                        c = char.Parse(value.Substring(i, 1));
                        final += c.ToString();
                        // Digits add 0..9, and letters add 10..35 through c-55, so 'A' adds 10.
                        // The switch offsets give '-' 36, '.' 37, ' ' 38, '$' 39, '/' 40, '+' 41
                        // and '%' 42, which is the same table the checksum branch applies in
                        // reverse.
                        if (c >= '0' && c <= '9')
                            sum += c - 48;
                        else if (c >= 'A' && c <= 'Z')
                            sum += c - 55;
                        else
                        {
                            switch (c)
                            {
                                case '-':
                                    sum += c - 9;
                                    break;
                                case '.':
                                    sum += c - 9;
                                    break;
                                case '$':
                                    sum += c + 3;
                                    break;
                                case '/':
                                    sum += c - 7;
                                    break;
                                case '+':
                                    sum += c - 2;
                                    break;
                                case '%':
                                    sum += c + 5;
                                    break;
                                case ' ':
                                    sum += c + 6;
                                    break;
                            }
                        }
                    }

                    // The sum is built even when no checksum is requested, and it is used only
                    // here.
                    if (addChecksum)
                    {
                        // The remainder, 0..42, is turned back into its character. For "AB" the
                        // sum is 10+11=21, which gives 'L' and the output "*ABL*"; without the
                        // checksum the output is "*AB*".
                        sum = sum % 43;

                        if (sum >= 0 && sum <= 9)
                            final += ((char)(sum + 48)).ToString();
                        else if (sum >= 10 && sum <= 35)
                            final += ((char)(sum + 55)).ToString();
                        else
                        {
                            switch (sum)
                            {
                                case 36:
                                    final += "-";
                                    break;
                                case 37:
                                    final += ".";
                                    break;
                                case 38:
                                    final += " ";
                                    break;
                                case 39:
                                    final += "$";
                                    break;
                                case 40:
                                    final += "/";
                                    break;
                                case 41:
                                    final += "+";
                                    break;
                                case 42:
                                    final += "%";
                                    break;
                            }

                        }

                    }


                    final += "*";
                }
            }
            return final;
        }
    }
}
