/*
 * Treats a firmware field as plain ASCII text of 4 characters, with no hex nibble conversion of
 * the data, unlike the numeric types.
 */
using PelviRen.Formating;
using System;
using System.Text.RegularExpressions;

namespace PelviRen.DataConversions
{
    class DataFirmware : IfType
    {
        private int len = 4;
        public int getFieldLength()
        {
            return len;
        }

        public object getRealData(byte[] data)
        {
            // Each byte is decoded as ASCII, so the string has one character for each received
            // byte.
            return System.Text.Encoding.ASCII.GetString(data);
        }

        public string ToStringRealData(byte[] data)
        {
            return getRealData(data).ToString();
        }

        public byte[] setFieldData(string strData)
        {
            return (System.Text.Encoding.ASCII.GetBytes(strData));
        }

        public byte[] setFieldType()
        {
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes((short)Packet.DataType.Firmware));
        }

        public bool checkStringPattern(string text)
        {
            if (text == null || text == "")
            {
                return false;
            }
            // The pattern is not anchored at either end, so only some part of the text has to
            // match it, not the whole text.
            string pattern = "([+-]?)\\s*(?:(?:(?:[^.([{]?(\\d+))|(\\d+\\.\\d+(?!\\w+)))(?!\\w+|\\.))(?![([{])";

            Match m = Regex.Match(text, pattern);

            bool match = m.Success;

            return match;
        }

        public bool checkMinMax(string input, string min, string max)
        {
            // Firmware text gets no range check.
            return true;
        }
    }
}
