/*
 * Handles the worker-level tasks of TrabajadorService: removing a worker's dependent records
 * before deletion, building a salarios-de-tramitación ficha, reading and saving the debts tab, and
 * listing convenio salary concepts. Entities come from RepositoryFactory and are projected to DTOs
 * through TypeAdapter. SaveDeudas loads the entity, lets DeudasBinder apply the DTO to it, saves
 * it and projects it back. BeforeDelete runs its deletions in sequence through EreService,
 * DeleteFicha and RepositoryFactory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores {
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService {
        #region Métodos Base

        /// <summary>
        /// Returns quietly when the worker does not exist. Otherwise it removes annotations, ERE
        /// records, training bonuses, fichas, IRPF accumulations and finally debts, each step
        /// selecting rows by the worker id.
        /// </summary>
        public override void BeforeDelete(int entityId) {
            var trabajador = RepositoryFactory.GetById<Trabajador>(entityId);
            if (trabajador == null) return;

            // Se borran las anotaciones
            var anotacion = RepositoryFactory.GetAll<Anotacion>().Where(x => x.Trabajador != null && x.Trabajador.Id == entityId).ToList();
            if (anotacion != null && anotacion.Count > 0)
                RepositoryFactory.DeleteRange(anotacion);

            // Se borran los registros ERE
            var trabajadorERE = RepositoryFactory.GetAll<TrabajadorERE>().Where(x => x.Trabajador != null && x.Trabajador.Id == entityId).ToList();

            if (trabajadorERE != null && trabajadorERE.Count > 0) {
                // The ERE ids are captured first and each record is looked up again from the
                // loaded list before EreService.BorrarTrabajadorCompleto receives it.
                List<int> ids = trabajadorERE.Select(x => x.Id).ToList();
                foreach (var id in ids) {
                    var ere = trabajadorERE.Where(x => x.Id == id).FirstOrDefault();
                    if (ere != null)
                        EreService.BorrarTrabajadorCompleto(ere);
                }
            }

            // Se deben de borrar todas las bonificaciones aplicadas a TRGE.
			var query = RepositoryFactory.GetAll<TrabajadorBonificacionFormacionContinua>();
			query = query.Where(x => x.Trabajador.Id == entityId);

			var result = query.ToList();
			RepositoryFactory.DeleteRange(result);

            // Se borran las fichas.
            foreach (var ficha in trabajador.Fichas.ToList()) {
                // The loop runs over the ToList snapshot, so DeleteFicha can change
                // trabajador.Fichas without disturbing the enumeration.
                DeleteFicha(trabajador, ficha);
            }


            // Se borran los acumulados IRPF
            var trabajadorId = entityId;
            // IRPF accumulations are matched through the scalar IdTrabajador column rather than a
            // navigation property.
            var acumulados = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(x => x.IdTrabajador == trabajadorId).ToList();
            if (acumulados != null && acumulados.Count() > 0)
                RepositoryFactory.DeleteRange(acumulados);

            // Eliminamos las deudas   
            if (trabajador.Deudas != null && trabajador.Deudas.Count > 0) {
                // Debt ids are captured up front. For each one, the ids of its discounts are
                // flattened with SelectMany and deleted one by one, and only then is the debt
                // itself deleted as DeudaBase. A debt with no discounts yields an empty list and
                // is deleted directly.
                List<int> listadoDeudas = trabajador.Deudas.Select(x => x.Id).ToList();

                foreach (var deudaid in listadoDeudas) {

                    List<int> descuentosEliminar = trabajador.Deudas.Where(x => x.Id == deudaid).
                        SelectMany(x => x.Descuentos)
                        .Select(x => x.Id).ToList();

                    //Borramos los descuentos
                    foreach (var item in descuentosEliminar) {
                        RepositoryFactory.Delete<DescuentoDeuda>(item);
                    }
                    //Borrar la deuda
                    RepositoryFactory.Delete<DeudaBase>(deudaid);
                }
            }
        }

        /// <summary>
        /// Builds the new ficha by duplicating the worker's ficha, then attaches a
        /// salarios-de-tramitación variation carrying the message's start, end and accrual dates.
        /// Change tracking is switched on for both the ficha and the variation before they are
        /// modified.
        /// </summary>
        public FichaDto NewSalariosDeTramitacion(TrabajadorDto trabajador, CrearSalariosTramitacionMessage message) {
            var nuevaFicha = DuplicateFicha(trabajador);
            nuevaFicha.EnableTrackChanges();
            var variacionSalariosTramitacion = new VariacionSalariosTramitacionDto()
                .WithFechaInicio(message.FechaInicio)
                .WithFechaFin(message.FechaFin)
                .WithFechaDevengo(message.FechaDevengo);
            variacionSalariosTramitacion.EnableTrackChanges();

            // The variation list is created on demand, so a duplicated ficha without variations
            // still receives the new one.
            if (nuevaFicha.Variaciones == null) {
                nuevaFicha.Variaciones = new ObservableCollection<VariacionBaseDto>(new List<VariacionBaseDto>());
            }

            nuevaFicha.Variaciones.Add(variacionSalariosTramitacion);

            // When the ficha has contract data, its alta and baja become the message's FechaInicio
            // and FechaFin. Without contract data, no contract dates are set.
            if (nuevaFicha.DatosContrato != null) {
                nuevaFicha.DatosContrato.FechaAlta = message.FechaInicio;
                nuevaFicha.DatosContrato.FechaBaja = message.FechaFin;
            }

            return nuevaFicha;
        }

        #endregion

        #region Deudas

        /// <summary>
        /// Obtiene las deudas del trabajador
        /// </summary>
        /// <param name="trabajadorId">Id de trabajador</param>
        /// <returns>TrabajadorDeudasDto con los datos del tab de deudas del TRA</returns>
        public TrabajadorDeudasDto GetDeudasTrabajador(int trabajadorId) {
            // Any exception during loading or projection is swallowed and returns null, the same
            // result as a missing worker, so callers cannot tell the two apart.
            try {

                var trabajador = RepositoryFactory.GetById<Trabajador>(trabajadorId);
                if (trabajador != null) {
                    return trabajador.ProjectedAs<TrabajadorDeudasDto>(TypeAdapter);
                }

            } catch (Exception) {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Actualiza las deudas del trabajador
        /// </summary>
        /// <param name="trabajadorDeudasDto"></param>
        /// <returns>el dto actualizado</returns>
        public TrabajadorDeudasDto SaveDeudas(TrabajadorDeudasDto trabajadorDeudasDto) {
            //Comprobar que no sea nulo
            if (trabajadorDeudasDto == null) {
                // A null DTO is rejected before any repository access.
                throw new ArgumentNullException("trabajadorDeudasDto");
            }

            //Obtener la entidad actual
            var entity = GetEntityById(trabajadorDeudasDto.Id);

            if (entity == null) {
                // A missing worker causes an exception rather than the creation of a new worker.
                throw new InvalidOperationException("El trabajador No existe en la Base de Datos");
            }

            //Actualizar con el binder las deudas
            DeudasBinder.ActualizarDeudas(trabajadorDeudasDto, entity);

            //Guardar la entidad
            InternalSaveOrUpdate(entity, true);

            // The result is projected from the saved entity, so it reflects whatever DeudasBinder
            // changed, not the incoming DTO.
            return entity.ProjectedAs<TrabajadorDeudasDto>(TypeAdapter);
        }

        /// <summary>
        /// Obtiene la ficha de calculo de la simulacion
        /// </summary>
        /// <param name="ficha"></param>
        /// <param name="FechaInicio"></param>
        /// <param name="FechaFin"></param>
        /// <param name="trabajador"></param>
        private CalculoNominaBase ObtenerCalculoNominaBaseSimulacion(Ficha ficha, DateTime FechaInicio, DateTime FechaFin, Trabajador trabajador) {
            // Se calcula la nomina para obtener la base.
            NominaHelper helper = new NominaHelper();
            // Each call creates a new NominaHelper and passes the repository factory along with
            // the ficha, the period and the worker.
            return helper.ObtenerCalculoNominaBaseSimulacion(RepositoryFactory, ficha, FechaInicio, FechaFin, trabajador, true);
        }

        #endregion

        public IList<ConceptoSalarialConvenioDto> GetConceptosSalarialesDeConvenio(ConvenioEmpresaDto convenio) {
            IList<ConceptoSalarialConvenioDto> listadoConceptos = null;
            if (convenio != null) {
                // With a convenio, only the concepts of the convenio whose Id matches are
                // returned. Without one, the concepts of every convenio are merged and
                // deduplicated by Codigo, keeping the first of each code. For example, two
                // convenios that both define code 001 yield a single entry.
                listadoConceptos = RepositoryFactory.GetAll<Convenio>().Where(c => c.Id == convenio.Id).Select(c => c.ConceptosSalariales).FirstOrDefault().ToList().ProjectedAsCollection<ConceptoSalarialConvenio, ConceptoSalarialConvenioDto>(TypeAdapter);
            } else listadoConceptos = RepositoryFactory.GetAll<Convenio>().SelectMany(c => c.ConceptosSalariales).ToList().DistinctBy(x => x.Codigo).ProjectedAsCollection<ConceptoSalarialConvenio, ConceptoSalarialConvenioDto>(TypeAdapter);
            // Falls back to an empty list, so callers always receive a list rather than null.
            if (listadoConceptos == null)
                listadoConceptos = new List<ConceptoSalarialConvenioDto>();
            return listadoConceptos;
        }

    }
}
