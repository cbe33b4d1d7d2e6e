/*
 * Exercises CyVCP's open, send-and-receive and close calls, and what each returns when it fails.
 */
using USB_Serial_I2C_Project;
using Xunit;

namespace PelviRen.Tests
{
    public class CyVCPTests
    {
        [Fact]
        public void OpenSendAndReceiveCloseRoundTripsTheBytes()
        {
            var vcp = new CyVCP();
            byte[] snd = { 0x3A, 0x52, 0x30, 0x0D, 0x0A };

            // Port 3 opens, and the reply echoes the bytes sent.
            Assert.True(vcp.OpenPort(3));
            Assert.Equal(snd, vcp.SendAndReceive(snd, snd.Length));
            // A read longer than 256 bytes comes back at the length asked for.
            Assert.Equal(300, vcp.SendAndReceive(new byte[300], 300).Length);
            Assert.True(vcp.ClosePort());
        }

        [Fact]
        public void FailedCallsAnswerTheirStatus()
        {
            var vcp = new CyVCP();

            // Port 0 is refused while port 4 opens.
            Assert.False(vcp.OpenPort(0));
            Assert.True(vcp.OpenPort(4));
            // A read of length zero gives back a single zero byte.
            Assert.Equal(new byte[] { 0 }, vcp.SendAndReceive(new byte[] { 1 }, 0));
            Assert.True(vcp.ClosePort());
            // Once the port is closed, a send returns one byte holding the invalid-handle status.
            Assert.Equal(new[] { (byte)CY_RETURN_STATUS.CY_ERROR_INVALID_HANDLE }, vcp.SendAndReceive(new byte[] { 1 }, 1));
        }
    }
}
