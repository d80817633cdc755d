using System;
using Obnero.Ortak;

namespace Is3.Islemler
{
    /// <summary>
    /// New record ids: the type's id prefix followed by a fresh Guid.
    /// </summary>
    public static class clsIDs
    {
        public static void fnSet_Id<T>(this T obje) where T : _TemelObje_02_Id
        {
            obje.Id = BazDbInfo.EntityInfo.verIdForCouch(BazDbInfo.verEntityInfo(obje.GetType()), Guid.NewGuid().ToString("N"));
        }
    }
}
