/*
 * Declares the arrears service, with separate DatosAtrasoDto and DatosAtrasoListDto types. Manual
 * arrears are read and calculated one at a time against a DatosAtrasoDto, and GetNextRevision
 * supplies a revision number for it. Automatic arrears are computed for a list of workers from
 * devengo, distribution and control dates, a motive, a calculation criterion and a concept
 * collection. SaveOrUpdateAtrasosAutomaticos does this for one worker and returns the resulting
 * DatosAtrasoDto. Removal is offered at several scopes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas
{
    public interface IDatosAtrasoService : IBaseService<DatosAtrasoDto, DatosAtrasoListDto>
    {
        IList<AtrasoDto> GetAtrasosManuales(DatosAtrasoDto datosAtraso);

        /// <summary>
        /// Returns a plain int computed from the DatosAtrasoDto, which can then serve as the
        /// revision argument of the automatic-arrears methods.
        /// </summary>
        int GetNextRevision(DatosAtrasoDto datosAtraso);

        /// <summary>
        /// Takes the parent data and one arrear and returns an AtrasoDto, so callers should use the
        /// returned value.
        /// </summary>
        AtrasoDto CalcularAtrasoManual(DatosAtrasoDto datosAtraso, AtrasoDto atraso);

        /// <summary>
        /// Deletion comes at three scopes: a single arrear identified by both the parent id and its
        /// own id, the arrears of a DatosAtraso domain entity, and the arrears data of a ficha id.
        /// </summary>
        void EliminarAtraso(int datosAtrasoId, int atrasoId);

        void EliminarAtrasos(DatosAtraso datosAtraso);

        void EliminarDatosAtrasos(int fichaId);

        /// <summary>
        /// The concept collection is an ObservableCollection paired with criterioCalculo. The
        /// remaining bool flags and the PorcentajeIRPFAtrasoEnum have no defaults and must all be
        /// supplied.
        /// </summary>
        IEnumerable<DatosAtrasoDto> GetAtrasosAutomaticos(IList<TrabajadorListadoDto> trabajadores, DateTime fechaDevengo, int revision,
            DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta,
            DateTime fechaControl, MotivoAtrasoEnum motivo, CriterioDeCalculoEnum criterioCalculo,
            ObservableCollection<ConceptoSalarialDto> conceptosIncluirExculir,
            bool abonarConceptosSalarialesNoExistentesConAnterioridad,
            bool descontarAtrasosAnteriores, bool tratarImportesNegativos, PorcentajeIRPFAtrasoEnum porcentajeIRPFAtraso);

        /// <summary>
        /// Takes a concrete List of workers, unlike the IList parameters elsewhere in these
        /// contracts, so a plain IList value has to be converted before the call.
        /// </summary>
        IList<DatosAtrasoDto> GetDatosAtrasoListado(List<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal);

        /// <summary>
        /// Covers a single TrabajadorListadoDto instead of a list. It adds a nullable recargo and
        /// three flags, for bonificaciones, prestación and company-paid cotización, and returns one
        /// DatosAtrasoDto.
        /// </summary>
        DatosAtrasoDto SaveOrUpdateAtrasosAutomaticos(TrabajadorListadoDto trabajador, DateTime fechaDevengo, int revision, DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime fechaControl, MotivoAtrasoEnum motivo, CriterioDeCalculoEnum criterioCalculo, ObservableCollection<ConceptoSalarialDto> conceptosIncluirExculir, bool abonarConceptosSalarialesNoExistentesConAnterioridad, bool descontarAtrasosAnteriores, bool noIncluirImportesNegativos, PorcentajeIRPFAtrasoEnum porcentajeIRPFAtraso, decimal? recargo, bool calcularBonificaciones, bool calcularPrestacion, bool cotizacionACargoEmpresa);
    }
}
