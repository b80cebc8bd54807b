/*
 * Loads GrupoTarifaRegimenEmpleadosHogar rows from CSV through the CsvUpdater base. Its one custom
 * mapping turns the Regimen_Id cell text into a Regimen entity fetched from the same context.
 * Update defers entirely to the base class. This class adds only that mapping and the Anyo
 * identifier expression.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class GrupoTarifaRegimenEmpleadosHogarUpdater : CsvUpdater<GrupoTarifaRegimenEmpleadosHogar>
    {
        /// <summary>
        /// Fixed timestamp exposed for this updater; it is not read anywhere in this class.
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 14, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            base.Update(context);
        }

        /// <summary>
        /// The lambda captures context, so every row's Regimen lookup runs against the context
        /// passed to Update. Reassigning item is harmless: AssignGrupoTarifaRegimen mutates its
        /// argument and returns that same instance.
        /// </summary>
        public override CsvColumnMapping<GrupoTarifaRegimenEmpleadosHogar>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<GrupoTarifaRegimenEmpleadosHogar>[]
            {
                new CsvColumnMapping<GrupoTarifaRegimenEmpleadosHogar>("Regimen_Id", (ref GrupoTarifaRegimenEmpleadosHogar item, object o) => item=AssignGrupoTarifaRegimen(ref item, o, context))
            };
        }

        /// <summary>
        /// Matches the exact cell text, so "01" or " 1" falls to default and leaves Regimen
        /// unchanged. Each case looks up the Regimen whose Value cast to int equals the enum's int;
        /// FirstOrDefault yields null when no such row exists. The CSV codes are not positions in
        /// the enum: for example, cell "9" selects RegimenEnum.EmpleadosHogar and "13" selects
        /// RegimenEnum.Mar.
        /// </summary>
        private static GrupoTarifaRegimenEmpleadosHogar AssignGrupoTarifaRegimen<TContext>(ref GrupoTarifaRegimenEmpleadosHogar grupoTarifa, object o, TContext context) where TContext : DbContext
        {
            switch (o.ToString())
            {
                case "1":
                    grupoTarifa.Regimen = context.Set<Domain.Entities.Maestros.Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.General);
                    break;
                case "2":
                    grupoTarifa.Regimen = context.Set<Domain.Entities.Maestros.Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Artistas);
                    break;
                case "9":
                    grupoTarifa.Regimen = context.Set<Domain.Entities.Maestros.Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.EmpleadosHogar);
                    break;
                case "3":
                    grupoTarifa.Regimen = context.Set<Domain.Entities.Maestros.Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Taurinos);
                    break;
                case "11":
                    grupoTarifa.Regimen = context.Set<Domain.Entities.Maestros.Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Agrario);
                    break;
                case "13":
                    grupoTarifa.Regimen = context.Set<Domain.Entities.Maestros.Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Mar);
                    break;
                default:
                    break;
            }

            return grupoTarifa;
        }

        /// <summary>
        /// Anyo is handed to the base class as the identifying property for these entities.
        /// </summary>
        protected override Expression<Func<GrupoTarifaRegimenEmpleadosHogar, object>> Identifier => x => x.Anyo;
    }
}
