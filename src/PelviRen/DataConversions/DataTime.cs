/*
 * Converts a time of day between "H:m:s" text and a 32-bit packed value, with the hour in bits 0
 * to 4, the minute in bits 5 to 10, the second in bits 11 to 16 and bits 17 to 31 in n_a. As in
 * DataDate, the time field is state shared between the bitfield properties and the conversion
 * methods.
 */
using PelviRen.Formating;
using System;
using System.Text.RegularExpressions;

namespace PelviRen.DataConversions
{
    class DataTime : IfType
    {
        private int len = 4;

        private uint time;

        private uint mask1 = 31;        // Masks for Bitfield Integers
        /// <summary>
        /// 2016 is 0x7E0 and 129024 is 0x1F800, six bits each for the minute and the second.
        /// </summary>
        private uint mask2 = 2016;        // Source: https://en.cppreference.com/w/cpp/language/bit_field
        private uint mask3 = 129024;
        private uint mask4 = 0xFFFE0000;

        private uint hour    // uint5_t
        {
            get { return (time & mask1); }
            // The setters do not mask the incoming value, so a value wider than its field also
            // sets the bits above it.
            set { time = (time & ~mask1) | value; }
        }

        private uint minute
        {
            get { return ((time & mask2) >> 5); }
            set { time = (time & ~mask2) | value << 5; }
        }

        private uint second
        {
            get { return ((time & mask3) >> 11); }
            set { time = (time & ~mask3) | value << 11; }
        }

        private uint n_a
        {
            get { return ((time & mask4) >> 17); }
            set { time = (time & ~mask4) | value << 17; }
        }


        public int getFieldLength()
        {
            return (len * 2);
        }

        public object getRealData(byte[] data)
        {
            time = BitConverter.ToUInt32(Packet.AsciiByteToHexNibble(data), 0);

            uint hourI = hour;
            uint minuteI = minute;
            uint secondI = second;

            // Parts are printed without leading zeros, so 9:05:07 is shown as "9:5:7".
            return (hourI.ToString() + ":" + minuteI.ToString() + ":" + secondI.ToString());
        }

        public string ToStringRealData(byte[] data)
        {
            return getRealData(data).ToString();
        }



        public byte[] setFieldData(string strData)
        {
            string[] dataSplit = strData.Split(':');
            uint hour = Convert.ToUInt32(dataSplit[0]);
            uint minute = Convert.ToUInt32(dataSplit[1]);
            uint second = Convert.ToUInt32(dataSplit[2]);

            // n_a is cleared first so bits 17 to 31 are zero in every value this method sends.
            // Example: "13:45:30" gives 13 + 45*32 + 30*2048 = 62893.
            n_a = 0;
            this.hour = hour;
            this.minute = minute;
            this.second = second;

            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes(time));
        }

        public byte[] setFieldType()
        {
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes((short)Packet.DataType.Time));
        }

        public bool checkStringPattern(string text) {
            if (text == null || text == "")
            {
                return false;
            }

            // Hours 0 to 23 and minutes and seconds 0 to 59, each with one or two digits, so
            // "7:5:9" and "23:59:59" pass while "24:00:00" fails.
            string pattern = "^(?:(?:[0-1]{0,1}[0-9])|(?:2[0-3])):[0-5]{0,1}[0-9]:[0-5]{0,1}[0-9]$";

            Match m = Regex.Match(text, pattern);

            bool match = m.Success;

            return match;
        }

        public bool checkMinMax(string input, string min, string max)
        {
            if (min == "" && max == "")      //  Min/Max are not used => no check!
            {
                return true;      
            }
            DateTime time; 
            DateTime timeMin;
            DateTime timeMax;

            try
            {
                // Convert.ToDateTime parses with the current culture and fills in today's date for
                // a time-only string, so only the time of day takes part in the inclusive
                // comparison.
                time = Convert.ToDateTime(input);
                timeMin = Convert.ToDateTime(min);
                timeMax = Convert.ToDateTime(max);
            }
            catch
            {
                return false;           // Can not convert strings to time
            }
            if (timeMin <= time && time <= timeMax)
            {
                return true;
            }
            return false;
        }
    }
}
