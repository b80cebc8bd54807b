/*
 * Private helpers of the worker service delete data linked to one record (ficha) whose accrual
 * period (PeriodoDevengo) falls within a date range: arrears, complementary settlements, bonuses,
 * IRPF accumulations and variations. Four of the helpers do nothing when the worker is flagged as
 * professional. Arrears and bonuses are also narrowed by an inclusive revision range. Arrears,
 * settlements and bonuses are deleted by id through their own services. Variations are instead
 * removed from the record's collection, and then the record is saved.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Datos Adicionales para Variaciones
        /// <summary>
        /// Collects the ids of DatosAtraso rows with PeriodoDevengo in fechaInicio..fechaFin and
        /// Revision in revisionDesde..revisionHasta, with both ends inclusive. For example, with a
        /// range of 2..3, revisions 2 and 3 are deleted and revisions 1 and 4 are kept.
        /// </summary>
        private void EliminarAtrasos(int idFicha, DateTime fechaInicio, DateTime fechaFin, int revisionDesde, int revisionHasta, bool esTrabajadorProfesional = false)
        {
            IList<int> atrasos;

            if (!esTrabajadorProfesional)
            {
                atrasos = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Ficha.Id == idFicha && x.PeriodoDevengo <= fechaFin && x.PeriodoDevengo >= fechaInicio && x.Revision <= revisionHasta && x.Revision >= revisionDesde).Select(x => x.Id).ToList();

                if (atrasos != null)
                {
                    foreach (int atraso in atrasos)
                    {
                        // Each arrears row is deleted separately through DatosAtrasoService, in
                        // the order the query returned them.
                        DatosAtrasoService.Delete(atraso);
                    }
                }
            }
        }

        private void EliminarAcumuladosIRPF(int idFicha, DateTime fechaInicio, DateTime fechaFin)
        {
            // The calculator is built with null as its first argument and the repository factory
            // as its second.
            var calculosAcumuladosIRPF = new CalculoAcumuladoIRPF(null, RepositoryFactory);

            // Only fechaInicio is passed on to the calculator, together with true as the third
            // argument.
            calculosAcumuladosIRPF.EliminarAcumuladosIRPF(idFicha, fechaInicio, true);
        }

        private void EliminarLiquidacionesComplementarias(int idFicha, DateTime fechaInicio, DateTime fechaFin, bool esTrabajadorProfesional = false)
        {
            IList<DatosLiquidacion> liquidaciones;
            IDatosLiquidacionService liquidacionService;

            if (!esTrabajadorProfesional)
            {
                liquidaciones = RepositoryFactory.GetAll<DatosLiquidacion>().Where(x => x.Ficha.Id == idFicha && x.PeriodoDevengo <= fechaFin && x.PeriodoDevengo >= fechaInicio).ToList();
                // The settlement service is resolved from the container on each call, while the
                // arrears and bonus helpers use service members.
                liquidacionService = ContainerBootstrapper.Resolve<IDatosLiquidacionService>();

                if (liquidaciones != null)
                {
                    foreach (var liquidacion in liquidaciones)
                    {
                        liquidacionService.Delete(liquidacion.Id);
                    }
                }
            }
        }

        private void EliminarBonus(int idFicha, DateTime fechaInicio, DateTime fechaFin, int revisionDesde, int revisionHasta, bool esTrabajadorProfesional = false)
        {
            IList<Bonus> bonus;

            if (!esTrabajadorProfesional)
            {
                // For bonuses, Numero is compared against the revision range, with both ends
                // inclusive.
                bonus = RepositoryFactory.GetAll<Bonus>().Where(x => x.Ficha.Id == idFicha && x.PeriodoDevengo <= fechaFin && x.PeriodoDevengo >= fechaInicio && x.Numero <= revisionHasta && x.Numero >= revisionDesde).ToList();

                if (bonus != null)
                {
                    foreach (var bon in bonus)
                    {
                        BonusService.Delete(bon.Id);
                    }
                }
            }
        }

        private void EliminarVariacionesTrabajadores(int idFicha, DateTime fechaInicio, DateTime fechaFin, bool esTrabajadorProfesional = false)
        {
            IEnumerable<VariacionBase> variaciones;
            List<Ficha> fichas;

            if (!esTrabajadorProfesional)
            {
                // FirstOrDefault gives null when no record has this id, and that value is still
                // passed on to fetch the period's variations.
                var ficha = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == idFicha).FirstOrDefault();
                variaciones = CalculoNominasService.ObtenerVariacionesDelPeridodo(ficha, fechaInicio, fechaFin);
                fichas = new List<Ficha>();

                #region Borrado de las variaciones seleccionadas
                // The variations are copied into a list before the loop, which removes items from
                // ficha.Variaciones.
                foreach (VariacionBase variacion in variaciones.ToList())
                {
                    // fichas holds at most this single record, added on the first pass. If there
                    // are no variations, the list stays empty and nothing is saved.
                    if (fichas.Where(f => f == ficha).Count() == 0)
                    {
                        fichas.Add(ficha);
                    }

                    if (ficha != null)
                    {
                        ficha.Variaciones.Remove(variacion);
                    }
                }

                foreach (Ficha fich in fichas)
                {
                    // Saving the record persists its Variaciones collection after the removals.
                    this.RepositoryFactory.SaveOrUpdate(fich);
                }
                #endregion
            }
        }
        #endregion
    }
}
