using System;

namespace UtilsTorrizo.Serialization;

/// <summary>
/// Endi opt-in bir çizgi izliyorum. Bu sınıfların örneğini
/// gördüğüm yere serileştirme yetkisi veriyorum.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
public sealed class OptInSerializeAttribute : Attribute { }
