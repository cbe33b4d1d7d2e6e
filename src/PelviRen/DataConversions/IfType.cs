using System;
using System.Linq;

namespace PelviRen.DataConversions
{
    /// <summary>
    /// Contract for each field type: encode entries for the device, decode received bytes, and
    /// check entries by pattern and limits.
    /// </summary>
    interface IfType
    {
        byte[] setFieldType();          //Get Field Type Number based on type -> 2-date, 4-firmware, etc

        byte[] setFieldData(string strData);    // Convert string to object for sending to device

        int getFieldLength();

        object getRealData(byte[] data);        // Convert byte to object

        string ToStringRealData(byte[] data);   // Convert to strig from received data

        bool checkStringPattern(string text);

        bool checkMinMax(string input, string min, string max);
    }
}
