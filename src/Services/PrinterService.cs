/*
 * Prints a plain text string as a one-column, paginated WPF flow document whose page size,
 * padding, font and font size come from the shared printer settings. PrintAsync moves the work
 * onto the dispatcher thread, and Print builds the document and sends it. GenerateThickness turns
 * the comma-separated margin setting into page padding. Any failure inside Print, including a bad
 * margin string, is logged rather than thrown.
 */
using GALMEZA.CommonModels.Interfaces;
using GALMEZA.Settings.Manager;
using Serilog;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Threading.Tasks;
using GALMEZA.Extensions;
using GALMEZA.UI.Wpf.Helpers;

namespace GALMEZA.UI.Wpf.Services
{
    public class PrinterService : IPrinterService
    {
        /// <summary>
        /// The settings give paper sizes in inches, and multiplying by this converts them to WPF
        /// units, so a 3.15-inch width becomes 302.4.
        /// </summary>
        private const double DeviceIndependentUnitsPerInch = 96d;

        public PrinterService()
        {
        }

        public async Task PrintAsync(string textToPrint)
        {
            // Print builds WPF flow content and a PrintDialog, so it runs on the UI thread through
            // the dispatcher; any failure is logged inside Print, so this task does not fault from
            // print errors.
            await Application.Current.Dispatcher.InvokeAsync(() =>
            {
                Print(textToPrint);
            });
        }

        public void Print(string textToPrint)
        {
            try
            {
                var printSettings = SettingsManager.Instance.PrinterSettings;
                if (printSettings is null)
                {
                    Log.Error("No print settings loaded.");
                    return;
                }

                // The dialog is never shown, so PrintDocument sends the job to the queue and
                // ticket the dialog holds by default.
                var pd = new PrintDialog();
                // ColumnWidth is set equal to PageWidth so the text stays in one column per page
                // instead of being split into narrower columns.
                FlowDocument document = new FlowDocument { Name = "galmeZaFlowDoc", TextAlignment = TextAlignment.Justify, ColumnWidth = printSettings.PaperWidth * DeviceIndependentUnitsPerInch, PageWidth = printSettings.PaperWidth * DeviceIndependentUnitsPerInch, PageHeight = printSettings.PaperHeight * DeviceIndependentUnitsPerInch }; 
                // The margins are used as given, without the inch conversion applied to the paper
                // size.
                document.PagePadding = GenerateThickness(printSettings.Margins);
                var sec = new Section() { Margin = new Thickness(0), Padding = new Thickness(0) };
                var par = new Paragraph() { TextIndent = 0, Margin = new Thickness(0), Padding = new Thickness(0), FontSize = printSettings.FontSize, TextAlignment = TextAlignment.Left, FontFamily= new FontFamily(printSettings.Font) };
                
                par.Inlines.Add(textToPrint);
                sec.Blocks.Add(par);
                document.Blocks.Add(sec);
                pd.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, "galmeZa PrintJob");
            }
            catch (Exception exc)
            {
                Log.Error(exc, "An error occurred during print operation");
            }
        }


        /// <summary>
        /// Splits on commas and requires exactly four parts, read in Thickness order: left, top,
        /// right, bottom. For example, "5,10,5,10" gives left 5, top 10, right 5 and bottom 10. A
        /// wrong count throws, and a null string throws on Split; in Print both reach the catch and
        /// are logged.
        /// </summary>
        private static Thickness GenerateThickness(string marginStr)
        {
            var split = marginStr.Split(',');
            if (split.Length != 4)
            {
                throw new InvalidOperationException("More or less than four (4) printing margins specified.");
            }
            var margins = split.Select(m => m.Parse<double>()).ToList();
            return new Thickness(margins[0], margins[1], margins[2], margins[3]);
        }

    }
}
