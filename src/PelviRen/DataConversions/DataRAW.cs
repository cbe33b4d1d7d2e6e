using PelviRen.Formating;
using System;
using System.Text.RegularExpressions;

namespace PelviRen.DataConversions
{
    /// <summary>
    /// A run of bytes of the given length, carried and shown as hex text, e.g. "0A0B0C" for three
    /// bytes.
    /// </summary>
    class DataRAW : IfType
    {
        private int len;

        public DataRAW(int length)
        {
            len = length;
        }

        public int getFieldLength()
        {
            return (len * 2);
        }

        public object getRealData(byte[] data)
        {
            return Packet.AsciiByteToHexNibble(data);
        }

        public string ToStringRealData(byte[] data)
        {
            return Convert.ToHexString((byte[])getRealData(data));
        }

        public byte[] setFieldData(string strData)
        {
            // Text that is not hex throws FormatException here.
            return Packet.HexNiblleToAsciiByte(Convert.FromHexString(strData));
        }

        public byte[] setFieldType()
        {
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes((short)Packet.DataType.RAW));
        }

        public bool checkStringPattern(string text)
        {
            if (text == null || text == "")
            {
                return false;
            }

            // Exactly the hex digits of the field, in either case.
            return Regex.IsMatch(text, "^[0-9A-F]{" + getFieldLength() + "}$", RegexOptions.IgnoreCase);
        }

        public bool checkMinMax(string input, string min, string max)
        {
            return true;
        }
    }
}
