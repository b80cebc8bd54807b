/*
 * Defines, for the partial EF6 migration class Initial, seven static column-set builders, each
 * taking a ColumnBuilder and returning an anonymous object whose property names become column
 * names and whose values are the column models that builder produced. The methods share no state
 * and can be called in any order. TableColumns1 to TableColumns4 return identical four-column
 * sets, TableColumns5 and TableColumns6 describe cost-centre style records, and TableColumns7
 * holds fixed-point percentage rates.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Initial : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        /// <summary>
        /// Every set starts with Id as a non-null identity integer, so the database supplies its
        /// value on insert and callers should not set it. The remaining columns here are two
        /// non-null integers and one string.
        /// </summary>
        private static object TableColumns1(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
            return new {
                Id = c.Int(nullable: false, identity: true),
                IdCentroCostoSistemaPadre = c.Int(nullable: false),
                Nombre = c.String(),
                Activo = c.Int(nullable: false),
            };
        }
        
        /// <summary>
        /// Same four columns, names and settings as TableColumns1; a change to one set does not
        /// carry over to the others.
        /// </summary>
        private static object TableColumns2(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
            return new {
                Id = c.Int(nullable: false, identity: true),
                IdCentroCostoSistemaPadre = c.Int(nullable: false),
                Nombre = c.String(),
                Activo = c.Int(nullable: false),
            };
        }
        
        /// <summary>
        /// Same four-column layout as TableColumns1; each method builds its own column models on
        /// every call.
        /// </summary>
        private static object TableColumns3(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
            return new {
                Id = c.Int(nullable: false, identity: true),
                IdCentroCostoSistemaPadre = c.Int(nullable: false),
                Nombre = c.String(),
                Activo = c.Int(nullable: false),
            };
        }
        
        /// <summary>
        /// Same four-column layout again; the fourth of the identical sets.
        /// </summary>
        private static object TableColumns4(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
            return new {
                Id = c.Int(nullable: false, identity: true),
                IdCentroCostoSistemaPadre = c.Int(nullable: false),
                Nombre = c.String(),
                Activo = c.Int(nullable: false),
            };
        }
        
        /// <summary>
        /// Eighteen columns in which IdMoneda is the only non-null column besides Id. The last
        /// three are integers with no nullable argument, and c.String() is given no length or
        /// nullability arguments, so the builder's defaults apply to every string column.
        /// </summary>
        private static object TableColumns5(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
            return new {
                Id = c.Int(nullable: false, identity: true),
                IdCentroCostoSistema = c.Int(nullable: false),
                Codigo = c.String(),
                Nivel = c.DateTime(),
                IdCentroCostoSistemaPadre = c.String(),
                IdCentroCostoSistemaPadreEquivalente = c.String(),
                FechaBaja = c.String(),
                FechaUltimaActualizacion = c.String(),
                Transaccionable = c.String(),
                Descripcion = c.String(),
                Observaciones = c.String(),
                Referencia = c.String(),
                CodigoAlternativo = c.String(),
                Abreviatura = c.String(),
                IdMoneda = c.Int(nullable: false),
                IdCentroCostoSistemaPadreEquivalenteCASA = c.Int(),
                CodigoImputacionPresupuestaria = c.Int(),
                CuentasAnaliticasVinculadas = c.Int(),
            };
        }
        
        /// <summary>
        /// Nine columns sharing their leading names with TableColumns5 but with different column
        /// types, so the two sets cannot be treated as interchangeable. FechaBaja and
        /// FechaUltimaActualizacion are non-null integers here.
        /// </summary>
        private static object TableColumns6(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
            return new {
                Id = c.Int(nullable: false, identity: true),
                IdCentroCostoSistema = c.Int(nullable: false),
                Codigo = c.String(),
                Nivel = c.Boolean(nullable: false),
                IdCentroCostoSistemaPadre = c.String(),
                IdCentroCostoSistemaPadreEquivalente = c.Int(),
                FechaBaja = c.Int(nullable: false),
                FechaUltimaActualizacion = c.Int(nullable: false),
                Transaccionable = c.Int(),
            };
        }
        
        /// <summary>
        /// Decimal precision 18 with scale 4 allows 14 digits before the decimal point and 4 after,
        /// so a value such as 21.5000 fits exactly. PorcentajeApartir is the only nullable rate,
        /// and MontoNoImponible is a nullable integer rather than a decimal.
        /// </summary>
        private static object TableColumns7(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
            return new {
                Id = c.Int(nullable: false, identity: true),
                PorcentajeApartir = c.Decimal(precision: 18, scale: 4),
                PorcentajeAlicuota = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeDeduccionRetencion = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeProrrateoRetencion = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeDeduccionCFIEspecial = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeDeduccionCFI = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeDeduccionFOGAR = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeDeduccionCFIAFTAB = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeDeduccionRetencionEspecial = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeProrrateoRetencionEspecial = c.Decimal(nullable: false, precision: 18, scale: 4),
                PorcentajeDeduccionPercepcion = c.Decimal(nullable: false, precision: 18, scale: 4),
                IdMoneda = c.Int(nullable: false),
                MontoNoImponible = c.Int(),
            };
        }
    }
}
