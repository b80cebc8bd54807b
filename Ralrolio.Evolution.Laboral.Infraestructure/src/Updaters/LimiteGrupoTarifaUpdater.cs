/*
 * Loads LimiteGrupoTarifa rows from CSV through CsvUpdater with two custom mappings. One mapping
 * resolves a regime code into a Regimen entity. The other splits a combined group-and-month value
 * and looks up the GrupoTarifa of the same year. Both lookups query the context passed to
 * CustomMappings. GrupoTarifa rows have to exist in that context for the second lookup to find
 * anything. The row's Anyo has to be set before the combined column is handled, since the query
 * filters on it.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;


namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class LimiteGrupoTarifaUpdater :
        CsvUpdater<LimiteGrupoTarifa>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 14, 0, 0);

        public override void Update<TContext>(TContext context)
        {
            base.Update(context);
        }

        /// <summary>
        /// Both lambdas set properties on the entity instance they receive, and the Assign methods
        /// modify and return that same instance.
        /// </summary>
        public override CsvColumnMapping<LimiteGrupoTarifa>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<LimiteGrupoTarifa>[]
            {
                // Mapeo de Regimen (1,2,3,9,11,13)
                new CsvColumnMapping<LimiteGrupoTarifa>("Regimen_Id",
                    (limite, o) =>
                    {
                        limite = AssignRegimen(limite, o, context);
                    }),
                // Mapeo combinado de GrupoTarifaId y MesInicioAplicacion
                // Formato: "GrupoTarifaId_MesInicioAplicacion" (ej: 1_3 = tarifa 1 con mes 3)
                new CsvColumnMapping<LimiteGrupoTarifa>("GrupoTarifaId_MesInicioAplicacion",
                    (limite, o) =>
                    {
                        limite = AssignGrupoTarifa(limite, o, context);
                    })
            };
        }

        /// <summary>
        /// Copies the cell's text into Descripcion unchanged, with no lookup in the context.
        /// </summary>
        LimiteGrupoTarifa AssignDescripcion<TContext>(LimiteGrupoTarifa limite, object o, 
            TContext context) where TContext : DbContext
        {
            string descripcion = o.ToString();
            limite.Descripcion = descripcion;
            return limite;
        }

        /// <summary>
        /// Uses the same code table as the GrupoTarifa loader. Codes 1, 2, 3, 9 and 11 map to one
        /// regime each, and 13 maps to Mar restricted to GrupoCotizacion GrupoI. Any other code
        /// leaves Regimen untouched, and a listed code with no matching row yields null.
        /// </summary>
        LimiteGrupoTarifa AssignRegimen<TContext>(LimiteGrupoTarifa limite, object o, 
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

        LimiteGrupoTarifa AssignGrupoTarifa<TContext>(LimiteGrupoTarifa limite, object o,
            TContext context) where TContext : DbContext
        {
            // El formato es: "GrupoTarifaId_MesInicioAplicacion" (ej: 1_3)
            // Primera parte: GrupoTarifaId normal (1,2,3,9,11,13)
            // Segunda parte: MesInicioAplicacion
            string[] partes = o.ToString().Split('_');
            // A value without '_' gives a one-element array, so partes[1] throws
            // IndexOutOfRangeException. A non-numeric month makes Convert.ToInt32 throw
            // FormatException.
            string grupoTarifaIdStr = partes[0];
            int mesInicioAplicacion = Convert.ToInt32(partes[1]);

            // Example: "11_7" gives grupoTarifaIdStr "11" and month 7, so the row gets the
            // GrupoTarifa whose Anyo equals its own, whose regime is Agrario and whose
            // MesInicioAplicacion is 7. If none exists, it is set to null. A prefix outside the
            // six codes leaves GrupoTarifa unchanged.
            switch (grupoTarifaIdStr)
            {
                case "1":
                    // The regime here comes from the code in the combined column, not from the
                    // Regimen already assigned by the other mapping, so the two columns are
                    // resolved independently.
                    limite.GrupoTarifa = context.Set<GrupoTarifa>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Value == RegimenEnum.General 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "2":
                    limite.GrupoTarifa = context.Set<GrupoTarifa>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Value == RegimenEnum.Artistas 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "3":
                    limite.GrupoTarifa = context.Set<GrupoTarifa>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Value == RegimenEnum.Taurinos 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "9":
                    limite.GrupoTarifa = context.Set<GrupoTarifa>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Value == RegimenEnum.EmpleadosHogar 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "11":
                    limite.GrupoTarifa = context.Set<GrupoTarifa>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Value == RegimenEnum.Agrario 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                // Unlike the regime mapping, code 13 here filters only on Mar with no
                // GrupoCotizacion condition, so any Mar tariff group of that year and month can
                // match.
                case "13":
                    limite.GrupoTarifa = context.Set<GrupoTarifa>()
                        .FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Value == RegimenEnum.Mar 
                            && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
            }
            return limite;
        }

        /// <summary>
        /// Existing rows are matched by year and contribution group: a year holds one row per group.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<LimiteGrupoTarifa, object>> Identifier
        {
            get
            {
                return x => new { x.Anyo, x.GrupoCotizacion };
            }
        }
    }
}
