/*
 * Removes one ficha of a worker together with everything hanging from it, as the DeleteFicha part
 * of the partial TrabajadorService. The work runs top-down through the ficha's sections: first
 * dependent calculations and ERE records handled by other services, then identification, contract,
 * parameters, IRPF, salary concepts, departments, variations and affiliation movements, and
 * finally the ficha itself. Most pieces are marked or deleted through RepositoryFactory, while
 * EreService, CalculoIRPFService and MovimientoAfiliacionService take care of their own records.
 * Inside each section the children are removed before the entity that owns them.
 */
#region using Directives

using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Domain.Entities.Trabajadores.Trabajador,
       TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Servicios
        #endregion

        #region MetodosPrivados
        /// <summary>
        /// Método que elimina la ficha.
        /// </summary>
        /// <param name="trabajador">Trabajador a eliminar</param>
        /// <param name="ficha">Ficha a eliminar</param>
        public void DeleteFicha(Trabajador trabajador, Domain.Entities.Trabajadores.Ficha ficha)
        {
            // A null ficha is a no-op, so callers can pass an optional ficha without checking it
            // first.
            if (ficha == null) return;

            // The description is refreshed from the worker's and company's ToString values before
            // any part of the ficha is removed.
            ActualizarDescripcionFicha(trabajador.ToString(), trabajador.Empresa.Empresa.ToString(), ficha);

            // Calculations are only removed when the contract has a registration date (FechaAlta);
            // a ficha without contract data or without that date skips this step.
            if (trabajador != null && ficha.DatosContrato != null && ficha.DatosContrato.FechaAlta.HasValue)
            {
                EliminarCalculos(trabajador.Id, ficha);
            }

            // ERE links are matched by both worker id and ficha id, so links the same worker has
            // through other fichas stay untouched.
            IQueryable<TrabajadorERE> queryTrabajadorERE = RepositoryFactory.GetAll<TrabajadorERE>().Where(x => x.Trabajador != null && x.Trabajador.Id == trabajador.Id && x.Ficha != null && x.Ficha.Id == ficha.Id);
            IList<TrabajadorERE> listaTrabajadorERE = queryTrabajadorERE.ToList();
            if (listaTrabajadorERE != null && listaTrabajadorERE.Count > 0)
            {
                // The loop walks a snapshot of the ids and looks each record up again in the
                // materialized list before handing it to EreService.
                IList<int> ids = listaTrabajadorERE.Select(x => x.Id).ToList();
                foreach (var id in ids)
                {
                    var trabajadorERE = listaTrabajadorERE.FirstOrDefault(x => x.Id == id);
                    if (trabajadorERE != null) EreService.BorrarTrabajadorCompleto(trabajadorERE);
                }
            }
            if (ficha.DatosIdentificacion != null)
            {
                if(ficha.DatosIdentificacion.ConvenioColectivo != null)
                {
                    // Only the reference to the collective agreement is cleared; the agreement
                    // record itself is not marked for deletion here.
                    ficha.DatosIdentificacion.ConvenioColectivo = null;
                }
                // The address is marked before the identification data that owns it, keeping the
                // child-before-parent order used throughout the method.
                RepositoryFactory.MarkAsDeleted<Domicilio>(ficha.DatosIdentificacion.Domicilio);
                RepositoryFactory.MarkAsDeleted<DatosIdentificacion>(ficha.DatosIdentificacion);
            }
            if (ficha.DatosContrato != null)
            {
                RepositoryFactory.MarkAsDeleted<DatosBaja>(ficha.DatosContrato.DatosBaja);
                RepositoryFactory.MarkAsDeleted<Domain.Entities.Trabajadores.ProrrogaContrato>(ficha.DatosContrato.HistoricoDeProrrogas);
                RepositoryFactory.MarkAsDeleted<Domain.Entities.Trabajadores.DatosContratoAdicional>(ficha.DatosContrato.DatosContratoAdicionales);
                RepositoryFactory.MarkAsDeleted<Domain.Entities.Trabajadores.DatosAfiliacion>(ficha.DatosContrato.DatosContratoAfiliacion);

                // Bonus ids are copied first, and each bonus is then found by id and marked, so
                // the marking pass does not enumerate Bonificaciones directly.
                IList<int> bIds = ficha.DatosContrato.Bonificaciones.Select(b => b.Id).ToList();
                foreach (int id in bIds)
                {
                    RepositoryFactory.MarkAsDeleted<BonificacionTrabajador>(ficha.DatosContrato.Bonificaciones.Where(b => b.Id == id).FirstOrDefault<BonificacionTrabajador>());
                }

                // Clauses with Id 0 are left out because Delete works by id. For example, ids {5,
                // 0, 8} result in Delete(5) and Delete(8).
                IList<int> ids = ficha.DatosContrato.ClausulasTrabajador.Where(x => x.Id != 0).Select(x => x.Id).ToList();
                foreach (var id in ids)
                {
                    RepositoryFactory.Delete<Domain.Entities.Trabajadores.ClausulaContratoTrabajador>(id);
                }
                // The contract is marked last, after its leave data, extensions, additional data,
                // affiliation, bonuses and clauses.
                RepositoryFactory.MarkAsDeleted<DatosContrato>(ficha.DatosContrato);
            }
            if (ficha.DatosParametros != null)
            {
                if (ficha.DatosParametros.IndicadoresCalculo != null)
                {
                    // Calculation conditions go before the IndicadoresCalculo that holds them, and
                    // the bank data goes before the payment forms, ahead of DatosParametros.
                    RepositoryFactory.MarkAsDeleted<CondicionCalculoTrabajador>(ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador);
                    RepositoryFactory.MarkAsDeleted<Domain.Entities.Trabajadores.Parametros.IndicadoresCalculo>(ficha.DatosParametros.IndicadoresCalculo);
                }
                if (ficha.DatosParametros.FormasPago != null)
                {
                    RepositoryFactory.MarkAsDeleted<Domain.Entities.Trabajadores.Parametros.DatosCCCPago>(ficha.DatosParametros.FormasPago.DatosCCCPago);
                    RepositoryFactory.MarkAsDeleted<Domain.Entities.Trabajadores.Parametros.DatosFormasPago>(ficha.DatosParametros.FormasPago);
                }
                RepositoryFactory.MarkAsDeleted<Domain.Entities.Trabajadores.Parametros.DatosParametros>(ficha.DatosParametros);
            }
            if (ficha.DatosIrpf != null)
            {
                RepositoryFactory.MarkAsDeleted<Descendiente>(ficha.DatosIrpf.Descendientes);
                RepositoryFactory.MarkAsDeleted<Ascendiente>(ficha.DatosIrpf.Ascendientes);
                RepositoryFactory.MarkAsDeleted<ImporteFijoIrpf>(ficha.DatosIrpf.ImportesFijosIrpf);
                // IRPF calculation rows are matched by the plain IdFicha column and passed to
                // CalculoIRPFService as a query rather than through a navigation property.
                IQueryable<DatosCalculoIRPF> lista = RepositoryFactory.GetAll<DatosCalculoIRPF>().Where(d => d.IdFicha == ficha.Id);
                CalculoIRPFService.Delete(lista);

                RepositoryFactory.MarkAsDeleted<DatosIRPF>(ficha.DatosIrpf);
            }
            if (ficha.DatosConceptosSalariales != null)
            {
                // This loop only ends when the list is empty. It therefore relies on MarkAsDeleted
                // taking element 0 out of ConceptosSalarialesTrabajador on each pass, after the
                // master concept, associated concepts and parents links of that element have been
                // cleared.
                while (ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador != null && ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Count > 0)
                {
                    ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador[0].ConceptoSalarialMaestro = null;
                    ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador[0].ConceptosAsociados.Clear();
                    ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador[0].Parents.Clear();
                    RepositoryFactory.MarkAsDeleted<ConceptoSalarialTrabajador>(ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador[0]);
                }
                // After the loop, the remaining collection and then the container of salary
                // concepts are marked.
                RepositoryFactory.MarkAsDeleted<ConceptoSalarialTrabajador>(ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador);
                RepositoryFactory.MarkAsDeleted<DatosConceptosSalarialesTrabajador>(ficha.DatosConceptosSalariales);
            }
            // Department associations are marked without a null check, so Departamentos is
            // expected to be set.
            RepositoryFactory.MarkAsDeleted<DepartamentoAsociado>(ficha.Departamentos);
            if (ficha.Variaciones != null)
            {
                // Variations are processed through a copy of their ids, and each one is fetched
                // again by id before its subtype-specific children are removed.
                IList<int> idsVariaciones = ficha.Variaciones.Select(v => v.Id).ToList();
                foreach (int idVariacion in idsVariaciones)
                {
                    VariacionBase variacion = ficha.Variaciones.Where(v => v.Id == idVariacion).FirstOrDefault();
                    if (variacion != null)
                    {
                        // For an IT period variation, the accident report is deleted by id and
                        // each INSS document is marked individually before the variation itself is
                        // deleted.
                        if (variacion as VariacionPeriodoIT != null)
                        {
                            VariacionPeriodoIT varIT = variacion as VariacionPeriodoIT;
                            if (varIT.ParteAccidente != null) RepositoryFactory.Delete<DatosParteAccidente>(varIT.ParteAccidente.Id);

                            IList<int> idDocINSS = varIT.DocumentosINSS.Select(m => m.Id).ToList();
                            foreach (int idDoc in idDocINSS)
                            {
                                FDI docINSS = varIT.DocumentosINSS.Where(m => m.Id == idDoc).First();
                                RepositoryFactory.MarkAsDeleted<FDI>(docINSS);
                            }
                        }
                        else if (variacion as VariacionSalariosTramitacion != null)
                        {

                            VariacionSalariosTramitacion varST = variacion as VariacionSalariosTramitacion;
                            // The bases reguladoras are copied with ToList before being marked, so
                            // the loop does not run directly over the live collection.
                            var basesReguladoras = varST.BasesReguladoras.ToList(); 
                            foreach (var baseRegu in basesReguladoras)
                            {
                                RepositoryFactory.MarkAsDeleted<BaseReguradoraSalariosTramitacion>(baseRegu);
                            }                           
                        }
                        
                        // Each variation is deleted by id once its own children are gone, and
                        // after the loop the whole collection is also passed to DeleteRange.
                        RepositoryFactory.Delete<VariacionBase>(variacion.Id);
                    }
                }
                RepositoryFactory.DeleteRange<VariacionBase>(ficha.Variaciones);
            }
            // Affiliation movements are removed through MovimientoAfiliacionService one id at a
            // time. MovimientosAfiliacion is read without a null check.
            IList<int> idsMovimientos = ficha.MovimientosAfiliacion.Select(m => m.Id).ToList();
            foreach (int id in idsMovimientos)
            {
                MovimientoAfiliacionService.Delete(id);
            }

            // The ficha is deleted by id only after all of its sections have been handled above.
            RepositoryFactory.Delete<Domain.Entities.Trabajadores.Ficha>(ficha.Id);
        }
        #endregion
    }
}
