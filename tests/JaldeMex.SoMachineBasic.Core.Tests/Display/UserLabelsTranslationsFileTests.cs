/*
 * Round-trips user label translations through an in-memory file in XML and spreadsheet formats and
 * checks what Import takes back: only the requested languages, only keys the project already has,
 * and every language of the file when none are named. It also checks the key rules of AddLabel.
 */
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class UserLabelsTranslationsFileTests
    {
        /// <summary>
        /// Builds a configuration holding one label with French and German texts.
        /// </summary>
        private static DisplayUserLabelsConfiguration Labels(string key, string french, string german)
        {
            var configuration = new DisplayUserLabelsConfiguration();
            var label = new UserLabel { Key = key };
            label.Translations[UserLabelLanguageCode.French] = french;
            label.Translations[UserLabelLanguageCode.German] = german;
            configuration.Labels.Add(label);
            return configuration;
        }

        [Theory]
        [InlineData(ImportExportFormat.Xml)]
        [InlineData(ImportExportFormat.Xls)]
        public void ImportTakesOnlyTheLanguagesAskedForAndTheKnownKeys(ImportExportFormat format)
        {
            var file = new MemoryStream();
            var exported = Labels("Start", "Marche", "Start DE");
            exported.Labels.Add(new UserLabel { Key = "Unknown" });
            UserLabelsTranslationsFile.Export(exported, format, new[] { UserLabelLanguageCode.French, UserLabelLanguageCode.German }, file);

            var project = Labels("Start", "old", "alt");
            // Writing moves the stream's position to its end, so it is reset before reading.
            file.Position = 0;
            UserLabelsTranslationsFile.Import(project, format, new[] { UserLabelLanguageCode.French }, file);

            // French comes from the file, German keeps the project's "alt" because it was not
            // requested, and the file's Unknown key is not added to the project.
            Assert.Equal("Marche", project.Labels[0].Translations[UserLabelLanguageCode.French]);
            Assert.Equal("alt", project.Labels[0].Translations[UserLabelLanguageCode.German]);
            Assert.Single(project.Labels);
        }

        [Fact]
        public void ImportOfAllLanguagesFromASpreadsheetTakesEveryLanguageOfTheFile()
        {
            var file = new MemoryStream();
            UserLabelsTranslationsFile.Export(Labels("Start", "Marche", "Start DE"), ImportExportFormat.Xls, new[] { UserLabelLanguageCode.French, UserLabelLanguageCode.German }, file);

            var project = Labels("Start", "old", "alt");
            file.Position = 0;
            // A null language list with the spreadsheet format takes every language found in the
            // file, so both French and German are overwritten.
            UserLabelsTranslationsFile.Import(project, ImportExportFormat.Xls, null, file);

            Assert.Equal("Marche", project.Labels[0].Translations[UserLabelLanguageCode.French]);
            Assert.Equal("Start DE", project.Labels[0].Translations[UserLabelLanguageCode.German]);
        }

        [Fact]
        public void ALabelKeyThatIsEmptyOrUsedIsRefused()
        {
            var configuration = Labels("Start", "Marche", "Start DE");
            // AddLabel returns null for a key already present or blank and a new label otherwise;
            // only Stop is added, giving 2 labels.
            Assert.Null(configuration.AddLabel("Start"));
            Assert.Null(configuration.AddLabel(" "));
            Assert.NotNull(configuration.AddLabel("Stop"));
            Assert.Equal(2, configuration.Labels.Count);
        }
    }
}
