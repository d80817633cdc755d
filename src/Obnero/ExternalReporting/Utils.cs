#pragma warning disable CS8625
using System;
using Is3;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;

namespace Obnero.ExternalReporting;

public static class Utils
{
    /// <summary>
    /// Some basic properties of a record is always the same. This function transfer these properties of the basic DTO of the View model.
    /// </summary>
    /// <param name="source">Actual database record</param>
    /// <param name="target">Base DTO class)</param>
    /// <typeparam name="T"></typeparam>
    public static void fnCopyToBaseObject_Obj<T>(T source, IBaseObj target) where T : _TemelObje_02_Id
    {
        // Both copy helpers fill the same IBaseObj fields; they differ only in which status
        // mapping they use (the object status or the transaction status).
        target.id = source.Id.toHttpId();
        target.status = SttsObj.toStrStatus(source.StatusIsAktif);
        // The revision is stored as a SHA-256 hash of the document revision, which gives a
        // fixed-length value that changes whenever the revision changes; a null revision is hashed
        // through SafeString first.
        target.revision = source.dokuman_rev.SafeString().fnSha256Hash();
        target.id_editedby = source.uytgeme_terminal.toHttpId();
        // A record with no editing terminal is assigned to the service terminal id, so id_editedby
        // is never left empty.
        if (target.id_editedby == OrtElz.BOSH)
        {
            target.id_editedby = OrtElz.IdSluj.Terminal.toHttpId();
        }
        target.editedon = source.uytgeme_tarih.DateTime;
    }
    /// <summary>
    /// A transaction status of anything other than valid or invalid comes out as "undefined".
    /// </summary>
    public static void fnCopyToBaseObject_Tx<T>(T source, IBaseObj target) where T : _OrtakFatKasa
    {
        target.id = source.Id.toHttpId();
        target.status = SttsTx.toStrStatus(source.isYanlis);
        target.revision = source.dokuman_rev.SafeString().fnSha256Hash();
        target.id_editedby = source.uytgeme_terminal.toHttpId();
        if (target.id_editedby == OrtElz.BOSH)
        {
            target.id_editedby = OrtElz.IdSluj.Terminal.toHttpId();
        }
        target.editedon = source.uytgeme_tarih.DateTime;
    }
    
    /// <summary>
    /// In Is3 sku has different types. Some looks like same but they dont.
    /// Normal products, expendable products, produced products, service etc..
    /// We are here creating a static instance of string array that will be used in report files.
    /// </summary>
    public static class SttsSkuType
    {
        /// <summary>
        /// Returns the string status of sku type. It converts decimal integer value into enum value and then into status string.
        /// </summary>
        /// <param name="sku_type"></param>
        /// <returns></returns>
        public static string toStrStatus(long sku_type)
        {
            // The value is checked with IsDefined before the cast, so numbers outside the enum map
            // to "undefined" instead of producing an enum value with no name.
            if (!(Enum.IsDefined(typeof(Is3.Tipler.enUrunTipi),sku_type))) return SttsTx.undefined;

            var enSkuType = (Is3.Tipler.enUrunTipi)sku_type;
            
            if (enSkuType == Is3.Tipler.enUrunTipi.Hizmet)            return service;
            if (enSkuType == Is3.Tipler.enUrunTipi.Normal)            return normal;
            if (enSkuType == Is3.Tipler.enUrunTipi.Uretilen)          return produced;
            if (enSkuType == Is3.Tipler.enUrunTipi.UrunGrubu)         return skugroup;

            // Defined enum members that have no string here, such as other product types, also
            // come out as "undefined".
            return SttsTx.undefined;
        }

        public static string normal { get; } = "ordinary";
        public static string service { get; } = "service";
        public static string produced { get; } = "produced";
        public static string skugroup { get; } = "skugroup";
    }

    public static class SttsUserType
    {
        /// <summary>
        /// Static access to the string values that are a copy of what is returned by the method "toStrStatus(long user_type)".
        /// </summary>
        public static string admin { get; } = "admin";
        /// <summary>
        /// Static access to the string values that are a copy of what is returned by the method "toStrStatus(long user_type)".
        /// </summary>
        public static string cashier { get; } = "cashier";
        /// <summary>
        /// Static access to the string values that are a copy of what is returned by the method "toStrStatus(long user_type)".
        /// </summary>
        public static string seller { get; } = "seller";
        
        /// <summary>
        /// Static access to the string values that are a copy of what is returned by the method "toStrStatus(long user_type)".
        /// </summary>
        public static string warehouseworker { get; } = "warehouseworker";

        /// <summary>
        /// Returns the string status of user(terminal) type. It converts decimal integer value into enum value and then into status string.
        /// </summary>
        /// <param name="user_type"></param>
        /// <returns></returns>
        public static string toStrStatus(long user_type)
        {
            // Undefined numbers and defined user types that have no mapping both come out as
            // "undefined".
            if (!(Enum.IsDefined(typeof(enTerminalTipi),user_type))) return SttsTx.undefined;

            enTerminalTipi user_type_asEnum= (enTerminalTipi)user_type;
            
            if (user_type_asEnum == enTerminalTipi.Admin)       return admin;
            if (user_type_asEnum == enTerminalTipi.Kassir)      return cashier;
            if (user_type_asEnum == enTerminalTipi.Satici)      return seller;
            if (user_type_asEnum == enTerminalTipi.DepoIscisi)  return warehouseworker;

            return SttsTx.undefined;
        }
    }
    
    /// <summary>
    /// In Is3 an implementation of object status(marked for deleted etc) is used. 
    /// Is3 originally uses an integer(with a key-value enum Iss3) for this purpose. We are here creating a static instance of string array that will be used in report files.
    /// </summary>
    public static class SttsObj
    {
        /// <summary>
        /// Any number other than active, inactive or deleted comes out as "invalid", so invalid is
        /// the catch-all for this mapping. fromStrStatus can therefore turn the text back into the
        /// Yanlis value, not into the number that was originally read.
        /// </summary>
        public static string?   toStrStatus    (long obj_status)      =>  
            obj_status == YrdStrFormat.Degeri(enObjeStatusu.Aktif)                  ? active    :
            obj_status == YrdStrFormat.Degeri(enObjeStatusu.InAktif_Temporarily)    ? inactive  :
            obj_status == YrdStrFormat.Degeri(enObjeStatusu.Deleted)                ? deleted   :    invalid;

        /// <summary>
        /// Converts the status string back into the integer value of the object status. Returns null for an unknown string.
        /// </summary>
        public static long? fromStrStatus(string obj_status)
        {
            long? result = null;
            // The comparison ignores case, and a null input becomes the SafeString value, which
            // matches none of the four texts and so returns null.
            var status = Uzantilar_String.SafeString(obj_status).ToLowerInvariant();
            if (status == active)          result = YrdStrFormat.Degeri(enObjeStatusu.Aktif);
            else if (status == deleted)    result = YrdStrFormat.Degeri(enObjeStatusu.Deleted);
            else if (status == inactive)   result = YrdStrFormat.Degeri(enObjeStatusu.InAktif_Temporarily);
            else if (status == invalid)    result = YrdStrFormat.Degeri(enObjeStatusu.Yanlis);
            return result;
        }
    
        public static string active   { get; } = "active";
        public static string inactive { get; } = "inactive";
        public static string deleted  { get; } = "deleted";
        public static string invalid  { get; } = "invalid";
    }

    /// <summary>
    /// In Is3 the status of a transaction (valid or invalid) is kept as an integer.
    /// We are here creating a static instance of string array that will be used in report files.
    /// </summary>
    public static class SttsTx
    {
        /// <summary>
        /// Only the two known transaction states are mapped; any other number comes out as
        /// "undefined".
        /// </summary>
        public static string?   toStrStatus    (long obj_status)      =>  
            obj_status == YrdStrFormat.Degeri(enStatusFatKasa.Dogry)    ? valid :
            obj_status == YrdStrFormat.Degeri(enStatusFatKasa.Yalnys)   ? invalid :   undefined;
    
        public static string valid   { get; } = "valid";
        public static string invalid { get; } = "invalid";
        public static string undefined  { get; } = "undefined";
    }
    
    public static class SttsChangeDirection
    {
        public static string increase { get; } = "increase";
        public static string decrease { get; } = "decrease";
        public static string nochange { get; } = "nochange";
        
        /// <summary>
        /// A null description passes null through to the overload below, and null maps to nochange.
        /// </summary>
        public static string toStrStatus(Is3.Desc.EntityDescription desc) =>  
            toStrStatus(desc?.NasilEtkileniyor);
        public static string toStrStatus(Is3.Desc.enEtki? effect) =>  
            effect is (Is3.Desc.enEtki.Add) ? increase :
            effect is (Is3.Desc.enEtki.Subtract)  ? decrease : nochange;
        
    }

    public static class SttsFlowDirection
    {
        public static string outbound { get; } = "outbound";
        public static string inbound { get; } = "inbound";
        public static string none { get; } = "none";
        
        /// <summary>
        /// An enum value that is not one of these three members, for example a cast integer, comes
        /// out as "undefined".
        /// </summary>
        public static string toStrStatus(Is3.Desc.enDirection direction) =>
            direction==Is3.Desc.enDirection.none     ? none : 
            direction==Is3.Desc.enDirection.outbound ? outbound :
            direction==Is3.Desc.enDirection.inbound  ? inbound :
            SttsTx.undefined;
    }
}
