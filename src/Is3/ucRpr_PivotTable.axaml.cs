/*
 * An Avalonia user control for pivot reports. It creates a view model whose parameter-setup
 * callback puts a report-specific parameter control into parUcBabasi, chosen by TipRaporun. The
 * calculate button runs fnHesapla behind a wait window, then passes NETIJE to the pivot grid and
 * builds it on the main thread. A separate handler opens and closes the parameters pane.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

using static Obnero.Ortak.OrtElz;
using Obnero.Ortak;

namespace Is3;

public partial class ucRpr_PivotTable : BaseUserControl
{
    Is3.VMler.vmRapor_PIVOT buModel;
    public ucRpr_PivotTable()
    {
        InitializeComponent();

        buModel = new Is3.VMler.vmRapor_PIVOT();
        // The callback is assigned before DataContext is set. Report types not listed in the
        // switch leave the parameter host unchanged.
        buModel.fnSetUpParamsUI = () =>
        {
            switch (buModel.TipRaporun)
            {
                case Obnero.Ortak.enAppPart.Hasabat_SalesAndExpenses:
                    this.parUcBabasi.Child = new Is3.ucRprTekPar_SalesAndExpenses();
                    break;
                case Obnero.Ortak.enAppPart.Hasabat_Musderi_Top10satislar:
                    this.parUcBabasi.Child = new Is3.ucRprTekPar_Must_Top10satishlar();
                    break;
                case Obnero.Ortak.enAppPart.Hasabat_Urun_Top10satislar:
                    this.parUcBabasi.Child = new Is3.ucRprTekPar_Urun_Top10satishlar();
                    break;
                case Obnero.Ortak.enAppPart.Hasabat_Pul_Top10hereketler:
                    this.parUcBabasi.Child = new Is3.ucRprTekPar_Para_Top10akishlar();
                    break;
                case Obnero.Ortak.enAppPart.Hasabat_GirdejiCykdajy_Top10:
                    this.parUcBabasi.Child = new Is3.ucRprTekPar_GelirGider_Top10();
                    break;
            }
        };

        this.DataContext = buModel;
    }

    /// <summary>
    /// Chains to the parameterless constructor, so the model and callback already exist when
    /// TipRaporun is set.
    /// </summary>
    public ucRpr_PivotTable(Obnero.Ortak.enAppPart parcaBu) : this()
    {
        this.buModel.TipRaporun = parcaBu;
    }

    async void ButtonHesapla_Click(object sender, RoutedEventArgs e)
    {
        await OnZalsafenPlatform.fnBeklePenceresi_Start();

        await this.buModel.fnHesapla();
        // A null NETIJE means no result, so the wait window is stopped and the grid keeps its
        // previous content.
        if (this.buModel.NETIJE == null) { await OnZalsafenPlatform.fnBeklePenceresi_Stop(); return; }

        await OnZalsafenPlatform.fnBeklePenceresi_Start();

        // ViewBuilder and BuildGrid act on the grid control, so they run on the main thread.
        await OnZalsafenPlatform.InvokeOnMainThread(async () =>
        {
            this.pivotForResults.ViewBuilder = this.buModel.NETIJE;
            await this.pivotForResults.BuildGrid();
        });

        await OnZalsafenPlatform.fnBeklePenceresi_Stop();
    }

    void TiklandiShowHideParams(object sender, RoutedEventArgs e)
    {
        this.mySplitView.IsPaneOpen = !this.mySplitView.IsPaneOpen;
    }
}
