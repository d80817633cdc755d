/*
 * View model for changing a terminal's password: Sifre and Sifre_Yeniden hold the entered text,
 * and gecerliTerminal holds the terminal whose password changes, starting as the current terminal.
 * I_KomutIslet_Islet handles EKD_Degistir by validating and saving the password, and it handles
 * Ara_Terminal or Baska_ForceRefreshCache by choosing the target terminal.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Threading.Tasks;

namespace Is3.VMler
{
    public class vmSifreDegistir : vmBase
    {
        private string _gecerliTerminal;

        public string Sifre { get; set; }

        public string Sifre_Yeniden { get; set; }

        public string gecerliTerminal
        {
            get { return _gecerliTerminal; }
            set
            {
                _gecerliTerminal = value;
                OnPropertyChanged(nameof(gecerliTerminal));
            }
        }

        public vmSifreDegistir()
        {
            Sifre = OrtElz.BOSH;
            Sifre_Yeniden = OrtElz.BOSH;
            gecerliTerminal = OrtElz.terminalCur.Id;

        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.EKD_Degistir)
            {
                // Both entries go through SafeString first, so the match test and the blank check
                // compare the normalized text.
                Sifre = Sifre.SafeString();
                Sifre_Yeniden = Sifre_Yeniden.SafeString();

                if (Sifre != Sifre_Yeniden)
                {
                    await _IslemSonucu.fnCiktiHata(enYazilar.SifreDegistirmek_YeniSifreVeTekrariAyniOlmalidir)
                    .isHaltProcessingNeeded(true);
                    return;
                }

                // A blank password is refused only when the target terminal, looked up from the
                // cache by gecerliTerminal rather than the current terminal, is of Admin type.
                if (Sifre == OrtElz.BOSH)
                {
                    var plckTerminal = Kesh.Get.Tek<Terminal>(this.gecerliTerminal);
                    if (plckTerminal.Tipi == enTerminalTipi.Admin.Degeri())
                    {
                        await _IslemSonucu.fnCiktiHata(enYazilar.common_error_usersOfTypeAdminCantHaveBlankPassword)
                        .isHaltProcessingNeeded(true);
                        return;
                    }
                }

                // The outcome is passed to isHaltProcessingNeeded and then reported through
                // JenerikDmlResul with its IsSuccess flag and the terminal's name.
                var netije = await Isl_Ortak.fnSifreyiDegistir(gecerliTerminal, Sifre);
                await netije.isHaltProcessingNeeded(true);

                HataBelirsiz.JenerikDmlResul(enDbIslemi.Degistir, netije.IsSuccess, klYazi.ToYazi(enYazilar.common_label_password),
                   Kesh.Get._iSlujAdi<Terminal>(this.gecerliTerminal));

            }
            else if (hangiKomut == enKomutIslet.Ara_Terminal || hangiKomut == enKomutIslet.Baska_ForceRefreshCache)
            {
                // Only Admin-type users may pick another terminal through a Terminal search, with
                // fAdminGorunsun set from isSlujId on the current terminal Id; the chosen
                // TekSonuc_Yen becomes gecerliTerminal. Other users are reset to their own
                // terminal.
                if (OrtElz.terminalCur.Tipi == enTerminalTipi.Admin.Degeri())
                {
                    var srcDetailsTerminal = Helper_Arama.fnBasitAramaYap(neAraniyor.Terminal, false,
                         fnModifyParams: delegate (object par)
                         {
                             AraPar_Terminal theOne = par as AraPar_Terminal;
                             theOne.fAdminGorunsun = OrtElz.isSlujId(OrtElz.terminalCur.Id);
                         });


                    await OrtElz.NetijeyleDo(srcDetailsTerminal, (gzl) =>
                    {
                        this.gecerliTerminal = gzl.TekSonuc_Yen;
                    });
                }
                else
                {
                    this.gecerliTerminal = OrtElz.terminalCur.Id;
                }

            }

        }
    }
}
