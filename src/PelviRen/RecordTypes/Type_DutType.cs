/*
 * Reads three bits from a BitArray, least significant first, and names the DutType value. Values 0
 * to 5 map to "Class I", "Class II", "RCD", "PRCD", "Cable" and "3-Phase Adapter"; 6 and 7 return
 * an empty string. Only the BitArray overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class Type_DutType : IfRecordType
    {
        public int len = 3;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            UInt16 res = 0;

            // Bit i of the value is data[position + i], so bits 1, 0, 1 starting at position give
            // 5.
            for (int i = 0; i < len; i++)
            {
                if (data[i + position])
                {
                    res |= (UInt16)(1 << i);
                }
            }

            switch (res)
            {
                case 0:
                    return "Class I";
                case 1:
                    return "Class II";
                case 2:
                    return "RCD";
                    
                case 3:
                    return "PRCD";
                case 4:
                    return "Cable";
                case 5:
                    return "3-Phase Adapter";
                default:
                    return "";
            }
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
