namespace PelviRen.Formating
{
    /// <summary>
    /// Reply to a write: the same frame as ReadResponseMsg, with 'w' in place of 'r'.
    /// </summary>
    public class WriteResponseMsg : ReadResponseMsg
    {
        public WriteResponseMsg(byte[] data) : base(data, (byte)'w')
        {
        }
    }
}
