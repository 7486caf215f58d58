/*
 * A page for adding a custom question to one category of the shared questionnaire. The constructor
 * fills the labels in the current language and proposes the next ID from the category's position
 * and question count. On save the page checks the required fields, appends a new question with
 * weight 2, writes the whole questionnaire through AppManager.ShraniPodatke and returns the window
 * to Sprememba. Cancelling returns to Sprememba without touching the data.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace OpenReady
{
    public partial class DodajAtributStran : Page
    {
        /// <summary>
        /// Zero-based position of the target category in Kategorije. It decides both the proposed
        /// ID and the list the new question is appended to.
        /// </summary>
        private int _kategorijaIndex;

        public DodajAtributStran(int kategorijaIndex)
        {
            // Must run before NastaviJezik and PripraviPodatke, which write to the named controls
            // it creates.
            InitializeComponent();
            _kategorijaIndex = kategorijaIndex;
            NastaviJezik();
            PripraviPodatke();
        }

        /// <summary>
        /// Texts come from AppManager.JeAnglescina, which is read once here, so the page keeps its
        /// language if the flag changes while it is open.
        /// </summary>
        private void NastaviJezik()
        {
            if (AppManager.JeAnglescina)
            {
                TxtGlavniNaslov.Text = "Add a new attribute";
                TxtPodnaslov.Text = "Extend the questionnaire with a custom question. The new attribute will be assigned a default weight of 2.";
                TxtSekcija1.Text = "1. PLACEMENT";
                TxtLabelKategorija.Text = "Category (Preselected)";
                TxtSekcija2.Text = "2. QUESTION";
                TxtLabelNaslov.Text = "ID AND ATTRIBUTE NAME/TITLE (e.g., 3.3 Data versioning)";
                TxtLabelVprasanje.Text = "WHAT IS THE MAIN QUESTION FOR THE USER?";
                TxtLabelOdgovori.Text = "3. ANSWERS (BY MATURITY LEVELS)";
                TxtLabelOdg0.Text = "INITIAL";
                TxtLabelOdg1.Text = "EMERGING";
                TxtLabelOdg2.Text = "ADVANCED";
                TxtLabelOdg3.Text = "OPTIMAL";
                TxtLabelPriporocila.Text = "4. RECOMMENDATIONS FOR IMPROVEMENT (FOR LEVELS 1-3)";
                TxtLabelPrip0.Text = "FROM INITIAL TO EMERGING";
                TxtLabelPrip1.Text = "FROM EMERGING TO ADVANCED";
                TxtLabelPrip2.Text = "FROM ADVANCED TO OPTIMAL";
                BtnPreklici.Content = "✕ Cancel";
                BtnShrani.Content = "Save attribute";
            }
            else
            {
                TxtGlavniNaslov.Text = "Dodajanje novega atributa";
                TxtPodnaslov.Text = "Razširite vprašalnik z vprašanjem po meri. Novemu atributu bo dodeljena privzeta utež 2.";
                TxtSekcija1.Text = "1. UMESTITEV";
                TxtLabelKategorija.Text = "Kategorija (Predizbrana)";
                TxtSekcija2.Text = "2. VPRAŠANJE";
                TxtLabelNaslov.Text = "ID IN IME/NASLOV ATRIBUTA (npr. 3.3 Verzioniranje podatkov)";
                TxtLabelVprasanje.Text = "KAJ JE GLAVNO VPRAŠANJE ZA UPORABNIKA?";
                TxtLabelOdgovori.Text = "3. ODGOVORI (PO STOPNJAH ZRELOSTI)";
                TxtLabelOdg0.Text = "ZAČETNA";
                TxtLabelOdg1.Text = "RAZVIJAJOČA";
                TxtLabelOdg2.Text = "NAPREDNA";
                TxtLabelOdg3.Text = "OPTIMIZIRANA";
                TxtLabelPriporocila.Text = "4. PRIPOROČILA ZA IZBOLJŠAVE (ZA STOPNJE 1-3)";
                TxtLabelPrip0.Text = "OD ZAČETNE DO RAZVIJAJOČE";
                TxtLabelPrip1.Text = "OD RAZVIJAJOČE DO NAPREDNE";
                TxtLabelPrip2.Text = "OD NAPREDNE DO OPTIMIZIRANE";
                BtnPreklici.Content = "✕ Prekliči";
                BtnShrani.Content = "Shrani atribut";
            }
        }

        private void PripraviPodatke()
        {
            var trenutnaKategorija = AppManager.PridobiVprasalnik().Kategorije[_kategorijaIndex];
            // IDs are one-based: for index 2 with four existing questions, TxtId becomes "3.5".
            int kategorijaStevilka = _kategorijaIndex + 1;
            int trenutnoStVprasanja = trenutnaKategorija.Vprasanja.Count + 1;

            TxtKategorijaInfo.Text = trenutnaKategorija.Ime;
            TxtId.Text = $"{kategorijaStevilka}.{trenutnoStVprasanja}";
        }

        private void BtnPreklici_Click(object sender, RoutedEventArgs e)
        {
            // Input is discarded. Nothing is added to the questionnaire before saving, so no
            // cleanup is needed.
            Window okno = Window.GetWindow(this);
            if (okno != null) okno.Content = new Sprememba();
        }

        private void BtnShrani_Click(object sender, RoutedEventArgs e)
        {
            // Title, question and all four answers are required. The three recommendation fields
            // may stay empty.
            if (string.IsNullOrWhiteSpace(TxtNaslov.Text) ||
                string.IsNullOrWhiteSpace(TxtVprasanje.Text) ||
                string.IsNullOrWhiteSpace(TxtOdg0.Text) ||
                string.IsNullOrWhiteSpace(TxtOdg1.Text) ||
                string.IsNullOrWhiteSpace(TxtOdg2.Text) ||
                string.IsNullOrWhiteSpace(TxtOdg3.Text))
            {
                string naslovOpozorila = AppManager.JeAnglescina ? "Warning" : "Opozorilo";
                MessageBox.Show(AppManager.JeAnglescina ? "Please fill in all fields!" : "Prosimo, izpolnite vsa polja!", naslovOpozorila, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Podnaslov joins the ID with the title, e.g. "3.5" and "Data versioning" give "3.5
            // Data versioning". The fourth recommendation is an empty string, giving Priporocila
            // four entries like Odgovori, while the three filled ones cover the steps up to the
            // optimal level. Utez 2 equals the default that SoUteziSpremenjene checks against, so
            // adding a question does not by itself count as a weight change.
            Vprasanje novoVprasanje = new Vprasanje
            {
                Id = TxtId.Text,
                Podnaslov = TxtId.Text + " " + TxtNaslov.Text,
                Besedilo = TxtVprasanje.Text,
                Odgovori = new List<string> { TxtOdg0.Text, TxtOdg1.Text, TxtOdg2.Text, TxtOdg3.Text },
                Priporocila = new List<string> { TxtPrip0.Text, TxtPrip1.Text, TxtPrip2.Text, "" },
                Utez = 2,
                JePoMeri = true
            };

            // The question is added to the shared in-memory questionnaire before saving. If the
            // save fails it is taken out again and the page stays open, without a success message.
            AppManager.PridobiVprasalnik().Kategorije[_kategorijaIndex].Vprasanja.Add(novoVprasanje);
            if (!AppManager.ShraniPodatke())
            {
                // When ShraniPodatke returns false here, it has already shown its own error
                // message. The page therefore only undoes the in-memory change and keeps the
                // user's input for another try.
                AppManager.PridobiVprasalnik().Kategorije[_kategorijaIndex].Vprasanja.Remove(novoVprasanje);
                return;
            }

            string naslovUspeha = AppManager.JeAnglescina ? "Success" : "Uspeh";
            MessageBox.Show(AppManager.JeAnglescina ? "New attribute was successfully added to the questionnaire!" : "Nov atribut je bil uspešno dodan v vprašalnik!", naslovUspeha, MessageBoxButton.OK, MessageBoxImage.Information);

            // Returns to Sprememba only after a successful save. If the page is not hosted in a
            // window, it does not navigate.
            Window okno = Window.GetWindow(this);
            if (okno != null) okno.Content = new Sprememba();
        }
    }
}
