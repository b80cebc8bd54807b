using System;
using System.Globalization;
using System.Reflection;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Core.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Builds the mapping of a CSV "Id" column onto the entity's key, which is not public to set.
    /// </summary>
    public static class IdCsvColumnMappingFactory
    {
        public static CsvColumnMapping<T> CreateIdCsvColumnMapping<T>()
        {
            return new CsvColumnMapping<T>("Id", (entity, value) =>
            {
                PropertyInfo id = typeof(T).GetProperty("Id");
                id.SetValue(entity, Convert.ChangeType(value, id.PropertyType, CultureInfo.InvariantCulture), null);
            });
        }
    }
}
