/*
 * Holds the contents of one electrical test certificate as bindable properties, and every setter
 * raises PropertyChanged so a view stays in step. Values arrive from a LANTELINTestCertWrapper,
 * through its result rows in the constructor and its measured values in
 * FillDataReceivedFromInstrument, or from the fixed example values that FillData writes, or from
 * bound edits. Yes/no answer pairs route through RefreshCheckBoxSelection, which clears the
 * partner when one side is set true. SelectFolderToSave first writes the whole object to a fixed
 * JSON file, then passes it to ExcelFileCreatorTest.CreateFile, then opens the chosen file.
 */
using PelviRen.CreateExcelFiles;
using PelviRen.Startup.Command;
using PelviRen.UI.Prototype;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace PelviRen.Certificate
{
    /// <summary>
    /// State for one certificate page, kept as private fields behind public properties. Every
    /// setter stores its value and then raises PropertyChanged with its own name. It does so even
    /// when the new value equals the old one, so bindings refresh on each assignment, including the
    /// ones FillData and FillDataReceivedFromInstrument make in code.
    /// </summary>
    public class CertificatePageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional invoke makes this a no-op while no view has subscribed, so setters
        /// can run before any binding exists. The setters in this class all pass nameof explicitly,
        /// so the CallerMemberName default only matters for a caller that leaves the argument out.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)); }

        /// <summary>
        /// Source of the measured values and the result rows. Only the constructor that takes a
        /// wrapper assigns it. FillDataReceivedFromInstrument reads it and returns without effect
        /// while it is null, which is the case after the parameterless constructor.
        /// </summary>
        LANTELINTestCertWrapper _certWrapper;
        #region Current status

        /// <summary>
        /// Becomes true only at the end of a FillData run whose dialog returned OK, and nothing
        /// else here changes it.
        /// </summary>
        private bool _isDataFilled;
        #endregion

        #region Properties
        #region Header section

        /// <summary>
        /// Starts as a pack URI to an image in the application resources. SelectLogo replaces it
        /// with a plain file system path, and FillData replaces it with another pack URI, so Logo
        /// may hold either form.
        /// </summary>
        private string _logo = "pack://application:,,,/Images/Logo.png";

        private string _nr;
        private string _page;
        private string _pageFrom;
        private string _customerNo;
        private string _client;
        private string _orderNo;
        private string _contractor;
        private string _facility;
        private string _examiner;
        #endregion


        #region Certificate header section
        /// <summary>
        /// Independent flags with plain setters. Setting one never changes the others, so any
        /// combination can be stored, including none or all.
        /// </summary>
        private bool _isDIN_VDE_0100_600_Checked;
        private bool _isDIN_VDE_0105_Checked;
        private bool _isBGV_A3_Checked;

        /// <summary>
        /// Independent in the same way as the flags above. Their setters skip
        /// RefreshCheckBoxSelection, so several can be true at once.
        /// </summary>
        private bool _isNewFacilityChecked;
        private bool _isExtensionChecked;
        private bool _isChangeChecked;
        private bool _isRepairChecked;
        private bool _isRepeatExamChecked;

        #endregion

        #region Network data section
        /// <summary>
        /// Stored as text, not numbers. FillDataReceivedFromInstrument copies the wrapper's
        /// VoltageLN into the first, VoltageLL into the second and Freq into the frequency, with no
        /// parsing or unit handling.
        /// </summary>
        private string _mainsVoltage1;
        private string _mainsVoltage2;
        private string _mainsFrequency;

        /// <summary>
        /// Independent flags with plain setters, so checking one does not clear another.
        /// FillDataReceivedFromInstrument sets only the TNCS flag, and only when the wrapper's
        /// system value is exactly "TN/TT".
        /// </summary>
        private bool _isTNCChecked;
        private bool _isTNSChecked;
        private bool _isTNCSChecked;
        private bool _isTTChecked;
        private bool _isITChecked;

        private string _distributionSystemOperator;

        #endregion

        #region Applied tests section
        /// <summary>
        /// Each applied test has a Checked field and a NotChecked field. Their setters keep at most
        /// one of the two true, because a true write to either side clears the other through
        /// RefreshCheckBoxSelection. A false write leaves the partner alone, so both false is a
        /// valid state meaning no answer has been chosen.
        /// </summary>
        private bool _isSelectionOfEquipmentChecked;
        private bool _isSelectionOfEquipmentNotChecked;

        private bool _isBreakersAndSwitchesChecked;
        private bool _isBreakersAndSwitchesNotChecked;

        private bool _isFireBarriersChecked;
        private bool _isFireBarriersNotChecked;

        private bool _isBuildingSystemChecked;
        private bool _isBuildingSystemNotChecked;

        private bool _isCablesLinesAndBusBarsChecked;
        private bool _isCablesLinesAndBusBarsNotChecked;

        private bool _isLabelingOfCircuitsAndEquipmentChecked;
        private bool _isLabelingOfCircuitsAndEquipmentNotChecked;

        private bool _isLabelingOfNAndPEConductorsChecked;
        private bool _isLabelingOfNAndPEConductorsNotChecked;

        private bool _isProtectionAndMonitoringDevicesChecked;
        private bool _isProtectionAndMonitoringDevicesNotChecked;

        private bool _isProtectionAgainstDirectContactChecked;
        private bool _isProtectionAgainstDirectContactNotChecked;

        private bool _isAccessibilityOfEquipmentChecked;
        private bool _isAccessibilityOfEquipmentNotChecked;

        private bool _isMainEquipotentialBondingChecked;
        private bool _isMainEquipotentialBondingNotChecked;

        private bool _isAdditionalLocalBondingChecked;
        private bool _isAdditionalLocalBondingNotChecked;

        private bool _isDocumentationWarningChecked;
        private bool _isDocumentationWarningNotChecked;

        /// <summary>
        /// Free text label for an extra visual check, with its own Checked/NotChecked pair below.
        /// The text and the answer are stored independently, so an answer can exist while the label
        /// is empty or null.
        /// </summary>
        private string _additionalVisual1;
        private bool _isAdditionalVisual1Checked;
        private bool _isAdditionalVisual1NotChecked;

        private string _additionalVisual2;
        private bool _isAdditionalVisual2Checked;
        private bool _isAdditionalVisual2NotChecked;

        private bool _isFunctionOfTheFacilityChecked;
        private bool _isFunctionOfTheFacilityNotChecked;

        private bool _isFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked;
        private bool _isFunctionOfTheProtectionSafetyAndMonitoringDevicesNotChecked;

        private bool _isRotationFilesOfTheSocketsChecked;
        private bool _isRotationFilesOfTheSocketsNotChecked;

        private bool _isRotationOfTheMotorsChecked;
        private bool _isRotationOfTheMotorsNotChecked;

        private bool _isBuildingSystemsTechnologyChecked;
        private bool _isBuildingSystemsTechnologyNotChecked;

        private string _additionalTesting;
        private bool _isAdditionalTestingChecked;
        private bool _isAdditionalTestingNotChecked;

        #endregion

        #region GivenValuesAndVerification

        /// <summary>
        /// Free text that nothing in this class fills, so it stays null until a view or caller sets
        /// it.
        /// </summary>
        private string _circuitDistributorNo;

        /// <summary>
        /// This is null until the wrapper constructor, SetRecords or the LantelinRecords setter assigns
        /// it.
        /// </summary>
        private ObservableCollection<LANTELINTestRowWrapper> _lantelinRecords;

        #endregion

        #region ExcessMetalicMasses
        /// <summary>
        /// Copied as text from the wrapper's EarthResistance by FillDataReceivedFromInstrument.
        /// FillData leaves it unchanged.
        /// </summary>
        private string _earthResistance;

        /// <summary>
        /// One independent flag per part. Unlike the applied tests, these have no NotChecked
        /// partner and do not clear each other.
        /// </summary>
        private bool _isFoundationEarthChecked;
        private bool _isEquipotentialBondingRailChecked;
        private bool _isIntermediateWaterMeterChecked;
        private bool _isMainWaterPipeChecked;
        private bool _isMainProtectiveConductorChecked;
        private bool _isGasInnerPipeChecked;
        private bool _isHeatingSystemChecked;
        private bool _isAirConditioningChecked;
        private bool _isLiftSystemChecked;
        private bool _isITSystemChecked;
        private bool _isTelephoneSystemChecked;
        private bool _isLightningProtectionChecked;
        private bool _isAntennaSystemChecked;
        private bool _isBuildingDesignChecked;

        /// <summary>
        /// User-named extra parts, each a text with its own flag. FillData and
        /// FillDataReceivedFromInstrument set neither.
        /// </summary>
        private string _additionalOption1;
        private bool _isAdditionalOption1Checked;

        private string _additionalOption2;
        private bool _isAdditionalOption2Checked;

        #endregion

        #region TestInstruments
        /// <summary>
        /// Three slots per instrument detail, numbered 1 to 3 in the names.
        /// FillDataReceivedFromInstrument and FillData write only slot 1, so slots 2 and 3 change
        /// only through their setters.
        /// </summary>
        private string _brand1;
        private string _brand2;
        private string _brand3;

        private string _type1;
        private string _type2;
        private string _type3;

        /// <summary>
        /// Dates are kept as plain strings. Nothing here parses or validates them, so any text is
        /// accepted and passed on as written.
        /// </summary>
        private string _calibrationDate1;
        private string _calibrationDate2;
        private string _calibrationDate3;

        private string _serialNumber1;
        private string _serialNumber2;
        private string _serialNumber3;
        #endregion

        #region RemarksResults

        /// <summary>
        /// Yes/no pairs handled like the applied tests: a true write to one side clears the other,
        /// and a false write clears nothing.
        /// </summary>
        private bool _isDefecientsChecked;
        private bool _isDefecientsNotChecked;

        private bool _isBadgeIssuedChecked;
        private bool _isBadgeIssuedNotChecked;

        /// <summary>
        /// Not written by FillData or FillDataReceivedFromInstrument. FillData fills Month and Year
        /// instead.
        /// </summary>
        private string _nextInspection;

        private string _month;
        private string _year;

        private string _comments;

        /// <summary>
        /// Compliance answer pair. Its setters use RefreshCheckBoxSelection, so at most one of the
        /// two can become true through them.
        /// </summary>
        private bool _isElectricalSystemComplies;
        private bool _isElectricalSystemNotComplies;

        #endregion

        #region Footer section
        private string _customer;
        private string _customerPlace;
        private string _customerDate;
        /// <summary>
        /// Default pack URI image. It is replaced by a file path when the user picks a signature
        /// image, or by a different pack URI in FillData.
        /// </summary>
        private string _customerSignature = "pack://application:,,,/Images/default_signature1.png";

        private string _examiner2;
        private string _examinerPlace;
        private string _examinerDate;
        /// <summary>
        /// Same handling as the customer signature default: SelectExaminerSignature or FillData
        /// replaces it.
        /// </summary>
        private string _examinerSignature = "pack://application:,,,/Images/default_signature2.png";

        #endregion
        #endregion
        

        #region Constructors
        /// <summary>
        /// This leaves _certWrapper and LantelinRecords null. FillDataReceivedFromInstrument then does
        /// nothing, and LantelinRecords has no rows to offer until it or SetRecords is assigned.
        /// </summary>
        public CertificatePageViewModel()
        {

        }

        /// <summary>
        /// Takes its result rows from certWrapper, and keeps the wrapper for a later
        /// FillDataReceivedFromInstrument call. A null argument throws at the copy below, because
        /// resultRows is read from it, and a null resultRows makes the ObservableCollection
        /// constructor throw. It does not call FillDataReceivedFromInstrument itself, so the
        /// measured fields stay empty until the caller invokes that method.
        /// </summary>
        public CertificatePageViewModel(LANTELINTestCertWrapper certWrapper)
        {
            _certWrapper = certWrapper;
            // The rows are copied into a new collection. Adding or removing rows in LantelinRecords
            // does not change resultRows, though both lists refer to the same row objects.
            _lantelinRecords = new ObservableCollection<LANTELINTestRowWrapper>(_certWrapper.resultRows);
        }
        #endregion

        #region Getters/Setters
        public string Logo
        {
            get => _logo;
            set
            {
                _logo = value;
                OnPropertyChanged(nameof(Logo));
            }
        }
        public string Nr
        {
            get => _nr;
            set
            {
                _nr = value;
                OnPropertyChanged(nameof(Nr));
            }
        }
        public string Page
        {
            get => _page;
            set
            {
                _page = value;
                OnPropertyChanged(nameof(Page));
            }
        }
        public string PageFrom
        {
            get => _pageFrom;
            set
            {
                _pageFrom = value;
                OnPropertyChanged(nameof(PageFrom));
            }
        }
        public string CustomerNo
        {
            get => _customerNo;
            set
            {
                _customerNo = value;
                OnPropertyChanged(nameof(CustomerNo));
            }
        }
        public string Client
        {
            get => _client;
            set
            {
                _client = value;
                OnPropertyChanged(nameof(Client));
            }
        }
        public string OrderNo
        {
            get => _orderNo;
            set
            {
                _orderNo = value;
                OnPropertyChanged(nameof(OrderNo));
            }
        }
        public string Contractor
        {
            get => _contractor;
            set
            {
                _contractor = value;
                OnPropertyChanged(nameof(Contractor));
            }
        }
        public string Facility
        {
            get => _facility;
            set
            {
                _facility = value;
                OnPropertyChanged(nameof(Facility));
            }
        }
        public string Examiner
        {
            get => _examiner;
            set
            {
                _examiner = value;
                OnPropertyChanged(nameof(Examiner));
            }
        }
        public bool IsDIN_VDE_0100_600_Checked
        {
            get => _isDIN_VDE_0100_600_Checked;
            set
            {
                _isDIN_VDE_0100_600_Checked = value;
                OnPropertyChanged(nameof(IsDIN_VDE_0100_600_Checked));
            }
        }
        public bool IsDIN_VDE_0105_Checked
        {
            get => _isDIN_VDE_0105_Checked;
            set
            {
                _isDIN_VDE_0105_Checked = value;
                OnPropertyChanged(nameof(IsDIN_VDE_0105_Checked));
            }
        }
        public bool IsBGV_A3_Checked
        {
            get => _isBGV_A3_Checked;
            set
            {
                _isBGV_A3_Checked = value;
                OnPropertyChanged(nameof(IsBGV_A3_Checked));
            }
        }
        public bool IsNewFacilityChecked
        {
            get => _isNewFacilityChecked;
            set
            {
                _isNewFacilityChecked = value;
                OnPropertyChanged(nameof(IsNewFacilityChecked));
            }
        }
        public bool IsExtensionChecked
        {
            get => _isExtensionChecked;
            set
            {
                _isExtensionChecked = value;
                OnPropertyChanged(nameof(IsExtensionChecked));
            }
        }
        public bool IsChangeChecked
        {
            get => _isChangeChecked;
            set
            {
                _isChangeChecked = value;
                OnPropertyChanged(nameof(IsChangeChecked));
            }
        }
        public bool IsRepairChecked
        {
            get => _isRepairChecked;
            set
            {
                _isRepairChecked = value;
                OnPropertyChanged(nameof(IsRepairChecked));
            }
        }
        public bool IsRepeatExamChecked
        {
            get => _isRepeatExamChecked;
            set
            {
                _isRepeatExamChecked = value;
                OnPropertyChanged(nameof(IsRepeatExamChecked));
            }
        }
        /// <summary>
        /// FillDataReceivedFromInstrument overwrites this whenever a wrapper is present, so a value
        /// typed in before that call is lost.
        /// </summary>
        public string MainsVoltage1
        {
            get => _mainsVoltage1;
            set
            {
                _mainsVoltage1 = value;
                OnPropertyChanged(nameof(MainsVoltage1));
            }
        }


        public string MainsVoltage2
        {
            get => _mainsVoltage2;
            set
            {
                _mainsVoltage2 = value;
                OnPropertyChanged(nameof(MainsVoltage2));
            }
        }
        public string MainsFrequency
        {
            get => _mainsFrequency;
            set
            {
                _mainsFrequency = value;
                OnPropertyChanged(nameof(MainsFrequency));
            }
        }
        public bool IsTNCChecked
        {
            get => _isTNCChecked;
            set
            {
                _isTNCChecked = value;
                OnPropertyChanged(nameof(IsTNCChecked));
            }
        }
        public bool IsTNSChecked
        {
            get => _isTNSChecked;
            set
            {
                _isTNSChecked = value;
                OnPropertyChanged(nameof(IsTNSChecked));
            }
        }
        /// <summary>
        /// The only network type flag written from instrument data.
        /// </summary>
        public bool IsTNCSChecked
        {
            get => _isTNCSChecked;
            set
            {
                _isTNCSChecked = value;
                OnPropertyChanged(nameof(IsTNCSChecked));
            }
        }


        public bool IsTTChecked
        {
            get => _isTTChecked;
            set
            {
                _isTTChecked = value;
                OnPropertyChanged(nameof(IsTTChecked));
            }
        }
        public bool IsITChecked
        {
            get => _isITChecked;
            set
            {
                _isITChecked = value;
                OnPropertyChanged(nameof(IsITChecked));
            }
        }
        public string DistributionSystemOperator
        {
            get => _distributionSystemOperator;
            set
            {
                _distributionSystemOperator = value;
                OnPropertyChanged(nameof(DistributionSystemOperator));
            }
        }
        /// <summary>
        /// Setter for the checked half of the pair. The partner is cleared before this field is
        /// written, so while the partner's PropertyChanged is being raised, this property still
        /// returns its old value.
        /// </summary>
        public bool IsSelectionOfEquipmentChecked
        {
            get => _isSelectionOfEquipmentChecked;
            set
            {
                // Worked case: with NotChecked true, setting this to true calls
                // RefreshCheckBoxSelection(true, true, …), which sets
                // IsSelectionOfEquipmentNotChecked to false through its setter. That setter's own
                // call passes false as the new value and returns at once, so the two setters do
                // not recurse into each other.
                RefreshCheckBoxSelection(value, _isSelectionOfEquipmentNotChecked, nameof(IsSelectionOfEquipmentNotChecked));
                if (value == true && _isSelectionOfEquipmentNotChecked == true) { IsSelectionOfEquipmentNotChecked = false; }

                _isSelectionOfEquipmentChecked = value;
                OnPropertyChanged(nameof(IsSelectionOfEquipmentChecked));
            }
        }

        /// <summary>
        /// Mirror of the setter above with the roles swapped. A false write here never touches the
        /// checked field.
        /// </summary>
        public bool IsSelectionOfEquipmentNotChecked
        {
            get => _isSelectionOfEquipmentNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isSelectionOfEquipmentChecked, nameof(IsSelectionOfEquipmentChecked));
                _isSelectionOfEquipmentNotChecked = value;
                OnPropertyChanged(nameof(IsSelectionOfEquipmentNotChecked));
            }
        }



        /// <summary>
        /// Same pairing pattern as the selection of equipment pair.
        /// </summary>
        public bool IsBreakersAndSwitchesChecked
        {
            get => _isBreakersAndSwitchesChecked;
            set
            {
                // Passes the partner's field rather than its property, so no getter runs. The
                // partner is cleared only when both the new value and that field are true. For
                // example, a false write here while NotChecked is true leaves NotChecked true.
                RefreshCheckBoxSelection(value, _isBreakersAndSwitchesNotChecked, nameof(IsBreakersAndSwitchesNotChecked));
                _isBreakersAndSwitchesChecked = value;
                OnPropertyChanged(nameof(IsBreakersAndSwitchesChecked));
            }
        }

        public bool IsBreakersAndSwitchesNotChecked
        {
            get => _isBreakersAndSwitchesNotChecked;
            set
            {
                // Setting NotChecked to true while Checked is true first clears Checked and raises
                // PropertyChanged for IsBreakersAndSwitchesChecked. Only then does it store true
                // here and raise this property's notification, so listeners see the two
                // notifications in that order.
                RefreshCheckBoxSelection(value, _isBreakersAndSwitchesChecked, nameof(IsBreakersAndSwitchesChecked));
                _isBreakersAndSwitchesNotChecked = value;
                OnPropertyChanged(nameof(IsBreakersAndSwitchesNotChecked));
            }
        }



        /// <summary>
        /// A new instance starts with both fields false, so this pair reads as unanswered until one
        /// side is set.
        /// </summary>
        public bool IsFireBarriersChecked
        {
            get => _isFireBarriersChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isFireBarriersNotChecked, nameof(IsFireBarriersNotChecked));
                _isFireBarriersChecked = value;
                OnPropertyChanged(nameof(IsFireBarriersChecked));
            }
        }

        public bool IsFireBarriersNotChecked
        {
            get => _isFireBarriersNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isFireBarriersChecked, nameof(IsFireBarriersChecked));
                _isFireBarriersNotChecked = value;
                OnPropertyChanged(nameof(IsFireBarriersNotChecked));
            }
        }



        /// <summary>
        /// A second true write of the same value still raises PropertyChanged but clears nothing,
        /// because the partner is already false.
        /// </summary>
        public bool IsBuildingSystemChecked
        {
            get => _isBuildingSystemChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isBuildingSystemNotChecked, nameof(IsBuildingSystemNotChecked));
                _isBuildingSystemChecked = value;
                OnPropertyChanged(nameof(IsBuildingSystemChecked));
            }
        }

        public bool IsBuildingSystemNotChecked
        {
            get => _isBuildingSystemNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isBuildingSystemChecked, nameof(IsBuildingSystemChecked));
                _isBuildingSystemNotChecked = value;
                OnPropertyChanged(nameof(IsBuildingSystemNotChecked));
            }
        }



        /// <summary>
        /// The name passed to RefreshCheckBoxSelection must be the partner's. If this property's
        /// own name were passed, the reflection call would set this property false and the store
        /// below would then overwrite it, leaving the partner uncleared.
        /// </summary>
        public bool IsCablesLinesAndBusBarsChecked
        {
            get => _isCablesLinesAndBusBarsChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isCablesLinesAndBusBarsNotChecked, nameof(IsCablesLinesAndBusBarsNotChecked));
                _isCablesLinesAndBusBarsChecked = value;
                OnPropertyChanged(nameof(IsCablesLinesAndBusBarsChecked));
            }
        }

        public bool IsCablesLinesAndBusBarsNotChecked
        {
            get => _isCablesLinesAndBusBarsNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isCablesLinesAndBusBarsChecked, nameof(IsCablesLinesAndBusBarsChecked));
                _isCablesLinesAndBusBarsNotChecked = value;
                OnPropertyChanged(nameof(IsCablesLinesAndBusBarsNotChecked));
            }
        }



        /// <summary>
        /// FillData writes true here, which clears a NotChecked answer given earlier.
        /// </summary>
        public bool IsLabelingOfCircuitsAndEquipmentChecked
        {
            get => _isLabelingOfCircuitsAndEquipmentChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isLabelingOfCircuitsAndEquipmentNotChecked, nameof(IsLabelingOfCircuitsAndEquipmentNotChecked));
                _isLabelingOfCircuitsAndEquipmentChecked = value;
                OnPropertyChanged(nameof(IsLabelingOfCircuitsAndEquipmentChecked));
            }
        }

        public bool IsLabelingOfCircuitsAndEquipmentNotChecked
        {
            get => _isLabelingOfCircuitsAndEquipmentNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isLabelingOfCircuitsAndEquipmentChecked, nameof(IsLabelingOfCircuitsAndEquipmentChecked));
                _isLabelingOfCircuitsAndEquipmentNotChecked = value;
                OnPropertyChanged(nameof(IsLabelingOfCircuitsAndEquipmentNotChecked));
            }
        }



        /// <summary>
        /// FillData writes false here. Because a false write clears nothing, any NotChecked value
        /// already set stays, and on a fresh instance both remain false.
        /// </summary>
        public bool IsLabelingOfNAndPEConductorsChecked
        {
            get => _isLabelingOfNAndPEConductorsChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isLabelingOfNAndPEConductorsNotChecked, nameof(IsLabelingOfNAndPEConductorsNotChecked));
                _isLabelingOfNAndPEConductorsChecked = value;
                OnPropertyChanged(nameof(IsLabelingOfNAndPEConductorsChecked));
            }
        }

        public bool IsLabelingOfNAndPEConductorsNotChecked
        {
            get => _isLabelingOfNAndPEConductorsNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isLabelingOfNAndPEConductorsChecked, nameof(IsLabelingOfNAndPEConductorsChecked));
                _isLabelingOfNAndPEConductorsNotChecked = value;
                OnPropertyChanged(nameof(IsLabelingOfNAndPEConductorsNotChecked));
            }
        }



        /// <summary>
        /// FillData does not touch this pair, so it keeps whatever the user chose.
        /// </summary>
        public bool IsProtectionAndMonitoringDevicesChecked
        {
            get => _isProtectionAndMonitoringDevicesChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isProtectionAndMonitoringDevicesNotChecked, nameof(IsProtectionAndMonitoringDevicesNotChecked));
                _isProtectionAndMonitoringDevicesChecked = value;
                OnPropertyChanged(nameof(IsProtectionAndMonitoringDevicesChecked));
            }
        }

        public bool IsProtectionAndMonitoringDevicesNotChecked
        {
            get => _isProtectionAndMonitoringDevicesNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isProtectionAndMonitoringDevicesChecked, nameof(IsProtectionAndMonitoringDevicesChecked));
                _isProtectionAndMonitoringDevicesNotChecked = value;
                OnPropertyChanged(nameof(IsProtectionAndMonitoringDevicesNotChecked));
            }
        }



        public bool IsProtectionAgainstDirectContactChecked
        {
            get => _isProtectionAgainstDirectContactChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isProtectionAgainstDirectContactNotChecked, nameof(IsProtectionAgainstDirectContactNotChecked));
                _isProtectionAgainstDirectContactChecked = value;
                OnPropertyChanged(nameof(IsProtectionAgainstDirectContactChecked));
            }
        }

        public bool IsProtectionAgainstDirectContactNotChecked
        {
            get => _isProtectionAgainstDirectContactNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isProtectionAgainstDirectContactChecked, nameof(IsProtectionAgainstDirectContactChecked));
                _isProtectionAgainstDirectContactNotChecked = value;
                OnPropertyChanged(nameof(IsProtectionAgainstDirectContactNotChecked));
            }
        }



        /// <summary>
        /// FillData writes false here, which leaves the NotChecked answer unchanged.
        /// </summary>
        public bool IsAccessibilityOfEquipmentChecked
        {
            get => _isAccessibilityOfEquipmentChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isAccessibilityOfEquipmentNotChecked, nameof(IsAccessibilityOfEquipmentNotChecked));
                _isAccessibilityOfEquipmentChecked = value;
                OnPropertyChanged(nameof(IsAccessibilityOfEquipmentChecked));
            }
        }

        public bool IsAccessibilityOfEquipmentNotChecked
        {
            get => _isAccessibilityOfEquipmentNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isAccessibilityOfEquipmentChecked, nameof(IsAccessibilityOfEquipmentChecked));
                _isAccessibilityOfEquipmentNotChecked = value;
                OnPropertyChanged(nameof(IsAccessibilityOfEquipmentNotChecked));
            }
        }



        public bool IsMainEquipotentialBondingChecked
        {
            get => _isMainEquipotentialBondingChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isMainEquipotentialBondingNotChecked, nameof(IsMainEquipotentialBondingNotChecked));
                _isMainEquipotentialBondingChecked = value;
                OnPropertyChanged(nameof(IsMainEquipotentialBondingChecked));
            }
        }

        public bool IsMainEquipotentialBondingNotChecked
        {
            get => _isMainEquipotentialBondingNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isMainEquipotentialBondingChecked, nameof(IsMainEquipotentialBondingChecked));
                _isMainEquipotentialBondingNotChecked = value;
                OnPropertyChanged(nameof(IsMainEquipotentialBondingNotChecked));
            }
        }



        /// <summary>
        /// FillData does not set this pair, unlike the main equipotential bonding pair above.
        /// </summary>
        public bool IsAdditionalLocalBondingChecked
        {
            get => _isAdditionalLocalBondingChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isAdditionalLocalBondingNotChecked, nameof(IsAdditionalLocalBondingNotChecked));
                _isAdditionalLocalBondingChecked = value;
                OnPropertyChanged(nameof(IsAdditionalLocalBondingChecked));
            }
        }

        public bool IsAdditionalLocalBondingNotChecked
        {
            get => _isAdditionalLocalBondingNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isAdditionalLocalBondingChecked, nameof(IsAdditionalLocalBondingChecked));
                _isAdditionalLocalBondingNotChecked = value;
                OnPropertyChanged(nameof(IsAdditionalLocalBondingNotChecked));
            }
        }



        /// <summary>
        /// FillData writes false here, so the partner keeps its current value.
        /// </summary>
        public bool IsDocumentationWarningChecked
        {
            get => _isDocumentationWarningChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isDocumentationWarningNotChecked, nameof(IsDocumentationWarningNotChecked));
                _isDocumentationWarningChecked = value;
                OnPropertyChanged(nameof(IsDocumentationWarningChecked));
            }
        }

        public bool IsDocumentationWarningNotChecked
        {
            get => _isDocumentationWarningNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isDocumentationWarningChecked, nameof(IsDocumentationWarningChecked));
                _isDocumentationWarningNotChecked = value;
                OnPropertyChanged(nameof(IsDocumentationWarningNotChecked));
            }
        }

        public string AdditionalVisual1
        {
            get => _additionalVisual1;
            set
            {
                _additionalVisual1 = value;
                OnPropertyChanged(nameof(AdditionalVisual1));
            }
        }

        /// <summary>
        /// Answer for the check named in AdditionalVisual1. The pair logic does not look at that
        /// text.
        /// </summary>
        public bool IsAdditionalVisual1Checked
        {
            get => _isAdditionalVisual1Checked;
            set
            {
                RefreshCheckBoxSelection(value, _isAdditionalVisual1NotChecked, nameof(IsAdditionalVisual1NotChecked));
                _isAdditionalVisual1Checked = value;
                OnPropertyChanged(nameof(IsAdditionalVisual1Checked));
            }
        }

        public bool IsAdditionalVisual1NotChecked
        {
            get => _isAdditionalVisual1NotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isAdditionalVisual1Checked, nameof(IsAdditionalVisual1Checked));
                _isAdditionalVisual1NotChecked = value;
                OnPropertyChanged(nameof(IsAdditionalVisual1NotChecked));
            }
        }

        public string AdditionalVisual2
        {
            get => _additionalVisual2;
            set
            {
                _additionalVisual2 = value;
                OnPropertyChanged(nameof(AdditionalVisual2));
            }
        }

        public bool IsAdditionalVisual2Checked
        {
            get => _isAdditionalVisual2Checked;
            set
            {
                RefreshCheckBoxSelection(value, _isAdditionalVisual2NotChecked, nameof(IsAdditionalVisual2NotChecked));
                _isAdditionalVisual2Checked = value;
                OnPropertyChanged(nameof(IsAdditionalVisual2Checked));
            }
        }

        public bool IsAdditionalVisual2NotChecked
        {
            get => _isAdditionalVisual2NotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isAdditionalVisual2Checked, nameof(IsAdditionalVisual2Checked));
                _isAdditionalVisual2NotChecked = value;
                OnPropertyChanged(nameof(IsAdditionalVisual2NotChecked));
            }
        }



        public bool IsFunctionOfTheFacilityChecked
        {
            get => _isFunctionOfTheFacilityChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isFunctionOfTheFacilityNotChecked, nameof(IsFunctionOfTheFacilityNotChecked));
                _isFunctionOfTheFacilityChecked = value;
                OnPropertyChanged(nameof(IsFunctionOfTheFacilityChecked));
            }
        }

        public bool IsFunctionOfTheFacilityNotChecked
        {
            get => _isFunctionOfTheFacilityNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isFunctionOfTheFacilityChecked, nameof(IsFunctionOfTheFacilityChecked));
                _isFunctionOfTheFacilityNotChecked = value;
                OnPropertyChanged(nameof(IsFunctionOfTheFacilityNotChecked));
            }
        }



        public bool IsFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked
        {
            get => _isFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isFunctionOfTheProtectionSafetyAndMonitoringDevicesNotChecked, nameof(IsFunctionOfTheProtectionSafetyAndMonitoringDevicesNotChecked));
                _isFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked = value;
                OnPropertyChanged(nameof(IsFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked));
            }
        }

        public bool IsFunctionOfTheProtectionSafetyAndMonitoringDevicesNotChecked
        {
            get => _isFunctionOfTheProtectionSafetyAndMonitoringDevicesNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked, nameof(IsFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked));
                _isFunctionOfTheProtectionSafetyAndMonitoringDevicesNotChecked = value;
                OnPropertyChanged(nameof(IsFunctionOfTheProtectionSafetyAndMonitoringDevicesNotChecked));
            }
        }



        /// <summary>
        /// FillData does not set this pair, although it does set the motor rotation pair below.
        /// </summary>
        public bool IsRotationFilesOfTheSocketsChecked
        {
            get => _isRotationFilesOfTheSocketsChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isRotationFilesOfTheSocketsNotChecked, nameof(IsRotationFilesOfTheSocketsNotChecked));
                _isRotationFilesOfTheSocketsChecked = value;
                OnPropertyChanged(nameof(IsRotationFilesOfTheSocketsChecked));
            }
        }

        public bool IsRotationFilesOfTheSocketsNotChecked
        {
            get => _isRotationFilesOfTheSocketsNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isRotationFilesOfTheSocketsChecked, nameof(IsRotationFilesOfTheSocketsChecked));
                _isRotationFilesOfTheSocketsNotChecked = value;
                OnPropertyChanged(nameof(IsRotationFilesOfTheSocketsNotChecked));
            }
        }



        public bool IsRotationOfTheMotorsChecked
        {
            get => _isRotationOfTheMotorsChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isRotationOfTheMotorsNotChecked, nameof(IsRotationOfTheMotorsNotChecked));
                _isRotationOfTheMotorsChecked = value;
                OnPropertyChanged(nameof(IsRotationOfTheMotorsChecked));
            }
        }

        public bool IsRotationOfTheMotorsNotChecked
        {
            get => _isRotationOfTheMotorsNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isRotationOfTheMotorsChecked, nameof(IsRotationOfTheMotorsChecked));
                _isRotationOfTheMotorsNotChecked = value;
                OnPropertyChanged(nameof(IsRotationOfTheMotorsNotChecked));
            }
        }



        public bool IsBuildingSystemsTechnologyChecked
        {
            get => _isBuildingSystemsTechnologyChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isBuildingSystemsTechnologyNotChecked, nameof(IsBuildingSystemsTechnologyNotChecked));
                _isBuildingSystemsTechnologyChecked = value;
                OnPropertyChanged(nameof(IsBuildingSystemsTechnologyChecked));
            }
        }

        public bool IsBuildingSystemsTechnologyNotChecked
        {
            get => _isBuildingSystemsTechnologyNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isBuildingSystemsTechnologyChecked, nameof(IsBuildingSystemsTechnologyChecked));
                _isBuildingSystemsTechnologyNotChecked = value;
                OnPropertyChanged(nameof(IsBuildingSystemsTechnologyNotChecked));
            }
        }

        public string AdditionalTesting
        {
            get => _additionalTesting;
            set
            {
                _additionalTesting = value;
                OnPropertyChanged(nameof(AdditionalTesting));
            }
        }

        public bool IsAdditionalTestingChecked
        {
            get => _isAdditionalTestingChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isAdditionalTestingNotChecked, nameof(IsAdditionalTestingNotChecked));
                _isAdditionalTestingChecked = value;
                OnPropertyChanged(nameof(IsAdditionalTestingChecked));
            }
        }

        public bool IsAdditionalTestingNotChecked
        {
            get => _isAdditionalTestingNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isAdditionalTestingChecked, nameof(IsAdditionalTestingChecked));
                _isAdditionalTestingNotChecked = value;
                OnPropertyChanged(nameof(IsAdditionalTestingNotChecked));
            }
        }

        public string CircuitDistributorNo
        {
            get => _circuitDistributorNo;
            set
            {
                _circuitDistributorNo = value;
                OnPropertyChanged(nameof(CircuitDistributorNo));
            }
        }



        /// <summary>
        /// The setter replaces the collection and raises PropertyChanged, so a bound grid switches
        /// to the new collection. SetRecords makes the same replacement without notifying. Adding
        /// or removing rows in the current collection needs neither, because ObservableCollection
        /// raises its own change events.
        /// </summary>
        public ObservableCollection<LANTELINTestRowWrapper> LantelinRecords
        {
            get => _lantelinRecords;
            set
            {
                _lantelinRecords = value;
                OnPropertyChanged(nameof(LantelinRecords));
            }
        }



        public string EarthResistance
        {
            get => _earthResistance;
            set
            {
                _earthResistance = value;
                OnPropertyChanged(nameof(EarthResistance));
            }
        }

        /// <summary>
        /// A flag with no partner, so false covers both an unticked part and one that was never
        /// set.
        /// </summary>
        public bool IsFoundationEarthChecked
        {
            get => _isFoundationEarthChecked;
            set
            {
                _isFoundationEarthChecked = value;
                OnPropertyChanged(nameof(IsFoundationEarthChecked));
            }
        }

        public bool IsEquipotentialBondingRailChecked
        {
            get => _isEquipotentialBondingRailChecked;
            set
            {
                _isEquipotentialBondingRailChecked = value;
                OnPropertyChanged(nameof(IsEquipotentialBondingRailChecked));
            }
        }

        public bool IsIntermediateWaterMeterChecked
        {
            get => _isIntermediateWaterMeterChecked;
            set
            {
                _isIntermediateWaterMeterChecked = value;
                OnPropertyChanged(nameof(IsIntermediateWaterMeterChecked));
            }
        }

        public bool IsMainWaterPipeChecked
        {
            get => _isMainWaterPipeChecked;
            set
            {
                _isMainWaterPipeChecked = value;
                OnPropertyChanged(nameof(IsMainWaterPipeChecked));
            }
        }

        public bool IsMainProtectiveConductorChecked
        {
            get => _isMainProtectiveConductorChecked;
            set
            {
                _isMainProtectiveConductorChecked = value;
                OnPropertyChanged(nameof(IsMainProtectiveConductorChecked));
            }
        }

        public bool IsGasInnerPipeChecked
        {
            get => _isGasInnerPipeChecked;
            set
            {
                _isGasInnerPipeChecked = value;
                OnPropertyChanged(nameof(IsGasInnerPipeChecked));
            }
        }

        public bool IsHeatingSystemChecked
        {
            get => _isHeatingSystemChecked;
            set
            {
                _isHeatingSystemChecked = value;
                OnPropertyChanged(nameof(IsHeatingSystemChecked));
            }
        }

        public bool IsAirConditioningChecked
        {
            get => _isAirConditioningChecked;
            set
            {
                _isAirConditioningChecked = value;
                OnPropertyChanged(nameof(IsAirConditioningChecked));
            }
        }

        public bool IsLiftSystemChecked
        {
            get => _isLiftSystemChecked;
            set
            {
                _isLiftSystemChecked = value;
                OnPropertyChanged(nameof(IsLiftSystemChecked));
            }
        }

        public bool IsITSystemChecked
        {
            get => _isITSystemChecked;
            set
            {
                _isITSystemChecked = value;
                OnPropertyChanged(nameof(IsITSystemChecked));
            }
        }

        public bool IsTelephoneSystemChecked
        {
            get => _isTelephoneSystemChecked;
            set
            {
                _isTelephoneSystemChecked = value;
                OnPropertyChanged(nameof(IsTelephoneSystemChecked));
            }
        }

        public bool IsLightningProtectionChecked
        {
            get => _isLightningProtectionChecked;
            set
            {
                _isLightningProtectionChecked = value;
                OnPropertyChanged(nameof(IsLightningProtectionChecked));
            }
        }

        public bool IsAntennaSystemChecked
        {
            get => _isAntennaSystemChecked;
            set
            {
                _isAntennaSystemChecked = value;
                OnPropertyChanged(nameof(IsAntennaSystemChecked));
            }
        }

        public bool IsBuildingDesignChecked
        {
            get => _isBuildingDesignChecked;
            set
            {
                _isBuildingDesignChecked = value;
                OnPropertyChanged(nameof(IsBuildingDesignChecked));
            }
        }

        public string AdditionalOption1
        {
            get => _additionalOption1;
            set
            {
                _additionalOption1 = value;
                OnPropertyChanged(nameof(AdditionalOption1));
            }
        }

        public bool IsAdditionalOption1Checked
        {
            get => _isAdditionalOption1Checked;
            set
            {
                _isAdditionalOption1Checked = value;
                OnPropertyChanged(nameof(IsAdditionalOption1Checked));
            }
        }

        public string AdditionalOption2
        {
            get => _additionalOption2;
            set
            {
                _additionalOption2 = value;
                OnPropertyChanged(nameof(AdditionalOption2));
            }
        }

        public bool IsAdditionalOption2Checked
        {
            get => _isAdditionalOption2Checked;
            set
            {
                _isAdditionalOption2Checked = value;
                OnPropertyChanged(nameof(IsAdditionalOption2Checked));
            }
        }



        /// <summary>
        /// FillDataReceivedFromInstrument writes the wrapper's Brand here, and FillData writes a
        /// fixed example, so whichever runs last decides the value.
        /// </summary>
        public string Brand1
        {
            get => _brand1;
            set
            {
                _brand1 = value;
                OnPropertyChanged(nameof(Brand1));
            }
        }

        public string Brand2
        {
            get => _brand2;
            set
            {
                _brand2 = value;
                OnPropertyChanged(nameof(Brand2));
            }
        }

        public string Brand3
        {
            get => _brand3;
            set
            {
                _brand3 = value;
                OnPropertyChanged(nameof(Brand3));
            }
        }

        public string Type1
        {
            get => _type1;
            set
            {
                _type1 = value;
                OnPropertyChanged(nameof(Type1));
            }
        }

        public string Type2
        {
            get => _type2;
            set
            {
                _type2 = value;
                OnPropertyChanged(nameof(Type2));
            }
        }

        public string Type3
        {
            get => _type3;
            set
            {
                _type3 = value;
                OnPropertyChanged(nameof(Type3));
            }
        }

        /// <summary>
        /// A plain string, copied from the wrapper's CalibDate or set by FillData, with no date
        /// parsing.
        /// </summary>
        public string CalibrationDate1
        {
            get => _calibrationDate1;
            set
            {
                _calibrationDate1 = value;
                OnPropertyChanged(nameof(CalibrationDate1));
            }
        }

        public string CalibrationDate2
        {
            get => _calibrationDate2;
            set
            {
                _calibrationDate2 = value;
                OnPropertyChanged(nameof(CalibrationDate2));
            }
        }

        public string CalibrationDate3
        {
            get => _calibrationDate3;
            set
            {
                _calibrationDate3 = value;
                OnPropertyChanged(nameof(CalibrationDate3));
            }
        }

        public string SerialNumber1
        {
            get => _serialNumber1;
            set
            {
                _serialNumber1 = value;
                OnPropertyChanged(nameof(SerialNumber1));
            }
        }

        public string SerialNumber2
        {
            get => _serialNumber2;
            set
            {
                _serialNumber2 = value;
                OnPropertyChanged(nameof(SerialNumber2));
            }
        }

        public string SerialNumber3
        {
            get => _serialNumber3;
            set
            {
                _serialNumber3 = value;
                OnPropertyChanged(nameof(SerialNumber3));
            }
        }



        /// <summary>
        /// FillData writes false to this side, which leaves IsDefecientsNotChecked as it was.
        /// </summary>
        public bool IsDefecientsChecked
        {
            get => _isDefecientsChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isDefecientsNotChecked, nameof(IsDefecientsNotChecked));
                _isDefecientsChecked = value;
                OnPropertyChanged(nameof(IsDefecientsChecked));
            }
        }

        public bool IsDefecientsNotChecked
        {
            get => _isDefecientsNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isDefecientsChecked, nameof(IsDefecientsChecked));
                _isDefecientsNotChecked = value;
                OnPropertyChanged(nameof(IsDefecientsNotChecked));
            }
        }



        /// <summary>
        /// FillData writes true here, which clears IsBadgeIssuedNotChecked if it was set.
        /// </summary>
        public bool IsBadgeIssuedChecked
        {
            get => _isBadgeIssuedChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isBadgeIssuedNotChecked, nameof(IsBadgeIssuedNotChecked));
                _isBadgeIssuedChecked = value;
                OnPropertyChanged(nameof(IsBadgeIssuedChecked));
            }
        }

        public bool IsBadgeIssuedNotChecked
        {
            get => _isBadgeIssuedNotChecked;
            set
            {
                RefreshCheckBoxSelection(value, _isBadgeIssuedChecked, nameof(IsBadgeIssuedChecked));
                _isBadgeIssuedNotChecked = value;
                OnPropertyChanged(nameof(IsBadgeIssuedNotChecked));
            }
        }



        public string NextInspection
        {
            get => _nextInspection;
            set
            {
                _nextInspection = value;
                OnPropertyChanged(nameof(NextInspection));
            }
        }

        /// <summary>
        /// Month and year are separate free-text strings, not a parsed date.
        /// </summary>
        public string Month
        {
            get => _month;
            set
            {
                _month = value;
                OnPropertyChanged(nameof(Month));
            }
        }

        public string Year
        {
            get => _year;
            set
            {
                _year = value;
                OnPropertyChanged(nameof(Year));
            }
        }

        public string Comments
        {
            get => _comments;
            set
            {
                _comments = value;
                OnPropertyChanged(nameof(Comments));
            }
        }

        /// <summary>
        /// FillData writes true here, which clears IsElectricalSystemNotComplies if it was set.
        /// </summary>
        public bool IsElectricalSystemComplies
        {
            get => _isElectricalSystemComplies;
            set
            {
                RefreshCheckBoxSelection(value, _isElectricalSystemNotComplies, nameof(IsElectricalSystemNotComplies));
                _isElectricalSystemComplies = value;
                OnPropertyChanged(nameof(IsElectricalSystemComplies));
            }
        }

        public bool IsElectricalSystemNotComplies
        {
            get => _isElectricalSystemNotComplies;
            set
            {
                RefreshCheckBoxSelection(value, _isElectricalSystemComplies, nameof(IsElectricalSystemComplies));
                _isElectricalSystemNotComplies = value;
                OnPropertyChanged(nameof(IsElectricalSystemNotComplies));
            }
        }



        public string Customer
        {
            get => _customer;
            set
            {
                _customer = value;
                OnPropertyChanged(nameof(Customer));
            }
        }

        public string CustomerPlace
        {
            get => _customerPlace;
            set
            {
                _customerPlace = value;
                OnPropertyChanged(nameof(CustomerPlace));
            }
        }

        public string CustomerDate
        {
            get => _customerDate;
            set
            {
                _customerDate = value;
                OnPropertyChanged(nameof(CustomerDate));
            }
        }

        /// <summary>
        /// Holds either the default pack URI or the file path chosen in SelectCustomerSignature.
        /// </summary>
        public string CustomerSignature
        {
            get => _customerSignature;
            set
            {
                _customerSignature = value;
                OnPropertyChanged(nameof(CustomerSignature));
            }
        }

        public string Examiner2
        {
            get => _examiner2;
            set
            {
                _examiner2 = value;
                OnPropertyChanged(nameof(Examiner2));
            }
        }

        public string ExaminerPlace
        {
            get => _examinerPlace;
            set
            {
                _examinerPlace = value;
                OnPropertyChanged(nameof(ExaminerPlace));
            }
        }

        public string ExaminerDate
        {
            get => _examinerDate;
            set
            {
                _examinerDate = value;
                OnPropertyChanged(nameof(ExaminerDate));
            }
        }

        public string ExaminerSignature
        {
            get => _examinerSignature;
            set
            {
                _examinerSignature = value;
                OnPropertyChanged(nameof(ExaminerSignature));
            }
        }

        #endregion

        #region Commands

        private DelegateCommand _fillDataCommand;
        /// <summary>
        /// Created on first read and cached in the field, so every binding shares one instance. Its
        /// can-execute delegate calls CanFillData, which always returns true, so the command stays
        /// enabled.
        /// </summary>
        public DelegateCommand FillDataCommand
        {
            get
            {
                if (_fillDataCommand == null)
                    _fillDataCommand = new DelegateCommand(parameter => FillData(parameter), o => CanFillData());
                return _fillDataCommand;
            }
        }

        private DelegateCommand _selectFolderToSave;
        /// <summary>
        /// Same lazy pattern, with a constant true can-execute.
        /// </summary>
        public DelegateCommand SelectFolderToSave
        {
            get
            {
                if (_selectFolderToSave == null)
                    _selectFolderToSave = new DelegateCommand(o => SelectFolder(o), o => true);
                return _selectFolderToSave;
            }
        }

        /// <summary>
        /// Asks for a target path with a save dialog, then runs three steps in order. SaveJson
        /// writes the JSON copy, ExcelFileCreatorTest.CreateFile writes the workbook for this
        /// object to the chosen path, and the shell opens that path. There is no catch here, so an
        /// exception in one step stops the later ones, and on cancel none of them run.
        /// </summary>
        private void SelectFolder(object o)
        {
            // A SaveFileDialog returns a full file path, including the name, and that path is used
            // unchanged below.
            SaveFileDialog folderBrowser = new SaveFileDialog();
            folderBrowser.Title = "Choose Location For Saving File";

            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;
            DateTime theDate = DateTime.Now;
            // Local time, with day, month, four-digit year, 24-hour hour, minute and second joined
            // by underscores. A save at 14:05:09 produces a default name ending in _14_05_09.xlsx,
            // so two saves in different seconds get different default names.
            string dateString = theDate.ToString("_dd_MM_yyyy_HH_mm_ss");
            // The filter shows existing files of every type. The .xlsx extension comes from the
            // default name set below.
            folderBrowser.Filter = "All Files (*.*)|*.*";
            folderBrowser.FileName = "Certificate" + dateString + ".xlsx";
            // Personal resolves to the current user's documents folder.
            folderBrowser.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            result = folderBrowser.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Runs before the workbook is created, so the JSON file is rewritten even if
                // CreateFile then fails.
                SaveJson();
                // Receives this view model itself and the path taken from the dialog.
                ExcelFileCreatorTest.CreateFile(this,folderBrowser.FileName);
                // This runs only after the file has been written. Only the shell opens a file path
                // with the program registered for its extension, so UseShellExecute must be set.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(folderBrowser.FileName) { UseShellExecute = true }); // Open with a process
            }
        }

        private DelegateCommand _selectLogoCommand;
        public DelegateCommand SelectLogoCommand
        {
            get
            {
                if (_selectLogoCommand == null)
                    _selectLogoCommand = new DelegateCommand(o => SelectLogo(o), o => true);
                return _selectLogoCommand;
            }
        }

        /// <summary>
        /// Lets the user pick an image for the logo. Only an OK result changes Logo, and it then
        /// holds the selected file's full path instead of a pack URI.
        /// </summary>
        private void SelectLogo(object o)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Choose Logo";
            // Entries are description|pattern pairs, and the first one, listing the image types
            // together, is selected by default. The .jfif pattern appears only in the JPEG entry,
            // so such files show up only when that entry is picked.
            openFileDialog.Filter = "All Images Files (*.png;*.jpeg;*.gif;*.jpg;*.bmp;*.tiff;*.tif)|*.png;*.jpeg;*.gif;*.jpg;*.bmp;*.tiff;*.tif|" +
                "PNG Portable Network Graphics (*.png)|*.png|" +
                "JPEG File Interchange Format (*.jpg *.jpeg *jfif)|*.jpg;*.jpeg;*.jfif|" +
                "BMP Windows Bitmap (*.bmp)|*.bmp|" +
                "TIF Tagged Imaged File Format (*.tif *.tiff)|*.tif;*.tiff|" +
                "GIF Graphics Interchange Format (*.gif)|*.gif";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Logo = openFileDialog.FileName;
            }
        }

        private DelegateCommand _selectCustomerSignatureCommand;
        public DelegateCommand SelectCustomerSignatureCommand
        {
            get
            {
                if (_selectCustomerSignatureCommand == null)
                    _selectCustomerSignatureCommand = new DelegateCommand(o => SelectCustomerSignature(o), o => true);
                return _selectCustomerSignatureCommand;
            }
        }

        /// <summary>
        /// Same dialog as SelectLogo with a different title. On OK the chosen path goes to
        /// CustomerSignature.
        /// </summary>
        private void SelectCustomerSignature(object o)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Choose Customer Signature";
            openFileDialog.Filter = "All Images Files (*.png;*.jpeg;*.gif;*.jpg;*.bmp;*.tiff;*.tif)|*.png;*.jpeg;*.gif;*.jpg;*.bmp;*.tiff;*.tif|" +
                "PNG Portable Network Graphics (*.png)|*.png|" +
                "JPEG File Interchange Format (*.jpg *.jpeg *jfif)|*.jpg;*.jpeg;*.jfif|" +
                "BMP Windows Bitmap (*.bmp)|*.bmp|" +
                "TIF Tagged Imaged File Format (*.tif *.tiff)|*.tif;*.tiff|" +
                "GIF Graphics Interchange Format (*.gif)|*.gif";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CustomerSignature = openFileDialog.FileName;
            }
        }

        private DelegateCommand _selectExaminerSignatureCommand;
        public DelegateCommand SelectExaminerSignatureCommand
        {
            get
            {
                if (_selectExaminerSignatureCommand == null)
                    _selectExaminerSignatureCommand = new DelegateCommand(o => SelectExaminerSignature(o), o => true);
                return _selectExaminerSignatureCommand;
            }
        }

        /// <summary>
        /// Same dialog again. On OK the chosen path goes to ExaminerSignature.
        /// </summary>
        private void SelectExaminerSignature(object o)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Choose Examiner Signatures";
            openFileDialog.Filter = "All Images Files (*.png;*.jpeg;*.gif;*.jpg;*.bmp;*.tiff;*.tif)|*.png;*.jpeg;*.gif;*.jpg;*.bmp;*.tiff;*.tif|" +
                "PNG Portable Network Graphics (*.png)|*.png|" +
                "JPEG File Interchange Format (*.jpg *.jpeg *jfif)|*.jpg;*.jpeg;*.jfif|" +
                "BMP Windows Bitmap (*.bmp)|*.bmp|" +
                "TIF Tagged Imaged File Format (*.tif *.tiff)|*.tif;*.tiff|" +
                "GIF Graphics Interchange Format (*.gif)|*.gif";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ExaminerSignature = openFileDialog.FileName;
            }
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Copies measured values from the constructor's wrapper into the bound properties, each
        /// through its setter so the view updates. It overwrites earth resistance, both voltages,
        /// frequency and instrument slot 1. It only ever turns the network type flag on, never off.
        /// With no wrapper it returns without changes.
        /// </summary>
        public void FillDataReceivedFromInstrument() 
        {
            if (_certWrapper != null)
            {
                EarthResistance = _certWrapper.EarthResistance;
                MainsVoltage1 = _certWrapper.VoltageLN;
                MainsVoltage2 = _certWrapper.VoltageLL;
                MainsFrequency = _certWrapper.Freq;
                Brand1 = _certWrapper.Brand;
                Type1 = _certWrapper.Type;
                CalibrationDate1 = _certWrapper.CalibDate;
                SerialNumber1 = _certWrapper.Serial;

                // An exact, case-sensitive string comparison. "TN/TT" sets IsTNCSChecked, while
                // any other value, including null or "tn/tt", leaves every network type flag as it
                // was.
                if(_certWrapper.System == "TN/TT")
                {
                    IsTNCSChecked = true;
                }
            }
        }
        /// <summary>
        /// Fills the page with a fixed set of example values after an image file dialog is
        /// confirmed, and cancelling leaves every property unchanged. Each value goes through its
        /// setter, so pair clearing and PropertyChanged happen just as they do for user edits.
        /// </summary>
        private void FillData(object parameter) 
        {
            // Create OpenFileDialog 
            OpenFileDialog dlg = new OpenFileDialog();


            // Set filter for file extension 
            dlg.Title = "Select Logo";
            dlg.Filter = "All Images Files (*.png;*.jpeg;*.gif;*.jpg;*.bmp;*.tiff;*.tif)|*.png;*.jpeg;*.gif;*.jpg;*.bmp;*.tiff;*.tif|" +
                "PNG Portable Network Graphics (*.png)|*.png|" +
                "JPEG File Interchange Format (*.jpg *.jpeg *jfif)|*.jpg;*.jpeg;*.jfif|" +
                "BMP Windows Bitmap (*.bmp)|*.bmp|" +
                "TIF Tagged Imaged File Format (*.tif *.tiff)|*.tif;*.tiff|" +
                "GIF Graphics Interchange Format (*.gif)|*.gif";
                

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // These pack URIs point into the application resources and replace any logo or
                // signatures chosen earlier.
                Logo = "pack://application:,,,/Images/logo.gif";
                CustomerSignature = "pack://application:,,,/Images/Signature1.png";
                ExaminerSignature = "pack://application:,,,/Images/Signature2.png";

                Nr = "00107145";
                CustomerNo = "9001";
                OrderNo = "95513-23583";
                Client = "Company ABC, Sample Street 1, 12345 Sampletown, Germany";
                Contractor = "Electric Power Testing Inc, Example Road 2, 12345 Sampletown, Germany";
                Facility = "Building A";
                Examiner = "Alex Sample";

                // Only these two header flags are set. The others keep their current values,
                // because these setters never clear siblings.
                IsDIN_VDE_0100_600_Checked = true;
                IsNewFacilityChecked = true;

                DistributionSystemOperator = "TenneT";

                // Each true write clears the matching NotChecked field through
                // RefreshCheckBoxSelection.
                IsSelectionOfEquipmentChecked = true;
                IsBreakersAndSwitchesChecked = true;
                IsFireBarriersChecked = true;
                IsBuildingSystemChecked = true;
                IsCablesLinesAndBusBarsChecked = true;
                IsLabelingOfCircuitsAndEquipmentChecked = true;
                // A false write clears nothing, so this pair keeps its NotChecked value, and on a
                // new instance both stay false.
                IsLabelingOfNAndPEConductorsChecked = false;
                IsProtectionAgainstDirectContactChecked = true;
                IsMainEquipotentialBondingChecked = true;
                IsFunctionOfTheFacilityChecked = true;
                IsFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked = true;
                IsRotationOfTheMotorsChecked = true;
                IsBuildingSystemsTechnologyChecked = true;


                // These parts have no partner, so each write sets only its own flag. The
                // intermediate water meter and lift system flags are left as they were.
                IsFoundationEarthChecked = true;
                IsEquipotentialBondingRailChecked = true;
                IsMainWaterPipeChecked = true;
                IsMainProtectiveConductorChecked = true;
                IsGasInnerPipeChecked = true;
                IsHeatingSystemChecked = true;
                IsAirConditioningChecked = true;
                IsITSystemChecked = true;
                IsTelephoneSystemChecked = true;
                IsLightningProtectionChecked = true;
                IsAntennaSystemChecked = true;
                IsBuildingDesignChecked = true;
                // These two sit among the part flags but are applied-test pairs. Their false
                // writes leave the NotChecked partners unchanged.
                IsAccessibilityOfEquipmentChecked = false;
                IsDocumentationWarningChecked = false;

                // Only instrument slot 1 is filled, the same slot FillDataReceivedFromInstrument
                // writes, so a later call of that method overwrites these values.
                Brand1 = "PELSARIX";
                Type1 = "TV 455";

                CalibrationDate1 = "20.10.2022";
                SerialNumber1 = "1234567";

                // The false here leaves IsDefecientsNotChecked as it was, while the true writes
                // below clear IsBadgeIssuedNotChecked and IsElectricalSystemNotComplies.
                IsDefecientsChecked = false;
                IsBadgeIssuedChecked = true;
                Month = "April";
                Year = "2027";
                Comments = "No deficiencies found. Check labeling of N and PE conductor.";
                IsElectricalSystemComplies = true;

                Customer = "Chris Example";
                Examiner2 = "Alex Sample";

                CustomerPlace = "Sampletown";
                CustomerDate = "25.4.2023";

                ExaminerPlace = "Sampletown";
                ExaminerDate = "25.4.2023";

                _isDataFilled = true;
            }

        }
        /// <summary>
        /// A constant true, so FillDataCommand is always enabled.
        /// </summary>
        private bool CanFillData() { return true; }

        /// <summary>
        /// Writes the whole view model to one fixed JSON file and replaces the previous contents on
        /// each call, so that location holds only the most recently saved certificate. Newtonsoft
        /// serializes the public readable properties, including the LantelinRecords rows.
        /// </summary>
        private void SaveJson()
        {
            // CommonApplicationData is a machine-wide folder shared by all users, not a folder in
            // the current user's profile.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var serializer = new JsonSerializer();
            // Affects only DateTime values met during serialization. The certificate's own date
            // fields are strings and are written as plain text.
            serializer.Converters.Add(new JavaScriptDateTimeConverter());
            // Null properties are written as JSON null rather than left out, so unset text fields
            // still appear as keys.
            serializer.NullValueHandling = NullValueHandling.Include;
            // Built by string concatenation with a backslash separator.
            string myfolder = folder + @"\AdvancedPelsaRix\";
            // The folder is created when it is missing, so the first save lands.
            Directory.CreateDirectory(myfolder);
            // The using block flushes and closes the file even if Serialize throws, so the handle
            // is not left open.
            using (StreamWriter sw = new StreamWriter(Path.Combine(myfolder, "certificate.json")))
            {
                serializer.Serialize(sw, this);
            }
        }


        private bool CanOpenExcel() { return true; }
        /// <summary>
        /// Keeps the two halves of a yes/no pair from both being true. It acts only when the new
        /// value is true and the partner's field is also true. It then sets the property named by
        /// propertyToBeChangedName to false through reflection, which runs that property's setter
        /// and raises its PropertyChanged. Every other combination does nothing.
        /// </summary>
        private void RefreshCheckBoxSelection(bool newPropertyValue, bool oppositeProperty, string propertyToBeChangedName)
        {
            if (newPropertyValue)
            {
                if (oppositeProperty)
                {
                    // GetProperty looks up a public instance property by exact name, and every
                    // caller here passes nameof of a property in this class, so the lookup finds
                    // it. The partner setter's own call back into this method receives false and
                    // returns, which ends the chain after one step.
                    GetType().GetProperty(propertyToBeChangedName).SetValue(this, false);
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Replaces the row collection without raising PropertyChanged, unlike the LantelinRecords
        /// setter. A view already bound keeps showing the previous collection until LantelinRecords is
        /// notified. The passed collection is stored itself, not copied, so later edits by the
        /// caller show up here.
        /// </summary>
        public void SetRecords(ObservableCollection<LANTELINTestRowWrapper> lantelinRecord) 
        {
            _lantelinRecords = lantelinRecord;
        }
        #endregion
    }
}
