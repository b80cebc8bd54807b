/*
 * Two CRA concepts, codes 0040 and 0041, get fixed new descriptions, and a single save follows. A
 * code with no stored row is left alone and causes no error.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class ConceptosCRAEnConceptosSalarialesAuxUpdater : IUpdater
    {
        /// <summary>
        /// Fecha última actualización: 05/03/2025
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2025, 3, 5, 14, 0, 0);

        /// <summary>
        /// Actualización en ConceptosCRA
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Update runs the single dated step and only then saves, so any further step must be
            // called before SaveChanges for its edits to be stored.
            Actualizacion20250213(context);

            context.SaveChanges();
        }

        /// <summary>
        /// Descripcion Código 0040 y 0041 CRA
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        private void Actualizacion20250213<TContext>(TContext context) where TContext : DbContext
        {
            // Codes are matched as exact strings, so "0040" would not match "40". If the code
            // appears more than once, FirstOrDefault changes only the first row.
            ConceptoCRA _0040 = context.Set<ConceptoCRA>().Where(x => x.Codigo.Equals("0040")).FirstOrDefault();
            if (_0040 != null)
            {
                _0040.Descripcion = "Primas seguro. Enfermedad común familiar";
            };

            ConceptoCRA _0041 = context.Set<ConceptoCRA>().Where(x => x.Codigo.Equals("0041")).FirstOrDefault();
            if (_0041 != null)
            {
                _0041.Descripcion = "Prest. Educación a hijos de trabajadores";
            };
        }
    }
}
