/*
 * Enumerates table-creation outcomes (created or migrated) and the kinds of table-change
 * notification.
 */
namespace SQLite
{
    public enum CreateTableResult
    {
        Created = 0,
        Migrated = 1
    }


    public enum NotifyTableChangedAction
    {
        Insert = 0,
        Update = 1,
        Delete = 2
    }
}
