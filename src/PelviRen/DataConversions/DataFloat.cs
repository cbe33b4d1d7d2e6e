/*
 * Converts a 4-byte single-precision value between text and the nibble-converted field format, and
 * checks text against a number pattern and an inclusive min/max range.
 */
using PelviRen.Formating;
using System;
using System.Text.RegularExpressions;

namespace PelviRen.DataConversions
{
    class DataFloat : IfType
    {
        private int len = 4;
        public int getFieldLength()
        {
            // Returns 8, twice the 4 binary bytes of a float.
            return (len * 2);
        }

        public object getRealData(byte[] data)
        {
            // BitConverter reads the four bytes in the platform's byte order.
            return BitConverter.ToSingle(Packet.AsciiByteToHexNibble(data), 0);
        }

        public string ToStringRealData(byte[] data)
        {
            return getRealData(data).ToString();
        }

        public byte[] setFieldData(string strData)
        {
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes(Convert.ToSingle(strData)));
        }

        public byte[] setFieldType()
        {
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes((short)Packet.DataType.Float));
        }

        public bool checkStringPattern(string text)
        {
            if (text == null || text == "")
            {
                return false;
            }

            // Allows an optional sign and digits, with a dot only when a digit follows it: ".5"
            // and "-2.25" pass, while "1." and "1e3" fail.
            string pattern = "^([+-]?)\\d*(\\.(?=\\d))?\\d*$";

            Match m = Regex.Match(text, pattern);

            bool match = m.Success;

            return match;
        }

        public bool checkMinMax(string input, string min, string max)
        {
            if (min == "" && max == "")
            {
                return true;      //  Min/Max are not used => no check!
            }
            float fVal;
            float fValMin;
            float fValMax;

            try
            {
                // Convert.ToSingle parses with the current culture; a single empty min or max
                // throws here and returns false, since only both being empty skips the check.
                fVal = Convert.ToSingle(input);
                fValMin = Convert.ToSingle(min);
                fValMax = Convert.ToSingle(max);
            }
            catch
            {
                return false;           // Can not convert strings to float
            }
            if (fValMin <= fVal && fVal <= fValMax)
            {
                return true;
            }
            return false;
        }
    }
}
