/*
 * Maps fixed English labels to keys in the project's resource table and returns the resource text
 * for the current UI culture, or the input unchanged when no key matches. The constructor fills
 * two separate dictionaries: TranslateFunction reads one and TranslateResultFunction reads the
 * other, so the same English text can map differently in each, or exist in only one. A lookup
 * matches the whole string, so composite labels such as "RCD - Ramp" need their own entry and are
 * never assembled from their parts.
 */
using System.Collections.Generic;
using PelviRen.Properties;

namespace PelviRen.UI
{
    public class TranslateFunctionClass
    {
        /// <summary>
        /// Keys for measured-result labels, read only by TranslateResultFunction; each value names
        /// an entry in the resource table, not the display text itself.
        /// </summary>
        private Dictionary<string, string> resultTranslation = new Dictionary<string, string>();
        /// <summary>
        /// Keys for function, subfunction, header and verdict labels, read only by
        /// TranslateFunction. Both tables use the default string comparer, so matching is ordinal
        /// and case-sensitive: "pass" or "Pass" would not find the "PASS" entry.
        /// </summary>
        private Dictionary<string, string> functionTranslation = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so every key must stay unique
        /// within its own table or construction fails; "Time" and "Isc factor" appear in both
        /// tables, which is allowed because the tables are separate.
        /// </summary>
        public TranslateFunctionClass()
        {
            //Result translation
            resultTranslation.Add("Freq", "LabelFreq");
            resultTranslation.Add("Rotation", "LabelRotation");
            resultTranslation.Add("Distance", "LabelDistance");
            resultTranslation.Add("Voltage", "LabelVoltageUIso");
            resultTranslation.Add("Type", "LabelType");
            resultTranslation.Add("Time", "LabelTime");
            resultTranslation.Add("Current", "LabelCurrent");
            resultTranslation.Add("RCD EV Type", "LabelRCDEvType");
            resultTranslation.Add("Polarity", "LabelPolarity");
            resultTranslation.Add("Limit", "LabelLimit");
            resultTranslation.Add("Isc factor", "LabelIscFactor");
            resultTranslation.Add("Factor", "LabelFactor");

            //Function translation
            functionTranslation.Add("Customer ID", "LabelCustomerID");
            functionTranslation.Add("Location ID", "LabelLocationID");
            functionTranslation.Add("Test object ID", "LabelTestObjectID");
            functionTranslation.Add("Record number", "LabelRecordNumber");
            functionTranslation.Add("Date", "LabelDate");
            functionTranslation.Add("Time", "LabelTime");
            functionTranslation.Add("Supply system", "LabelSupplySystem");
            functionTranslation.Add("Test mode", "LabelTestMode");
            functionTranslation.Add("Test result", "LabelTestResult");
            functionTranslation.Add("Isc factor", "LabelIscFactor");
            functionTranslation.Add("Earth resistance", "LabelEarthResistance");
            functionTranslation.Add("Continuity", "LabelContinuity");
            functionTranslation.Add("R insulation", "LabelRInsulation");
            functionTranslation.Add("R", "LabelR");
            functionTranslation.Add("insulation", "LabelInsulation");
            functionTranslation.Add("Line impedance", "LabelLineImpedance");
            functionTranslation.Add("Loop impedance", "LabelLoopImpedance");
            functionTranslation.Add("RCD", "LabelRCD");
            functionTranslation.Add("Voltage", "LabelVoltage");
            functionTranslation.Add("EV RCD", "LabelEVRCD");
            functionTranslation.Add("Cont", "LabelCont");
            // These keys must match, character for character, the strings that
            // LANTELIN_Type_ContSubfunction returns, including the Ω sign. Otherwise the text passes
            // through untranslated.
            functionTranslation.Add("LowΩ", "LabelLow");
            functionTranslation.Add("LowΩ - Continuous meas. positive pol.", "LabelLowContMeasPositivePol");
            functionTranslation.Add("LowΩ - Continuous meas. both pol.", "LabelLowContMeasBothPol");
            functionTranslation.Add("LowΩ - One shot meas. both pol.", "LabelOneShotMeasBothPol");
            functionTranslation.Add("Line", "LabelLine");
            functionTranslation.Add("Voltage drop", "LabelVoltageDrop");
            functionTranslation.Add("Line LV", "LabelLineLV");
            functionTranslation.Add("Loop", "LabelLoop");
            functionTranslation.Add("Rs", "LabelRs");
            functionTranslation.Add("Ramp", "LabelRamp");
            functionTranslation.Add("Auto", "LabelAuto");
            functionTranslation.Add("Uc", "LabelUc");
            functionTranslation.Add("Uc LV", "LabelUcLv");
            functionTranslation.Add("Re", "LabelRe");
            functionTranslation.Add("Ro", "LabelRo");
            functionTranslation.Add("PASS", "LabelPass");
            functionTranslation.Add("FAIL", "LabelFail");
            functionTranslation.Add("VALID", "LabelVALID");
            functionTranslation.Add("NOTVALID", "LabelNOTVALID");
            functionTranslation.Add("Continuity - Cont", "LabelContinuityCont");
            functionTranslation.Add("Continuity - LowΩ", "LabelContinuityLow");
            functionTranslation.Add("Line impedance - Voltage drop", "LabelLineImpendanceVoltageDrop");
            functionTranslation.Add("Line impedance - Line", "LabelLineImpendanceLine");
            functionTranslation.Add("Loop impedance - Loop", "LabelLoopImpendanceLoop");
            functionTranslation.Add("RCD - Auto", "LabelRCDAuto");
            functionTranslation.Add("RCD - Uc", "LabelRCDUc");
            functionTranslation.Add("RCD - Time", "LabelRCDTime");
            functionTranslation.Add("RCD - Ramp", "LabelRCDRamp");
            functionTranslation.Add("Earth resistance - Re", "LabelEartResistenceRe");
            functionTranslation.Add("Earth resistance - Ro", "LabelEarthResistenceRo");
        }
        /// <summary>
        /// Returns localized text for a function label. For example "RCD - Auto" finds
        /// "LabelRCDAuto" and yields that resource's text, while "RCD - Foo" has no entry and comes
        /// back as typed. A null input makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public string TranslateFunction(string input)
        {
            if (functionTranslation.ContainsKey(input))
            {
                // GetString(string) resolves the key against the current UI culture, falling back
                // to the neutral resources; the null-forgiving operator only affects compile-time
                // nullability checks.
                return PelviRen.Properties.Resources.ResourceManager.GetString(functionTranslation[input])!;
            }
            return input;
        }

        /// <summary>
        /// Same lookup as TranslateFunction but against the result table, so "Voltage" here yields
        /// the LabelVoltageUIso resource, whereas TranslateFunction maps "Voltage" to LabelVoltage.
        /// </summary>
        public string TranslateResultFunction(string input)
        {
            if (resultTranslation.ContainsKey(input))
            {
                return PelviRen.Properties.Resources.ResourceManager.GetString(resultTranslation[input])!;
            }
            return input;
        }
    }
}
