/*
 * Picks a WPF data template for a measurement row based on its global evaluation result. The five
 * templates are settable properties. SelectTemplate maps each of the four evaluation states to one
 * of them and uses the empty template for anything else.
 */
using PelviRen.RecordTypes;
using PelviRen.UI.Prototype;
using System.Windows;
using System.Windows.Controls;

namespace PelviRen.Support.TemplateSelectors
{
    public class MeasurementStatusTemplateSelector : DataTemplateSelector
    {
        public DataTemplate EmptyDataTemplate{ get; set; }
        public DataTemplate NotValidDataTemplate { get; set; }
        public DataTemplate ValidNotOKDataTemplate { get; set; }
        public DataTemplate ValidDataTemplate { get; set; }
        public DataTemplate ValidOKDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // GetType() equality matches only an exact LANTELINTestWrapper. Derived types, null
            // and any other object go straight to the empty template.
            if (item != null && item.GetType() == typeof(LANTELINTestWrapper))
            {
                switch (((LANTELINTestWrapper)item).GlobalEval)
                {
                    case LANTELIN_Type_Res_Eval.LANTELIN_Eval.NOTVALID: return NotValidDataTemplate;
                    case LANTELIN_Type_Res_Eval.LANTELIN_Eval.VALIDNOK: return ValidNotOKDataTemplate;
                    case LANTELIN_Type_Res_Eval.LANTELIN_Eval.VALID: return ValidDataTemplate;
                    case LANTELIN_Type_Res_Eval.LANTELIN_Eval.VALIDOK: return ValidOKDataTemplate;
                }
            }

                // Also reached when GlobalEval holds a value outside the four handled cases. A
                // template property left unset is returned as null.
                return EmptyDataTemplate;
        }
    }
}
