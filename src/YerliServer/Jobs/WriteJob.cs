/*
 * Describes one queued write job: a list of document strings for a database, new-edits and
 * all-or-nothing flags that default to true, and flags for the delete, create and compact
 * commands.
 */
using Obnero.Ortak;
using System.Collections.Generic;

namespace YerliServer.Jobs
{
  public class WriteJob : JobQueueEntry<WriteJob>
  {
    public List<string> lst_docs { get; set; } = new List<string>();
    public bool isNewEdits { get; set; } = true;
    public bool isAllOrNothing { get; set; } = true;

    public string dbname { get; set; }
    public bool isSpecialCommand_DeleteDatabase { get; set; }
    public bool isSpecialCommand_CreateDatabase { get; set; }
    public bool isSpecialCommand_CompactDatabase { get; set; }
  }
}
