using System.IO;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Storage and business logic of 001_Is3's Islemler, on data each test makes in a fresh local
/// database file.
/// </summary>
public class BusinessLogicTests
{
    static string YeniDb() => Path.Combine(Path.GetTempPath(), "branerel_logic_" + System.Guid.NewGuid().ToString("N") + ".db");

    [Fact]
    public void A_row_is_stored_in_the_table_its_attribute_names_and_only_its_marked_columns()
    {
        using var dCon = new SQLite.SQLiteConnection(YeniDb());
        dCon.CreateTable<Obnero.Maps.aishTile>();

        dCon.Insert(new Obnero.Maps.aishTile { X = 3, Y = 4, Zoom = 5, Tile = new byte[] { 1 } });

        Assert.Equal(1, dCon.ExecuteScalar<int>("select count(*) from Tiles where X = 3 and Y = 4"));
        Assert.Equal(7, dCon.ExecuteScalar<int>("select count(*) from pragma_table_info('Tiles')"));
        Assert.Equal(5, dCon.Table<Obnero.Maps.aishTile>().First().Zoom);
    }
}
