using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
	[GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
	public sealed class AddCamposPrestamoEmbargo : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(AddCamposPrestamoEmbargo));

		string IMigrationMetadata.Id
		{
			get
			{
				return "201702101318047_AddCamposPrestamoEmbargo";
			}
		}

		string IMigrationMetadata.Source
		{
			get
			{
				return null;
			}
		}

		string IMigrationMetadata.Target
		{
			get
			{
				return this.Resources.GetString("Target");
			}
		}

		public AddCamposPrestamoEmbargo()
		{
		}

		public override void Up()
		{
			DropForeignKey("dbo.DeudaBases", "ConceptoNomina_Id", "dbo.ConceptoSalarials");
			DropForeignKey("dbo.DeudaBases", "ConceptoPagaExtra_Id", "dbo.ConceptoSalarials");
			DropIndex("dbo.DeudaBases", new[] { "ConceptoNomina_Id" });
			DropIndex("dbo.DeudaBases", new[] { "ConceptoPagaExtra_Id" });
			CreateTable(
				"dbo.RalrolioUserConfigurations",
				c => new
				{
					Id = c.Int(nullable: false, identity: true),
					UsuarioId = c.Int(nullable: false),
					Opcion1 = c.Boolean(nullable: false),
					Opcion2 = c.Boolean(nullable: false),
					Opcion3 = c.Boolean(nullable: false),
					Opcion4 = c.Boolean(nullable: false),
					Opcion5 = c.Boolean(nullable: false),
					Opcion6 = c.Boolean(nullable: false),
					Valor = c.Int(nullable: false),
				})
				.PrimaryKey(t => t.Id);

			CreateTable(
				"dbo.HistoricoUpdaters",
				c => new
				{
					Id = c.Int(nullable: false, identity: true),
					Version = c.String(),
					Nombre = c.String(),
					Descripcion = c.String(),
					Estado = c.Int(nullable: false),
				})
				.PrimaryKey(t => t.Id);

			AddColumn("dbo.DeudaBases", "DescontarNomina", c => c.Boolean());
			AddColumn("dbo.DeudaBases", "DescontarPagaExtra", c => c.Boolean());
			DropColumn("dbo.DeudaBases", "ConceptoNomina_Id");
			DropColumn("dbo.DeudaBases", "ConceptoPagaExtra_Id");
		}

		public override void Down()
		{
			AddColumn("dbo.DeudaBases", "ConceptoPagaExtra_Id", c => c.Int());
			AddColumn("dbo.DeudaBases", "ConceptoNomina_Id", c => c.Int());
			DropColumn("dbo.DeudaBases", "DescontarPagaExtra");
			DropColumn("dbo.DeudaBases", "DescontarNomina");
			DropTable("dbo.HistoricoUpdaters");
			DropTable("dbo.RalrolioUserConfigurations");
			CreateIndex("dbo.DeudaBases", "ConceptoPagaExtra_Id");
			CreateIndex("dbo.DeudaBases", "ConceptoNomina_Id");
			AddForeignKey("dbo.DeudaBases", "ConceptoPagaExtra_Id", "dbo.ConceptoSalarials", "Id");
			AddForeignKey("dbo.DeudaBases", "ConceptoNomina_Id", "dbo.ConceptoSalarials", "Id");
		}
	}
}
