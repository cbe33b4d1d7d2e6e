/*
 * Maps a one-byte loop subfunction code to a label, using one of three tables chosen by the last
 * argument: "UN", "DI" or anything else. The same byte can therefore mean different things per
 * variant; byte 1 is "Rs" for UN and DI but "RCD" in the default table. Any code missing from the
 * chosen table returns "NA". Only the byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Loop_Subfunction : IfRecordType
    {
        /// <summary>
        /// Type drives the default table, TypeValrinix the "UN" table and TypeDi the "DI" table;
        /// each enum's member order gives the byte values.
        /// </summary>
        public enum Type { OPT_LOOP, OPT_LOOPRCD, OPT_LOOPRS, OPT_LOOPLV = 0x40 }
        public enum TypeValrinix { OPT_LOOP, OPT_LOOPRS }
        public enum TypeDi { OPT_LOOPRCD, OPT_LOOPRS }
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string isCustomModel)
        {
            string str = "NA";
            // "UN" follows TypeValrinix: 0 is Loop and 1 is Rs.
            if (isCustomModel == "UN")
            {
                switch (data[position])
                {
                    case 0x00:
                        str = "Loop";
                        break;
                    case 0x01:
                        str = "Rs";
                        break;
                }

            }
            else if (isCustomModel == "DI")
            {
                // "DI" follows TypeDi, so byte 0 reads "RCD" here but "Loop" for other variants, and
                // byte 1 reads "Rs".
                switch (data[position])
                {
                    case 0x00:
                        str = "RCD";
                        break;
                    case 0x01:
                        str = "Rs";
                        break;
                }
            }
            
            else
            {
                // The default table follows Type: 0 is Loop, 1 is RCD, 2 is Rs and 0x40 is the LV
                // loop.
                switch (data[position])
                {

                    case 0x00:
                        str = "Loop";
                        break;
                    case 0x01:
                        str = "RCD";
                        break;
                    case 0x02:
                        str = "Rs";
                        break;
                    case 0x40:
                        str = "Loop LV";
                        break;
                }

            }

            
            
            return str;
        }

    }
}
