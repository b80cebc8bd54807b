/*
 * Maps four CSV columns of a LimiteGrupoRegimenMar seed row onto the entity. The description text
 * gets its accents repaired. The regime, tariff group and maritime zone columns become references
 * found by querying the DbContext. These lookups form a chain: the regime found from Regimen_Id is
 * used to find the tariff group, and that group is used to find the zone link. Each step reads
 * what the previous mapping stored on the same instance.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using EntityFramework.Utilities.Seeder;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Seeds LimiteGrupoRegimenMar rows from CSV, resolving regime, tariff group and maritime zone
    /// columns into references to records that must already exist.
    /// </summary>
    class LimiteGrupoRegimenMarPopulater : CsvPopulater<LimiteGrupoRegimenMar>
    {
        /// <summary>
        /// Adds no steps beyond the base implementation.
        /// </summary>
        public override void PopulateWithAssociateObject<TContext>(TContext context)
        {
            base.PopulateWithAssociateObject(context);
        }

        /// <summary>
        /// Each mapping receives the entity being built and the raw cell value, and the context is
        /// captured by the closures and queried per row. The array lists the lookup columns in the
        /// order they depend on one another: Regimen_Id, then MesInicioAplicacion, then
        /// ZonaMaritima.
        /// </summary>
        public override CsvColumnMapping<LimiteGrupoRegimenMar>[] CustomMappings<TContext>(TContext context)
        {

            return new[]
            {
                new CsvColumnMapping<LimiteGrupoRegimenMar>("Descripcion", (limite, o) =>
                {
                    // Reassigning the lambda parameter has no effect outside; the helpers work by
                    // mutating the same instance.
                    limite = AssignDescripcion(limite, o, context);
                }),

                new CsvColumnMapping<LimiteGrupoRegimenMar>("Regimen_Id", (limite, o) =>
                {
                    limite = AssignRegimen(limite, o, context);
                }),

                new CsvColumnMapping<LimiteGrupoRegimenMar>("MesInicioAplicacion", (limite, o) =>
                {
                    limite = AssignGrupoTarifa(limite, o, context);
                }),

                new CsvColumnMapping<LimiteGrupoRegimenMar>("ZonaMaritima", (limite, o) =>
                {
                    limite = AssignZonaGrupo(limite, o, context);
                })
            };
        }

        private LimiteGrupoRegimenMar AssignDescripcion<TContext>(LimiteGrupoRegimenMar limite, object o, TContext context)
            where TContext : DbContext
        {
            var description = o.ToString()
                .Replace("Tecnicos", "Técnicos")
                .Replace("anos", "años")
                .Replace("T\uFFFDcnicos", "Técnicos")
                .Replace("a\uFFFDos", "años");

            limite.Descripcion = description;

            return limite;
        }

        private LimiteGrupoRegimenMar AssignZonaGrupo<TContext>(LimiteGrupoRegimenMar limite, object o, TContext context)
            where TContext : DbContext
        {
            // Matching is exact string equality with Codigo.ToString(), with no trimming or
            // numeric parsing of the cell.
            var zonaMaritima = o.ToString();
            // Depends on GrupoTarifa set by the MesInicioAplicacion mapping; a null GrupoTarifa
            // throws here, and a missing zone code leaves the link null.
            limite.ZonaGrupoRegimenMar = context.Set<ZonaGrupoRegimenMar>().FirstOrDefault(x => x.GrupoTarifa.Id == limite.GrupoTarifa.Id && x.ZonaMaritima.Codigo.ToString() == zonaMaritima);
            return limite;
        }

        private LimiteGrupoRegimenMar AssignRegimen<TContext>(LimiteGrupoRegimenMar limite, object o, TContext context)
            where TContext : DbContext
        {
            // Translates the CSV regime code to Regimen.Value; codes 13 to 16 share value 2 and
            // differ only by GrupoCotizacion 0 to 3. Any other code leaves Regimen unchanged.
            switch (o.ToString())
            {
                case ("1"):
                    // FirstOrDefault overwrites Regimen with null when no row has this value. With
                    // several matches it takes an unspecified one, since the query has no
                    // ordering.
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.General);
                    break;
                case ("2"):
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Artistas);
                    break;
                case ("3"):
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Taurinos);
                    break;
                case ("9"):
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.EmpleadosHogar);
                    break;
                case ("11"):
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Agrario);
                    break;
                case ("13"):
                    // Each Mar case also filters on GrupoCotizacion through a navigation property,
                    // so a Mar regime row without the matching group is not found and Regimen
                    // becomes null.
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoI);
                    break;
                case ("14"):
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA);
                    break;
                case ("15"):
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB);
                    break;
                case ("16"):
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII);
                    break;
            }

            return limite;
        }

        private LimiteGrupoRegimenMar AssignGrupoTarifa<TContext>(LimiteGrupoRegimenMar limite, object o, TContext context)
            where TContext : DbContext
        {
            // A cell of "7" or "07" gives 7, while an empty or non-numeric cell makes
            // Convert.ToInt32 throw.
            var mesInicioAplicacion = Convert.ToInt32(o.ToString());
            // Reads limite.Regimen, so the Regimen_Id mapping must have run first; if it left
            // Regimen null this line throws.
            limite.GrupoTarifa = context.Set<GrupoTarifaRegimenMar>().FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);
            return limite;
        }
    }
}
