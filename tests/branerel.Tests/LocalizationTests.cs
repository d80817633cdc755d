using Evletec;
using PriroTo;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Tests in this collection are not run in parallel with each other, because the current language
/// is shared state.
/// </summary>
[Collection("Languages")]
public class LocalizationTests
{
    [Fact]
    public void Languages_load_from_embedded_files_and_unknown_code_falls_back_to_english()
    {
        clWritingTorrizo.Init();
        Assert.Equal(5, clWritingTorrizo.all_languages.Count);
        // An unknown code such as "XX" gives the English text.
        Assert.Equal("Print", enTorrizoWriting.action_do_print.ToYazi("XX"));
        Assert.Equal("????", enTorrizoWriting.mainCurrencyName.ToYazi("EN"));
    }
}
