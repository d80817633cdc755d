namespace UtilsTorrizo.Misc;

/// <summary>
/// Bu aslında bir nesnede "database" den gelmiş olan kodlar için kullanmak daha mantıklı <br></br>
/// Ama örnek olarak database kullanılmayan mobil platformlarda da
/// nesnenin tekilliği için Id kullanılabilir. <br></br>
/// </summary>
/// <remarks>
/// Yani aslında "I_Sluj" geleneğine benziyor.
/// </remarks>
/// <typeparam name="TypeOfId"></typeparam>
public interface _I_Id<TypeOfId>
{
    /// <summary>
    /// The setter lets the id be given after construction, for example once it is loaded.
    /// </summary>
    TypeOfId Id { get; set; }
}
