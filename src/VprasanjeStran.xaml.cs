/*
 * Shows one question of the questionnaire held by AppManager, chosen by AppManager's shared
 * category and question indices, and lets the user answer with four radio buttons, step forward or
 * back, or jump to any question. Every navigation handler first writes the radio state back to the
 * shown question with ShraniOdgovor, then changes AppManager's indices and calls
 * NaloziPodatkeNaZaslon. That method rebinds the page, restores the radio selection, recomputes
 * progress and rebuilds the navigation grid. Past the last question, the report page FinalStran
 * opens only when no positively weighted question is left unanswered. Going home resets the
 * indices, reloads the data, keeps the language and swaps in a new MainWindow.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace OpenReady
{
    public partial class VprasanjeStran : Page
    {
        /// <summary>
        /// The question currently on screen. ShraniOdgovor writes into it, so NaloziPodatkeNaZaslon
        /// must set it before any handler can save.
        /// </summary>
        private Vprasanje trenutnoVprasanje;

        public VprasanjeStran()
        {
            InitializeComponent();
            // Labels are set before the data loads, and the progress texts built during loading
            // also follow AppManager.JeAnglescina.
            NastaviJezik();
            NaloziPodatkeNaZaslon();
        }

        private void NastaviJezik()
        {
            bool jeAng = AppManager.JeAnglescina;

            if (jeAng)
            {
                TxtNavigacija.Text = "NAVIGATION";
                BtnNazaj.Content = "← Previous page";
                BtnNaprej.Content = "Next";
                TxtDomov.Text = "Home";
            }
            else
            {
                TxtNavigacija.Text = "NAVIGACIJA";
                BtnNazaj.Content = "← Prejšnja stran";
                BtnNaprej.Content = "Naprej";
                TxtDomov.Text = "Domov";
            }
        }

        private void NaloziPodatkeNaZaslon()
        {
            VprasalnikModel vprasalnik = AppManager.PridobiVprasalnik();
            // The indices are used without a bounds check here, so every handler that changes them
            // must keep them inside the questionnaire.
            Kategorija trenutnaKat = vprasalnik.Kategorije[AppManager.TrenutnaKategorijaIndex];
            trenutnoVprasanje = trenutnaKat.Vprasanja[AppManager.TrenutnoVprasanjeIndex];

            // Osveži meni DataContext, da XAML prebere pravi podnaslov
            this.DataContext = null;
            this.DataContext = trenutnoVprasanje;

            // The shown category number is one-based, while AppManager stores zero-based indices.
            TxtCategoryIndex.Text = (AppManager.TrenutnaKategorijaIndex + 1).ToString();

            string izpisanoIme = trenutnaKat.Ime;

            // Če ime vsebuje piko, se prikaže le besedilo za prvo piko
            if (izpisanoIme.Contains("."))
            {
                // IndexOf finds only the first dot, so a name "2.1 Data" is shown as "1 Data".
                TxtCategoryName.Text = izpisanoIme.Substring(izpisanoIme.IndexOf('.') + 1).Trim();
            }
            else
            {
                TxtCategoryName.Text = izpisanoIme;
            }

            // Označi izbrani odgovor
            Radio0.IsChecked = (trenutnoVprasanje.IzbranOdgovorIndex == 0);
            // An IzbranOdgovorIndex of -1, or any value outside 0 to 3, leaves all four radios
            // unchecked.
            Radio1.IsChecked = (trenutnoVprasanje.IzbranOdgovorIndex == 1);
            Radio2.IsChecked = (trenutnoVprasanje.IzbranOdgovorIndex == 2);
            Radio3.IsChecked = (trenutnoVprasanje.IzbranOdgovorIndex == 3);

            PosodobiNapredek();

            // Pokliči metodo, ki zgradi navigacijski meni
            ZgradiNavigacijo();
        }

        /// <summary>
        /// Rebuilds the navigation panel from scratch on every load. Each category gets a header
        /// and a wrapping row of buttons, one per question, whose colours reflect the state at the
        /// moment of the rebuild.
        /// </summary>
        private void ZgradiNavigacijo()
        {
            // Clearing is needed because this runs on every question change, and otherwise each
            // call would stack another full copy of the grid.
            PnlNavigacija.Children.Clear();

            StackPanel glavniNavPanel = new StackPanel();
            glavniNavPanel.Margin = new Thickness(5, 0, 5, 10);

            for (int katIdx = 0; katIdx < AppManager.PridobiVprasalnik().Kategorije.Count; katIdx++)
            {
                Kategorija kat = AppManager.PridobiVprasalnik().Kategorije[katIdx];

                // 1. Naslov kategorije
                TextBlock tbKat = new TextBlock();
                string formattedHeader = kat.Ime.ToUpper();
                // The number is added only when it is not already there. At index 0, "Governance"
                // becomes "1. GOVERNANCE", while "1. Governance" upper-cases to "1. GOVERNANCE"
                // and is kept as is.
                if (!formattedHeader.StartsWith((katIdx + 1) + "."))
                {
                    tbKat.Text = $"{katIdx + 1}. {formattedHeader}";
                }
                else
                {
                    tbKat.Text = formattedHeader;
                }

                tbKat.FontWeight = FontWeights.SemiBold;
                tbKat.FontSize = 11;
                tbKat.Foreground = Barva("#486581");
                tbKat.Margin = new Thickness(0, 15, 0, 6);
                tbKat.TextWrapping = TextWrapping.Wrap;
                glavniNavPanel.Children.Add(tbKat);

                // 2. Vrstica s številkami vprašanj
                WrapPanel wp = new WrapPanel();
                wp.Orientation = Orientation.Horizontal;
                wp.Margin = new Thickness(0, 0, 0, 10);

                for (int vpIdx = 0; vpIdx < kat.Vprasanja.Count; vpIdx++)
                {
                    Vprasanje vp = kat.Vprasanja[vpIdx];

                    Button btnCelica = new Button();
                    btnCelica.Width = 46;
                    btnCelica.Height = 40;
                    btnCelica.Margin = new Thickness(0, 0, 6, 6);
                    // The label is one-based: the third question of the second category reads
                    // "2.3".
                    btnCelica.Content = $"{katIdx + 1}.{vpIdx + 1}";
                    btnCelica.Cursor = Cursors.Hand;
                    btnCelica.FontWeight = FontWeights.Bold;
                    btnCelica.FontSize = 13;

                    // The Tag keeps zero-based indices, for example "1,2" for that same button,
                    // and BtnNavigacijaSkok_Click parses it back.
                    btnCelica.Tag = $"{katIdx},{vpIdx}";
                    btnCelica.Click += BtnNavigacijaSkok_Click;

                    // The current-question style wins over the answered style, so an answered
                    // current question is still shown as current.
                    bool jeTrenutno = (katIdx == AppManager.TrenutnaKategorijaIndex && vpIdx == AppManager.TrenutnoVprasanjeIndex);
                    // -1 is the unanswered marker, the same value that ShraniOdgovor writes when
                    // no radio is checked.
                    bool jeOdgovorjeno = (vp.IzbranOdgovorIndex != -1);

                    if (jeTrenutno)
                    {
                        btnCelica.Background = Barva("#F0F7FF");
                        btnCelica.BorderBrush = Barva("#005A9E");
                        btnCelica.BorderThickness = new Thickness(2);
                        btnCelica.Foreground = Barva("#005A9E");
                    }
                    else if (jeOdgovorjeno)
                    {
                        btnCelica.Background = Barva("#E8F5E9");
                        btnCelica.BorderBrush = Barva("#4CAF50");
                        btnCelica.BorderThickness = new Thickness(1);
                        btnCelica.Foreground = Barva("#2E7D32");
                    }
                    else
                    {
                        btnCelica.Background = Brushes.White;
                        btnCelica.BorderBrush = Barva("#CBD5E1");
                        btnCelica.BorderThickness = new Thickness(1);
                        btnCelica.Foreground = Barva("#486581");
                    }

                    wp.Children.Add(btnCelica);
                }

                glavniNavPanel.Children.Add(wp);
            }

            PnlNavigacija.Children.Add(glavniNavPanel);
        }

        private void BtnNavigacijaSkok_Click(object sender, RoutedEventArgs e)
        {
            // The save must come before the indices change, because NaloziPodatkeNaZaslon replaces
            // trenutnoVprasanje and resets the radios, which would lose the selection.
            ShraniOdgovor();

            if (sender is Button clickedBtn && clickedBtn.Tag is string tagString)
            {
                string[] koordinate = tagString.Split(',');
                // With the Tag "1,2", ciljKat is 1 and ciljVp is 2.
                int ciljKat = int.Parse(koordinate[0]);
                int ciljVp = int.Parse(koordinate[1]);

                AppManager.TrenutnaKategorijaIndex = ciljKat;
                AppManager.TrenutnoVprasanjeIndex = ciljVp;

                NaloziPodatkeNaZaslon();
            }
        }

        /// <summary>
        /// Computes the one-based overall position as the question count of all earlier categories,
        /// plus the index inside the current category, plus one. With categories of 4 and 5
        /// questions, category 1 and index 2 give 4 + 2 + 1 = 7 of 9.
        /// </summary>
        private void PosodobiNapredek()
        {
            int skupajVprasanj = 0;
            int trenutnoOstevilcenje = 0;
            int stOdgovorjenih = 0;

            for (int i = 0; i < AppManager.PridobiVprasalnik().Kategorije.Count; i++)
            {
                Kategorija kat = AppManager.PridobiVprasalnik().Kategorije[i];
                skupajVprasanj += kat.Vprasanja.Count;

                // Preštejemo, koliko vprašanj je že uspešno izbranih
                foreach (var vp in kat.Vprasanja)
                {
                    // Answered questions are counted across the whole questionnaire, not only up
                    // to the current position.
                    if (vp.IzbranOdgovorIndex != -1) stOdgovorjenih++;
                }

                if (i < AppManager.TrenutnaKategorijaIndex)
                {
                    trenutnoOstevilcenje += kat.Vprasanja.Count;
                }
                else if (i == AppManager.TrenutnaKategorijaIndex)
                {
                    trenutnoOstevilcenje += AppManager.TrenutnoVprasanjeIndex;
                }
            }
            trenutnoOstevilcenje++;

            // When there are no questions at all, the progress bar and labels keep their previous
            // values.
            if (skupajVprasanj > 0)
            {
                SledilnikNapredka.Maximum = skupajVprasanj;
                // The bar shows the position in the questionnaire, not the number of answers.
                SledilnikNapredka.Value = trenutnoOstevilcenje;

                int preostalih = skupajVprasanj - stOdgovorjenih;

                if (AppManager.JeAnglescina)
                {
                    TxtProgressLabel.Text = $"Question {trenutnoOstevilcenje} of {skupajVprasanj}";
                    TxtProgressCount.Text = $"{stOdgovorjenih} answered · {preostalih} remaining";
                }
                else
                {
                    TxtProgressLabel.Text = $"Vprašanje {trenutnoOstevilcenje} od {skupajVprasanj}";
                    TxtProgressCount.Text = $"{stOdgovorjenih} odgovorjenih · {preostalih} preostalih";
                }

                TxtNavCount.Text = $"{trenutnoOstevilcenje}/{skupajVprasanj}";
            }
        }

        /// <summary>
        /// The first checked radio wins. With none checked, -1 is stored, which clears an earlier
        /// answer.
        /// </summary>
        private void ShraniOdgovor()
        {
            if (Radio0.IsChecked == true) trenutnoVprasanje.IzbranOdgovorIndex = 0;
            else if (Radio1.IsChecked == true) trenutnoVprasanje.IzbranOdgovorIndex = 1;
            else if (Radio2.IsChecked == true) trenutnoVprasanje.IzbranOdgovorIndex = 2;
            else if (Radio3.IsChecked == true) trenutnoVprasanje.IzbranOdgovorIndex = 3;
            else trenutnoVprasanje.IzbranOdgovorIndex = -1;
        }

        private void BtnNaprej_Click(object sender, RoutedEventArgs e)
        {
            ShraniOdgovor();

            VprasalnikModel vprasalnik = AppManager.PridobiVprasalnik();
            Kategorija trenutnaKat = vprasalnik.Kategorije[AppManager.TrenutnaKategorijaIndex];

            // Moves within the category while a later question exists.
            if (AppManager.TrenutnoVprasanjeIndex < trenutnaKat.Vprasanja.Count - 1)
            {
                AppManager.TrenutnoVprasanjeIndex++;
                NaloziPodatkeNaZaslon();
            }
            else
            {
                // At the end of a category, moves to the first question of the next category.
                if (AppManager.TrenutnaKategorijaIndex < vprasalnik.Kategorije.Count - 1)
                {
                    AppManager.TrenutnaKategorijaIndex++;
                    AppManager.TrenutnoVprasanjeIndex = 0;
                    NaloziPodatkeNaZaslon();
                }
                else
                {
                    // PREVERJANJE PRAZNIH MEST PRED PREHODOM V KONČNO POROČILO
                    List<string> incompleteQuestions = new List<string>();

                    foreach (var kategorija in vprasalnik.Kategorije)
                    {
                        foreach (var vprasanje in kategorija.Vprasanja)
                        {
                            // Preveri samo vprašanja s pozitivno utežjo, ki niso izbrana
                            if (vprasanje.Utez > 0 && vprasanje.IzbranOdgovorIndex == -1)
                            {
                                // The warning lists the questions by their Podnaslov text.
                                incompleteQuestions.Add(vprasanje.Podnaslov);
                            }
                        }
                    }

                    if (incompleteQuestions.Count > 0)
                    {
                        string seznamManjkajocih = string.Join("\n", incompleteQuestions);
                        string opozorilo = AppManager.JeAnglescina ? "Before receiving the final report, you must answer all questions.\n\nMissing answers for the following attributes:\n\n" + seznamManjkajocih :
                                                                     "Preden prejmete končno poročilo, morate izpolniti vsa vprašanja.\n\nManjkajo odgovori pri naslednjih atributih:\n\n" + seznamManjkajocih;
                        string title = AppManager.JeAnglescina ? "Missing answers" : "Manjkajoči odgovori";

                        MessageBox.Show(opozorilo, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return; // Prepreči premik na končno poročilo
                    }
                    else
                    {
                        // If the page is not hosted in a window, clicking does nothing.
                        Window okno = Window.GetWindow(this);
                        if (okno != null)
                        {
                            // Replaces the whole content of the window, including this page.
                            okno.Content = new FinalStran();
                        }
                    }
                }
            }
        }

        private void BtnNazaj_Click(object sender, RoutedEventArgs e)
        {
            ShraniOdgovor();

            // Stepping back from the first question of a category lands on the last question of
            // the previous one.
            if (AppManager.TrenutnoVprasanjeIndex > 0)
            {
                AppManager.TrenutnoVprasanjeIndex--;
                NaloziPodatkeNaZaslon();
            }
            else if (AppManager.TrenutnaKategorijaIndex > 0)
            {
                AppManager.TrenutnaKategorijaIndex--;
                VprasalnikModel vprasalnik = AppManager.PridobiVprasalnik();
                AppManager.TrenutnoVprasanjeIndex = vprasalnik.Kategorije[AppManager.TrenutnaKategorijaIndex].Vprasanja.Count - 1;
                NaloziPodatkeNaZaslon();
            }
            else
            {
                // Only on the very first question does going back offer to leave the
                // questionnaire.
                string vprasanje = AppManager.JeAnglescina ? "You are on the first question. Do you want to quit and return to the main screen?" :
                                   "Ste na prvem vprašanju. Ali želite prekiniti reševanje in se vrniti na začetni zaslon?";
                string title = AppManager.JeAnglescina ? "Return to start" : "Vrnitev na začetek";

                MessageBoxResult result = MessageBox.Show(vprasanje, title, MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    VrniSeNaGlavnoStran();
                }
            }
        }

        private void BtnDomov_Click(object sender, RoutedEventArgs e)
        {
            // Saving first keeps the selection when the user answers No.
            ShraniOdgovor();

            string vprasanje = AppManager.JeAnglescina ? "Are you sure you want to quit and return to the main screen? Unsaved data will be lost." :
                               "Ali res želite prekiniti reševanje in se vrniti na začetni zaslon? Neshranjeni podatki bodo izgubljeni.";
            string title = AppManager.JeAnglescina ? "Return to start" : "Vrnitev na začetek";

            MessageBoxResult rezultatVprasanja = MessageBox.Show(vprasanje, title, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (rezultatVprasanja == MessageBoxResult.Yes)
            {
                VrniSeNaGlavnoStran();
            }
        }

        private void VrniSeNaGlavnoStran()
        {
            // The indices are reset so the next session starts at the first question.
            AppManager.TrenutnaKategorijaIndex = 0;
            AppManager.TrenutnoVprasanjeIndex = 0;

            // The language flag is captured before NaloziPodatke and written back after it, so the
            // chosen language carries over past the reload.
            bool angVerzija = AppManager.JeAnglescina;
            AppManager.NaloziPodatke();
            AppManager.JeAnglescina = angVerzija;

            MainWindow novoOkno = new MainWindow();
            // The language toggle on the new main window is set to match the kept language.
            if (angVerzija) novoOkno.BtnEN.IsChecked = true;
            else novoOkno.BtnSL.IsChecked = true;

            // The new window is shown before the old one closes, so the application always has an
            // open window; under WPF's default shutdown mode, closing the last window first could
            // end the application.
            novoOkno.Show();

            Window okno = Window.GetWindow(this);
            if (okno != null)
            {
                okno.Close();
            }
        }

        /// <summary>
        /// Turns a hex colour string into a brush, using black when the conversion yields no Brush.
        /// </summary>
        private static Brush Barva(string hex)
        {
            Brush copic = new BrushConverter().ConvertFromString(hex) as Brush;
            if (copic == null)
            {
                copic = Brushes.Black;
            }
            return copic;
        }
    }
}
