// Stand-in EF6 provider for PostgreSQL (over Npgsql) written for this project: SQL for the command trees.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace EntityFramework.Npgsql
{
    /// <summary>
    /// A value as SQL: a leaf holds one SQL expression, a structured value (row, entity) its members in
    /// property order.
    /// </summary>
    internal sealed class Shape
    {
        public string Sql;
        public List<KeyValuePair<string , Shape>> Members;

        public static Shape Leaf ( string sql )
        {
            return new Shape { Sql = sql };
        }

        public Shape Member ( string name )
        {
            if ( Members != null )
                foreach ( var member in Members )
                    if ( member.Key == name )
                        return member.Value;
            throw new NotSupportedException ( "PostgreSQL stand-in provider: no member " + name );
        }

        public IEnumerable<Shape> Leaves ()
        {
            return Sql != null ? new [] { this } : Members.SelectMany ( m => m.Value.Leaves () );
        }
    }

    /// <summary>One SELECT under construction; its output is <see cref="Out"/>, in terms of the FROM aliases.</summary>
    internal sealed class Select
    {
        public string From;
        public List<string> Where = new List<string> ();
        public string GroupBy, OrderBy, Limit, Offset;
        public bool Distinct, Grouped;
        public Shape Out;
    }

    /// <summary>
    /// Turns EF6 command trees (store space) into PostgreSQL. Each relational node extends the SELECT of its
    /// input while SQL's clause order allows it, else the input becomes a subquery; variables of the tree are
    /// bound to the shape of their input.
    /// </summary>
    internal sealed class PostgresSqlGenerator
    {
        private readonly List<KeyValuePair<string , Shape>> scope = new List<KeyValuePair<string , Shape>> ();
        private int aliasCount;
        private bool constantsAsParameters;

        /// <summary>The parameters that DML statements take their values from.</summary>
        public readonly List<NpgsqlParameter> Parameters = new List<NpgsqlParameter> ();

        public string Generate ( DbCommandTree tree )
        {
            switch ( tree )
            {
                case DbQueryCommandTree query:
                    Shape columns;
                    return ToSql ( Relation ( query.Query ) , out columns );
                case DbInsertCommandTree insert:
                    return Insert ( insert );
                case DbUpdateCommandTree update:
                    return Update ( update );
                case DbDeleteCommandTree delete:
                    return Delete ( delete );
                default:
                    throw new NotSupportedException ( "PostgreSQL stand-in provider: command tree " + tree.GetType ().Name + " is not supported" );
            }
        }

        #region DML

        private string Insert ( DbInsertCommandTree tree )
        {
            constantsAsParameters = true;
            var sql = new StringBuilder ( "INSERT INTO " ).Append ( TargetTable ( tree.Target ) );
            var shape = TargetShape ( tree.Target );
            if ( tree.SetClauses.Count == 0 )
                sql.Append ( " DEFAULT VALUES" );
            else
                Bind ( tree.Target.VariableName , shape , () =>
                {
                    var clauses = tree.SetClauses.Cast<DbSetClause> ().ToList ();
                    sql.Append ( " (" ).Append ( string.Join ( ", " , clauses.Select ( c => Scalar ( c.Property ) ) ) ).Append ( ")" );
                    sql.Append ( " VALUES (" ).Append ( string.Join ( ", " , clauses.Select ( c => Scalar ( c.Value ) ) ) ).Append ( ")" );
                    return 0;
                } );
            return sql.Append ( Returning ( tree.Target , shape , tree.Returning ) ).ToString ();
        }

        private string Update ( DbUpdateCommandTree tree )
        {
            constantsAsParameters = true;
            var shape = TargetShape ( tree.Target );
            return Bind ( tree.Target.VariableName , shape , () =>
            {
                var sets = tree.SetClauses.Cast<DbSetClause> ().Select ( c => Scalar ( c.Property ) + " = " + Scalar ( c.Value ) ).ToList ();
                if ( sets.Count == 0 )
                {
                    // Nothing to change: a no-op assignment still counts the row (and returns its values).
                    var first = shape.Leaves ().First ().Sql;
                    sets.Add ( first + " = " + first );
                }
                return "UPDATE " + TargetTable ( tree.Target ) + " SET " + string.Join ( ", " , sets )
                    + " WHERE " + Scalar ( tree.Predicate ) + Returning ( tree.Target , shape , tree.Returning );
            } );
        }

        private string Delete ( DbDeleteCommandTree tree )
        {
            constantsAsParameters = true;
            return Bind ( tree.Target.VariableName , TargetShape ( tree.Target ) ,
                () => "DELETE FROM " + TargetTable ( tree.Target ) + " WHERE " + Scalar ( tree.Predicate ) );
        }

        private string Returning ( DbExpressionBinding target , Shape shape , DbExpression returning )
        {
            if ( returning == null )
                return "";
            return Bind ( target.VariableName , shape ,
                () => " RETURNING " + string.Join ( ", " , ShapeOf ( returning ).Leaves ().Select ( l => l.Sql ) ) );
        }

        private static string TargetTable ( DbExpressionBinding target )
        {
            return Table ( ( (DbScanExpression) target.Expression ).Target );
        }

        private static Shape TargetShape ( DbExpressionBinding target )
        {
            var set = ( (DbScanExpression) target.Expression ).Target;
            return Structure ( set.ElementType , p => Shape.Leaf ( Quote ( p.Name ) ) );
        }

        #endregion

        #region Relational nodes

        private Select Relation ( DbExpression e )
        {
            switch ( e )
            {
                case DbScanExpression scan:
                    {
                        string alias = NewAlias ( "Extent" );
                        return new Select
                        {
                            From = Table ( scan.Target ) + " AS " + Quote ( alias ) ,
                            Out = Structure ( scan.Target.ElementType , p => Shape.Leaf ( Quote ( alias ) + "." + Quote ( p.Name ) ) )
                        };
                    }
                case DbFilterExpression filter:
                    {
                        var select = Input ( filter.Input.Expression , s => s.Grouped || s.Distinct || s.Limit != null || s.Offset != null );
                        select.Where.Add ( Bind ( filter.Input.VariableName , select.Out , () => Scalar ( filter.Predicate ) ) );
                        return select;
                    }
                case DbProjectExpression project:
                    {
                        var select = Input ( project.Input.Expression , s => s.Distinct );
                        select.Out = Bind ( project.Input.VariableName , select.Out , () => Value ( project.Projection ) );
                        return select;
                    }
                case DbSortExpression sort:
                    {
                        var select = Input ( sort.Input.Expression , s => s.Distinct || s.OrderBy != null || s.Limit != null || s.Offset != null );
                        select.OrderBy = Bind ( sort.Input.VariableName , select.Out , () => OrderBy ( sort.SortOrder ) );
                        return select;
                    }
                case DbSkipExpression skip:
                    {
                        var select = Input ( skip.Input.Expression , s => s.Distinct || s.OrderBy != null || s.Limit != null || s.Offset != null );
                        select.OrderBy = Bind ( skip.Input.VariableName , select.Out , () => OrderBy ( skip.SortOrder ) );
                        select.Offset = Scalar ( skip.Count );
                        return select;
                    }
                case DbLimitExpression limit:
                    {
                        if ( limit.WithTies )
                            throw Unsupported ( e , "LIMIT WITH TIES" );
                        var select = Input ( limit.Argument , s => s.Limit != null );
                        select.Limit = Scalar ( limit.Limit );
                        return select;
                    }
                case DbDistinctExpression distinct:
                    {
                        var select = Input ( distinct.Argument , s => s.Distinct || s.Limit != null || s.Offset != null );
                        select.OrderBy = null;
                        select.Distinct = true;
                        return select;
                    }
                case DbGroupByExpression groupBy:
                    return GroupBy ( groupBy );
                case DbJoinExpression join:
                    return Join ( join );
                case DbCrossJoinExpression crossJoin:
                    {
                        var select = JoinLeft ( crossJoin.Inputs [ 0 ].Expression );
                        var members = new List<KeyValuePair<string , Shape>> { Pair ( crossJoin.Inputs [ 0 ].VariableName , select.Out ) };
                        foreach ( var input in crossJoin.Inputs.Skip ( 1 ) )
                        {
                            var right = JoinRight ( input.Expression , select.Where , false );
                            select.From += " CROSS JOIN " + right.From;
                            members.Add ( Pair ( input.VariableName , right.Out ) );
                        }
                        select.Out = new Shape { Members = members };
                        return select;
                    }
                case DbApplyExpression apply:
                    {
                        var select = JoinLeft ( apply.Input.Expression );
                        var right = Bind ( apply.Input.VariableName , select.Out , () => Wrap ( Relation ( apply.Apply.Expression ) ) );
                        select.From += apply.ExpressionKind == DbExpressionKind.CrossApply
                            ? " CROSS JOIN LATERAL " + right.From
                            : " LEFT OUTER JOIN LATERAL " + right.From + " ON TRUE";
                        select.Out = new Shape { Members = new List<KeyValuePair<string , Shape>> { Pair ( apply.Input.VariableName , select.Out ) , Pair ( apply.Apply.VariableName , right.Out ) } };
                        return select;
                    }
                case DbUnionAllExpression union:
                    return SetOperation ( union , "UNION ALL" );
                case DbExceptExpression except:
                    return SetOperation ( except , "EXCEPT" );
                case DbIntersectExpression intersect:
                    return SetOperation ( intersect , "INTERSECT" );
                case DbNewInstanceExpression rows when rows.ResultType.EdmType is CollectionType:
                    {
                        var elementType = ( (CollectionType) rows.ResultType.EdmType ).TypeUsage;
                        Shape columns = null;
                        var parts = rows.Arguments.Select ( a => ToSql ( new Select { Out = Value ( a ) } , out columns ) ).ToList ();
                        if ( parts.Count == 0 )
                            parts.Add ( ToSql ( new Select { Out = NullValue ( elementType ) , Where = { "FALSE" } } , out columns ) );
                        return Wrap ( "(" + string.Join ( ") UNION ALL (" , parts ) + ")" , columns );
                    }
                default:
                    throw Unsupported ( e , null );
            }
        }

        private Select GroupBy ( DbGroupByExpression groupBy )
        {
            var select = Input ( groupBy.Input.Expression , s => s.Grouped || s.Distinct || s.Limit != null || s.Offset != null );
            select.OrderBy = null;
            var input = select.Out;
            var properties = Properties ( ( (CollectionType) groupBy.ResultType.EdmType ).TypeUsage.EdmType ).ToList ();
            var members = new List<KeyValuePair<string , Shape>> ();
            var keys = new List<string> ();
            scope.Add ( Pair ( groupBy.Input.VariableName , input ) );
            scope.Add ( Pair ( groupBy.Input.GroupVariableName , input ) );
            try
            {
                foreach ( var key in groupBy.Keys )
                {
                    keys.Add ( KeyText ( key ) );
                    members.Add ( Pair ( properties [ members.Count ].Name , Shape.Leaf ( Scalar ( key ) ) ) );
                }
                foreach ( var aggregate in groupBy.Aggregates )
                    members.Add ( Pair ( properties [ members.Count ].Name , Shape.Leaf ( Aggregate ( aggregate ) ) ) );
            }
            finally
            {
                scope.RemoveRange ( scope.Count - 2 , 2 );
            }
            select.Grouped = true;
            select.GroupBy = keys.Count > 0 ? string.Join ( ", " , keys ) : null;
            select.Out = new Shape { Members = members };
            return select;
        }

        private Select Join ( DbJoinExpression join )
        {
            string kind;
            switch ( join.ExpressionKind )
            {
                case DbExpressionKind.InnerJoin: kind = " INNER JOIN "; break;
                case DbExpressionKind.LeftOuterJoin: kind = " LEFT OUTER JOIN "; break;
                case DbExpressionKind.FullOuterJoin: kind = " FULL OUTER JOIN "; break;
                default: throw Unsupported ( join , null );
            }
            // The sides of a full join stay subqueries; a filter of the right side of another join goes to ON.
            bool full = join.ExpressionKind == DbExpressionKind.FullOuterJoin;
            var select = full ? Wrap ( Relation ( join.Left.Expression ) ) : JoinLeft ( join.Left.Expression );
            var conditions = new List<string> ();
            var right = full ? Wrap ( Relation ( join.Right.Expression ) )
                : JoinRight ( join.Right.Expression , conditions , join.ExpressionKind == DbExpressionKind.LeftOuterJoin );
            scope.Add ( Pair ( join.Left.VariableName , select.Out ) );
            scope.Add ( Pair ( join.Right.VariableName , right.Out ) );
            try
            {
                conditions.Insert ( 0 , Scalar ( join.JoinCondition ) );
            }
            finally
            {
                scope.RemoveRange ( scope.Count - 2 , 2 );
            }
            select.From += kind + right.From + " ON " + string.Join ( " AND " , conditions );
            select.Out = new Shape { Members = new List<KeyValuePair<string , Shape>> { Pair ( join.Left.VariableName , select.Out ) , Pair ( join.Right.VariableName , right.Out ) } };
            return select;
        }

        /// <summary>The left input of a join or apply: its FROM is extended and its WHERE kept.</summary>
        private Select JoinLeft ( DbExpression e )
        {
            var select = Relation ( e );
            if ( select.Grouped || select.Distinct || select.OrderBy != null || select.Limit != null || select.Offset != null || select.From == null )
                select = Wrap ( select );
            return select;
        }

        /// <summary>
        /// The right input of a join: a table or a subquery; its filter goes to <paramref name="conditions"/>. On
        /// the outer side of a join, computed values (a constant marks a match) must come from a subquery so that
        /// they turn NULL where nothing matches.
        /// </summary>
        private Select JoinRight ( DbExpression e , List<string> conditions , bool outer )
        {
            var select = Relation ( e );
            if ( select.Grouped || select.Distinct || select.OrderBy != null || select.Limit != null || select.Offset != null || select.From == null
                || ( outer && !select.Out.Leaves ().All ( l => Regex.IsMatch ( l.Sql , "^\"([^\"]|\"\")+\"\\.\"([^\"]|\"\")+\"$" ) ) ) )
                return Wrap ( select );
            conditions.AddRange ( select.Where );
            if ( select.From.Contains ( " JOIN " ) )
                select.From = "(" + select.From + ")";
            return select;
        }

        private Select SetOperation ( DbBinaryExpression e , string op )
        {
            Shape columns, rightColumns;
            string left = ToSql ( Relation ( e.Left ) , out columns );
            string right = ToSql ( Relation ( e.Right ) , out rightColumns );
            return Wrap ( "(" + left + ") " + op + " (" + right + ")" , columns );
        }

        private Select Input ( DbExpression e , Func<Select , bool> mustWrap )
        {
            var select = Relation ( e );
            return mustWrap ( select ) ? Wrap ( select ) : select;
        }

        /// <summary>Makes a subquery of a SELECT, so that further clauses apply to its result.</summary>
        private Select Wrap ( Select select )
        {
            Shape columns;
            return Wrap ( ToSql ( select , out columns ) , columns );
        }

        private Select Wrap ( string sql , Shape columns )
        {
            string alias = Quote ( NewAlias ( "Q" ) );
            return new Select { From = "(" + sql + ") AS " + alias , Out = Prefix ( columns , alias ) };
        }

        private static Shape Prefix ( Shape columns , string alias )
        {
            return columns.Sql != null
                ? Shape.Leaf ( alias + "." + columns.Sql )
                : new Shape { Members = columns.Members.Select ( m => Pair ( m.Key , Prefix ( m.Value , alias ) ) ).ToList () };
        }

        /// <summary>The SELECT statement; <paramref name="columns"/> gets the output shape with column names as leaves.</summary>
        private static string ToSql ( Select select , out Shape columns )
        {
            var list = new List<string> ();
            var names = new HashSet<string> ();
            columns = Name ( select.Out , null , list , names );
            if ( list.Count == 0 )
                list.Add ( "1 AS \"C\"" );
            var sql = new StringBuilder ( "SELECT " );
            if ( select.Distinct )
                sql.Append ( "DISTINCT " );
            sql.Append ( string.Join ( ", " , list ) );
            if ( select.From != null )
                sql.Append ( " FROM " ).Append ( select.From );
            if ( select.Where.Count > 0 )
                sql.Append ( " WHERE " ).Append ( string.Join ( " AND " , select.Where ) );
            if ( select.GroupBy != null )
                sql.Append ( " GROUP BY " ).Append ( select.GroupBy );
            if ( select.OrderBy != null )
                sql.Append ( " ORDER BY " ).Append ( select.OrderBy );
            if ( select.Limit != null )
                sql.Append ( " LIMIT " ).Append ( select.Limit );
            if ( select.Offset != null )
                sql.Append ( " OFFSET " ).Append ( select.Offset );
            return sql.ToString ();
        }

        private static Shape Name ( Shape shape , string name , List<string> list , HashSet<string> names )
        {
            if ( shape.Sql == null )
                return new Shape { Members = shape.Members.Select ( m => Pair ( m.Key , Name ( m.Value , m.Key , list , names ) ) ).ToList () };
            string baseName = name == null ? "C" : name.Length > 50 ? name.Substring ( 0 , 50 ) : name;
            string unique = baseName;
            for ( int i = 1; !names.Add ( unique ); i++ )
                unique = baseName + i.ToString ( CultureInfo.InvariantCulture );
            list.Add ( shape.Sql + " AS " + Quote ( unique ) );
            return Shape.Leaf ( Quote ( unique ) );
        }

        private string OrderBy ( IList<DbSortClause> clauses )
        {
            // SQL Server's order of NULLs: first when ascending, last when descending.
            return string.Join ( ", " , clauses.Select ( c => KeyText ( c.Expression ) + ( c.Ascending ? " ASC NULLS FIRST" : " DESC NULLS LAST" ) ) );
        }

        /// <summary>A GROUP BY or ORDER BY item; a bare literal there would be read as a column position.</summary>
        private string KeyText ( DbExpression e )
        {
            string sql = Scalar ( e );
            return Regex.IsMatch ( sql , @"^(-?[0-9.]+|'([^']|'')*'|TRUE|FALSE)$" ) ? "CAST(" + sql + " AS " + TypeName ( e.ResultType ) + ")" : sql;
        }

        private string Aggregate ( DbAggregate aggregate )
        {
            var function = aggregate as DbFunctionAggregate;
            if ( function == null || function.Function.NamespaceName != "Edm" )
                throw new NotSupportedException ( "PostgreSQL stand-in provider: aggregate " + aggregate.GetType ().Name + " is not supported" );
            string name;
            switch ( function.Function.Name )
            {
                case "Count":
                case "BigCount": name = "COUNT"; break;
                case "Sum": name = "SUM"; break;
                case "Min": name = "MIN"; break;
                case "Max": name = "MAX"; break;
                case "Avg": name = "AVG"; break;
                default: throw new NotSupportedException ( "PostgreSQL stand-in provider: aggregate Edm." + function.Function.Name + " is not supported" );
            }
            string args = string.Join ( ", " , function.Arguments.Select ( Scalar ) );
            return "CAST(" + name + "(" + ( function.Distinct ? "DISTINCT " : "" ) + args + ") AS " + TypeName ( function.ResultType ) + ")";
        }

        #endregion

        #region Scalar expressions

        private string Scalar ( DbExpression e )
        {
            switch ( e )
            {
                case DbConstantExpression constant:
                    return constantsAsParameters ? Parameter ( constant ) : Literal ( constant.Value , constant.ResultType );
                case DbNullExpression _:
                    return "CAST(NULL AS " + TypeName ( e.ResultType ) + ")";
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbPropertyExpression _:
                case DbVariableReferenceExpression _:
                    {
                        var shape = ShapeOf ( e );
                        if ( shape.Sql == null )
                            throw Unsupported ( e , "structured value used as a scalar" );
                        return shape.Sql;
                    }
                case DbComparisonExpression comparison:
                    return "(" + Scalar ( comparison.Left ) + ComparisonOperator ( comparison ) + Scalar ( comparison.Right ) + ")";
                case DbArithmeticExpression arithmetic:
                    return Arithmetic ( arithmetic );
                case DbAndExpression and:
                    return "(" + Scalar ( and.Left ) + " AND " + Scalar ( and.Right ) + ")";
                case DbOrExpression or:
                    return "(" + Scalar ( or.Left ) + " OR " + Scalar ( or.Right ) + ")";
                case DbNotExpression not:
                    return "(NOT " + Scalar ( not.Argument ) + ")";
                case DbIsNullExpression isNull:
                    return "(" + Scalar ( isNull.Argument ) + " IS NULL)";
                case DbLikeExpression like:
                    return "(" + Scalar ( like.Argument ) + " LIKE " + Scalar ( like.Pattern )
                        + ( like.Escape is DbNullExpression ? "" : " ESCAPE " + Scalar ( like.Escape ) ) + ")";
                case DbCaseExpression @case:
                    {
                        var sql = new StringBuilder ( "CASE" );
                        for ( int i = 0; i < @case.When.Count; i++ )
                            sql.Append ( " WHEN " ).Append ( Scalar ( @case.When [ i ] ) ).Append ( " THEN " ).Append ( Scalar ( @case.Then [ i ] ) );
                        return sql.Append ( " ELSE " ).Append ( Scalar ( @case.Else ) ).Append ( " END" ).ToString ();
                    }
                case DbCastExpression cast:
                    return "CAST(" + Scalar ( cast.Argument ) + " AS " + TypeName ( cast.ResultType ) + ")";
                case DbInExpression @in:
                    return "(" + Scalar ( @in.Item ) + " IN (" + string.Join ( ", " , @in.List.Select ( Scalar ) ) + "))";
                case DbFunctionExpression function:
                    return Function ( function );
                case DbIsEmptyExpression isEmpty:
                    {
                        Shape columns;
                        return "(NOT EXISTS (" + ToSql ( Relation ( isEmpty.Argument ) , out columns ) + "))";
                    }
                case DbElementExpression element:
                    {
                        Shape columns;
                        var select = Relation ( element.Argument );
                        if ( select.Out.Leaves ().Count () != 1 )
                            throw Unsupported ( e , "element of more than one column" );
                        return "(" + ToSql ( select , out columns ) + ")";
                    }
                default:
                    throw Unsupported ( e , null );
            }
        }

        private static string ComparisonOperator ( DbComparisonExpression e )
        {
            switch ( e.ExpressionKind )
            {
                case DbExpressionKind.Equals: return " = ";
                case DbExpressionKind.NotEquals: return " <> ";
                case DbExpressionKind.LessThan: return " < ";
                case DbExpressionKind.LessThanOrEquals: return " <= ";
                case DbExpressionKind.GreaterThan: return " > ";
                case DbExpressionKind.GreaterThanOrEquals: return " >= ";
                default: throw Unsupported ( e , null );
            }
        }

        private string Arithmetic ( DbArithmeticExpression e )
        {
            if ( e.ExpressionKind == DbExpressionKind.UnaryMinus )
                return "(-" + Scalar ( e.Arguments [ 0 ] ) + ")";
            string op;
            switch ( e.ExpressionKind )
            {
                case DbExpressionKind.Plus: op = " + "; break;
                case DbExpressionKind.Minus: op = " - "; break;
                case DbExpressionKind.Multiply: op = " * "; break;
                case DbExpressionKind.Divide: op = " / "; break;
                case DbExpressionKind.Modulo: op = " % "; break;
                default: throw Unsupported ( e , null );
            }
            return "(" + Scalar ( e.Arguments [ 0 ] ) + op + Scalar ( e.Arguments [ 1 ] ) + ")";
        }

        private string Function ( DbFunctionExpression e )
        {
            // A function outside the Edm namespace, whether a store function or one mapped to a
            // database function, always throws NotSupportedException here, unlike the Npgsql EF6
            // provider, which emits a call to such functions.
            if ( e.Function.NamespaceName != "Edm" )
                throw Unsupported ( e , "store function " + e.Function.FullName );
            var a = e.Arguments.Select ( Scalar ).ToList ();
            string type = TypeName ( e.ResultType );
            switch ( e.Function.Name )
            {
                // strings
                case "Concat": return "(" + a [ 0 ] + " || " + a [ 1 ] + ")";
                case "Contains": return "(strpos(" + a [ 0 ] + ", " + a [ 1 ] + ") > 0)";
                case "StartsWith": return "starts_with(" + a [ 0 ] + ", " + a [ 1 ] + ")";
                case "EndsWith": return "(right(" + a [ 0 ] + ", char_length(" + a [ 1 ] + ")) = " + a [ 1 ] + ")";
                case "IndexOf": return "strpos(" + a [ 1 ] + ", " + a [ 0 ] + ")";
                case "Length": return "char_length(" + a [ 0 ] + ")";
                case "Substring": return "substr(" + a [ 0 ] + ", CAST(" + a [ 1 ] + " AS int4), CAST(" + a [ 2 ] + " AS int4))";
                case "ToUpper": return "upper(" + a [ 0 ] + ")";
                case "ToLower": return "lower(" + a [ 0 ] + ")";
                case "Trim": return "btrim(" + a [ 0 ] + ")";
                case "LTrim": return "ltrim(" + a [ 0 ] + ")";
                case "RTrim": return "rtrim(" + a [ 0 ] + ")";
                case "Replace": return "replace(" + a [ 0 ] + ", " + a [ 1 ] + ", " + a [ 2 ] + ")";
                case "Left": return "left(" + a [ 0 ] + ", CAST(" + a [ 1 ] + " AS int4))";
                case "Right": return "right(" + a [ 0 ] + ", CAST(" + a [ 1 ] + " AS int4))";
                // dates
                case "Year":
                case "Month":
                case "Day":
                case "Hour":
                case "Minute":
                    return "CAST(EXTRACT(" + e.Function.Name.ToUpperInvariant () + " FROM " + a [ 0 ] + ") AS int4)";
                case "Second": return "CAST(FLOOR(EXTRACT(SECOND FROM " + a [ 0 ] + ")) AS int4)";
                case "CreateDateTime": return "make_timestamp(" + string.Join ( ", " , a.Take ( 5 ) ) + ", CAST(" + a [ 5 ] + " AS float8))";
                case "AddYears": return "(" + a [ 0 ] + " + " + a [ 1 ] + " * INTERVAL '1 year')";
                case "AddMonths": return "(" + a [ 0 ] + " + " + a [ 1 ] + " * INTERVAL '1 month')";
                case "AddDays": return "(" + a [ 0 ] + " + " + a [ 1 ] + " * INTERVAL '1 day')";
                case "AddHours": return "(" + a [ 0 ] + " + " + a [ 1 ] + " * INTERVAL '1 hour')";
                case "AddMinutes": return "(" + a [ 0 ] + " + " + a [ 1 ] + " * INTERVAL '1 minute')";
                case "AddSeconds": return "(" + a [ 0 ] + " + " + a [ 1 ] + " * INTERVAL '1 second')";
                // Counts of boundaries crossed, as SQL Server's DATEDIFF does.
                case "DiffDays": return "(CAST(" + a [ 1 ] + " AS date) - CAST(" + a [ 0 ] + " AS date))";
                case "DiffMonths": return "CAST((EXTRACT(YEAR FROM " + a [ 1 ] + ") - EXTRACT(YEAR FROM " + a [ 0 ] + ")) * 12 + EXTRACT(MONTH FROM " + a [ 1 ] + ") - EXTRACT(MONTH FROM " + a [ 0 ] + ") AS int4)";
                case "DiffYears": return "CAST(EXTRACT(YEAR FROM " + a [ 1 ] + ") - EXTRACT(YEAR FROM " + a [ 0 ] + ") AS int4)";
                case "TruncateTime": return "date_trunc('day', " + a [ 0 ] + ")";
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "CAST(now() AT TIME ZONE 'UTC' AS timestamp)";
                case "CurrentDateTimeOffset": return "now()";
                // math: results cast back to the type the model expects
                case "Abs": return "CAST(abs(" + a [ 0 ] + ") AS " + type + ")";
                case "Floor": return "CAST(floor(" + a [ 0 ] + ") AS " + type + ")";
                case "Ceiling": return "CAST(ceiling(" + a [ 0 ] + ") AS " + type + ")";
                case "Power": return "CAST(power(" + a [ 0 ] + ", " + a [ 1 ] + ") AS " + type + ")";
                case "Round":
                    return a.Count == 1
                        ? "CAST(round(" + a [ 0 ] + ") AS " + type + ")"
                        : "CAST(round(CAST(" + a [ 0 ] + " AS numeric), " + a [ 1 ] + ") AS " + type + ")";
                case "Truncate": return "CAST(trunc(CAST(" + a [ 0 ] + " AS numeric), " + a [ 1 ] + ") AS " + type + ")";
                default:
                    throw Unsupported ( e , "canonical function Edm." + e.Function.Name );
            }
        }

        /// <summary>The shape of a structured value (or a leaf for a primitive one).</summary>
        private Shape ShapeOf ( DbExpression e )
        {
            switch ( e )
            {
                case DbVariableReferenceExpression variable:
                    for ( int i = scope.Count - 1; i >= 0; i-- )
                        if ( scope [ i ].Key == variable.VariableName )
                            return scope [ i ].Value;
                    throw Unsupported ( e , "unbound variable " + variable.VariableName );
                case DbPropertyExpression property:
                    return ShapeOf ( property.Instance ).Member ( property.Property.Name );
                case DbNewInstanceExpression instance when !( instance.ResultType.EdmType is CollectionType ):
                    {
                        var properties = Properties ( instance.ResultType.EdmType ).ToList ();
                        return new Shape { Members = properties.Select ( ( p , i ) => Pair ( p.Name , Value ( instance.Arguments [ i ] ) ) ).ToList () };
                    }
                case DbNullExpression _ when !IsPrimitive ( e.ResultType ):
                    return NullValue ( e.ResultType );
                default:
                    if ( !IsPrimitive ( e.ResultType ) )
                        throw Unsupported ( e , "structured value" );
                    return Shape.Leaf ( Scalar ( e ) );
            }
        }

        private Shape Value ( DbExpression e )
        {
            return IsPrimitive ( e.ResultType ) ? Shape.Leaf ( Scalar ( e ) ) : ShapeOf ( e );
        }

        private static Shape NullValue ( TypeUsage type )
        {
            return IsPrimitive ( type )
                ? Shape.Leaf ( "CAST(NULL AS " + TypeName ( type ) + ")" )
                : Structure ( type.EdmType , p => NullValue ( p.TypeUsage ) );
        }

        #endregion

        #region Literals, parameters and types

        private string Parameter ( DbConstantExpression constant )
        {
            string name = "p" + Parameters.Count.ToString ( CultureInfo.InvariantCulture );
            var parameter = new NpgsqlParameter ( name , DbType ( constant.ResultType ) ) { Value = StoreValue ( constant.Value ) };
            Parameters.Add ( parameter );
            return "@" + name;
        }

        private static string Literal ( object value , TypeUsage type )
        {
            value = StoreValue ( value );
            var inv = CultureInfo.InvariantCulture;
            switch ( value )
            {
                case bool b: return b ? "TRUE" : "FALSE";
                case int i: return i.ToString ( inv );
                case string s: return "'" + s.Replace ( "'" , "''" ) + "'";
                case DateTime d: return "CAST('" + d.ToString ( "yyyy-MM-dd HH:mm:ss.ffffff" , inv ) + "' AS timestamp)";
                case DateTimeOffset d: return "CAST('" + d.ToString ( "yyyy-MM-dd HH:mm:ss.ffffffzzz" , inv ) + "' AS timestamptz)";
                case TimeSpan t: return "CAST('" + ( t.Ticks / 10 ).ToString ( inv ) + " microseconds' AS interval)";
                case Guid g: return "CAST('" + g.ToString () + "' AS uuid)";
                case byte [] bytes: return "CAST('\\x" + BitConverter.ToString ( bytes ).Replace ( "-" , "" ) + "' AS bytea)";
                case double d: return "CAST('" + d.ToString ( "R" , inv ) + "' AS float8)";
                case float f: return "CAST('" + f.ToString ( "R" , inv ) + "' AS float4)";
                case IFormattable n: return "CAST(" + n.ToString ( null , inv ) + " AS " + TypeName ( type ) + ")";
                default: throw new NotSupportedException ( "PostgreSQL stand-in provider: constant of type " + value.GetType () + " is not supported" );
            }
        }

        /// <summary>A value as Npgsql writes it: enums as their number, bytes as int2.</summary>
        internal static object StoreValue ( object value )
        {
            if ( value == null )
                return DBNull.Value;
            if ( value is Enum )
                value = Convert.ChangeType ( value , Enum.GetUnderlyingType ( value.GetType () ) , CultureInfo.InvariantCulture );
            if ( value is byte || value is sbyte )
                value = Convert.ToInt16 ( value , CultureInfo.InvariantCulture );
            return value;
        }

        internal static NpgsqlDbType DbType ( TypeUsage type )
        {
            switch ( Kind ( type ) )
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                default: throw new NotSupportedException ( "PostgreSQL stand-in provider: type " + type.EdmType.Name + " is not supported" );
            }
        }

        /// <summary>The PostgreSQL type of a primitive type, with its length, precision and scale.</summary>
        internal static string TypeName ( TypeUsage type )
        {
            switch ( Kind ( type ) )
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Decimal:
                    byte precision, scale;
                    return PostgresProviderManifest.PrecisionScale ( type , out precision , out scale )
                        ? "numeric(" + precision + "," + scale + ")" : "numeric";
                case PrimitiveTypeKind.String:
                    int? maxLength = PostgresProviderManifest.MaxLength ( type );
                    return maxLength.HasValue ? "varchar(" + maxLength.Value + ")" : "text";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "interval";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.Binary: return "bytea";
                default: throw new NotSupportedException ( "PostgreSQL stand-in provider: type " + type.EdmType.Name + " is not supported" );
            }
        }

        private static PrimitiveTypeKind Kind ( TypeUsage type )
        {
            var edmType = type.EdmType is EnumType enumType ? enumType.UnderlyingType : type.EdmType;
            var primitive = edmType as PrimitiveType;
            if ( primitive == null )
                throw new NotSupportedException ( "PostgreSQL stand-in provider: type " + type.EdmType.Name + " is not primitive" );
            return primitive.PrimitiveTypeKind;
        }

        private static bool IsPrimitive ( TypeUsage type )
        {
            return type.EdmType is PrimitiveType || type.EdmType is EnumType;
        }

        private static IEnumerable<EdmProperty> Properties ( EdmType type )
        {
            return ( (StructuralType) type ).Members.OfType<EdmProperty> ();
        }

        private static Shape Structure ( EdmType type , Func<EdmProperty , Shape> member )
        {
            return new Shape { Members = Properties ( type ).Select ( p => Pair ( p.Name , member ( p ) ) ).ToList () };
        }

        internal static string Table ( EntitySetBase set )
        {
            return Quote ( set.Schema ?? "dbo" ) + "." + Quote ( set.Table ?? set.Name );
        }

        /// <summary>
        /// A quoted identifier. PostgreSQL cuts names at 63 bytes, which would make long column names collide:
        /// such a name keeps its start and ends with a hash of the whole, the same wherever it is used.
        /// </summary>
        internal static string Quote ( string name )
        {
            if ( Encoding.UTF8.GetByteCount ( name ) > 63 )
            {
                uint hash = 2166136261;
                foreach ( char c in name )
                    hash = ( hash ^ c ) * 16777619;
                int length = 0;
                while ( Encoding.UTF8.GetByteCount ( name.Substring ( 0 , length + 1 ) ) <= 54 )
                    length++;
                name = name.Substring ( 0 , length ) + "_" + hash.ToString ( "x8" , CultureInfo.InvariantCulture );
            }
            return "\"" + name.Replace ( "\"" , "\"\"" ) + "\"";
        }

        #endregion

        private T Bind<T> ( string variable , Shape shape , Func<T> body )
        {
            scope.Add ( Pair ( variable , shape ) );
            try
            {
                return body ();
            }
            finally
            {
                scope.RemoveAt ( scope.Count - 1 );
            }
        }

        private string NewAlias ( string prefix )
        {
            return prefix + ( ++aliasCount ).ToString ( CultureInfo.InvariantCulture );
        }

        private static KeyValuePair<string , Shape> Pair ( string key , Shape value )
        {
            return new KeyValuePair<string , Shape> ( key , value );
        }

        private static NotSupportedException Unsupported ( DbExpression e , string detail )
        {
            return new NotSupportedException ( "PostgreSQL stand-in provider: " + e.ExpressionKind + " (" + e.GetType ().Name + ")"
                + ( detail == null ? "" : ": " + detail ) + " is not supported" );
        }
    }
}
