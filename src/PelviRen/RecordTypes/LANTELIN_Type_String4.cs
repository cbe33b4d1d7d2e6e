/*
 * Reads four bytes as ASCII text and maps two special codes to words; everything else is returned
 * as read. Only the byte-array overload is implemented.
 */
using System;
using System.Collections;
using System.Text;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_String4 : IfRecordType
    {
        public int len = 4;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            string str = System.Text.Encoding.ASCII.GetString(data, position, len);
            str = str.Replace("\0", "");
           
            // NUL bytes are removed before this comparison, so only the space-padded forms match;
            // a NUL-padded zero becomes "0" and is returned unchanged.
            if (str == "   0")
            {
                return "off";
            }
            else if (str == "   1")
            {
                return "custom";
            }
            return str;
        }
    }
}
