using Is3.Islemler;
using static Is3.Islemler.YerliAyar;
using Obnero;
using Obnero.Ortak;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace YerliServer.HistoryOfReplication
{
  //records the history of a replication. This will allow us to compare histories in future attempts to replicate, in order to find the common ancestor of both databases.

  [JsonObject(MemberSerialization.OptIn)]
  public class Entry
  {
    [JsonProperty]
    public string session_id { get; set; } = OrtElz.BOSH;
    [JsonProperty]
    public DateTime start_time { get; set; } = DateTimeOffset.MinValue.UtcDateTime;
    [JsonProperty]
    public DateTime end_time { get; set; } = DateTimeOffset.MinValue.UtcDateTime;
    [JsonProperty]
    public long missing_checked { get; set; }
    [JsonProperty]
    public long missing_found { get; set; }
    [JsonProperty]
    public long docs_read { get; set; }
    [JsonProperty]
    public long docs_written { get; set; }
    [JsonProperty]
    public long doc_write_failure { get; set; }
    [JsonProperty]
    public string start_last_seq { get; set; } = OrtElz.BOSH;
    [JsonProperty]
    public string end_last_seq { get; set; } = OrtElz.BOSH;
    [JsonProperty]
    public string recorded_seq { get; set; } = OrtElz.BOSH;

    public Entry()
    {

    }

    public Entry(DateTime basladigiTarih)
    {
      start_time = basladigiTarih;
    }

    /// <summary>
    /// call this function after missing revs are written
    /// </summary>
    public Entry fnSetData_1(MyCouch.Responses.ChangesResponse jogapGelen, long numberOfDocsWritten)
    {
      end_time = DateTime.Now;

      docs_read = jogapGelen.Results.Length;
      docs_written = numberOfDocsWritten;
      session_id = Guid.NewGuid().ToString() + "_obnero";

      return this;
    }
    /// <summary>
    /// call this function after feed changes are read
    /// </summary>
    public Entry fnSetData_0(MyCouch.Responses.ChangesResponse jogapGelen)
    {
      recorded_seq = jogapGelen.LastSeq;
      end_last_seq = jogapGelen.LastSeq;

      return this;
    }
  }

  [JsonObject(MemberSerialization.OptIn)]
  /// <summary>
  /// if you have 200 entries, on recordings, you remove old ones, leaving 100 entries, because reading all that is quite expensive
  /// </summary>
  public class CheckPoint
  {
    [JsonProperty]
    public string _id { get; set; } = OrtElz.BOSH;
    [JsonProperty]
    public string _rev { get; set; } = OrtElz.BOSH;
    [JsonProperty]
    public string session_id { get; set; } = OrtElz.BOSH;
    [JsonProperty]
    public string source_last_seq { get; set; } = OrtElz.BOSH;
    [JsonProperty]
    public long replication_id_version { get; set; } = 1;

    [JsonProperty]
    public List<Entry> history { get; set; } = new List<Entry>();

    /// <summary>
    /// Caps the history at 100 entries: it keeps the first 99 and adds the newest at index 0, so
    /// the list is ordered newest first.
    /// </summary>
    public void fnSetYolTashini(Entry yolTashi)
    {
      if (history.Count > 99)
      {
        history = history.Take(99).ToList();
      }
      history.Insert(0, yolTashi);
      //documentation says they should be the same.
      session_id = yolTashi.session_id;//Entry has session id and sequence ids.
      source_last_seq = yolTashi.recorded_seq;
    }

    /// <summary>
    /// Drops the _rev field when it is empty, so the first write of a checkpoint creates the
    /// document rather than sending an empty revision.
    /// </summary>
    public string verSeriHalini()
    {
      var tempJson = HelperJson.JsonSerialize(this).parse_to_JObject();

      //a rev_less entry cannot be sent via http!
      if (_rev.SafeString() == OrtElz.BOSH)
      {
        tempJson.AyirField_rev();
      }

      string temp = tempJson.ToString();

      return temp;
    }
  }
}
