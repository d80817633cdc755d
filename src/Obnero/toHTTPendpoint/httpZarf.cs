/*
 * Converts an envelope that groups invoices and cash transactions into its HTTP form. It also
 * holds the header-copying helpers that the invoice and cash classes share. The data constructor
 * copies the header and wraps each contained invoice and cash record, passing the full movement
 * list to every invoice. It then maps the group-invoice customer order to HTTP ids and sets the
 * invalid-mark fields.
 */
using Is3;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Is3.Islemler;
using Newtonsoft.Json.Linq;

namespace Obnero.toHTTPendpoint;

public class httpZarf : _innerHttpClass
{
    public string? markedasinvalid_note { get; set; }
    public DateTime? markedasinvalid_date { get; set; }
    public string? markedasinvalid_bywhom { get; set; }
    public List<httpFatura> lst_invoices { get; set; }=new();
    public List<httpKassaHerekedi> lst_cashtransactions { get; set; }= new();
    public List<string> lst_orderofcustomers_ingroupinvoice { get; set; } = new();
    
    
    public httpZarf()
    {
        doInitialize<y_Zarf>();
    }
    public httpZarf(y_Zarf bundan, List<vwHarytHereketi> lstMalAkisi)
        : this()
    {
        doCopyFrom(this, bundan);
        if (bundan.sluj_fatlar.isVarElemanBunda())
        {
            bundan.sluj_fatlar.ForEach(fat=> lst_invoices.Add(new httpFatura(fat, lstMalAkisi)));
        }
        if (bundan.sluj_kasalar.isVarElemanBunda())
        {
            bundan.sluj_kasalar.ForEach(kasa=>lst_cashtransactions.Add(new httpKassaHerekedi(kasa)));
        }
        if (bundan.toparFat_sira_must.isVarElemanBunda())
        {
            bundan.toparFat_sira_must.ForEach(must=>lst_orderofcustomers_ingroupinvoice.Add(toHttpId<Kontragent>(must!)));
        }
        markedasinvalid_bywhom = bundan.yln_terminal.toHttpId();
        markedasinvalid_date = null;
        // The invalid date is set only when the envelope's status is not Dogry; otherwise it stays
        // null.
        if (bundan.StatusIsAktif != enStatusFatKasa.Dogry.Degeri())
        {
            markedasinvalid_date = bundan.yln_tarihi;
        }

        markedasinvalid_note = bundan.yln_bellik.SafeString();
    }

    /// <summary>
    /// The envelope's status sets _isactive: "active" when the status is Dogry, "invalid"
    /// otherwise. The edit time is taken as UTC. Arbitrary properties are passed through
    /// DerinKopyaJson only when the source list has elements; otherwise the target's list is left
    /// as it was.
    /// </summary>
    public static void doCopyFrom(_innerHttpClass to, y_Zarf from)
    {
        to._id = from.sluj_id_hash;
        
        to._isactive = "active";
        if (from.StatusIsAktif != enStatusFatKasa.Dogry.Degeri())
        {
            to._isactive = "invalid";
        }
        to._rev= from.dokuman_rev.SafeString().toHttpId();
        to.lastediton = from.uytgeme_tarih.UtcDateTime;
        to.lasteditby = from.uytgeme_terminal.toHttpId();
        if (from.lst_arbitraryPros.isVarElemanBunda())
        {
            to.lstArbitraryProperties = from.lst_arbitraryPros.Select(bir=>bir).ToList().DerinKopyaJson();
        }
    }

    /// <summary>
    /// Same header copy for invoice and cash records, but the status comes from isYanlis and the
    /// editor from hangiTerminaldenYapildi.
    /// </summary>
    public static void doCopyFrom(_innerHttpClass to, _OrtakFatKasa from)
    {
        to._id = from.sluj_id_hash;

        to._isactive = "active";
        if (from.isYanlis != enStatusFatKasa.Dogry.Degeri())
        {
            to._isactive = "invalid";
        }
        to._rev = from.dokuman_rev.SafeString().toHttpId();
        to.lastediton = from.uytgeme_tarih.UtcDateTime;
        to.lasteditby = from.hangiTerminaldenYapildi.toHttpId();
        if (from.lst_arbitraryPros.isVarElemanBunda())
        {
            to.lstArbitraryProperties = from.lst_arbitraryPros.Select(bir => bir).ToList().DerinKopyaJson();
        }
    }
}
