/*
 * Derives a conversion rate for a KassaHerekedi from the sent amount and the received amount:
 * fnGoster preloads both fields from the object, and on confirmation the edited amounts and the
 * rate received/sent are written back before the dialog closes.
 */
using System.Threading.Tasks;
using Avalonia.Interactivity;
using Is3.Islemler;
using cyrivio;


namespace Is3
{
    public partial class bskWnd_kursWalyutaFrom2Miktar : MyDialogPresenter
    {
        Islemler.KassaHerekedi objeGecerli;


        public bskWnd_kursWalyutaFrom2Miktar()
        {
            InitializeComponent(); DoCloseOnEscape = true;
        }
        public static async Task fnGoster(KassaHerekedi gecerliObje)
            => await new bskWnd_kursWalyutaFrom2Miktar()
            {
                objeGecerli = gecerliObje,
                num_gidenMiktar = { Value = gecerliObje.Miktari },        // havale miktarı
                num_varanMiktar = { Value = gecerliObje.Miktar_VaranHesabA }
            }.ShowDialog();

        private void Tiklandi_HesaplaConversionRate(object sender, RoutedEventArgs e)
        {
            decimal gidenMiktar = num_gidenMiktar.Value;
            decimal varanMiktar = num_varanMiktar.Value;

            // Both amounts must be positive; otherwise nothing changes and the dialog stays open.
            if (gidenMiktar <= 0 || varanMiktar <= 0)
                return;

            // The flag is raised while the amounts and rate are written, then restored to its
            // earlier value rather than set to false, so a caller that had already set it keeps it
            // set.
            bool eskiHal                              = objeGecerli.sluj_fSuppressCascadingChanges;
            objeGecerli.sluj_fSuppressCascadingChanges = true;

            // Amounts are assigned only when they differ, so unchanged values are not written
            // again.
            if (objeGecerli.Miktari != gidenMiktar)
                objeGecerli.Miktari = gidenMiktar;

            if (objeGecerli.Miktar_VaranHesabA != varanMiktar)
                objeGecerli.Miktar_VaranHesabA = varanMiktar;

            // For example, 100 sent and 250 received gives a rate of 2.5, rounded to 12 places.
            objeGecerli.Conversion_Rate = System.Math.Round(varanMiktar / gidenMiktar, 12);
            objeGecerli.sluj_fSuppressCascadingChanges = eskiHal;
            Close();
        }
    }
}
