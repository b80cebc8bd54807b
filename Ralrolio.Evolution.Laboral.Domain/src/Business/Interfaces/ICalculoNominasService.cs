/*
 * Service entry points for a worker's payroll. It computes a single payroll with CalcularNomina, a
 * settlement with CalcularFiniquito, and the salario de tramitación payrolls for a ficha. It
 * builds a CalculoNominaBase with CrearCalculoNomina, applies seniority and reads a period's
 * variations. It also deletes payrolls, settlements, IRPF accumulations, settlement data and
 * concepts.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Interfaces
{
    public interface ICalculoNominasService
    {
        /// <summary>
        /// Every parameter after fechaFin is optional. Because the defaults are fixed at the call
        /// site, callers of this interface get guardar and shouldThrowException as true unless they
        /// pass other values.
        /// </summary>
        Nomina CalcularNomina(Trabajador trabajador, DateTime fechaIncio, DateTime fechaFin, CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, bool simulacionIRPF = false, bool recalcularPagaExtra = true, IList<Nomina> nominasSimuladas = null, bool borrarAcumuladoIrpf = true, bool mantenerPorcentajeIrpf = false);
        IList<ResultadoCalculoNomina> CalcularNominasSalarioTramitacion(Trabajador trabajador, Ficha ficha);
        CalculoFiniquitos CalcularFiniquito(Trabajador trabajador, DateTime fechaIncio, DateTime fechaFin, bool mantenerPorcentajeIRPFCalculado = false, bool recalculoPagasExtra = true);
        /// <summary>
        /// The three overloads select by worker, by ficha or by ficha id. Only the worker overload,
        /// like EliminarNomina, exposes borrarAcumuladoIrpf, which defaults to true.
        /// </summary>
        void EliminarNominasAnteriores(Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, bool borrarAcumuladoIrpf = true);
        void EliminarNominasAnteriores(Ficha ficha, DateTime fechaInicio, DateTime fechaFin);
        void EliminarNominasAnteriores(int fichaId, DateTime fechaInicio, DateTime fechaFin);
        void EliminarNomina(Nomina nomina, bool borrarAcumuladoIrpf = true);
        void EliminarLiquidacion(Liquidacion liquidacion);
        void EliminarAcumuladoIRPF(Nomina nomina);
        void EliminarDatosFiniquito(DatosFiniquito datosFiniquito);
        /// <summary>
        /// Beyond the first five parameters, every argument is optional. Several of them are
        /// collections, dates or nullable values that default to null, so an implementation must
        /// handle each one when it is absent.
        /// </summary>
        CalculoNominaBase CrearCalculoNomina(Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, Ficha ficha, Centro centro, bool shouldThrowException = true, bool anyadirDeudas = true, bool guardar = true, CalculoFiniquitos calculoFiniquito = null, bool excluirConceptosRetribucionIRPF = false, bool excluirConceptosVariableIRPF = false, bool simulacionIRPF = false, IList<ReciboPagaExtra> pagasExtrasCalculadas = null, IList<Nomina> nominasSimuladas = null, IList<ConceptoSalarial> conceptosIncluidosExcluidos = null, CriterioDeCalculoEnum? criterioCalculoAtraso = null, bool abonarConceptosSalarialesNoExistentesConAnterioridad = false, DateTime? periodoDevengoAtraso = null, DateTime? fechaInicioAtraso = null, DateTime? fechaFinAtraso = null, Dictionary<int, decimal> irpfsCalculados = null);
        void AplicarAntiguedad(DateTime fechaInicio, DateTime fechaFin, Ficha ficha, bool guardar = false);
        IList<VariacionBase> ObtenerVariacionesDelPeridodo(Ficha fichaActiva, DateTime fechaInicio, DateTime fechaFin);
        void EliminarNominas(int fichaId);
        void EliminarLiquidaciones(int fichaId);
        void EliminarConceptos(Sueldo sueldo);
    }
}
