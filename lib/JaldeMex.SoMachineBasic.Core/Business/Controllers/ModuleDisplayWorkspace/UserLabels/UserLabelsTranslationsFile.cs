/*
 * Moves user label translations between a configuration and a stream, as XML or as a spreadsheet.
 * Export writes each label with one text per requested language. Import first has Read turn either
 * format into pairs of a key and its texts by language, then copies those texts into the labels
 * the configuration already holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ClosedXML.Excel;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// Writes the translations of the user labels to a file and reads them back, in XML or in a
    /// spreadsheet (a row per label: its key, then a column per language).
    /// </summary>
    public static class UserLabelsTranslationsFile
    {
        /// <summary>
        /// Used both as the XML attribute holding a label's key and as the spreadsheet's first
        /// column header, so Export and Read must agree on it.
        /// </summary>
        private const string KeyHeader = "Key";

        /// <summary>
        /// Writes the labels of <paramref name="configuration"/> with their texts in the languages given.
        /// </summary>
        public static void Export(DisplayUserLabelsConfiguration configuration, ImportExportFormat format, UserLabelLanguageCode[] languageCodes, Stream stream)
        {
            if (format == ImportExportFormat.Xml)
            {
                // Each label becomes a Label element with its key (a null key is written as empty)
                // and one Text element per requested language, in the order given; Read parses the
                // Language attribute back into the enum.
                var root = new XElement("UserLabels",
                    configuration.Labels.Select(label => new XElement("Label", new XAttribute(KeyHeader, label.Key ?? string.Empty),
                        languageCodes.Select(code => new XElement("Text", new XAttribute("Language", code), TextOf(label, code))))));
                new XDocument(root).Save(stream);
                // Without this return the XML export would also write a workbook to the same
                // stream.
                return;
            }

            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("UserLabels");
                // Row 1 is the header and label rows start at row 2: with languages [A, B], label
                // index 0 goes in row 2, its key in column 1, A's text in column 2 and B's in
                // column 3.
                sheet.Cell(1, 1).Value = KeyHeader;
                for (int column = 0; column < languageCodes.Length; column++)
                {
                    sheet.Cell(1, column + 2).Value = languageCodes[column].ToString();
                }

                for (int row = 0; row < configuration.Labels.Count; row++)
                {
                    var label = configuration.Labels[row];
                    sheet.Cell(row + 2, 1).Value = label.Key;
                    for (int column = 0; column < languageCodes.Length; column++)
                    {
                        sheet.Cell(row + 2, column + 2).Value = TextOf(label, languageCodes[column]);
                    }
                }

                workbook.SaveAs(stream);
            }
        }

        /// <summary>
        /// Reads translations into the labels of <paramref name="configuration"/>: only the languages
        /// given are taken (all of the file's when none is given), and only for keys the configuration holds.
        /// </summary>
        public static void Import(DisplayUserLabelsConfiguration configuration, ImportExportFormat format, UserLabelLanguageCode[] languageCodes, Stream stream)
        {
            // A key the configuration doesn't find is skipped, so importing never adds labels.
            foreach (var entry in Read(format, stream))
            {
                var label = configuration.FindLabel(entry.Key);
                if (label == null)
                {
                    continue;
                }

                // A null languageCodes takes every language in the file, but an empty array takes
                // none. Matching translations are overwritten and the others are left as they are.
                // If a key appears twice, the later entry wins.
                foreach (var text in entry.Value.Where(pair => languageCodes == null || languageCodes.Contains(pair.Key)))
                {
                    label.Translations[text.Key] = text.Value;
                }
            }
        }

        private static string TextOf(UserLabel label, UserLabelLanguageCode code)
        {
            string text;
            // A missing translation yields an empty string, so the export never writes a null
            // text.
            return label.Translations.TryGetValue(code, out text) ? text : string.Empty;
        }

        private static IEnumerable<KeyValuePair<string, Dictionary<UserLabelLanguageCode, string>>> Read(ImportExportFormat format, Stream stream)
        {
            var entries = new List<KeyValuePair<string, Dictionary<UserLabelLanguageCode, string>>>();
            if (format == ImportExportFormat.Xml)
            {
                foreach (var element in XDocument.Load(stream).Root.Elements("Label"))
                {
                    var texts = new Dictionary<UserLabelLanguageCode, string>();
                    foreach (var text in element.Elements("Text"))
                    {
                        UserLabelLanguageCode code;
                        // A Text element whose Language is missing or unknown is dropped, and a
                        // repeated language keeps its last text.
                        if (System.Enum.TryParse((string)text.Attribute("Language"), out code))
                        {
                            texts[code] = text.Value;
                        }
                    }

                    entries.Add(new KeyValuePair<string, Dictionary<UserLabelLanguageCode, string>>((string)element.Attribute(KeyHeader), texts));
                }

                return entries;
            }

            // Only the first worksheet is read.
            using (var workbook = new XLWorkbook(stream))
            {
                var sheet = workbook.Worksheet(1);
                // On an empty sheet both bounds are 0, so the loops don't run and no entries come
                // back; row 1 is the header and is skipped.
                var lastColumn = sheet.LastColumnUsed()?.ColumnNumber() ?? 0;
                var lastRow = sheet.LastRowUsed()?.RowNumber() ?? 0;
                for (int row = 2; row <= lastRow; row++)
                {
                    var texts = new Dictionary<UserLabelLanguageCode, string>();
                    for (int column = 2; column <= lastColumn; column++)
                    {
                        UserLabelLanguageCode code;
                        // A column whose header isn't a language name is ignored. An empty cell
                        // yields an empty string, which then overwrites the translation on import.
                        if (System.Enum.TryParse(sheet.Cell(1, column).GetString(), out code))
                        {
                            texts[code] = sheet.Cell(row, column).GetString();
                        }
                    }

                    entries.Add(new KeyValuePair<string, Dictionary<UserLabelLanguageCode, string>>(sheet.Cell(row, 1).GetString(), texts));
                }
            }

            return entries;
        }
    }
}
