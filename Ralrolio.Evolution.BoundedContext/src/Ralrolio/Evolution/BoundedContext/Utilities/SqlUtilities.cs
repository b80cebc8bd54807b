/*
 * Builds T-SQL text for SQL Server: a guarded drop of a foreign key, a drop-and-recreate of a
 * foreign key, and setting null numeric columns to zero. Arguments are concatenated into the
 * script verbatim, so callers must pass ready-to-use identifiers.
 */
namespace Ralrolio.Evolution.BoundedContext.Utilities
{
    public static class SqlUtilities
    {
        /// <summary>
        /// The drop is guarded by sys.foreign_keys, so nothing happens when the key is absent. For
        /// example, ("dbo.Orders", "FK_Orders_Customers") ends in ALTER TABLE dbo.Orders DROP
        /// CONSTRAINT FK_Orders_Customers.
        /// </summary>
        public static string DropForeignKey(string table, string foreignKey)
        {
             return 
             @"IF EXISTS (SELECT * 
  FROM sys.foreign_keys 
   WHERE object_id = OBJECT_ID(N'" + foreignKey + @"')
   AND parent_object_id = OBJECT_ID(N'" + table + @"')
)
  ALTER TABLE " + table + " DROP CONSTRAINT " + foreignKey;
        }

        /// <summary>
        /// Wraps the guarded drop and the new constraint in transaction t1; deleteCascade appends
        /// ON DELETE CASCADE. The GO lines are batch separators read by client tools such as
        /// sqlcmd, so the text needs a runner that splits on them.
        /// </summary>
        public static string DropIfExistAndCreateForeignKey(string table, string column, string foreignKeyName, string foreignTable, string foreignColumn, bool deleteCascade = false)
        {
             return
             @"BEGIN TRAN t1
 IF EXISTS (SELECT * 
  FROM sys.foreign_keys 
   WHERE object_id = OBJECT_ID(N'" + foreignKeyName + @"')
   AND parent_object_id = OBJECT_ID(N'" + table + @"') 
 ) 
    ALTER TABLE " + table + " DROP CONSTRAINT " + foreignKeyName + @"; 
    GO 

 ALTER TABLE " + table + " ADD CONSTRAINT " + foreignKeyName + " FOREIGN KEY (" + column + ") REFERENCES " + foreignTable + " (" + foreignColumn + ")" + (deleteCascade ? " ON DELETE CASCADE;" : "; ") + @" 
 GO
 COMMIT TRAN t1;";
        }
        
        public static string GetSqlToInitializeAllNumericFieldsInTable(string table)
        {
            return @"  declare @cols table (i int identity, colname varchar(100))

    insert into @cols
    select column_name
    from information_schema.COLUMNS
    where TABLE_NAME = '" + table + @"'
      and data_type in ('decimal', 'int')
      and not column_name like '%Id'
      and column_name <> 'Version'


    declare @i int, @maxi int
    select @i = 1, @maxi = MAX(i) from @cols

    declare @sql nvarchar(max)

    while(@i <= @maxi)
    begin
        select @sql = 'update " + table + @" set ' + colname + '=0 where ' + colname + ' is null'
        from @cols
        where i = @i
    
        exec sp_executesql @sql

        select @i = @i + 1
    end";
        }
    }
}
