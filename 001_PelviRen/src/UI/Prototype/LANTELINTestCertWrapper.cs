using PelviRen.Models;
using PelviRen.Models.DemoSimpleModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PelviRen.UI.Prototype
{
    // Shell: issue 6 fills these classes.
    public class LANTELINTestCertWrapper
    {
        public LANTELINTestCertWrapper(ObservableCollection<LANTELIN_TestModel> models, LANTELIN_InstrumentInfoModel instrument) { throw new NotImplementedException(); }
        public List<LANTELINTestRowWrapper> resultRows { get; set; }
        public string EarthResistance { get; set; }
        public string VoltageLN { get; set; }
        public string VoltageLL { get; set; }
        public string Freq { get; set; }
        public string Brand { get; set; }
        public string Type { get; set; }
        public string CalibDate { get; set; }
        public string Serial { get; set; }
        public string System { get; set; }
    }

    public class LANTELINTestRowWrapper
    {
    }
}
