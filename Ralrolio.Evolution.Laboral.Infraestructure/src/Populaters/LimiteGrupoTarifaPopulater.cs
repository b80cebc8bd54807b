/*
 * Maps two CSV columns of a LimiteGrupoTarifa seed row onto references. Regimen_Id becomes a
 * Regimen found by its enum value. GrupoTarifaId_MesInicioAplicacion, a compound "code_month"
 * cell, becomes a GrupoTarifa found by year, regime and start month. Both lookups query the
 * DbContext captured by the mapping closures and write onto the entity instance passed to them.
 * The two mappings translate the regime codes independently, so the tariff group is found from the
 * cell's own code and not from the Regimen already stored.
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
    /// Seeds LimiteGrupoTarifa rows from CSV, linking each row to an existing Regimen and
    /// GrupoTarifa looked up by code, year and start month.
    /// </summary>
    class LimiteGrupoTarifaPopulater : CsvPopulater<LimiteGrupoTarifa>
    {
        /// <summary>
        /// Adds no steps beyond the base implementation.
        /// </summary>
        public override void PopulateWithAssociateObject<TContext>(TContext context)
        {
            base.PopulateWithAssociateObject(context);
        }

        /// <summary>
        /// Each lambda receives the row's entity and raw cell value and delegates to a helper that
        /// queries the captured context.
        /// </summary>
        public override CsvColumnMapping<LimiteGrupoTarifa>[] CustomMappings<TContext>(TContext context)
        {

            return new[]
            {
        
                new CsvColumnMapping<LimiteGrupoTarifa>("Regimen_Id", (limite, o) =>
                {
                    limite = AssignRegimen(limite, o, context);
                }),

                new CsvColumnMapping<LimiteGrupoTarifa>("GrupoTarifaId_MesInicioAplicacion", (limite, o) =>
                {
                    // The cell carries its own regime code, so this lookup can succeed even when
                    // the Regimen_Id lookup stored null.
                    limite = AssignGrupoTarifa(limite, o, context);
                })
            };
        }

        private LimiteGrupoTarifa AssignDescripcion<TContext>(LimiteGrupoTarifa limite, object o, TContext context)
            where TContext : DbContext
        {
            var description = o.ToString();
        
            limite.Descripcion = description;

            return limite;
        }

        

        /// <summary>
        /// Translates the cell's regime code into a RegimenEnum query, so "9" loads the Regimen
        /// whose Value is EmpleadosHogar. FirstOrDefault stores null when no row matches, and a
        /// null cell makes ToString throw.
        /// </summary>
        private LimiteGrupoTarifa AssignRegimen<TContext>(LimiteGrupoTarifa limite, object o, TContext context)
            where TContext : DbContext
        {
            // Codes outside this list, including 14 to 16, leave Regimen unchanged.
            switch (o.ToString())
            {
                case ("1"):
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
                // Only this case adds a second condition, so code "13" can pick only the Mar
                // regime with the GrupoI group.
                case ("13"):
                    // Code "13" matches the Regimen with value 2 and GrupoCotizacion 0.
                    limite.Regimen = context.Set<Regimen>().FirstOrDefault(x => x.Value == RegimenEnum.Mar && (Int32)x.GrupoCotizacion == (Int32)GrupoCotizacionEnum.GrupoI);
                    break;
                
            }

            return limite;
        }

        private LimiteGrupoTarifa AssignGrupoTarifa<TContext>(LimiteGrupoTarifa limite, object o, TContext context)
            where TContext : DbContext
        {
            // The column holds "regime_month", e.g. "2_7" gives regime code "2" and month 7. A
            // value without an underscore makes ids[1] throw, and a non-numeric month makes
            // Convert.ToInt32 throw.
            var ids = o.ToString().Split('_');
            // With "2_7_1" the third segment is ignored, and with "_7" the code is empty and no
            // case matches.
            var regimen = ids[0];
            var mesInicioAplicacion = Convert.ToInt32(ids[1]);
            // Uses the same code-to-value table as AssignRegimen ("2"→3, "3"→4, "9"→5, "11"→1,
            // "13"→2), but matches on the group's own Regimen rather than limite.Regimen, so it
            // does not depend on mapping order. An unknown code leaves GrupoTarifa unchanged.
            switch (regimen)
            {
                case ("1"):
                    // Matching also requires Anyo, so limite.Anyo must already hold the row's year
                    // when this column is processed.
                    limite.GrupoTarifa = context.Set<GrupoTarifa>().FirstOrDefault(x => x.Anyo == limite.Anyo 
                                                                                        && x.Regimen.Value == RegimenEnum.General 
                                                                                        && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                // Each case repeats the year and month filter and changes only the RegimenEnum
                // value compared through the group's Regimen navigation property.
                case ("2"):
                    limite.GrupoTarifa = context.Set<GrupoTarifa>().FirstOrDefault(x => x.Anyo == limite.Anyo 
                                                                                        && x.Regimen.Value == RegimenEnum.Artistas 
                                                                                        && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case ("3"):
                    limite.GrupoTarifa = context.Set<GrupoTarifa>().FirstOrDefault(x => x.Anyo == limite.Anyo 
                                                                                        && x.Regimen.Value == RegimenEnum.Taurinos 
                                                                                        && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case ("9"):
                    limite.GrupoTarifa = context.Set<GrupoTarifa>().FirstOrDefault(x => x.Anyo == limite.Anyo 
                                                                                        && x.Regimen.Value == RegimenEnum.EmpleadosHogar 
                                                                                        && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                case ("11"):
                    limite.GrupoTarifa = context.Set<GrupoTarifa>().FirstOrDefault(x => x.Anyo == limite.Anyo 
                                                                                        && x.Regimen.Value == RegimenEnum.Agrario 
                                                                                        && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                // Code "13" matches any GrupoTarifa whose Regimen is Mar, without the
                // GrupoCotizacion condition used in AssignRegimen. With several Mar groups for the
                // same year and month, the first one returned is taken.
                case ("13"):
                    limite.GrupoTarifa = context.Set<GrupoTarifa>().FirstOrDefault(x => x.Anyo == limite.Anyo 
                                                                                        && x.Regimen.Value == RegimenEnum.Mar 
                                                                                        && x.MesInicioAplicacion == mesInicioAplicacion);
                    break;
                
            }
            // When the code matched but no group has that year, regime and month, GrupoTarifa
            // holds null here rather than its earlier value.
            return limite;
        }
    }
}
