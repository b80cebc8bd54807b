/*
 * Creates 26 tables across the Banc, Para, Vent, Dise, Cont and Even schemas, and removes them
 * again. Up declares each table's columns, primary key, foreign keys and the indexes on those key
 * columns. Down undoes this in three passes: every foreign key, then every index, then every
 * table, with the tables dropped in the reverse of their creation order. The IMigrationMetadata
 * members give Entity Framework the identifier it records for this step and a model snapshot read
 * from the class's resource file. Most tables end with the same set of audit columns. All but two
 * of the 22 foreign keys cascade deletes from the referenced row to its dependents.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Looks up resources in the .resources file whose base name is this type's full name, in
        /// this type's assembly. Only the Target getter reads from it.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial));
        
        /// <summary>
        /// Migration identifier that Entity Framework writes to its history table once Up has run,
        /// and uses to order and match migrations. Changing it after the step has been applied
        /// makes the step look unapplied.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "201902040131274_Initial"; }
        }
        
        /// <summary>
        /// Returning null means no earlier model snapshot is supplied for this step.
        /// </summary>
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        /// <summary>
        /// Returns the model snapshot stored under the key "Target" in the resource file. Entity
        /// Framework compares it with the current code model to tell whether model changes still
        /// lack a migration.
        /// </summary>
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        /// <summary>
        /// Builds the list of schema operations that Entity Framework turns into DDL. Nothing
        /// touches the database until the migrator executes that list. The DateTime.Now defaults
        /// are read while Up runs, so every audit date column defaults to that one timestamp, and
        /// every later insert that omits the column gets the same value.
        /// </summary>
        public override void Up()
        {
            // BancoId is referenced by both Banc.TipoProductoFinanciero and
            // Banc.ProductoFinanciero. The columns after the key recur, with small changes, on
            // most tables below: Codigo up to 50 characters and Descripcion up to 200, both
            // required, then the origin and state integers, the creation and modification dates,
            // and the creation and modification user ids. Those user ids are plain integers with
            // no foreign key, so the database accepts any value for them.
            CreateTable(
                "Banc.Banco",
                c => new
                    {
                        BancoId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.BancoId);
            // Each Departamento row must point to an existing Para.UbicacionGeografica row. The
            // cascades chain: deleting one Para.Pais row deletes its UbicacionGeografica rows, and
            // each of those deletes the Departamento rows that name it. A single country delete
            // can therefore remove two levels of rows.
            CreateTable(
                "Para.Departamento",
                c => new
                    {
                        DepartamentoId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        UbicacionGeograficaOrigenId = c.Int(nullable: false),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DepartamentoId)
                .ForeignKey("Para.UbicacionGeografica", t => t.UbicacionGeograficaOrigenId, cascadeDelete: true)
                .Index(t => t.UbicacionGeograficaOrigenId);
            
            // Localidad is required, alongside Codigo and Descripcion. The index on PaisId serves
            // lookups by country and the cascade from Para.Pais, which must find the dependent
            // rows by that column.
            CreateTable(
                "Para.UbicacionGeografica",
                c => new
                    {
                        UbicacionGeograficaId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        Localidad = c.String(nullable: false, maxLength: 200),
                        PaisId = c.Int(nullable: false),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.UbicacionGeograficaId)
                .ForeignKey("Para.Pais", t => t.PaisId, cascadeDelete: true)
                .Index(t => t.PaisId);
            
            // Top of the Para chain: it references nothing and holds only the shared columns. A
            // row here can be deleted only by also deleting its locations and their departments.
            CreateTable(
                "Para.Pais",
                c => new
                    {
                        PaisId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PaisId);
            
            // Deleting a TipoProductoFinanciero deletes the products that reference it. Only that
            // link cascades, so deleting a Banco removes products through its product types, and
            // fails while a product still names it under another bank's product type.
            // Both reference columns are required, so each product must name an existing bank and
            // product type.
            CreateTable(
                "Banc.ProductoFinanciero",
                c => new
                    {
                        ProductoFinancieroId = c.Int(nullable: false, identity: true),
                        TipoProductoFinancieroId = c.Int(nullable: false),
                        BancoId = c.Int(nullable: false),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ProductoFinancieroId)
                .ForeignKey("Banc.Banco", t => t.BancoId, cascadeDelete: false)
                .ForeignKey("Banc.TipoProductoFinanciero", t => t.TipoProductoFinancieroId, cascadeDelete: true)
                .Index(t => t.TipoProductoFinancieroId)
                .Index(t => t.BancoId);
            
            // Deleting a Banco deletes its product types, and through the cascade above, each
            // type's products. On SQL Server, making the BancoId link of Banc.ProductoFinanciero
            // cascade as well would create two cascade paths from Banco to the same product row.
            // The server rejects such a constraint when it is created.
            CreateTable(
                "Banc.TipoProductoFinanciero",
                c => new
                    {
                        TipoProductoFinancieroId = c.Int(nullable: false, identity: true),
                        BancoId = c.Int(nullable: false),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoProductoFinancieroId)
                .ForeignKey("Banc.Banco", t => t.BancoId, cascadeDelete: true)
                .Index(t => t.BancoId);
            
            // Each conversion row links two Vent.Moneda rows. Only the MonedaVaId link cascades.
            // For example, take a row with MonedaVieneId 1 and MonedaVaId 2: deleting currency 2
            // removes the row, while deleting currency 1 fails as long as the row exists.
            // TipoCodiciFinancieraId is a plain integer with no constraint. The key is named Id,
            // unlike the TableNameId keys elsewhere.
            CreateTable(
                "Banc.TasaConversion",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        MonedaVieneId = c.Int(nullable: false),
                        MonedaVaId = c.Int(nullable: false),
                        Ratio = c.Int(nullable: false),
                        TasaConver = c.Int(nullable: false),
                        TipoCodiciFinancieraId = c.Int(nullable: false),
                        TasaCrossPromed = c.Int(nullable: false),
                        TasaDiferenciaPromed = c.Int(nullable: false),
                        TasaCrossMedioParticu = c.Int(nullable: false),
                        TasaCrossBcp = c.Int(nullable: false),
                        TasaCrossBcpPromedio = c.Int(nullable: false),
                        TasaCrossBcpMedio = c.Int(nullable: false),
                        TasaCrossBcpSistema = c.Int(nullable: false),
                        TasaCrossBcpBase = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("Vent.Moneda", t => t.MonedaVaId, cascadeDelete: true)
                .ForeignKey("Vent.Moneda", t => t.MonedaVieneId, cascadeDelete: false)
                .Index(t => t.MonedaVieneId)
                .Index(t => t.MonedaVaId);
            
            // Referenced twice by Banc.TasaConversion. Default and TieneDefaultSec are required
            // and have no database default, so every insert must supply them. This table has no
            // OrigenRegistro column.
            CreateTable(
                "Vent.Moneda",
                c => new
                    {
                        MonedaId = c.Int(nullable: false, identity: true),
                        Simbolo = c.Int(nullable: false),
                        Descripcion = c.Int(nullable: false),
                        Default = c.Int(nullable: false),
                        TieneDefaultSec = c.DateTime(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.MonedaId);
            
            // DefinicionModuloId and DefinicionTransaccionId are required integers with no foreign
            // key or index. The database does not check them against the Dise tables, and deleting
            // Dise rows never touches this table. The key is spelled TraspasossDefinicionId, and
            // any mapping must use that exact name.
            CreateTable(
                "Banc.TraspasosDefinicion",
                c => new
                    {
                        TraspasossDefinicionId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        DefinicionModuloId = c.Int(nullable: false),
                        DefinicionTransaccionId = c.Int(nullable: false),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TraspasossDefinicionId);
            
            // Middle of the Dise chain. Deleting a DefinicionPrograma deletes its modules, and
            // each module delete in turn deletes its DefinicionTransaccion rows.
            CreateTable(
                "Dise.DefinicionModulo",
                c => new
                    {
                        DefinicionModuloId = c.Int(nullable: false, identity: true),
                        DefinicionProgramaId = c.Int(nullable: false),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DefinicionModuloId)
                .ForeignKey("Dise.DefinicionPrograma", t => t.DefinicionProgramaId, cascadeDelete: true)
                .Index(t => t.DefinicionProgramaId);
            
            // Codigo and Descripcion have only length limits here. Unlike the code and description
            // columns of the other tables, they accept NULL.
            CreateTable(
                "Dise.DefinicionPrograma",
                c => new
                    {
                        DefinicionProgramaId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(maxLength: 50),
                        Descripcion = c.String(maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DefinicionProgramaId);
            
            // Only DefinicionModuloId is constrained and indexed. TipoRegistroTramaId is a
            // required integer that the database does not check against any table.
            CreateTable(
                "Dise.DefinicionTransaccion",
                c => new
                    {
                        DefinicionTransaccionId = c.Int(nullable: false, identity: true),
                        DefinicionModuloId = c.Int(nullable: false),
                        TipoRegistroTramaId = c.Int(nullable: false),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DefinicionTransaccionId)
                .ForeignKey("Dise.DefinicionModulo", t => t.DefinicionModuloId, cascadeDelete: true)
                .Index(t => t.DefinicionModuloId);
            
            // Three of the six reference columns, TipoDocumentoId, TipoOperacionId and
            // TipoTransaccionId, get cascading foreign keys and indexes. PartidaPlanCtaId,
            // AuxiliarFinanVehicId and ArticuloFramiliaId are required integers without
            // constraints, so rows keep their values when the Cont rows those ids name are
            // deleted. ImporteMonetario is a double-precision float. The two TasaCreditoVehiculo
            // tables below repeat this column set under different key names.
            CreateTable(
                "Cont.TasaCreditoTributario",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TipoDocumentoId = c.Int(nullable: false),
                        TipoOperacionId = c.Int(nullable: false),
                        TipoTransaccionId = c.Int(nullable: false),
                        PartidaPlanCtaId = c.Int(nullable: false),
                        AuxiliarFinanVehicId = c.Int(nullable: false),
                        ArticuloFramiliaId = c.Int(nullable: false),
                        ImporteMonetario = c.Double(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("Cont.TipoDocumento", t => t.TipoDocumentoId, cascadeDelete: true)
                .ForeignKey("Cont.TipoOperacion", t => t.TipoOperacionId, cascadeDelete: true)
                .ForeignKey("Cont.TipoTransaccion", t => t.TipoTransaccionId, cascadeDelete: true)
                .Index(t => t.TipoDocumentoId)
                .Index(t => t.TipoOperacionId)
                .Index(t => t.TipoTransaccionId);
            
            // Deleting a document type cascades into all three Tasa tables that reference it.
            // GrupoFinanAuxiliId and TipoAnalisiCuentaId are integers with no constraint. The
            // TipoDocumentoId column of Even.OperacionComercial is not linked to this table.
            CreateTable(
                "Cont.TipoDocumento",
                c => new
                    {
                        TipoDocumentoId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        GrupoFinanAuxiliId = c.Int(nullable: false),
                        TipoAnalisiCuentaId = c.Int(nullable: false),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoDocumentoId);
            
            // Referenced, with cascading deletes, by the same three Tasa tables as
            // Cont.TipoDocumento. It holds only the shared columns.
            CreateTable(
                "Cont.TipoOperacion",
                c => new
                    {
                        TipoOperacionId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoOperacionId);
            
            // A delete here cascades to matching rows in Cont.TasaCreditoTributario,
            // Cont.TasaCreditoVehiculoArticulo and Cont.TasaCreditoVehiculo. For example, removing
            // transaction type 3 removes every row in those three tables whose TipoTransaccionId
            // is 3.
            CreateTable(
                "Cont.TipoTransaccion",
                c => new
                    {
                        TipoTransaccionId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoTransaccionId);
            
            // Each entry belongs to a Cont.PlanCuenta row through PlanCuentaId. That column
            // references the plan's primary key, PlanCuentasId; the names differ, but the link is
            // by key, not by column name. Naturaleza and Moneda are plain integers with no
            // constraint, so Moneda is not tied to Vent.Moneda. There is no OrigenRegistro column.
            CreateTable(
                "Cont.PartidaPlanCta",
                c => new
                    {
                        PartidaPlanCtaId = c.Int(nullable: false, identity: true),
                        PlanCuentaId = c.Int(nullable: false),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        Naturaleza = c.Int(nullable: false),
                        Moneda = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PartidaPlanCtaId)
                .ForeignKey("Cont.PlanCuenta", t => t.PlanCuentaId, cascadeDelete: true)
                .Index(t => t.PlanCuentaId);
            
            // Deleting a plan deletes its PartidaPlanCta rows. The Tasa tables store
            // PartidaPlanCtaId without a foreign key, so their rows stay in place when that
            // happens.
            CreateTable(
                "Cont.PlanCuenta",
                c => new
                    {
                        PlanCuentasId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PlanCuentasId);
            
            // Cascades from Cont.TipoAuxiliar: deleting an auxiliary type removes its rows here.
            // This table has no OrigenRegistro column.
            CreateTable(
                "Cont.AuxiliarFinanVehic",
                c => new
                    {
                        AuxiliarFinanVehicId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        TipoAuxiliarId = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AuxiliarFinanVehicId)
                .ForeignKey("Cont.TipoAuxiliar", t => t.TipoAuxiliarId, cascadeDelete: true)
                .Index(t => t.TipoAuxiliarId);
            
            // TipoModuloId is a required integer with no constraint. Deleting a row here cascades
            // to the Cont.AuxiliarFinanVehic rows that reference it.
            CreateTable(
                "Cont.TipoAuxiliar",
                c => new
                    {
                        TipoAuxiliarId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        TipoModuloId = c.Int(nullable: false),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoAuxiliarId);
            
            // Cascades from Cont.TipoArticulo through the indexed TipoArticuloId. There is no
            // OrigenRegistro column.
            CreateTable(
                "Cont.ArticuloFramilia",
                c => new
                    {
                        ArticuloFramiliaId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        TipoArticuloId = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ArticuloFramiliaId)
                .ForeignKey("Cont.TipoArticulo", t => t.TipoArticuloId, cascadeDelete: true)
                .Index(t => t.TipoArticuloId);
            
            // EsAccesorios is the only Boolean column created in this migration. It is required
            // and has no default, so every insert must give it a value.
            CreateTable(
                "Cont.TipoArticulo",
                c => new
                    {
                        TipoArticuloId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        EsAccesorios = c.Boolean(nullable: false),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TipoArticuloId);
            
            // Only ProductFinanId has a foreign key, and it points to Vent.ProductoFinanciero, not
            // Banc.ProductoFinanciero. Deleting a Vent product deletes every operation that
            // references it. The other Id columns, such as the origin and destination warehouse,
            // branch and local ids and the customer, order and tax rate ids, are required integers
            // with no constraint. The Cliente text columns have no length limit and accept NULL.
            // The four DatosSAP_ columns are the only other nullable columns, so rows may leave
            // them empty.
            CreateTable(
                "Even.OperacionComercial",
                c => new
                    {
                        OperacionId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        AlmacenOrigenId = c.Int(nullable: false),
                        AlmacenDestinoId = c.Int(nullable: false),
                        SucursalOrigenId = c.Int(nullable: false),
                        SucursalDestinoId = c.Int(nullable: false),
                        LocalOrigenId = c.Int(nullable: false),
                        LocalDestinoId = c.Int(nullable: false),
                        OperacionSecuencial = c.String(nullable: false, maxLength: 50),
                        SucursalId = c.Int(nullable: false),
                        AlmacenId = c.Int(nullable: false),
                        CategoriaId = c.Int(nullable: false),
                        LocalId = c.Int(nullable: false),
                        VendedorUsuarioId = c.Int(nullable: false),
                        TipoOperacionComercialId = c.Int(nullable: false),
                        TipoDocumentoId = c.Int(nullable: false),
                        ClienteId = c.Int(nullable: false),
                        ClienteTelefono = c.String(),
                        ClienteCelular = c.String(),
                        ClienteEmail = c.String(),
                        ClienteRazonSocial = c.String(),
                        ClienteApellidoPaterno = c.String(),
                        ClienteApellidoMaterno = c.String(),
                        ClienteNombres = c.String(),
                        NroDocumentoSAP = c.String(nullable: false, maxLength: 50),
                        PedidoId = c.Int(nullable: false),
                        ReservaId = c.Int(nullable: false),
                        ProductFinanId = c.Int(nullable: false),
                        SerieFechaProd = c.DateTime(nullable: false),
                        SerieFechaCompra = c.DateTime(nullable: false),
                        SerieAnoFabrica = c.DateTime(nullable: false),
                        SerieTipoAplica = c.Int(nullable: false),
                        SerieValorImpGgne = c.Double(nullable: false),
                        SerieValorImpGgnePersons = c.Double(nullable: false),
                        SerieValorImpGgneCorpora = c.Double(nullable: false),
                        SerieRenovable = c.Int(nullable: false),
                        SerieRenovableMeses = c.Int(nullable: false),
                        FechaProceso = c.DateTime(nullable: false),
                        FechaAprobacion = c.DateTime(nullable: false),
                        FechaAnulacion = c.DateTime(nullable: false),
                        HoraOperacion = c.DateTime(nullable: false),
                        UsuarioOperacionId = c.Int(nullable: false),
                        UsuarioAprobacionId = c.Int(nullable: false),
                        IndBaseImponible = c.Int(nullable: false),
                        TasaImpuestoId = c.Int(nullable: false),
                        ImporteTasaImpuesto = c.Double(nullable: false),
                        OperacionRelacionadaId = c.Int(nullable: false),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                        DatosSAP_DocEntry = c.Int(),
                        DatosSAP_DocNum = c.Int(),
                        DatosSAP_DocSerial = c.Int(),
                        DatosSAP_NroSerie = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.OperacionId)
                .ForeignKey("Vent.ProductoFinanciero", t => t.ProductFinanId, cascadeDelete: true)
                .Index(t => t.ProductFinanId);
            
            // A separate table from Banc.ProductoFinanciero: it is in the Vent schema, its key is
            // ProductFinanceiroId, and it has no bank or type link. Only Even.OperacionComercial
            // references it. Nominal is required text up to 200 characters, and the rate and term
            // limits are integers.
            CreateTable(
                "Vent.ProductoFinanciero",
                c => new
                    {
                        ProductFinanceiroId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        Nominal = c.String(nullable: false, maxLength: 200),
                        TasaComisionMaxima = c.Int(nullable: false),
                        TasaMoraMaxima = c.Int(nullable: false),
                        TasaDescuentoMaxima = c.Int(nullable: false),
                        PlazoMaximoBolsa = c.Int(nullable: false),
                        OrigenRegistro = c.Int(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ProductFinanceiroId);
            
            // Same columns and constraints as Cont.TasaCreditoTributario, with the key
            // TasaCreditoVehiArtiId. It receives cascading deletes from the same three Cont type
            // tables and has the same three unconstrained reference columns.
            CreateTable(
                "Cont.TasaCreditoVehiculoArticulo",
                c => new
                    {
                        TasaCreditoVehiArtiId = c.Int(nullable: false, identity: true),
                        TipoDocumentoId = c.Int(nullable: false),
                        TipoOperacionId = c.Int(nullable: false),
                        TipoTransaccionId = c.Int(nullable: false),
                        PartidaPlanCtaId = c.Int(nullable: false),
                        AuxiliarFinanVehicId = c.Int(nullable: false),
                        ArticuloFramiliaId = c.Int(nullable: false),
                        ImporteMonetario = c.Double(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TasaCreditoVehiArtiId)
                .ForeignKey("Cont.TipoDocumento", t => t.TipoDocumentoId, cascadeDelete: true)
                .ForeignKey("Cont.TipoOperacion", t => t.TipoOperacionId, cascadeDelete: true)
                .ForeignKey("Cont.TipoTransaccion", t => t.TipoTransaccionId, cascadeDelete: true)
                .Index(t => t.TipoDocumentoId)
                .Index(t => t.TipoOperacionId)
                .Index(t => t.TipoTransaccionId);
            
            // Matches the table above except for the key name TasaCreditoVehiId. Deleting one
            // TipoDocumento row reaches matching rows in all three Tasa tables at once.
            CreateTable(
                "Cont.TasaCreditoVehiculo",
                c => new
                    {
                        TasaCreditoVehiId = c.Int(nullable: false, identity: true),
                        TipoDocumentoId = c.Int(nullable: false),
                        TipoOperacionId = c.Int(nullable: false),
                        TipoTransaccionId = c.Int(nullable: false),
                        PartidaPlanCtaId = c.Int(nullable: false),
                        AuxiliarFinanVehicId = c.Int(nullable: false),
                        ArticuloFramiliaId = c.Int(nullable: false),
                        ImporteMonetario = c.Double(nullable: false),
                        EstadoRegistro = c.Int(nullable: false),
                        FechaCreacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        FechaModificacion = c.DateTime(nullable: false, defaultValue: DateTime.Now),
                        UsuarioCreacionId = c.Int(nullable: false),
                        UsuarioModificacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TasaCreditoVehiId)
                .ForeignKey("Cont.TipoDocumento", t => t.TipoDocumentoId, cascadeDelete: true)
                .ForeignKey("Cont.TipoOperacion", t => t.TipoOperacionId, cascadeDelete: true)
                .ForeignKey("Cont.TipoTransaccion", t => t.TipoTransaccionId, cascadeDelete: true)
                .Index(t => t.TipoDocumentoId)
                .Index(t => t.TipoOperacionId)
                .Index(t => t.TipoTransaccionId);
            
        }
        
        /// <summary>
        /// Reverses Up and discards all data held in these tables. Entity Framework runs it when
        /// the database is moved back to a point before this migration.
        /// </summary>
        public override void Down()
        {
            // All 22 foreign keys created in Up are dropped first, so that no table is still
            // referenced when the table drops run. Entity Framework derives each constraint name
            // from the dependent table, the column and the principal table. That name must match
            // the one it produced in Up.
            DropForeignKey("Cont.TasaCreditoVehiculo", "TipoTransaccionId", "Cont.TipoTransaccion");
            DropForeignKey("Cont.TasaCreditoVehiculo", "TipoOperacionId", "Cont.TipoOperacion");
            DropForeignKey("Cont.TasaCreditoVehiculo", "TipoDocumentoId", "Cont.TipoDocumento");
            DropForeignKey("Cont.TasaCreditoVehiculoArticulo", "TipoTransaccionId", "Cont.TipoTransaccion");
            DropForeignKey("Cont.TasaCreditoVehiculoArticulo", "TipoOperacionId", "Cont.TipoOperacion");
            DropForeignKey("Cont.TasaCreditoVehiculoArticulo", "TipoDocumentoId", "Cont.TipoDocumento");
            // This link goes to the Vent copy of ProductoFinanciero, the one created with key
            // ProductFinanceiroId.
            DropForeignKey("Even.OperacionComercial", "ProductFinanId", "Vent.ProductoFinanciero");
            DropForeignKey("Cont.ArticuloFramilia", "TipoArticuloId", "Cont.TipoArticulo");
            DropForeignKey("Cont.AuxiliarFinanVehic", "TipoAuxiliarId", "Cont.TipoAuxiliar");
            DropForeignKey("Cont.PartidaPlanCta", "PlanCuentaId", "Cont.PlanCuenta");
            DropForeignKey("Cont.TasaCreditoTributario", "TipoTransaccionId", "Cont.TipoTransaccion");
            DropForeignKey("Cont.TasaCreditoTributario", "TipoOperacionId", "Cont.TipoOperacion");
            DropForeignKey("Cont.TasaCreditoTributario", "TipoDocumentoId", "Cont.TipoDocumento");
            DropForeignKey("Dise.DefinicionTransaccion", "DefinicionModuloId", "Dise.DefinicionModulo");
            DropForeignKey("Dise.DefinicionModulo", "DefinicionProgramaId", "Dise.DefinicionPrograma");
            // Dropping this link and the one below ends the cascade chain from Banc.Banco through
            // product types to products.
            DropForeignKey("Banc.ProductoFinanciero", "TipoProductoFinancieroId", "Banc.TipoProductoFinanciero");
            DropForeignKey("Banc.TipoProductoFinanciero", "BancoId", "Banc.Banco");
            // Both Vent.Moneda links of Banc.TasaConversion are removed here: the non-cascading
            // MonedaVieneId first, then the cascading MonedaVaId.
            DropForeignKey("Banc.TasaConversion", "MonedaVieneId", "Vent.Moneda");
            DropForeignKey("Banc.TasaConversion", "MonedaVaId", "Vent.Moneda");
            // The two links of Banc.ProductoFinanciero are dropped at separate points,
            // TipoProductoFinancieroId above and BancoId here. Both must be gone before the Banc
            // tables are dropped.
            DropForeignKey("Banc.ProductoFinanciero", "BancoId", "Banc.Banco");
            DropForeignKey("Para.Departamento", "UbicacionGeograficaOrigenId", "Para.UbicacionGeografica");
            // The Para.Pais link is the last constraint dropped. After it, no table created here
            // is referenced by another.
            DropForeignKey("Para.UbicacionGeografica", "PaisId", "Para.Pais");
            // The 22 indexes on foreign key columns come next, one call per index created in Up.
            // Entity Framework names each index from its column list, so each array must list the
            // same columns as the matching Index call.
            DropIndex("Cont.TasaCreditoVehiculo", new[] { "TipoTransaccionId" });
            DropIndex("Cont.TasaCreditoVehiculo", new[] { "TipoOperacionId" });
            DropIndex("Cont.TasaCreditoVehiculo", new[] { "TipoDocumentoId" });
            DropIndex("Cont.TasaCreditoVehiculoArticulo", new[] { "TipoTransaccionId" });
            DropIndex("Cont.TasaCreditoVehiculoArticulo", new[] { "TipoOperacionId" });
            DropIndex("Cont.TasaCreditoVehiculoArticulo", new[] { "TipoDocumentoId" });
            DropIndex("Even.OperacionComercial", new[] { "ProductFinanId" });
            DropIndex("Cont.ArticuloFramilia", new[] { "TipoArticuloId" });
            DropIndex("Cont.AuxiliarFinanVehic", new[] { "TipoAuxiliarId" });
            DropIndex("Cont.PartidaPlanCta", new[] { "PlanCuentaId" });
            DropIndex("Cont.TasaCreditoTributario", new[] { "TipoTransaccionId" });
            DropIndex("Cont.TasaCreditoTributario", new[] { "TipoOperacionId" });
            DropIndex("Cont.TasaCreditoTributario", new[] { "TipoDocumentoId" });
            DropIndex("Dise.DefinicionTransaccion", new[] { "DefinicionModuloId" });
            DropIndex("Dise.DefinicionModulo", new[] { "DefinicionProgramaId" });
            DropIndex("Banc.TipoProductoFinanciero", new[] { "BancoId" });
            // Banc.ProductoFinanciero had two indexes, one per foreign key column, and each needs
            // its own call.
            DropIndex("Banc.ProductoFinanciero", new[] { "BancoId" });
            DropIndex("Banc.ProductoFinanciero", new[] { "TipoProductoFinancieroId" });
            DropIndex("Banc.TasaConversion", new[] { "MonedaVaId" });
            DropIndex("Banc.TasaConversion", new[] { "MonedaVieneId" });
            DropIndex("Para.UbicacionGeografica", new[] { "PaisId" });
            DropIndex("Para.Departamento", new[] { "UbicacionGeograficaOrigenId" });
            // Tables are dropped in the reverse of their creation order. With every foreign key
            // from Up already removed, no constraint created here ties these tables together, so
            // none of these drops waits on another.
            DropTable("Cont.TasaCreditoVehiculo");
            DropTable("Cont.TasaCreditoVehiculoArticulo");
            DropTable("Vent.ProductoFinanciero");
            // Even.OperacionComercial is dropped after Vent.ProductoFinanciero even though it
            // referenced that table. This works only because the foreign key between them was
            // removed in the first pass.
            DropTable("Even.OperacionComercial");
            DropTable("Cont.TipoArticulo");
            DropTable("Cont.ArticuloFramilia");
            DropTable("Cont.TipoAuxiliar");
            DropTable("Cont.AuxiliarFinanVehic");
            DropTable("Cont.PlanCuenta");
            DropTable("Cont.PartidaPlanCta");
            DropTable("Cont.TipoTransaccion");
            DropTable("Cont.TipoOperacion");
            DropTable("Cont.TipoDocumento");
            DropTable("Cont.TasaCreditoTributario");
            DropTable("Dise.DefinicionTransaccion");
            DropTable("Dise.DefinicionPrograma");
            DropTable("Dise.DefinicionModulo");
            // Banc.TraspasosDefinicion had no foreign keys or indexes, so this drop is its only
            // step in Down.
            DropTable("Banc.TraspasosDefinicion");
            // Vent.Moneda goes before Banc.TasaConversion, which referenced it twice. That is
            // possible because both links were dropped earlier.
            DropTable("Vent.Moneda");
            DropTable("Banc.TasaConversion");
            DropTable("Banc.TipoProductoFinanciero");
            DropTable("Banc.ProductoFinanciero");
            DropTable("Para.Pais");
            DropTable("Para.UbicacionGeografica");
            DropTable("Para.Departamento");
            // Banc.Banco, the first table created in Up, is dropped last. By now its product types
            // and products are already gone along with their constraints.
            DropTable("Banc.Banco");
        }
    }
}
