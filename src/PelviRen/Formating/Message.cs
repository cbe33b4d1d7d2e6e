using PelviRen.DataConversions;

namespace PelviRen.Formating
{
    /// <summary>
    /// One frame of the link: ReadMsg is the request, ReadResponseMsg and WriteResponseMsg parse
    /// the replies.
    /// </summary>
    public abstract class Message
    {
        protected byte[] address = new byte[4];
        protected Packet.DataType type;
        protected ushort length;
        /// <summary>
        /// The data field as received, still hex text.
        /// </summary>
        protected byte[] data = new byte[0];
        protected bool ok = false;

        /// <summary>
        /// Sets what to read: 4 address bytes, the type, and the length (bytes for RAW, values for
        /// the other types).
        /// </summary>
        public Packet.PacketType createRead(byte[] address, Packet.DataType type, ushort length)
        {
            this.address = address;
            this.type = type;
            this.length = length;
            return Packet.PacketType.Read;
        }

        public abstract byte[] GetBytes();

        public byte[] GetAddress()
        {
            return address;
        }

        public Packet.DataType GetDataType()
        {
            return type;
        }

        /// <summary>
        /// True for a complete reply whose size matches its length field, with the right checksum
        /// and status 0000.
        /// </summary>
        public bool IsOk()
        {
            return ok;
        }

        /// <summary>
        /// byte[] for RAW, ushort for TotalRecNum, and so on as the type's getRealData gives it.
        /// </summary>
        public object GetRealData()
        {
            return FactoryType.CreateType(type, length).getRealData(data);
        }

        public string GetRealDataToString()
        {
            return FactoryType.CreateType(type, length).ToStringRealData(data);
        }

        /// <summary>
        /// UInt16 sum of the first count bytes of frame.
        /// </summary>
        protected static ushort Checksum(byte[] frame, int count)
        {
            ushort sum = 0;
            for (int i = 0; i < count; i++)
            {
                sum += frame[i];
            }
            return sum;
        }
    }
}
