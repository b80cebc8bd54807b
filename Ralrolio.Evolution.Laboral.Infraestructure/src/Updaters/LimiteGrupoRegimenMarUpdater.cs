/*
 * Loads LimiteGrupoRegimenMar rows through the CsvUpdater base, adding custom column mappings that
 * turn raw CSV text into values and related entities. Descripcion text gets accents restored. The
 * Regimen_Id code picks a Regimen row. MesInicioAplicacion picks a tariff group by year, regime
 * and month. ZonaMaritima picks a zone inside that tariff group. Each later lookup reads what an
 * earlier one set, so Regimen must be resolved before GrupoTarifa, and GrupoTarifa before the
 * zone.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    using Ralrolio.Core.Infraestructure.Data.Populaters;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using EntityFramework.Utilities.Seeder;
    using System;
    using System.Data.Entity;
    using System.Linq;
    using System.Linq.Expressions;

    internal class LimiteGrupoRegimenMarUpdater : CsvUpdater<LimiteGrupoRegimenMar>
    {
        /// <summary>        
        /// Ultima fecha en que se actualizo
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2025, 12, 18, 16, 0, 0); }
        }

        public override void Update<TContext>(TContext context)
        {
            base.Update(context);
        }

        public override CsvColumnMapping<LimiteGrupoRegimenMar>[] CustomMappings<TContext>(TContext context)
        {
            return new CsvColumnMapping<LimiteGrupoRegimenMar>[]
            {
                 new CsvColumnMapping<LimiteGrupoRegimenMar>("Descripcion", (limite, o) => limite = AssignDescripcion(limite, o, context)),
                 new CsvColumnMapping<LimiteGrupoRegimenMar>("Regimen_Id", (limite, o) => limite = AssignRegimen(limite, o, context)),
                 new CsvColumnMapping<LimiteGrupoRegimenMar>("MesInicioAplicacion", (limite, o) => limite = AssignGrupoTarifa(limite, o, context)),
                 new CsvColumnMapping<LimiteGrupoRegimenMar>("ZonaMaritima", (limite, o) => limite = AssignZonaGrupo(limite, o, context)),
            };
        }

        private LimiteGrupoRegimenMar AssignDescripcion<TContext>(LimiteGrupoRegimenMar limite, object o, TContext context) where TContext : DbContext
        {

            // Restores accented spellings, for example "Tecnicos" becomes "Técnicos" and "anos"
            // becomes "años".
            string descripcion = o.ToString().Replace("Tecnicos", "Técnicos")
                                               .Replace("anos", "años")
                                               .Replace("T�cnicos", "Técnicos")
                                               .Replace("a�os", "años");


            limite.Descripcion = descripcion;
           
            return limite;
        }

        private LimiteGrupoRegimenMar AssignZonaGrupo<TContext>(LimiteGrupoRegimenMar limite, object o, TContext context) where TContext : DbContext
        {
            string zonaMaritima = o.ToString();
            // The CSV text is matched against the string form of the zone code, under the tariff
            // group already assigned; FirstOrDefault leaves the zone null when nothing matches.
            limite.ZonaGrupoRegimenMar = context.Set<ZonaGrupoRegimenMar>().FirstOrDefault(x => x.GrupoTarifa.Id == limite.GrupoTarifa.Id && x.ZonaMaritima.Codigo.ToString() == zonaMaritima); 
           
            return limite;
        }

        private LimiteGrupoRegimenMar AssignRegimen<TContext>(LimiteGrupoRegimenMar limite, object o, TContext context) where TContext : DbContext
        {
            // Codes map to regimes: "1" to General, "2" to Artistas, "3" to Taurinos, "9" to
            // EmpleadosHogar and "11" to Agrario. Codes "13" to "16" all pick the Mar regime, told
            // apart by contribution group, so "14" yields Mar with GrupoIIA.
            switch (o.ToString())
            {
                case "1":
                    limite.Regimen = context.Set<Regimen> ().FirstOrDefault(x => x.Value == RegimenEnum.General);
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
                case "14":
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA);
                    break;
                case "15":
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB);
                    break;
                case "16":
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII);
                    break;
                // Any other code leaves Regimen as it was.
                default:
                    break;
            }


            return limite;
        }

        private LimiteGrupoRegimenMar AssignGrupoTarifa<TContext>(LimiteGrupoRegimenMar limite, object o, TContext context) where TContext : DbContext
        {
            // The text must be numeric: "07" gives 7, while non-numeric text makes Convert.ToInt32
            // throw a FormatException.
            int mesInicioAplicacion = Convert.ToInt32(o.ToString());
            // Reads limite.Anyo and limite.Regimen, so both must already be assigned when this
            // mapping runs; with no match GrupoTarifa becomes null.
            limite.GrupoTarifa = context.Set<GrupoTarifaRegimenMar>().FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);
            return limite;
        }

        protected override Expression<Func<LimiteGrupoRegimenMar, object>> Identifier
        {
            // Anyo is the expression the base class is given as the row identifier.
            get { return x => x.Anyo; }
        }
    }
}
