/*
 * Gives each object status a display text and a background colour, and caches one descriptor per
 * status. verStatusu creates a descriptor the first time a status is asked for and returns that
 * same instance afterwards.
 */
using System;
using System.Collections.Generic;
using Is3.Controls;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using Avalonia.Media;

namespace Is3.Desc
{
    public class desc_tip_objeStatusu : _I_IdAdi<long>
    {
        public enObjeStatusu objeStatusu { get; private set; }

        /// <summary>
        /// A hex colour string; a status without a case in the constructor leaves it null.
        /// </summary>
        public String FonRengi { get; private set; }

        public static String BelirsizFonRengi { get; } = "#FFFFFF";

        public String Yazisi { get; private set; }

        /// <summary>
        /// Resolved through klYazi once, when the class is first initialized, not on each read.
        /// </summary>
        public static string BelirsizYazisi { get; } = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);

        public desc_tip_objeStatusu(enObjeStatusu statusBu)
        {
            objeStatusu = statusBu;
            Yazisi = klYazi.fnObjeStatusuTipi2Str(statusBu);

            switch (statusBu)
            {
                case enObjeStatusu.Aktif:
                    FonRengi = "#00FF7F";
                    break;
                case enObjeStatusu.Deleted:
                    FonRengi = "#D3D3D3";
                    break;
                case enObjeStatusu.InAktif_Temporarily:
                    FonRengi = "#FFFF00";
                    break;
                case enObjeStatusu.Yanlis:
                    FonRengi = "#FF0000";
                    break;
            }
        }

        public long I_sluj_Id => (long)objeStatusu;

        public string I_sluj_Adi => Yazisi;

        #region statisch

        private static Dictionary<enObjeStatusu, desc_tip_objeStatusu> _dicStatus = null;
        /// <summary>
        /// Creates the cache lazily and adds each status on its first request; later calls for the
        /// same status share that instance.
        /// </summary>
        public static desc_tip_objeStatusu verStatusu(enObjeStatusu bundan)
        {
            if (_dicStatus == null)
                _dicStatus = new Dictionary<enObjeStatusu, desc_tip_objeStatusu>();
            if (!_dicStatus.ContainsKey(bundan))
                _dicStatus.Add(bundan, new desc_tip_objeStatusu(bundan));
            return _dicStatus[bundan];
        }

        #endregion
    }
}
