/*
 * Turns a list of fan display models into one PDF file with one page per model. Run builds one
 * document per model through GetPage, merges them in list order and writes the result to the given
 * path. GetPage picks the page component from the fan's SelectionMode string; modes "0" to "3"
 * share the same A4 page setup with 2 cm margins and white background and differ only in which
 * dynamic component fills the content. Mode "4" throws, and any other value yields null.
 */
using QuestPDF;
using QuestPDF.Elements;
using QuestPDF.Elements.Table;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using QuestPDF.Skia;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DalnoRio.Data;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using static QuestPDF.Helpers.Colors;
using System.Security.Policy;

namespace DalnoRio.Tools.Report
{
    public class AcFanReportPdf
    {
        /// <summary>
        /// Pages follow list order; a model whose mode matches no branch contributes null from
        /// GetPage.
        /// </summary>
        public void Run(List<ACFanDisplayModel> list,string filePath)
        {
            var pages = new List<IDocument>();
            foreach (var it in list) {
                pages.Add(this.GetPage(it));
            }
            // QuestPDF composes pages while generating, so exceptions from a page, such as a
            // failed curve drawing, surface from this call.
            QuestPDF.Fluent.Document.Merge(pages)
              .GeneratePdf(filePath);
        }


     


        private IDocument GetPage(ACFanDisplayModel basicInfo)
        {
            // SelectionMode "0", "1", "2" and "3" map to AcBeltFanPage, AcDirectFanPage,
            // AcAxialFanPage and AcPipeFanPage in turn.
            if (basicInfo.SelectionFanItem.AcSelectionFanItem.SelectionMode == "0")
            {
                // Each branch wraps a single created document in Document.Merge before returning
                // it as an IDocument.
                return Document.Merge(Document.Create(container =>
                {
                    container.Page(page =>
                    {


                        page.Size(PageSizes.A4);
                        page.Margin(2, Unit.Centimetre);
                        page.PageColor(Colors.White);


                        // The dynamic component receives the page's content area and lays out the
                        // whole report itself.
                        page.Content()
                           .Dynamic(new AcBeltFanPage(basicInfo));




                    });
                }));
            }
            else if (basicInfo.SelectionFanItem.AcSelectionFanItem.SelectionMode == "1") {
                return Document.Merge(Document.Create(container =>
                {
                    container.Page(page =>
                    {
                        page.Size(PageSizes.A4);
                        page.Margin(2, Unit.Centimetre);
                        page.PageColor(Colors.White);
                        page.Content()
                           .Dynamic(new AcDirectFanPage(basicInfo));
                    });
                }));
            } 
            else if (basicInfo.SelectionFanItem.AcSelectionFanItem.SelectionMode == "2")
            {
                return Document.Merge(Document.Create(container =>
                {
                    container.Page(page =>
                    {
                        page.Size(PageSizes.A4);
                        page.Margin(2, Unit.Centimetre);
                        page.PageColor(Colors.White);
                        page.Content()
                           .Dynamic(new AcAxialFanPage(basicInfo));
                    });
                }));
            }
            else if (basicInfo.SelectionFanItem.AcSelectionFanItem.SelectionMode == "3")
            {
                return Document.Merge(Document.Create(container =>
                {
                    container.Page(page =>
                    {
                        page.Size(PageSizes.A4);
                        page.Margin(2, Unit.Centimetre);
                        page.PageColor(Colors.White);
                        page.Content()
                           .Dynamic(new AcPipeFanPage(basicInfo));
                    });
                }));
            }
            else if (basicInfo.SelectionFanItem.AcSelectionFanItem.SelectionMode == "4")
            {
             // Mode "4" throws, which aborts Run for the whole list.
             throw new Exception("暂不支持ROOF");
            }
            // Reached for any other SelectionMode, including null.
            return null;
        }
    }
}
