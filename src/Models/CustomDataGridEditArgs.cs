/*
 * Carries the details of a data grid cell edit: row item, column header, text value and whether
 * editing is starting. Commit is the only settable member, so a receiver can change it after
 * construction.
 */
namespace GALMEZA.UI.Wpf.Models
{
    public class CustomDataGridEditArgs
    {
        public object Item { get; }
        public object Header { get; }
        public string Value { get; }
        public bool IsStartingEdit { get; }

        public bool Commit { get; set; }

        public CustomDataGridEditArgs(object item, object header, string value, bool isStartingEdit = false, bool commit = false)
        {
            Item = item;
            Header = header;
            Value = value;
            IsStartingEdit = isStartingEdit;
            Commit = commit;
        }
    }
}
