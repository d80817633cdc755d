/*
 * Holds the named constants shared across the program: vehicle and language choices, the numbered
 * steps of purchase or sales processing, process directions, fuel and consumption options,
 * password prompt states, dialog control keys, UI control kinds, table names and invoice date
 * kinds. Most members take implicit values from their order, so inserting a member shifts the
 * numbers of those after it, while the vehicle types and processing steps carry explicit numbers
 * that survive reordering.
 */
using Is3.Xml.SifreTanimlama;

namespace Is3
{
    /// <summary>
    /// Values are explicit, so bvtKismiSayacli casts to 0 and bvtNormal to 1 whatever the member
    /// order, and default(enSpecialVehicleType) is bvtKismiSayacli.
    /// </summary>
    public enum enSpecialVehicleType
    {
        bvtKismiSayacli = 0,
        bvtNormal = 1,
    }
    /// <summary>
    /// Members are implicitly numbered from zero, so en is 0 and the default; ToString() returns
    /// the lowercase names exactly as written.
    /// </summary>
    public enum enSecondLanguage
    {
        en,
        tr,
        ru,
    }

    /// <summary>
    /// Numbering starts at 1 and runs without gaps to 17, so default(PrProcESF_PurchaseOrSales),
    /// which is 0, matches no named step, and Enum.IsDefined rejects any int outside 1 to 17.
    /// </summary>
    public enum PrProcESF_PurchaseOrSales
    {
        OutgoingProcess = 1,           // 1. adım - Gideri başlatan composite şablon
        DetermineExpenseType = 2,      // 2. adım - Gider tipi belirle (Akaryakıt, yemek, kura, etc.)
        ConsumptionRationing = 3,      // 3. adım - Tüketim hesaplaması
        RouteVerification = 4,         // 4. adım - Rota doğrulaması (eğer gerekiyorsa)
        FuelCardControl = 5,           // 5. adım - Yakıt kartı kontrolü
        BalanceCalculation = 6,        // 6. adım - Bakiye hesaplama
        BudgetControl = 7,             // 7. adım - Bütçe kontrol
        BankPaymentCheck = 8,          // 8. adım - Banka ödeme kontrol
        KDVCalculate = 9,              // 9. adım - KDV hesaplama
        RemainingAmountDistribution = 10, // 10. adım - Kalan tutar dağıtımı (küsurat)
        CurrencyCalculation = 11,      // 11. adım - Para birimi hesaplama
        JournalEntry = 12,             // 12. adım - Muhasebe fişi oluştur
        InvoiceCreation = 13,          // 13. adım - Fatura oluştur
        AdvanceCheck = 14,             // 14. adım - Avans kontrol
        MachineryRecord = 15,          // 15. adım - Makine kaydı
        RewardCalculation = 16,        // 16. adım - Prim hesaplama
        StockControl = 17,             // 17. adım - Stok kontrol
    }

    /// <summary>
    /// Süreç yönü (Alış/Satış/Muhasibat/Unknown)
    /// </summary>
    public enum enProcDirection
    {
        /// <summary>
        /// Unknown comes first, so it is 0 and the value of any unset field of this type;
        /// Accounting is 3.
        /// </summary>
        Unknown, Purchases, Sales, Accounting
    }

    /// <summary>
    /// Yakıt motor yüzdesi belirleme seçeneği
    /// </summary>
    public enum enFuelMotorPercent_DetermínationOption
    {
        /// <summary>
        /// The first option, by vehicle consumption, is 0 and therefore the default when nothing is
        /// chosen.
        /// </summary>
        motorPrecentDeterminationByVehicleConsumption,
        motorPrecentDeterminationByUserRequest,
        motorPrecentDeterminationByFuelDensityValue
    }

    /// <summary>
    /// Özel tüketim tutarı tipi
    /// </summary>
    public enum enSpecialConsumptionAmountType
    {
        bskSozlesmeKilometreTutar,
        beyanKmTutar,
        gercekKmTutar,
    }

    /// <summary>
    /// Values follow declaration order from 0 (sifreKodHatali) to 5 (sifrenizBekleniyor), so adding
    /// a state mid-list renumbers the later ones.
    /// </summary>
    public enum enIsLssSifreKodState
    {
        sifreKodHatali,
        sifreKodAlindi,
        sifreKodYasOduDoldu,
        denemeHakkiKalmadi,
        degistireceksinTus,
        sifrenizBekleniyor,
    }
    public enum enSifreCozmeDanismaEkranControls
    {
        txt_Bilgi,
        btnAccept,
        btnIptal,
    }
    /// <summary>
    /// The numeric comments mirror the implicit values; adding a member anywhere but the end shifts
    /// every later value and leaves those comments wrong, e.g. AvaloniaButton would no longer be 5.
    /// </summary>
    public enum enPanelControlType
    {
        //0
        SimpleButton,
        //1
        TextBoxes,
        //2
        BarManager,
        //3
        LayoutControl,
        //4
        None,
        //5
        AvaloniaButton,
        //6
        AvaloniaTextBox,
        //7
        AvaloniaTabControl,
        //8
        AvaloniaListBox,
        //9
        AvaloniaTextBlock,
        //10
        AvaloniaGrid,
        //11
        AvaloniaStackPanel,
        //12
        AvaloniaWrapPanel,
        //13
        AvaloniaDataGrid,
        //14
        AvaloniaDock,
        //15
        AvaloniaCheckBox,
        //16
        AvaloniaComboBox,
        //17
        AvaloniaProgressBar,
        //18
        AvaloniaMenu,
        //19
        AvaloniaMenuItem,
        //20
        AvaloniaToggleSwitch,
        //21
        AvaloniaImage,

    }
    /// <summary>
    /// ToString() returns these identifiers verbatim, mixed casing such as Cash_records beside
    /// stock_depots included, so renaming a member changes any text built from it.
    /// </summary>
    public enum enTableNames
    {

        districts,
        hidden_customers,
        is3_settings,
        is3_settings_versioned,
        accounting_year_end,
        companies,
        company_branches,
        permition,
        invoice_in_out,
        invoice_template,
        invoice_template_q1,
        invoice_docs,
        new_number,
        terminals,
        persons,
        customers,
        proosess_default_data,
        Cash_records,
        POS_records,
        bank_records,
        check_records,
        customer_records,
        stock_inventory_mat,
        stock_inventory_lst,
        stock_shelves,
        stock_depots,
        personel_rewards,
        customer_assurance,
        customer_assurance_packages,
        inventory_packages,
        sepp_ozel_kod_q1,
        sepp_teslim_kosulu_q1,
        sepp_kurlar_q1,
        sepp_lkm_q1,
        sepp_plate_q1,
        official_expenses,
        official_expenses_day_preference,
        loans,
        bank_accts,
        checks,
        credit_cards,
        personel_allowances,
        payroll_params,
        payrolls,
        official_expense_routes,
        ServiceInvoice_DoPost_Logs

    }


    /// <summary>
    /// issueDate is 0, so it is what an unset value of this type means.
    /// </summary>
    public enum enInvoiceDates
    {
        issueDate,
        deliveryDate,
        orderDate
    }
}
