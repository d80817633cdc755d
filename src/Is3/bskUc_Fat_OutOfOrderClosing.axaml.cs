/*
 * A user control for setting when a transaction must be closed and for managing its payment
 * schedule. Its DataContext is either a Fatura or a vmPutevoyList_TekMust, and every handler
 * checks the Fatura first and then falls back to the other. One handler sets
 * lastDateToCloseThisTransaction by adding a preset period to the document date. Another empties
 * the schedule. The third takes the existing schedule, or builds monthly PayBy dates between the
 * document date and that closing date, then opens an editor window and writes back the sorted
 * result, so the closing date has to be set first.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using System.Collections.Generic;
using System.Linq;

namespace Is3
{
    public partial class bskUc_Fat_OutOfOrderClosing : UserControl
    {
        public bskUc_Fat_OutOfOrderClosing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both properties re-read DataContext on every access, so they follow a context change,
        /// and each one is null when the context is not of its type.
        /// </summary>
        Fatura fat => DataContext as Fatura;
        vmPutevoyList_TekMust grupTek => DataContext as vmPutevoyList_TekMust;

        private async void Tiklandi_PredefinedKapatmaTarihi(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (fat != null || grupTek != null)
            {
                // Each preset is offered with its ToYazi text. A null result means nothing was
                // picked, and the stored date is then left untouched.
                var secilen = await Islemler.Helper_Arama.fnBasitArama_ValsGeneric(new List<Ikili<enYazilar, string>>()
                {
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_1hepde, enYazilar.yapylmalyWagty_1hepde.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_2hepde, enYazilar.yapylmalyWagty_2hepde.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_3hepde, enYazilar.yapylmalyWagty_3hepde.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_1ay, enYazilar.yapylmalyWagty_1ay.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_2ay, enYazilar.yapylmalyWagty_2ay.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_3ay, enYazilar.yapylmalyWagty_3ay.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_6ay, enYazilar.yapylmalyWagty_6ay.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_doly1yil, enYazilar.yapylmalyWagty_doly1yil.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_18ay, enYazilar.yapylmalyWagty_18ay.ToYazi()),
                    new Ikili<enYazilar, string>(enYazilar.yapylmalyWagty_doly2yil, enYazilar.yapylmalyWagty_doly2yil.ToYazi()),
                }, gln => gln.Value);
                if (secilen != null)
                {
                    // Today is only a fallback here, because the outer check guarantees that one
                    // of the two contexts supplies the base date.
                    DateTime tarih = DateTime.Today;
                    if (fat != null)
                    {
                        tarih = fat.Tarihi;
                    }
                    else if (grupTek != null)
                    {
                        tarih = grupTek.TarihUst;
                    }

                    // AddMonths clamps to the end of the month: with a base date of 31 Jan and the
                    // one-month preset, the result is 28 or 29 Feb. The 18-month preset adds 6 * 3
                    // months.
                    if (secilen.Key == enYazilar.yapylmalyWagty_1hepde) { tarih = tarih.AddDays(7); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_2hepde) { tarih = tarih.AddDays(7 * 2); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_3hepde) { tarih = tarih.AddDays(7 * 3); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_1ay) { tarih = tarih.AddMonths(1); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_2ay) { tarih = tarih.AddMonths(2); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_3ay) { tarih = tarih.AddMonths(3); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_6ay) { tarih = tarih.AddMonths(6); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_doly1yil) { tarih = tarih.AddYears(1); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_18ay) { tarih = tarih.AddMonths(6 * 3); }
                    else if (secilen.Key == enYazilar.yapylmalyWagty_doly2yil) { tarih = tarih.AddYears(2); }

                    // The computed date goes back to the same context that supplied the base date.
                    if (fat != null)
                    {
                        fat.lastDateToCloseThisTransaction = tarih;
                    }
                    else if (grupTek != null)
                    {
                        grupTek.lastDateToCloseThisTransaction = tarih;
                    }
                }
            }
        }

        /// <summary>
        /// A new empty collection replaces the current one instead of clearing it, so the old list
        /// object itself is not modified.
        /// </summary>
        private async void Tiklandi_DeletePaymentSchedule(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (fat != null)
            {
                fat.lstPaymentSchedule = new System.Collections.ObjectModel.ObservableCollection<Obnero.Ortak.Aux_Invc_PayBy>();
            }
            else if (grupTek != null)
            {
                grupTek.lstPaymentSchedule = new System.Collections.ObjectModel.ObservableCollection<Obnero.Ortak.Aux_Invc_PayBy>();
            }
        }

        private async void Tiklandi_CustomPaymentSchedule(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            DateTime? tarihKapatilan = null;
            DateTime? tarihBelgeTarihi = null;
            System.Collections.ObjectModel.ObservableCollection<Obnero.Ortak.Aux_Invc_PayBy> lstSchedule = null;
            if (fat != null)
            {
                // Nothing is built unless a closing date exists and sluj_isOutOfOrderKapatma is
                // true.
                if (fat.lastDateToCloseThisTransaction == null || fat.sluj_isOutOfOrderKapatma == false)
                {
                    return;
                }
                tarihKapatilan = fat.lastDateToCloseThisTransaction;
                tarihBelgeTarihi = fat.Tarihi;
                // Existing entries are taken through DerinKopyaJson. When there are none,
                // lstSchedule stays null and a schedule is generated further down.
                if (fat.lstPaymentSchedule.isVarElemanBunda())
                {
                    lstSchedule = fat.lstPaymentSchedule.DerinKopyaJson();
                }
            }
            else if (grupTek != null)
            {
                if (grupTek.lastDateToCloseThisTransaction == null || grupTek.sluj_isOutOfOrderKapatma == false)
                {
                    return;
                }
                tarihKapatilan = grupTek.lastDateToCloseThisTransaction;
                tarihBelgeTarihi = grupTek.TarihUst;
                if (grupTek.lstPaymentSchedule.isVarElemanBunda())
                {
                    lstSchedule = grupTek.lstPaymentSchedule.DerinKopyaJson();
                }
            }
            // Both dates stay null when neither context matched, and the handler then stops.
            if (tarihKapatilan == null || tarihBelgeTarihi == null)
            {
                return;
            }
            // A schedule is generated only when no existing entries were taken.
            if (lstSchedule.isYokElemanBunda())
            {
                DateTime tarihBelge = tarihBelgeTarihi.Value;
                DateTime tarihKapatilacak = tarihKapatilan.Value;
                // Generation needs a closing date at least 30 days after the document date.
                if (tarihBelge > tarihKapatilacak || (tarihKapatilacak - tarihBelge).TotalDays < 30)
                {
                    return;
                }
                lstSchedule = new System.Collections.ObjectModel.ObservableCollection<Obnero.Ortak.Aux_Invc_PayBy>();
                DateTime temp = tarihKapatilacak;
                // The loop walks back one month at a time from the closing date, and Insert(0)
                // keeps the list in ascending order. Example: document date 1 Jan, closing date 1
                // Apr. The loop adds 1 Mar (59 days away) and 1 Feb (31 days away), then stops at
                // 1 Jan (0 days). The closing date itself is never added.
                while (temp > tarihBelge)
                {
                    temp = temp.AddMonths(-1);
                    // The walk stops once a step lands within 25 days of the document date on
                    // either side, so no payment date falls too close to it.
                    if (Math.Abs((temp - tarihBelge).TotalDays) < 25)
                    {
                        break;
                    }
                    Obnero.Ortak.Aux_Invc_PayBy auxInvcPayBuy = new Obnero.Ortak.Aux_Invc_PayBy
                    {
                        PayBy = temp
                    };
                    lstSchedule.Insert(0, auxInvcPayBuy);
                }
            }

            // The list can still be empty here. For example, with document date 1 Jan and closing
            // date 1 Feb, the first step already stops the loop. In that case no window is opened.
            if (lstSchedule.isVarElemanBunda())
            {
                // The callback sorts the edited entries by PayBy before storing them. An empty
                // result leaves the stored schedule unchanged.
                await bskWnd_Fatura_PaymentSchedule.fnEkd_Edit(lstSchedule, schedules =>
                {
                    if (schedules.isVarElemanBunda())
                    {
                        schedules = new System.Collections.ObjectModel.ObservableCollection<Obnero.Ortak.Aux_Invc_PayBy>(schedules.OrderBy(uno => uno.PayBy));

                        // The context is read again when the callback runs, so the result goes to
                        // whatever DataContext holds at that moment.
                        if (fat != null)
                        {
                            fat.lstPaymentSchedule = schedules;
                        }
                        else if (grupTek != null)
                        {
                            grupTek.lstPaymentSchedule = schedules;
                        }
                    }
                });
            }
        }
    }
}
