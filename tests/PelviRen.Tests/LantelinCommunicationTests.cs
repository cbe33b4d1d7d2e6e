/*
 * Checks that DataReceived accepts a reply only when its address and data type match the pending
 * request and the awaited packet type is a read.
 */
using System;
using PelviRen.Communication;
using PelviRen.Formating;
using Xunit;

namespace PelviRen.Tests
{
    public class LantelinCommunicationTests
    {
        [Fact]
        public void DataReceivedAcceptsOnlyTheReplyToTheRequest()
        {
            // Instance is one shared object, so the snd and next_message set here stay on it for
            // anything later in the same run.
            var link = LantelinCommunication.Instance;
            link.snd = new ReadMsg();
            link.next_message = link.snd.createRead(BitConverter.GetBytes(0x1A40), Packet.DataType.RAW, 2);
            byte[] reply = FormatingTests.Frame(":r401A0000070002000000D2046505");

            Assert.True(link.DataReceived(reply));
            Assert.False(link.DataReceived(FormatingTests.Frame(":r801A0000070002000000D2046905")));   // other address
            Assert.False(link.DataReceived(FormatingTests.Frame(":r401A00000600010000002A005C05")));   // other type

            link.next_message = (Packet.PacketType)2;
            Assert.False(link.DataReceived(reply));
        }
    }
}
