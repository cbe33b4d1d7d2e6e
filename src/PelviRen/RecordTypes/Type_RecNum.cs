/*
 * Reads a 10-bit unsigned number, least significant bit first, and returns it in decimal. Its
 * range is 0 to 1023.
 */
using System;

namespace PelviRen.RecordTypes
{
    class Type_RecNum : IfRecordType
    {
        public int len = 10;
        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            ushort temp = 0;
            for (int i = 0; i < len; i++)
            {
                if (data[i + position])
                {
                    // For example, with only the 1st and 4th bits set, temp is 1 + 8 = 9, giving
                    // "9".
                    temp |= (ushort)(1 << i);
                }
            }
            return temp.ToString();
        }
        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
