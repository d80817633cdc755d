using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;

namespace Is3;

/// <summary>
/// One variant row of the product card: its name suffix as a link that opens the variant window;
/// in preview mode the link does nothing. After a save the card's product is loaded again.
/// </summary>
public class bskUc_SkuExtender : UserControl
{
    public static readonly StyledProperty<bool> IsPreviewModeProperty =
        AvaloniaProperty.Register<bskUc_SkuExtender, bool>(nameof(IsPreviewMode));
    public static readonly StyledProperty<object> ModelVmProperty =
        AvaloniaProperty.Register<bskUc_SkuExtender, object>(nameof(ModelVm));

    public bool IsPreviewMode { get => GetValue(IsPreviewModeProperty); set => SetValue(IsPreviewModeProperty, value); }
    public object ModelVm { get => GetValue(ModelVmProperty); set => SetValue(ModelVmProperty, value); }

    public bskUc_SkuExtender()
    {
        var link = new Button();
        link.Classes.Add("aishhyperlink");
        link.Bind(ContentControl.ContentProperty, new Binding(nameof(Islemler.SkuExtender.suffixfor_name)));
        link.Click += Tiklandi_Ac;
        Content = link;
    }

    private async void Tiklandi_Ac(object sender, RoutedEventArgs e)
    {
        if (IsPreviewMode || DataContext is not Islemler.SkuExtender sku) return;
        await bskWndSkuExtender.fnEkd_Edit(sku, async () =>
        {
            if (ModelVm is VMler.vmUrun vm) await vm.onIdSecilince(sku.parentSku);
        });
    }
}
