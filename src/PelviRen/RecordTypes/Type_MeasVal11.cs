using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    /// <summary>
    /// Reads a 9-bit whole number and the two bits after it from a BitArray, eleven bits in all.
    /// The number is printed with "&lt;" when the sign bits give 1, "&gt;" when they give 2, and no
    /// prefix for 0 or 3.
    /// </summary>
    class Type_MeasVal11 : IfRecordType
    {
        public int meas_len = 9;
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
            string num = res.ToString();

            UInt16 signs = 0;
            // The sign bits start right after the value, at position + meas_len. Example: value
            // bits giving 300 and sign bits 0, 1, which give 2, produce ">300".
            for (int i = 0; i < sign_len; i++)
            {
                if (data[i + position+meas_len])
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

            return sign+num;
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
