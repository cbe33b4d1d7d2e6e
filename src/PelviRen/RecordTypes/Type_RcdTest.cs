/*
 * Decodes a 2-bit field, least significant bit first from the given position, into one of four
 * fixed current and angle texts. The byte-array overload throws NotImplementedException.
 */
using System;

namespace PelviRen.RecordTypes
{
    class Type_RcdTest : IfRecordType
    {
        public int len = 2;
        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            ushort temp = 0;
            for (int i = 0; i < len; i++)
            {
                // Bit i of the field is bit i of the result. For example, bits true, false give 1,
                // which maps to "30mA/180deg".
                if (data[i + position])
                {
                    temp |= (ushort)(1 << i);
                }
            }
            if (temp == 0)
            {
                return "30mA/0deg";
            }
            else if (temp == 1)
            {
                return "30mA/180deg";
            }
            else if (temp == 2)
            {
                return "150mA/0deg";
            }
            else
            {
                // Covers value 3, the only remaining 2-bit value.
                return "150mA/180deg";
            }
        }
        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
