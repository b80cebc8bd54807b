/*
 * Loads LimiteRegimenArtistas rows from CSV through the CsvUpdater base class. It adds two custom
 * column mappings that turn CSV codes into entity references looked up in the DbContext. The
 * Regimen_Id column becomes a Regimen row. The GrupoTarifaId_MesInicioAplicacion column becomes a
 * GrupoTarifaRegimenArtistas row matched on year, regimen and start month. That second lookup
 * reads limite.Regimen, so the Regimen mapping must already have run for the same row. Rows are
 * keyed by Anyo.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

using Ralrolio.Core.Infraestructure.Data.Populaters;

using System;
using System.Linq;
using System.Linq.Expressions;

using System.Data.Entity;

using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class LimiteRegimenArtistasUpdater : CsvUpdater<LimiteRegimenArtistas>
    {
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2025, 12, 18, 14, 00, 00); }
        }

        public override void Update<TContext>(TContext context)
        {
            base.Update(context);
        }

        /// <summary>
        /// Each mapping pairs a CSV column header with a callback that receives the entity and the
        /// raw cell value; the callbacks take effect by mutating the entity passed in.
        /// </summary>
        public override CsvColumnMapping<LimiteRegimenArtistas>[] CustomMappings<TContext>(TContext context)
        {
            return new[]
                   {
                       new CsvColumnMapping<LimiteRegimenArtistas>("Regimen_Id",(limite, o) => limite = AssignRegimen(limite, o, context)),
                       new CsvColumnMapping<LimiteRegimenArtistas>("GrupoTarifaId_MesInicioAplicacion",(limite, o) => limite = AssignGrupoTarifa(limite, o, context))
                   };
        }

        private LimiteRegimenArtistas AssignRegimen<TContext>(LimiteRegimenArtistas limite, Object o, TContext context)
            where TContext : DbContext 
        {
            // Codes are compared as text, so "01" matches no case. Any unlisted code leaves
            // Regimen as it was, and a listed code whose Regimen row is absent sets it to null
            // through FirstOrDefault.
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
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar);
                    break;                         
            }

            return limite;
        }

        private LimiteRegimenArtistas AssignGrupoTarifa<TContext>(LimiteRegimenArtistas limite, Object o, TContext context)
            where TContext : DbContext 
        {            
            // The cell holds a regimen code and a start month joined by '_': "2_7" gives regimen
            // "2" and month 7. A value without '_' throws IndexOutOfRangeException on campos[1],
            // and a non-numeric month throws FormatException.
            var campos = o.ToString().Split('_');
            var regimen = campos[0];
            var mesInicioAplicacion = Convert.ToInt32(campos[1]);

            // A code not listed leaves GrupoTarifa unchanged.
            switch (regimen)
            {
                case "1":
                    // Every listed code runs this same query: the group with this row's Anyo, the
                    // Regimen already assigned to limite and the parsed month. The code only
                    // decides whether the lookup happens at all, and limite.Regimen must be set
                    // before it runs. A missing match sets GrupoTarifa to null.
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenArtistas>().FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
				case "2":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenArtistas>().FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "3":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenArtistas>().FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "9":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenArtistas>().FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "11":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenArtistas>().FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case "13":
                    limite.GrupoTarifa = context.Set<GrupoTarifaRegimenArtistas>().FirstOrDefault(x => x.Anyo == limite.Anyo && x.Regimen.Id == limite.Regimen.Id && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
            }

            return limite;
        }
        #region Overrides of CsvUpdater<LimiteRegimenArtistas>

        /// <summary>
        /// Anyo is the key expression handed to the base class for identifying rows, so rows that
        /// share a year are not told apart by it.
        /// </summary>
        protected override Expression<Func<LimiteRegimenArtistas, Object>> Identifier
        {
            get { return x => x.Anyo; }
        }

        #endregion
    }
}
