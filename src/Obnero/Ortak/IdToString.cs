/*
 * Pairs an identifier of any type with display text, a second text, a group name, an untyped tag
 * and a per-instance Guid. Every constructor goes through ctor_ortak, which turns null strings
 * into OrtElz.BOSH. The _fnSet methods return the same instance, so settings can be chained after
 * construction.
 */
using System;


namespace Obnero.Ortak
{
    public class IdToString<TipiID> : _I_IdAdi<TipiID>, _I_Id<TipiID>, I_UniqueId
    {

        public TipiID Id { get; set; }

        private string _Yazi;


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

        
        private string _Yazi2;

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
        /// Assigned once per instance and never settable, so two objects with equal Id still differ
        /// here.
        /// </summary>
        public Guid UniqueId { get; } = Guid.NewGuid();


        public IdToString(TipiID Id_long, string Yazi_string)
        {
            ctor_ortak(Id_long, Yazi_string);
        }

        public IdToString(TipiID Id_long, string Yazi_string, string Grup_string)
        {
            // Yazi2 is filled with OrtElz.BOSH here so that the fourth argument lands on the
            // group.
            ctor_ortak(Id_long, Yazi_string, OrtElz.BOSH, Grup_string);
        }

        public IdToString()
        {
            ctor_ortak(default(TipiID));
        }

        //***********************************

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

        private void ctor_ortak(
            TipiID yeni_Id,
            string yeni_Yazi = null,
            string yeni_Yazi2 = null,
            string yeni_Grup = null)
        {


            if (yeni_Yazi == null)
            {
                yeni_Yazi = OrtElz.BOSH;
            }
            if (yeni_Yazi2 == null)
            {
                yeni_Yazi2 = OrtElz.BOSH;
            }

            if (yeni_Grup == null)
            {

                yeni_Grup = OrtElz.BOSH;
            }



            Id = yeni_Id;
            Yazi = yeni_Yazi;
            Yazi2 = yeni_Yazi2;
            Grup = yeni_Grup;

        }



        /// <summary>
        /// Read-only aliases of Id and Yazi; they always match because they read those properties
        /// directly.
        /// </summary>
        public TipiID I_sluj_Id { get { return Id; } }
        public string I_sluj_Adi { get { return Yazi; } }

        /// <summary>
        /// String conversion yields Yazi, the same value exposed as I_sluj_Adi.
        /// </summary>
        public override string ToString()
        {
            return I_sluj_Adi;
        }

    }
}
