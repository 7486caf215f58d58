/*
 * Builds the attribute management page: it sets every visible caption in English or Slovenian
 * according to AppManager.JeAnglescina, then shows how many attributes each of the eight
 * categories of the current questionnaire holds, with the noun declined to match the number. Each
 * category row has a weights button and an add button whose Tag string carries the category index,
 * and the click handlers parse that index and replace the hosting window's content with the
 * matching editing page. The instructions button swaps in an information page with a long
 * bilingual text, and the home button opens a new MainWindow with its language toggle set and
 * closes the current window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace OpenReady
{
    public partial class Sprememba : Page
    {
        /// <summary>
        /// The order matters: InitializeComponent creates the named XAML elements that NastaviJezik
        /// and OsveziStevce write to, so calling either of them first would hit null fields. The
        /// counters are read only here, so they show the model as it was when this page instance
        /// was built.
        /// </summary>
        public Sprememba()
        {
            InitializeComponent();
            NastaviJezik();
            OsveziStevce();
        }

        /// <summary>
        /// In this class it runs only from the constructor, so the language is chosen once per page
        /// instance and an open page does not follow a later language change.
        /// </summary>
        private void NastaviJezik()
        {
            // Both branches assign exactly the same set of elements, so a caption added to one
            // language must also be added to the other, or it keeps its markup text in that
            // language.
            if (AppManager.JeAnglescina)
            {
                // Angleški napisi
                TxtNaslov.Text = "Manage attributes";
                TxtPodnaslov.Text = "Here you can add new attributes or change the weights of existing ones.";
                RunInfo1.Text = "Weights are changed at the individual attribute level, not at the category level.";
                // RunInfo2 to RunInfo5 carry only the text around the default weight value, which
                // this method does not set.
                RunInfo2.Text = "Weights are set by default to ";
                RunInfo3.Text = ", which means ";
                RunInfo4.Text = "“moderate impact”";
                RunInfo5.Text = ". You can change this to: 0 – no impact, 1 – low impact, and 3 – high impact.";
                BtnNavodila.Content = "📄 Instructions for changing weights and attributes";

                // Kategorije
                TxtKat1.Text = "1. Strategic orientation";
                // The captions carry their own numbers 1 to 8, and the Slovenian branch lists the
                // categories in the same order.
                TxtKat2.Text = "2. External context";
                TxtKat3.Text = "3. Prevailing attitude";
                TxtKat4.Text = "4. Systemic framework";
                TxtKat5.Text = "5. Organizational culture";
                TxtKat6.Text = "6. Collaboration";
                TxtKat7.Text = "7. Employees";
                TxtKat8.Text = "8. Open data quality";

                // Gumbi
                BtnUtezi1.Content = BtnUtezi2.Content = BtnUtezi3.Content = BtnUtezi4.Content =
                BtnUtezi5.Content = BtnUtezi6.Content = BtnUtezi7.Content = BtnUtezi8.Content = "Change weights";

                // A chained assignment evaluates right to left and gives all eight add buttons the
                // same string; their Tag values, not their captions, tell the click handlers which
                // category was chosen.
                BtnDodaj1.Content = BtnDodaj2.Content = BtnDodaj3.Content = BtnDodaj4.Content =
                BtnDodaj5.Content = BtnDodaj6.Content = BtnDodaj7.Content = BtnDodaj8.Content = "+ Add attribute";

                // Its handler builds a new MainWindow instead of navigating back through this
                // window.
                BtnZapri.Content = "Home";
            }
            else
            {
                // Slovenski napisi
                TxtNaslov.Text = "Upravljanje atributov";
                TxtPodnaslov.Text = "Tukaj lahko dodajate nove atribute ali spremenite uteži obstoječih.";
                RunInfo1.Text = "Uteži se spreminjajo na ravni osnovnih atributov, ne na ravni kategorij.";
                RunInfo2.Text = "Uteži so privzeto nastavljene na ";
                RunInfo3.Text = ", kar pomeni ";
                RunInfo4.Text = "“pomemben vpliv”";
                RunInfo5.Text = ". To lahko spremenite tako: 0 – ni vpliva, 1 – majhen vpliv in 3 – kritičen vpliv za uspeh.";
                BtnNavodila.Content = "📄 Navodila za spremembo uteži in atributov";

                // Kategorije
                TxtKat1.Text = "1. Strateška usmerjenost";
                TxtKat2.Text = "2. Zunanji kontekst";
                TxtKat3.Text = "3. Prevladujoč odnos";
                TxtKat4.Text = "4. Sistemski okvir";
                TxtKat5.Text = "5. Organizacijska kultura";
                TxtKat6.Text = "6. Sodelovanje";
                TxtKat7.Text = "7. Zaposleni";
                TxtKat8.Text = "8. Kakovost odprtih podatkov";

                // Gumbi
                BtnUtezi1.Content = BtnUtezi2.Content = BtnUtezi3.Content = BtnUtezi4.Content =
                BtnUtezi5.Content = BtnUtezi6.Content = BtnUtezi7.Content = BtnUtezi8.Content = "Spremeni uteži";

                BtnDodaj1.Content = BtnDodaj2.Content = BtnDodaj3.Content = BtnDodaj4.Content =
                BtnDodaj5.Content = BtnDodaj6.Content = BtnDodaj7.Content = BtnDodaj8.Content = "+ Dodaj atribut";

                BtnZapri.Content = "Domov";
            }
        }

        /// <summary>
        /// Fills the eight counter blocks from the live questionnaire in AppManager; when no
        /// questionnaire or category list is loaded it returns at once and the counters keep their
        /// markup text.
        /// </summary>
        private void OsveziStevce()
        {
            // Only the questionnaire and its category list are checked; the lines below index
            // categories 0 to 7 directly, so the list must hold at least eight entries and each
            // must have a non-null Vprasanja list, or an exception escapes the constructor.
            if (AppManager.TrenutniVprasalnik == null || AppManager.TrenutniVprasalnik.Kategorije == null) return;

            // Posodobi števce glede na trenutno število atributov v modelu
            TxtCount0.Text = FormatirajBesedo(AppManager.TrenutniVprasalnik.Kategorije[0].Vprasanja.Count);
            TxtCount1.Text = FormatirajBesedo(AppManager.TrenutniVprasalnik.Kategorije[1].Vprasanja.Count);
            TxtCount2.Text = FormatirajBesedo(AppManager.TrenutniVprasalnik.Kategorije[2].Vprasanja.Count);
            TxtCount3.Text = FormatirajBesedo(AppManager.TrenutniVprasalnik.Kategorije[3].Vprasanja.Count);
            TxtCount4.Text = FormatirajBesedo(AppManager.TrenutniVprasalnik.Kategorije[4].Vprasanja.Count);
            TxtCount5.Text = FormatirajBesedo(AppManager.TrenutniVprasalnik.Kategorije[5].Vprasanja.Count);
            TxtCount6.Text = FormatirajBesedo(AppManager.TrenutniVprasalnik.Kategorije[6].Vprasanja.Count);
            // The TxtCount names follow the zero-based list index, unlike the TxtKat captions
            // numbered from 1.
            TxtCount7.Text = FormatirajBesedo(AppManager.TrenutniVprasalnik.Kategorije[7].Vprasanja.Count);
        }

        // Pomožna metoda za pravilen prevod ("atribut, atributa, atributi, atributov" / "attribute, attributes")
        private string FormatirajBesedo(int stevilo)
        {
            // English only separates one from every other count, so 0 gives "0 attributes" and 1
            // gives "1 attribute".
            if (AppManager.JeAnglescina)
                return stevilo == 1 ? $"{stevilo} attribute" : $"{stevilo} attributes";

            // Slovenian declension depends on the last two digits, not the whole number: 101 gives
            // d = 1 and "101 atribut", 102 gives "102 atributa", 104 gives "104 atributi", while
            // 0, 11 and 12 fall through to "atributov" because their remainder is not 1 to 4.
            int d = stevilo % 100;
            if (d == 1) return $"{stevilo} atribut";
            if (d == 2) return $"{stevilo} atributa";
            if (d == 3 || d == 4) return $"{stevilo} atributi";
            return $"{stevilo} atributov";
        }

        // -------------------------------------------------------------
        // UPRAVLJANJE INFORMACIJ O ATRIBUTIH
        // -------------------------------------------------------------
        private void BtnNavodila_Click(object sender, RoutedEventArgs e)
        {
            // The title and both full texts are built on every click, but only the pair matching
            // the current language flag is passed on; the asterisks stay in the strings as plain
            // characters, and how they are shown is up to InfoStran.
            string naslov = AppManager.JeAnglescina ? "Instructions for changing weights and attributes" : "Navodila za spremembo uteži in atributov";

            // Slovensko besedilo strani
            string slo = @"**Atributi**

Orodje temelji na modelu s 32 atributi, ki merijo različne elemente organizacijske zrelosti za soustvarjanje na podlagi odprtih podatkov.

Izbor atributov temelji na sistematičnem pregledu znanstvene literature in študijah primerov. Kljub temu je omogočeno dodajanje novih atributov, ki naslavljajo vidike, ki jih obstoječi model ne zajema.

**Kako dodati nov atribut?**

Najprej izberite ustrezno kategorijo in pritisnite gumb »Dodaj atribut«.

Atribut dodate tako, da sledite obstoječi strukturi ‒ **vprašanje** in **štirje možni odgovori**, ki predstavljajo štiri ravni zrelosti za področje, ki ga naslavlja novi atribut:

•   **Začetna:** Organizacija nima zavedanja ali potrebnih kapacitet. Aktivnosti so odsotne ali povsem priložnostne.

•   **Razvijajoča:** Organizacija prepoznava pomen in določene potrebe, vendar je njen pristop na področju atributa še nesistematičen. Prisotne so začetne pobude, vendar brez formalne podpore, celostnih strategij ali trajnostnih mehanizmov.

•   **Napredna:** Organizacija ima vzpostavljene osnovne procese, vire in podporo vodstva. Aktivnosti so vključene v delovanje, čeprav še niso povsem usklajene, sistematične ali trajnostno zasidrane.

•   **Optimizirana:** Organizacija deluje strateško, usklajeno in proaktivno. Odprti podatki in soustvarjanje so integrirani v strukture, kulturo in upravljanje. Dejavnosti so sistematične, trajnostne in usmerjene v učinke.

Nato je treba pripraviti **navodila za izboljšanje za vsak odgovor**, razen zadnjega, ki predstavlja najvišjo raven zrelosti. Navodila naj vsebujejo jasne napotke za prehod z obstoječe ravni zrelosti na višjo raven.

Novo dodani atribut dobi **privzeto utež 2**.

Besedila obstoječih atributov ni mogoče spreminjati, prav tako jih ni mogoče izbrisati. **Če kateri od obstoječih atributov za vašo organizacijo ni relevanten, mu lahko nastavite utež 0.**

*Možnost dodajanja atributov je namenjena predvsem raziskovalcem, ki želijo na podlagi dodatnih raziskav prilagoditi orodje drugim upravnim ali nacionalnim okoljem.*

**Uteži**

Uteži v modelu določajo vpliv oziroma pomembnost posameznega atributa pri izračunu organizacijske zrelosti. **Privzeto so vse uteži nastavljene na vrednost 2**, kar pomeni **»pomemben vpliv«**.

Ker se organizacije in konteksti, v katerih delujejo, razlikujejo, je omogočena ročna nastavitev uteži glede na pomen posameznega atributa za vašo organizacijo. S tem lahko orodje prilagodite, da bo bolj ustrezno in relevantno za vaše okolje.

Možne uteži za vsak atribut so:

0 – ni vpliva

1 – majhen vpliv

2 – pomemben vpliv

3 – ključen vpliv za uspeh

**Sprememba uteži vpliva na končni rezultat zrelosti.**

Če atributu nastavite vrednost 0, ta ne bo vplival na rezultat zrelosti, prav tako ne boste prejeli navodil za izboljšanje, povezanih s tem organizacijskim vidikom.";

            // Inside this verbatim string a doubled quote stands for one quote character, which is
            // how the button name and the impact phrase get their quotation marks.
            string ang = @"**Attributes**

The toolkit is based on a model comprising 32 attributes that assess multiple dimensions of organisational maturity for co-creation using open data.

The selection of attributes is based on a systematic review of academic literature and case studies. The toolkit also allows for the addition of new attributes to address aspects not covered by the existing model.

**Adding new attributes**

First, select the appropriate category and click the ""Add attribute"" button.

A new attribute should follow the existing structure: **one question** and **four possible responses**, representing four levels of maturity for the given area:

-   **Initial:** The organisation lacks awareness or the necessary capacity. Activities are absent or purely ad hoc.

-   **Emerging:** The organisation recognises the relevance and emerging needs, but its approach remains unsystematic. Some initiatives have been presented, but they lack formal support, comprehensive strategies, or sustainable mechanisms.

-   **Advanced:** The organisation has established basic processes, resources, and leadership support. Activities are integrated into operations, but are not yet fully aligned, systematic, or sustainably embedded.

-   **Optimal:** The organisation operates in a strategic, aligned, and proactive manner. Open data and co-creation are embedded in organisational structures, culture, and governance. Activities are systematic, sustainable, and impact-oriented.

For each response – except the final one, which represents the highest level of maturity – **guidelines for improvement** should be provided. These should offer clear directions for progressing from the current maturity level to the next.

Newly added attributes are assigned a **default weight of 2**.

The wording of existing attributes cannot be modified or deleted. **If an attribute is not relevant to your organisation, its weight can be set to 0.**

*The option to add attributes is primarily intended for researchers who wish to adapt the toolkit to different administrative or national contexts based on further research.*

**Weights**

Weights determine the impact or relevance of each attribute in calculating organisational maturity. **By default, all attributes are assigned a value of 2**, indicating a **""moderate impact""**.

As organisations and the contexts in which they operate differ, weights can be adjusted manually to reflect the relevance of each attribute. This allows the toolkit to be tailored to better fit your organisational context.

The available weights are:

0 – no impact

1 – low impact

2 – moderate impact

3 – high impact

**Adjusting weights directly affects the overall maturity score.**

If an attribute is assigned a weight of 0, it will not affect the maturity score, and no guidelines for improvement will be provided for that particular organisational aspect.";

            // Window.GetWindow finds the window that hosts this page; replacing its Content swaps
            // the whole page rather than using frame navigation, so there is no navigation journal
            // to go back through.
            var win = Window.GetWindow(this);

            // This page itself is handed to InfoStran as the third argument, so that page keeps a
            // reference to this same instance with its captions and counters already set.
            if (win != null)
                win.Content = new InfoStran(naslov, AppManager.JeAnglescina ? ang : slo, this);

        }

        private void BtnSpremeniUtezi_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves all eight weight buttons; the null checks quietly ignore a sender
            // that is not a Button or a Button whose Tag is not a string.
            var btn = sender as Button;
            if (btn == null) return;
            var tag = btn.Tag as string;
            if (tag == null) return;

            // int.Parse throws on a tag that is not a whole number, and no range check is done
            // here, so each Tag in the markup must be a valid category index, such as a tag "3"
            // giving index 3.
            int katIndeks = int.Parse(tag);

            // Navigate to the weight changing page with the category index.
            var win = Window.GetWindow(this);
            // When the page is not hosted in any window the click does nothing.
            if (win != null)
                win.Content = new SpremeniUteziStran(katIndeks);
        }

        private void BtnDodaj_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors BtnSpremeniUtezi_Click step for step, with the same silent returns and the
            // same parse rule; only the page constructed at the end differs.
            var btn = sender as Button;
            if (btn == null) return;
            var tag = btn.Tag as string;
            if (tag == null) return;

            int katIndeks = int.Parse(tag);

            // Navigate to the add-attribute page with the category index.
            var win = Window.GetWindow(this);
            if (win != null)
                win.Content = new DodajAtributStran(katIndeks);
        }

        private void BtnZapri_Click(object sender, RoutedEventArgs e)
        {
            // The flag is read into a local before the new MainWindow is constructed and then
            // mirrored into its BtnEN or BtnSL toggle, so the home screen opens in the language
            // used here.
            bool angVerzija = AppManager.JeAnglescina;

            MainWindow main = new MainWindow();
            if (angVerzija)
            {
                main.BtnEN.IsChecked = true;

            }
            else
            {
                main.BtnSL.IsChecked = true;
            }

            // The new window is shown before the current one is closed; under WPF's default
            // shutdown mode, closing the only open window first would end the application.
            main.Show();

            var win = Window.GetWindow(this);
            // Only the window that hosts this page is closed, and the page goes with it; the new
            // MainWindow stays open.
            if (win != null)
                win.Close();
        }
    }
}
