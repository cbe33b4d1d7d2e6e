/*
 * Runs the main window. It finds a serial adapter, connects to the instrument, downloads its
 * stored test records into a bindable list, and starts the certificate and CSV export flows from
 * those rows. Construction scans the ports and, through FindAndInitPortForLANTELIN, picks the
 * first adapter candidate, rebuilds the parser for that adapter type and briefly opens the port to
 * read the record count and model. The download command then runs getInfo and getAllRecords on
 * worker threads. Each of them opens the port by SelectedCOMPort, works through the shared
 * LantelinCommunication singleton and lantelin_parse, and closes the port again. Status gates the
 * open, refresh and download commands, and the firmware fields read by getInfo feed the
 * certificate's instrument data.
 */
using PelviRen.Certificate;
using PelviRen.Communication;
using PelviRen.Comport;
using PelviRen.Csv;
using PelviRen.Formating;
using PelviRen.Json;
using PelviRen.Models;
using PelviRen.Models.DemoSimpleModel;
using PelviRen.Properties.ResourceExcelTemplate;
using PelviRen.RecordTypes;
using PelviRen.Startup.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using static PelviRen.UI.Prototype.MainPageViewModel;

namespace PelviRen.UI.Prototype
{
    public class MainPageViewModel : INotifyPropertyChanged
    {
        private BackgroundWorker main_worker = null;
        /// <summary>
        /// Raw test models from the last download, rebuilt by getAllRecords. FillModels wraps them
        /// for the grid, and ExportToCsv writes them as they stand.
        /// </summary>
        private ObservableCollection<LANTELIN_TestModel> Models = null;
        // Json Parsing class for LANTELIN observations
        private LANTELIN_Parse lantelin_parse;
        /// <summary>
        /// IS_CY and IS_FTDI are reset and then set by FindAndInitPortForLANTELIN. IS_CY is passed to
        /// LANTELIN_Parse, so the parser must be rebuilt whenever it changes.
        /// </summary>
        private bool IS_CY = false;
        private bool IS_FTDI = false;
        /// <summary>
        /// Model code read by SetModel on connect; GetDeviceName turns it into the shown device
        /// name, brand and type.
        /// </summary>
        private uint model;
        /// <summary>
        /// Firmware version as an integer, read by getInfo. The values 0 and 0xFFFF skip the
        /// further info reads. The certificate shows it divided by 100, so 121 becomes "1.21".
        /// </summary>
        private ushort fwVersion;
        private char fwSpecialVersion;
        /// <summary>
        /// Language byte read by getInfo. The certificate casts it to Language, so 0 shows English
        /// and 1 shows Deutsch.
        /// </summary>
        private byte fwLanguage;
        private CsvLog _csv;

        private string COM_PORT = "";
        public string SoftwareName
        {
            get { return softwarename; }
            set
            {
                if (softwarename != value)
                {
                    softwarename = value;
                    OnPropertyChanged("SoftwareName");
                }
            }
        }

        /// <summary>
        /// Initialised from the resource under the current culture. SetLanguage reassigns it after
        /// switching the resource culture.
        /// </summary>
        private string softwarename = ResourcesExcelTemplate.LabelSoftwareName;
        private Language _selectedLanguage;

        private LANTELINTestCertWrapper _certificateWrapper;
        int _numOfRecords;

        string _model = "";
        string _brand = "";
        string _deviceName = "";
        string _serial = "";
        string _calibDate = "";
        bool _isLoading = false;
        bool _isAllChecked = true;
        double _progressValue = 0;
        string _transferInfo = "";

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        //Contructor
        public MainPageViewModel()
        {
            // Built before RefreshPorts so a parser exists even when no adapter is found.
            // FindAndInitPortForLANTELIN replaces it once the adapter type is known.
            lantelin_parse = new LANTELIN_Parse(IS_CY);

            // Scanning here means a connected instrument is opened and queried during
            // construction, and that path can show message boxes.
            RefreshPorts(null);
            FillLanguageCollection();
        }

        private ObservableCollection<string> _languageCollection { get; set; }

        public ObservableCollection<string> LanguageCollection
        {
            get
            {
                return _languageCollection;
            }

            set
            {
                if (_languageCollection != value)
                {
                    _languageCollection = value;
                    OnPropertyChanged("LanguageCollection");
                }
            }
        }

        private void FillLanguageCollection()
        {
            // The two names mirror the first two Language members in order; the remaining members
            // have no entry here.
            LanguageCollection = new ObservableCollection<string>() { "English", "Deutsch" };
        }

        public Language SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                if (_selectedLanguage != value)
                {
                    _selectedLanguage = value;
                    // SetLanguage runs before SelectedLanguage notifies, so SoftwareName already
                    // holds the translated label by then.
                    SetLanguage();
                    OnPropertyChanged("SelectedLanguage");
                }
            }
        }

        private void SetLanguage()
        {
            string language = "";
            // Any member other than English and Deutsch leaves language empty. CultureInfo("") is
            // the invariant culture, so the resources fall back to their neutral strings.
            switch (_selectedLanguage)
            {
                case Language.English:
                    language = "en-US";
                    break;
                case Language.Deutsch:
                    language = "de-DE";
                    break;
                default:
                    break;
            }
            ResourcesExcelTemplate.Culture = new CultureInfo(language);
            SoftwareName = ResourcesExcelTemplate.LabelSoftwareName;
        }

        /// <summary>
        /// Declaration order fixes the values, English = 0 through LNGIDX_I = 6. CreateCertificate
        /// casts fwLanguage to this enum, and a byte outside 0 to 6 prints as its number.
        /// </summary>
        public enum Language
        {
            English,
            Deutsch,
            LNGIDX_F,
            LNGIDX_E,
            LNGIDX_NL,
            LNGIDX_P,
            LNGIDX_I
        }

        /// <summary>
        /// Clears both flags first so a rescan never keeps a stale adapter type. The IS_CY search
        /// wins when both searches find ports. The first candidate of the winning list is selected,
        /// together with that adapter's baud rate.
        /// </summary>
        private void FindAndInitPortForLANTELIN()
        {
            IS_CY = false;
            IS_FTDI = false;
            PortFinder pf = new PortFinder("Cypress");
            List<string> candidates = pf.GetPortCandidates();

            PortFinder pf2 = new PortFinder("Ftdi");
            List<string> candidates2 = pf2.GetPortCandidates();

            if (candidates.Count > 0)
            {
                IS_CY = true;
                SelectedCOMPort = candidates.First();
                int baudrate = 100000;
                // BaudRate is display text with two leading spaces; the numeric rate goes to the
                // communication singleton.
                BaudRate = "  " + baudrate.ToString();
                LantelinCommunication.Instance.SetBaudRate(baudrate);
            }
            else if (candidates2.Count > 0)
            {
                IS_FTDI = true;
                SelectedCOMPort = candidates2.First();
                int baudrate = 115200;
                BaudRate = "  " + baudrate.ToString();
                LantelinCommunication.Instance.SetBaudRate(baudrate);
            }

            if (IS_CY || IS_FTDI)
            {
                // Rebuilt here because the parser takes IS_CY only at construction.
                lantelin_parse = new LANTELIN_Parse(IS_CY);
                // OpenPort reads the record count and model and leaves Status as Connected unless
                // opening fails. The port is then closed, and later reads reopen it through
                // SelectedCOMPort.
                OpenPort(null);
                LantelinCommunication.Instance.closePort();  
            }
            else
            {
                // With no candidate, Status goes back to ReadyToConnect, which keeps the refresh
                // command available for another scan.
                Status = ConnectionStatus.ReadyToConnect;
            }


        }

        //properties
        public int NumOfRecords
        {
            get { return _numOfRecords; }
            set
            {
                _numOfRecords = value;
                OnPropertyChanged("NumOfRecords");
            }
        }


        public string Model
        {
            get { return _model; }
            set
            {
                _model = value;
                OnPropertyChanged("Model");
            }
        }


        public string Brand
        {
            get { return _brand; }
            set
            {
                _brand = value;
                OnPropertyChanged("Brand");
            }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                _deviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }

        public string Serial
        {
            get { return _serial; }

            set
            {
                _serial = value;
                OnPropertyChanged("Serial");
            }
        }

        public string CalibDate
        {
            get { return _calibDate; }

            set
            {
                _calibDate = value;
                OnPropertyChanged("CalibDate");
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }

        public double ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public string TransferInfo
        {
            get { return _transferInfo; }
            set
            {
                _transferInfo = value;
                OnPropertyChanged("TransferInfo");
            }
        }

        public bool IsAllChecked
        {
            get { return _isAllChecked; }
            set
            {
                _isAllChecked = value;
                // Pushes the header check box state onto every loaded row. With no records yet,
                // only the flag is stored.
                if (_lantelinRecords != null)
                    foreach (LANTELINTestWrapper lantelin in _lantelinRecords)
                        lantelin.IsChecked = _isAllChecked;
                OnPropertyChanged("IsAllChecked");
            }
        }

        #region Commands
        /// <summary>
        /// Display names carry the user-facing text. Values start at 1, so
        /// default(ConnectionStatus) is not a member and the field initialiser supplies the first
        /// state.
        /// </summary>
        public enum ConnectionStatus
        {
            [Display(Name = "Connected")]
            Connected = 1,

            [Display(Name = "Ready To Connect...")]
            ReadyToConnect = 2,

            [Display(Name = "Transfer in progress...")]
            TransferInProgress = 3
        }

        private DelegateCommand openPortCommand;
        public DelegateCommand OpenPortCommand
        {
            get
            {
                if (openPortCommand == null)
                {
                    // Created on first access and cached, so the view always binds to the same
                    // command instance. The same pattern is used for every command below.
                    openPortCommand = new DelegateCommand(o => { OpenPort(o); }, o => CanOpenPort());
                }
                return openPortCommand;
            }
        }

        /// <summary>
        /// Status becomes Connected before the open attempt and stays so unless opening fails. A
        /// count of 0 or above 1000 is reported as no records and returns before SetModel, so
        /// Brand, Model and DeviceName keep their earlier values.
        /// </summary>
        private void OpenPort(object o)
        {
            Status = ConnectionStatus.Connected;

            // An already open port is reused rather than opened again.
            bool open = LantelinCommunication.Instance.IsPortOpen();

            if (open == false)
            {
                open = LantelinCommunication.Instance.openPort(SelectedCOMPort);
            }
            
            if (open)
            {
                Status = ConnectionStatus.Connected;

                // The record count bounds the download loop in getAllRecords and sets the size of
                // each progress step.
                NumOfRecords = this.lantelin_parse.getNumOfRec();

                if (NumOfRecords == 0 || NumOfRecords > 1000)
                {
                    System.Windows.MessageBox.Show("No Records to read", "Info", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }

                SetModel();
            }
            else
            {
                Status = ConnectionStatus.ReadyToConnect;
                System.Windows.MessageBox.Show("Error opening serial port!");
            }

            return;
        }
        /// <summary>
        /// Blocks a second open while Connected and requires a chosen port.
        /// </summary>
        private bool CanOpenPort()
        {
            if (_status == ConnectionStatus.Connected)
                return false;
            if (string.IsNullOrEmpty(_selectedCOMPort))
                return false;
            return true;
        }

        private DelegateCommand closePortCommand;
        public DelegateCommand ClosePortCommand
        {
            get
            {
                if (closePortCommand == null)
                {
                    closePortCommand = new DelegateCommand(o => { ClosePort(o); }, o => CanClosePort());
                }
                return closePortCommand;
            }
        }

        /// <summary>
        /// Status is reset before the port is checked, so the refresh command becomes available
        /// even if the port still reports open.
        /// </summary>
        private void ClosePort(object o)
        {
            LantelinCommunication.Instance.closePort();
            Status = ConnectionStatus.ReadyToConnect;

            if (!LantelinCommunication.Instance.IsPortOpen())
            {
                // Array.Clear nulls the entries in place and keeps the array length. With
                // SelectedCOMPort null, CanOpenPort stays false until a rescan selects a port.
                Array.Clear(COMPorts, 0, COMPorts.Length);
                SelectedCOMPort = null;
            }
            // When we close the port, the RefreshPorts button will be available again!
            // Therefore it is necessary to immediately update the status of this button.
            // This is done with RequerySuggested...it doesnt work unless we write the following code here!!!

            CommandManager.InvalidateRequerySuggested();
        }
        /// <summary>
        /// Closing is allowed whatever Status holds.
        /// </summary>
        private bool CanClosePort()
        {
            return true;
        }

        private DelegateCommand clearCommand;
        public DelegateCommand ClearCommand
        {
            get
            {
                if (clearCommand == null)
                {
                    clearCommand = new DelegateCommand(o => { ClearResults(o); }, o => CanClearResults());
                }
                return clearCommand;
            }
        }
        private void ClearResults(object o)
        {
            // A fresh empty collection replaces the old one so the grid rebinds; Models keeps the
            // last download.
            LANTELINRecords = new ObservableCollection<LANTELINTestWrapper>();
        }
        private bool CanClearResults()
        {
            if (_lantelinRecords == null || _lantelinRecords.Count == 0)
                return false;
            return true;
        }


        private DelegateCommand refreshCOMPortsCommand;
        public DelegateCommand RefreshCOMPortsCommand
        {
            get
            {
                if (refreshCOMPortsCommand == null)
                {
                    refreshCOMPortsCommand = new DelegateCommand(o => { RefreshPorts(o); }, o => CanRefreshPorts());
                }
                return refreshCOMPortsCommand;
            }
        }
        /// <summary>
        /// Every rescan also runs adapter detection, so a refresh can reconnect and read the
        /// instrument.
        /// </summary>
        private void RefreshPorts(object o)
        {
            COMPorts = LantelinCommunication.scanPorts();

            FindAndInitPortForLANTELIN();
        }
        private bool CanRefreshPorts()
        {
            // Scanning is allowed only in ReadyToConnect.
            if (_status == ConnectionStatus.Connected || _status == ConnectionStatus.TransferInProgress)
                return false;
            return true;
        }


        private DelegateCommand createCertificateCommand;
        public DelegateCommand CreateCertificateCommand
        {
            get
            {
                if (createCertificateCommand == null)
                {
                    createCertificateCommand = new DelegateCommand(o => { CreateCertificate(o); }, o => CanCreateCertificate());
                }
                return createCertificateCommand;
            }
        }
        /// <summary>
        /// Takes only rows that are both checked and enabled, so a checked but disabled row is left
        /// out of the certificate.
        /// </summary>
        private void CreateCertificate(object o)
        {
            CertificatePage cp = new CertificatePage();
            ObservableCollection<LANTELIN_TestModel> certModels = new ObservableCollection<LANTELIN_TestModel>();
            foreach (LANTELINTestWrapper lantelin in LANTELINRecords)
            {
                if (lantelin.IsChecked && lantelin.IsEnabled)
                    certModels.Add(lantelin.GetModel());
            }
            // Instrument data comes from the fields filled on connect and by getInfo. The language
            // byte is cast to Language, and the firmware is shown with two decimals, so fwVersion
            // 121 gives "1.21".
            LANTELIN_InstrumentInfoModel instrument = new LANTELIN_InstrumentInfoModel()
            {
                CalibrationDate = this.CalibDate,
                InstrumentSerialNumber = this.Serial,
                InstrumentBrand = this.Brand,
                InstrumentType = this.Model,
                DeviceName = this.DeviceName,
                InstrumentLanguage = ((Language)fwLanguage).ToString(),
                InstrumentFirmwareVersion = (fwVersion / 100f).ToString("F2")
            };

            // Kept in a field. Its resultRows also feed a restored view model.
            _certificateWrapper = new LANTELINTestCertWrapper(certModels, instrument);

            // The certificate.json that the certificate page's Save wrote under the common
            // application data folder restores the previous certificate settings. Without it, a
            // fresh view model is built from the wrapper.
            string certificateJsonFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\AdvancedPelsaRix\certificate.json";

            CertificatePageViewModel vm = null;
            if (File.Exists(certificateJsonFile))
            {
                using (StreamReader file = File.OpenText(certificateJsonFile))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    // Lets Json.NET build the view model through a non-public parameterless
                    // constructor.
                    serializer.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
                    vm = (CertificatePageViewModel)serializer.Deserialize(file, typeof(CertificatePageViewModel));
                }
            }
            if (vm != null)
            {
                // The restored settings keep their saved values, but the rows always come from the
                // current selection.
                vm.SetRecords(new ObservableCollection<LANTELINTestRowWrapper>(_certificateWrapper.resultRows));

                // A stored image path that no longer exists falls back to the image packed in the
                // application resources; the same check follows for both signatures.
                if (!File.Exists(vm.Logo))
                    vm.Logo = @"pack://application:,,,/Images/Logo.png";
                if (!File.Exists(vm.CustomerSignature))
                    vm.CustomerSignature = @"pack://application:,,,/Images/default_signature1.png";
                if (!File.Exists(vm.ExaminerSignature))
                    vm.ExaminerSignature = @"pack://application:,,,/Images/default_signature2.png";
                cp.DataContext = vm;
            }
            else
            {
                vm = new CertificatePageViewModel(_certificateWrapper);
                cp.DataContext = vm;
            }

            // Runs for both the restored and the new view model, after DataContext is set.
            vm.FillDataReceivedFromInstrument();

            // Modal: returns only after the certificate window closes.
            cp.ShowDialog();
        }
        private bool CanCreateCertificate()
        {
            // If we are in process of transfering records or there are no records
            if (_lantelinRecords == null || _lantelinRecords.Count == 0
                || !LANTELINRecords.Any(o => o.IsChecked == true))
                return false;

            return true;
        }


        private DelegateCommand downloadMeasurementsCommand;
        public DelegateCommand DownloadMeasurementsCommand
        {
            get
            {
                if (downloadMeasurementsCommand == null)
                {
                    downloadMeasurementsCommand = new DelegateCommand(o => { DownloadMeasurementsAsync(o); }, o => CanDownloadMeasurements());
                }
                return downloadMeasurementsCommand;
            }
        }
        /// <summary>
        /// async void so the command lambda can start it. Each await resumes on the UI thread, so
        /// FillModels and the property setters after the awaits run there.
        /// </summary>
        private async void DownloadMeasurementsAsync(object o)
        {
            // Reset the dataGrid from previous results 
            bool sucessfulSetup = false;

            if (_lantelinRecords != null && _lantelinRecords.Count > 0)
                LANTELINRecords.Clear();

            IsLoading = true;
            // TransferInProgress disables both download and refresh for the length of the
            // transfer.
            Status = ConnectionStatus.TransferInProgress;
            // Created on the UI thread, so reports from the worker threads update ProgressValue on
            // the UI thread.
            IProgress<double> progress = new Progress<double>(x => { ProgressValue = x; });

            TransferInfo = "Getting info...";

            // getInfo runs first. It prepares the shared parser with the firmware version, custom
            // model and flag before any record is read.
            sucessfulSetup = await Task.Run(() => getInfo(progress));

                if (sucessfulSetup)
                {
                    TransferInfo = "Downloading data...";
                    ProgressValue= 0;
                    // Starts the bar at one record's share, so 4 records give 25. A zero count
                    // gives 0 instead of dividing by zero.
                    ProgressValue = this._numOfRecords > 0 ? (1.0 / this._numOfRecords) * 100 : 0;
                    await Task.Run(() => getAllRecords(progress));
                    // Runs back on the UI thread after the await and turns Models into the bound
                    // rows.
                    FillModels();

                    IsLoading = false;
                    ProgressValue = 0;
                    Status = ConnectionStatus.Connected;
                }
                else
                {
                    IsLoading = false;
                    TransferInfo = String.Empty;

                    // After a failed setup the port is closed and the ports rescanned, which runs
                    // adapter detection again.
                    ClosePort(null);
                    RefreshPorts(null);
                }

        }
        private bool CanDownloadMeasurements()
        {
            //if device is connected
            if (_status == ConnectionStatus.Connected)
                return true;

            return false;
        }

        private DelegateCommand exportToCsvCommand;
        public DelegateCommand ExportToCsvCommand
        {
            get
            {
                if (exportToCsvCommand == null)
                {
                    exportToCsvCommand = new DelegateCommand(o => { ExportToCsv(o); }, o => CanExportToCsv());
                }
                return exportToCsvCommand;
            }
        }
        /// <summary>
        /// Writes every model from the last download to the chosen file. The check boxes enable the
        /// command but do not filter the rows written.
        /// </summary>
        private void ExportToCsv(object o)
        {
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Title = "Choose File Location";
            sfd.Filter = "CSV Files (*.csv)|*.csv";

            bool? result = sfd.ShowDialog();

            // ShowDialog returns null or false on cancel; only an explicit true writes a file.
            if (result == true)
            {
                _csv = new CsvLog();
                _csv.ExportRecordsCsv(this.Models.ToList<LANTELIN_TestModel>(), sfd.FileName);
            }
        }

        private bool CanExportToCsv()
        {
            // If we are in process of transfering records or there are no records
            if (_lantelinRecords == null || _lantelinRecords.Count == 0
                || !LANTELINRecords.Any(o => o.IsChecked == true))
                return false;

            return true;
        }

        #endregion

        #region UI_Properties
        /// <summary>
        /// Filled by scanPorts on each refresh; ClosePort blanks its entries.
        /// </summary>
        string[] _comPorts;
        public string[] COMPorts
        {
            get { return _comPorts; }
            set
            {
                _comPorts = value;
                OnPropertyChanged("COMPorts");
            }
        }

        string _baudRate;
        public string BaudRate
        {
            get { return _baudRate; }
            set
            {
                _baudRate = value;
                OnPropertyChanged("BaudRate");
            }
        }

        string _selectedCOMPort;
        public string SelectedCOMPort
        {
            get { return _selectedCOMPort; }
            set
            {
                _selectedCOMPort = value;
                OnPropertyChanged("SelectedCOMPort");
            }
        }
        ConnectionStatus _status = ConnectionStatus.ReadyToConnect;
        public ConnectionStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        ObservableCollection<LANTELINTestWrapper> _lantelinRecords;
        public ObservableCollection<LANTELINTestWrapper> LANTELINRecords
        {
            get { return _lantelinRecords; }

            set
            {
                _lantelinRecords = value;
                OnPropertyChanged("LANTELINRecords");
            }
        }
        #endregion

        #region Json_Parse
        /// <summary>
        /// Numbers the rows from 1 with a trailing dot, so the third model gets "3.". The
        /// collection is rebuilt so the grid shows only this download.
        /// </summary>
        private void FillModels()
        {
            LANTELINRecords = new ObservableCollection<LANTELINTestWrapper>();
            for (int i = 0; i < Models.Count; i++)
            {
                LANTELIN_TestModel test = Models[i];
                test.RecordNumber = (i + 1).ToString() + ".";

                LANTELINTestWrapper lantelin = new LANTELINTestWrapper(test);
                LANTELINRecords.Add(lantelin);
            }
        }

        /// <summary>
        /// Load demo json
        /// </summary>
        /// <returns>Returns list of test model</returns>
        private List<LANTELIN_TestModel> LoadDemoJson()
        {
            List<LANTELIN_TestModel> o = null;
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = "PelviRen.Models.DemoJson.json";
            // A missing resource makes StreamReader throw inside the try. Like malformed JSON, it
            // ends in the message and a null result.
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                try
                {
                    o = JsonConvert.DeserializeObject<List<LANTELIN_TestModel>>((new StreamReader(stream)).ReadToEnd());
                }
                catch
                {
                    System.Windows.MessageBox.Show("Error in Json file ", "Info", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
            }
            return o;
        }

        /// <summary>
        /// Runs on a worker thread. Each record index is turned into a device address by the
        /// parser, read as raw bytes of the layout length, decoded and appended to Models. Progress
        /// is reported as a share of NumOfRecords, so the second of 4 records reports 50.
        /// </summary>
        private async Task getAllRecords(IProgress<double> progress)
        {
            LantelinCommunication.Instance.openPort(SelectedCOMPort);
            Models = new ObservableCollection<LANTELIN_TestModel>();

            for (int i = 0; i < NumOfRecords; i++)
            {
                LantelinCommunication.Instance.snd = new ReadMsg();

                LantelinCommunication.Instance.next_message =
                    LantelinCommunication.Instance.snd.createRead(lantelin_parse.getRecAddress(lantelin_parse.LantelinInputModel.first_address, i, lantelin_parse.LantelinInputModel.length), Packet.DataType.RAW, (ushort)lantelin_parse.LantelinInputModel.length);

                if (lantelin_parse.SendAndReceive(156) == true)
                {
                    // Values from the previous record are cleared before decoding, so no field
                    // carries over into the next model.
                    lantelin_parse.Clear_Values();

                    var RecordToByteArray = (byte[])LantelinCommunication.Instance.rcv.GetRealData();

                    lantelin_parse.Set_Values(RecordToByteArray);
                    Models.Add(lantelin_parse.Get_TestModel());
                    progress.Report((double)(i + 1) / Convert.ToDouble(_numOfRecords) * 100);
                }
                else
                {
                    // A failed exchange ends the loop. Records already read stay in Models and are
                    // still shown by FillModels.
                    System.Windows.MessageBox.Show("Error in communication");
                    Status = ConnectionStatus.ReadyToConnect;
                    break;
                }
            }
            // Closed after the loop, whether it completed or broke off.
            LantelinCommunication.Instance.closePort();
        }

        /// <summary>
        /// Opens the port, reads the firmware data in a fixed order while reporting 20 to 100
        /// percent, and closes the port. True means the whole sequence finished without an
        /// exception.
        /// </summary>
        private async Task<bool> getInfo(IProgress<double> progress)
        {
            bool sucessfullSetup = LantelinCommunication.Instance.openPort(SelectedCOMPort);

            bool sucessfullyRead = false;

            if (sucessfullSetup)
            {
                try
                {
                    fwVersion = lantelin_parse.getFWversion();

                    // The model was read on connect (SetModel). The custom model and the separate
                    // RCD types flag must be set before the layout is chosen and records decoded.
                    lantelin_parse.checkCustomModel();
                    lantelin_parse.setSepRcdTypesFlag();

                    lantelin_parse.Load_LANTELIN_Json(fwVersion);

                    progress.Report(20);

                    // Versions 0 and 0xFFFF skip the language, special version, calibration date
                    // and serial reads. The method still reports 100 and returns true.
                    if (fwVersion != 0 && fwVersion != 0xFFFF)
                    {
                        fwLanguage = lantelin_parse.getLanguage();

                        progress.Report(40);

                        fwSpecialVersion = lantelin_parse.getFWspecialVersion();

                        progress.Report(60);


                        // Calibration date and serial are requested only from firmware 121 upward.
                        // Older firmware leaves CalibDate and Serial at their earlier values.
                        if (fwVersion >= 121)
                        {
                            this.CalibDate = lantelin_parse.getCalibDate();

                            progress.Report(80);

                            this.Serial = lantelin_parse.getSerialNumber();
                        }                       
                    }

                    progress.Report(100);


                    LantelinCommunication.Instance.closePort();

                    sucessfullyRead = true;
                }
                catch (Exception e)
                {
                    Status = ConnectionStatus.ReadyToConnect;
                    System.Windows.MessageBox.Show(e.Message);
                    return sucessfullyRead;
                }
                
            }
            else
            {
                // A port that cannot open returns false without a message.
                Status = ConnectionStatus.ReadyToConnect;
            }

            return sucessfullyRead;
        }

        private void SetModel()
        {
            this.model = this.lantelin_parse.getModel();
            // The out variables shadow the Brand and Model properties, hence the this. prefix on
            // the assignments below.
            DeviceName = GetDeviceName(model, out string Brand, out string Model);
            this.Brand = Brand;
            this.Model = Model;
        }
        #endregion

        /// <summary>
        /// One model code maps to a dedicated device name, brand and type; every other code gets
        /// the generic test device names.
        /// </summary>
        public string GetDeviceName(uint model, out string Brand, out string Model)
        {
            string deviceName;
            if (model == 510202) //LANTELIN_456
            {
                deviceName = "PELSARIX TV 456";
                Brand = "PELSARIX";
                Model = "TV 456";
            }
            else
            {
                deviceName = "LANTELIN Test device";
                Brand = "LANTELIN";
                Model = "Test device";
            }

            return deviceName;
        }



    }
}
