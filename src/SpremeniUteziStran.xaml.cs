using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace OpenReady
{
    public partial class SpremeniUteziStran : Page
    {
        private int _kategorijaIndex;
        private List<int> _zacetneUtezi;

        public SpremeniUteziStran(int kategorijaIndex)
        {
            InitializeComponent();
            _kategorijaIndex = kategorijaIndex;

            var vprasalnik = AppManager.PridobiVprasalnik();
            // The index is not range-checked here; an index outside Kategorije throws before the
            // page is shown.
            var kategorija = vprasalnik.Kategorije[_kategorijaIndex];

            TxtNaslov.Text = AppManager.JeAnglescina
                ? "Change weights: " + kategorija.Ime
                : "Sprememba uteži: " + kategorija.Ime;

            NastaviJezik();
            // The sliders bind two-way to Utez on these same question objects, so moving a slider
            // changes the shared questionnaire at once, before any save; Cancel puts back the
            // weights noted here.
            SeznamVprasanj.ItemsSource = kategorija.Vprasanja;
            _zacetneUtezi = kategorija.Vprasanja.Select(v => v.Utez).ToList();
        }

        private void NastaviJezik()
        {
            if (AppManager.JeAnglescina)
            {
                TxtPodnaslov.Text = "Determine the importance of individual attributes from 0 (not important) to 3 (very important).";
                BtnPreklici.Content = "✕ Cancel";
                BtnShrani.Content = "Save weights";
            }
            else
            {
                TxtPodnaslov.Text = "Določite pomembnost posameznih atributov od 0 (nepomembno) do 3 (zelo pomembno).";
                BtnPreklici.Content = "✕ Prekliči";
                BtnShrani.Content = "Shrani uteži";
            }
        }

        /// <summary>
        /// Item templates have no x:Name reachable from code, so each "Weight" label is filled in
        /// when it loads, using the language current at that moment.
        /// </summary>
        private void TxtUtez_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBlock tb)
            {
                tb.Text = AppManager.JeAnglescina ? "Weight:" : "Utež:";
            }
        }

        /// <summary>
        /// Cancel puts back the weights the page opened with, then navigates away.
        /// </summary>
        private void BtnPreklici_Click(object sender, RoutedEventArgs e)
        {
            var vprasanja = AppManager.PridobiVprasalnik().Kategorije[_kategorijaIndex].Vprasanja;
            for (int i = 0; i < _zacetneUtezi.Count; i++) vprasanja[i].Utez = _zacetneUtezi[i];
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Content = new Sprememba();
            }
        }

        private void BtnShrani_Click(object sender, RoutedEventArgs e)
        {
            // Saving persists whatever the sliders have already written, then returns to the list.
            // After a failed save the page stays open.
            if (!AppManager.ShraniPodatke()) return;
            string msg = AppManager.JeAnglescina 
                ? "Weights have been successfully saved and will be considered in the maturity calculation." 
                : "Uteži so bile uspešno shranjene in se bodo upoštevale pri izračunu zrelosti.";
            string title = AppManager.JeAnglescina ? "Saved" : "Shranjeno";

            MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Information);
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Content = new Sprememba(); // Returns to the weight change list
            }
        }
    }
}
