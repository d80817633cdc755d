/*
 * Builds the app's release-notes history once per process and renders it as an HTML change log.
 * The static constructor loads older releases from an embedded JSON resource in ascending version
 * order, then adds newer releases written inline. Each release is registered through
 * TamamVersiyonInfo, which inserts at the front, so the shared list ends up newest-first. After
 * loading, the constructor picks the entry for the running program's version into curVersionInfo
 * and throws if there is none. fnChangeLogInHtml walks the list in order, chooses each release's
 * notes through fnGetTranslation's language fallback, filters them by build type, and writes one
 * heading and one code block per shown release.
 */
using Evletec;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Twinvision.Flow;
using static Obnero.Ortak.enChange;


namespace Obnero.AutoUpdate
{
    /// <summary>
    /// All state lives in static members, so the whole history is built by the static constructor
    /// the first time any member of the class is touched, including the TamamVersiyonInfo extension
    /// method.
    /// </summary>
    public static class History
    {
        /// <summary>
        /// Newest version is at the front of this list
        /// </summary>
        private static List<AutoUpdateWindowsAppInfo> _lstVersiyonInfolar = new List<AutoUpdateWindowsAppInfo>();
        /// <summary>
        /// Set only by the static constructor, to the release whose version_major equals
        /// OrtElz._ProgramVersionNo; the private setter keeps other code from replacing it.
        /// </summary>
        public static AutoUpdateWindowsAppInfo curVersionInfo { get; private set; }
        static History()
        {
            // Static field initializers run before this body, so the list tested here is the one
            // the initializer just created.
            if (_lstVersiyonInfolar.isYokElemanBunda())
            {
                // Older releases come from an embedded resource named by this string; releases
                // added after it are written inline further down.
                var qry = IcinCouchDb.verDocFromResource("changelog_116_to_254.json");
                // The ascending sort is required: each TamamVersiyonInfo call inserts at index 0,
                // so feeding 116, 117, 118 in that order leaves 118 at the front, which keeps the
                // list newest-first.
                var versio_116_info_list = HelperJson.Deserialize<List<TranslationEntry>>(qry, true).OrderBy(uno => uno.version).ToList();

                foreach (var itm in versio_116_info_list)
                {
                    // Each JSON entry becomes one release object, built from its version and dated
                    // from its tarih field, before any notes are attached.
                    var nfo = new AutoUpdateWindowsAppInfo(itm.version).SetTarihi(itm.tarih);
                    // Each of the five language lists is copied only when it has entries. Every
                    // note passes on its Key, Value and Tag, the three fields fnChangeLogInHtml
                    // later reads back from map_belliks as kind, text and build tag.
                    if (itm.TM.isVarElemanBunda())
                    {
                        itm.TM.ForEach(trjm =>
                        {
                            nfo.EkleBellik(KnownLang.TM, trjm.Key, trjm.Value, trjm.Tag);
                        });
                    }
                    if (itm.EN.isVarElemanBunda())
                    {
                        itm.EN.ForEach(trjm =>
                        {
                            nfo.EkleBellik(KnownLang.EN, trjm.Key, trjm.Value, trjm.Tag);
                        });
                    }
                    if (itm.RU.isVarElemanBunda())
                    {
                        itm.RU.ForEach(trjm =>
                        {
                            nfo.EkleBellik(KnownLang.RU, trjm.Key, trjm.Value, trjm.Tag);
                        });
                    }
                    if (itm.TR.isVarElemanBunda())
                    {
                        itm.TR.ForEach(trjm =>
                        {
                            nfo.EkleBellik(KnownLang.TR, trjm.Key, trjm.Value, trjm.Tag);
                        });
                    }
                    if (itm.UZ.isVarElemanBunda())
                    {
                        itm.UZ.ForEach(trjm =>
                        {
                            nfo.EkleBellik(KnownLang.UZ, trjm.Key, trjm.Value, trjm.Tag);
                        });
                    }
                    // If the JSON holds two entries with the same version, the stable sort keeps
                    // them in file order. The first one registered is kept, and the later one is
                    // dropped by the duplicate check in TamamVersiyonInfo.
                    nfo.TamamVersiyonInfo();
                }

                // Releases newer than the resource are built inline with chained Bellik_* calls.
                // They must stay in ascending order so each lands in front of the one before it. A
                // version already loaded from the JSON is ignored here rather than merged.
                new AutoUpdateWindowsAppInfo(255).SetTarihi(new DateTime(2025, 12, 9, 11, 44, 16))
                    .Bellik_Add(KnownLang.TM, "Kartoçka → Haryt → Diňe nagt satylyp biler")
                    .Bellik_Add(KnownLang.TM, "Wagty geçen tölegler → [Gijä galan gün] sütüni goşuldy (bu sütüne görä tertipläp hem bolýar)")
                    .Bellik_Add(KnownLang.TM, "[Kartoçka → Haryt] & [Harytlary birbada üýtgetmek] → Haryt gözleginde [···] knopka arkaly harytda ptiça arkaly bellenilýän zatlary gözledip bolýar (mysal üçin minusa gidip bilýänleri)")
                    .Bellik_Add(KnownLang.TM, "Kartoçka → Ulanyjylar → Umumy rugsatlar → Başga → Müşderiniň soňky ýagdaýyny görüp biler (Kartoçka)")
                    .Bellik_Fix(KnownLang.TM, "Hasabatlar → [1 günüň netijesi] & [Faktura/Haryda görä girdije/çykdajy] → [Yzyna tabşyrylan (giriş) fakturalary aýryp hasaplajak bol] edilip hasaplananda programma ýapylyp bilýärdi")
                    .Bellik_Fix(KnownLang.TM, "Kartoçka → Depder → [Şu depderiň iň köp näçe bergisi bolup biler (fakturada)?] käbir ýagdaýda işlemän bilýärdi")
                    .Bellik_Add(KnownLang.EN, "Directories → Products → Can only be sold for a cash")
                    .Bellik_Add(KnownLang.EN, "Overdue payments → Column [Days overdue] was added (this column is sortable)")
                    .Bellik_Add(KnownLang.EN, "[Directories → Products] & [Bulk edit of products] → When searching for product [···] button can be used to search for checkable fields (ex: Stock can be negative)")
                    .Bellik_Add(KnownLang.EN, "Directories → Users → General permissions → Other → Can see customer's total balance (Directory)")
                    .Bellik_Fix(KnownLang.EN, "Reports → [Result of a single day] & [Invoice/Product based profit/loss] → If [Try to calculate without return invoices (inbound)] was checked app was crashing on [Calculate]")
                    .Bellik_Fix(KnownLang.EN, "Directories → Books → Sometimes [Debt limit for this book (for invoice)] was not working correctly")
                    .Bellik_Add(KnownLang.RU, "Справочники → Товары → Можно продавать только за наличные")
                    .Bellik_Add(KnownLang.RU, "Просроченные платежи → Добавлен столбец [Дней просрочки] (этот столбец можно сортировать)")
                    .Bellik_Add(KnownLang.RU, "[Справочники → Товары] и [Массовое редактирование товаров] → При поиске товара кнопку [···] можно использовать для поиска по отмечаемым полям (например: Остаток может уйти в минус)")
                    .Bellik_Add(KnownLang.RU, "Справочники → Пользователи → Общие разрешения → Другое → Может видеть общий баланс клиента (Справочник)")
                    .Bellik_Fix(KnownLang.RU, "Отчеты → [Результат одного дня] и [Прибыль/убыток по фактурам/товарам] → Если был отмечен параметр [Попробовать рассчитать без возвратных фактур (входящих)], приложение вылетало при [Рассчитать]")
                    .Bellik_Fix(KnownLang.RU, "Справочники → Книги → Иногда [Лимит долга по этой книге (для фактуры)] работал неправильно")
                    .Bellik_Add(KnownLang.TR, "Kartlar → Ürünler → Sadece nakit satılabilir")
                    .Bellik_Add(KnownLang.TR, "Geciken ödemeler → [Geciken gün] sütunu eklendi (bu sütun sıralanabilir)")
                    .Bellik_Add(KnownLang.TR, "[Kartlar → Ürünler] ve [Ürünleri toptan değiştirme] → Ürün aramasında [···] düğmesi işaretlenebilen özellik araması için kullanılabilir (mesela: Stoğu eksiye gidebilir)")
                    .Bellik_Add(KnownLang.TR, "Kartlar → Kullanıcılar → Genel izinler → Başka → Müşterinin son durumunu görebilir (Kartında)")
                    .Bellik_Fix(KnownLang.TR, "Raporlar → [Tek gün sonucu] ve [Fatura/ürün bazlı kar/zarar] → [İade edilen (giriş) faturaları ayırarak hesaplamaya çalış] işaretlendiye hesaplamada uygulama kapanıyordu")
                    .Bellik_Fix(KnownLang.TR, "Kartlar → Defterler → Bazen [Bu defterde en fazla ne kadar borç olabilir (faturada)?] doğru çalışmayabiliyordu")
                    .Bellik_Add(KnownLang.UZ, "Kartalar → Mahsulotlar → Faqat naqd pulga sotilishi mumkin")
                    .Bellik_Add(KnownLang.UZ, "Kechiktirilgan to'lovlar → [Kechiktirilgan kunlar] ustuni qo'shildi (bu ustunni saralash mumkin)")
                    .Bellik_Add(KnownLang.UZ, "[Kartalar → Mahsulotlar] va [Ulgurji mahsulotni o'zgartirish] → Mahsulot qidiruvida [···] tugmasidan belgilash mumkin bo'lgan xususiyatlarni qidirish uchun foydalanish mumkin (masalan: Uning zaxirasi minusga tushishi mumkin)")
                    .Bellik_Add(KnownLang.UZ, "Kartalar → Foydalanuvchilar → Umumiy ruxsatnomalar → Boshqa → Mijozning so'nggi holatini ko'rishi mumkin (Karta)")
                    .Bellik_Fix(KnownLang.UZ, "Hisobotlar → [Bir kunlik natija] va [Faktura/mahsulotga asoslangan foyda/zarar] → [Qaytarilgan (kiritilgan) schyot-fakturalarni ajratib hisoblashga harakat qiling] tekshirildi va hisoblash paytida ilova yopilayotgan edi.")
                    .Bellik_Fix(KnownLang.UZ, "Kartalar → Daftarlar → Ba'zan [Ushbu daftardagi maksimal qarz miqdori (faktura) qancha?] to'g'ri ishlamay qolardi.")
                    .TamamVersiyonInfo();

                // Registered after 255, so this release sits ahead of 255 in the list and is
                // rendered before it.
                new AutoUpdateWindowsAppInfo(256).SetTarihi(new DateTime(2025, 12, 24, 1, 11, 11))
                    .Bellik_Add(KnownLang.TM, "Garalama/Ýygnalan → Faktura → [Ambar] sütüni goşuldy")
                    .Bellik_Chn(KnownLang.TM, "Programmanyň işleýişi ýagşy tizlenen bolmaly (esasanam Android telefonlarda we ejizräk kompýuterlerde)")
                    .Bellik_Fix(KnownLang.TM, "Garalama/Ýygnalan → Faktura/Kassa → Öçürilmeýärdi")
                    .Bellik_Add(KnownLang.EN, "Draft/Tucked away → Invoice → [Warehouse] column was added")
                    .Bellik_Chn(KnownLang.EN, "App should now feel much more snappy (especially on Android phones and on weaker PCs)")
                    .Bellik_Fix(KnownLang.EN, "Draft/Tucked away → Invoice/Cash transaction → Wasn't possible to delete them")
                    .Bellik_Add(KnownLang.RU, "Черновик/Убранный → Фактура →  Добавлена \u200B\u200Bколонка [Склад]")
                    .Bellik_Chn(KnownLang.RU, "Теперь приложение должно работать гораздо быстрее (особенно на телефонах Android и на слабых ПК)")
                    .Bellik_Fix(KnownLang.RU, "Черновик/Убранный → Фактура/Кассовая операция →  Не удавалось удалить")
                    .Bellik_Add(KnownLang.TR, "Taslak/Bekleyen → Fatura → [Depo] sütunu eklendi")
                    .Bellik_Chn(KnownLang.TR, "Uygulama daha hızlı çalışmalı (özellikle Android telefonlarda ve zayıf bilgisayarlarda)")
                    .Bellik_Fix(KnownLang.TR, "Taslak/Bekleyen → Fatura/Kasa işlemi → Silinmiyordu")
                    .Bellik_Add(KnownLang.UZ, "Qoralama/Kutilayotgan → Faktura → [Ombor] ustuni qo'shildi")
                    .Bellik_Chn(KnownLang.UZ, "Ilova endi ancha tezkor ko'rinishi kerak (ayniqsa Android telefonlarida va kuchsizroq kompyuterlarda)")
                    .Bellik_Fix(KnownLang.UZ, "Qoralama/Kutilayotgan → Faktura/Kassa operatsiyasi → O'chirib bo'lmadi")
                    .TamamVersiyonInfo();

                // These inline notes pass no build tag, unlike the JSON path, which hands
                // EkleBellik the Tag read from each entry.
                new AutoUpdateWindowsAppInfo(257).SetTarihi(new DateTime(2025, 12, 25, 2, 2, 2))
                    .Bellik_Fix(KnownLang.TM, "Garalama/Ýygnalan kassa herekdi döredilende programma ýapylyp bilýärdi")
                    .Bellik_Fix(KnownLang.EN, "App could crash when creating Draft/Tucked away cash transaction")
                    .Bellik_Fix(KnownLang.RU, "Приложение могло закрыться при создании Черновой/Убранной кассовой операции")
                    .Bellik_Fix(KnownLang.TR, "Taslak/Bekleyen kasa işlemi oluşturulmasında uygulama kapanabiliyordu")
                    .Bellik_Fix(KnownLang.UZ, "Ilova Qoralama/Qoplangan kassa operatsiyasini yaratishda yopilgan bo'lishi mumkin")
                    .TamamVersiyonInfo();

                // Each language gets its own full set of calls here. A language left out of a
                // release would make fnChangeLogInHtml show that reader the RU or EN notes
                // instead, or skip the release.
                new AutoUpdateWindowsAppInfo(258).SetTarihi(new DateTime(2026, 3, 18, 17, 12, 11))
                   .Bellik_Add(KnownLang.TM, "Kartoçka → Ulanyjylar → Umumy rugsatlar → Maglumatlar bazasyny (SQLite) eskport")
                   .Bellik_Add(KnownLang.TM, "Başga → Maglumatlar bazasyny (SQLite) eskport")
                   .Bellik_Add(KnownLang.TM, "Kartoçka → Haryt → [4nji baha] goşuldy (häzirlikçe diňe bellemek/görmek üçin)")
                   .Bellik_Add(KnownLang.TM, "Kartoçka → Haryt → [Görnüş]-e [Haryt Topary] diýen görnüş goşuldy (egin-eşik/aýakgap dükanlarynda reňk/ululyk meselesini çözmek üçin)")
                   .Bellik_Add(KnownLang.TM, "Faktura → Adatay/Duýgur/Topar → [Ýapylmaly wagt]-ly satyş fakturasynda indi [Töleg rejesini (raspisaniýe)] görkezip bolýar")
                    .Bellik_Chn(KnownLang.TM, "Sazlaýyşlar → Umumy → [Hereketleri öçürmek] sahypasynyň ady indi [Balanslary geçirmek (Bazany arassalamak & Arhiwlemek)] boldy")
                    .Bellik_Chn(KnownLang.TM, "Doly .NET 10-a geçildi")
                    .Bellik_Wrn(KnownLang.TM, "Bu wersiýä özünden öňki wersiýalary ýapýar")
                   .Bellik_Add(KnownLang.EN, "Directories → Users → General permissions → Export database (SQLite)")
                   .Bellik_Add(KnownLang.EN, "Other → Export database (SQLite)")
                   .Bellik_Add(KnownLang.EN, "Directories → Products → [4th price baha] was added (for now just for note taking/for seeing)")
                   .Bellik_Add(KnownLang.EN, "Directories → Products → [SKU group] was added to the product [Type] (to solve SKU duplication)")
                   .Bellik_Add(KnownLang.EN, "Invoice → Ordinary/Touch screen/Group → Now sale invoices with [Last date to close by] can have [Payment Schedule]")
                    .Bellik_Chn(KnownLang.EN, "Settings → Global → [Delete transactions] page was renamed to [Carry Forward Balances (Rollover & Archive)")
                    .Bellik_Chn(KnownLang.EN, "Fully migrated to .NET 10")
                    .Bellik_Wrn(KnownLang.EN, "This version disables/closes versions before itself")
                   .Bellik_Add(KnownLang.RU, "Справочники → Пользователи → Общие разрешения → Экспорт базы данных (SQLite)")
                   .Bellik_Add(KnownLang.RU, "Прочее → Экспорт базы данных (SQLite)")
                   .Bellik_Add(KnownLang.RU, "Справочники → Товары → Добавлена [4-я цена] (пока только для заметок/просмотра)")
                   .Bellik_Add(KnownLang.RU, "Справочники → Товары → В [Тип] товара добавлена [Группа товаров] (для решения проблем с дублированием артикулов)")
                   .Bellik_Add(KnownLang.RU, "Накладная → Обычная/Сенсорная/Группа → Теперь в расходных накладных с [Датой закрытия] можно указать [График платежей]")
                    .Bellik_Chn(KnownLang.RU, "Настройки → Глобальные → Страница [Удалить транзакции] была переименована в [Перенос остатков (Свертка базы и Архивация)]")
                    .Bellik_Chn(KnownLang.RU, "Полный переход на .NET 10")
                    .Bellik_Wrn(KnownLang.RU, "Эта версия отключает/закрывает предыдущие версии")
                   .Bellik_Add(KnownLang.TR, "Kartlar → Kullanıcılar → Genel izinler → Veritabanı Dışa Aktarma (SQLite)")
                   .Bellik_Add(KnownLang.TR, "Başka → Veritabanı Dışa Aktar (SQLite)")
                   .Bellik_Add(KnownLang.TR, "Kartlar → Ürünler → [4. fiyat] eklendi (şimdilik sadece not almak/görmek için)")
                   .Bellik_Add(KnownLang.TR, "Kartlar → Ürünler → Ürün [Tipi]ne [Ürün Grubu] eklendi (SKU kopyalanmasını çözmek için)")
                   .Bellik_Add(KnownLang.TR, "Fatura → Normal/Dokunmatik/Grup → Artık [Kapanış tarihi] olan satış faturalarına [Ödeme Planı] eklenebiliyor")
                    .Bellik_Chn(KnownLang.TR, "Ayarlar → Genel → Devir (hareketleri silmek) sayfası adı şimdi [Bakiyeleri devretmek (Veritabanını temizlemek)] yapıldı")
                    .Bellik_Chn(KnownLang.TR, ".NET 10'a tam geçiş")
                    .Bellik_Wrn(KnownLang.TR, "Bu sürüm kendinden önceki sürümleri devre dışı bırakır/kapatır")
                   .Bellik_Add(KnownLang.UZ, "Kartochkalar → Foydalanuvchilar → Umumiy ruxsatlar → Ma'lumotlar bazasini eksport qilish (SQLite)")
                   .Bellik_Add(KnownLang.UZ, "Boshqa → Ma'lumotlar bazasini eksport qilish (SQLite)")
                   .Bellik_Add(KnownLang.UZ, "Kartochkalar → Tovarlar → [4-narx] qo'shildi (hozircha faqat belgilash/ko'rish uchun)")
                   .Bellik_Add(KnownLang.UZ, "Kartochkalar → Tovarlar → Tovar [Turi]ga [Tovar guruhi] qo'shildi (SKU takrorlanishini hal qilish uchun)")
                   .Bellik_Add(KnownLang.UZ, "Faktura → Oddiy/Sensorli/Guruh → Endi [Yopilish muddati] bo'lgan sotuv fakturalarida [To'lov jadvali]ni ko'rsatish mumkin")
                    .Bellik_Chn(KnownLang.UZ, "Sozlamalar → Umumiy → [Tranzaksiyalarni o'chirish] sahifa nomi endi [Balanslarni o'tkazish (Ma'lumotlar bazasini tozalash)] ga o'zgartirildi")
                    .Bellik_Chn(KnownLang.UZ, ".NET 10 ga to'liq o'tish")
                    .Bellik_Wrn(KnownLang.UZ, "Ushbu versiya o'zidan oldingi versiyalarni o'chiradi/yopadi")
                   .TamamVersiyonInfo();

                // The newest inline release must be registered last so it ends up at index 0 and
                // is rendered first.
                new AutoUpdateWindowsAppInfo(259).SetTarihi(new DateTime(2026, 4, 12, 17, 52, 11))
                   .Bellik_Add(KnownLang.TM, "Lorem ipsum")
                   .Bellik_Add(KnownLang.EN, "Lorem ipsum")
                   .Bellik_Add(KnownLang.RU, "Lorem ipsum")
                   .Bellik_Add(KnownLang.TR, "Lorem ipsum")
                   .Bellik_Add(KnownLang.UZ, "Lorem ipsum")
                   .TamamVersiyonInfo();
            }

            // Looks up the running program's version. If no release has that number, the throw
            // happens during type initialization, so the runtime wraps it in a
            // TypeInitializationException and every later use of History fails as well. Each
            // shipped version therefore needs a matching entry above.
            var myNfo = _lstVersiyonInfolar.Where(bir => bir.version_major == OrtElz._ProgramVersionNo).FirstOrDefault() ?? throw new Exception("Bu version hakkinda info niye yok?!");
            curVersionInfo = myNfo;
        }
        /// <summary>
        /// Registers a release in the shared list. A release whose version_major is already present
        /// is ignored, so the first registration for a version wins; a new one goes to index 0,
        /// which is why callers must register oldest to newest. Example: registering 255, then 256,
        /// then 255 again leaves the list as 256, 255.
        /// </summary>
        public static void TamamVersiyonInfo(this AutoUpdateWindowsAppInfo nfo)
        {
            // Passed by ref so the helper can act on the field itself before the list is searched
            // and changed below.
            OrtElz.IfNull_New(ref _lstVersiyonInfolar);
            // The duplicate check compares only version_major, so two releases with the same major
            // number but different details still count as one.
            var var_mi = _lstVersiyonInfolar.Where(bir => bir.version_major == nfo.version_major).FirstOrDefault();
            if (var_mi != null) { return; }
            _lstVersiyonInfolar.Insert(0, nfo);
        }
        /// <summary>
        /// Picks the notes to show from a release's per-language map. It tries, in turn, the exact
        /// language, RU for TM or UZ readers, EN, and finally the map's first entry when its key
        /// equals klYazi.CurrentLang. Otherwise it returns a new empty list, never null. Example:
        /// for UZ with keys RU and EN it returns the RU notes.
        /// </summary>
        static List<Uclu<string, string, string>> fnGetTranslation(string lang, Dictionary<string, List<Uclu<string, string, string>>> dic)
        {
            if (dic.TryGetValue(lang, out var also)) return also;

            // Only TM and UZ readers get Russian before English; every other language missing from
            // the map goes straight to the EN check.
            if (lang == KnownLang.TM || lang == KnownLang.UZ)
            {
                if (dic.TryGetValue(KnownLang.RU, out var die))
                {
                    return die;
                }
            }

            if (dic.TryGetValue(KnownLang.EN, out var yaz))
            {
                return yaz;
            }

            // Last resort when neither RU nor EN is present, for example a TR request against a
            // map holding only TM: the result then depends on whether the first key equals the
            // current UI language.
            if (dic.isVarElemanBunda())
            {
                if (dic.First().Key == klYazi.CurrentLang)
                {
                    return dic.First().Value;
                }
            }

            // An empty result makes fnChangeLogInHtml skip the whole release, heading included.
            return new List<Uclu<string, string, string>>();
        }
        /// <summary>
        /// Renders the full history as one HTML document string, newest release first, because it
        /// follows the list order set by TamamVersiyonInfo.
        /// </summary>
        public static string fnChangeLogInHtml()
        {
            var fl = Helper_Html.fn_01_builder("ChangeLog");

            var bod = fl.Body();

            {
                // The UI language chooses the notes; when it equals OrtElz.BOSH, English is
                // requested instead.
                var usedLang = klYazi.CurrentLang;
                if (usedLang == OrtElz.BOSH)
                {
                    usedLang = KnownLang.EN;
                }

                foreach (var nfo in _lstVersiyonInfolar)
                {
                    // Each release is resolved separately, so one release may show the reader's
                    // language while another falls back to RU or EN.
                    var trjmList = fnGetTranslation(usedLang, nfo.map_belliks);

                    // Releases with nothing in the chosen or fallback language are left out
                    // entirely, with no heading written for them.
                    if (trjmList.isYokElemanBunda()) continue;

                    List<string> liste_icin_tapan = new List<string>();

                    if (trjmList.isVarElemanBunda())
                    {
                        foreach (var trjm in trjmList)
                        {
                            var arg_1 = trjm.Key;
                            var arg_3 = trjm.Tag;
                            var arg_2 = trjm.Value;

                            // Build filter: Common notes always show. Otherwise a client-server
                            // build keeps only BNFX notes and a standalone build keeps only AISH
                            // notes, and if neither flag is set every note passes. Example: a BNFX
                            // note in a standalone build fails arg_3 != AppType.AISH and is
                            // skipped.
                            if (arg_3 != AppType.Common && ((OrtElz.isClientServerVersion && arg_3 != AppType.BNFX) || (OrtElz.isStandaloneVersion && arg_3 != AppType.AISH))) continue;

                            // Default prefix for a note whose kind matches none of the four below:
                            // star, space and the bracketed unknown-category label. Each known
                            // kind replaces it with its own icon and bracketed label.
                            var hu = OrtElz.YILDIZ + OrtElz.PROBEL + klYazi.Anx_SPC(OrtElz.inSqBrackets(enYazilar.other_category_qstMarksUnknown.ToYazi(false)));

                            // arg_1 is the note kind taken from Key and compared against the Which
                            // values; the checks are exclusive, so at most one prefix replaces the
                            // default.
                            if (arg_1 == Which.Added)
                            {
                                hu = "🟢 " + klYazi.Anx_SPC(OrtElz.inSqBrackets(enYazilar.changelogentry_added.ToYazi(false)));
                            }
                            else if (arg_1 == Which.Modified)
                            {
                                hu = "✌ " + klYazi.Anx_SPC(OrtElz.inSqBrackets(enYazilar.changelogentry_changed.ToYazi(false)));
                            }
                            else if (arg_1 == Which.Fixed)
                            {
                                hu = "⚒ " + klYazi.Anx_SPC(OrtElz.inSqBrackets(enYazilar.changelogentry_fixed.ToYazi(false)));
                            }
                            else if (arg_1 == Which.Warning)
                            {
                                hu = "⭕ " + klYazi.Anx_SPC(OrtElz.inSqBrackets(enYazilar.changelogentry_warning.ToYazi(false)));
                            }

                            // Each output line is the prefix followed by the note text, in the
                            // order the notes come out of the chosen list.
                            liste_icin_tapan.Add(hu + arg_2);
                        }
                    }

                    // The heading is written even when the build filter removed every note, which
                    // gives a version heading over an empty block. The date is shown as
                    // year-month-day and 24-hour hour:minute, with seconds dropped.
                    Helper_Html.fn_add_boldblock(bod, 4, $"{enYazilar.common_version.ToYazi(false)} : {nfo.version_major} | {nfo.tarih.ToString("yyyy-MM-dd HH:mm")}");
                    // The lines are passed as one list, so each release's notes form a single
                    // block under its heading.
                    Helper_Html.fn_add_codeblock(bod, liste_icin_tapan);
                }
            }

            // The builder becomes the final HTML text only after every release has been appended
            // to the body.
            return fl.ToString();
        }

    }
}
