/*
 * Converts a date between the text form "d.M.yyyy" and a 16-bit packed value sent to the device,
 * with the day in bits 0 to 4, the month in bits 5 to 8 and the year minus 2000 in bits 9 to 15.
 * The date field is shared state: setFieldData writes the three properties into it one after
 * another, and getRealData overwrites it from the received bytes before reading them back. Text
 * input is screened by checkStringPattern and checkMinMax.
 */
using System.Text.RegularExpressions;
using PelviRen.Formating;
using System;

namespace PelviRen.DataConversions
{
    class DataDate : IfType
    {
        private int len = 2;

        private ushort date;

        /// <summary>
        /// 31 is 0x001F, 480 is 0x01E0 and 65024 is 0xFE00, so the three masks cover all 16 bits
        /// without overlap.
        /// </summary>
        private ushort mask1 = 31;     // Masks for Bitfield Integers
        private ushort mask2 = 480;    // Source: https://en.cppreference.com/w/cpp/language/bit_field
        private ushort mask3 = 65024;

        private int day    // uint5_t
        {
            get { return (ushort)(date & mask1); }
            // Each setter clears only its own bits; a value too wide for its field spills into the
            // next field, so month 16 sets bit 9.
            set { date = (ushort)((date & ~mask1) | (ushort)value); }
        }

        private int month // uint4_t
        {
            get { return (ushort)((date & mask2) >> 5); }
            set { date = (ushort)((date & ~mask2) | (ushort)(value << 5)); }
        }

        private int year   // uint7_t
        {
            get { return (ushort)((date & mask3) >> 9); }
            set { date = (ushort)((date & ~mask3) | (ushort)(value << 9)); }
        }

        /// <summary>
        /// Returns 4, twice the 2 binary bytes of the packed value.
        /// </summary>
        public int getFieldLength()
        {
            return (len * 2);
        }

        public object getRealData(byte[] data)
        {

            date = BitConverter.ToUInt16(Packet.AsciiByteToHexNibble(data), 0);

            int dayI = day;
            int monthI = month;
            // The stored year counts from 2000, so its 7 bits cover 2000 to 2127.
            int yearI = year + 2000;

            return (dayI.ToString() + "." + monthI.ToString() + "." + yearI.ToString());
        }

        public string ToStringRealData(byte[] data)
        {
            return getRealData(data).ToString();
        }

        public byte[] setFieldData(string strData)
        {
            string[] dataSplit = strData.Split('.');
            int day = Convert.ToInt32(dataSplit[0]);
            int month = Convert.ToInt32(dataSplit[1]);
            // Example: "15.3.2024" stores year 24, month 3 and day 15, giving 24*512 + 3*32 + 15 =
            // 12399 as the packed value.
            int year = Convert.ToInt32(dataSplit[2]) - 2000;

            this.day = day;
            this.month = month;
            this.year = year;

            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes((short)date));
        }

        public byte[] setFieldType()
        {
            return Packet.HexNiblleToAsciiByte(BitConverter.GetBytes((short)Packet.DataType.Date));
        }

        public bool checkStringPattern(string text)
        {
            if (text == null || text == "")
            {
                return false;
            }

            // The day may have one or two digits up to 31, the month up to 12, and the year must
            // start with 2; the pattern has no end anchor, so text after the year still matches.
            string pattern = "^(\\d|[012]\\d|3[01])\\.(\\d|0\\d|1[012])\\.(2\\d\\d\\d)";

            Match m = Regex.Match(text, pattern);

            bool match = m.Success;

            return match;
        }

        public bool checkMinMax(string input, string min, string max)
        {
            if (min == "" && max == "") 
            {
                return true;      //  Min/Max are not used => no check!
            }
            DateTime date;
            DateTime dateMin;
            DateTime dateMax;

            try
            {
                date = DateTime.ParseExact(input, "d.M.yyyy", null);
                dateMin = DateTime.ParseExact(min, "d.M.yyyy", null);
                dateMax = DateTime.ParseExact(max, "d.M.yyyy", null);
            }
            catch
            {
                return false;           // Can not convert strings to time
            }
            // Both bounds are exclusive, so a date equal to min or max fails; if only one of min
            // and max is empty, parsing throws and the result is false.
            if (dateMin < date && date < dateMax)
            {
                return true;
            }
            return false;
        }
    }
}
