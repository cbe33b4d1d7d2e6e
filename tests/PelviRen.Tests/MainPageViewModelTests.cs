/*
 * Drives MainPageViewModel through its properties and commands. IsAllChecked marks or clears every
 * row and enables or disables the export and certificate commands. ClearCommand empties the list
 * and then reports it cannot run. SelectedLanguage sets the shared ResourcesExcelTemplate culture.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using PelviRen.Models;
using PelviRen.Properties.ResourceExcelTemplate;
using PelviRen.UI.Prototype;
using Xunit;

namespace PelviRen.Tests
{
    /// <summary>
    /// The main window's row selection and language switch, through the bound properties and
    /// commands. The view model is made without its constructor, which opens the instrument's port.
    /// </summary>
    [Collection("ResourcesExcelTemplate.Culture")]
    public class MainPageViewModelTests
    {
        private static MainPageViewModel NewViewModel()
        {
            // GetUninitializedObject skips field initializers as well as the constructor. Every
            // value the tests read is therefore assigned by the test or produced by the member it
            // calls.
            return (MainPageViewModel)RuntimeHelpers.GetUninitializedObject(typeof(MainPageViewModel));
        }

        [Fact]
        public void IsAllCheckedSelectsEveryRowAndClearLeavesNone()
        {
            MainPageViewModel vm = NewViewModel();
            vm.LANTELINRecords = new ObservableCollection<LANTELINTestWrapper>(
                new[] { "1.", "2.", "3." }.Select(n => new LANTELINTestWrapper(new LANTELIN_TestModel() { RecordNumber = n })));

            // With no row checked, neither the CSV export nor the certificate command can run, and
            // setting true afterwards must enable both.
            vm.IsAllChecked = false;
            Assert.All(vm.LANTELINRecords, row => Assert.False(row.IsChecked));
            Assert.False(vm.ExportToCsvCommand.CanExecute(null));
            Assert.False(vm.CreateCertificateCommand.CanExecute(null));

            vm.IsAllChecked = true;
            Assert.All(vm.LANTELINRecords, row => Assert.True(row.IsChecked));
            Assert.True(vm.ExportToCsvCommand.CanExecute(null));
            Assert.True(vm.CreateCertificateCommand.CanExecute(null));

            Assert.True(vm.ClearCommand.CanExecute(null));
            vm.ClearCommand.Execute(null);
            Assert.Empty(vm.LANTELINRecords);
            Assert.False(vm.ClearCommand.CanExecute(null));
        }

        [Fact]
        public void SelectedLanguageSwitchesTheLabelsAndRereadsTheSoftwareName()
        {
            // Culture is static and every label reads it, so it is saved and restored in finally.
            // The shared collection keeps the tests that set it from overlapping.
            CultureInfo saved = ResourcesExcelTemplate.Culture;
            try
            {
                MainPageViewModel vm = NewViewModel();

                vm.SelectedLanguage = MainPageViewModel.Language.Deutsch;
                Assert.Equal("de-DE", ResourcesExcelTemplate.Culture.Name);
                Assert.Equal("Prüfer", ResourcesExcelTemplate.LabelExaminer);
                // The software name is the same text in both languages, as the resource test also
                // shows.
                Assert.Equal("PelviRen", vm.SoftwareName);

                vm.SelectedLanguage = MainPageViewModel.Language.English;
                Assert.Equal("Examiner", ResourcesExcelTemplate.LabelExaminer);
            }
            finally
            {
                ResourcesExcelTemplate.Culture = saved;
            }
        }
    }
}
