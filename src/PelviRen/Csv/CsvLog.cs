using System;
using System.Collections.Generic;
using System.IO;
using PelviRen.Json;
using PelviRen.Models;

namespace PelviRen.Csv
{
    class CsvLog
    {
        // folder and file paths 

        public static string root = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public static string path = @"LANTELIN\";
        public static string csv_path = @"Csv_Records\";

        public string filename = "";

        /// <summary>
        /// Save uses it only between header labels; its data rows are written as given, so callers
        /// must join values with the same separator. The header ends with a trailing separator.
        /// </summary>
        private string separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator; //get system separator for *.csv files

        /// <summary>
        /// Built once per instance from the static parts; changing root, path or csv_path later
        /// does not move an existing instance.
        /// </summary>
        string full_path_csv = Path.Combine(root, path, csv_path);           // full path to log folder

        public CsvLog()
        {
        }
         
        public void Save(List<CsvOrder> header, string[] array)             // for selected variables
        {
            string extension = ".csv";

            checkFolder();                                              // create folder if needed

            string headerString = "";

            foreach (CsvOrder order in header)
            {
                headerString += order.label + separator;
            }

            using (StreamWriter sw = new StreamWriter(Path.Combine(full_path_csv, Set_FileName(extension)))) //file name with date and time
            {
                sw.WriteLine(headerString);                             // first row: names of parameters 

                for (int i = 0; i < (array.Length); i++)
                {
                    sw.WriteLine(array[i]);                             // valies of parameters
                }
            }
        }

        public void SaveLantelin(string[] array)                    // for all variables at confirmation page
        {
            string extension = ".csv";
            checkFolder();

            using (StreamWriter sw = new StreamWriter(Path.Combine(full_path_csv, Set_FileName(extension))))
            {
                for (int i = 0; i < (array.Length); i++)
                {
                    sw.WriteLine(array[i]);
                }
            }
        }


        /// <summary>
        /// Resolution is one second. Two saves within the same second use the same name, and the
        /// second save overwrites the first file.
        /// </summary>
        public static string Set_FileName(string extension)                  // Set file name with current date and time
        {
            string currentTime = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            string fileName = "Records_" + currentTime + extension;
            return fileName;
        }

        private void checkFolder()
        {
            if (!Directory.Exists(full_path_csv))                   // create folder for logging
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(full_path_csv);
            }
        }

        /// <summary>
        /// Writes the records in the given order to path: a header line of the fixed columns, then
        /// one line a record, its parameters and subresults following as name, value and unit.
        /// Every field ends with the separator, as in Save's header.
        /// </summary>
        public void ExportRecordsCsv(List<LANTELIN_TestModel> records, string path)
        {
            string[] header = { "Record number", "Date", "Time", "Customer ID", "Location ID", "Test object ID",
                                "Supply system", "Function", "Subfunction", "Global result" };

            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.WriteLine(string.Join(separator, header) + separator);

                foreach (LANTELIN_TestModel record in records)
                {
                    string line = string.Join(separator, record.RecordNumber, record.Date, record.Time, record.Customer,
                                              record.Location, record.Toid, record.System, record.Function,
                                              record.SubFunction, record.GlobalResult) + separator;
                    // Both lists stay null on a model that was never given them.
                    if (record.Parameters != null)
                        foreach (ParameterModel p in record.Parameters)
                            line += p.Name + separator + p.Value + separator + p.Unit + separator;
                    if (record.Subresults != null)
                        foreach (SubResultModel r in record.Subresults)
                            line += r.Name + separator + r.Value + separator + r.Unit + separator;
                    sw.WriteLine(line);
                }
            }
        }
    }
}
