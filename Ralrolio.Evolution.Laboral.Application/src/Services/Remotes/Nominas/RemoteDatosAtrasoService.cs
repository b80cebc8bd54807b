/*
 * Implements IDatosAtrasoService as a pass-through. Each operation builds a lambda that calls the
 * same-named member of IDatosAtrasoService with the arguments it received, passes that lambda to
 * the inherited Invoke, and returns Invoke's result, or nothing for void members. The class
 * declares no fields, so at this level calls need no particular order. Members not declared here
 * are left to the RemoteComplementariaService base, closed over DatosAtraso, DatosAtrasoDto,
 * DatosAtrasoListDto and IDatosAtrasoService.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Nominas
{
    /// <summary>
    /// The fourth type argument is the same interface the class implements, so the inherited
    /// members and the forwarding methods below target one contract.
    /// </summary>
    public class RemoteDatosAtrasoService : RemoteComplementariaService<DatosAtraso, DatosAtrasoDto, DatosAtrasoListDto, IDatosAtrasoService>, IDatosAtrasoService
    {
        /// <summary>
        /// Nothing is stored here; the provider goes straight to the base constructor.
        /// </summary>
        public RemoteDatosAtrasoService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public AtrasoDto CalcularAtrasoManual(DatosAtrasoDto datosAtraso, AtrasoDto atraso)
        {
           // Both DTOs are forwarded as received, and the AtrasoDto returned is whatever Invoke
           // yields.
           return Invoke<IDatosAtrasoService, AtrasoDto>(p => p.CalcularAtrasoManual(datosAtraso, atraso));
        }

        public void EliminarAtraso(int datosAtrasoId, int atrasoId)
        {
            // Void members use the one-type-parameter Invoke overload, so there is no value to
            // return.
            Invoke<IDatosAtrasoService>(p => p.EliminarAtraso(datosAtrasoId, atrasoId));
        }

        public void EliminarAtrasos(DatosAtraso datosAtraso)
        {
            // This is the only member of the class that takes the domain entity DatosAtraso
            // instead of a DTO or an id.
            Invoke<IDatosAtrasoService>(p => p.EliminarAtrasos(datosAtraso));
        }

        public void EliminarDatosAtrasos(int fichaId)
        {
            Invoke<IDatosAtrasoService>(p => p.EliminarDatosAtrasos(fichaId));
        }

        /// <summary>
        /// The lambda captures all thirteen arguments and passes them in the same order, so adding
        /// or reordering a parameter here must be matched in the interface call.
        /// </summary>
        public IEnumerable<DatosAtrasoDto> GetAtrasosAutomaticos(IList<TrabajadorListadoDto> trabajadores, DateTime fechaDevengo, int revision, DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime fechaControl, MotivoAtrasoEnum motivo, CriterioDeCalculoEnum criterioCalculo, ObservableCollection<ConceptoSalarialDto> conceptosIncluirExculir, bool abonarConceptosSalarialesNoExistentesConAnterioridad, bool descontarAtrasosAnteriores, bool tratarImportesNegativos, PorcentajeIRPFAtrasoEnum porcentajeIRPFAtraso)
        {
            return Invoke<IDatosAtrasoService, IEnumerable<DatosAtrasoDto>>(p => p.GetAtrasosAutomaticos(trabajadores, fechaDevengo, revision, fechaDistribucionDesde, fechaDistribucionHasta, fechaControl, motivo, criterioCalculo, conceptosIncluirExculir, abonarConceptosSalarialesNoExistentesConAnterioridad, descontarAtrasosAnteriores, tratarImportesNegativos, porcentajeIRPFAtraso));
        }

        public IList<AtrasoDto> GetAtrasosManuales(DatosAtrasoDto datosAtraso)
        {
            return Invoke<IDatosAtrasoService, IList<AtrasoDto>>(p => p.GetAtrasosManuales(datosAtraso));
        }

        public IList<DatosAtrasoDto> GetDatosAtrasoListado(List<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal)
        {
           return Invoke<IDatosAtrasoService, IList<DatosAtrasoDto>>(p => p.GetDatosAtrasoListado(trabajadores, periodoInicial, periodoFinal));
        }

        public int GetNextRevision(DatosAtrasoDto datosAtraso)
        {
            return Invoke<IDatosAtrasoService, int>(p => p.GetNextRevision(datosAtraso));
        }

        /// <summary>
        /// Works on one trabajador instead of a list and, after the arguments GetAtrasosAutomaticos
        /// takes, adds recargo, which may be null, and three flags; all seventeen are forwarded in
        /// order.
        /// </summary>
        public DatosAtrasoDto SaveOrUpdateAtrasosAutomaticos(TrabajadorListadoDto trabajador, DateTime fechaDevengo, int revision, DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime fechaControl, MotivoAtrasoEnum motivo, CriterioDeCalculoEnum criterioCalculo, ObservableCollection<ConceptoSalarialDto> conceptosIncluirExculir, bool abonarConceptosSalarialesNoExistentesConAnterioridad, bool descontarAtrasosAnteriores, bool noIncluirImportesNegativos, PorcentajeIRPFAtrasoEnum porcentajeIRPFAtraso, decimal? recargo, bool calcularBonificaciones, bool calcularPrestacion, bool cotizacionACargoEmpresa)
        {
           return Invoke<IDatosAtrasoService, DatosAtrasoDto>(p => p.SaveOrUpdateAtrasosAutomaticos(trabajador, fechaDevengo, revision, fechaDistribucionDesde, fechaDistribucionHasta, fechaControl, motivo, criterioCalculo, conceptosIncluirExculir, abonarConceptosSalarialesNoExistentesConAnterioridad, descontarAtrasosAnteriores, noIncluirImportesNegativos, porcentajeIRPFAtraso, recargo, calcularBonificaciones, calcularPrestacion, cotizacionACargoEmpresa));
        }

        #region IBaseService Members

        /// <summary>
        /// As an explicit interface implementation it is reachable only through an
        /// IBaseService&lt;DatosAtrasoDto, DatosAtrasoListDto&gt; reference, and it takes
        /// precedence over any inherited public GetAll when that interface is mapped.
        /// </summary>
        IList<DatosAtrasoListDto> Ralrolio.Core.Application.Interfaces.IBaseService<DatosAtrasoDto, DatosAtrasoListDto>.GetAll()
        {
            return Invoke<IDatosAtrasoService, IList<DatosAtrasoListDto>>(p => p.GetAll());
        }
        #endregion
    }

}
