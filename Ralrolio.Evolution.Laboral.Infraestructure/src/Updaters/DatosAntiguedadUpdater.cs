/*
 * Gives fichas their own DatosAntiguedad records when several of them share one. Update collects
 * the DatosAntiguedad ids referenced by fichas. If any id appears more than once, it loads every
 * ficha and replaces its DatosAntiguedad with a copy made by ClonarDatosAntiguedad.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using System.Data.Entity;

using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;


namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class DatosAntiguedadUpdater : IUpdater
    {
        #region Implementation of IUpdater

        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2020, 1, 30, 10, 0, 0); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            var fichasDatosDuplicados = context.Set<Ficha>().Where(x => x.DatosAntiguedad != null).Select(x => x.DatosAntiguedad.Id).ToList();

            // Sharing shows up as a count mismatch: ids 5, 5 and 7 give a count of 3 against 2
            // distinct values, so cloning runs, while 5, 6 and 7 leave the data untouched.
            if (fichasDatosDuplicados != null && fichasDatosDuplicados.Count > 0 && fichasDatosDuplicados.Count != fichasDatosDuplicados.Distinct().Count())
            {
                var listadoFichas = context.Set<Ficha>().ToList();

                // Once a shared id is found, every ficha gets a clone, not only the ones that
                // share it.
                foreach (var ficha in listadoFichas)
                {
                    DatosAntiguedad nuevoDatoAntiguedad = ClonarDatosAntiguedad(ficha.DatosAntiguedad);
                    
                    ficha.DatosAntiguedad = nuevoDatoAntiguedad;
                }
            }

            
                       
        }

        private DatosAntiguedad ClonarDatosAntiguedad(DatosAntiguedad datosAntiguedad)
        {

            // The service is built with all its dependencies null and is used only for
            // CloneAntiguedad.
            TrabajadorService servicio = new TrabajadorService(null, null, null, null, null, null, null, null, null, null, null, null, null);

            // Clonamos el registro de antigüedad
            DatosAntiguedad nuevaAntiguedad = servicio.CloneAntiguedad(datosAntiguedad);
            
            return nuevaAntiguedad;
        }
        #endregion
    }
}
