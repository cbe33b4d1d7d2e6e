using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    /// <summary>
    /// Reads an 11-bit value from a BitArray, least significant bit first, and prints it as
    /// hundredths with two decimals.
    /// </summary>
    class Type_MeasVal : IfRecordType
    {
        public int len = 11;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            UInt16 res = 0;

            for (int i = 0; i < len; i++)
            {
                if (data[i + position])
                {
                    res |= (ushort)(1 << i);
                }
            }
            float flRes = ((float)res / 100);
            // Format "n2" adds group separators according to the current culture; the largest
            // value, 2047, prints as "20.47".
            return flRes.ToString("n2");
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
