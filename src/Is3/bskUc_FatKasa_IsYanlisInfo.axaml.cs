/*
 * Shows a colour-coded status line for a _OrtakFatKasa record in my_textblock. Setting buObje,
 * directly or through the one-way direct property, stores and raises the change, then rebuilds the
 * text and background in onDegerDegisince. A record with no sluj_babaZarfId is shown as not yet
 * saved in blue. Otherwise it is shown as valid in green or voided in red, followed by when, by
 * which terminal, from which database and from which device it was last changed.
 */
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using Is3.Islemler;
using Obnero.Ortak;
using Is3.Tipler;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Dil;
using static Is3.Islemler.Kesh;

namespace Is3
{
    public partial class bskUc_FatKasa_IsYanlisInfo : UserControl
    {
        public static readonly DirectProperty<bskUc_FatKasa_IsYanlisInfo, _OrtakFatKasa> buObjeProperty =
            AvaloniaProperty.RegisterDirect<bskUc_FatKasa_IsYanlisInfo, _OrtakFatKasa>(nameof(buObje),
                o => o.buObje,
                (o, v) => o.buObje = v, null, BindingMode.OneWay);

        private _OrtakFatKasa _buObje;

        public _OrtakFatKasa buObje
        {
            get { return _buObje; }
            set
            {
                SetAndRaise(buObjeProperty, ref _buObje, value);
                // Runs after SetAndRaise so the text reflects the stored value, and it runs on
                // every assignment, even an unchanged one.
                onDegerDegisince();
            }
        }

        public bskUc_FatKasa_IsYanlisInfo()
        {
            InitializeComponent();
        }

        public virtual void onDegerDegisince()
        {
            string myStr = OrtElz.BOSH;
            Color myColor = Colors.SpringGreen;

            // A null record and one with an empty sluj_babaZarfId both take this branch, so the
            // else branch never reads members of a null buObje.
            if (buObje == null || Uzantilar_String.isBosh(buObje.sluj_babaZarfId))
            {
                myStr = klYazi.ToYazi(enYazilar.transaction_displaystatus_notYetSaved);
                myColor = Colors.DodgerBlue;
            }
            else
            {
                myStr = klYazi.ToYazi(enYazilar.transaction_displaystatus_valid);
                // Any status other than the formatted Dogry value replaces the valid text and is
                // shown in red.
                if (buObje.StatusIsAktif != YrdStrFormat.Degeri(enStatusFatKasa.Dogry))
                {
                    myStr = klYazi.ToYazi(enYazilar.transaction_displaystatus_voided);
                    myColor = Colors.Red;
                }

                // The change time is converted to local time, the terminal id is resolved to a
                // name through Kesh, and the database id and device pass through SafeString.
                myStr += OrtElz.inProbel(OrtElz.DIKCYZYK) +
                       klYazi.Anx_NL(UzantilarOrtak.FormatlaTarihi(buObje.uytgeme_tarih.LocalDateTime)) +
                       klYazi.Anx_CLN(enYazilar.transaction_crud_byWhom) +
                       klYazi.Anx_NL(Kesh.Get._iSlujAdi<Terminal>(buObje.uytgeme_terminal)) +
                       klYazi.Anx_CLN(enYazilar.transaction_crud_fromWhichDb) +
                       klYazi.Anx_NL(buObje.uytgeme_db_uniqueid.SafeString()) +
                       klYazi.Anx_CLN(enYazilar.transaction_crud_fromWhichDevice) +
                       buObje.uytgeme_device.SafeString();

            }

            my_textblock.Text = myStr;
            my_textblock.Background = new SolidColorBrush(myColor);
        }
    }
}
