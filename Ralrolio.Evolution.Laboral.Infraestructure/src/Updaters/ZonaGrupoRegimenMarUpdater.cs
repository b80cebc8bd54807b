/*
 * Loads ZonaGrupoRegimenMar rows from a CSV file through CsvUpdater and links each row to stored
 * records. Update first keeps the ZonaMaritima set in the ZonasMaritimas property, then hands over
 * to base.Update. The ZonaMaritima column handler reads that property, so it needs Update to have
 * run first. The other handlers turn a zone code into ZonaEnum and a combined regime, year and
 * month value into a GrupoTarifaRegimenMar found in the database.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using EntityFramework.Utilities.Seeder;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class ZonaGrupoRegimenMarUpdater : CsvUpdater<ZonaGrupoRegimenMar>
    {
        public DateTime UltimaActualizacion { get { return new DateTime(2025, 12, 18, 14, 0, 0); } }

        /// <summary>
        /// Null until Update sets it; AssignZonaMaritima throws NullReferenceException if called
        /// before that.
        /// </summary>
        public DbSet<ZonaMaritima> ZonasMaritimas { get; set; }

        public override void Update<TContext>(TContext context)
        {
            ZonasMaritimas = context.Set<ZonaMaritima>();
            base.Update(context);
        }

        public override CsvColumnMapping<ZonaGrupoRegimenMar>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<ZonaGrupoRegimenMar>[]       
            {
                new CsvColumnMapping<ZonaGrupoRegimenMar>("Zona", (zonaGrupo, o) => zonaGrupo = AssignZona<TContext>(zonaGrupo, o, context)),
                new CsvColumnMapping<ZonaGrupoRegimenMar>("ZonaMaritima", (zonaGrupo, o) => zonaGrupo = AssignZonaMaritima<TContext>(zonaGrupo, o, context)),
                new CsvColumnMapping<ZonaGrupoRegimenMar>("Regimen_Id_Anyo_MesInicioAplicacion", (zonaGrupo, o) => zonaGrupo = AssignGrupoTarifa<TContext>(zonaGrupo, o, context)),
            };
        }

        /// <summary>
        /// Maps the codes "0" to "3" to four zones, so "2" gives Vizcaya; any other text leaves
        /// Zona at its current value without error.
        /// </summary>
        private ZonaGrupoRegimenMar AssignZona<TContext>(ZonaGrupoRegimenMar zonaGrupo, object o, TContext context) where TContext : DbContext
        {
            string zona = o.ToString();

            switch (zona)
            {
                case ("0"):
                    zonaGrupo.Zona = ZonaEnum.Galicia;
                    break;
                case ("1"):
                    zonaGrupo.Zona = ZonaEnum.Guipuzcoa;
                    break;
                case ("2"):
                    zonaGrupo.Zona = ZonaEnum.Vizcaya;
                    break;
                case ("3"):
                    zonaGrupo.Zona = ZonaEnum.Cantabria;
                    break;
            }

            return zonaGrupo;
        }

        /// <summary>
        /// Codes 13 to 16 all pick the Mar regime and tell its entries apart by GrupoCotizacion, so
        /// "14" gives the Mar regime with GrupoIIA. Any code not listed returns null, as does a
        /// listed one with no stored match.
        /// </summary>
        private static Regimen GetRegimen<TContext>(string regimenCode, TContext context) where TContext : DbContext
        {
            switch (regimenCode)
            {
                case ("1"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.General);
                case ("2"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Artistas);
                case ("3"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Taurinos);
                case ("9"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.EmpleadosHogar);
                case ("11"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Agrario);
                case ("13"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoI);
                case ("14"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA);
                case ("15"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB);
                case ("16"):
                    return context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII);
            }
            return null;
        }

        /// <summary>
        /// Reads the value as regime_year_month, so "13_2024_1" looks up the Mar GrupoI regime,
        /// year 2024 and month 1. The matching tariff group, or null if there is none, becomes
        /// GrupoTarifa. Fewer than three parts throws IndexOutOfRangeException.
        /// </summary>
        private ZonaGrupoRegimenMar AssignGrupoTarifa<TContext>(ZonaGrupoRegimenMar zonaGrupo, object o, TContext context) where TContext : DbContext
        {
            string[] ids = o.ToString().Split('_');
            Regimen regimen = GetRegimen<TContext>(ids[0], context);
            int anyo = Convert.ToInt32(ids[1]);
            int mesInicioAplicacion = Convert.ToInt32(ids[2]);

            zonaGrupo.GrupoTarifa = context.Set<GrupoTarifaRegimenMar>().FirstOrDefault(x => x.Anyo == anyo && x.Regimen.Id == regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);

            return zonaGrupo;
        }

        private ZonaGrupoRegimenMar AssignZonaMaritima<TContext>(ZonaGrupoRegimenMar zonaGrupo, object o, TContext context) where TContext : DbContext
        {
            var codigoZonasMaritima = o.ToString();


            // This queries the database once per row, comparing the text form of each stored code
            // with the cell's text.
            var zonaMaritima = ZonasMaritimas.Where(x=> x.Codigo.ToString() == codigoZonasMaritima).FirstOrDefault();

            // When no zone matches, ZonaMaritima keeps whatever value it already had instead of
            // being cleared.
            if (zonaMaritima != null)
            {
                zonaGrupo.ZonaMaritima = zonaMaritima;
            }


            return zonaGrupo;
        }

        protected override Expression<Func<ZonaGrupoRegimenMar, object>> Identifier
        {
            get
            {
                return x => x.Zona;
            }
        }
    }
}
