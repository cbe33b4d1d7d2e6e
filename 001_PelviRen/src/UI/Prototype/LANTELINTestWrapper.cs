using PelviRen.Models;
using PelviRen.RecordTypes;
using System;

namespace PelviRen.UI.Prototype
{
    // Shell: issue 5 fills this class.
    public class LANTELINTestWrapper
    {
        public LANTELINTestWrapper(LANTELIN_TestModel model) { throw new NotImplementedException(); }
        public LANTELIN_TestModel GetModel() { throw new NotImplementedException(); }
        public bool IsChecked { get; set; }
        public bool IsEnabled { get; set; }
        public LANTELIN_Type_Res_Eval.LANTELIN_Eval GlobalEval { get; set; }
        public FactoryRecordType.FuncType FunctionCode { get; set; }
    }
}
