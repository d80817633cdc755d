/*
 * Holds an id of any type together with a display text, a second text, a group, a free tag and a
 * per-instance Guid. Every constructor funnels into ctor_ortak, which replaces null texts with
 * ConstantsTorrizo.Symb.BOSH. ToString returns Yazi through I_sluj_Adi.
 */
using System;

using UtilsTorrizo;
using UtilsTorrizo.Misc;

namespace UtilsTorrizo
{
    public class IdToString<TipiID> : _I_IdAdi<TipiID>, _I_Id<TipiID>, I_UniqueId
    {
        private string _Yazi;
        private string _Yazi2;

        public TipiID Id { get; set; }

        /// <summary>
        /// The setters store whatever they get, null included; only the constructors substitute
        /// BOSH for null.
        /// </summary>
        public string Yazi
        {
            get
            {
                return _Yazi;
            }
            set
            {
                _Yazi = value;
            }
        }

        public string Yazi2
        {
            get
            {
                return _Yazi2;
            }
            set
            {
                _Yazi2 = value;
            }
        }

        public string Grup { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Set once at creation, so two instances with equal Id and Yazi still have different
        /// UniqueId values.
        /// </summary>
        public Guid UniqueId { get; } = Guid.NewGuid();

        public IdToString(TipiID Id_long, string Yazi_string) => ctor_ortak(Id_long, Yazi_string, null, null);

        /// <summary>
        /// Passes BOSH for Yazi2 directly. The two-argument overload passes null instead, which
        /// ctor_ortak turns into the same value.
        /// </summary>
        public IdToString(TipiID Id_long, string Yazi_string, string Grup_string) => ctor_ortak(Id_long, Yazi_string, ConstantsTorrizo.Symb.BOSH, Grup_string);

        public IdToString() => ctor_ortak(default(TipiID), null, null, null);

        /// <summary>
        /// Returns this, so setters can be chained after a constructor call.
        /// </summary>
        public IdToString<TipiID> _fnSetYazi2(string yazi)
        {
            Yazi2 = yazi;
            return this;
        }

        public IdToString<TipiID> _fnSetTag(object tag)
        {
            Tag = tag;
            return this;
        }

        void ctor_ortak(TipiID yeni_Id, string yeni_Yazi = null, string yeni_Yazi2 = null, string yeni_Grup = null)
        {
            if (yeni_Yazi == null)
            {
                yeni_Yazi = ConstantsTorrizo.Symb.BOSH;
            }
            if (yeni_Yazi2 == null)
            {
                yeni_Yazi2 = ConstantsTorrizo.Symb.BOSH;
            }

            if (yeni_Grup == null)
            {
                yeni_Grup = ConstantsTorrizo.Symb.BOSH;
            }

            Id = yeni_Id;
            Yazi = yeni_Yazi;
            Yazi2 = yeni_Yazi2;
            Grup = yeni_Grup;
        }


        #region --------------------------- I B A S E  I M P l E M E N T A P T I O N ---------------------------

        public TipiID I_sluj_Id => Id;
        public string I_sluj_Adi => Yazi;

        public override string ToString()
        {
            return this.I_sluj_Adi;
        }
        #endregion --------------------------- I B A S E  I M P l E M E N T A P T I O N ---------------------------

  

    }
}
