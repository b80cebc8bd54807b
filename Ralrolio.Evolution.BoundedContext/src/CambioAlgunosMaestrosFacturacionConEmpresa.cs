namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class CambioAlgunosMaestrosFacturacionConEmpresa : DbMigration, IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(CambioAlgunosMaestrosFacturacionConEmpresa));
        
        string IMigrationMetadata.Id
        {
            get { return "201603041238587_CambioAlgunosMaestrosFacturacionConEmpresa"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.CategoriaFicheroAdjuntoes", "UsuarioModificacion", c => c.String());
            AddColumn("dbo.CategoriaFicheroAdjuntoes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.TipoNotas", "Empresa_Id", c => c.Int());
            AddColumn("dbo.TipoContactoes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.ActividadClientes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.CadenaClientes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.ClasificadorLibreClientes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.Departamentoes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.FormaPagoTerceroes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.GrupoClientes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.PeriodoFacturacions", "Empresa_Id", c => c.Int());
            AddColumn("dbo.RutaClientes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.SubgrupoClientes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.ZonaClientes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.TipoClientes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.TipoProveedors", "Empresa_Id", c => c.Int());
            AddColumn("dbo.UnidadDeMedidas", "Empresa_Id", c => c.Int());
            AddColumn("dbo.ClaseArticuloes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.TipoArticuloes", "Empresa_Id", c => c.Int());
            AddColumn("dbo.CaracteristicaArticuloes", "Empresa_Id", c => c.Int());
            CreateIndex("dbo.CategoriaFicheroAdjuntoes", "Empresa_Id");
            CreateIndex("dbo.TipoNotas", "Empresa_Id");
            CreateIndex("dbo.TipoContactoes", "Empresa_Id");
            CreateIndex("dbo.ActividadClientes", "Empresa_Id");
            CreateIndex("dbo.CadenaClientes", "Empresa_Id");
            CreateIndex("dbo.ClasificadorLibreClientes", "Empresa_Id");
            CreateIndex("dbo.Departamentoes", "Empresa_Id");
            CreateIndex("dbo.FormaPagoTerceroes", "Empresa_Id");
            CreateIndex("dbo.GrupoClientes", "Empresa_Id");
            CreateIndex("dbo.PeriodoFacturacions", "Empresa_Id");
            CreateIndex("dbo.RutaClientes", "Empresa_Id");
            CreateIndex("dbo.SubgrupoClientes", "Empresa_Id");
            CreateIndex("dbo.ZonaClientes", "Empresa_Id");
            CreateIndex("dbo.TipoClientes", "Empresa_Id");
            CreateIndex("dbo.TipoProveedors", "Empresa_Id");
            CreateIndex("dbo.UnidadDeMedidas", "Empresa_Id");
            CreateIndex("dbo.ClaseArticuloes", "Empresa_Id");
            CreateIndex("dbo.TipoArticuloes", "Empresa_Id");
            CreateIndex("dbo.CaracteristicaArticuloes", "Empresa_Id");
            AddForeignKey("dbo.CategoriaFicheroAdjuntoes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.TipoNotas", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.TipoContactoes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.ActividadClientes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.CadenaClientes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.ClasificadorLibreClientes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.Departamentoes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.FormaPagoTerceroes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.GrupoClientes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.PeriodoFacturacions", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.RutaClientes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.SubgrupoClientes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.ZonaClientes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.TipoClientes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.TipoProveedors", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.UnidadDeMedidas", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.ClaseArticuloes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.TipoArticuloes", "Empresa_Id", "dbo.Empresas", "Id");
            AddForeignKey("dbo.CaracteristicaArticuloes", "Empresa_Id", "dbo.Empresas", "Id");
            Sql("UPDATE dbo.CategoriaFicheroAdjuntoes SET [UsuarioModificacion] = [UsuarioModificacíon]");
            DropColumn("dbo.CategoriaFicheroAdjuntoes", "UsuarioModificacíon");
        }
        
        public override void Down()
        {
            AddColumn("dbo.CategoriaFicheroAdjuntoes", "UsuarioModificacíon", c => c.String());
            DropForeignKey("dbo.CaracteristicaArticuloes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.TipoArticuloes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.ClaseArticuloes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.UnidadDeMedidas", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.TipoProveedors", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.TipoClientes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.ZonaClientes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.SubgrupoClientes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.RutaClientes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.PeriodoFacturacions", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.GrupoClientes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.FormaPagoTerceroes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.Departamentoes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.ClasificadorLibreClientes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.CadenaClientes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.ActividadClientes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.TipoContactoes", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.TipoNotas", "Empresa_Id", "dbo.Empresas");
            DropForeignKey("dbo.CategoriaFicheroAdjuntoes", "Empresa_Id", "dbo.Empresas");
            DropIndex("dbo.CaracteristicaArticuloes", new[] { "Empresa_Id" });
            DropIndex("dbo.TipoArticuloes", new[] { "Empresa_Id" });
            DropIndex("dbo.ClaseArticuloes", new[] { "Empresa_Id" });
            DropIndex("dbo.UnidadDeMedidas", new[] { "Empresa_Id" });
            DropIndex("dbo.TipoProveedors", new[] { "Empresa_Id" });
            DropIndex("dbo.TipoClientes", new[] { "Empresa_Id" });
            DropIndex("dbo.ZonaClientes", new[] { "Empresa_Id" });
            DropIndex("dbo.SubgrupoClientes", new[] { "Empresa_Id" });
            DropIndex("dbo.RutaClientes", new[] { "Empresa_Id" });
            DropIndex("dbo.PeriodoFacturacions", new[] { "Empresa_Id" });
            DropIndex("dbo.GrupoClientes", new[] { "Empresa_Id" });
            DropIndex("dbo.FormaPagoTerceroes", new[] { "Empresa_Id" });
            DropIndex("dbo.Departamentoes", new[] { "Empresa_Id" });
            DropIndex("dbo.ClasificadorLibreClientes", new[] { "Empresa_Id" });
            DropIndex("dbo.CadenaClientes", new[] { "Empresa_Id" });
            DropIndex("dbo.ActividadClientes", new[] { "Empresa_Id" });
            DropIndex("dbo.TipoContactoes", new[] { "Empresa_Id" });
            DropIndex("dbo.TipoNotas", new[] { "Empresa_Id" });
            DropIndex("dbo.CategoriaFicheroAdjuntoes", new[] { "Empresa_Id" });
            DropColumn("dbo.CaracteristicaArticuloes", "Empresa_Id");
            DropColumn("dbo.TipoArticuloes", "Empresa_Id");
            DropColumn("dbo.ClaseArticuloes", "Empresa_Id");
            DropColumn("dbo.UnidadDeMedidas", "Empresa_Id");
            DropColumn("dbo.TipoProveedors", "Empresa_Id");
            DropColumn("dbo.TipoClientes", "Empresa_Id");
            DropColumn("dbo.ZonaClientes", "Empresa_Id");
            DropColumn("dbo.SubgrupoClientes", "Empresa_Id");
            DropColumn("dbo.RutaClientes", "Empresa_Id");
            DropColumn("dbo.PeriodoFacturacions", "Empresa_Id");
            DropColumn("dbo.GrupoClientes", "Empresa_Id");
            DropColumn("dbo.FormaPagoTerceroes", "Empresa_Id");
            DropColumn("dbo.Departamentoes", "Empresa_Id");
            DropColumn("dbo.ClasificadorLibreClientes", "Empresa_Id");
            DropColumn("dbo.CadenaClientes", "Empresa_Id");
            DropColumn("dbo.ActividadClientes", "Empresa_Id");
            DropColumn("dbo.TipoContactoes", "Empresa_Id");
            DropColumn("dbo.TipoNotas", "Empresa_Id");
            DropColumn("dbo.CategoriaFicheroAdjuntoes", "Empresa_Id");
            DropColumn("dbo.CategoriaFicheroAdjuntoes", "UsuarioModificacion");
        }
    }
}
