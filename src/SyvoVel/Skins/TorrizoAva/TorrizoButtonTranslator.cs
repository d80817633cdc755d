/*
 * Binds a TorrizoButton model to an Avalonia Button. For visibility, text and enabled state, each
 * WireProperty call passes a getter on the model and a setter on the skin. Clicks on the skin call
 * the model's Execute, and a cleanup registered with the element detaches that handler.
 */
using System;
using Avalonia.Controls;
using SyvoVel.Core;

namespace SyvoVel.Skins.TorrizoAva
{
    public class TorrizoButtonTranslator : TorrizoElement
    {
        public TorrizoButtonTranslator(TorrizoButton model, Button skin, TorrizoGate gate):base(gate)
        {
            WireProperty(model, skin, nameof(TorrizoButton.IsVisible), nameof(Button.IsVisible),
                m => m.IsVisible, (s, v) => s.IsVisible = v);

            WireProperty(model, skin, nameof(TorrizoButton.Text), nameof(Button.Content),
                m => m.Text, (s, v) => s.Content = v);

            WireProperty(model, skin, nameof(TorrizoButton.IsEnabled), nameof(Button.IsEnabled),
                m => m.IsEnabled, (s, v) => s.IsEnabled = v);

            // The handler is kept in a variable because a second lambda written in the -= would be
            // a different delegate and would not detach.
            EventHandler<Avalonia.Interactivity.RoutedEventArgs> onClick = (s, e) => { model.Execute(); };
            skin.Click += onClick;
            RegisterCleanup(new ActionDisposable(() => skin.Click -= onClick));
        }
    }
}
