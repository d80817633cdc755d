/*
 * Lets the user edit an exchange rate in its inverted direction: fnGoster shows 1/conversionRate
 * with a label built from the two currency names, and on confirmation the entered value is
 * inverted back and passed to the caller's callback.
 */
using System.Threading.Tasks;
using Avalonia.Interactivity;
using Is3.Dil;
using Obnero.Ortak;
using cyrivio;

namespace Is3
{
    public partial class bskWnd_KursWalyutaTersine : MyDialogPresenter
    {
        System.Action<decimal> fnSetYeniDegeri;

        public bskWnd_KursWalyutaTersine()
        {
            InitializeComponent(); DoCloseOnEscape = true;
        }
        public static async Task fnGoster(string adiWalyuta1, string adiWalyuta2, decimal conversionRate,
            System.Action<decimal> fnSetDegeri)
        {
            var dlgWnd = new bskWnd_KursWalyutaTersine() { fnSetYeniDegeri = fnSetDegeri };
            // conversionRate must be nonzero, since decimal division by zero throws; a rate of 4
            // shows as 0.25, rounded to 12 decimal places.
            dlgWnd.num_kursWalyuta.Value = System.Math.Round(1m / conversionRate, 12);

            string eskiMetin = klYazi.Anx_CLN(enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate)
                + klYazi.Anx_SPC(1.ToString())
                + adiWalyuta2
                + OrtElz.EQUAL
                + klYazi.Anx_SPC(OrtElz.SORAG)
                + adiWalyuta1;

            dlgWnd.lbl_aciklama_kurs_walyuta.Text = eskiMetin;
            await dlgWnd.ShowDialog();
        }

        private void Tiklandi_ChangeKursWalyuta(object sender, RoutedEventArgs e)
        {
            decimal numDeger = num_kursWalyuta.Value;

            // A zero or negative entry leaves the dialog open without calling back, which also
            // keeps 1/0 from being computed.
            if (numDeger  <= 0)
                return ;

            // Entering 0.2 yields 5, so the caller receives the rate in its original direction.
            decimal kursWalyutaTersine = System.Math.Round(1 / numDeger,12);
            fnSetYeniDegeri?.Invoke(kursWalyutaTersine);
            Close();
        }
    }
}
