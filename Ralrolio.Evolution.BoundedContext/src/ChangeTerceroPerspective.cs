/*
 * Entity Framework 6 migration that moves per-client and per-supplier billing links off three side
 * tables and onto Terceroes rows. Up removes the constraints and indexes on ClienteFacturacions,
 * ProveedorFacturacions and ClienteContabilidads, swaps the names of Datos_Id and Datos_Id1 with
 * their indexes, adds nullable flag and link columns to Terceroes, then drops the three tables.
 * Down recreates the tables empty, removes the Terceroes additions, swaps the names back and
 * rebuilds indexes and keys. No statement here copies rows between tables, so data in the dropped
 * tables or columns is lost on either pass.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangeTerceroPerspective : DbMigration
    {
        /// <summary>
        /// Steps run in order, so constraints and indexes are removed before the tables they belong
        /// to are dropped at the end.
        /// </summary>
        public override void Up()
        {
            // Ten links are removed here: seven from ClienteFacturacions, two from
            // ProveedorFacturacions and one from ClienteContabilidads. Three of them point at
            // Terceroes.
            DropForeignKey("dbo.ClienteFacturacions", "Almacen_Id", "dbo.Almacens");
            DropForeignKey("dbo.ClienteFacturacions", "AlmacenDeposito_Id", "dbo.Almacens");
            DropForeignKey("dbo.ClienteFacturacions", "Cliente_Id", "dbo.Terceroes");
            DropForeignKey("dbo.ClienteFacturacions", "Idioma_Id", "dbo.Idiomas");
            DropForeignKey("dbo.ClienteFacturacions", "Representante_Id", "dbo.RepresentanteComercials");
            DropForeignKey("dbo.ClienteFacturacions", "TarifaDescuentos_Id", "dbo.Tarifas");
            DropForeignKey("dbo.ClienteFacturacions", "TarifaPrecios_Id", "dbo.Tarifas");
            DropForeignKey("dbo.ProveedorFacturacions", "Almacen_Id", "dbo.Almacens");
            DropForeignKey("dbo.ProveedorFacturacions", "Proveedor_Id", "dbo.Terceroes");
            DropForeignKey("dbo.ClienteContabilidads", "Cliente_Id", "dbo.Terceroes");
            // Each index matches a foreign key dropped above. None of them is left on the tables
            // that DropTable removes below.
            DropIndex("dbo.ClienteFacturacions", new[] { "Almacen_Id" });
            DropIndex("dbo.ClienteFacturacions", new[] { "AlmacenDeposito_Id" });
            DropIndex("dbo.ClienteFacturacions", new[] { "Cliente_Id" });
            DropIndex("dbo.ClienteFacturacions", new[] { "Idioma_Id" });
            DropIndex("dbo.ClienteFacturacions", new[] { "Representante_Id" });
            DropIndex("dbo.ClienteFacturacions", new[] { "TarifaDescuentos_Id" });
            DropIndex("dbo.ClienteFacturacions", new[] { "TarifaPrecios_Id" });
            DropIndex("dbo.ProveedorFacturacions", new[] { "Almacen_Id" });
            DropIndex("dbo.ProveedorFacturacions", new[] { "Proveedor_Id" });
            DropIndex("dbo.ClienteContabilidads", new[] { "Cliente_Id" });
            // This swaps two existing column names. A direct rename would clash because both names
            // are taken, so a temporary name holds one of them. The column first called Datos_Id
            // becomes __mig_tmp__0. Datos_Id1 becomes Datos_Id, then the temporary becomes
            // Datos_Id1. Values stay in their physical columns; only the labels trade places.
            RenameColumn(table: "dbo.Terceroes", name: "Datos_Id", newName: "__mig_tmp__0");
            RenameColumn(table: "dbo.Terceroes", name: "Datos_Id1", newName: "Datos_Id");
            RenameColumn(table: "dbo.Terceroes", name: "__mig_tmp__0", newName: "Datos_Id1");
            // The same three-step swap on the indexes keeps each IX_ name matching the column it
            // now covers. IX_Datos_Id1, which sits on the column now named Datos_Id, ends up as
            // IX_Datos_Id.
            RenameIndex(table: "dbo.Terceroes", name: "IX_Datos_Id1", newName: "__mig_tmp__0");
            RenameIndex(table: "dbo.Terceroes", name: "IX_Datos_Id", newName: "IX_Datos_Id1");
            RenameIndex(table: "dbo.Terceroes", name: "__mig_tmp__0", newName: "IX_Datos_Id");
            // These are added as nullable with no default, so every existing Terceroes row gets
            // NULL. In ClienteFacturacions the same flags were non-nullable.
            AddColumn("dbo.Terceroes", "RecargoEquivalencia", c => c.Boolean());
            AddColumn("dbo.Terceroes", "PrevaleceIVACliente", c => c.Boolean());
            // These links are optional on Terceroes, as Down also recreates them in
            // ClienteFacturacions. Almacen_Id and Almacen_Id1 are two separate links to
            // Almacens.
            AddColumn("dbo.Terceroes", "Almacen_Id", c => c.Int());
            AddColumn("dbo.Terceroes", "Almacen_Id1", c => c.Int());
            AddColumn("dbo.Terceroes", "AlmacenDeposito_Id", c => c.Int());
            AddColumn("dbo.Terceroes", "Idioma_Id", c => c.Int());
            AddColumn("dbo.Terceroes", "Representante_Id", c => c.Int());
            AddColumn("dbo.Terceroes", "TarifaDescuentos_Id", c => c.Int());
            AddColumn("dbo.Terceroes", "TarifaPrecios_Id", c => c.Int());
            // Each new link column gets its own single-column index, which Down drops by the same
            // column name.
            CreateIndex("dbo.Terceroes", "Almacen_Id");
            CreateIndex("dbo.Terceroes", "Almacen_Id1");
            CreateIndex("dbo.Terceroes", "AlmacenDeposito_Id");
            CreateIndex("dbo.Terceroes", "Idioma_Id");
            CreateIndex("dbo.Terceroes", "Representante_Id");
            CreateIndex("dbo.Terceroes", "TarifaDescuentos_Id");
            CreateIndex("dbo.Terceroes", "TarifaPrecios_Id");
            // Keys reference the Id column of each target table and are added after the columns
            // and indexes they depend on. NULL values in the new columns satisfy these
            // constraints.
            AddForeignKey("dbo.Terceroes", "Almacen_Id", "dbo.Almacens", "Id");
            AddForeignKey("dbo.Terceroes", "Almacen_Id1", "dbo.Almacens", "Id");
            AddForeignKey("dbo.Terceroes", "AlmacenDeposito_Id", "dbo.Almacens", "Id");
            AddForeignKey("dbo.Terceroes", "Idioma_Id", "dbo.Idiomas", "Id");
            AddForeignKey("dbo.Terceroes", "Representante_Id", "dbo.RepresentanteComercials", "Id");
            AddForeignKey("dbo.Terceroes", "TarifaDescuentos_Id", "dbo.Tarifas", "Id");
            AddForeignKey("dbo.Terceroes", "TarifaPrecios_Id", "dbo.Tarifas", "Id");
            // Dropped last, once nothing refers to or from them. Their rows are not carried into
            // the new Terceroes columns.
            DropTable("dbo.ClienteFacturacions");
            DropTable("dbo.ProveedorFacturacions");
            DropTable("dbo.ClienteContabilidads");
        }
        
        /// <summary>
        /// Down reverses Up step by step, in mirrored order, so running Up then Down restores the
        /// table shapes but not the data.
        /// </summary>
        public override void Down()
        {
            // Each table is recreated with columns and primary key only. Indexes and foreign keys
            // come at the end, once Terceroes is back in its earlier shape. Cliente_Id is
            // non-nullable with no default, which works only because the table starts empty.
            CreateTable(
                "dbo.ClienteContabilidads",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CuentaContableCliente = c.String(maxLength: 30),
                        Cliente_Id = c.Int(nullable: false),
                        CategoriaFiscalCliente_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Vendedor_Id is created without an index or foreign key. This matches Up, which
            // dropped none for it.
            CreateTable(
                "dbo.ProveedorFacturacions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CuentaContableProveedor = c.String(maxLength: 30),
                        Proveedor_Id = c.Int(nullable: false),
                        Almacen_Id = c.Int(),
                        Vendedor_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Here both flags are non-nullable, unlike the nullable copies that Up added on
            // Terceroes.
            CreateTable(
                "dbo.ClienteFacturacions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        PrevaleceIVACliente = c.Boolean(nullable: false),
                        RecargoEquivalencia = c.Boolean(nullable: false),
                        Cliente_Id = c.Int(nullable: false),
                        Idioma_Id = c.Int(),
                        Vendedor_Id = c.Int(),
                        Representante_Id = c.Int(),
                        Almacen_Id = c.Int(),
                        AlmacenDeposito_Id = c.Int(),
                        TarifaDescuentos_Id = c.Int(),
                        TarifaPrecios_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Keys on Terceroes go first, then their indexes, then the columns. Dropping a column
            // still bound by a foreign key or index would fail.
            DropForeignKey("dbo.Terceroes", "TarifaPrecios_Id", "dbo.Tarifas");
            DropForeignKey("dbo.Terceroes", "TarifaDescuentos_Id", "dbo.Tarifas");
            DropForeignKey("dbo.Terceroes", "Representante_Id", "dbo.RepresentanteComercials");
            DropForeignKey("dbo.Terceroes", "Idioma_Id", "dbo.Idiomas");
            DropForeignKey("dbo.Terceroes", "AlmacenDeposito_Id", "dbo.Almacens");
            DropForeignKey("dbo.Terceroes", "Almacen_Id1", "dbo.Almacens");
            DropForeignKey("dbo.Terceroes", "Almacen_Id", "dbo.Almacens");
            DropIndex("dbo.Terceroes", new[] { "TarifaPrecios_Id" });
            DropIndex("dbo.Terceroes", new[] { "TarifaDescuentos_Id" });
            DropIndex("dbo.Terceroes", new[] { "Representante_Id" });
            DropIndex("dbo.Terceroes", new[] { "Idioma_Id" });
            DropIndex("dbo.Terceroes", new[] { "AlmacenDeposito_Id" });
            DropIndex("dbo.Terceroes", new[] { "Almacen_Id1" });
            DropIndex("dbo.Terceroes", new[] { "Almacen_Id" });
            // Dropping these columns discards any values stored in them since Up ran.
            DropColumn("dbo.Terceroes", "TarifaPrecios_Id");
            DropColumn("dbo.Terceroes", "TarifaDescuentos_Id");
            DropColumn("dbo.Terceroes", "Representante_Id");
            DropColumn("dbo.Terceroes", "Idioma_Id");
            DropColumn("dbo.Terceroes", "AlmacenDeposito_Id");
            DropColumn("dbo.Terceroes", "Almacen_Id1");
            DropColumn("dbo.Terceroes", "Almacen_Id");
            DropColumn("dbo.Terceroes", "PrevaleceIVACliente");
            DropColumn("dbo.Terceroes", "RecargoEquivalencia");
            // This swaps the index names back. Down renames indexes before columns, the reverse of
            // Up's order, using the same temporary name. The temporary name is free again because
            // Up released it.
            RenameIndex(table: "dbo.Terceroes", name: "IX_Datos_Id", newName: "__mig_tmp__0");
            RenameIndex(table: "dbo.Terceroes", name: "IX_Datos_Id1", newName: "IX_Datos_Id");
            RenameIndex(table: "dbo.Terceroes", name: "__mig_tmp__0", newName: "IX_Datos_Id1");
            // This swaps the column names back, so the column called Datos_Id before Up regains
            // that name.
            RenameColumn(table: "dbo.Terceroes", name: "Datos_Id1", newName: "__mig_tmp__0");
            RenameColumn(table: "dbo.Terceroes", name: "Datos_Id", newName: "Datos_Id1");
            RenameColumn(table: "dbo.Terceroes", name: "__mig_tmp__0", newName: "Datos_Id");
            // Indexes are built on the now-empty recreated tables, one for each foreign key added
            // below.
            CreateIndex("dbo.ClienteContabilidads", "Cliente_Id");
            CreateIndex("dbo.ProveedorFacturacions", "Proveedor_Id");
            CreateIndex("dbo.ProveedorFacturacions", "Almacen_Id");
            CreateIndex("dbo.ClienteFacturacions", "TarifaPrecios_Id");
            CreateIndex("dbo.ClienteFacturacions", "TarifaDescuentos_Id");
            CreateIndex("dbo.ClienteFacturacions", "Representante_Id");
            CreateIndex("dbo.ClienteFacturacions", "Idioma_Id");
            CreateIndex("dbo.ClienteFacturacions", "Cliente_Id");
            CreateIndex("dbo.ClienteFacturacions", "AlmacenDeposito_Id");
            CreateIndex("dbo.ClienteFacturacions", "Almacen_Id");
            // Three of these keys point back at Terceroes.Id, so they can only be added once
            // Terceroes is restored above. CategoriaFiscalCliente_Id and Vendedor_Id get no key,
            // as in Up.
            AddForeignKey("dbo.ClienteContabilidads", "Cliente_Id", "dbo.Terceroes", "Id");
            AddForeignKey("dbo.ProveedorFacturacions", "Proveedor_Id", "dbo.Terceroes", "Id");
            AddForeignKey("dbo.ProveedorFacturacions", "Almacen_Id", "dbo.Almacens", "Id");
            AddForeignKey("dbo.ClienteFacturacions", "TarifaPrecios_Id", "dbo.Tarifas", "Id");
            AddForeignKey("dbo.ClienteFacturacions", "TarifaDescuentos_Id", "dbo.Tarifas", "Id");
            AddForeignKey("dbo.ClienteFacturacions", "Representante_Id", "dbo.RepresentanteComercials", "Id");
            AddForeignKey("dbo.ClienteFacturacions", "Idioma_Id", "dbo.Idiomas", "Id");
            AddForeignKey("dbo.ClienteFacturacions", "Cliente_Id", "dbo.Terceroes", "Id");
            AddForeignKey("dbo.ClienteFacturacions", "AlmacenDeposito_Id", "dbo.Almacens", "Id");
            AddForeignKey("dbo.ClienteFacturacions", "Almacen_Id", "dbo.Almacens", "Id");
        }
    }
}
