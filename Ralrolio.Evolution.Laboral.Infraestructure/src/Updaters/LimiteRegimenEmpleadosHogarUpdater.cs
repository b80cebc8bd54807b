/*
 * Loads LimiteRegimenEmpleadosHogar rows from CSV through CsvUpdater with two custom mappings. The
 * first turns a regime code into a Regimen entity, and the second uses a combined group-and-month
 * value to pick a GrupoTarifaRegimenEmpleadosHogar row. The tariff lookup matches on the row's own
 * Anyo and on the Id of the Regimen already set on it, so both have to be assigned before the
 * combined column is processed. The group code in that column only decides whether a lookup
 * happens, because the query is identical for every listed code.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class LimiteRegimenEmpleadosHogarUpdater :
        CsvUpdater<LimiteRegimenEmpleadosHogar>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 16, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            base.Update(context);
        }

        public override CsvColumnMapping<LimiteRegimenEmpleadosHogar>[] CustomMappings<TContext>(TContext context)
        {
            // Both lambdas capture the context, so all lookups during one load run against the
            // same context.
            return new CsvColumnMapping<LimiteRegimenEmpleadosHogar>[]
            {
                // Mapeo de Regimen (1,2,3,9,11,13)
                new CsvColumnMapping<LimiteRegimenEmpleadosHogar>("Regimen_Id",
                    (limite, o) =>
                    {
                        limite = AssignRegimen(limite, o, context);
                    }),
                // Mapeo combinado de GrupoTarifaId y MesInicioAplicacion
                // Formato: "GrupoTarifaId_MesInicioAplicacion" (ej: 1_3 = tarifa 1 con mes 3)
                new CsvColumnMapping<LimiteRegimenEmpleadosHogar>("GrupoTarifaId_MesInicioAplicacion",
                    (limite, o) =>
                    {
                        limite = AssignGrupoTarifa(limite, o, context);
                    })
            };
        }

        /// <summary>
        /// Codes 1, 2, 3, 9 and 11 each map to one regime, and 13 maps to Mar limited to
        /// GrupoCotizacion GrupoI. Other codes leave Regimen as it was, and a listed code with no
        /// matching row sets it to null.
        /// </summary>
        LimiteRegimenEmpleadosHogar AssignRegimen<TContext>(LimiteRegimenEmpleadosHogar limite, object o, 
            TContext context) where TContext : DbContext
        {
            switch (o.ToString())
            {
                case "1":
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.General);
                    break;
                case "2":
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Artistas);
                    break;
                case "3":
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Taurinos);
                    break;
                case "9":
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.EmpleadosHogar);
                    break;
                case "11":                    
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Agrario);
                    break;
                case "13":
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoI);
                    break;
            }
            return limite;
        }

        LimiteRegimenEmpleadosHogar AssignGrupoTarifa<TContext>(LimiteRegimenEmpleadosHogar limite, object o,
            TContext context) where TContext : DbContext
        {
            // El formato es: "GrupoTarifaId_MesInicioAplicacion" (ej: 1_3)
            // Primera parte: GrupoTarifaId normal (1,2,3,9,11,13)
            // Segunda parte: MesInicioAplicacion
            string[] partes = o.ToString().Split('_');
            // A value without '_' makes partes[1] throw IndexOutOfRangeException. A non-numeric
            // month makes Convert.ToInt32 throw FormatException.
            string grupoTarifaIdStr = partes[0];
            int mesInicioAplicacion = Convert.ToInt32(partes[1]);

            // Example: with Anyo set, Regimen set to the entity with Id 5, and the value "9_1",
            // the lookup takes the tariff group with that Anyo, Regimen.Id 5 and
            // MesInicioAplicacion 1. With no such row, GrupoTarifa becomes null. A prefix outside
            // the six codes leaves GrupoTarifa unchanged.
            switch (grupoTarifaIdStr)
            {
                case "1":
                    // The query reads limite.Regimen.Id, so the Regimen_Id mapping must already
                    // have put a non-null Regimen on this row.
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenEmpleadosHogar>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "2":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenEmpleadosHogar>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "3":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenEmpleadosHogar>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "9":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenEmpleadosHogar>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "11":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenEmpleadosHogar>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "13":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenEmpleadosHogar>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
            }
            return limite;
        }

        protected override System.Linq.Expressions.Expression<Func<LimiteRegimenEmpleadosHogar, object>> Identifier
        {
            get
            {
                // The key is the year alone, so all rows of one Anyo share a key regardless of
                // regime or month.
                return x => x.Anyo;
            }
        }
    }
}
