/*
 * Declares what a document writer must provide: open and save by path, a starting cell, header
 * details, and four ways to add one record, which differ by whether translation and object
 * location customer ids are included.
 */
using PelviRen.Models;
using System;
using System.Globalization;

namespace PelviRen.Documents
{
    internal interface IDocument
    {
        void CreateOneRecord(LANTELIN_RecordForExcel record);
        void CreateOneRecordWithObjectLocationCustomerIds(LANTELIN_RecordForExcel record);
        void CreateOneRecordWithTranslation(LANTELIN_RecordForExcel record);
        void CreateOneRecordWithTranslationAndObjectLocationCustomerIds(LANTELIN_RecordForExcel record);

        void Save(String path);
        /// <summary>
        /// Takes the starting cell as a column character and a row number.
        /// </summary>
        void setFirstColumnRow(char column, int row);
        void Open(String path);

        /// <summary>
        /// Takes the same arguments as FillInfo plus a separate calib_date string.
        /// </summary>
        void FillInfoDateDifferent(String type, String serial, String calib_date, CultureInfo localCulture);

        void FillInfo(String type, String serial, CultureInfo localCulture);

        void FillSerial(String serial);
    }
}
