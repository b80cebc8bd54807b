/*
 * Adds three locked mass-variation templates, coded 001, 002 and 003, to the context's
 * PlantillaVariacionMasiva set when no locked template with that code exists. Update is the entry
 * point and hands the context to the private seeding method. Running it again adds nothing for
 * codes already present, and it saves only when it added at least one template.
 */
using System;
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class PlantillaVariacionMasivaPorDefectoUpdater : IUpdater
    {
        #region IUpdater Members

        /// <summary>
        /// Builds the DateTime from the same constant values on each call, so the value never
        /// varies between runs.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get
            {
                return new DateTime(2017, 07, 14, 10, 30, 00);
            }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            IntroducirPlantillasPorDefecto(context);
        }
        #endregion // IUpdater Members

        #region Private Members


        private void IntroducirPlantillasPorDefecto(DbContext context)
        {

            var setPlantillas = context.Set<PlantillaVariacionMasiva>();
            // Records whether any template was added, so SaveChanges runs once at the end and only
            // when needed.
            bool hayCambios = false;

            // A template counts as present only if it is both locked and has this code, so an
            // unlocked template with code 001 does not stop a locked one from being added.
            if (!setPlantillas.Any(p => p.Bloqueada && p.Codigo.Equals("001")))
            {
                PlantillaVariacionMasiva plantilla = PlantillaVariacionMasivaFactory.CreatePlantillaVariacionMasiva();
                plantilla.Bloqueada = true;
                plantilla.Codigo = "001";
                plantilla.Nombre = "Variaciones de Días y Horas";
                plantilla.Tipo = "Días y Horas";
                setPlantillas.Add(plantilla);
                hayCambios = true;
            }

            if (!setPlantillas.Any(p => p.Bloqueada && p.Codigo.Equals("002")))
            {
                PlantillaVariacionMasiva plantilla = PlantillaVariacionMasivaFactory.CreatePlantillaVariacionMasiva();
                plantilla.Bloqueada = true;
                plantilla.Codigo = "002";
                plantilla.Nombre = "Variaciones de Jornadas Reales";
                plantilla.Tipo = "Jornadas Reales";
                setPlantillas.Add(plantilla);
                hayCambios = true;
            }
            if (!setPlantillas.Any(p => p.Bloqueada && p.Codigo.Equals("003")))
            {
                PlantillaVariacionMasiva plantilla = PlantillaVariacionMasivaFactory.CreatePlantillaVariacionMasiva();
                plantilla.Bloqueada = true;
                plantilla.Codigo = "003";
                plantilla.Nombre = "Variaciones de Periodos de I.T.";
                plantilla.Tipo = "Periodos de I.T.";
                setPlantillas.Add(plantilla);
                hayCambios = true;
            }

            // When all three locked templates already exist, nothing is added and SaveChanges is
            // not called.
            if (hayCambios)
                context.SaveChanges();
        }

        #endregion // Private Members

    }
}
