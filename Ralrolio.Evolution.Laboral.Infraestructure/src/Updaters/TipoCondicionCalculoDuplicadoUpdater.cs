/*
 * Merges calculation-condition types that share a Codigo, then removes repeated conditions inside
 * each indicator set. The first phase groups every TipoCondicionCalculoTrabajador by Codigo and
 * keeps the lowest-Id row of each group. It points every CondicionCalculoTrabajador that used
 * another row of the group at the kept row, then removes those other rows. The second phase groups
 * each IndicadoresCalculo's conditions by their type's code and keeps only the lowest-Id condition
 * per code. The second phase's removals are only staged on the context, because Update calls
 * SaveChanges before them and not after.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters;

public class TipoCondicionCalculoDuplicadoUpdater : IUpdater
{
    public DateTime UltimaActualizacion => new DateTime(2025, 3, 19, 10, 0, 0);

    public void Update<TContext>(TContext context) where TContext : DbContext
    {
        // Every type is loaded into memory and keyed by Codigo, so Ids 3, 7 and 9 sharing one code
        // become a single entry holding three items.
        Dictionary<string, List<TipoCondicionCalculoTrabajador>> grpTcct = context.Set<TipoCondicionCalculoTrabajador>()
            .GroupBy(x => x.Codigo)
            .ToDictionary(x => x.Key, x => x.ToList());

        List<CondicionCalculoTrabajador> condicionesCalculoTrabajadorActualizar;

        // When no code repeats, the whole merge phase and its SaveChanges are skipped.
        if (grpTcct.Values.Any(x => x.Count > 1))
        {
            foreach (KeyValuePair<string, List<TipoCondicionCalculoTrabajador>> item in grpTcct)
            {
                if (item.Value.Count > 1)
                {
                    // El primer item sera el que se utilice como principal
                    TipoCondicionCalculoTrabajador original = item.Value.OrderBy(x => x.Id).FirstOrDefault();
                    // With Ids 3, 7 and 9, original is 3 and idsDuplicados is {7, 9}; Count > 1
                    // guarantees original is not null here.
                    HashSet<int> idsDuplicados = new HashSet<int>(item.Value.Select(x => x.Id).Where(x => x != original.Id));

                    // The null check leaves out conditions that have no type, so only conditions
                    // that reference a duplicate type are loaded.
                    IList<CondicionCalculoTrabajador> condicionCalculoTrabajadores = context.Set<CondicionCalculoTrabajador>()
                        .Where(x => x.CondicionCalculo != null
                            && idsDuplicados.Contains(x.CondicionCalculo.Id))
                        .ToList();

                    foreach (CondicionCalculoTrabajador condicionCalculoTrabajador in condicionCalculoTrabajadores)
                    {
                        condicionCalculoTrabajador.AssignCondicionCalculo(original);
                    }

                    // Saving the reassignments before the duplicates are removed means no stored
                    // condition still points at a type that is about to be deleted.
                    context.SaveChanges();

                    List<TipoCondicionCalculoTrabajador> tcctEliminar = item.Value.Where(x => x.Id != original.Id).ToList();

                    context.Set<TipoCondicionCalculoTrabajador>()
                        .RemoveRange(tcctEliminar);
                }
            }

            // The type removals for all groups are committed in one save.
            context.SaveChanges();
        }

        List<IndicadoresCalculo> indicadoresCalculos = context.Set<IndicadoresCalculo>().ToList();
        condicionesCalculoTrabajadorActualizar = new List<CondicionCalculoTrabajador>();

        foreach (IndicadoresCalculo indicadore in indicadoresCalculos)
        {
            // Conditions without a type are ignored; after the merge a code maps to one type, so a
            // group larger than one is the same type repeated within an indicator.
            Dictionary<string, List<CondicionCalculoTrabajador>> diccionarioCCT = indicadore.CondicionesCalculoTrabajador
                .Where(x => x.CondicionCalculo != null)
                .GroupBy(x => x.CondicionCalculo.Codigo)
                .ToDictionary(x => x.Key, x => x.ToList());

            if (diccionarioCCT.Values.Any(x => x.Count > 1))
            {
                foreach (KeyValuePair<string, List<CondicionCalculoTrabajador>> item in diccionarioCCT.Where(x => x.Value.Count > 1))
                {
                    // El primer item sera el que se utilice como principal
                    CondicionCalculoTrabajador original = item.Value
                        .OrderBy(x => x.Id)
                        .FirstOrDefault();

                    IList<CondicionCalculoTrabajador> listaSolicitudArchivoAsignarBaseUpdate = item.Value
                        .Where(x => x.Id != original.Id)
                        .ToList();

                    // Extra conditions from every indicator are gathered into one list so that
                    // they are removed in a single call.
                    condicionesCalculoTrabajadorActualizar.AddRange(listaSolicitudArchivoAsignarBaseUpdate);
                }
            }
        }

        if (condicionesCalculoTrabajadorActualizar.Count > 0)
        {
            context.Set<CondicionCalculoTrabajador>()
                .RemoveRange(condicionesCalculoTrabajadorActualizar);
        }
    }
}
