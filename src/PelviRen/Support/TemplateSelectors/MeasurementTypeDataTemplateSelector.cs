using PelviRen.RecordTypes;
using PelviRen.UI.Prototype;
using System.Windows;
using System.Windows.Controls;

namespace PelviRen.Support.TemplateSelectors
{
    /// <summary>
    /// Picks the measurement view for an LANTELINTestWrapper by its FunctionCode; each template property
    /// must be set in XAML or that type shows nothing.
    /// </summary>
    public class MeasurementTypeDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RisoTemplate { get; set; }
        public DataTemplate LineTemplate { get; set; }
        public DataTemplate LoopTemplate { get; set; }
        public DataTemplate RcdTemplate { get; set; }
        public DataTemplate EarthLineTemplate { get; set; }
        public DataTemplate ContinuityTemplate { get; set; }
        
        public DataTemplate VoltageTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Exact type match, so a subclass of LANTELINTestWrapper gets no template; null or other
            // items also return null.
            if (item == null || item.GetType() != typeof(LANTELINTestWrapper)) return null;

            switch (((LANTELINTestWrapper)item).FunctionCode)
            {
                case FactoryRecordType.FuncType.LANTELIN_EARTH_RES:
                    return EarthLineTemplate;
                case FactoryRecordType.FuncType.LANTELIN_CONT:
                    return ContinuityTemplate;
                case FactoryRecordType.FuncType.LANTELIN_RISO:
                    return RisoTemplate;
                case FactoryRecordType.FuncType.LANTELIN_LINE:
                    return LineTemplate;
                case FactoryRecordType.FuncType.LANTELIN_LOOP:
                    return LoopTemplate;
                case FactoryRecordType.FuncType.LANTELIN_RCD:
                    return RcdTemplate;
                case FactoryRecordType.FuncType.LANTELIN_VOLTAGE:
                    return VoltageTemplate;
                // Any function code not listed here falls back to the default presentation via
                // null.
                default:
                    return null;
            }
        }
    }
}
