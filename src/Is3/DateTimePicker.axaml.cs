/*
 * A date-and-time editor: a calendar picker sets the date, and three buttons each open a selection
 * list for the hour, minute or second. Every user edit sets _isManualChangeLogic and goes through
 * onUytgedildiTarih, which rebuilds a DateTime and writes it to SelectedDateTime. The class
 * handler on that property then pushes the value back into the calendar and the button labels.
 * Each time the calendar popup closes, the calendar picker is thrown away and rebuilt.
 */
using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Obnero.Ortak;

namespace Is3;

public partial class DateTimePicker : UserControl
{
    /// <summary>
    /// Bindings to this property default to OneWay, so a binding only pushes values back to its
    /// source when it asks for TwoWay.
    /// </summary>
    public static readonly StyledProperty<DateTime?> SelectedDateTimeProperty = AvaloniaProperty.Register<DateTimePicker, DateTime?>(nameof(SelectedDateTime), default(DateTime?), false, Avalonia.Data.BindingMode.OneWay, null, null, false);

    public DateTime? SelectedDateTime
    {
        get { return GetValue(SelectedDateTimeProperty); }
        set { SetValue(SelectedDateTimeProperty, value); }
    }
    private CalendarDatePicker parca_tarih = null!;
    private bool _isManualChangeLogic = false;

    static DateTimePicker()
    {
        // Runs on every change for every instance, including the first assignment in the
        // constructor.
        AvaloniaObjectExtensions.AddClassHandler<DateTimePicker>(SelectedDateTimeProperty.Changed, (x, e) => x.SelectedDateTimeProperty_PropertyChanged_Yeni(e));
    }

    private void SelectedDateTimeProperty_PropertyChanged_Yeni(AvaloniaPropertyChangedEventArgs e)
    {
        var curVal = this.SelectedDateTime;

        if (!curVal.HasValue)
        {
            // The handler is detached while clearing, so setting the date to null does not count
            // as a user edit and write DateTime.Now back into the property.
            parca_tarih.SelectedDateChanged -= Parca_tarih_SelectedDateChanged;
            parca_tarih.SelectedDate = null;
            parca_tarih.SelectedDateChanged += Parca_tarih_SelectedDateChanged;
            parca_sagat.Content = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            parca_minuta.Content = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            parca_sekunda.Content = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            return;
        }

        // The handler stays attached here. Any resulting edit is rebuilt from these same date,
        // hour, minute and second fields.
        parca_tarih.SelectedDate = curVal.Value.Date;
        // Pads to two digits, so 7 shows as "07".
        parca_sagat.Content = curVal.Value.Hour.SafeString().PadLeft(2, '0');
        parca_minuta.Content = curVal.Value.Minute.SafeString().PadLeft(2, '0');
        parca_sekunda.Content = curVal.Value.Second.SafeString().PadLeft(2, '0');
    }

    /// <summary>
    /// her acip kapatildiginda mutlaka yeni bir editor olusturuluyor ki, kediler cok sevinsin...
    /// </summary>
    private void fnResetCalendar()
    {
        tutucu_of_calenderpicker.Children.Clear();

        // On the first call SelectedDateTime is still null, so the picker starts empty. The
        // constructor's later assignment then fills it.
        parca_tarih = new CalendarDatePicker()
        {
            Background = Converters.RenkCevirici.BrTransparent,
            BorderThickness = new Avalonia.Thickness(0),
            SelectedDate = this.SelectedDateTime,
        };
        parca_tarih.CalendarClosed += Parca_tarih_CalendarClosed;
        parca_tarih.SelectedDateChanged += Parca_tarih_SelectedDateChanged;
        tutucu_of_calenderpicker.Children.Add(parca_tarih);
    }

    private void Parca_tarih_SelectedDateChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Set before the call, because onUytgedildiTarih ignores calls made while the flag is
        // false.
        this._isManualChangeLogic = true;
        onUytgedildiTarih(parca_tarih.SelectedDate, SelectedDateTime?.Hour, SelectedDateTime?.Minute, SelectedDateTime?.Second);
    }

    private void Parca_tarih_CalendarClosed(object? sender, EventArgs e)
    {
        // Unhooks the old instance, which fnResetCalendar then removes from the panel and
        // replaces.
        parca_tarih.SelectedDateChanged -= Parca_tarih_SelectedDateChanged;
        parca_tarih.CalendarClosed -= Parca_tarih_CalendarClosed;
        fnResetCalendar();
    }

    public DateTimePicker()
    {
        InitializeComponent();

        // Must run before SelectedDateTime is assigned, because the change handler uses
        // parca_tarih.
        fnResetCalendar();

        this.SelectedDateTime = DateTime.Now;

        parca_sagat.Click += parca_sagat_Click;
        parca_minuta.Click += parca_minuta_Click;
        parca_sekunda.Click += parca_sekunda_Click;
    }

    private async void parca_sagat_Click(object? s, RoutedEventArgs e)
    {
        // Offers "0" to "23". The chosen string is parsed back to an int.
        await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitArama_ValsString(Enumerable.Range(0, 24).Select(bir => bir.ToString()).ToList()), gzl =>
        {
            int hours = int.Parse(gzl.TekSonuc_Yen);

            this._isManualChangeLogic = true;
            // If SelectedDateTime is null, every other part is null and gets filled from the
            // clock.
            onUytgedildiTarih(SelectedDateTime?.Date, hours, SelectedDateTime?.Minute, SelectedDateTime?.Second);
        });
    }

    private async void parca_minuta_Click(object? s, RoutedEventArgs e)
    {
        await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitArama_ValsString(Enumerable.Range(0, 60).Select(bir => bir.ToString()).ToList()), gzl =>
        {
            int minute = int.Parse(gzl.TekSonuc_Yen);

            this._isManualChangeLogic = true;
            onUytgedildiTarih(SelectedDateTime?.Date, SelectedDateTime?.Hour, minute, SelectedDateTime?.Second);
        });
    }

    private async void parca_sekunda_Click(object? s, RoutedEventArgs e)
    {
        await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitArama_ValsString(Enumerable.Range(0, 60).Select(bir => bir.ToString()).ToList()), gzl =>
        {
            int seconds = int.Parse(gzl.TekSonuc_Yen);

            this._isManualChangeLogic = true;
            onUytgedildiTarih(SelectedDateTime?.Date, SelectedDateTime?.Hour, SelectedDateTime?.Minute, seconds);
        });
    }

    private void onUytgedildiTarih(DateTime? tarih, int? hours, int? minutes, int? seconds)
    {
        if (!_isManualChangeLogic) // sadece kullanici elle degistirdi ise bu uygunlaniyor, yoksa binding ile buradan esinir gebertirsin
            return;

        // Any part not supplied comes from the current time. For example, hours 9 with the other
        // parts null, at 14:35:20, gives today at 09:35:20.
        DateTime ret = DateTime.Now;

        if (tarih.HasValue)
            ret = new DateTime(tarih.Value.Year, tarih.Value.Month, tarih.Value.Day, ret.Hour, ret.Minute, ret.Second);

        if (hours.HasValue)
            ret = new DateTime(ret.Year, ret.Month, ret.Day, hours.Value, ret.Minute, ret.Second);

        if (minutes.HasValue)
            ret = new DateTime(ret.Year, ret.Month, ret.Day, ret.Hour, minutes.Value, ret.Second);

        if (seconds.HasValue)
            ret = new DateTime(ret.Year, ret.Month, ret.Day, ret.Hour, ret.Minute, seconds.Value);

        this.SelectedDateTime = ret;

        // Cleared after the write, so later calls that do not set the flag return at the top
        // without changing anything.
        _isManualChangeLogic = false;
    }
}
