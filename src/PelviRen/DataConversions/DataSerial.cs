/*
 * Converts a signed 32-bit serial number between decimal text and the nibble-converted field
 * format, and validates text as an optionally signed integer within an inclusive range.
 */
using PelviRen.Formating;
using System;
using System.Text.RegularExpressions;

namespace PelviRen.DataConversions
{
    class DataSerial : IfType
    {
        private int len = 4;
        public int getFieldLength()
        {
            // 8 is twice the 4 bytes of an Int32.
            return (len * 2);       // only xx 4 bit!
        }

        public object getRealData(byte[] data)
        {
            return BitConverter.ToInt32(Packet.AsciiByteToHexNibble(data), 0);
        }

        public byte[] setFieldData(string strData)
        {
            // Convert.ToInt32 throws on text outside the Int32 range, and the exception reaches
            // the caller of this method.
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes(Convert.ToInt32(strData)));
        }

        public byte[] setFieldType()
        {
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes((short)Packet.DataType.Serial));
        }

        public string ToStringRealData(byte[] data)
        {
            // getRealData returns a boxed int, so the cast unboxes it before formatting.
            return ((int)getRealData(data)).ToString();
        }

        public bool checkStringPattern(string text)
        {
            if (text == null || text == "")
            {
                return false;
            }
            // "-42" and "+7" pass, while "4.0" and " 7" fail, because only an optional sign
            // followed by digits is allowed.
            string pattern = "^([+-]?)\\d+$";     

            Match m = Regex.Match(text, pattern);

            bool match = m.Success;

            return match;
        }

        public bool checkMinMax(string input, string min, string max)
        {
            if (min == "" && max == "")      //  Min/Max are not used => no check!
            {
                return true;      
            }
            int intVal;
            int intValMin;
            int intValMax;

            try
            { 
                 // A value such as "3000000000" matches the pattern but overflows Int32; the
                 // exception is caught and the check returns false.
                 intVal = Convert.ToInt32(input);
                 intValMin = Convert.ToInt32(min);
                 intValMax = Convert.ToInt32(max);
            }
            catch
            {
                return false;           // Can not convert strings to intb
            }
            if (intValMin <= intVal && intVal <= intValMax)
            {
                return true;
            }
            return false;
        }
    }
}
