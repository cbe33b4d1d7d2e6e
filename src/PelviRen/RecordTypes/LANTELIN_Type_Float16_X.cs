/*
 * Formats a three-byte reading whose third byte holds a three-bit exponent code in bits 0-2 and
 * flags in bits 5, 6 and 7 for a "k" suffix, a "<" prefix and a ">" prefix. The 16-bit count in
 * the first two bytes is scaled down by the exponent code. It is printed with as many decimals as
 * that code and then wrapped with the prefix and suffix. Only the byte-array overload is
 * implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Float16_X : IfRecordType
    {
        public int len = 3;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            string sign = "NA";
            string kilo = "NA";
            ushort res = BitConverter.ToUInt16(data, position);
            byte thrbyte = data[position + 2];

            uint exp = 0;
            byte maskexp = 0b00000111;
            exp = (uint)thrbyte & (uint)maskexp;

            uint less = 0;
            byte maskless = 0b01000000;
            less = ((uint)thrbyte & (uint)maskless)>>6;

            uint large = 0;
            byte masklarge = 0b10000000;
            large = ((uint)thrbyte & (uint)masklarge)>>7;

            uint kil = 0;
            byte maskkilo = 0b00100000;
            kil = ((uint)thrbyte & (uint)maskkilo)>>5;
            

            if (less == 1)
            {
                sign = "<";
            }
            // This check runs after the less-than flag, so when bits 6 and 7 are both set the
            // prefix is ">".
            if (large == 1)
            {
                sign = ">";
            }
            if (large == 0 && less == 0)
            {
                sign = "";
            }
            if (kil == 1)
            {
                kilo = "k";
            }
            else if (kil == 0)
            {
                kilo = "";
            }

            int divisor = 1;
            // Codes 1, 2 and 3 divide by 10, 100 and 1000; code 0 and codes 4 to 7 leave the
            // divisor at 1.
            switch (exp)
            {
                case 0b01:
                    divisor = 10;
                    break;
                case 0b10:
                    divisor = 100;
                    break;
                case 0b11:
                    divisor = 1000;
                    break;
                default:
                    break;
            }

            float fl = (float)res / (float)divisor;
            // With exp 0 the value prints as a whole number. Example: bytes 0xE8 0x03 0x62 give
            // count 1000, exp 2, the less flag and the kilo flag, so 10.00 becomes "<10.00k".
            if (exp < 1)
            {
                int res_int = (int)fl;
                return sign + res_int.ToString() + kilo;
            }
            else
            {
                return sign + fl.ToString("F" + exp.ToString()) + kilo;
            }
            
        }
    }
}
