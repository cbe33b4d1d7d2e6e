/*
 * Checks the instrument message layer. ReadMsg builds ASCII read requests, and ReadResponseMsg
 * parses and validates the replies. The IfType conversions turn display text into hex field text
 * and back, and FactoryType picks a conversion from a type code. Frame adds the CR LF ending that
 * every frame here carries, and the other test classes reuse it.
 */
using System;
using System.Text;
using PelviRen.DataConversions;
using PelviRen.Formating;
using Xunit;

namespace PelviRen.Tests
{
    public class FormatingTests
    {
        internal static byte[] Frame(string text)
        {
            return Encoding.ASCII.GetBytes(text + "\r\n");
        }

        [Fact]
        public void ReadRequestCarriesAddressTypeLengthAndChecksum()
        {
            var raw = new ReadMsg();
            // createRead returns the packet type it prepared, which the communication tests store
            // as the awaited reply type. The address 0x1A40 comes out as 401A because BitConverter
            // gives its low byte first on little-endian platforms.
            Assert.Equal(Packet.PacketType.Read, raw.createRead(BitConverter.GetBytes(0x1A40), Packet.DataType.RAW, 64));
            Assert.Equal(Frame(":R401A000007004000AD03"), raw.GetBytes());

            var count = new ReadMsg();
            count.createRead(BitConverter.GetBytes(0x10), Packet.DataType.TotalRecNum, 1);
            Assert.Equal(Frame(":R10000000060001009403"), count.GetBytes());
        }

        [Fact]
        public void ReadResponseGivesItsFieldsAndRejectsBadFrames()
        {
            var raw = new ReadResponseMsg(Frame(":r401A0000070002000000D2046505"));
            Assert.True(raw.IsOk());
            Assert.Equal(BitConverter.GetBytes(0x1A40), raw.GetAddress());
            Assert.Equal(Packet.DataType.RAW, raw.GetDataType());
            // For RAW data the payload comes back as the bytes themselves and as their hex text.
            // For TotalRecNum below it comes back as a ushort and as decimal text.
            Assert.Equal(new byte[] { 0xD2, 0x04 }, raw.GetRealData());
            Assert.Equal("D204", raw.GetRealDataToString());

            var count = new ReadResponseMsg(Frame(":r100000000600010000002A004705"));
            Assert.True(count.IsOk());
            Assert.Equal((ushort)42, count.GetRealData());
            Assert.Equal("42", count.GetRealDataToString());

            // IsOk returns false for each of these frames rather than throwing, including one cut
            // short before its checksum.
            Assert.False(new ReadResponseMsg(Frame(":r100000000600010000002A004805")).IsOk());   // checksum
            Assert.False(new ReadResponseMsg(Frame(":r100000000600010001002A004805")).IsOk());   // status 1
            Assert.False(new ReadResponseMsg(Frame(":r100000000600010000002A")).IsOk());         // cut off
        }

        [Fact]
        public void ConversionsRoundTripThroughTheirHexText()
        {
            var cases = new (IfType type, string text, string hex)[]
            {
                (new DataDate(), "15.6.2024", "CF30"),
                (new DataTime(), "13:45:30", "ADF50000"),
                (new DataFloat(), "1024", "00008044"),
                (new DataTotalRecNum(), "513", "0102"),
                (new DataRAW(3), "0A0B0C", "0A0B0C"),
            };
            foreach (var (type, text, hex) in cases)
            {
                // Each case goes text to field and back to text. The field length is a count of
                // hex characters, not bytes: 513 is 0x0201, written low byte first as 0102, which
                // is four characters.
                byte[] field = type.setFieldData(text);
                Assert.Equal(hex, Encoding.ASCII.GetString(field));
                Assert.Equal(hex.Length, type.getFieldLength());
                Assert.Equal(text, type.ToStringRealData(field));
            }
        }

        [Fact]
        public void CreateTypeWithStorageBitGivesRawOfTheMaskedCode()
        {
            // 0x8005 is Serial with bit 15 set: the switch misses it and the masked code is the length.
            IfType type = FactoryType.CreateType(0x8005);
            Assert.IsType<DataRAW>(type);
            // 0x8005 & 0x7FFF is 5, and a RAW field of 5 bytes is 10 hex characters, counted as in
            // the round-trip test.
            Assert.Equal(10, type.getFieldLength());
        }
    }
}
