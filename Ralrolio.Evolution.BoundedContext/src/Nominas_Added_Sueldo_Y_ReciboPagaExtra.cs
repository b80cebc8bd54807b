/*
 * Turns the Nominas table into a shared Sueldoes table with a Discriminator column, keeps every
 * existing row with its Id, tags each one 'Nomina', and points the Conceptoes and Tramoes foreign
 * keys at the renamed table. Up moves the rows into a scratch table and empties the original. It
 * then reshapes the table, copies the rows back under IDENTITY_INSERT, and re-adds the foreign
 * keys only at the end, so the order of its steps matters. Down reverses the schema changes and
 * finally renames the table back.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Nominas_Added_Sueldo_Y_ReciboPagaExtra : DbMigration
    {
        public override void Up()
        {
            // The constraints into Nominas go first because, while they exist, emptying Nominas
            // below would be blocked or cascade through the Conceptoes and Tramoes rows that
            // reference it. Those child rows must keep their key values until the parent rows come
            // back.
            DropForeignKey("dbo.Conceptoes", "Nomina_Id2", "dbo.Nominas");
            DropForeignKey("dbo.Conceptoes", "Nomina_Id1", "dbo.Nominas");
            DropForeignKey("dbo.Conceptoes", "Nomina_Id", "dbo.Nominas");
            DropForeignKey("dbo.Tramoes", "Nomina_Id", "dbo.Nominas");

            // SELECT INTO creates Nominas_Temp with the same columns and all current rows, Id
            // values included, which the re-insert further down reads back.
            Sql("Select * Into [dbo].[Nominas_Temp] From [dbo].[Nominas]");
            // The table is emptied so the non-null Discriminator column, which has no default, can
            // be added below; SQL Server rejects such a column on a table that has rows.
            Sql("Delete From [dbo].[Nominas]");

            // Renaming keeps the table's columns and identity; from here on every step addresses
            // it as dbo.Sueldoes.
            RenameTable(name: "dbo.Nominas", newName: "Sueldoes");
            // Indexes on the two columns are dropped before the renames and rebuilt under the new
            // names by the CreateIndex calls.
            DropIndex("dbo.Conceptoes", new[] { "Nomina_Id1" });
            DropIndex("dbo.Conceptoes", new[] { "Nomina_Id2" });
            // Nomina_Id1 becomes Sueldo_Id before Nomina_Id2 takes over the name Nomina_Id1; in
            // the other order the second rename would collide with a column that still exists.
            RenameColumn(table: "dbo.Conceptoes", name: "Nomina_Id1", newName: "Sueldo_Id");
            RenameColumn(table: "dbo.Conceptoes", name: "Nomina_Id2", newName: "Nomina_Id1");
            // Discriminator records which kind of row each Sueldoes entry is; the re-insert below
            // writes 'Nomina' into it for every copied row.
            AddColumn("dbo.Sueldoes", "Discriminator", c => c.String(nullable: false, maxLength: 128));
            // Nomina_Id is a nullable link from one Sueldoes row to another; copied rows leave it
            // NULL because the insert does not list it.
            AddColumn("dbo.Sueldoes", "Nomina_Id", c => c.Int());
            AddColumn("dbo.Conceptoes", "ReciboPagaExtra_Id", c => c.Int());
            // Only nullability changes in these calls, which lets rows of another kind in the
            // shared table leave these columns empty; Down restores the same types as NOT NULL.
            AlterColumn("dbo.Sueldoes", "FechaEntrega", c => c.DateTime());
            AlterColumn("dbo.Sueldoes", "DiasCotizados", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "DiasDevengados", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "BCC", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "BCP", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "IRPF", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "ImporteMensualCC", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "ImportePagasDistribuidas", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "ImporteProrrata", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "BCCERE", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "ImporteCotizadoBaseMinima", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "TipoLiquidacion", c => c.Int());
            AlterColumn("dbo.Sueldoes", "EsTrabajadorDirectivo", c => c.Boolean());
            AlterColumn("dbo.Sueldoes", "EsTrabajadorFormacion", c => c.Boolean());
            AlterColumn("dbo.Sueldoes", "EsTrabajadorClero", c => c.Boolean());
            AlterColumn("dbo.Sueldoes", "TieneIncapacidadTemporal", c => c.Boolean());
            AlterColumn("dbo.Sueldoes", "TieneHorasFormacion", c => c.Boolean());
            // This column now holds the values of the former Nomina_Id2 and is made nullable.
            AlterColumn("dbo.Conceptoes", "Nomina_Id1", c => c.Int());
            CreateIndex("dbo.Sueldoes", "Nomina_Id");
            CreateIndex("dbo.Conceptoes", "Sueldo_Id");
            CreateIndex("dbo.Conceptoes", "ReciboPagaExtra_Id");
            CreateIndex("dbo.Conceptoes", "Nomina_Id1");

            // IDENTITY_INSERT lets the insert write explicit Id values, so each row keeps the Id
            // that Conceptoes and Tramoes rows still hold. SQL Server allows it on only one table
            // per session, so it is switched off right after.
            Sql("SET IDENTITY_INSERT [dbo].[Sueldoes] ON ");

            // Columns are listed by name because Sueldoes now has more columns than Nominas_Temp;
            // the literal 'Nomina' fills Discriminator.
            Sql(
             @"Insert Into [dbo].[Sueldoes] ([Id],[Codigo]
           ,[FechaCreacion]
           ,[FechaEntrega]
           ,[FechaInicio]
           ,[FechaFin]
           ,[NumDias]
           ,[TipoLiquidacion]
           ,[LiquidoPercibir]
           ,[TotalDeducciones]
           ,[TotalDevengos]
           ,[NumeroDeCuenta]
           ,[Nombre]
           ,[PuestoTrabajo]
           ,[Matricula]
           ,[Tarifa]
           ,[CodigoCentro]
           ,[NumeroAfiliacionSeguridadSocialTrabajador]
           ,[Antiguedad]
           ,[NifNie]
           ,[NombreEmpresa]
           ,[Ciudad]
           ,[Provincia]
           ,[NumeroAfiliacionSeguridadSocialEmpresa]
           ,[CodigoIdentificacionFiscal]
           ,[Centro]
           ,[Version]
           ,[Empresa_Id]
           ,[EmpresaLaboral_Id]
           ,[Trabajador_Id]
           ,[DiasCotizados]
           ,[DiasDevengados]
           ,[DomicilioTrabajador]
           ,[CodigoPostalTrabajador]
           ,[LocalidadTrabajador]
           ,[ProvinciaTrabajador]
           ,[Categoria]
           ,[DatosCalculoNomina_Id]
           ,[BCC]
           ,[BCP]
           ,[IRPF]
           ,[EsTrabajadorDirectivo]
           ,[EsTrabajadorFormacion]
           ,[EsTrabajadorClero]
           ,[TieneIncapacidadTemporal]
           ,[TieneHorasFormacion]
           ,[ImporteMensualCC]
           ,[ImportePagasDistribuidas]
           ,[ImporteProrrata]
           ,[BCCERE]
           ,[ImporteCotizadoBaseMinima]
           ,[Discriminator]) 
    SELECT [Id]
          ,[Codigo]
          ,[FechaCreacion]
          ,[FechaEntrega]
          ,[FechaInicio]
          ,[FechaFin]
          ,[NumDias]
          ,[TipoLiquidacion]
          ,[LiquidoPercibir]
          ,[TotalDeducciones]
          ,[TotalDevengos]
          ,[NumeroDeCuenta]
          ,[Nombre]
          ,[PuestoTrabajo]
          ,[Matricula]
          ,[Tarifa]
          ,[CodigoCentro]
          ,[NumeroAfiliacionSeguridadSocialTrabajador]
          ,[Antiguedad]
          ,[NifNie]
          ,[NombreEmpresa]
          ,[Ciudad]
          ,[Provincia]
          ,[NumeroAfiliacionSeguridadSocialEmpresa]
          ,[CodigoIdentificacionFiscal]
          ,[Centro]
          ,[Version]
          ,[Empresa_Id]
          ,[EmpresaLaboral_Id]
          ,[Trabajador_Id]
          ,[DiasCotizados]
          ,[DiasDevengados]
          ,[DomicilioTrabajador]
          ,[CodigoPostalTrabajador]
          ,[LocalidadTrabajador]
          ,[ProvinciaTrabajador]
          ,[Categoria]
          ,[DatosCalculoNomina_Id]
          ,[BCC]
          ,[BCP]
          ,[IRPF]
          ,[EsTrabajadorDirectivo]
          ,[EsTrabajadorFormacion]
          ,[EsTrabajadorClero]
          ,[TieneIncapacidadTemporal]
          ,[TieneHorasFormacion]
          ,[ImporteMensualCC]
          ,[ImportePagasDistribuidas]
          ,[ImporteProrrata]
          ,[BCCERE]
          ,[ImporteCotizadoBaseMinima]
          ,'Nomina'
      FROM [dbo].[Nominas_Temp]");

            
            Sql("SET IDENTITY_INSERT [dbo].[Sueldoes] OFF ");

            // Foreign keys are added only after the rows are back, because SQL Server checks
            // existing rows when a constraint is created and child values pointing at missing Ids
            // would make it fail.
            AddForeignKey("dbo.Conceptoes", "ReciboPagaExtra_Id", "dbo.Sueldoes", "Id");
            // This key references the same table, so one Sueldoes row can point to another.
            AddForeignKey("dbo.Sueldoes", "Nomina_Id", "dbo.Sueldoes", "Id");
            AddForeignKey("dbo.Conceptoes", "Nomina_Id1", "dbo.Sueldoes", "Id");
            // Only this link cascades: deleting a Sueldoes row also deletes the Conceptoes rows
            // that reach it through Sueldo_Id, while the other links block such a delete.
            AddForeignKey("dbo.Conceptoes", "Sueldo_Id", "dbo.Sueldoes", "Id", cascadeDelete: true);
            AddForeignKey("dbo.Conceptoes", "Nomina_Id", "dbo.Sueldoes", "Id");
            AddForeignKey("dbo.Tramoes", "Nomina_Id", "dbo.Sueldoes", "Id");

            // The scratch table is dropped last, once every row has been copied back.
            DropTable("Nominas_Temp");
        }
        
        public override void Down()
        {
            // Conceptoes.Nomina_Id and Tramoes.Nomina_Id keep their constraints, which follow the
            // table through the rename at the end.
            DropForeignKey("dbo.Conceptoes", "Sueldo_Id", "dbo.Sueldoes");
            DropForeignKey("dbo.Sueldoes", "Nomina_Id", "dbo.Sueldoes");
            DropForeignKey("dbo.Conceptoes", "ReciboPagaExtra_Id", "dbo.Sueldoes");
            DropForeignKey("dbo.Conceptoes", "Nomina_Id1", "dbo.Sueldoes");
            DropIndex("dbo.Conceptoes", new[] { "Nomina_Id1" });
            DropIndex("dbo.Conceptoes", new[] { "ReciboPagaExtra_Id" });
            DropIndex("dbo.Conceptoes", new[] { "Sueldo_Id" });
            DropIndex("dbo.Sueldoes", new[] { "Nomina_Id" });
            // Turning columns back to NOT NULL fails if any row holds NULL, such as a Conceptoes
            // row with no Nomina_Id1 or a Sueldoes row that left one of these columns empty.
            AlterColumn("dbo.Conceptoes", "Nomina_Id1", c => c.Int(nullable: false));
            
            AlterColumn("dbo.Sueldoes", "TieneHorasFormacion", c => c.Boolean(nullable: false));
            AlterColumn("dbo.Sueldoes", "TieneIncapacidadTemporal", c => c.Boolean(nullable: false));
            AlterColumn("dbo.Sueldoes", "EsTrabajadorClero", c => c.Boolean(nullable: false));
            AlterColumn("dbo.Sueldoes", "EsTrabajadorFormacion", c => c.Boolean(nullable: false));
            AlterColumn("dbo.Sueldoes", "EsTrabajadorDirectivo", c => c.Boolean(nullable: false));
            AlterColumn("dbo.Sueldoes", "TipoLiquidacion", c => c.Int(nullable: false));
            AlterColumn("dbo.Sueldoes", "ImporteCotizadoBaseMinima", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "BCCERE", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "ImporteProrrata", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "ImportePagasDistribuidas", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "ImporteMensualCC", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "IRPF", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "BCP", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "BCC", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "DiasDevengados", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "DiasCotizados", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.Sueldoes", "FechaEntrega", c => c.DateTime(nullable: false));
            // These columns are dropped only after their indexes and foreign keys above, because
            // SQL Server refuses to drop a column that an index or constraint still uses.
            DropColumn("dbo.Conceptoes", "ReciboPagaExtra_Id");
            DropColumn("dbo.Sueldoes", "Nomina_Id");
            DropColumn("dbo.Sueldoes", "Discriminator");
            
            // The rename runs before the rename of Sueldo_Id below, which reuses the name
            // Nomina_Id1.
            RenameColumn(table: "dbo.Conceptoes", name: "Nomina_Id1", newName: "Nomina_Id2");
            
            RenameColumn(table: "dbo.Conceptoes", name: "Sueldo_Id", newName: "Nomina_Id1");
            // Indexes are rebuilt after both renames so each one is created on its final column
            // name.
            CreateIndex("dbo.Conceptoes", "Nomina_Id2");
            CreateIndex("dbo.Conceptoes", "Nomina_Id1");
            AddForeignKey("dbo.Conceptoes", "Nomina_Id1", "dbo.Nominas", "Id", cascadeDelete: true);
            
            // The table gets its old name back last, after all the steps that address it as
            // dbo.Sueldoes.
            RenameTable(name: "dbo.Sueldoes", newName: "Nominas");


        }
    }
}
