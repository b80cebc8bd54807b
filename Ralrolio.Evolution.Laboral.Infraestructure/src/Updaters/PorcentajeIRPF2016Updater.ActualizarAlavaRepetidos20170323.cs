/*
 * Removes extra 2016 and 2017 PorcentajeIRPF rows for the AL diputación until at most one per year
 * remains. It then may create a 2016 Bizkaia row and gives the 2016 and 2017 Bizkaia rows a fixed
 * set of four MinoracionDiscapacitados income brackets. All of this runs in one private method of
 * the partial PorcentajeIRPF2016Updater, against the DbContext it is given, calling SaveChanges
 * after each change. The order matters: duplicates are removed first, then the optional copy runs,
 * then the 2017 and 2016 brackets are filled. The removal and bracket steps look at the current
 * data before acting, so running them again adds no duplicates.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal partial class PorcentajeIRPF2016Updater : IUpdater
    {
        
        /// <summary>
        /// Each step reads fresh state from the context instead of keeping local lists, so a step
        /// sees what the previous steps saved.
        /// </summary>
        private void ActualizarAlavaRepetidos20170323(DbContext context)
        {
            // Each pass counts again in the database and removes only one row, so the loop stops
            // once one row or none is left. For example, three AL rows for 2016 take two passes,
            // each with its own SaveChanges. No OrderBy is applied, so which row survives depends
            // on the order in which the database returns rows.
            while (context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2016 && c.Diputacion == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.DiputacionEnum.AL).Count() > 1)
            {
            PorcentajeIRPF unPorcentajeARestar = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2016 && c.Diputacion == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.DiputacionEnum.AL).FirstOrDefault();
            // A null result means the row vanished between the count and the fetch; in that case
            // nothing is removed and the loop condition is checked again.
            if(unPorcentajeARestar != null)
            {
                context.Set<PorcentajeIRPF>()
                   .Remove(unPorcentajeARestar);
                // Saving inside the loop is needed because the next Count runs against the
                // database, which must already lack the removed row.
                context.SaveChanges();
            }
            }
                // Does the same cleanup for 2017; it runs separately, so duplicates in one year
                // never affect rows of the other year.
                while (context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2017 && c.Diputacion == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.DiputacionEnum.AL).Count() > 1)
            {
            PorcentajeIRPF unPorcentajeARestar = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2017 && c.Diputacion == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.DiputacionEnum.AL).FirstOrDefault();
            if (unPorcentajeARestar != null)
            {
                context.Set<PorcentajeIRPF>()
                   .Remove(unPorcentajeARestar);
                context.SaveChanges();
            }
            }
            // These two counts decide whether a 2016 Bizkaia row has to be produced from the 2017
            // one.
            int cuandoAnyoEstaEnCursoBizkaya = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2017 && c.Diputacion == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.DiputacionEnum.Bizkaia).Count();
            int anyoAnteriorVigente = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2016 && c.Diputacion == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.DiputacionEnum.Bizkaia).Count();
            PorcentajeIRPF porcentajeIRPFNuevo;
            // The copy happens only when there is exactly one 2017 row and no 2016 row. Two 2017
            // rows, no 2017 row, or an existing 2016 row all skip it.
            if (cuandoAnyoEstaEnCursoBizkaya == 1 && anyoAnteriorVigente == 0)
            {
                // The copy is made before the 2017 brackets below are added. If it arrives with no
                // brackets, the 2016 block further down fills them.
                porcentajeIRPFNuevo = CopiarPorcentajeIRPF(context, 2017, 2016, DiputacionEnum.Bizkaia);
                // AddOrUpdate from the Migrations extensions matches the entity by key: it inserts
                // the row when no match exists and updates it otherwise.
                context.Set<PorcentajeIRPF>()
                               .AddOrUpdate(porcentajeIRPFNuevo);
                context.SaveChanges();

            }
            // Only the first 2017 Bizkaia row is filled; the Bizkaia rows are not deduplicated
            // here.
            PorcentajeIRPF porcentajeIRPFVigenteCuandoEnCurso = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2017 && c.Diputacion == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.DiputacionEnum.Bizkaia).FirstOrDefault();
            if (porcentajeIRPFVigenteCuandoEnCurso != null)
            {
                // Brackets are added only when the collection is null or empty, so a row that
                // already has any bracket keeps its own values and repeated runs do not stack
                // copies.
                if(porcentajeIRPFVigenteCuandoEnCurso.MinoracionDiscapacitados == null || porcentajeIRPFVigenteCuandoEnCurso.MinoracionDiscapacitados.Count == 0)
                {
                    MinoracionDiscapacitados auxMinoracion;
                    PuntosMinoracionPorDiscapacidad auxPuntosMinoracionPorDiscapacidad;
                    auxMinoracion = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    // The four brackets touch with a 0.01 step: 11250.01–23250, 23250.01–41250,
                    // 41250.01–94750 and 94750.01–999999. For example, 23250 falls in the first
                    // bracket and 30000 in the second.
                    auxMinoracion.DesdeRendimientoAnual = 11250.01M;
                    auxMinoracion.HastaRendimientoAnual = 23250M;
                    // Clearing the list first ensures that each bracket holds only the two entries
                    // added next, whatever the factory puts in it.
                    auxMinoracion.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                    // In every bracket the first argument is 33 and then 65. With 33 the second
                    // argument goes 5, 3, 2, 2 as income rises; with 65 it goes 15, 15, 8, 5.
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, 5);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, 15);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    porcentajeIRPFVigenteCuandoEnCurso.AddMinoracionDiscapacitados(auxMinoracion);

                    // Second bracket: the 33 entry drops to 3 and the 65 entry stays at 15.
                    auxMinoracion = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    auxMinoracion.DesdeRendimientoAnual = 23250.01M;
                    auxMinoracion.HastaRendimientoAnual = 41250M;
                    auxMinoracion.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, 3);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, 15);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    porcentajeIRPFVigenteCuandoEnCurso.AddMinoracionDiscapacitados(auxMinoracion);

                    // Third bracket: the entries are 2 and 8.
                    auxMinoracion = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    auxMinoracion.DesdeRendimientoAnual = 41250.01M;
                    auxMinoracion.HastaRendimientoAnual = 94750M;
                    auxMinoracion.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, 2);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, 8);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    porcentajeIRPFVigenteCuandoEnCurso.AddMinoracionDiscapacitados(auxMinoracion);

                    auxMinoracion = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    // The top bracket ends at 999999, so incomes above that value fall in none of
                    // the four ranges.
                    auxMinoracion.DesdeRendimientoAnual = 94750.01M;
                    auxMinoracion.HastaRendimientoAnual = 999999M;
                    auxMinoracion.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, 2);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, 5);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    porcentajeIRPFVigenteCuandoEnCurso.AddMinoracionDiscapacitados(auxMinoracion);

                    // AddOrUpdate followed by SaveChanges writes the row together with the
                    // brackets attached to it in memory.
                    context.Set<PorcentajeIRPF>()
                               .AddOrUpdate(porcentajeIRPFVigenteCuandoEnCurso);
                    context.SaveChanges();

                }
            }



            // Runs after the copy step, so it can find a 2016 row created just above as well as
            // one that already existed.
            PorcentajeIRPF porcentajeIRPFVigenteAnteriorCuandoEnCurso = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2016 && c.Diputacion == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.DiputacionEnum.Bizkaia).FirstOrDefault();

            if (porcentajeIRPFVigenteAnteriorCuandoEnCurso != null)
            {
                // The same empty check applies: a 2016 row that already has brackets, copied or
                // earlier ones, is left as it is.
                if (porcentajeIRPFVigenteAnteriorCuandoEnCurso.MinoracionDiscapacitados == null || porcentajeIRPFVigenteAnteriorCuandoEnCurso.MinoracionDiscapacitados.Count == 0)
                {
                    MinoracionDiscapacitados auxMinoracion;
                    PuntosMinoracionPorDiscapacidad auxPuntosMinoracionPorDiscapacidad;
                    auxMinoracion = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    auxMinoracion.DesdeRendimientoAnual = 11250.01M;
                    auxMinoracion.HastaRendimientoAnual = 23250M;
                    auxMinoracion.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, 5);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, 15);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    porcentajeIRPFVigenteAnteriorCuandoEnCurso.AddMinoracionDiscapacitados(auxMinoracion);

                    auxMinoracion = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    auxMinoracion.DesdeRendimientoAnual = 23250.01M;
                    auxMinoracion.HastaRendimientoAnual = 41250M;
                    auxMinoracion.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, 3);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, 15);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    porcentajeIRPFVigenteAnteriorCuandoEnCurso.AddMinoracionDiscapacitados(auxMinoracion);

                    auxMinoracion = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    auxMinoracion.DesdeRendimientoAnual = 41250.01M;
                    auxMinoracion.HastaRendimientoAnual = 94750M;
                    auxMinoracion.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, 2);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, 8);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    porcentajeIRPFVigenteAnteriorCuandoEnCurso.AddMinoracionDiscapacitados(auxMinoracion);

                    auxMinoracion = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    auxMinoracion.DesdeRendimientoAnual = 94750.01M;
                    auxMinoracion.HastaRendimientoAnual = 999999M;
                    auxMinoracion.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(33, 2);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    auxPuntosMinoracionPorDiscapacidad = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(65, 5);
                    auxMinoracion.AddPuntosMinoracionPorPorcentajeDiscapacidad(auxPuntosMinoracionPorDiscapacidad);
                    porcentajeIRPFVigenteAnteriorCuandoEnCurso.AddMinoracionDiscapacitados(auxMinoracion);
                    // These are the same four ranges and values as the 2017 row, so both years end
                    // up with matching brackets whenever both started empty.
                    context.Set<PorcentajeIRPF>()
                               .AddOrUpdate(porcentajeIRPFVigenteAnteriorCuandoEnCurso);
                    context.SaveChanges();

                }
            }
           


        }
    }
}
