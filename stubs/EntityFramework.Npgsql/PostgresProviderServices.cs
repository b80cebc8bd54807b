// Stand-in EF6 provider for PostgreSQL (over Npgsql) written for this project: provider services and database creation.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;
using Npgsql;

namespace EntityFramework.Npgsql
{
    /// <summary>
    /// EF6 provider services for the invariant name "Npgsql": command definitions from the SQL generator, the
    /// manifest, and create/exists/delete of the database named in the connection string, whose schema is
    /// made from the store model (tables, keys, identity columns, foreign keys).
    /// </summary>
    public sealed class PostgresProviderServices : DbProviderServices
    {
        public static readonly PostgresProviderServices Instance = new PostgresProviderServices ();

        private static readonly PostgresProviderManifest Manifest = new PostgresProviderManifest ();

        protected override DbCommandDefinition CreateDbCommandDefinition ( DbProviderManifest providerManifest , DbCommandTree commandTree )
        {
            var generator = new PostgresSqlGenerator ();
            var command = new NpgsqlCommand ( generator.Generate ( commandTree ) );
            foreach ( var parameter in commandTree.Parameters )
                command.Parameters.Add ( new NpgsqlParameter ( parameter.Key , PostgresSqlGenerator.DbType ( parameter.Value ) ) );
            command.Parameters.AddRange ( generator.Parameters.ToArray () );
            return CreateCommandDefinition ( command );
        }

        protected override void SetDbParameterValue ( DbParameter parameter , TypeUsage parameterType , object value )
        {
            ( (NpgsqlParameter) parameter ).NpgsqlDbType = PostgresSqlGenerator.DbType ( parameterType );
            parameter.Value = PostgresSqlGenerator.StoreValue ( value );
        }

        protected override string GetDbProviderManifestToken ( DbConnection connection )
        {
            // The token is a fixed string and the connection is never read or opened, unlike the
            // Npgsql EF6 provider, which takes the server version from the connection as its
            // manifest token.
            return "PostgreSQL";
        }

        protected override DbProviderManifest GetDbProviderManifest ( string manifestToken )
        {
            // The token is ignored and one shared manifest is returned for every token, unlike the
            // Npgsql EF6 provider, which builds its manifest from the server version in the token.
            return Manifest;
        }

        protected override bool DbDatabaseExists ( DbConnection connection , int? commandTimeout , StoreItemCollection storeItemCollection )
        {
            return OnServer ( connection , commandTimeout , command =>
            {
                command.CommandText = "SELECT COUNT(*) FROM pg_database WHERE datname = @name";
                command.Parameters.AddWithValue ( "name" , DatabaseName ( connection ) );
                return Convert.ToInt64 ( command.ExecuteScalar () ) > 0;
            } );
        }

        protected override void DbCreateDatabase ( DbConnection connection , int? commandTimeout , StoreItemCollection storeItemCollection )
        {
            OnServer ( connection , commandTimeout , command =>
            {
                command.CommandText = "CREATE DATABASE " + PostgresSqlGenerator.Quote ( DatabaseName ( connection ) );
                return command.ExecuteNonQuery ();
            } );
            bool wasClosed = connection.State != System.Data.ConnectionState.Open;
            if ( wasClosed )
                connection.Open ();
            try
            {
                using ( var command = connection.CreateCommand () )
                {
                    if ( commandTimeout.HasValue )
                        command.CommandTimeout = commandTimeout.Value;
                    command.CommandText = DbCreateDatabaseScript ( null , storeItemCollection );
                    command.ExecuteNonQuery ();
                }
            }
            finally
            {
                if ( wasClosed )
                    connection.Close ();
            }
        }

        protected override void DbDeleteDatabase ( DbConnection connection , int? commandTimeout , StoreItemCollection storeItemCollection )
        {
            NpgsqlConnection.ClearAllPools ();
            OnServer ( connection , commandTimeout , command =>
            {
                command.CommandText = "DROP DATABASE " + PostgresSqlGenerator.Quote ( DatabaseName ( connection ) ) + " WITH (FORCE)";
                return command.ExecuteNonQuery ();
            } );
        }

        /// <summary>The schemas, tables (keys, identity columns) and foreign keys of the store model.</summary>
        protected override string DbCreateDatabaseScript ( string providerManifestToken , StoreItemCollection storeItemCollection )
        {
            var script = new StringBuilder ();
            var sets = storeItemCollection.GetItems<EntityContainer> ().SelectMany ( c => c.BaseEntitySets ).ToList ();
            foreach ( var schema in sets.OfType<EntitySet> ().Select ( s => s.Schema ?? "dbo" ).Distinct () )
                script.Append ( "CREATE SCHEMA IF NOT EXISTS " ).Append ( PostgresSqlGenerator.Quote ( schema ) ).AppendLine ( ";" );
            foreach ( var set in sets.OfType<EntitySet> () )
            {
                var columns = set.ElementType.Properties.Select ( Column ).ToList ();
                columns.Add ( "PRIMARY KEY (" + Columns ( set.ElementType.KeyMembers ) + ")" );
                script.Append ( "CREATE TABLE " ).Append ( PostgresSqlGenerator.Table ( set ) ).Append ( " (\n    " )
                    .Append ( string.Join ( ",\n    " , columns ) ).AppendLine ( "\n);" );
            }
            foreach ( var set in sets.OfType<AssociationSet> () )
            {
                var constraint = set.ElementType.ReferentialConstraints.SingleOrDefault ();
                if ( constraint == null )
                    continue;
                var principal = set.AssociationSetEnds [ constraint.FromRole.Name ].EntitySet;
                var dependent = set.AssociationSetEnds [ constraint.ToRole.Name ].EntitySet;
                script.Append ( "ALTER TABLE " ).Append ( PostgresSqlGenerator.Table ( dependent ) )
                    .Append ( " ADD FOREIGN KEY (" ).Append ( Columns ( constraint.ToProperties ) ).Append ( ") REFERENCES " )
                    .Append ( PostgresSqlGenerator.Table ( principal ) ).Append ( " (" ).Append ( Columns ( constraint.FromProperties ) ).Append ( ")" )
                    .Append ( constraint.FromRole.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : "" ).AppendLine ( ";" );
            }
            return script.ToString ();
        }

        private static string Column ( EdmProperty property )
        {
            string type = PostgresSqlGenerator.TypeName ( property.TypeUsage );
            string column = PostgresSqlGenerator.Quote ( property.Name ) + " " + type;
            if ( property.StoreGeneratedPattern == StoreGeneratedPattern.Identity && type == "uuid" )
                column += " DEFAULT gen_random_uuid()";
            else if ( property.StoreGeneratedPattern == StoreGeneratedPattern.Identity && type.StartsWith ( "int" ) )
                column += " GENERATED BY DEFAULT AS IDENTITY";
            return column + ( property.Nullable ? " NULL" : " NOT NULL" );
        }

        private static string Columns ( IEnumerable<EdmMember> members )
        {
            return string.Join ( ", " , members.Select ( m => PostgresSqlGenerator.Quote ( m.Name ) ) );
        }

        private static string DatabaseName ( DbConnection connection )
        {
            return new NpgsqlConnectionStringBuilder ( connection.ConnectionString ).Database;
        }

        /// <summary>Runs a command on the server's maintenance database "postgres", as the connection's user.</summary>
        private static T OnServer<T> ( DbConnection connection , int? commandTimeout , Func<NpgsqlCommand , T> body )
        {
            var builder = new NpgsqlConnectionStringBuilder ( connection.ConnectionString ) { Database = "postgres" , Pooling = false };
            using ( var server = new NpgsqlConnection ( builder.ConnectionString ) )
            {
                server.Open ();
                using ( var command = server.CreateCommand () )
                {
                    if ( commandTimeout.HasValue )
                        command.CommandTimeout = commandTimeout.Value;
                    return body ( command );
                }
            }
        }
    }
}
