/*
 * Maps a single bit to "PASS" or "FAIL". JsonRecord's Set_Color and Check_PassFail compare against
 * exactly these strings.
 */
using System;

namespace PelviRen.RecordTypes
{
    class Type_TestRes : IfRecordType
    {
        public int len = 1;
        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            // A set bit means pass.
            if (data[position])
            {
                return "PASS";
            }
            else
            {
                return "FAIL";
            }
        }
        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
