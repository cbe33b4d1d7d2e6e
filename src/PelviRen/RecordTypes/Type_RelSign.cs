/*
 * Turns a 2-bit field, read least significant bit first, into a comparison sign for a value.
 */
using System;

namespace PelviRen.RecordTypes
{
    class Type_RelSign : IfRecordType
    {
        public int len = 2;
        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            ushort temp = 0;
            for (int i = 0; i < len; i++)
            {
                if (data[i + position])
                {
                    temp |= (ushort)(1 << i);
                }
            }
            // Value 1 gives "<" and 2 gives ">". Values 0 and 3 give an empty string, meaning no
            // sign.
            if (temp == 1)
            {
                return "<";
            }
            else if (temp == 2)
            {
                return ">";
            }
            else
            {
                return "";
            }
        }
        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
