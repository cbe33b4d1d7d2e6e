/*
 * Lists the COM ports that Windows Management Instrumentation reports, reading each device's
 * caption and plug and play identifier, and picks out those whose USB vendor and product IDs match
 * the instrument type given to the constructor. GetAllSerialPorts gathers the raw entries with VID
 * and PID parsed out of the identifier, and findPortName turns each caption into a "COMn" name.
 * GetPortCandidates and getAllPortNames then return those names without duplicates, in the order
 * they were found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using NLog;

namespace PelviRen.Comport
{

    public class PortFinder
    {
        public const string PORT_NOT_EXIST = "Serial port does not exist!";
        private const string vidPattern = "VID_([0-9A-F]{4})";
        private const string pidPattern = "PID_([0-9A-F]{4})";
        public const string Cypress = "Cypress";
        public const string Ftdi = "Ftdi";

        public struct ComPort
        {
            public string name, vid, pid, description, port;
        }

        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stays at the struct default, with vid and pid null, when the constructor gets a type
        /// other than Cypress or Ftdi or the parameterless constructor is used.
        /// </summary>
        private ComPort selectedInstrument;

        ComPort cypress = new ComPort { name = Cypress, vid = "04B4", pid = "0007", description = "" };
        ComPort ftdi = new ComPort { name = Ftdi, vid = "0403", pid = "6015", description = "" };

        //class constructor
        public PortFinder(string instrumentType)
        {
            if (instrumentType == Cypress)
            {
                selectedInstrument = cypress;
            }
            else if (instrumentType == Ftdi)
            {
                selectedInstrument = ftdi;
            }
        }

        public PortFinder()
        {
        }

        /// <summary>
        /// Gets list of all COM ports containing some device with given VID&PID (current class instance value)
        /// </summary>
        /// <returns>List of all ports containing one challenge device</returns>
        public List<string> GetPortCandidates()
        {
            List<string> ret = new List<string>();

            foreach (ComPort instrument in GetAllSerialPorts())
            {
                // Both IDs must match exactly as four uppercase hex digits, for example "0403" and
                // "6015".
                if (selectedInstrument.pid == instrument.pid && selectedInstrument.vid == instrument.vid)
                {
                    string port =  findPortName(instrument);
                    if (!ret.Contains(port))
                    {
                        ret.Add(port);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Searches port name for current instrument/port
        /// </summary>
        private string findPortName(ComPort port)
        {
            // Captions containing "Modem" use the name precomputed in GetAllSerialPorts instead of
            // the regex below.
            if (port.description.Contains("Modem"))
            {
                return port.port;
            }
            string portName = PORT_NOT_EXIST;
            string pattern = @"\(COM(.*?)\)";

            MatchCollection matches = Regex.Matches(port.description, pattern);
            // Only the first "(COM...)" group counts, so "USB Serial Port (COM5)" gives "COM5"; a
            // caption without one yields PORT_NOT_EXIST, which then appears at most once in the
            // returned lists.
            if (matches.Count > 0)
            {
                portName = "COM" + matches[0].Groups[1].Value.Trim();
            }

            return portName;

        }

        public List<string> getAllPortNames()
        {
            List<string> ret = new List<string>();

            foreach (ComPort instrument in GetAllSerialPorts())
            {
                string port = findPortName(instrument);
                if (!ret.Contains(port))
                {
                    ret.Add(port);
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets list of all ports and description for scanned ports
        /// </summary>
        public List<ComPort> GetAllSerialPorts()
        {
            List<ComPort> ret = new List<ComPort>();

            // The WQL filter keeps only devices whose caption contains "(COM", the form in which
            // Windows labels serial ports.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
            using (ManagementObjectCollection found = searcher.Get())
            {
                foreach (ManagementObject port in found.Cast<ManagementObject>().ToList())
                {

                    ComPort com = new ComPort();

                    //access variable directy:
                    com.name = port.GetPropertyValue("DeviceID").ToString().ToUpper();
                    // vid first holds the whole PNPDeviceID; the two regexes below pull "VID_xxxx"
                    // and "PID_xxxx" out of it, so "USB\VID_0403&PID_6015\..." yields vid "0403"
                    // and pid "6015".
                    com.vid = port.GetPropertyValue("PNPDeviceID").ToString().ToUpper();
                    com.description = port.GetPropertyValue("Caption").ToString();
                    // The "COMn" of the caption, which findPortName returns for a modem.
                    com.port = "COM" + Regex.Match(com.description, @"\(COM(.*?)\)").Groups[1].Value.Trim();

                    //seek pattern using method
                    Match matchVid = Regex.Match(com.vid, vidPattern, RegexOptions.IgnoreCase);
                    Match matchPid = Regex.Match(com.vid, pidPattern, RegexOptions.IgnoreCase);

                    // If no VID_ pattern is found, vid keeps the whole identifier, and if no PID_
                    // pattern is found, pid stays null.
                    if (matchVid.Success)
                        com.vid = matchVid.Groups[1].Value;

                    if (matchPid.Success)
                        com.pid = matchPid.Groups[1].Value;

                    ret.Add(com);
                    port.Dispose();
                }
            }

            return ret;
        }
    }
}
