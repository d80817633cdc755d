/*
 * Compares two instances of a type part by part and records each changed part as a TekFark with a
 * ready display line. fnCompare gets the described parts of the type from BazDbInfo and reads each
 * property from both objects. Reference types other than string are compared by their JSON text,
 * and everything else with Equals. When a nested object differs and its type has comparable parts,
 * fnCompare recurses and stores the child differences in lstFarklarDetayli.
 * sluj_fnVerFarklariCocuklariyla later flattens that tree into text indented one tab per level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;


using Obnero.Ortak;


namespace Is3.Islemler.FarkWakanin
{
    public class TekFark
    {
        //teknik kısım
        public _enParca_Objenin hangiParca { get; private set; }
        public string propertyName { get; private set; }
        //gösim kısmı
        public string yaziGui { get; private set; }
        public object value_old { get; private set; }
        public object value_new { get; private set; }
        public bool isPrimaryField { get; private set; }
        public bool canDisplaySinConversion { get; private set; }

        /// <summary>
        /// Child differences of a nested object; it stays the empty list from the constructor
        /// unless fnCompare found at least one child difference.
        /// </summary>
        public List<TekFark> lstFarklarDetayli { get; private set; }
        


        /// <summary>
        /// Display line built by fnCompare: a star-prefixed label, followed by the old and new
        /// values in square brackets when any value text was produced.
        /// </summary>
        public string sluj_fark { get; private set; }



        #region ///////////////// bakalım onu yapabiliyormuyuz

        public TekFark()
        {
            lstFarklarDetayli = new List<TekFark>();
        }
        
        /// <summary>
        /// Decides whether a nested type gets a detailed comparison: no described parts, or exactly
        /// two parts both drawn from the shared id and active-status parts, yields false; any other
        /// non-empty part list yields true.
        /// </summary>
        public static bool _fnCanCompare(Type tipObjenin)
        {
            List<Ikili<System.Reflection.PropertyInfo, _attrib_ObjeParcasi>> lst = BazDbInfo.fnVerObjeninParcalarini(tipObjenin);
            if (lst.Count == 2)
            {
                HashSet<_enParca_Objenin> __hs = new HashSet<_enParca_Objenin>() { _enParca_Objenin.ortak_id, _enParca_Objenin.ortak_aktifStatus };
                if (__hs.Contains(lst[0].Value.parca) && __hs.Contains(lst[1].Value.parca))
                {
                    return false;
                }
            }
            return lst.Count > 0;
        }
        public static List<TekFark> fnCompare(Type tipObjenin , object oldObject,object newObject)
        {
            List<TekFark> arrM = new List<TekFark>();
            List<Ikili<System.Reflection.PropertyInfo, _attrib_ObjeParcasi>> objeninParcalari = BazDbInfo.fnVerObjeninParcalarini(tipObjenin);
            if (Uzantilar_String.isYokElemanBunda(objeninParcalari))
            {//olmayan bişeyde nasıl olurda fark bulavilir..
                return arrM;
            }

            foreach (var parca in objeninParcalari)
            {
                PropertyInfo pr = parca.Key;
                _attrib_ObjeParcasi boluk = parca.Value;

                object p_old = pr.GetValue(oldObject);
                object p_new = pr.GetValue(newObject);

                bool farkliMi = false;
                List<TekFark> lstfrk_detay = new List<TekFark>();
                if (pr.PropertyType.IsClass && pr.PropertyType != typeof(string))
                {
                    // Serializing both sides lets separate instances with equal content count as
                    // unchanged. When one side is null, the change is recorded without recursing,
                    // because the recursion needs both values.
                    farkliMi = (HelperJson.Serialize(p_old, true) != HelperJson.Serialize(p_new, true));
                    if (farkliMi && p_old != null && p_new != null && _fnCanCompare(pr.PropertyType))
                    {
                        lstfrk_detay = fnCompare(pr.PropertyType, p_old, p_new);
                    }
                }
                else
                {
                    farkliMi = !Equals(p_old, p_new);
                }

                if (farkliMi)
                {
                    TekFark cevap = new TekFark()
                    {
                        hangiParca = boluk.parca,
                        propertyName = pr.Name,
                        yaziGui = boluk.slujParcaAdi,
                        value_new = p_new,
                        value_old = p_old,
                        isPrimaryField = boluk.isPrimaryField,
                        canDisplaySinConversion = boluk.canDisplayWithoutConversion
                    };

                    if (Uzantilar_String.isVarElemanBunda(lstfrk_detay))
                    {
                        cevap.lstFarklarDetayli = lstfrk_detay;
                    }



                    arrM.Add(cevap);


                    string newFarkMatni = klYazi.Anx_SPC(OrtElz.YILDIZ) + cevap.yaziGui;
                    string eskiDegeri = OrtElz.BOSH;
                    string yeniDegeri = OrtElz.BOSH;
                    // Raw values are shown only when the part allows display without conversion,
                    // and bool and decimal properties then use their dedicated formatters instead
                    // of the plain text.
                    if (cevap.canDisplaySinConversion)
                    {
                        eskiDegeri = p_old.SafeString();
                        yeniDegeri = p_new.SafeString();

                        if (pr.PropertyType == typeof(bool))
                        {
                            eskiDegeri = Helper_Excel.Bool_To_Excel((bool)p_old);
                            yeniDegeri = Helper_Excel.Bool_To_Excel((bool)p_new);
                        }
                        else if (pr.PropertyType == typeof(decimal))
                        {
                            eskiDegeri = UzantilarOrtak.MiktariFormatla((decimal)p_old);
                            yeniDegeri = UzantilarOrtak.MiktariFormatla((decimal)p_new);
                        }
                    }
                    else
                    {
                        // Other parts get value text only for the active-status part of an entity
                        // marked as runtime cached, where klYazi turns the status number into
                        // text. Otherwise both texts stay empty and the line carries just the
                        // label.
                        var entWtf = BazDbInfo.tryVerEntityInfo(tipObjenin);
                        if(entWtf != null)
                        {
                            if (entWtf.IsRuntimeCachedType && boluk.parca == _enParca_Objenin.ortak_aktifStatus)
                            {
                                eskiDegeri = klYazi.fnObjeStatusuTipi2Str((long)p_old);
                                yeniDegeri = klYazi.fnObjeStatusuTipi2Str((long)p_new);
                            }
                        }
                        
                    }


                    //paranteze alacak miktar
                    if (eskiDegeri != OrtElz.BOSH || yeniDegeri != OrtElz.BOSH)
                    {
                        newFarkMatni = klYazi.Anx(klYazi.Anx_CLN(newFarkMatni), klYazi.from_to_strelka(eskiDegeri.inSqBrackets(), yeniDegeri.inSqBrackets()));
                    }
                    cevap.sluj_fark = newFarkMatni;
                }
            }




            // OrderBy on a bool puts false first, so non-primary differences come before primary
            // ones, each group sorted by display name.
            var arrResult = arrM
                .OrderBy(bir => bir.isPrimaryField)
                .ThenBy(bir => bir.yaziGui)
                .ToList();

            return arrResult;
        }

        /// <summary>
        /// Prefixes sluj_fark with level tabs and renders each child on its own line at level + 1.
        /// For example, a level 0 entry with one child yields its line, a newline, then one tab and
        /// the child's line.
        /// </summary>
        public string sluj_fnVerFarklariCocuklariyla(int level = 0)
        {
            string trab = OrtElz.BOSH;
            if(level>0)
            {
                trab = OrtElz.TAB.fnRepeat(level);
            }

            if (Uzantilar_String.isYokElemanBunda(lstFarklarDetayli))
            {
                return trab + sluj_fark;
            }
            else
            {
                return trab + sluj_fark.Anx_NL() + lstFarklarDetayli.Select(bir => bir.sluj_fnVerFarklariCocuklariyla(level+1)).BirlestirToString(OrtElz.NEWLINE);
            }
        }


        
        #endregion



    }


    
}
