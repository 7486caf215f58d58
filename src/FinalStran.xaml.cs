/*
 * Shows the final maturity result of the completed questionnaire held by AppManager and offers
 * four actions: view the chosen answers, preview the recommendations, export a PDF report, or go
 * back to the start. The constructor fills the fixed texts for the current language and then
 * writes the computed category percentages, total score, level and score colour into the page. The
 * recommendation preview and the PDF export walk the same categories and questions with the same
 * test: VkljuciPriporocilo must pass, the list must be longer than the chosen index, and the text
 * must not be blank. The PDF export reads its scores and labels back from the on-screen text
 * blocks and from _trenutnaBarvaRezultata, so the constructor's calculation must have run first.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using Colors = QuestPDF.Helpers.Colors;

namespace OpenReady
{
    public partial class FinalStran : Page
    {
        /// <summary>
        /// Hex colour of the total score. IzracunajInPrikazi replaces this default, and the PDF
        /// export reuses the string so the report matches the screen.
        /// </summary>
        private string _trenutnaBarvaRezultata = "#102A43";

        public FinalStran()
        {
            InitializeComponent();
            // QuestPDF needs a license type set before it generates a document, so it is set here,
            // before any export click.
            QuestPDF.Settings.License = LicenseType.Community;
            // The order matters. NastaviJezik first writes default category labels, and
            // IzracunajInPrikazi then overwrites them with the questionnaire's own category names.
            NastaviJezik();
            IzracunajInPrikazi();
        }

        /// <summary>
        /// Picks one of two fixed text sets from AppManager.JeAnglescina. The eight category labels
        /// set here stay on screen only where the questionnaire has no category at that position.
        /// </summary>
        private void NastaviJezik()
        {
            if (AppManager.JeAnglescina)
            {
                TxtGlavniNaslov.Text = "Maturity Assessment";
                TxtZahvala.Text = "Thank you for completing the questionnaire. Here is your summary.";
                TxtOpozorilo.Text = "The system does not save reports, so we recommend downloading it to your computer.";
                TxtDosegliSte.Text = "Y O U   S C O R E D";
                TxtKat1Label.Text = "1. Strategic orientation:"; TxtKat2Label.Text = "2. External context:"; TxtKat3Label.Text = "3. Prevailing attitude:"; TxtKat4Label.Text = "4. Systemic framework:";
                TxtKat5Label.Text = "5. Organisational culture:"; TxtKat6Label.Text = "6. Collaboration:"; TxtKat7Label.Text = "7. Employees:"; TxtKat8Label.Text = "8. Data quality:";
                TxtBtnDomov.Text = "Home"; TxtBtnOgled.Text = "View Answers"; TxtBtnPredogled.Text = "Preview Report"; TxtBtnPrenos.Text = "Download Report";
                TxtNoga.Text = "Review the report, follow the guidelines, and improve your organization's maturity for open data co-creation.";
            }
            else
            {
                TxtGlavniNaslov.Text = "Ocena zrelosti";
                TxtZahvala.Text = "Hvala za izpolnjevanje vprašalnika. Tu je vaš povzetek.";
                TxtOpozorilo.Text = "Sistem poročil ne hrani, zato priporočamo, da poročilo shranite na svoj računalnik.";
                TxtDosegliSte.Text = "D O S E G L I   S T E";
                TxtKat1Label.Text = "1. Strateška usmerjenost:"; TxtKat2Label.Text = "2. Zunanji kontekst:"; TxtKat3Label.Text = "3. Prevladujoč odnos:"; TxtKat4Label.Text = "4. Sistemski okvir:";
                TxtKat5Label.Text = "5. Organizacijska kultura:"; TxtKat6Label.Text = "6. Sodelovanje:"; TxtKat7Label.Text = "7. Zaposleni:"; TxtKat8Label.Text = "8. Kakovost podatkov:";
                TxtBtnDomov.Text = "Domov"; TxtBtnOgled.Text = "Ogled Odgovorov"; TxtBtnPredogled.Text = "Predogled Poročila"; TxtBtnPrenos.Text = "Prenos Poročila";
                TxtNoga.Text = "Oglejte si poročilo, sledite usmeritvam in izboljšajte zrelost vaše organizacije za soustvarjanje na osnovi odprtih podatkov.";
            }
        }

        private void IzracunajInPrikazi()
        {
            // The result is computed once here. All later percentages and the level are taken from
            // this object or from the text blocks it fills.
            var rezultatIzracuna = ZrelostniIzracun.Izracunaj(AppManager.PridobiVprasalnik());
            TextBlock[] UI_Kategorije = { TxtKat1, TxtKat2, TxtKat3, TxtKat4, TxtKat5, TxtKat6, TxtKat7, TxtKat8 };
            TextBlock[] UI_Labele = { TxtKat1Label, TxtKat2Label, TxtKat3Label, TxtKat4Label, TxtKat5Label, TxtKat6Label, TxtKat7Label, TxtKat8Label };

            // The loop stops at whichever is shorter, the computed percentages or the eight
            // display slots. Categories past the eighth are never shown, and unused slots are left
            // as they were.
            for (int i = 0; i < rezultatIzracuna.OdstotkiPoKategorijah.Count && i < UI_Kategorije.Length; i++)
            {
                UI_Kategorije[i].Text = $"{rezultatIzracuna.OdstotkiPoKategorijah[i]}%";
                // A label is replaced only when a category exists at the same index, and a colon
                // is added after its name.
                if (i < AppManager.PridobiVprasalnik().Kategorije.Count) UI_Labele[i].Text = AppManager.PridobiVprasalnik().Kategorije[i].Ime + ":";
            }

            int skupniOdstotek = rezultatIzracuna.SkupniOdstotek;
            TxtSkupnaOcena.Text = $"{skupniOdstotek}%";
            // The level text depends on both the total percentage and the language.
            TxtSkupnaRaven.Text = ZrelostniIzracun.DolociRaven(skupniOdstotek, AppManager.JeAnglescina);

            // Each band's upper bound is inclusive. For example, 25 gets the first colour, 50 the
            // second, 51 the third and 76 the last.
            if (skupniOdstotek <= 25) _trenutnaBarvaRezultata = "#B8C0CC";
            else if (skupniOdstotek <= 50) _trenutnaBarvaRezultata = "#6C63B8";
            else if (skupniOdstotek <= 75) _trenutnaBarvaRezultata = "#3F51B5";
            else _trenutnaBarvaRezultata = "#0F766E";

            // ConvertFromString returns an object, so the result is cast to Brush. Black is the
            // fallback if the cast fails.
            var barva = new BrushConverter().ConvertFromString(_trenutnaBarvaRezultata) as Brush ?? Brushes.Black;
            TxtSkupnaOcena.Foreground = barva;
            TxtSkupnaRaven.Foreground = barva;
        }

        // Pomožna metoda za odstranitev prefiksa "Od aaaa:" ali "From aaaa:" iz priporočila
        private string OdstraniRavenPrefix(string besedilo)
        {
            // Leading whitespace is always removed, even when no prefix is found.
            string obrezanoBesedilo = besedilo.TrimStart();
            // The match ignores case, so any text starting with "Od " or "From " loses everything
            // up to and including its first colon. For example, "  From level 2: Publish data"
            // becomes "Publish data".
            if (obrezanoBesedilo.StartsWith("Od ", StringComparison.OrdinalIgnoreCase) || obrezanoBesedilo.StartsWith("From ", StringComparison.OrdinalIgnoreCase))
            {
                int indexDvopicja = obrezanoBesedilo.IndexOf(':');
                // Text with a matching start but no colon is returned only trimmed, not cut.
                if (indexDvopicja >= 0)
                {
                    return obrezanoBesedilo.Substring(indexDvopicja + 1).TrimStart();
                }
            }
            return obrezanoBesedilo;
        }

        /// <summary>
        /// Builds a plain-text list of each category's questions with the chosen answer, and shows
        /// it in an InfoStran that replaces this page in the same window.
        /// </summary>
        private void BtnOgledOdgovorov_Click(object sender, RoutedEventArgs e)
        {
            var poročiloOdgovorov = new StringBuilder();
            if (AppManager.JeAnglescina) poročiloOdgovorov.AppendLine("Here is an overview of all your selected answers:\n");
            else poročiloOdgovorov.AppendLine("Tukaj je pregled vseh vaših izbranih odgovorov:\n");

            // Weight lines appear only when AppManager reports changed weights. Otherwise an empty
            // line takes their place, so each entry stays equally spaced.
            bool kažiUtež = AppManager.SoUteziSpremenjene();

            foreach (var kat in AppManager.PridobiVprasalnik().Kategorije)
            {
                // A category with no name gets a fixed fallback heading, so the "--- ---" line
                // never ends up empty.
                string imeKatUpper = string.IsNullOrEmpty(kat.Ime) ? "KATEGORIJA" : kat.Ime.ToUpper();
                poročiloOdgovorov.AppendLine($"--- {imeKatUpper} ---");

                foreach (var vpr in kat.Vprasanja)
                {
                    string imeVpr = string.IsNullOrEmpty(vpr.Podnaslov) ? "Vprašanje" : vpr.Podnaslov;
                    poročiloOdgovorov.AppendLine(imeVpr);

                    // An index outside the answer list, such as -1, prints the "no answer" text
                    // instead of throwing.
                    string izbran = (vpr.IzbranOdgovorIndex >= 0 && vpr.IzbranOdgovorIndex < vpr.Odgovori.Count) ? vpr.Odgovori[vpr.IzbranOdgovorIndex] : (AppManager.JeAnglescina ? "No answer" : "Ni odgovora");
                    poročiloOdgovorov.AppendLine(AppManager.JeAnglescina ? "Answer: " + izbran : "Odgovor: " + izbran);
                    if (kažiUtež) poročiloOdgovorov.AppendLine(AppManager.JeAnglescina ? $"Weight: {vpr.Utez}\n" : $"Utež: {vpr.Utez}\n");
                    else poročiloOdgovorov.AppendLine("");
                }
                poročiloOdgovorov.AppendLine("");
            }

            // GetWindow returns null when the page is not hosted in a window. In that case the
            // built text is simply dropped.
            Window? trenutnoOkno = Window.GetWindow(this);
            if (trenutnoOkno != null)
            {
                string naslovGumba = AppManager.JeAnglescina ? "View your answers" : "Ogled vaših odgovorov";
                // This page is passed along with the text, and the window's Content is swapped for
                // the new InfoStran.
                trenutnoOkno.Content = new InfoStran(naslovGumba, poročiloOdgovorov.ToString(), this);
            }
        }

        private void BtnPredogled_Click(object sender, RoutedEventArgs e)
        {
            var predogled = new StringBuilder();
            // Removes a "Raven: " or "Level: " prefix from the level text so only the level name
            // sits in the parentheses. For example, "Level: X" becomes "X".
            string čistaRaven = TxtSkupnaRaven.Text.Replace("Raven: ", "").Replace("Level: ", "");

            if (AppManager.JeAnglescina)
            {
                predogled.AppendLine($"Your overall maturity score is {TxtSkupnaOcena.Text} ({čistaRaven}).\n");
                predogled.AppendLine("Based on your answers, we have prepared the following recommendations for improvement:\n");
            }
            else
            {
                predogled.AppendLine($"Vaša skupna ocena zrelosti je {TxtSkupnaOcena.Text} ({čistaRaven}).\n");
                predogled.AppendLine("Na podlagi vaših odgovorov smo pripravili naslednja priporočila za izboljšave:\n");
            }

            // Counts the recommendations actually written. Zero triggers the congratulations text
            // below.
            int stevecPriporocil = 0;
            foreach (var kat in AppManager.PridobiVprasalnik().Kategorije)
            {
                bool jeKategorijaPolna = false;
                // Each category's entries are buffered first, so its heading is written only if at
                // least one recommendation made it in.
                var vmesnoBesedilo = new StringBuilder();

                foreach (var vpr in kat.Vprasanja)
                {
                    // The null check runs before Count. The Count test stops an index past the end
                    // of the list from reaching the indexer.
                    if (ZrelostniIzracun.VkljuciPriporocilo(vpr) && vpr.Priporocila != null && vpr.Priporocila.Count > vpr.IzbranOdgovorIndex)
                    {
                        string doticnoPriporocilo = vpr.Priporocila[vpr.IzbranOdgovorIndex];
                        // A blank recommendation for the chosen answer is skipped, so it neither
                        // marks the category as filled nor adds to the count.
                        if (!string.IsNullOrWhiteSpace(doticnoPriporocilo))
                        {
                            doticnoPriporocilo = OdstraniRavenPrefix(doticnoPriporocilo);
                            string imeVprUpper = string.IsNullOrEmpty(vpr.Podnaslov) ? "VPRAŠANJE" : vpr.Podnaslov.ToUpper();
                            vmesnoBesedilo.AppendLine($"• {imeVprUpper}");
                            vmesnoBesedilo.AppendLine($"{doticnoPriporocilo}\n");
                            jeKategorijaPolna = true;
                            stevecPriporocil++;
                        }
                    }
                }

                if (jeKategorijaPolna)
                {
                    string imeKatUpper = string.IsNullOrEmpty(kat.Ime) ? "KATEGORIJA" : kat.Ime.ToUpper();
                    predogled.AppendLine($"--- {imeKatUpper} ---\n");
                    predogled.Append(vmesnoBesedilo);
                    predogled.AppendLine("");
                }
            }

            if (stevecPriporocil == 0)
            {
                string sporočiloOpomin = AppManager.JeAnglescina ? "Congratulations! Your organization operates optimally and has no identified areas for improvement." : "Čestitamo! Vaša organizacija deluje optimalno in nima zaznanih področij za izboljšave.";
                predogled.AppendLine(sporočiloOpomin);
            }

            Window? trenutnoOkno = Window.GetWindow(this);
            if (trenutnoOkno != null)
            {
                string naslovGumba = AppManager.JeAnglescina ? "Recommendations Preview" : "Predogled priporočil";
                trenutnoOkno.Content = new InfoStran(naslovGumba, predogled.ToString(), this);
            }
        }

        /// <summary>
        /// Writes text into the PDF column as one item per line, turning each [label](target) pair
        /// into a clickable link. "**" markers are removed and CRLF is converted to LF before
        /// splitting.
        /// </summary>
        private void IzpisiZLinki(ColumnDescriptor col, string besedilo)
        {
            Regex linkRegex = new Regex(@"\[([^\]]+)\]\(([^\)]+)\)");
            string[] vrstice = besedilo.Replace("**", "").Replace("\r\n", "\n").Split('\n');

            foreach (var vrstica in vrstice)
            {
                // A blank line becomes an empty, slightly padded item, which keeps paragraph gaps
                // in the PDF.
                if (string.IsNullOrWhiteSpace(vrstica)) { col.Item().PaddingTop(2).Text(""); continue; }
                col.Item().Text(txt =>
                {
                    // zadnjiOdmik marks where the plain text after the last link begins. For
                    // example, "Read [guide](url) today" becomes the span "Read ", a link with
                    // text "guide" pointing to "url", and the span " today".
                    int zadnjiOdmik = 0;
                    foreach (Match ujemanje in linkRegex.Matches(vrstica))
                    {
                        if (ujemanje.Index > zadnjiOdmik) txt.Span(vrstica.Substring(zadnjiOdmik, ujemanje.Index - zadnjiOdmik));
                        // Group 1 is the visible label and group 2 is the target. Link text gets a
                        // fixed blue colour.
                        txt.Hyperlink(ujemanje.Groups[1].Value, ujemanje.Groups[2].Value).FontColor("#0563C1");
                        zadnjiOdmik = ujemanje.Index + ujemanje.Length;
                    }
                    // Text after the last link, or the whole line if it has no links, is added as
                    // a plain span.
                    if (zadnjiOdmik < vrstica.Length) txt.Span(vrstica.Substring(zadnjiOdmik));
                });
            }
        }

        /// <summary>
        /// Asks for a save path, then builds an A4 PDF from the on-screen results and the
        /// questionnaire's recommendations. It reports success or any exception in a message box.
        /// </summary>
        private void BtnPrenos_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "PDF datoteka (*.pdf)|*.pdf" };

            if (AppManager.JeAnglescina)
            {
                dialog.Title = "Save Maturity Report";
                dialog.FileName = "Maturity_Report_OGD.pdf";
            }
            else
            {
                dialog.Title = "Shrani poročilo o zrelosti";
                dialog.FileName = "Porocilo_Zrelosti_OPJS.pdf";
            }

            // ShowDialog returns bool?, so only an explicit true goes on. Cancelling does nothing.
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    // Document.Create only describes the layout. GeneratePdf renders it and writes
                    // the file, and any failure in either step reaches the catch below.
                    Document.Create(container =>
                    {
                        container.Page(page =>
                        {
                            page.Size(PageSizes.A4);
                            page.Margin(2, Unit.Centimetre);
                            page.PageColor(Colors.White);
                            page.DefaultTextStyle(x => x.FontSize(11));

                            string naslovPorocilaPDF = AppManager.JeAnglescina ? "ORGANISATIONAL MATURITY REPORT FOR CO-CREATION BASED ON OGD" : "POROČILO O ORGANIZACIJSKI ZRELOSTI ZA SOUSTVARJANJE NA PODLAGI OPJS";

                            page.Header().BorderBottom(1).BorderColor(Colors.Grey.Lighten2).PaddingBottom(10)
                                .Text(naslovPorocilaPDF).SemiBold().FontSize(16).FontColor("#005A9E");

                            page.Content().PaddingVertical(1, Unit.Centimetre).Column(col =>
                            {
                                col.Spacing(10);
                                string skupnaOcenaTxt = AppManager.JeAnglescina ? "OVERALL SCORE:" : "SKUPNA OCENA:";

                                col.Item().Text(txt =>
                                {
                                    txt.Span(skupnaOcenaTxt + " ").Bold().FontSize(20).FontColor("#102A43");
                                    // The score is coloured with the same hex string chosen for
                                    // the screen.
                                    txt.Span(TxtSkupnaOcena.Text).Bold().FontSize(20).FontColor(_trenutnaBarvaRezultata);
                                });
                                col.Item().Text(TxtSkupnaRaven.Text).SemiBold().FontSize(14).FontColor(_trenutnaBarvaRezultata);

                                col.Item().PaddingTop(15).LineHorizontal(1).LineColor(Colors.Grey.Lighten3);

                                string naslovRezultatov = AppManager.JeAnglescina ? "RESULTS BY CATEGORY" : "REZULTATI PO KATEGORIJAH";
                                col.Item().PaddingTop(10).PaddingBottom(5).Text(naslovRezultatov).Bold().FontSize(14).FontColor("#005A9E");

                                // The rows reuse the text already shown on screen rather than
                                // computing the scores again.
                                TextBlock[] UI_Kategorije = { TxtKat1, TxtKat2, TxtKat3, TxtKat4, TxtKat5, TxtKat6, TxtKat7, TxtKat8 };
                                TextBlock[] UI_Labele = { TxtKat1Label, TxtKat2Label, TxtKat3Label, TxtKat4Label, TxtKat5Label, TxtKat6Label, TxtKat7Label, TxtKat8Label };

                                // The loop runs over the questionnaire's categories but prints
                                // only those that fit the eight on-screen slots.
                                for (int i = 0; i < AppManager.PridobiVprasalnik().Kategorije.Count; i++)
                                {
                                    if (i < UI_Labele.Length)
                                    {
                                        // A for-loop variable is shared across iterations, so the
                                        // lambda gets its own copy of the index.
                                        int indeksKategorije = i;
                                        col.Item().Row(row =>
                                        {
                                            row.ConstantItem(220).Text(UI_Labele[indeksKategorije].Text);
                                            row.AutoItem().Text(UI_Kategorije[indeksKategorije].Text);
                                        });
                                    }
                                }

                                col.Item().PaddingTop(15).LineHorizontal(1).LineColor(Colors.Grey.Lighten3);
                                string naslovPriporocil = AppManager.JeAnglescina ? "RECOMMENDATIONS FOR IMPROVEMENT" : "PRIPOROČILA ZA IZBOLJŠAVE";
                                col.Item().PaddingTop(15).Text(naslovPriporocil).Bold().FontSize(16).FontColor("#005A9E");

                                // Counts the recommendations written to the PDF, which decides
                                // whether the congratulations text is added.
                                int steviloPDFPriporocil = 0;
                                foreach (var kat in AppManager.PridobiVprasalnik().Kategorije)
                                {
                                    bool jeKategorijaPolna = false;
                                    foreach (var vpr in kat.Vprasanja)
                                    {
                                        // This first pass only checks whether the category has at
                                        // least one printable recommendation, so no heading is
                                        // printed for an empty category. It stops at the first
                                        // hit.
                                        if (ZrelostniIzracun.VkljuciPriporocilo(vpr) && vpr.Priporocila != null && vpr.Priporocila.Count > vpr.IzbranOdgovorIndex && !string.IsNullOrWhiteSpace(vpr.Priporocila[vpr.IzbranOdgovorIndex])) { jeKategorijaPolna = true; break; }
                                    }

                                    if (jeKategorijaPolna)
                                    {
                                        string imeKatUpper = string.IsNullOrEmpty(kat.Ime) ? "KATEGORIJA" : kat.Ime.ToUpper();
                                        col.Item().PaddingTop(15).Text(imeKatUpper).Bold().FontSize(13).FontColor("#005A9E");
                                        col.Item().PaddingBottom(5).LineHorizontal(1).LineColor(Colors.Grey.Lighten3);

                                        foreach (var vpr in kat.Vprasanja)
                                        {
                                            // The second pass repeats the same test and prints
                                            // each matching recommendation under its question
                                            // heading.
                                            if (ZrelostniIzracun.VkljuciPriporocilo(vpr) && vpr.Priporocila != null && vpr.Priporocila.Count > vpr.IzbranOdgovorIndex)
                                            {
                                                string doticnoPriporocilo = vpr.Priporocila[vpr.IzbranOdgovorIndex];

                                                if (!string.IsNullOrWhiteSpace(doticnoPriporocilo))
                                                {
                                                    doticnoPriporocilo = OdstraniRavenPrefix(doticnoPriporocilo);
                                                    string imeVprUpper = string.IsNullOrEmpty(vpr.Podnaslov) ? "VPRAŠANJE" : vpr.Podnaslov.ToUpper();
                                                    col.Item().PaddingTop(10).Text(imeVprUpper).Bold().FontColor("#102A43");
                                                    // The text goes through IzpisiZLinki, so links in
                                                    // recommendations become clickable in the PDF.
                                                    IzpisiZLinki(col, doticnoPriporocilo);
                                                    steviloPDFPriporocil++;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (steviloPDFPriporocil == 0)
                                {
                                    string textPDFOpomin = AppManager.JeAnglescina ? "Congratulations! Your organization operates optimally and has no identified areas for improvement." : "Čestitamo! Vaša organizacija deluje optimalno in nima zaznanih področij za izboljšave.";
                                    col.Item().PaddingTop(10).Text(textPDFOpomin);
                                }
                            });

                            // The footer shows "Page n of m". QuestPDF fills in the current and
                            // total page numbers when it renders.
                            page.Footer().AlignCenter().Text(x =>
                            {
                                x.Span(AppManager.JeAnglescina ? "Page " : "Stran ");
                                x.CurrentPageNumber();
                                x.Span(AppManager.JeAnglescina ? " of " : " od ");
                                x.TotalPages();
                            });
                        });
                    }).GeneratePdf(dialog.FileName);

                    string sporocilaUspeha = AppManager.JeAnglescina ? "Saved" : "Shranjeno";
                    // The success message appears only after GeneratePdf has returned without
                    // throwing.
                    MessageBox.Show(AppManager.JeAnglescina ? "The PDF report has been successfully saved to your computer!" : "PDF poročilo je bilo uspešno shranjeno na vaš računalnik!", sporocilaUspeha, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex)
                {
                    string sporocilaNapake = AppManager.JeAnglescina ? "Error" : "Napaka";
                    // The exception message is shown to the user, and nothing is rethrown.
                    MessageBox.Show(AppManager.JeAnglescina ? "An error occurred while saving the PDF.\n\nDetails: " + ex.Message : "Prišlo je do napake pri izdelavi PDF datoteke.\n\nPodrobnosti: " + ex.Message, sporocilaNapake, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then resets the questionnaire position, runs NaloziPodatke, opens
        /// a new MainWindow and closes the window hosting this page.
        /// </summary>
        private void BtnDomov_Click(object sender, RoutedEventArgs e)
        {
            string naslovPotrditveNavigacije = AppManager.JeAnglescina ? "Return to start" : "Vrnitev na začetek";

            MessageBoxResult rezultat = MessageBox.Show(
                AppManager.JeAnglescina ? "Are you sure you want to leave the report and return to the start screen?\nIf you haven't downloaded the report, the results will be lost." : "Ali res želite zapustiti poročilo in se vrniti na začetni zaslon?\nČe poročila niste prenesli, bodo rezultati izgubljeni.", naslovPotrditveNavigacije, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (rezultat == MessageBoxResult.Yes)
            {
                // Both indexes return to zero, so the new window starts at the first category and
                // question.
                AppManager.TrenutnaKategorijaIndex = 0;
                AppManager.TrenutnoVprasanjeIndex = 0;
                AppManager.NaloziPodatke();
                // The new window is shown before the old one closes. With WPF's default shutdown
                // mode, closing the last open window would end the application.
                new MainWindow().Show();
                Window? trenutnoOkno = Window.GetWindow(this);
                if (trenutnoOkno != null) trenutnoOkno.Close();
            }
        }
    }
}
