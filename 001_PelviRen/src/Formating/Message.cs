using System;

namespace PelviRen.Formating
{
    // Shell: issue 3 fills these classes.
    public abstract class Message
    {
        public Packet.PacketType createRead(byte[] address, Packet.DataType type, ushort length) { throw new NotImplementedException(); }
        public byte[] GetBytes() { throw new NotImplementedException(); }
        public byte[] GetAddress() { throw new NotImplementedException(); }
        public Packet.DataType GetDataType() { throw new NotImplementedException(); }
        public bool IsOk() { throw new NotImplementedException(); }
        public object GetRealData() { throw new NotImplementedException(); }
        public string GetRealDataToString() { throw new NotImplementedException(); }
    }

    public class ReadMsg : Message
    {
    }

    public class ReadResponseMsg : Message
    {
        public ReadResponseMsg(byte[] data) { throw new NotImplementedException(); }
    }

    public class WriteResponseMsg : Message
    {
        public WriteResponseMsg(byte[] data) { throw new NotImplementedException(); }
    }
}
