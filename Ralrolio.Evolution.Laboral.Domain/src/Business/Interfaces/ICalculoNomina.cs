/*
 * Describes one payroll calculation for a worker between FechaInicio and FechaFin, and is the
 * input that every IConceptoCalculator method takes. It exposes the period's day and hour counts
 * split by status, together with the worker, contract, ficha and centro. It also exposes
 * normalized bases, contribution percentages and monthly limits, IRPF percentages, concept lists,
 * variations, extra pays and settlement amounts. Most members are get-only. DiasAbsentismo,
 * DiasPermisoNoRetribuido, ImportePagasDistribuidasFiniquito, ConceptosEspecialesPorEspecie and
 * ConceptosSalarialesTrabajador have setters, so callers can replace them after the object exists.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface ICalculoNomina
    {
        /// <summary>
        /// The day and hour counts are decimal and can hold fractional days; only TotalFestivos and
        /// TotalDomingos are int.
        /// </summary>
        DateTime FechaInicio { get; }
        decimal DiasMes { get; }
        decimal DiasMesBases { get; }
        decimal DiasDevengados { get; }
        decimal DiasActivos { get; }        
        decimal DiasLaborales { get; }
        decimal DiasBajaDevengados { get; }
        decimal FestivosDeBaja { get; }
        decimal DiasBajaCotizados { get; }
        decimal DiasLunesAViernes { get; }
        decimal DiasLunesAViernesDeBaja { get; }
        decimal DomingosFestivosDeBaja { get; }
        decimal DomingosDeBaja { get; }
        decimal DiasLunesASabado { get; }
        decimal DiasLunesASabadoDeBaja { get; }
        decimal DiasAsuntosPropios { get; }
        /// <summary>
        /// DiasAbsentismo is settable. Since decimal is a value type, any code that read the old
        /// value keeps the old figure after it is replaced.
        /// </summary>
        decimal DiasAbsentismo { get; set; }
        decimal HorasDevengadas { get; }
        decimal HorasExtraTipo1 { get; }
        decimal HorasExtraTipo2 { get; }
        decimal HorasExtraEstructuralesTipo1 { get; }
        decimal HorasExtraEstructuralesTipo2 { get; }
        decimal HorasNoturnas { get; }
        decimal HorasFestivas { get; }
        decimal HorasFestivasNocturnas { get; }
        decimal HorasComplementarias { get; }
        decimal HorasComplementariasFestivas { get; }
        decimal HorasComplementariasFestivasNocturnas { get; }
        decimal HorasComplementariasTotal { get; }
        decimal DiasVacaciones { get; }
        decimal DiasHuelga { get; }
        decimal DiasInactividad { get; }
        decimal DiasSancion { get; }
        decimal DiasEreDevengados { get; }
        decimal DiasEreCotizados { get; }
        decimal DiasPermisoNoRetribuido { get; set; }
        decimal DiasCotizadosBaseMinimaAbsentismo { get; }
        decimal DiasCotizadosBaseMinimaPermisoNoRetribuido { get; }
        decimal ImportePagasDistribuidas { get; }
        decimal ImportePagasDistribuidasFiniquito { get; set; }
        int TotalFestivos { get; }
        int TotalDomingos { get; }
        decimal NumSemanas { get; }
        DateTime FechaFin { get; }
        Trabajador Trabajador { get; }
        Contrato Contrato { get; }
        Ficha Ficha { get; }
        Centro Centro { get; }
        /// <summary>
        /// The normalized bases are plain values. The monthly minimum and maximum limits come both
        /// as properties and as Obtener methods that take the contributed active days.
        /// </summary>
        decimal BCCNormalizada { get; }
        decimal BCPNormalizada { get; }
        decimal ImporteIrpf { get; }
        TipoCalculoNominaEnum TipoCalculoNomina { get; }
        decimal TotalPorcentajesCPTrabajador { get; }
        decimal TotalPorcentajeFormacionProfesionalTrabajador { get; }
        decimal TotalPorcentajeDesempleoTrabajador { get; }
        decimal TotalPorcentajeFogasaTrabajador { get; }
        decimal TotalPorcentajeCCTrabajador { get; }
        decimal MaximoMesCalculadoCC { get; }
        decimal MaximoMesCalculadoCP { get; }
        decimal MinimoMesCalculadoCC { get; }
        decimal MinimoMesCalculadoCP { get; }
        /// <summary>
        /// Both flags default to false. Optional values are bound at the call site, so a call
        /// through this interface uses these defaults even if an implementation declares different
        /// ones.
        /// </summary>
        decimal ObtenerDiasActivos(DateTime fechaInicio, DateTime fechaFin, bool esPagaExtra = false, bool esGarantia = false);
        /// <summary>
        /// These counts return int, unlike ObtenerDiasActivos, so they are whole days.
        /// </summary>
        int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin);
        int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin);
        decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta);
        decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta);
        decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta);
        decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta);
        /// <summary>
        /// The concept code is a nullable int, so null is a valid argument here. Which percentage a
        /// null code selects depends on the implementation.
        /// </summary>
        decimal GetPorcentajeIRPF(int? codigoConceptoDeduccion);
        decimal GetPorcentajeIRPFNominaAnterior(int? codigoConceptoDeduccion);
        /// <summary>
        /// IList exposes Add and Remove to any caller holding the list. Only
        /// ConceptosEspecialesPorEspecie and ConceptosSalarialesTrabajador allow the list itself to
        /// be replaced.
        /// </summary>
        IList<ConceptoSalarialTrabajador> ConceptosN { get; }
        IList<ConceptoSalarialTrabajador> ConceptosAsuntosPropios { get; }
        IList<ConceptoSalarialTrabajador> ConceptosVacacionesPeriodo { get; }
        IList<ConceptoSalarialTrabajador> ConceptosPagoEnEspecie { get; }
        IList<ConceptoSalarialTrabajador> ConceptosEspeciesLiquidas { get; }
        IList<ConceptoSalarialTrabajador> ConceptosSalariales { get; }
        IList<ConceptoSalarialTrabajador> ConceptosSalarialesEInformativos { get; }
        IList<ConceptoSalarial> ConceptosEspecialesPorEspecie { get; set; }
        decimal BaseHorasExtra { get; }
        decimal PorcentajeHorasExtraEstructuralTrabajador { get; }
        decimal PorcentajeHorasExtraNormalesTrabajador { get; }
        IEnumerable<VariacionConceptoSalarialTrabajador> UnidadesConceptosSalarialesEspeciales { get; }
        IList<VariacionBase> Variaciones { get; }
        IList<PagaExtraTrabajador> PagasExtra { get; }
        /// <summary>
        /// simulacionNeto defaults to false. The bool result and NominaGenerada report the outcome,
        /// and Nomina exposes the generated payroll.
        /// </summary>
        bool GenerarNomina(bool simulacionNeto = false);
        Nomina Nomina { get; }
        bool NominaGenerada { get; }
        bool TieneConceptosRoI { get; }
        bool TieneConceptosN { get; }
        bool TieneConceptosOoU { get; }
        bool TieneVariacionDiasLunesASabado { get; }
        bool TieneVariacionDiasLunesAViernes { get; }
        bool TieneVariacionHorasDevengadas { get; }
        /// <summary>
        /// The day count comes back in numDias. An implementation must assign it on every path,
        /// including when it returns false.
        /// </summary>
        bool HasDiasPagaExtra(PagaExtra paga, out decimal numDias);
        ConceptoSalarialTrabajador GetConceptoSalarialTrabajador(ConceptoSalarial conceptoSalarial);
        /// <summary>
        /// importe is passed by ref, so the reduction overwrites the caller's variable instead of
        /// returning a new amount.
        /// </summary>
        void AplicarReduccionSalarial(ref decimal importe);
        bool AplicaParticularidad(ParticularidadesEnum particularidad);
        /// <summary>
        /// Each of these four takes a PagaExtra and returns a decimal day count for one kind of
        /// leave, measured against that extra pay.
        /// </summary>
        decimal DiasMaternidadPaternidad(PagaExtra diasDescuentoPagaExtra);
        decimal DiasRiesgoEmbarazo(PagaExtra pagaExtra);
        decimal DiasEnfermedadComun(PagaExtra pagaExtra);
        decimal DiasAccidenteLaboral(PagaExtra pagaExtra);
        decimal ImporteIndemnizacion { get; }
        decimal ImporteVacacionesNoDisfrutadas { get; }
        decimal DiasVacacionesNoDisfrutadas { get; }
        bool HasImporteDiasVacacionesNoDisfrutadas { get; }
        decimal ImporteDiasVacacionesNoDisfrutadas { get; }
        decimal ImporteIndeminizacionesPrestacionesYGarantias { get; }
        decimal ImporteDiasVacaciones { get; }
        decimal ImporteFaltaPreaviso { get; }
        IList<ConceptoSalarialTrabajador> ConceptosSalarialesTrabajador { get; set; }
    }
}
