/*
 * Wraps a decoded record for the records grid. It adds a check flag the user toggles and an enable
 * flag, and its other properties read straight through to the wrapped model.
 */
using PelviRen.Models;
using PelviRen.RecordTypes;
using System.Collections.Generic;
using System.ComponentModel;

namespace PelviRen.UI.Prototype
{
    /// <summary>
    /// One row of the main page's records grid around a decoded LANTELIN_TestModel. Rows start
    /// checked, as MainPageViewModel.IsAllChecked does; only IsChecked raises PropertyChanged.
    /// </summary>
    public class LANTELINTestWrapper : INotifyPropertyChanged
    {
        private readonly LANTELIN_TestModel _model;
        /// <summary>
        /// New rows begin selected.
        /// </summary>
        private bool _isChecked = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public LANTELINTestWrapper(LANTELIN_TestModel model)
        {
            _model = model;
        }

        public LANTELIN_TestModel GetModel()
        {
            return _model;
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The guard keeps PropertyChanged quiet when the value is unchanged, so setting an
                // already checked row to true raises nothing.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
                }
            }
        }

        /// <summary>
        /// This flag raises no PropertyChanged, so a bound grid is not told when it changes.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// These read the model on every get and never notify, so a model changed after binding
        /// does not update the grid by itself.
        /// </summary>
        public LANTELIN_Type_Res_Eval.LANTELIN_Eval GlobalEval => _model.GlobalEval;
        public FactoryRecordType.FuncType FunctionCode => _model.FunctionCode;

        public string RecordNumber => _model.RecordNumber;
        public string DateTime => _model.DateTime;
        public string Function => _model.Function;
        public string SubFunction => _model.SubFunction;
        public List<ParameterModel> Parameters => _model.Parameters;
        public List<SubResultModel> Subresults => _model.Subresults;
    }
}
