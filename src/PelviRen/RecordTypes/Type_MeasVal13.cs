using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    /// <summary>
    /// Reads an 11-bit value as hundredths and the two bits after it as a comparison flag from a
    /// BitArray, thirteen bits in all. The value is printed with two decimals; sign code 1 adds
    /// "&lt;", 2 adds "&gt;", and 0 or 3 add nothing.
    /// </summary>
    class Type_MeasVal13 : IfRecordType
    {
        public int meas_len = 11;
        public int sign_len = 2;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            UInt16 res = 0;
            for (int i = 0; i < meas_len; i++)
            {
                if (data[i + position])
                {
                    res |= (ushort)(1 << i);
                }
            }
            float flRes = ((float)res / 100);
            // Format "n2" follows the current culture. Example: 1500 with sign code 1 prints
            // "<15.00", and the largest value, 2047, gives 20.47.
            string num = flRes.ToString("n2");

            UInt16 signs = 0;
            for (int i = 0; i < sign_len; i++)
            {
                if (data[i + position + meas_len])
                {
                    signs |= (ushort)(1 << i);
                }
            }

            string sign;
            if (signs == 1)
            {
                sign = "<";
            }
            else if (signs == 2)
            {
                sign = ">";
            }
            else
            {
                sign = "";
            }

            return sign + num;
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
