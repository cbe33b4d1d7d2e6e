/*
 * Returns the bit as bool.ToString(), so "True" or "False". JsonRecord's validity checks compare
 * against "False".
 */
using System;

namespace PelviRen.RecordTypes
{
    class Type_Valid : IfRecordType
    {
        public int len = 1;
        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            return data[position].ToString();
        }
        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
