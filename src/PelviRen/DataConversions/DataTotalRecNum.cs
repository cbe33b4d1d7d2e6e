/*
 * Converts an unsigned 16-bit total record count between decimal text and the nibble-converted
 * field format, accepting only an optional plus sign and digits within an inclusive range.
 */
using PelviRen.Formating;
using System;
using System.Text.RegularExpressions;

namespace PelviRen.DataConversions
{
    class DataTotalRecNum : IfType
    {
        private int len = 2;
        public int getFieldLength()
        {
            // 4 is twice the 2 bytes of a UInt16.
            return (len * 2);
        }

        public object getRealData(byte[] data)
        {
            // Returns a boxed ushort, which ToStringRealData unboxes before formatting.
            return BitConverter.ToUInt16(Packet.AsciiByteToHexNibble(data), 0);
        }

        public byte[] setFieldData(string strData)
        {
            // Text outside 0 to 65535 makes Convert.ToUInt16 throw, and the exception leaves this
            // method.
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes(Convert.ToUInt16(strData)));
        }

        public byte[] setFieldType()
        {
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes((short)Packet.DataType.TotalRecNum));
        }

        public string ToStringRealData(byte[] data)
        {
            return ((ushort)getRealData(data)).ToString();
        }

        public bool checkStringPattern(string text)
        {
            if (text == null || text == "")
            {
                return false;
            }
            // A minus sign is not accepted, so "-1" fails here before any conversion.
            string pattern = "^([+]?)\\d+$";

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
            ushort intVal;
            ushort intValMin;
            ushort intValMax;

            try
            { 
                 // "70000" passes the pattern but overflows UInt16; the exception is caught and
                 // the range check returns false.
                 intVal = Convert.ToUInt16(input);
                 intValMin = Convert.ToUInt16(min);
                 intValMax = Convert.ToUInt16(max);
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
