namespace UtilsTorrizo.Misc;

/// <summary>
/// Gives a read-only id and a display name together.
/// </summary>
public interface _I_IdAdi<TipiID>
{
    /// <summary>
    /// Yapı ismi tam okunaklı değil çünkü tahmin değil, garantin gelmesi azımsanmayacak oranda.
    /// </summary>
    TipiID I_sluj_Id { get; }

    /// <summary>
    /// Yapı ismi tam okunaklı değil çünkü tahmin değil, garantin gelmesi azımsanmayacak oranda.
    /// </summary>
    string I_sluj_Adi { get; }
}
