/*
 * Pairs a current number with a total as two settable integers.
 */
namespace PelviRen.UI.Prototype
{
    class ProgressReportModel
    {
        public int CurrentNumber { get; set; }
        public int Total { get; set; }

        
    }
}
