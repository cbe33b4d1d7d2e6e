/*
 * Builds the read request from the address, type and length that Message.createRead stored,
 * writing every field as ASCII hex and ending with a checksum over everything before it.
 */
using PelviRen.DataConversions;
using System;
using System.Collections.Generic;

namespace PelviRen.Formating
{
    /// <summary>
    /// Read request, 24 bytes: ':' 'R' address(8) type(4) length(4) checksum(4) CR LF.
    /// </summary>
    public class ReadMsg : Message
    {
        public override byte[] GetBytes()
        {
            List<byte> frame = new List<byte> { (byte)':', (byte)'R' };
            frame.AddRange(Packet.HexNiblleToAsciiByte(address));
            frame.AddRange(FactoryType.CreateType(type, length).setFieldType());
            frame.AddRange(Packet.HexNiblleToAsciiByte(BitConverter.GetBytes(length)));
            // The checksum must be added after the fields because it sums the 18 bytes already in
            // the frame. A RAW length of 64 goes out as "4000" on a little-endian host.
            frame.AddRange(Packet.HexNiblleToAsciiByte(BitConverter.GetBytes(Checksum(frame.ToArray(), frame.Count))));
            frame.Add(13);
            frame.Add(10);
            return frame.ToArray();
        }
    }
}
