/*
 * A ContentControl that exposes IsBusy and BusyContent as direct properties. Its constructor binds
 * both one-way to IsAppBusy and AppBusyContent on the shared OrtElzNonStatic.Instance. Every
 * instance therefore mirrors the app-wide busy state and text without its owner setting them.
 * SetAndRaise in each setter stores the value in the backing field and raises a change
 * notification when the value differs.
 */
using Avalonia;
using Avalonia.Data;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Threading;
using Avalonia.Controls.Presenters;
using Avalonia.Animation;
using Avalonia.Layout;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Media.Imaging;
using LANTAFEN;

using Avalonia.Styling;
using Avalonia.Utilities;
using Obnero.Ortak;

using Is3.Islemler;
using Is3.Converters;
using Avalonia.Input;
using Avalonia.Controls.Shapes;

namespace Is3
{
    public class MyBusyIndicator : ContentControl
    {


        /// <summary>
        /// A direct property backed by the _BusyContent field rather than the styled-property
        /// store. OneWay is the default mode for bindings to it.
        /// </summary>
        public static readonly DirectProperty<MyBusyIndicator, string> BusyContentProperty =
            AvaloniaProperty.RegisterDirect<MyBusyIndicator, string>
            (
            nameof(BusyContent),
            o => o.BusyContent,
            (o, v) => o.BusyContent = v,defaultBindingMode: BindingMode.OneWay);


        public string BusyContent
        {
            get { return _BusyContent; }
            set
            {
                SetAndRaise(BusyContentProperty, ref _BusyContent, value);
            }
        }

        public static readonly DirectProperty<MyBusyIndicator, bool> IsBusyProperty =
            AvaloniaProperty.RegisterDirect<MyBusyIndicator, bool>
            (
            nameof(IsBusy),
            o => o.IsBusy,
            (o, v) => o.IsBusy = v,
            defaultBindingMode: BindingMode.OneWay);

        private bool _IsBusy = false;
        public bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                SetAndRaise(IsBusyProperty, ref _IsBusy, value);
            }
        }


        /// <summary>
        /// Starting value, used until the binding set up in the constructor delivers the shared
        /// content.
        /// </summary>
        private string _BusyContent = Obnero.Ortak.OrtElz.BOSH;
        public MyBusyIndicator()
        {
            // Source is set explicitly, so the binding follows the singleton whatever the
            // DataContext is. OneWay means nothing written to the control flows back to the shared
            // state.
            Binding IsBusy_bindingObject = new();
            IsBusy_bindingObject.Source = OrtElzNonStatic.Instance;
            IsBusy_bindingObject.Path = nameof(OrtElzNonStatic.Instance.IsAppBusy);
            IsBusy_bindingObject.Mode = BindingMode.OneWay;
            Bind(IsBusyProperty, IsBusy_bindingObject);

            // Same binding pattern as above, for the busy message text.
            Binding BusyContent_bindingObject = new();
            BusyContent_bindingObject.Source = OrtElzNonStatic.Instance;
            BusyContent_bindingObject.Path = nameof(OrtElzNonStatic.Instance.AppBusyContent);
            BusyContent_bindingObject.Mode = BindingMode.OneWay;
            Bind(BusyContentProperty, BusyContent_bindingObject);
        }

    }
}
