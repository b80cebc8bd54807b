/*
 * Ensures that two TipoRelacionLaboralCaracterEspecial rows exist, identified by the integer Value
 * 49 and 50. Any missing row is created through TipoRelacionLaboralCaracterEspecialFactory with
 * code "9941" or "9942" and its enum member. Both lookups run before any insert, and a single
 * SaveChanges commits whatever was added. Rows that are already present are left as they are.
 */
using System;
using System.Linq;
using System.Transactions;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using System.Data.Entity;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;


namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Actualizador de los TipoRelacionLaboralCaracterEspecial
    /// </summary>
    public class TipoRelacionLaboralCaracterEspecialUpdater : IUpdater
    {
        #region Propiedades

        /// <summary>
        /// fecha en la que se ha actualizado por ultima vez los datos
        /// </summary>
        public DateTime UltimaActualizacion
        {
            // Same constant value on every read.
            get { return new DateTime(2025, 4, 15, 10, 00, 00); }
        }
        #endregion

        #region Implementacion Interfaces

        /// <summary>
        /// Metodo que realiza las acctualizaciones de la base de datos
        /// </summary>
        /// <param name="context"></param>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Value is cast to int for the comparison. FirstOrDefault returns null when no row
            // matches, which triggers creation below.
            TipoRelacionLaboralCaracterEspecial tipoRelacionLaboralCaracterEspecialBecaPracticasCompromisoUniversidadEmpresa =
                context.Set<TipoRelacionLaboralCaracterEspecial>().FirstOrDefault(x => (int)x.Value == 49);

            TipoRelacionLaboralCaracterEspecial tipoRelacionLaboralCaracterEspecialProgramasEmpleoJuvenilEmpleoJoven =
                context.Set<TipoRelacionLaboralCaracterEspecial>().FirstOrDefault(x => (int)x.Value == 50);

            if (tipoRelacionLaboralCaracterEspecialBecaPracticasCompromisoUniversidadEmpresa == null)
            {
                // Pairs code "9941" with BecarioPracticasAcuerdoUniversidadEmpresa; Add only marks
                // the new entity for insertion until SaveChanges runs.
                tipoRelacionLaboralCaracterEspecialBecaPracticasCompromisoUniversidadEmpresa =
                    TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9941",
                        TipoRelacionLaboralCaracterEspecialEnum.BecarioPracticasAcuerdoUniversidadEmpresa);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(tipoRelacionLaboralCaracterEspecialBecaPracticasCompromisoUniversidadEmpresa);
            }

            if (tipoRelacionLaboralCaracterEspecialProgramasEmpleoJuvenilEmpleoJoven == null)
            {
                // The second row gets "9942" with
                // BecarioPracticasAcuerdoProgramasDeEmpleoJuvenilOFormacionJuvenil. Each row is
                // checked and created on its own, so one can already exist while the other is
                // added.
                tipoRelacionLaboralCaracterEspecialProgramasEmpleoJuvenilEmpleoJoven =
                    TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9942",
                        TipoRelacionLaboralCaracterEspecialEnum
                            .BecarioPracticasAcuerdoProgramasDeEmpleoJuvenilOFormacionJuvenil);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(tipoRelacionLaboralCaracterEspecialProgramasEmpleoJuvenilEmpleoJoven);
            }


            // Called even when both rows already existed, in which case no new rows are inserted.
            context.SaveChanges();
        }

        #endregion

    }
}
