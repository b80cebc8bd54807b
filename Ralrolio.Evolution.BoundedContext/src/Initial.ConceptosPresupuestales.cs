/*
 * Defines an Entity Framework 6 migration that builds a schema of twenty-one tables. Up creates
 * each table with CreateTable, which takes an anonymous-type column list and a single-column
 * identity integer primary key. Up declares no foreign keys and no indexes, so integer columns
 * that repeat another table's key name are not checked by the database. Down drops the same
 * twenty-one tables in the reverse of their creation order. The migrations runner calls Up when
 * applying the migration and Down when rolling it back.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial  : global::System.Data.Entity.Migrations.DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        
        /// <summary>
        /// Up only records operations; Entity Framework turns each CreateTable into a CREATE TABLE
        /// statement, in call order. A c.Int() or c.String() call without nullable: false yields a
        /// nullable column. identity: true makes the database generate the key, so inserted rows
        /// must not supply it. Each string with fixedLength: true becomes a fixed-width column
        /// padded with trailing spaces.
        /// </summary>
        public override void Up()
        {
            // CodigoER3 is fixed at 100 characters, so a stored "A1" reads back as "A1" plus 98
            // spaces. Nombre and Observacion are variable-length, up to 150 and 50 characters.
            CreateTable(
                "dbo.ActuacionProfesional",
                c => new
                    {
                        Codigo = c.Int(nullable: false, identity: true),
                        Nombre = c.String(maxLength: 150),
                        Observacion = c.String(maxLength: 50),
                        Anulado = c.Boolean(nullable: false),
                        Honorario = c.Boolean(nullable: false),
                        CodigoER3 = c.String(maxLength: 100, fixedLength: true),
                    })
                .PrimaryKey(t => t.Codigo);
            
            // The key here is named codigoAplicativo, and TipoConcepto and TipoProceso below carry
            // an integer of the same name. Nothing in this migration ties those values to rows of
            // this table.
            CreateTable(
                "dbo.Aplicativo",
                c => new
                    {
                        codigoAplicativo = c.Int(nullable: false, identity: true),
                        descripcionAplicativo = c.String(maxLength: 30),
                    })
                .PrimaryKey(t => t.codigoAplicativo);
            
            // codigoSubCategoriaConcepto is required here but nullable in ConceptoPresupuestal, so
            // every ConceptoLaboral row needs a value for it. The two booleans are also required
            // and have no default set.
            CreateTable(
                "dbo.ConceptoLaboral",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        nombre = c.String(maxLength: 50),
                        legendaConcepto = c.String(maxLength: 50),
                        noEsClaseConcepto = c.Boolean(nullable: false),
                        conceptoEspecial = c.Boolean(nullable: false),
                        codigoSubCategoriaConcepto = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.codigo);
            
            // Has the same first three columns as ConceptoLaboral but lacks noEsClaseConcepto,
            // conceptoEspecial and codigoSubCategoriaConcepto. Code copying rows between the two
            // tables must drop or supply those three values.
            CreateTable(
                "dbo.ConceptoLaboralEX",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        nombre = c.String(maxLength: 50),
                        legendaConcepto = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.codigo);
            
            // codigoFF is the only required integer besides the key; codigoSubCategoriaConcepto
            // and codigoGasto accept null. codigoGasto matches Gasto.codigo by name only, because
            // no constraint links them.
            CreateTable(
                "dbo.ConceptoPresupuestal",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        nombre = c.String(maxLength: 50),
                        legendaConcepto = c.String(maxLength: 50),
                        imputacionCD = c.String(maxLength: 50),
                        imputacionLP = c.String(maxLength: 50),
                        codigoFF = c.Int(nullable: false),
                        codigoSubCategoriaConcepto = c.Int(),
                        codigoGasto = c.Int(),
                    })
                .PrimaryKey(t => t.codigo);
            
            // Same three-column shape as ConceptoLaboralEX, with its own identity sequence, so
            // equal codigo values in the two tables are unrelated.
            CreateTable(
                "dbo.ConceptoPresupuestalEX",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        nombre = c.String(maxLength: 50),
                        legendaConcepto = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.codigo);
            
            // ejercicio, mes, valor and codigoConcepto must be given on insert. valorCalculado and
            // ejercicioMes may stay null, and the database does not compute either one.
            CreateTable(
                "dbo.ConceptoTitulo",
                c => new
                    {
                        codigoConceptoTitulo = c.Int(nullable: false, identity: true),
                        ejercicio = c.Int(nullable: false),
                        mes = c.Int(nullable: false),
                        valor = c.Int(nullable: false),
                        codigoConcepto = c.Int(nullable: false),
                        valorCalculado = c.Int(),
                        ejercicioMes = c.Int(),
                    })
                .PrimaryKey(t => t.codigoConceptoTitulo);
            
            // Dates here are 8-character fixed strings, so sorting and range checks run as text
            // comparisons, not date comparisons. ValorDescuento and TotalDescontar are 32-bit
            // ints, capped at 2,147,483,647. TituloObligacion is the only required string column.
            // Mes is nullable in this table.
            CreateTable(
                "dbo.ContratoDescuento",
                c => new
                    {
                        Codigo = c.Int(nullable: false, identity: true),
                        CodEntidadLaboral = c.Int(nullable: false),
                        CodInteresado = c.Int(nullable: false),
                        InformacionDocumento = c.String(maxLength: 100, fixedLength: true),
                        FechaInicio = c.String(maxLength: 8, fixedLength: true),
                        FechaEjecutoria = c.String(maxLength: 8, fixedLength: true),
                        ValorDescuento = c.Int(nullable: false),
                        TotalDescontar = c.Int(nullable: false),
                        ConceptoPresupuestal = c.Int(),
                        TipoDescuento = c.String(maxLength: 100, fixedLength: true),
                        FechaEnvioIp = c.String(maxLength: 8, fixedLength: true),
                        FechaEnvioIfn = c.String(maxLength: 8, fixedLength: true),
                        ValoresOperacion = c.Boolean(),
                        ValoresReconocimiento = c.Boolean(),
                        RDP = c.String(maxLength: 8, fixedLength: true),
                        CDRP = c.String(maxLength: 8, fixedLength: true),
                        TituloObligacion = c.String(nullable: false, maxLength: 100, fixedLength: true),
                        Ejercicio = c.Int(nullable: false),
                        Mes = c.Int(),
                        FuenteFinanciacion = c.Int(),
                        FactorConceptoCalculado = c.Boolean(),
                    })
                .PrimaryKey(t => t.Codigo);
            
            // Differs from ContratoDescuento in three ways: ConceptoPresupuestal comes earlier in
            // the column list, Mes is required, and the last flag is FactorDescuento instead of
            // FactorConceptoCalculado. Copying a row from ContratoDescuento with a null Mes into
            // this table would fail the not-null rule.
            CreateTable(
                "dbo.ContratoDescuentoB",
                c => new
                    {
                        Codigo = c.Int(nullable: false, identity: true),
                        CodEntidadLaboral = c.Int(nullable: false),
                        CodInteresado = c.Int(nullable: false),
                        ConceptoPresupuestal = c.Int(),
                        InformacionDocumento = c.String(maxLength: 100, fixedLength: true),
                        FechaInicio = c.String(maxLength: 8, fixedLength: true),
                        FechaEjecutoria = c.String(maxLength: 8, fixedLength: true),
                        ValorDescuento = c.Int(nullable: false),
                        TotalDescontar = c.Int(nullable: false),
                        TipoDescuento = c.String(maxLength: 100, fixedLength: true),
                        FechaEnvioIp = c.String(maxLength: 8, fixedLength: true),
                        FechaEnvioIfn = c.String(maxLength: 8, fixedLength: true),
                        ValoresOperacion = c.Boolean(),
                        ValoresReconocimiento = c.Boolean(),
                        RDP = c.String(maxLength: 8, fixedLength: true),
                        CDRP = c.String(maxLength: 8, fixedLength: true),
                        TituloObligacion = c.String(nullable: false, maxLength: 100, fixedLength: true),
                        Ejercicio = c.Int(nullable: false),
                        Mes = c.Int(nullable: false),
                        FuenteFinanciacion = c.Int(),
                        FactorDescuento = c.Boolean(),
                    })
                .PrimaryKey(t => t.Codigo);
            
            // Every column except the key accepts null. monto and numeroProyectoGasto are 64-bit
            // (c.Long), so they hold values above 2,147,483,647, unlike the integer amount columns
            // in the other tables.
            CreateTable(
                "dbo.Gasto",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        ejercicio = c.Int(),
                        seccion = c.Int(),
                        sector = c.Int(),
                        programa = c.Int(),
                        subprograma = c.Int(),
                        agrupadorProyecto = c.Int(),
                        cronologicoProyecto = c.Int(),
                        tipologiaProyecto = c.Int(),
                        discrecionalidad = c.Int(),
                        organica = c.Int(),
                        carEgrEgreso = c.Int(),
                        FP = c.Int(),
                        petnum = c.Int(),
                        monto = c.Long(),
                        numeroProyectoGasto = c.Long(),
                    })
                .PrimaryKey(t => t.codigo);
            
            // NombreConcepto is a required 50-character fixed column. A name such as "BASICO"
            // comes back padded to 50 characters, so .NET string equality against unpadded text
            // fails unless the value is trimmed first.
            CreateTable(
                "dbo.MapeoConceptoHistoria",
                c => new
                    {
                        IDMapeoConceptoHistoria = c.Int(nullable: false, identity: true),
                        NombreConcepto = c.String(nullable: false, maxLength: 50, fixedLength: true),
                    })
                .PrimaryKey(t => t.IDMapeoConceptoHistoria);
            
            // IDMapeoConceptoHistoria repeats the parent key's name but has no foreign key.
            // Deleting a MapeoConceptoHistoria row therefore leaves its field rows in place. The
            // three required fixed-width strings are padded to 50 characters in the same way as
            // NombreConcepto.
            CreateTable(
                "dbo.MapeoConceptoHistoriaCampo",
                c => new
                    {
                        IDMapeoConceptoHistoriaCampo = c.Int(nullable: false, identity: true),
                        IDMapeoConceptoHistoria = c.Int(nullable: false),
                        NombreCampoHistoria = c.String(nullable: false, maxLength: 50, fixedLength: true),
                        CampoTabla = c.String(nullable: false, maxLength: 50, fixedLength: true),
                        NumeroCampo = c.Int(nullable: false),
                        ContenidoFijo = c.Boolean(),
                        ValorReferencia = c.String(maxLength: 50, fixedLength: true),
                        TipoConcepto = c.String(maxLength: 50, fixedLength: true),
                    })
                .PrimaryKey(t => t.IDMapeoConceptoHistoriaCampo);
            
            // Minimal lookup shape: an identity Codigo and an optional Descripcion of up to 50
            // characters.
            CreateTable(
                "dbo.Paradigma",
                c => new
                    {
                        Codigo = c.Int(nullable: false, identity: true),
                        Descripcion = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Codigo);
            
            // All thirteen integer columns after the key are required, so an insert must supply
            // each of them. Only ConceptoPresupuestalAC may be null.
            CreateTable(
                "dbo.PlanillaAntepenultima",
                c => new
                    {
                        Codigo = c.Int(nullable: false, identity: true),
                        CodNomina = c.Int(nullable: false),
                        Ejercicio = c.Int(nullable: false),
                        CodInteresado = c.Int(nullable: false),
                        CodAutoReconocimiento = c.Int(nullable: false),
                        Secuencia = c.Int(nullable: false),
                        CodConcepto = c.Int(nullable: false),
                        CodEntidadLaboral = c.Int(nullable: false),
                        CompletoLiquidado = c.Int(nullable: false),
                        CompletoA = c.Int(nullable: false),
                        LiquidadoA = c.Int(nullable: false),
                        CompletoD = c.Int(nullable: false),
                        LiquidadoD = c.Int(nullable: false),
                        Fila = c.Int(nullable: false),
                        ConceptoPresupuestalAC = c.Int(),
                    })
                .PrimaryKey(t => t.Codigo);
            
            // Same columns as PlanillaAntepenultima, plus the nullable Saldo and Pasado. Rows
            // copied from PlanillaAntepenultima fit here unchanged, with those two left null.
            CreateTable(
                "dbo.PlanillaAntepenultimaB",
                c => new
                    {
                        Codigo = c.Int(nullable: false, identity: true),
                        CodNomina = c.Int(nullable: false),
                        Ejercicio = c.Int(nullable: false),
                        CodInteresado = c.Int(nullable: false),
                        CodAutoReconocimiento = c.Int(nullable: false),
                        Secuencia = c.Int(nullable: false),
                        CodConcepto = c.Int(nullable: false),
                        CodEntidadLaboral = c.Int(nullable: false),
                        CompletoLiquidado = c.Int(nullable: false),
                        CompletoA = c.Int(nullable: false),
                        LiquidadoA = c.Int(nullable: false),
                        CompletoD = c.Int(nullable: false),
                        LiquidadoD = c.Int(nullable: false),
                        Fila = c.Int(nullable: false),
                        ConceptoPresupuestalAC = c.Int(),
                        Saldo = c.Int(),
                        Pasado = c.Int(),
                    })
                .PrimaryKey(t => t.Codigo);
            
            // idMapeoConcepto and idPlanillaAntepenultima are required plain integers with no
            // constraint, so they can point at rows that no longer exist. ignorarMapeoConcepto is
            // a nullable flag, which gives three states: true, false and null.
            CreateTable(
                "dbo.PlanillaHistorial",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        idMapeoConcepto = c.Int(nullable: false),
                        idPlanillaAntepenultima = c.Int(nullable: false),
                        ignorarMapeoConcepto = c.Boolean(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Declares no unique index on ejercicio and codigoFuenteFinanciacion, so two rows may
            // share the same pair.
            CreateTable(
                "dbo.Presupuesto",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        ejercicio = c.Int(nullable: false),
                        codigoFuenteFinanciacion = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.codigo);
            
            // Only codigoConceptoLaboral and noImputa are required. CodigoTipoImputacion is a
            // variable-length column of at most one character, so it holds null, an empty string
            // or a single character, and a two-character value is rejected.
            CreateTable(
                "dbo.PresupuestoConceptoLaboral",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        codigoConceptoLaboral = c.Int(nullable: false),
                        noImputa = c.Boolean(nullable: false),
                        codigoComportamientoConceptoLaboral = c.Int(),
                        codigoConceptoPresupuestal = c.Int(),
                        codigoPresupuesto = c.Int(),
                        CodigoTipoImputacion = c.String(maxLength: 1),
                        codigoComportamientoPresupuestal = c.Int(),
                    })
                .PrimaryKey(t => t.codigo);
            
            // codigoAplicativo is required, so every row must carry an integer, and no constraint
            // checks it against Aplicativo.
            CreateTable(
                "dbo.TipoConcepto",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        descripcionTCO = c.String(maxLength: 50),
                        codigoAplicativo = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.codigo);
            
            // nombreTipoProceso is required and limited to 30 characters; an empty string is still
            // accepted because only null is barred.
            CreateTable(
                "dbo.TipoProceso",
                c => new
                    {
                        codigoTipoProceso = c.Int(nullable: false, identity: true),
                        nombreTipoProceso = c.String(nullable: false, maxLength: 30),
                        codigoAplicativo = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.codigoTipoProceso);
            
            // The six integers ejecutadoOP, pagadoOP, comprometidoDC, rpNumero, obligacionNumero
            // and ordenNumero are required; every other column may be null. cdr, ordenTipo,
            // obligacionModalidad and obligacionIdentificacion are 100-character fixed columns and
            // come back space-padded.
            CreateTable(
                "dbo.UsoPresupuestal",
                c => new
                    {
                        codigo = c.Int(nullable: false, identity: true),
                        codigoPresupuestoCOP = c.Int(),
                        ejecutadoOP = c.Int(nullable: false),
                        pagadoOP = c.Int(nullable: false),
                        comprometidoDC = c.Int(nullable: false),
                        cdr = c.String(maxLength: 100, fixedLength: true),
                        rpNumero = c.Int(nullable: false),
                        obligacionNumero = c.Int(nullable: false),
                        ordenNumero = c.Int(nullable: false),
                        ordenTipo = c.String(maxLength: 100, fixedLength: true),
                        obligacionFecCum = c.Int(),
                        obligacionModalidad = c.String(maxLength: 100, fixedLength: true),
                        ordenDistribucionApropiacionObl = c.Int(),
                        ordenDistribucionApropiacionOrd = c.Int(),
                        ordenDistribucionApropiacionCDR = c.Int(),
                        distribucionApropiacionFechaCumplimientoAnio = c.Int(),
                        distribucionApropiacionFechaCumplimientoMes = c.Int(),
                        obligacionIdentificacion = c.String(maxLength: 100, fixedLength: true),
                        vigente = c.Int(),
                    })
                .PrimaryKey(t => t.codigo);
            
        }
        
        /// <summary>
        /// Reverses Up by dropping every table it created, so all rows in them are lost. No foreign
        /// keys exist among these tables, so the drop order does not depend on constraints; it
        /// mirrors Up in reverse.
        /// </summary>
        public override void Down()
        {
            // The last table created in Up is the first one dropped.
            DropTable("dbo.UsoPresupuestal");
            DropTable("dbo.TipoProceso");
            DropTable("dbo.TipoConcepto");
            DropTable("dbo.PresupuestoConceptoLaboral");
            DropTable("dbo.Presupuesto");
            DropTable("dbo.PlanillaHistorial");
            DropTable("dbo.PlanillaAntepenultimaB");
            DropTable("dbo.PlanillaAntepenultima");
            DropTable("dbo.Paradigma");
            DropTable("dbo.MapeoConceptoHistoriaCampo");
            DropTable("dbo.MapeoConceptoHistoria");
            DropTable("dbo.Gasto");
            DropTable("dbo.ContratoDescuentoB");
            DropTable("dbo.ContratoDescuento");
            DropTable("dbo.ConceptoTitulo");
            DropTable("dbo.ConceptoPresupuestalEX");
            DropTable("dbo.ConceptoPresupuestal");
            DropTable("dbo.ConceptoLaboralEX");
            DropTable("dbo.ConceptoLaboral");
            DropTable("dbo.Aplicativo");
            // The first table created in Up is the last one dropped, which completes the reverse
            // order.
            DropTable("dbo.ActuacionProfesional");
        }
    }
}
