/*
 * Shows an editable list of attachment items, each pairing an original and an uploaded file name,
 * fed straight from the Kaynak collection through a class handler. The row buttons upload, open,
 * remove or reorder items by changing that same collection in place, so any other holder of it
 * sees the change. Each row handler takes its item from the sender's Tag and does nothing while
 * Kaynak is null.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia;
using System.Collections.ObjectModel;
using System.Linq;
using Avalonia.Data;
using Avalonia.Controls.Shapes;
using System.CodeDom.Compiler;
using Obnero.Ortak;

namespace Is3;

public partial class bskUc_FiletAttachmentsMultiple : UserControl
{
   
    public bskUc_FiletAttachmentsMultiple()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Registered with no default value, so Kaynak stays null until it is set, and until then every
    /// button handler below returns without acting.
    /// </summary>
    public static readonly StyledProperty<ObservableCollection<Islemler.YekeBerkitme>> KaynakProperty =
        AvaloniaProperty.Register<bskUc_FiletAttachmentsMultiple, ObservableCollection<Islemler.YekeBerkitme>>(nameof(Kaynak));
    public ObservableCollection<Islemler.YekeBerkitme> Kaynak
    {
        get { return GetValue(KaynakProperty); }
        set { SetValue(KaynakProperty, value); }
    }

	#region GuiLabel
	public static readonly DirectProperty<bskUc_FiletAttachmentsMultiple, string> GuiLabelProperty =
		AvaloniaProperty.RegisterDirect<bskUc_FiletAttachmentsMultiple, string>(nameof(GuiLabel), o => o.GuiLabel, (o, v) => o.GuiLabel = v);
	private string _GuiLabel;
	public string GuiLabel
	{
		get
		{
			return _GuiLabel;
		}
		set
		{
			SetAndRaise(GuiLabelProperty, ref _GuiLabel, value);

			// The label is hidden whenever the normalized text equals OrtElz.BOSH, and is shown
			// with that text otherwise.
			string jogSon = value.SafeString();
			tb_label.Text = jogSon;
			tb_label.IsVisible = jogSon != OrtElz.BOSH;
		}
	}
	#endregion


	static bskUc_FiletAttachmentsMultiple()
    {
        // Runs for every change of Kaynak on any instance, including a change back to null, which
        // leaves the list with no items.
        KaynakProperty.Changed.AddClassHandler<bskUc_FiletAttachmentsMultiple>
        (
            (x, e) =>
            {
                // Buradan sonra ItemSource asla bağlanmaz. O yüzden yaparız.
                x.lbMy.ItemsSource = x.Kaynak;

            }
        );
    }

    private async void Tiklandi_AddNew(object? sender, RoutedEventArgs e)
    {
        // Checked before the wait window starts, so with a null Kaynak nothing is shown or
        // uploaded.
        if (Kaynak == null)
            return;

        await OrtElz.OnZalsafenPlatform!.fnBeklePenceresi_Start();
        _IslemSonucu jogap = await Islemler.Helper_File.fnDoUploadAttachment();
        // An item is built only when this result allows processing to go on: the result's tag
        // gives the uploaded name and its TagHint gives the original name.
        if (!await jogap.isHaltProcessingNeeded(true))
        {
            string uploadedFileName = jogap.fnGetTag<string>().SafeString();
            string originalFileName = jogap.TagHint.SafeString();

            Islemler.YekeBerkitme yen = new Islemler.YekeBerkitme() 
            { originalFileName = originalFileName, uploadedFileName = uploadedFileName };

            // Aynısında tekrar eklemesin
            if (Kaynak.FirstOrDefault(bir => bir.uploadedFileName == yen.uploadedFileName) == null)
                Kaynak.Add(yen);
        }
        
    }
	
	private void Tiklandi_Ayir(object? sender, RoutedEventArgs e)
    {
		if (Kaynak != null)
		{
            // Each row's buttons carry their own item in the Tag, so the row acts on that
            // item and not on the list selection.
            Islemler.YekeBerkitme? secilen = OrtElz.FromTag<Islemler.YekeBerkitme>(sender!);
            if (secilen != null)
                Kaynak.Remove(secilen);
        }

    }

    private async void Tiklandi_Goster(object? sender, RoutedEventArgs e)
    {
        if (Kaynak != null)
        {
            Islemler.YekeBerkitme? secilen = OrtElz.FromTag<Islemler.YekeBerkitme>(sender!);
            if (secilen != null)
                await Islemler.Helper_File.fnDisplayAttachment(secilen.uploadedFileName);
        }
    }

	private void Tiklandi_MoveUp(object? sender, RoutedEventArgs e)
	{
		if (Kaynak != null)
		{
			Islemler.YekeBerkitme? secilen = OrtElz.FromTag<Islemler.YekeBerkitme>(sender!);
			if (secilen != null)
			{
				int iKonum = Kaynak.IndexOf(secilen);
				int iYeniKonum = iKonum - 1;
				// Example: in [A, B, C], B at index 1 moves to index 0, giving [B, A, C]; A at
				// index 0 would go to -1, so the top item stays where it is.
				if (iYeniKonum >= 0)
					Kaynak.Move(iKonum, iYeniKonum);
			}
         
		}
	}

    private void Tiklandi_MoveDown(object? sender, RoutedEventArgs e)
    {
        if (Kaynak != null)
        {
            Islemler.YekeBerkitme? secilen = OrtElz.FromTag<Islemler.YekeBerkitme>(sender!);
            if (secilen != null)
            {
                int iKonum = Kaynak.IndexOf(secilen);
                int iYeniKonum = iKonum + 1;
                // Keeps the last item in place: C at index 2 of three items would go to index 3,
                // which is not below Count.
                if (iYeniKonum < Kaynak.Count)
                    Kaynak.Move(iKonum, iYeniKonum);
            }

        }
    }
}
