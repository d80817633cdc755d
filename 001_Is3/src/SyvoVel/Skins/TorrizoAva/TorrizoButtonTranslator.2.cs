using Avalonia.Controls;
using SyvoVel.Core;

namespace SyvoVel.Skins.TorrizoAva;

public class TorrizoButtonTranslator : TorrizoElement
{
    public TorrizoButtonTranslator(TorrizoButton model, Button skin, TorrizoGate gate): base(gate)
    {
        WireProperty<TorrizoButton, Button, bool>(model, skin, nameof(TorrizoButton.IsVisible), nameof(Button.IsVisible), m => m.IsVisible, (s,v) => s.IsVisible = v);
        WireProperty<TorrizoButton, Button, string?>(model, skin, nameof(TorrizoButton.Text), nameof(Button.Content), m => m.Text, (s,v) => s.Content = v);
        WireProperty<TorrizoButton, Button, bool>(model, skin, nameof(TorrizoButton.IsEnabled), nameof(Button.IsEnabled), m => m.IsEnabled, (s,v) => s.IsEnabled = v);
        
        
        // The handler is kept in a variable so that the same delegate instance can be removed
        // later.
        EventHandler<Avalonia.Interactivity.RoutedEventArgs> onClick = (s, e) => model.Execute();
        skin.Click += onClick;
        // Unsubscribing on cleanup stops the skin keeping the model alive and calling Execute
        // after teardown.
        RegisterCleanup(new ActionDisposable(() => skin.Click -= onClick));
    }
}
