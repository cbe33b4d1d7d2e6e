using System;

namespace PelviRen.DataConversions
{
    // Shell: issue 3 fills this class.
    class DataRAW : IfType
    {
        public DataRAW(int length) { throw new NotImplementedException(); }
        public byte[] setFieldType() { throw new NotImplementedException(); }
        public byte[] setFieldData(string strData) { throw new NotImplementedException(); }
        public int getFieldLength() { throw new NotImplementedException(); }
        public object getRealData(byte[] data) { throw new NotImplementedException(); }
        public string ToStringRealData(byte[] data) { throw new NotImplementedException(); }
        public bool checkStringPattern(string text) { throw new NotImplementedException(); }
        public bool checkMinMax(string input, string min, string max) { throw new NotImplementedException(); }
    }
}
