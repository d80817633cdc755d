using System.Text.Json.Serialization;
using UtilsTorrizo.Json;
using UtilsTorrizo.Serialization;
using Xunit;

namespace branerel.Tests;

public class JsonTests
{
    [OptInSerialize]
    public class OptedIn
    {
        [JsonInclude] public string Kept { get; set; }
        /// <summary>
        /// Carries no JsonInclude, so under OptInSerialize it is left out on writing; the test
        /// checks its name appears nowhere in the output.
        /// </summary>
        public string Dropped { get; set; }
    }

    [Fact]
    public void OptIn_serializer_writes_only_marked_properties_and_reads_them_back()
    {
        var ser = new SerializerJSON_STJ();
        var json = ser.Serialize(new OptedIn { Kept = "a", Dropped = "b" }, doFormatOutput: false);
        Assert.Contains("\"Kept\":\"a\"", json);
        Assert.DoesNotContain("Dropped", json);
        Assert.Equal("a", ser.DeSerialize<OptedIn>(json).Kept);
    }
}
