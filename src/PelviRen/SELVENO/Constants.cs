/*
 * Fixes one compile-time model choice, Martindale, shared as a constant.
 */
namespace PelviRen.SELVENO {
    public static class Constants {
        public const App.LANTELIN_Model model = App.LANTELIN_Model.Martindale;
    }
}
