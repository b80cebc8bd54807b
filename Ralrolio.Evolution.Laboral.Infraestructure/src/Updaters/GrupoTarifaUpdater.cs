/*
 * Loads GrupoTarifa rows from CSV through the CsvUpdater base and adds one custom column mapping.
 * That mapping turns a numeric regime code into a Regimen entity fetched from the context.
 * CustomMappings supplies the mapping, AssignGrupoTarifaRegimen resolves the code, and Identifier
 * gives the key expression.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class GrupoTarifaUpdater :
        CsvUpdater<GrupoTarifa>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 21, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            base.Update(context);
        }

        /// <summary>
        /// The lambda captures the context, so each Regimen_Id cell is resolved against the same
        /// context that the update runs on.
        /// </summary>
        public override CsvColumnMapping<GrupoTarifa>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<GrupoTarifa>[]
            {
                new CsvColumnMapping<GrupoTarifa>("Regimen_Id", (ref GrupoTarifa grupoTarifa, object o) =>
                {
                    // The entity is passed by ref and the result is written back, so the caller's
                    // variable holds the updated row.
                    grupoTarifa = AssignGrupoTarifaRegimen(ref grupoTarifa, o, context);
                })
            };
        }

        static GrupoTarifa AssignGrupoTarifaRegimen<TContext>(ref GrupoTarifa grupoTarifa, object o, 
            TContext context) where TContext : DbContext
        {
            // Codes other than 1, 2, 3, 9, 11 and 13 match no case and leave Regimen as it was. A
            // listed code with no matching Regimen row sets it to null through FirstOrDefault.
            switch (o.ToString())
            {
                case "1":                    
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.General);
                    break;
                case "2":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Artistas);
                    break;
                case "3":       
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Taurinos);
                    break;
                case "9":  
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.EmpleadosHogar);
                    break;
                case "11":                    
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Agrario);
                    break;
                case "13":
                    // Code 13 also filters on GrupoCotizacion GrupoI, so only the Mar regime of
                    // that group is taken.
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoI);
                    break;
            }
            return grupoTarifa;
        }

        protected override System.Linq.Expressions.Expression<Func<GrupoTarifa, object>> Identifier
        {
            get
            {
                // The key is the year alone, so CSV rows with the same Anyo share one key.
                return x => x.Anyo;
            }
        }
    }
}
