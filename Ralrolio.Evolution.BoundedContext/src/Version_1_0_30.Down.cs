/*
 * Reverses Version_1_0_30 and gives Entity Framework the metadata that identifies the migration
 * and its model snapshot. Down restores the MovimientoAfiliacions.Ficha_Id column, removes every
 * foreign key and index that Up created, and drops the two columns Up added. It then drops the
 * seventeen new tables and recreates the Ficha_Id index. Constraints and indexes go before any
 * table, so the table drops do not depend on one another's order.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Version_1_0_30 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        /// <summary>
        /// Resources embedded under this type's name; only the Target entry is read.
        /// </summary>
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Version_1_0_30));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            // Entity Framework records this id in its migration history to tell whether the
            // migration has run and to order it among the others, so it must stay unique and
            // unchanged once applied.
            get { return "201803261513300_Version_1_0_30"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            // No source model snapshot is given for this migration.
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            // The model snapshot after this migration, read by name from the embedded resources.
            get { return Resources.GetString("Target"); }
        }
        public override void Down()
        {
            // Brings back the column that Up dropped, as nullable because existing rows hold no
            // value for it; its index is recreated only at the end.
            AddColumn("dbo.MovimientoAfiliacions", "Ficha_Id", c => c.Int());
            // Foreign keys go first: AFIs refers to six tables and DatosTrabajadorAFIs to ten, and
            // none of these tables could be dropped while still referenced.
            DropForeignKey("dbo.AFIs", "RazonSocial_Id", "dbo.RZS");
            DropForeignKey("dbo.AFIs", "PeculiaridadesSolicitadas_Id", "dbo.PES");
            DropForeignKey("dbo.AFIs", "IdentificadorEmpresa_Id", "dbo.EMPs");
            DropForeignKey("dbo.AFIs", "FechasControlEmpresa_Id", "dbo.FCEs");
            DropForeignKey("dbo.AFIs", "ExplotacionClaves_Id", "dbo.EXCs");
            DropForeignKey("dbo.AFIs", "DatosTrabajador_Id", "dbo.DatosTrabajadorAFIs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "Trabajador_Id", "dbo.TRAs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "OtrosDatos_Id", "dbo.OTDs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "LocalidadDomicilio_Id", "dbo.LDDs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "FechasControlTrabajadores_Id", "dbo.FCTs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "FechasAltaBaja_Id", "dbo.FABs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "Domicilio_Id", "dbo.DOMs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "DatosSubcontratacionCesion_Id", "dbo.DSCs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "DatosRegimenEspecialAgrario_Id", "dbo.DRAs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "DatosAsociadosMovimiento_Id", "dbo.DAMs");
            DropForeignKey("dbo.DatosTrabajadorAFIs", "ApellidosNombre_Id", "dbo.AYNs");
            // Next come the indexes, one per foreign key column, which Up created alongside the
            // constraints.
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "Trabajador_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "OtrosDatos_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "LocalidadDomicilio_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "FechasControlTrabajadores_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "FechasAltaBaja_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "Domicilio_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "DatosSubcontratacionCesion_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "DatosRegimenEspecialAgrario_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "DatosAsociadosMovimiento_Id" });
            DropIndex("dbo.DatosTrabajadorAFIs", new[] { "ApellidosNombre_Id" });
            // The AFIs.Ficha_Id index is dropped too, although no foreign key sits on that column.
            DropIndex("dbo.AFIs", new[] { "Ficha_Id" });
            DropIndex("dbo.AFIs", new[] { "RazonSocial_Id" });
            DropIndex("dbo.AFIs", new[] { "PeculiaridadesSolicitadas_Id" });
            DropIndex("dbo.AFIs", new[] { "IdentificadorEmpresa_Id" });
            DropIndex("dbo.AFIs", new[] { "FechasControlEmpresa_Id" });
            DropIndex("dbo.AFIs", new[] { "ExplotacionClaves_Id" });
            DropIndex("dbo.AFIs", new[] { "DatosTrabajador_Id" });
            // Removes the two columns Up added to existing tables and discards any data stored in
            // them.
            DropColumn("dbo.DatosAfiliacions", "CoeficienteTiempoParcialInicial");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosActualDescuentoSegSocial");
            DropTable("dbo.RZS");
            DropTable("dbo.PES");
            DropTable("dbo.EMPs");
            DropTable("dbo.FCEs");
            DropTable("dbo.EXCs");
            DropTable("dbo.TRAs");
            DropTable("dbo.OTDs");
            DropTable("dbo.LDDs");
            DropTable("dbo.FCTs");
            DropTable("dbo.FABs");
            DropTable("dbo.DOMs");
            DropTable("dbo.DSCs");
            DropTable("dbo.DRAs");
            DropTable("dbo.DAMs");
            DropTable("dbo.AYNs");
            DropTable("dbo.DatosTrabajadorAFIs");
            DropTable("dbo.AFIs");
            // Recreates the index Up dropped, now that the restored column exists again.
            CreateIndex("dbo.MovimientoAfiliacions", "Ficha_Id");
        }
    }
}
