/*
 * Maps a single bit to a voltage text. The len field is not read by the method, which looks only
 * at data[position].
 */
using System;

namespace PelviRen.RecordTypes
{
    class Type_RisoVol : IfRecordType
    {
        public int len = 1;
        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            // A set bit gives "250V" and a clear bit gives "500V".
            if (data[position])
            {
                return "250V";
            }
            else
            {
                return "500V";
            }
        }
        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
