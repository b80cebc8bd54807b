/*
 * Seeds ZonaGrupoRegimenMar rows from CSV, replacing three columns' default handling with custom
 * mappings that resolve coded text into an enum value and related entities.
 * PopulateWithAssociateObject caches the ZonaMaritima set before delegating to the base populater,
 * and AssignZonaMaritima reads that cache, so it relies on that call having happened first. Each
 * mapping mutates the entity passed in. A code that matches nothing leaves the property untouched,
 * except GrupoTarifa, which is overwritten with whatever the lookup returns.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    using Core.Infraestructure.Data.Populaters;

    internal class ZonaGrupoRegimenMarPopulater : CsvPopulater<ZonaGrupoRegimenMar>
    {
        /// <summary>
        /// Null until PopulateWithAssociateObject runs; AssignZonaMaritima queries it.
        /// </summary>
        public DbSet<ZonaMaritima> ZonasMaritimas { get; set; }

        public override void PopulateWithAssociateObject<TContext>(TContext context)
        {
            ZonasMaritimas = context.Set<ZonaMaritima>();
            // The set is assigned before the base call so it is available to anything the base
            // populate triggers.
            base.PopulateWithAssociateObject(context);
            
        }

        public override CsvColumnMapping<ZonaGrupoRegimenMar>[] CustomMappings<TContext>(TContext context)
        {
            // Assigning to the lambda parameter only rebinds it locally; the row is changed by the
            // Assign methods mutating the passed entity.
            return new CsvColumnMapping<ZonaGrupoRegimenMar>[]
                {
                    new CsvColumnMapping<ZonaGrupoRegimenMar>(
                        "Zona",
                        (zonaGrupo, o) => zonaGrupo = AssignZona(zonaGrupo, o, context)),
                    new CsvColumnMapping<ZonaGrupoRegimenMar>(
                        "ZonaMaritima",
                        (zonaGrupo, o) => zonaGrupo = AssignZonaMaritima(zonaGrupo, o, context)),
                    new CsvColumnMapping<ZonaGrupoRegimenMar>(
                        "Regimen_Id_Anyo_MesInicioAplicacion",
                        (zonaGrupo, o) => zonaGrupo = AssignGrupoTarifa(zonaGrupo, o, context)),
                };
        }

        private ZonaGrupoRegimenMar AssignZona<TContext>(ZonaGrupoRegimenMar zonaGrupo, object o, TContext context)
            where TContext : DbContext
        {
            string codigoZona = o.ToString();

            // Only "0" to "3" are recognised; any other text, including surrounding spaces, leaves
            // Zona as it was.
            if (codigoZona == "0") zonaGrupo.Zona = ZonaEnum.Galicia;
            else if (codigoZona == "1") zonaGrupo.Zona = ZonaEnum.Guipuzcoa;
            else if (codigoZona == "2") zonaGrupo.Zona = ZonaEnum.Vizcaya;
            else if (codigoZona == "3") zonaGrupo.Zona = ZonaEnum.Cantabria;
            
            return zonaGrupo;
        }

        /// <summary>
        /// Turns a regime code into a Regimen row, or null for an unknown code or when no matching
        /// row exists.
        /// </summary>
        private static Regimen GetRegimen<TContext>(string regimenCode, TContext context)
            where TContext : DbContext
        {

            switch (regimenCode)
            {
                case "1":
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.General);
                case "2":
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Artistas);
                case "3":
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Taurinos);
                case "9":
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.EmpleadosHogar);
                case "11":
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Agrario);
                case "13":
                    // Codes 13 to 16 all select the Mar regime and differ only by GrupoCotizacion,
                    // so the group filter is what distinguishes them.
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoI);
                case "14":
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA);
                case "15":
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB);
                case "16":
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII);
                default:
                    return null;
            }
        }

        private ZonaGrupoRegimenMar AssignGrupoTarifa<TContext>(ZonaGrupoRegimenMar zonaGrupo, object o, TContext context)
            where TContext : DbContext
        {
            // Expects three underscore-separated parts; for example "14_A_M" yields regime code
            // "14" (Mar, GrupoIIA), year A and month M.
            string[] codigoRegimen = o.ToString().Split('_');
            Regimen regimen = GetRegimen(codigoRegimen[0], context);
            // An unresolved regime returns early, before the year and month are parsed, so those
            // parts are not validated in that case.
            if (regimen == null)
            {
                return zonaGrupo;
            }
            // Fewer than three parts makes the indexing throw, and non-numeric year or month text
            // makes Convert.ToInt32 throw.
            int anyo = Convert.ToInt32(codigoRegimen[1]);
            int mesInicioAplicacion = Convert.ToInt32(codigoRegimen[2]);

            // Unlike the other mappings, this overwrites GrupoTarifa even with null when no tariff
            // group matches year, regime id and starting month.
            zonaGrupo.GrupoTarifa = context.Set<GrupoTarifaRegimenMar>().FirstOrDefault(
                x => x.Anyo == anyo &&
                    x.Regimen.Id == regimen.Id &&
                    x.MesInicioAplicacion == mesInicioAplicacion);

            return zonaGrupo;
        }

        private ZonaGrupoRegimenMar AssignZonaMaritima<TContext>(ZonaGrupoRegimenMar zonaGrupo, object o, TContext context)
            where TContext : DbContext
        {
            string codigoZonasMaritima = o.ToString();

            // Matches by comparing the code's string form with the cell text exactly, taking the
            // first match.
            ZonaMaritima zonaMaritima = ZonasMaritimas
                .Where(x => x.Codigo.ToString() == codigoZonasMaritima)
                .FirstOrDefault();

            // A null check keeps any previously assigned ZonaMaritima when the code is unknown.
            if (zonaMaritima != null)
            {
                zonaGrupo.ZonaMaritima = zonaMaritima;
            }

            return zonaGrupo;
        }
    }
}
