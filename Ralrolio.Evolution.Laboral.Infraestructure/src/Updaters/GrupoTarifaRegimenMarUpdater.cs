/*
 * Imports yearly rate-group rows for the sea regime through the unchanged base CSV update,
 * translating the Regimen_Id column into a Regimen master row. Unlike the artists variant, the
 * codes 13 to 16 each select a sea regime row by its contribution group rather than by regime
 * alone.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
	using System;
	using System.Data.Entity;
	using System.Linq;
	using System.Linq.Expressions;
	using Ralrolio.Core.Infraestructure.Data.Populaters;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
	using EntityFramework.Utilities.Seeder;
	
	internal class GrupoTarifaRegimenMarUpdater : CsvUpdater<GrupoTarifaRegimenMar>
	{
	   public DateTime UltimaActualizacion => new DateTime(2025,12,18,14,0,0);

       public override void Update<TContext>(TContext context) 
       {
            // Adds no behaviour of its own, so the import rules are those of the base CsvUpdater.
            base.Update (context);
       }

		public override CsvColumnMapping<GrupoTarifaRegimenMar>[] CustomMappings<TContext>(TContext context) 
        {
            // The ref delegate writes back the same instance the helper received and modified, so
            // item keeps pointing at the original object.
            return new CsvColumnMapping<GrupoTarifaRegimenMar>[] 
            {
                new CsvColumnMapping<GrupoTarifaRegimenMar>("Regimen_Id", 
                    (ref GrupoTarifaRegimenMar item, object o) => { item = AssignGrupoTarifaRegimen (ref item, o, context); }),
            };
        }

        private static GrupoTarifaRegimenMar AssignGrupoTarifaRegimen<TContext>(ref GrupoTarifaRegimenMar grupoTarifa, object o, TContext context) where TContext : DbContext
        {
            // Matching is on the exact string of the cell. Codes outside 1, 2, 3, 9, 11 and 13 to
            // 16 leave Regimen untouched. A matched code with no stored row sets it to null.
            switch (o.ToString())
            {
                case "1":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.General);
                    break;
                case "2":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Artistas);								
                    break;
                case "3":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Taurinos);
                    break;
                case "9":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.EmpleadosHogar);
                    break;
                case "11":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int)x.Value == (int)RegimenEnum.Agrario);
                    break;
                case "13":
                    // Codes 13, 14, 15 and 16 select the Mar regime whose GrupoCotizacion is
                    // GrupoI, GrupoIIA, GrupoIIB or GrupoIII respectively, so "15" gives the Mar
                    // row of GrupoIIB. These lookups compare the enums directly and navigate
                    // through GrupoCotizacion, unlike the int-cast comparisons above.
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoI);
                    break;
                case "14":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA);
                    break;
                case "15":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB);
                    break;
                case "16":
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && x.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII);
                    break;
            }

            return grupoTarifa;
        }
		
		protected override Expression<Func<GrupoTarifaRegimenMar, object>> Identifier
		{
			// Rows are identified by Anyo, so different groups within the same year share this
			// identifier.
			get { return x => x.Anyo; }
		}
	}
}
