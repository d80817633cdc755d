using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace UtilsTorrizo.Misc;

/// <summary>
/// Bir objede değişiklik olduğunda "Property Changed"
/// bilgisi vermek için kullanacağım bazı şeyler.
/// </summary>
public class BaseNotifyChanged : INotifyPropertyChanged, I_UniqueId
{
    /// <summary>
    /// Nesne bilgileri çalıştırıldıktan sonra otomatik birşekilde saklanması gerekiyor.
    /// Ama bu kısmı kapatmak öncelikli yer teşkil ediyor.
    /// </summary>
    [JsonIgnore]
    public bool doDisableChangeNotification { get; set; }

    /// <summary>
    /// "INotifyChanged" arayüzü ile değişiklikler bildirirken lazım olan
    /// </summary>
    [Browsable(false), JsonIgnore]
    public Guid UniqueId { get; private set; }

    /// <summary>
    /// Every instance gets a new Guid, including one built by deserialization, because the id is
    /// never serialized.
    /// </summary>
    public BaseNotifyChanged()
    {
        doDisableChangeNotification = false;
        UniqueId = Guid.NewGuid();
    }

    /// <summary>
    /// While true, property changes are dropped, not queued, so no event is raised for them later.
    /// </summary>
    public void fnDisableChangeNotification(bool newState)
    {
        doDisableChangeNotification = newState;
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        // The check happens on each call, so switching it back on affects only later changes.
        if (doDisableChangeNotification)
            return;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
