/*
 * Builds a PDF preview of every category, question and answer option in a questionnaire and writes
 * it to the given path, with fixed labels in English or Slovene depending on the flag. The static
 * constructor sets the QuestPDF license before any document is built. Each page has a header with
 * title and subtitle, a content column that walks categories and then their questions, and a
 * page-numbered footer. Question text and answers pass through a helper that strips bold markers
 * first.
 */
using System;
using System.IO;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace OpenReady
{
    public static class VprasalnikPdfGenerator
    {
        /// <summary>
        /// A static constructor runs before the first call to GenerirajPredogled, so the license is
        /// set before Document.Create, which QuestPDF needs before it will generate output.
        /// </summary>
        static VprasalnikPdfGenerator()
        {
            QuestPDF.Settings.License = LicenseType.Community;
        }

        public static void GenerirajPredogled(VprasalnikModel vprasalnik, bool jeAnglescina, string potDoDatoteke)
        {
            string naslov = jeAnglescina 
                ? "QUESTIONNAIRE PREVIEW – OPEN DATA CO-CREATION MATURITY" 
                : "PREDOGLED VPRAŠALNIKA – ZRELOST ZA SOUSTVARJANJE NA PODLAGI OPJS";

            string podnaslov = jeAnglescina
                ? "This document contains all questions and answer options from the questionnaire."
                : "Ta dokument vsebuje vsa vprašanja in odgovore iz vprašalnika.";

            string odgovoriNaslov = jeAnglescina ? "Answer options:" : "Odgovori:";

            // The layout is only described here; GeneratePdf at the end lays it out and writes the
            // file. Content that runs past one A4 page continues on new pages, each repeating the
            // header and footer.
            Document.Create(container => 
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4);
                    page.Margin(2, Unit.Centimetre);
                    page.PageColor(Colors.White);
                    page.DefaultTextStyle(x => x.FontSize(10));

                    // Header
                    page.Header()
                        .BorderBottom(1).BorderColor(Colors.Grey.Lighten2)
                        .PaddingBottom(8)
                        .Column(col =>
                        {
                            col.Item().Text(naslov).FontSize(14).SemiBold().FontColor("#005A9E");
                            col.Item().PaddingTop(4).Text(podnaslov).FontSize(9).FontColor(Colors.Grey.Darken1);
                        });

                    // Content
                    page.Content()
                        .PaddingVertical(0.8f, Unit.Centimetre)
                        .Column(col =>
                        {
                            // These 8 points of spacing sit between every item in the column and
                            // add to each item's own top or bottom padding.
                            col.Spacing(8);

                            // Categories and questions print in list order. A category with no
                            // questions still gets its title and rule.
                            foreach (var kategorija in vprasalnik.Kategorije)
                            {
                                // Category Title
                                col.Item().PaddingTop(12).Text(kategorija.Ime.ToUpper()).FontSize(12).Bold().FontColor("#102A43");
                                col.Item().PaddingBottom(4).LineHorizontal(1).LineColor(Colors.Grey.Lighten3);

                                foreach (var vprasanje in kategorija.Vprasanja)
                                {
                                    // Question Subtitle
                                    col.Item().PaddingTop(8).Text(vprasanje.Podnaslov).SemiBold().FontColor("#005A9E");

                                    // Question Text
                                    if (!string.IsNullOrWhiteSpace(vprasanje.Besedilo))
                                    {
                                        // Empty or whitespace-only question text is skipped, so no
                                        // blank line is printed for it.
                                        col.Item().PaddingTop(2).Text(OcistiBesedilo(vprasanje.Besedilo));
                                    }

                                    // Answers
                                    if (vprasanje.Odgovori != null && vprasanje.Odgovori.Count > 0)
                                    {
                                        col.Item().PaddingTop(6).Text(odgovoriNaslov).SemiBold().FontSize(9);
                                        
                                        // Numbering comes from list position, starting at 1, so
                                        // the third answer prints as "3. …" whatever its content.
                                        for (int i = 0; i < vprasanje.Odgovori.Count; i++)
                                        {
                                            col.Item().PaddingTop(2).Text($"{i + 1}. {OcistiBesedilo(vprasanje.Odgovori[i])}").FontSize(9);
                                        }
                                    }
                                    
                                    // Bottom spacing for question
                                    col.Item().PaddingTop(6).LineHorizontal(0.5f).LineColor(Colors.Grey.Lighten4);
                                }
                            }
                        });

                    // Footer
                    page.Footer()
                        .AlignCenter()
                        .Text(x =>
                        {
                            x.Span(jeAnglescina ? "Page " : "Stran ");
                            // The current page number and total page count are filled in during
                            // layout, giving for example "Page 2 of 5".
                            x.CurrentPageNumber();
                            x.Span(jeAnglescina ? " of " : " od ");
                            x.TotalPages();
                        });
                });
            })
            .GeneratePdf(potDoDatoteke);
        }

        /// <summary>
        /// Removes every "**", turns Windows line breaks into "\n", then trims. For example,
        /// "**Yes**\r\nno " becomes "Yes\nno".
        /// </summary>
        private static string OcistiBesedilo(string besedilo)
        {
            // Odstrani markdown odebelitve, ker predogled Markdowna ne interpretira.
            return besedilo.Replace("**", string.Empty).Replace("\r\n", "\n").Trim();
        }
    }
}
