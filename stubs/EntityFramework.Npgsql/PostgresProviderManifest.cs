// Stand-in EF6 provider for PostgreSQL (over Npgsql) written for this project: the provider manifest (store types).
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace EntityFramework.Npgsql
{
    /// <summary>
    /// The store types of PostgreSQL for the model's CLR types. "byte" is a store type of its own so that
    /// Byte properties keep their kind; its column is an int2.
    /// </summary>
    public sealed class PostgresProviderManifest : DbXmlEnabledProviderManifest
    {
        private const string Xml =
@"<ProviderManifest Namespace=""PostgreSQL"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest"">
  <Types>
    <Type Name=""bool"" PrimitiveTypeKind=""Boolean"" />
    <Type Name=""byte"" PrimitiveTypeKind=""Byte"" />
    <Type Name=""int2"" PrimitiveTypeKind=""Int16"" />
    <Type Name=""int4"" PrimitiveTypeKind=""Int32"" />
    <Type Name=""int8"" PrimitiveTypeKind=""Int64"" />
    <Type Name=""float4"" PrimitiveTypeKind=""Single"" />
    <Type Name=""float8"" PrimitiveTypeKind=""Double"" />
    <Type Name=""numeric"" PrimitiveTypeKind=""Decimal"">
      <FacetDescriptions>
        <Precision Minimum=""1"" Maximum=""1000"" DefaultValue=""18"" Constant=""false"" />
        <Scale Minimum=""0"" Maximum=""1000"" DefaultValue=""0"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""varchar"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength Minimum=""1"" Maximum=""10485760"" DefaultValue=""10485760"" Constant=""false"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""text"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength Minimum=""1"" Maximum=""1073741823"" DefaultValue=""1073741823"" Constant=""false"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""timestamp"" PrimitiveTypeKind=""DateTime"">
      <FacetDescriptions>
        <Precision Minimum=""0"" Maximum=""6"" DefaultValue=""6"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""timestamptz"" PrimitiveTypeKind=""DateTimeOffset"">
      <FacetDescriptions>
        <Precision Minimum=""0"" Maximum=""6"" DefaultValue=""6"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""interval"" PrimitiveTypeKind=""Time"">
      <FacetDescriptions>
        <Precision Minimum=""0"" Maximum=""6"" DefaultValue=""6"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""uuid"" PrimitiveTypeKind=""Guid"" />
    <Type Name=""bytea"" PrimitiveTypeKind=""Binary"">
      <FacetDescriptions>
        <MaxLength Minimum=""1"" Maximum=""1073741823"" DefaultValue=""1073741823"" Constant=""false"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
  </Types>
</ProviderManifest>";

        public PostgresProviderManifest ()
            : base ( XmlReader.Create ( new StringReader ( Xml ) ) )
        {
        }

        public override TypeUsage GetStoreType ( TypeUsage edmType )
        {
            var kind = ( (PrimitiveType) edmType.EdmType ).PrimitiveTypeKind;
            switch ( kind )
            {
                case PrimitiveTypeKind.String:
                    int? maxLength = MaxLength ( edmType );
                    return maxLength.HasValue
                        ? TypeUsage.CreateStringTypeUsage ( StoreTypeNameToStorePrimitiveType [ "varchar" ] , true , false , maxLength.Value )
                        : TypeUsage.CreateStringTypeUsage ( StoreTypeNameToStorePrimitiveType [ "text" ] , true , false );
                case PrimitiveTypeKind.Decimal:
                    byte precision, scale;
                    return PrecisionScale ( edmType , out precision , out scale )
                        ? TypeUsage.CreateDecimalTypeUsage ( StoreTypeNameToStorePrimitiveType [ "numeric" ] , precision , scale )
                        : TypeUsage.CreateDecimalTypeUsage ( StoreTypeNameToStorePrimitiveType [ "numeric" ] );
                default:
                    var storeType = GetStoreTypes ().FirstOrDefault ( t => t.PrimitiveTypeKind == kind );
                    if ( storeType == null )
                        throw new NotSupportedException ( "PostgreSQL stand-in provider: no store type for " + kind );
                    return TypeUsage.CreateDefaultTypeUsage ( storeType );
            }
        }

        public override TypeUsage GetEdmType ( TypeUsage storeType )
        {
            var kind = ( (PrimitiveType) storeType.EdmType ).PrimitiveTypeKind;
            var edmPrimitive = PrimitiveType.GetEdmPrimitiveType ( kind );
            switch ( kind )
            {
                case PrimitiveTypeKind.String:
                    int? maxLength = MaxLength ( storeType );
                    return maxLength.HasValue
                        ? TypeUsage.CreateStringTypeUsage ( edmPrimitive , true , false , maxLength.Value )
                        : TypeUsage.CreateStringTypeUsage ( edmPrimitive , true , false );
                case PrimitiveTypeKind.Decimal:
                    byte precision, scale;
                    return PrecisionScale ( storeType , out precision , out scale )
                        ? TypeUsage.CreateDecimalTypeUsage ( edmPrimitive , precision , scale )
                        : TypeUsage.CreateDecimalTypeUsage ( edmPrimitive );
                default:
                    return TypeUsage.CreateDefaultTypeUsage ( edmPrimitive );
            }
        }

        /// <summary>
        /// This manifest throws NotSupportedException for every information type, so EF6 gets no
        /// store schema definition or mapping from it, unlike the Npgsql EF6 provider's manifest,
        /// which returns readers for both.
        /// </summary>
        protected override XmlReader GetDbInformation ( string informationType )
        {
            throw new NotSupportedException ( "PostgreSQL stand-in provider: no " + informationType );
        }

        public override bool SupportsEscapingLikeArgument ( out char escapeCharacter )
        {
            escapeCharacter = '\\';
            return true;
        }

        public override string EscapeLikeArgument ( string argument )
        {
            return argument.Replace ( "\\" , "\\\\" ).Replace ( "%" , "\\%" ).Replace ( "_" , "\\_" );
        }

        public override bool SupportsInExpression ()
        {
            return true;
        }

        /// <summary>The bounded MaxLength of a string type, or null for an unbounded one.</summary>
        internal static int? MaxLength ( TypeUsage type )
        {
            Facet facet;
            if ( type.Facets.TryGetValue ( MaxLengthFacetName , false , out facet ) && !facet.IsUnbounded && facet.Value != null )
                return (int) facet.Value;
            return null;
        }

        internal static bool PrecisionScale ( TypeUsage type , out byte precision , out byte scale )
        {
            Facet p, s;
            precision = scale = 0;
            if ( !type.Facets.TryGetValue ( PrecisionFacetName , false , out p ) || p.IsUnbounded || p.Value == null
                || !type.Facets.TryGetValue ( ScaleFacetName , false , out s ) || s.IsUnbounded || s.Value == null )
                return false;
            precision = (byte) p.Value;
            scale = (byte) s.Value;
            return true;
        }
    }
}
