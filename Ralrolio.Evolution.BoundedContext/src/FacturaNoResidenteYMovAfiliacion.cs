/*
 * Changes the schema in both directions. Up replaces the invoice key and subkey links on
 * FacturaProfesionals with links to the IRPF perception key tables, adds a Residente flag, drops
 * the two old key tables and creates the MovimientoAfiliacions table with eleven optional lookups.
 * Down undoes each of these steps. Entity Framework's migration runner calls one of the two
 * methods, and the steps inside each run in the order written. In both methods, constraints and
 * indexes on a column are removed before the column or table goes, and are added only after the
 * tables they point at exist. Rows of the dropped key tables and old key columns are not copied
 * anywhere, so Down rebuilds them empty.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FacturaNoResidenteYMovAfiliacion : DbMigration
    {
        /// <summary>
        /// Removes the old links first so the columns and tables they touch can be dropped at the
        /// end, after the new table and columns are in place.
        /// </summary>
        public override void Up()
        {
            // This link from SubclaveFacturas to ClaveFacturas has to go before ClaveFacturas is
            // dropped, since SQL Server refuses to drop a table that another table still
            // references by foreign key.
            DropForeignKey("dbo.SubclaveFacturas", "ClaveFactura_Id", "dbo.ClaveFacturas");
            // Both links from FacturaProfesionals to the old key tables are removed so that their
            // columns, and then the tables they point at, can be dropped.
            DropForeignKey("dbo.FacturaProfesionals", "ClaveFactura_Id", "dbo.ClaveFacturas");
            DropForeignKey("dbo.FacturaProfesionals", "SubClaveFactura_Id", "dbo.SubclaveFacturas");
            // SQL Server will not drop a column that an index still covers, so the indexes on the
            // two old key columns are dropped here, before the DropColumn calls further down.
            DropIndex("dbo.FacturaProfesionals", new[] { "ClaveFactura_Id" });
            DropIndex("dbo.FacturaProfesionals", new[] { "SubClaveFactura_Id" });
            // Down recreates this index once SubclaveFacturas exists again.
            DropIndex("dbo.SubclaveFacturas", new[] { "ClaveFactura_Id" });
            // Creates the new table with an identity key. Columns declared without nullable: false
            // accept NULL, including every _Id column and several Int, Decimal and DateTime ones.
            // String columns have no maxLength, so Entity Framework maps them to nvarchar(max) on
            // SQL Server. Decimal columns use precision 18 and scale 4, which allows up to 14
            // digits before the point and 4 after, for example 12345678901234.5678. Each of the
            // eleven _Id columns gets a foreign key to the Id of its lookup table and its own
            // index, so all eleven lookup tables must already exist.
            CreateTable(
                "dbo.MovimientoAfiliacions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        NumeroMovimientosAfiliacion = c.Int(nullable: false),
                        DisueltoConcursado = c.Int(nullable: false),
                        CodigoCuentaCotizacion = c.DateTime(nullable: false),
                        NumeroSeguridadSocial = c.String(),
                        NombreEmisor = c.String(),
                        NIFEmisor = c.String(),
                        SituacionContratacionPrimeraAfiliacion = c.Int(nullable: false),
                        CodigoFormacionFAEDPrimeraAfiliacion = c.String(),
                        BonificacionCuotaPrimeraAfiliacion = c.String(),
                        CategoriaConvenioAltasAfiliacion = c.Int(nullable: false),
                        ReduccionCuotasEntidadMenosPlantilla = c.Int(),
                        CodigoGrupoCotizacionPrimeraAfiliacion = c.Decimal(precision: 18, scale: 4),
                        CodigoActividadMovimientoAfiliacionPrimeraAfiliacion = c.Decimal(precision: 18, scale: 4),
                        IndicativoSolounaActividadMovimientoAfiliacionPrimeraAfiliacion = c.Int(),
                        ColectivoDesempleo = c.Boolean(nullable: false),
                        CategoriaProfesionalXML = c.Boolean(nullable: false),
                        ModalidadContrato = c.Boolean(nullable: false),
                        NumeroTrabajadoresContratadosSituacionDesempleo = c.DateTime(),
                        Beneficios = c.Boolean(nullable: false),
                        BonificacionCuotaCaracterEspecial = c.String(),
                        NumeroOperacionCCTMovimientoAfiliacionAlta = c.Int(),
                        CuentaPropia = c.Boolean(nullable: false),
                        FechaAfiliacion = c.Boolean(nullable: false),
                        BonificacionMutua = c.Decimal(nullable: false, precision: 18, scale: 4),
                        TipoEmpresaJuridica = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ProgramaContratacion = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ClasificacionAlta = c.Decimal(nullable: false, precision: 18, scale: 4),
                        NumeroDocumento = c.Decimal(nullable: false, precision: 18, scale: 4),
                        PermisoResidencia = c.String(),
                        BonificacionDiscapacitado = c.DateTime(nullable: false),
                        BonificacionTrabajadorDiscapacitadoSoportesPerifericosFamilia = c.DateTime(nullable: false),
                        BonificacionTrabajadorEmpleoAgrario = c.String(),
                        BonificacionTrabajadorDesempleadoNoPercibeprestaciones = c.String(),
                        BonificacionOtroscolectivos = c.Boolean(nullable: false),
                        InicioBonificacionNorma2005 = c.Int(nullable: false),
                        TrabajadorRelevo = c.Int(nullable: false),
                        CodigoDocumento = c.String(),
                        NumeroTrabajadoresJubiladosMenoresPlantilla = c.DateTime(nullable: false),
                        BonificacionMenoresTreintaDiezporciento = c.DateTime(nullable: false),
                        BonificacionMenoresTreintaDieciseisPuntoDosporciento = c.DateTime(nullable: false),
                        NumeroMeses = c.DateTime(nullable: false),
                        FechaMinimaFccpin = c.String(),
                        FechaMaximaFccpin = c.String(),
                        VictimaDisenoAdministracionPublica = c.Boolean(nullable: false),
                        ImporteBonificacion = c.Decimal(precision: 18, scale: 4),
                        CodigoProvincia = c.Int(),
                        Pluriempleo = c.Boolean(nullable: false),
                        Discapacitado = c.Boolean(nullable: false),
                        NumeroHijos = c.Int(nullable: false),
                        CategoriaConvenio_Id = c.Int(),
                        CausaCambioPuestoTrabajo_Id = c.Int(),
                        CodigoOcupacion_Id = c.Int(),
                        Contrato_Id = c.Int(),
                        MujerReincorporada_Id = c.Int(),
                        RegimenSS_Id = c.Int(),
                        SituacionDesempleoContratacionCaracterEspecial_Id = c.Int(),
                        TipoReduccionJornada_Id = c.Int(),
                        TipoSubcontratacionCesion_Id = c.Int(),
                        TrabajadorEnSituacionExclusionsocial_Id = c.Int(),
                        TrabajadorExcedenteSectorIndustrial_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Categorias", t => t.CategoriaConvenio_Id)
                .ForeignKey("dbo.TipoCausaCambioPuestoTrabajoes", t => t.CausaCambioPuestoTrabajo_Id)
                .ForeignKey("dbo.Ocupacions", t => t.CodigoOcupacion_Id)
                .ForeignKey("dbo.Contratoes", t => t.Contrato_Id)
                .ForeignKey("dbo.TipoMujerReincorporadas", t => t.MujerReincorporada_Id)
                .ForeignKey("dbo.Regimen", t => t.RegimenSS_Id)
                .ForeignKey("dbo.TipoRelacionLaboralCaracterEspecials", t => t.SituacionDesempleoContratacionCaracterEspecial_Id)
                .ForeignKey("dbo.TipoReduccionJornadas", t => t.TipoReduccionJornada_Id)
                .ForeignKey("dbo.TipoSubcontratacions", t => t.TipoSubcontratacionCesion_Id)
                .ForeignKey("dbo.TiposituacionExclusionSocials", t => t.TrabajadorEnSituacionExclusionsocial_Id)
                .ForeignKey("dbo.TipoTrabajadorExcedenteSectorIndustrials", t => t.TrabajadorExcedenteSectorIndustrial_Id)
                .Index(t => t.CategoriaConvenio_Id)
                .Index(t => t.CausaCambioPuestoTrabajo_Id)
                .Index(t => t.CodigoOcupacion_Id)
                .Index(t => t.Contrato_Id)
                .Index(t => t.MujerReincorporada_Id)
                .Index(t => t.RegimenSS_Id)
                .Index(t => t.SituacionDesempleoContratacionCaracterEspecial_Id)
                .Index(t => t.TipoReduccionJornada_Id)
                .Index(t => t.TipoSubcontratacionCesion_Id)
                .Index(t => t.TrabajadorEnSituacionExclusionsocial_Id)
                .Index(t => t.TrabajadorExcedenteSectorIndustrial_Id);
            
            AddColumn("dbo.FacturaProfesionals", "Residente", c => c.Boolean(nullable: false));
            // The two new key columns accept NULL, so invoice rows that exist before this step
            // stay valid with no IRPF key set. Residente, by contrast, is declared non-nullable.
            AddColumn("dbo.FacturaProfesionals", "ClavePercepcionIrpf_Id", c => c.Int());
            AddColumn("dbo.FacturaProfesionals", "SubClavePercepcionIrpf_Id", c => c.Int());
            // Indexes are created before the foreign keys on the same columns, following the
            // index-per-foreign-key pattern of the new table.
            CreateIndex("dbo.FacturaProfesionals", "ClavePercepcionIrpf_Id");
            CreateIndex("dbo.FacturaProfesionals", "SubClavePercepcionIrpf_Id");
            // These constraints need dbo.ClavePercepcionIrpfs and dbo.SubClavePercepcionIrpfs to
            // exist with an Id column when Up runs; neither table is created in this migration.
            AddForeignKey("dbo.FacturaProfesionals", "ClavePercepcionIrpf_Id", "dbo.ClavePercepcionIrpfs", "Id");
            AddForeignKey("dbo.FacturaProfesionals", "SubClavePercepcionIrpf_Id", "dbo.SubClavePercepcionIrpfs", "Id");
            // The old key values are discarded rather than mapped onto the new IRPF key columns,
            // so each existing invoice ends up with NULL in both new columns.
            DropColumn("dbo.FacturaProfesionals", "ClaveFactura_Id");
            DropColumn("dbo.FacturaProfesionals", "SubClaveFactura_Id");
            // The two tables can be dropped in either order here because the link between them was
            // removed at the start of Up.
            DropTable("dbo.ClaveFacturas");
            DropTable("dbo.SubclaveFacturas");
        }
        
        /// <summary>
        /// Reverses Up. It rebuilds the old tables first, then removes everything Up added, and
        /// restores the old indexes and links last, once both old tables and their columns exist.
        /// </summary>
        public override void Down()
        {
            // SubclaveFacturas gets its ClaveFactura_Id column here but no constraint. The link to
            // ClaveFacturas is added at the end of Down, after ClaveFacturas exists as well.
            CreateTable(
                "dbo.SubclaveFacturas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        NombreFichero = c.String(),
                        Orden = c.Int(nullable: false),
                        ClaveFactura_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Recreated empty: the codes and descriptions dropped by Up are not restored, so after
            // running Up and then Down these tables hold no rows.
            CreateTable(
                "dbo.ClaveFacturas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Codigo = c.String(),
                        Descripcion = c.String(),
                        Orden = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Both columns come back nullable and empty, so after Down no invoice row has an old
            // key set.
            AddColumn("dbo.FacturaProfesionals", "SubClaveFactura_Id", c => c.Int());
            AddColumn("dbo.FacturaProfesionals", "ClaveFactura_Id", c => c.Int());
            // The new table's links are dropped one by one, in the reverse order of their creation
            // in Up, before the table itself.
            DropForeignKey("dbo.MovimientoAfiliacions", "TrabajadorExcedenteSectorIndustrial_Id", "dbo.TipoTrabajadorExcedenteSectorIndustrials");
            DropForeignKey("dbo.MovimientoAfiliacions", "TrabajadorEnSituacionExclusionsocial_Id", "dbo.TiposituacionExclusionSocials");
            DropForeignKey("dbo.MovimientoAfiliacions", "TipoSubcontratacionCesion_Id", "dbo.TipoSubcontratacions");
            DropForeignKey("dbo.MovimientoAfiliacions", "TipoReduccionJornada_Id", "dbo.TipoReduccionJornadas");
            DropForeignKey("dbo.MovimientoAfiliacions", "SituacionDesempleoContratacionCaracterEspecial_Id", "dbo.TipoRelacionLaboralCaracterEspecials");
            DropForeignKey("dbo.MovimientoAfiliacions", "RegimenSS_Id", "dbo.Regimen");
            DropForeignKey("dbo.MovimientoAfiliacions", "MujerReincorporada_Id", "dbo.TipoMujerReincorporadas");
            DropForeignKey("dbo.MovimientoAfiliacions", "Contrato_Id", "dbo.Contratoes");
            DropForeignKey("dbo.MovimientoAfiliacions", "CodigoOcupacion_Id", "dbo.Ocupacions");
            DropForeignKey("dbo.MovimientoAfiliacions", "CausaCambioPuestoTrabajo_Id", "dbo.TipoCausaCambioPuestoTrabajoes");
            DropForeignKey("dbo.MovimientoAfiliacions", "CategoriaConvenio_Id", "dbo.Categorias");
            // These two links must go before the DropColumn calls below, since SQL Server refuses
            // to drop a column that a foreign key still uses.
            DropForeignKey("dbo.FacturaProfesionals", "SubClavePercepcionIrpf_Id", "dbo.SubClavePercepcionIrpfs");
            DropForeignKey("dbo.FacturaProfesionals", "ClavePercepcionIrpf_Id", "dbo.ClavePercepcionIrpfs");
            // These index drops mirror the indexes Up created. The two on FacturaProfesionals have
            // to be gone before their columns are dropped.
            DropIndex("dbo.MovimientoAfiliacions", new[] { "TrabajadorExcedenteSectorIndustrial_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "TrabajadorEnSituacionExclusionsocial_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "TipoSubcontratacionCesion_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "TipoReduccionJornada_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "SituacionDesempleoContratacionCaracterEspecial_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "RegimenSS_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "MujerReincorporada_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "Contrato_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "CodigoOcupacion_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "CausaCambioPuestoTrabajo_Id" });
            DropIndex("dbo.MovimientoAfiliacions", new[] { "CategoriaConvenio_Id" });
            DropIndex("dbo.FacturaProfesionals", new[] { "SubClavePercepcionIrpf_Id" });
            DropIndex("dbo.FacturaProfesionals", new[] { "ClavePercepcionIrpf_Id" });
            DropColumn("dbo.FacturaProfesionals", "SubClavePercepcionIrpf_Id");
            DropColumn("dbo.FacturaProfesionals", "ClavePercepcionIrpf_Id");
            // Dropping Residente discards the flag value each invoice held.
            DropColumn("dbo.FacturaProfesionals", "Residente");
            // All rows of the new table are lost at this step as well.
            DropTable("dbo.MovimientoAfiliacions");
            // Indexes are rebuilt before the foreign keys on the same columns, the same order Up
            // used for the new columns.
            CreateIndex("dbo.SubclaveFacturas", "ClaveFactura_Id");
            CreateIndex("dbo.FacturaProfesionals", "SubClaveFactura_Id");
            CreateIndex("dbo.FacturaProfesionals", "ClaveFactura_Id");
            AddForeignKey("dbo.FacturaProfesionals", "SubClaveFactura_Id", "dbo.SubclaveFacturas", "Id");
            AddForeignKey("dbo.FacturaProfesionals", "ClaveFactura_Id", "dbo.ClaveFacturas", "Id");
            // Added last, after ClaveFacturas has been recreated, because a foreign key can only
            // point at a table that exists.
            AddForeignKey("dbo.SubclaveFacturas", "ClaveFactura_Id", "dbo.ClaveFacturas", "Id");
        }
    }
}
