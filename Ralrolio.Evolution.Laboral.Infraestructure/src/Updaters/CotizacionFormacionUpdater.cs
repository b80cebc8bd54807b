/*
 * Refreshes CotizacionFormacion master data in two steps: ModificarPorcentaje first corrects one
 * stored rate and saves it, and then the CsvUpdater base update runs. The overrides here configure
 * that base step. CustomMappings turns the CSV "Regimen_Id" column into a Regimen looked up in the
 * same context, and Identifier gives Ejercicio as the identifying expression. The
 * cotizacionFormacionSet field is only assigned inside ModificarPorcentaje, so it stays null until
 * Update has run.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using EntityFramework.Utilities.Seeder;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class CotizacionFormacionUpdater : CsvUpdater<CotizacionFormacion>
    {
        /// <summary>
        /// Cached DbSet, reassigned on every ModificarPorcentaje call from the context passed to
        /// Update.
        /// </summary>
        private DbSet<CotizacionFormacion> cotizacionFormacionSet;

        #region Implementation of IUpdater
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2025, 12, 18, 12, 0, 0); }
        }

        public override void Update<TContext>(TContext context)
        {
            PublisherInicioViewMessage.Send("Actualizando la cotización de formación ...");
            // The correction is saved before base.Update is entered, so it stays committed even if
            // the later CSV step throws.
            ModificarPorcentaje(context);
            base.Update(context);
        }

        public override CsvColumnMapping<CotizacionFormacion>[] CustomMappings<TContext>(TContext context)
        {
            // AssignRegimen sets Regimen on the instance it receives, so the mapped row object
            // itself carries the looked-up Regimen.
            return new CsvColumnMapping<CotizacionFormacion>[] { new CsvColumnMapping<CotizacionFormacion>("Regimen_Id", (cotizacionFormacion, o) => cotizacionFormacion = AssignRegimen(cotizacionFormacion, o, context)) };
        }

        private CotizacionFormacion AssignRegimen<TContext>(CotizacionFormacion cotizacionFormacion, object o, TContext context) where TContext : DbContext
        {
            // The raw value is matched as text, so "13" matches but " 13" or "13.0" fall through
            // to no case. Codes 13 to 16 also require a matching GrupoCotizacion on the Mar
            // regime. Any other code leaves Regimen unchanged. A lookup that finds nothing sets
            // Regimen to null through FirstOrDefault.
            switch (o.ToString())
            {
                //General  0
                case "1":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.General);
                    break;
                //Regimen especial agrario  3
                case "2":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Artistas);
                    break;
                //Régimen especial de Trabajadores por Cuenta Ajena del Mar 4
                case "3":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Taurinos);
                    break;
                //Especial Carbón 5
                case "9":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.EmpleadosHogar);
                    break;
                //Hogar         1
                case "11":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Agrario);
                    break;
                //Autonomos     2   0 - No hay cambios en el grupo de cotizacion
                case "13":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoI);
                    break;
                //Autonomos     2   1 - Autonomos   Grupo 1
                case "14":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA);
                    break;
                //Autonomos     2   2 - Autonomos   Grupo 2
                case "15":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB);
                    break;
                //Autonomos     2   31 - Autonomos  Grupo 3
                case "16":
                    cotizacionFormacion.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII);
                    break;
            }
            return cotizacionFormacion;
        }

        protected override Expression<Func<CotizacionFormacion, object>> Identifier
        {
            get { return x => x.Ejercicio; }
        }

        /// <summary>
        /// Touches at most one row, the first Agrario row for ejercicio 2025. If none exists,
        /// haycambios stays false and SaveChanges is skipped.
        /// </summary>
        private void ModificarPorcentaje<TContext>(TContext context) where TContext : DbContext
        {
            bool haycambios = false;

            cotizacionFormacionSet = context.Set<CotizacionFormacion>();

            //el porcentaje de AT/EP del ejercicio 2025 debe ser de 0,399%
            var cotizacionFormacionAt = cotizacionFormacionSet.Where(x => x.Regimen.Value == RegimenEnum.Agrario && x.Ejercicio == 2025).FirstOrDefault();

            if (cotizacionFormacionAt != null)
            {
                cotizacionFormacionAt.AccidenteTrabajoEnfermedadesProfesionalesITEmpresa = 0.399M;
                haycambios = true;
            }

            
            if (haycambios)
                context.SaveChanges();
        }
        #endregion
    }
}
