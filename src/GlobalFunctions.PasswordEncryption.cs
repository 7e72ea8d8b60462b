/*
 * Maps single characters to other characters according to a 1-based position, and builds a
 * password transform on top of that. N_Decrypt rotates an uppercase letter or digit forward
 * through the 36-symbol cycle A–Z then 0–9, keeps listed punctuation as it is, and passes anything
 * else through. D_Encrypt maps a digit onto one of the letters A–J using a rotation chosen by the
 * position. GetEncryptPwd reverses the password, sends each one-character substring to N_Encrypt
 * with its 1-based position, and joins the results in order. No state is shared, so each call
 * depends only on its arguments and calls can come in any order.
 */
using System;
using System.Windows.Forms;
using System.Linq;

using Ionic.Zip;
using Microsoft.CSharp.RuntimeBinder;

using System.Xml.Linq;



namespace Utility
{
    public partial class GlobalFunctions
    {

        #region 컬럼 Decrypt


        /// <summary>
        /// Maps the one-character string a according to position i, which runs from 1 to 8. A
        /// letter or digit moves 16+i places forward along the cycle A..Z,0..9 (indices 0–35) and
        /// wraps past 9 back to A. Listed punctuation and the space map to themselves. For example,
        /// i=1 sends "A" (index 0) to index 17, "R", and i=8 sends "9" (index 35) to (35+24) mod 36
        /// = 23, "X". String == compares ordinally and is case-sensitive. So lowercase letters,
        /// unlisted symbols, multi-character strings and any i outside 1..8 reach the final return
        /// unchanged.
        /// </summary>
        private static String N_Decrypt(String a, int i)
        {
            // Each branch is a hard-coded table for one position, and no arithmetic derives it.
            // Supporting a position above 8 therefore means writing a whole new table. Every
            // existing branch must keep the same shift pattern, 16+i, so the mapping stays a
            // consistent rotation.
            if (i == 1)
            {
                // Position 1 shifts by 17. "T" (index 19) reaches 36, which wraps to index 0, "A".
                // "S" (index 18) lands on index 35, "9". This boundary is where the table moves
                // from letters to digits and back.
                if (a == "A") return "R";
                else if (a == "B") return "S";
                else if (a == "C") return "T";
                else if (a == "D") return "U";
                else if (a == "E") return "V";
                else if (a == "F") return "W";
                else if (a == "G") return "X";
                else if (a == "H") return "Y";
                else if (a == "I") return "Z";
                else if (a == "J") return "0";
                else if (a == "K") return "1";
                else if (a == "L") return "2";
                else if (a == "M") return "3";
                else if (a == "N") return "4";
                else if (a == "O") return "5";
                else if (a == "P") return "6";
                else if (a == "Q") return "7";
                else if (a == "R") return "8";
                else if (a == "S") return "9";
                else if (a == "T") return "A";
                else if (a == "U") return "B";
                else if (a == "V") return "C";
                else if (a == "W") return "D";
                else if (a == "X") return "E";
                else if (a == "Y") return "F";
                else if (a == "Z") return "G";
                else if (a == "0") return "H";
                else if (a == "1") return "I";
                else if (a == "2") return "J";
                else if (a == "3") return "K";
                else if (a == "4") return "L";
                else if (a == "5") return "M";
                else if (a == "6") return "N";
                else if (a == "7") return "O";
                else if (a == "8") return "P";
                else if (a == "9") return "Q";
                else if (a == " ") return " ";
                else if (a == ".") return ".";
                else if (a == ",") return ",";
                else if (a == "-") return "-";
                else if (a == "(") return "(";
                else if (a == ")") return ")";
                else if (a == "[") return "[";
                else if (a == "]") return "]";
                else if (a == "\\") return "\\";
                else if (a == "/") return "/";
                else if (a == ">") return ">";
                else if (a == "<") return "<";
                else if (a == "'") return "'";
                else if (a == "\"") return "\"";
                else if (a == "?") return "?";
                else if (a == "!") return "!";
                else if (a == "@") return "@";
                else if (a == ":") return ":";
                else if (a == "|") return "|";
                else if (a == "^") return "^";
                else if (a == "=") return "=";
                else if (a == "_") return "_";
                else if (a == "#") return "#";
                else if (a == "{") return "{";
                else if (a == "}") return "}";
                else if (a == "~") return "~";
                else if (a == "$") return "$";
                else if (a == "*") return "*";
                else if (a == ";") return ";";
                else if (a == "+") return "+";
                else if (a == "%") return "%";
                else if (a == "&") return "&";
            }
            else if (i == 2)
            {
                // Position 2 shifts by 18. "I" (index 8) reaches index 26, the first digit "0",
                // and "S" (index 18) wraps around to "A".
                if (a == "A") return "S";
                else if (a == "B") return "T";
                else if (a == "C") return "U";
                else if (a == "D") return "V";
                else if (a == "E") return "W";
                else if (a == "F") return "X";
                else if (a == "G") return "Y";
                else if (a == "H") return "Z";
                else if (a == "I") return "0";
                else if (a == "J") return "1";
                else if (a == "K") return "2";
                else if (a == "L") return "3";
                else if (a == "M") return "4";
                else if (a == "N") return "5";
                else if (a == "O") return "6";
                else if (a == "P") return "7";
                else if (a == "Q") return "8";
                else if (a == "R") return "9";
                else if (a == "S") return "A";
                else if (a == "T") return "B";
                else if (a == "U") return "C";
                else if (a == "V") return "D";
                else if (a == "W") return "E";
                else if (a == "X") return "F";
                else if (a == "Y") return "G";
                else if (a == "Z") return "H";
                else if (a == "0") return "I";
                else if (a == "1") return "J";
                else if (a == "2") return "K";
                else if (a == "3") return "L";
                else if (a == "4") return "M";
                else if (a == "5") return "N";
                else if (a == "6") return "O";
                else if (a == "7") return "P";
                else if (a == "8") return "Q";
                else if (a == "9") return "R";
                else if (a == " ") return " ";
                else if (a == ".") return ".";
                else if (a == ",") return ",";
                else if (a == "-") return "-";
                else if (a == "(") return "(";
                else if (a == ")") return ")";
                else if (a == "[") return "[";
                else if (a == "]") return "]";
                else if (a == "\\") return "\\";
                else if (a == "/") return "/";
                else if (a == ">") return ">";
                else if (a == "<") return "<";
                else if (a == "'") return "'";
                else if (a == "\"") return "\"";
                else if (a == "?") return "?";
                else if (a == "!") return "!";
                else if (a == "@") return "@";
                else if (a == ":") return ":";
                else if (a == "|") return "|";
                else if (a == "^") return "^";
                else if (a == "=") return "=";
                else if (a == "_") return "_";
                else if (a == "#") return "#";
                else if (a == "{") return "{";
                else if (a == "}") return "}";
                else if (a == "~") return "~";
                else if (a == "$") return "$";
                else if (a == "*") return "*";
                else if (a == ";") return ";";
                else if (a == "+") return "+";
                else if (a == "%") return "%";
                else if (a == "&") return "&";
            }
            else if (i == 3)
            {
                // Position 3 shifts by 19. "H" (index 7) becomes "0" (index 26), and "R" (index
                // 17) wraps to "A".
                if (a == "A") return "T";
                else if (a == "B") return "U";
                else if (a == "C") return "V";
                else if (a == "D") return "W";
                else if (a == "E") return "X";
                else if (a == "F") return "Y";
                else if (a == "G") return "Z";
                else if (a == "H") return "0";
                else if (a == "I") return "1";
                else if (a == "J") return "2";
                else if (a == "K") return "3";
                else if (a == "L") return "4";
                else if (a == "M") return "5";
                else if (a == "N") return "6";
                else if (a == "O") return "7";
                else if (a == "P") return "8";
                else if (a == "Q") return "9";
                else if (a == "R") return "A";
                else if (a == "S") return "B";
                else if (a == "T") return "C";
                else if (a == "U") return "D";
                else if (a == "V") return "E";
                else if (a == "W") return "F";
                else if (a == "X") return "G";
                else if (a == "Y") return "H";
                else if (a == "Z") return "I";
                else if (a == "0") return "J";
                else if (a == "1") return "K";
                else if (a == "2") return "L";
                else if (a == "3") return "M";
                else if (a == "4") return "N";
                else if (a == "5") return "O";
                else if (a == "6") return "P";
                else if (a == "7") return "Q";
                else if (a == "8") return "R";
                else if (a == "9") return "S";
                else if (a == " ") return " ";
                else if (a == ".") return ".";
                else if (a == ",") return ",";
                else if (a == "-") return "-";
                else if (a == "(") return "(";
                else if (a == ")") return ")";
                else if (a == "[") return "[";
                else if (a == "]") return "]";
                else if (a == "\\") return "\\";
                else if (a == "/") return "/";
                else if (a == ">") return ">";
                else if (a == "<") return "<";
                else if (a == "'") return "'";
                else if (a == "\"") return "\"";
                else if (a == "?") return "?";
                else if (a == "!") return "!";
                else if (a == "@") return "@";
                else if (a == ":") return ":";
                else if (a == "|") return "|";
                else if (a == "^") return "^";
                else if (a == "=") return "=";
                else if (a == "_") return "_";
                else if (a == "#") return "#";
                else if (a == "{") return "{";
                else if (a == "}") return "}";
                else if (a == "~") return "~";
                else if (a == "$") return "$";
                else if (a == "*") return "*";
                else if (a == ";") return ";";
                else if (a == "+") return "+";
                else if (a == "%") return "%";
                else if (a == "&") return "&";
            }
            else if (i == 4)
            {
                // Position 4 shifts by 20. "G" (index 6) becomes "0", and "Q" (index 16) wraps to
                // "A".
                if (a == "A") return "U";
                else if (a == "B") return "V";
                else if (a == "C") return "W";
                else if (a == "D") return "X";
                else if (a == "E") return "Y";
                else if (a == "F") return "Z";
                else if (a == "G") return "0";
                else if (a == "H") return "1";
                else if (a == "I") return "2";
                else if (a == "J") return "3";
                else if (a == "K") return "4";
                else if (a == "L") return "5";
                else if (a == "M") return "6";
                else if (a == "N") return "7";
                else if (a == "O") return "8";
                else if (a == "P") return "9";
                else if (a == "Q") return "A";
                else if (a == "R") return "B";
                else if (a == "S") return "C";
                else if (a == "T") return "D";
                else if (a == "U") return "E";
                else if (a == "V") return "F";
                else if (a == "W") return "G";
                else if (a == "X") return "H";
                else if (a == "Y") return "I";
                else if (a == "Z") return "J";
                else if (a == "0") return "K";
                else if (a == "1") return "L";
                else if (a == "2") return "M";
                else if (a == "3") return "N";
                else if (a == "4") return "O";
                else if (a == "5") return "P";
                else if (a == "6") return "Q";
                else if (a == "7") return "R";
                else if (a == "8") return "S";
                else if (a == "9") return "T";
                else if (a == " ") return " ";
                else if (a == ".") return ".";
                else if (a == ",") return ",";
                else if (a == "-") return "-";
                else if (a == "(") return "(";
                else if (a == ")") return ")";
                else if (a == "[") return "[";
                else if (a == "]") return "]";
                else if (a == "\\") return "\\";
                else if (a == "/") return "/";
                else if (a == ">") return ">";
                else if (a == "<") return "<";
                else if (a == "'") return "'";
                else if (a == "\"") return "\"";
                else if (a == "?") return "?";
                else if (a == "!") return "!";
                else if (a == "@") return "@";
                else if (a == ":") return ":";
                else if (a == "|") return "|";
                else if (a == "^") return "^";
                else if (a == "=") return "=";
                else if (a == "_") return "_";
                else if (a == "#") return "#";
                else if (a == "{") return "{";
                else if (a == "}") return "}";
                else if (a == "~") return "~";
                else if (a == "$") return "$";
                else if (a == "*") return "*";
                else if (a == ";") return ";";
                else if (a == "+") return "+";
                else if (a == "%") return "%";
                else if (a == "&") return "&";
            }
            else if (i == 5)
            {
                // Position 5 shifts by 21. "F" (index 5) becomes "0", and "P" (index 15) wraps to
                // "A".
                if (a == "A") return "V";
                else if (a == "B") return "W";
                else if (a == "C") return "X";
                else if (a == "D") return "Y";
                else if (a == "E") return "Z";
                else if (a == "F") return "0";
                else if (a == "G") return "1";
                else if (a == "H") return "2";
                else if (a == "I") return "3";
                else if (a == "J") return "4";
                else if (a == "K") return "5";
                else if (a == "L") return "6";
                else if (a == "M") return "7";
                else if (a == "N") return "8";
                else if (a == "O") return "9";
                else if (a == "P") return "A";
                else if (a == "Q") return "B";
                else if (a == "R") return "C";
                else if (a == "S") return "D";
                else if (a == "T") return "E";
                else if (a == "U") return "F";
                else if (a == "V") return "G";
                else if (a == "W") return "H";
                else if (a == "X") return "I";
                else if (a == "Y") return "J";
                else if (a == "Z") return "K";
                else if (a == "0") return "L";
                else if (a == "1") return "M";
                else if (a == "2") return "N";
                else if (a == "3") return "O";
                else if (a == "4") return "P";
                else if (a == "5") return "Q";
                else if (a == "6") return "R";
                else if (a == "7") return "S";
                else if (a == "8") return "T";
                else if (a == "9") return "U";
                else if (a == " ") return " ";
                else if (a == ".") return ".";
                else if (a == ",") return ",";
                else if (a == "-") return "-";
                else if (a == "(") return "(";
                else if (a == ")") return ")";
                else if (a == "[") return "[";
                else if (a == "]") return "]";
                else if (a == "\\") return "\\";
                else if (a == "/") return "/";
                else if (a == ">") return ">";
                else if (a == "<") return "<";
                else if (a == "'") return "'";
                else if (a == "\"") return "\"";
                else if (a == "?") return "?";
                else if (a == "!") return "!";
                else if (a == "@") return "@";
                else if (a == ":") return ":";
                else if (a == "|") return "|";
                else if (a == "^") return "^";
                else if (a == "=") return "=";
                else if (a == "_") return "_";
                else if (a == "#") return "#";
                else if (a == "{") return "{";
                else if (a == "}") return "}";
                else if (a == "~") return "~";
                else if (a == "$") return "$";
                else if (a == "*") return "*";
                else if (a == ";") return ";";
                else if (a == "+") return "+";
                else if (a == "%") return "%";
                else if (a == "&") return "&";
            }
            else if (i == 6)
            {
                // Position 6 shifts by 22. "E" (index 4) becomes "0", and "O" (index 14) wraps to
                // "A".
                if (a == "A") return "W";
                else if (a == "B") return "X";
                else if (a == "C") return "Y";
                else if (a == "D") return "Z";
                else if (a == "E") return "0";
                else if (a == "F") return "1";
                else if (a == "G") return "2";
                else if (a == "H") return "3";
                else if (a == "I") return "4";
                else if (a == "J") return "5";
                else if (a == "K") return "6";
                else if (a == "L") return "7";
                else if (a == "M") return "8";
                else if (a == "N") return "9";
                else if (a == "O") return "A";
                else if (a == "P") return "B";
                else if (a == "Q") return "C";
                else if (a == "R") return "D";
                else if (a == "S") return "E";
                else if (a == "T") return "F";
                else if (a == "U") return "G";
                else if (a == "V") return "H";
                else if (a == "W") return "I";
                else if (a == "X") return "J";
                else if (a == "Y") return "K";
                else if (a == "Z") return "L";
                else if (a == "0") return "M";
                else if (a == "1") return "N";
                else if (a == "2") return "O";
                else if (a == "3") return "P";
                else if (a == "4") return "Q";
                else if (a == "5") return "R";
                else if (a == "6") return "S";
                else if (a == "7") return "T";
                else if (a == "8") return "U";
                else if (a == "9") return "V";
                else if (a == " ") return " ";
                else if (a == ".") return ".";
                else if (a == ",") return ",";
                else if (a == "-") return "-";
                else if (a == "(") return "(";
                else if (a == ")") return ")";
                else if (a == "[") return "[";
                else if (a == "]") return "]";
                else if (a == "\\") return "\\";
                else if (a == "/") return "/";
                else if (a == ">") return ">";
                else if (a == "<") return "<";
                else if (a == "'") return "'";
                else if (a == "\"") return "\"";
                else if (a == "?") return "?";
                else if (a == "!") return "!";
                else if (a == "@") return "@";
                else if (a == ":") return ":";
                else if (a == "|") return "|";
                else if (a == "^") return "^";
                else if (a == "=") return "=";
                else if (a == "_") return "_";
                else if (a == "#") return "#";
                else if (a == "{") return "{";
                else if (a == "}") return "}";
                else if (a == "~") return "~";
                else if (a == "$") return "$";
                else if (a == "*") return "*";
                else if (a == ";") return ";";
                else if (a == "+") return "+";
                else if (a == "%") return "%";
                else if (a == "&") return "&";
            }
            else if (i == 7)
            {
                // Position 7 shifts by 23. "D" (index 3) becomes "0", and "N" (index 13) wraps to
                // "A".
                if (a == "A") return "X";
                else if (a == "B") return "Y";
                else if (a == "C") return "Z";
                else if (a == "D") return "0";
                else if (a == "E") return "1";
                else if (a == "F") return "2";
                else if (a == "G") return "3";
                else if (a == "H") return "4";
                else if (a == "I") return "5";
                else if (a == "J") return "6";
                else if (a == "K") return "7";
                else if (a == "L") return "8";
                else if (a == "M") return "9";
                else if (a == "N") return "A";
                else if (a == "O") return "B";
                else if (a == "P") return "C";
                else if (a == "Q") return "D";
                else if (a == "R") return "E";
                else if (a == "S") return "F";
                else if (a == "T") return "G";
                else if (a == "U") return "H";
                else if (a == "V") return "I";
                else if (a == "W") return "J";
                else if (a == "X") return "K";
                else if (a == "Y") return "L";
                else if (a == "Z") return "M";
                else if (a == "0") return "N";
                else if (a == "1") return "O";
                else if (a == "2") return "P";
                else if (a == "3") return "Q";
                else if (a == "4") return "R";
                else if (a == "5") return "S";
                else if (a == "6") return "T";
                else if (a == "7") return "U";
                else if (a == "8") return "V";
                else if (a == "9") return "W";
                else if (a == " ") return " ";
                else if (a == ".") return ".";
                else if (a == ",") return ",";
                else if (a == "-") return "-";
                else if (a == "(") return "(";
                else if (a == ")") return ")";
                else if (a == "[") return "[";
                else if (a == "]") return "]";
                else if (a == "\\") return "\\";
                else if (a == "/") return "/";
                else if (a == ">") return ">";
                else if (a == "<") return "<";
                else if (a == "'") return "'";
                else if (a == "\"") return "\"";
                else if (a == "?") return "?";
                else if (a == "!") return "!";
                else if (a == "@") return "@";
                else if (a == ":") return ":";
                else if (a == "|") return "|";
                else if (a == "^") return "^";
                else if (a == "=") return "=";
                else if (a == "_") return "_";
                else if (a == "#") return "#";
                else if (a == "{") return "{";
                else if (a == "}") return "}";
                else if (a == "~") return "~";
                else if (a == "$") return "$";
                else if (a == "*") return "*";
                else if (a == ";") return ";";
                else if (a == "+") return "+";
                else if (a == "%") return "%";
                else if (a == "&") return "&";
            }
            else if (i == 8)
            {
                // Position 8 shifts by 24. "C" (index 2) becomes "0", and "M" (index 12) wraps to
                // "A".
                if (a == "A") return "Y";
                else if (a == "B") return "Z";
                else if (a == "C") return "0";
                else if (a == "D") return "1";
                else if (a == "E") return "2";
                else if (a == "F") return "3";
                else if (a == "G") return "4";
                else if (a == "H") return "5";
                else if (a == "I") return "6";
                else if (a == "J") return "7";
                else if (a == "K") return "8";
                else if (a == "L") return "9";
                else if (a == "M") return "A";
                else if (a == "N") return "B";
                else if (a == "O") return "C";
                else if (a == "P") return "D";
                else if (a == "Q") return "E";
                else if (a == "R") return "F";
                else if (a == "S") return "G";
                else if (a == "T") return "H";
                else if (a == "U") return "I";
                else if (a == "V") return "J";
                else if (a == "W") return "K";
                else if (a == "X") return "L";
                else if (a == "Y") return "M";
                else if (a == "Z") return "N";
                else if (a == "0") return "O";
                else if (a == "1") return "P";
                else if (a == "2") return "Q";
                else if (a == "3") return "R";
                else if (a == "4") return "S";
                else if (a == "5") return "T";
                else if (a == "6") return "U";
                else if (a == "7") return "V";
                else if (a == "8") return "W";
                else if (a == "9") return "X";
                else if (a == " ") return " ";
                else if (a == ".") return ".";
                else if (a == ",") return ",";
                else if (a == "-") return "-";
                else if (a == "(") return "(";
                else if (a == ")") return ")";
                else if (a == "[") return "[";
                else if (a == "]") return "]";
                else if (a == "\\") return "\\";
                else if (a == "/") return "/";
                else if (a == ">") return ">";
                else if (a == "<") return "<";
                else if (a == "'") return "'";
                else if (a == "\"") return "\"";
                else if (a == "?") return "?";
                else if (a == "!") return "!";
                else if (a == "@") return "@";
                else if (a == ":") return ":";
                else if (a == "|") return "|";
                else if (a == "^") return "^";
                else if (a == "=") return "=";
                else if (a == "_") return "_";
                else if (a == "#") return "#";
                else if (a == "{") return "{";
                else if (a == "}") return "}";
                else if (a == "~") return "~";
                else if (a == "$") return "$";
                else if (a == "*") return "*";
                else if (a == ";") return ";";
                else if (a == "+") return "+";
                else if (a == "%") return "%";
                else if (a == "&") return "&";
            }

            // Any input the chosen branch did not list ends here, and so does any i other than
            // 1..8. Unknown input therefore passes through unchanged instead of raising an error.
            // A null a matches no comparison and is returned as null.
            return a;

        }
        #endregion


        #region 컬럼 Encrypt


        /// <summary>
        /// Maps a single digit string onto one of the ten letters A–J. Order the digits 1..9 then 0
        /// as indices 0–9, and the letters A..J as indices 0–9. The output letter index is then the
        /// digit index plus (7 − i) mod 10. Example: i=1 adds 6, so "1" gives "G" and "5" (index 4)
        /// wraps from 10 to 0, "A". With i=8 the offset is 9, so "1" gives "J". Only the ten digits
        /// are mapped. Letters, punctuation, longer strings, null and positions outside 1..8 are
        /// returned as given.
        /// </summary>
        public static String D_Encrypt(String a, int i)
        {
            // Position 1 rotates by 6. "0" (index 9) reaches 15 mod 10 = 5, which is "F".
            if (i == 1)
            {
                if (a == "1") return "G";
                else if (a == "2") return "H";
                else if (a == "3") return "I";
                else if (a == "4") return "J";
                else if (a == "5") return "A";
                else if (a == "6") return "B";
                else if (a == "7") return "C";
                else if (a == "8") return "D";
                else if (a == "9") return "E";
                else if (a == "0") return "F";
            }
            else if (i == 2)
            {
                // Position 2 rotates by 5. "6" (index 5) wraps to index 0, "A".
                if (a == "1") return "F";
                else if (a == "2") return "G";
                else if (a == "3") return "H";
                else if (a == "4") return "I";
                else if (a == "5") return "J";
                else if (a == "6") return "A";
                else if (a == "7") return "B";
                else if (a == "8") return "C";
                else if (a == "9") return "D";
                else if (a == "0") return "E";
            }
            else if (i == 3)
            {
                // Position 3 rotates by 4. "7" (index 6) wraps to "A".
                if (a == "1") return "E";
                else if (a == "2") return "F";
                else if (a == "3") return "G";
                else if (a == "4") return "H";
                else if (a == "5") return "I";
                else if (a == "6") return "J";
                else if (a == "7") return "A";
                else if (a == "8") return "B";
                else if (a == "9") return "C";
                else if (a == "0") return "D";
            }
            else if (i == 4)
            {
                // Position 4 rotates by 3. "8" (index 7) wraps to "A".
                if (a == "1") return "D";
                else if (a == "2") return "E";
                else if (a == "3") return "F";
                else if (a == "4") return "G";
                else if (a == "5") return "H";
                else if (a == "6") return "I";
                else if (a == "7") return "J";
                else if (a == "8") return "A";
                else if (a == "9") return "B";
                else if (a == "0") return "C";
            }
            else if (i == 5)
            {
                // Position 5 rotates by 2. "9" (index 8) wraps to "A".
                if (a == "1") return "C";
                else if (a == "2") return "D";
                else if (a == "3") return "E";
                else if (a == "4") return "F";
                else if (a == "5") return "G";
                else if (a == "6") return "H";
                else if (a == "7") return "I";
                else if (a == "8") return "J";
                else if (a == "9") return "A";
                else if (a == "0") return "B";
            }
            else if (i == 6)
            {
                // Position 6 rotates by 1. "0" (index 9) wraps to "A".
                if (a == "1") return "B";
                else if (a == "2") return "C";
                else if (a == "3") return "D";
                else if (a == "4") return "E";
                else if (a == "5") return "F";
                else if (a == "6") return "G";
                else if (a == "7") return "H";
                else if (a == "8") return "I";
                else if (a == "9") return "J";
                else if (a == "0") return "A";
            }
            else if (i == 7)
            {
                // Position 7 rotates by 0. Each digit keeps its index, so "1" through "9" give "A"
                // through "I" and "0" gives "J".
                if (a == "1") return "A";
                else if (a == "2") return "B";
                else if (a == "3") return "C";
                else if (a == "4") return "D";
                else if (a == "5") return "E";
                else if (a == "6") return "F";
                else if (a == "7") return "G";
                else if (a == "8") return "H";
                else if (a == "9") return "I";
                else if (a == "0") return "J";
            }
            else if (i == 8)
            {
                // Position 8 rotates by 9, which is one step backwards. "2" gives "A" and "1"
                // wraps round to "J".
                if (a == "1") return "J";
                else if (a == "2") return "A";
                else if (a == "3") return "B";
                else if (a == "4") return "C";
                else if (a == "5") return "D";
                else if (a == "6") return "E";
                else if (a == "7") return "F";
                else if (a == "8") return "G";
                else if (a == "9") return "H";
                else if (a == "0") return "I";
            }
            // Non-digits, strings longer than one character, null, and positions other than 1..8
            // all come back exactly as passed in.
            return a;
        }
        #endregion

        #region 비밀번호 Encrypt

        /// <summary>
        /// Transforms a password by reversing it and then substituting each character through
        /// N_Encrypt. Each character is passed with its 1-based position in the reversed string,
        /// not in the original. For "abc", the reversed string is "cba", so the calls are ("c",1),
        /// ("b",2), ("a",3), and their outputs are joined in that order. A null pwd throws
        /// NullReferenceException when Length is read. An empty string skips the loop and returns
        /// an empty string.
        /// </summary>
        public static String GetEncryptPwd(String pwd)
        {
            // The length is taken before the reversal. Reversing keeps the length the same, so the
            // value still bounds the loop over the reversed string.
            int nLength = pwd.Length;
            int nIndex = 0;
            String Result = String.Empty;

            // Reversal works on UTF-16 code units, not on whole characters. A character outside
            // the Basic Multilingual Plane is therefore split, and its two halves end up in
            // swapped order. Each half is then handled as its own position in the loop below.
            pwd = new string(pwd.ToCharArray().Reverse().ToArray());

            // Positions run from 1 up to the password length. A password longer than eight code
            // units therefore passes positions above 8 to N_Encrypt.
            for (nIndex = 0; nIndex < nLength; nIndex++)
            {
                // Substring(nIndex, 1) takes exactly one code unit as a string, which fits the
                // single-character comparisons used by the mapping tables. The position passed on
                // is shifted by one so the first character gets position 1.
                Result = Result + N_Encrypt(pwd.Substring(nIndex, 1), nIndex + 1);
            }

            // The returned string is the per-position outputs joined in the order of the reversed
            // password. Decoding it would need both the reversal and each position's mapping to be
            // undone.
            return Result;
        }

        #endregion
    }
}
