/*
 * Describes the columns of five tables for an Entity Framework 6 migration, as static methods in a
 * partial of the Initial migration. Each method takes a ColumnBuilder and returns an anonymous
 * object whose property names become the column names, the shape that CreateTable expects for its
 * columns argument. The methods share no state, and they only build column models when they are
 * called.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Period table columns. Each of the three amounts uses precision 18 and scale 4, so they
        /// hold up to 14 integer digits, for example 99999999999999.9999. The six date columns,
        /// ejercicio and periodo are all declared nullable: false. The two entidad ids and
        /// actualizacionRegistroUsuarioId are given with no nullability, while registroUsuarioId is
        /// required.
        /// </summary>
        private static object ColumnasPeriodo(ColumnBuilder c) => new
            {
                id = c.Int(nullable: false, identity: true),
                nombre = c.String(),
                fechaInicio = c.DateTime(nullable: false),
                fechaFin = c.DateTime(nullable: false),
                fechaAlta = c.DateTime(nullable: false),
                fechaBaja = c.DateTime(nullable: false),
                ejercicio = c.Int(nullable: false),
                periodo = c.Int(nullable: false),
                importe = c.Decimal(nullable: false, precision: 18, scale: 4),
                importeImpuesto = c.Decimal(nullable: false, precision: 18, scale: 4),
                importeTotal = c.Decimal(nullable: false, precision: 18, scale: 4),
                referencia = c.String(),
                concepto = c.String(),
                cuenta = c.String(),
                textoCabecera = c.String(),
                textoItem = c.String(),
                observaciones = c.String(),
                fechaContable = c.DateTime(nullable: false),
                codigoOk = c.String(),
                codigoBaja = c.String(),
                codigoError = c.String(),
                descripcionError = c.String(),
                indicadorIva = c.String(),
                claveContabilizacion = c.String(),
                documento = c.String(),
                registroUsuarioId = c.Int(nullable: false),
                actualizacionRegistroUsuarioId = c.Int(),
                entidadOrigenId = c.Int(),
                entidadDestinoId = c.Int(),
            };
        
        /// <summary>
        /// Rate table columns. Unlike the period and imputacion tables, the amount, cost and hours
        /// decimals do not pass nullable: false, so none of them is declared required. usuarioId is
        /// the only string column here marked non-null, and it is capped at 128 characters. The
        /// other strings are given no length.
        /// </summary>
        private static object ColumnasTarifa(ColumnBuilder c) => new
            {
                id = c.Int(nullable: false, identity: true),
                codigo = c.String(),
                descripcion = c.String(),
                activo = c.Boolean(nullable: false),
                facturable = c.Boolean(nullable: false),
                orden = c.Int(nullable: false),
                importeBase = c.Decimal(precision: 18, scale: 4),
                importeImpuesto = c.Decimal(precision: 18, scale: 4),
                importeRetencion = c.Decimal(precision: 18, scale: 4),
                importeTotal = c.Decimal(precision: 18, scale: 4),
                coste = c.Decimal(precision: 18, scale: 4),
                costeHora = c.Decimal(precision: 18, scale: 4),
                horasDedicadas = c.Decimal(precision: 18, scale: 4),
                usuarioId = c.String(nullable: false, maxLength: 128),
                tipoImpuestoId = c.Int(),
                registroUsuarioId = c.Int(nullable: false),
                actualizacionRegistroUsuarioId = c.Int(),
            };
        
        /// <summary>
        /// Imputacion table columns. Every decimal here is declared non-null with precision 18 and
        /// scale 4. anualidad, mes and numeroRegistro are stored as plain required ints, so the
        /// period is kept as two numbers rather than a date. empleadoId is the only required id;
        /// the tax, office and update ids have no nullability given.
        /// </summary>
        private static object ColumnasImputacion(ColumnBuilder c) => new
            {
                id = c.Int(nullable: false, identity: true),
                comentarios = c.String(),
                descripcion = c.String(),
                fechaInicio = c.DateTime(nullable: false),
                fechaFin = c.DateTime(nullable: false),
                coste = c.Decimal(nullable: false, precision: 18, scale: 4),
                costeHora = c.Decimal(nullable: false, precision: 18, scale: 4),
                anualidad = c.Int(nullable: false),
                mes = c.Int(nullable: false),
                numeroRegistro = c.Int(nullable: false),
                horasDedicadas = c.Decimal(nullable: false, precision: 18, scale: 4),
                horasImputadas = c.Decimal(nullable: false, precision: 18, scale: 4),
                empleadoId = c.Int(nullable: false),
                tipoImpuestoId = c.Int(),
                oficinaLiquidadoraLaboralId = c.Int(),
                actualizacionRegistroUsuarioId = c.Int(),
            };
        
        /// <summary>
        /// Relation table columns: an identity key plus four integer ids. entidadOrigenId is the
        /// only one declared nullable: false, so a row must name its origin, while the destination,
        /// origin type and detail ids have no nullability given.
        /// </summary>
        private static object ColumnasRelacion(ColumnBuilder c) => new
            {
                id = c.Int(nullable: false, identity: true),
                entidadOrigenId = c.Int(nullable: false),
                entidadDestinoId = c.Int(),
                tipoOrigenImputacionId = c.Int(),
                detalleImputacionId = c.Int(),
            };
        
        /// <summary>
        /// Assignment table columns. The two flags, asignado and compartido, are required booleans,
        /// as is registroUsuarioId. The remaining ids are given with no nullability, so this table
        /// declares no other required links.
        /// </summary>
        private static object ColumnasAsignacion(ColumnBuilder c) => new
            {
                id = c.Int(nullable: false, identity: true),
                asignado = c.Boolean(nullable: false),
                compartido = c.Boolean(nullable: false),
                registroUsuarioId = c.Int(nullable: false),
                actualizacionRegistroUsuarioId = c.Int(),
                entidadOrigenId = c.Int(),
                entidadDestinoId = c.Int(),
                tipoImpuestoId = c.Int(),
                oficinaLiquidadoraLaboralId = c.Int(),
                detalleImputacionId = c.Int(),
                tipoOrigenImputacionId = c.Int(),
            };
    }
}
