/*
 * Extracts a two-bit evaluation result from one byte and names it after LANTELIN_Eval. The min
 * argument is not a bound here but the bit position of the field. It is parsed with
 * Convert.ToByte, which throws on text that is not a number from 0 to 255.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    public class LANTELIN_Type_Res_Eval : IfRecordType
    {
        public enum LANTELIN_Eval { NOTVALID, VALIDNOK, VALID, VALIDOK }

        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            byte res = data[position];
            byte index = Convert.ToByte(min);
            // Example: byte 0b0010_1100 with min "2" shifts to 0b1011 and masks to 3, giving
            // "VALIDOK". The mask leaves only values 0 to 3, so one of the four names is always
            // returned.
            int result = res >> index;
            byte mask = 0b00000011;
            result &= mask;

           

            string str = "NA";

            switch (result)
            {
                case (byte)LANTELIN_Eval.NOTVALID:
                    str = "NOTVALID";
                    break;
                case (byte)LANTELIN_Eval.VALIDNOK:
                    str = "VALIDNOK";
                    break;
                case (byte)LANTELIN_Eval.VALID:
                    str = "VALID";                  
                    break;
                case (byte)LANTELIN_Eval.VALIDOK:
                    str = "VALIDOK";                   
                    break;
            }

            return str;
        }
    }
}
