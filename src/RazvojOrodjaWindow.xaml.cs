/*
 * Dialog with bibliographic and team information about the tool; its texts are replaced only when
 * English is requested, and otherwise it keeps the texts defined in XAML.
 */
using System.Windows;

namespace OpenReady
{
    public partial class RazvojOrodjaWindow : Window
    {
        public RazvojOrodjaWindow(bool jeAnglescina)
        {
            InitializeComponent();

            // The language is fixed when the window is created and is not read again.
            if (jeAnglescina)
            {
                this.Title = "About the tool development";
                TxtNaslovOkna.Text = "About the development of OpenReady";
                TxtPodnaslovOkna.Text = "Bibliographic information and team";
                TxtCitacijaLabel.Text = "BIBLIOGRAPHIC CITATION";
                TxtCitacija.Text = "Doe, Jane, John Roe, and Alex Poe. 2026. OpenReady tool. Computer software. Example University, Example Faculty.";
                TxtEkipaLabel.Text = "TEAM";
                TxtRazvojLabel.Text = "Software development: ";
                TxtKonceptLabel.Text = "Conceptual design and functional specifications:";
            }
        }
    }
}
