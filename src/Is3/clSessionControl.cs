/*
 * Opens, checks and closes a terminal's session, keeping the current session and terminal in the
 * OrtElz globals. fnSessionOpen checks the password, then either builds an in-memory session when
 * offline or reads the session document from the server, creates it if missing, refuses a second
 * open unless forced, records a logged_in Waka and saves the session as opened. fnSessionCheck
 * compares the server revision with the stored one to detect a login from elsewhere.
 * fnSessionClose records the logout where online, clears the current session and saves autosaved
 * invoices.
 */
using System.Threading.Tasks;
using Is3.Islemler;
using Obnero.Ortak;
using Is3.Dil;
using static Is3.Islemler.Helper_Crypt;
using static Is3.Islemler.Isl_Waka;
using static Is3.Islemler.Isl_Ortak;

namespace Is3
{
    public static class clSessionControl
    {
        /// <summary>
        /// Control if Session has finished from another terminal
        /// </summary>
        /// <returns>Returns success if session is still open</returns>
        public static async Task<_IslemSonucu> fnSessionCheck()
        {
            try
            {
                // Needs OrtElz.sessionCur to be set; if it is not, the exception is caught and
                // returned as a failure.
                SessiyaAcykYapykTerminalin __sessiya = await LantafenServer.GetObjectById_FromServer<SessiyaAcykYapykTerminalin>(OrtElz.sessionCur.Id);
                if (__sessiya == null)
                    return _IslemSonucu.fnCiktiHata(enYazilar.server_couldntconnecttodatabase);
                // A different revision means the session document was written again after this
                // terminal stored its copy.
                if (__sessiya.dokuman_rev != OrtElz.sessionCur.dokuman_rev)
                    return _IslemSonucu.fnCiktiHata(enYazilar.common_error_thisUserSeemsToHaveLoggedFromSomewhereElse);
            }
            catch (System.Exception e)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.Anx_NL(enYazilar.other_sessiyaBarlanandaYalnysYuzeCykdy) + e.Message);
            }
            return _IslemSonucu.verOlumluCevap();
        }

        public static async Task<enSessionNetije> fnSessionOpen(Terminal birTer, string sifre, bool forceOpening)
        {
            // Default result, returned by the online failure paths below.
            enSessionNetije __netije = enSessionNetije.BelirsizHata;

            // Compares the encrypted form of the entered password with the stored one; a failed
            // attempt is logged as a Waka only when connected, and that log result is not checked.
            if (EncryptString(sifre) != birTer.Password)
            {
                if (OrtElz.isAppRun_Connected)
                {
                    Waka __waka = birTer.fnOlusturWaka_SessionOpenClose(Tipler.enWakaTipi.tryToLoginIncorrectPassword);
                    await Ekle<Waka>(enAppPart.__ENUST, __waka, false, null);
                }

                return enSessionNetije.SifreYanlis;
            }

            // The session document id is derived from the terminal id, so each terminal has a
            // single session document.
            string __id_sessiya = SessiyaAcykYapykTerminalin.fnVerIdFromTerminalId(birTer.Id);
            SessiyaAcykYapykTerminalin simdikiHali;

            if (OrtElz.isAppRun_Offline)
            {
                // Offline sessions are kept only in memory, and GPS tracking is started only on
                // this branch, when the terminal's permission asks for it.
                simdikiHali = new SessiyaAcykYapykTerminalin { Id = __id_sessiya };
                simdikiHali.isSessionOpened = true;
                if (birTer.izinler_Fatura.baska_GaralamaAttachGPScoordinates)
                {
                    OrtElz.Baska.DoStart_GpsLocationTracking?.Invoke();
                }
            }
            else
            {
                simdikiHali = await LantafenServer.GetObjectById_FromServer<SessiyaAcykYapykTerminalin>(__id_sessiya);

                if (simdikiHali == null)
                {
                    SessiyaAcykYapykTerminalin tz_sessiya = new SessiyaAcykYapykTerminalin { Id = __id_sessiya };
                    // A missing session document is created first; if saving it fails, the generic
                    // error is returned.
                    _IslemSonucu uf = await LocalDoc.Upsert_LocalDoc(tz_sessiya);
                    if (uf.IsFailure)
                    {
                        OrtElz.fnOutputToHataBelirsiz(uf);
                        return __netije;
                    }

                    simdikiHali = tz_sessiya;
                }


                // An already-open session blocks the login unless forceOpening is true.
                if (!forceOpening && simdikiHali.isSessionOpened)
                    return enSessionNetije.ZatenAcilmis;

                Waka __waka = birTer.fnOlusturWaka_SessionOpenClose(Tipler.enWakaTipi.logged_in);
                // The logged_in event must be stored before the session is marked open; if it
                // fails, nothing is marked.
                _IslemSonucu sonuc = await Ekle<Waka>(enAppPart.__ENUST, __waka, false, null);
                if (sonuc.IsFailure)
                {
                    OrtElz.fnOutputToHataBelirsiz(sonuc);
                    return __netije;
                }

                simdikiHali.isSessionOpened = true;
                _IslemSonucu uhf = await LocalDoc.Upsert_LocalDoc(simdikiHali);
                if (uhf.IsFailure)
                {
                    OrtElz.fnOutputToHataBelirsiz(uhf);
                    return enSessionNetije.BelirsizHata;
                }
            }

            // The globals are set only once every step above has succeeded, and autosaved invoices
            // for this terminal are then restored.
            simdikiHali.IdOfTerminal = birTer.Id;
            OrtElz.sessionCur = simdikiHali;
            OrtElz.terminalCur = birTer;
            OrtElz.wasLoggedInSuccessfully = true;
            Kesh.izinliUrunMust.fnForceRecaclLists();
            OrtElz.InvcAutosave.fnInvoicesAutoSave_restore(OrtElz.sessionCur.IdOfTerminal);
            return enSessionNetije.AllCorrect;
        }

        /// <summary>
        /// A null terminal is ignored. When online, OrtElz.sessionCur must be non-null, and the
        /// logout Waka and upsert results are not checked.
        /// </summary>
        public static async Task fnSessionClose(Terminal birTer)
        {
            if (birTer == null)
                return;

            string id_terminal = birTer.Id;

            if (OrtElz.isAppRun_Offline)
            {
                if (OrtElz.sessionCur != null)
                {
                    // GPS is stopped only if a session exists and the current terminal's
                    // permission allows coordinates.
                    if (OrtElz.terminalCur.izinler_Fatura.baska_GaralamaAttachGPScoordinates)
                    {
                        OrtElz.Baska.DoStop_GpsLocationTracking?.Invoke();
                    }
                }
                OrtElz.sessionCur = null;
                // Both branches save the terminal's autosaved invoices after the current session
                // is cleared.
                OrtElz.InvcAutosave.fnInvoicesAutoSave_save(id_terminal, true, true);
            }
            else
            {
                Waka __waka = birTer.fnOlusturWaka_SessionOpenClose(Tipler.enWakaTipi.logged_out);
                await Ekle<Waka>(enAppPart.__ENUST, __waka, false, null);
                OrtElz.sessionCur.isSessionOpened = false;
                await LocalDoc.Upsert_LocalDoc(OrtElz.sessionCur);
                OrtElz.sessionCur = null;
                OrtElz.InvcAutosave.fnInvoicesAutoSave_save(id_terminal, true, true);
            }
        }
    }
}
