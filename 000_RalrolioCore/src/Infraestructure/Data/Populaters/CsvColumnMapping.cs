using System;

namespace Ralrolio.Core.Infraestructure.Data.Populaters
{
    /// <summary>
    /// How one CSV column fills an entity when it is not a plain property of it: the action
    /// receives the entity and the column's text.
    /// </summary>
    public class CsvColumnMapping<T>
    {
        public CsvColumnMapping(string csvColumnName, Action<T, object> action)
        {
            CsvColumnName = csvColumnName;
            Action = action;
        }

        public string CsvColumnName { get; private set; }

        public Action<T, object> Action { get; private set; }

        public void Execute(T entity, object csvColumnValue)
        {
            Action(entity, csvColumnValue);
        }
    }
}
