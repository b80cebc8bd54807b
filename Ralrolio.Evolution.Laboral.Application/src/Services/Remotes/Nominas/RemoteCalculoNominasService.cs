namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Nominas
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
    using Ralrolio.Evolution.Laboral.Domain.Calculos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Evolution.WCF.Client;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Clase RemoteCalculoNominasService
    /// </summary>
    public class RemoteCalculoNominasService : InvokationService, ICalculoNominasService
    {
        /// <summary>
        /// Constructor del servicio remoto de calculo de nominas
        /// </summary>
        /// <param name="configurationProvider">Configuraciones recibidas del Provider</param>
        public RemoteCalculoNominasService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        /// <summary>
        /// Aplicars the antiguedad.
        /// </summary>
        /// <param name="fechaInicio">The fecha inicio.</param>
        /// <param name="fechaFin">The fecha fin.</param>
        /// <param name="ficha">The ficha.</param>
        /// <param name="guardar">if set to <c>true</c> [guardar].</param>
        public void AplicarAntiguedad(DateTime fechaInicio, DateTime fechaFin, Domain.Entities.Trabajadores.Ficha ficha, bool guardar = false)
        {
            // This class both implements ICalculoNominasService and calls that same interface
            // through Invoke, so every member here is a pure pass-through. Renaming or reordering
            // a parameter in the interface means changing the signature and the forwarded call
            // together. guardar defaults to false here, unlike CalcularNomina, where it defaults
            // to true.
            this.Invoke<ICalculoNominasService>(p => p.AplicarAntiguedad(fechaInicio, fechaFin, ficha, guardar));
        }

        /// <summary>
        /// Calculars the finiquito.
        /// </summary>
        /// <param name="trabajador">The trabajador.</param>
        /// <param name="fechaIncio">The fecha incio.</param>
        /// <param name="fechaFin">The fecha fin.</param>
        /// <param name="mantenerPorcentajeIRPFCalculado">if set to <c>true</c> [mantener porcentaje IRPF calculado].</param>
        /// <param name="recalculoPagasExtra">if set to <c>true</c> [recalculo pagas extra].</param>
        /// <returns>
        /// CalculoFiniquitos
        /// </returns>
        public CalculoFiniquitos CalcularFiniquito(Domain.Entities.Trabajadores.Trabajador trabajador, DateTime fechaIncio, DateTime fechaFin, bool mantenerPorcentajeIRPFCalculado = false, bool recalculoPagasExtra = true)
        {
            // The interface's own defaults never take effect, because every optional argument is
            // passed on explicitly. A caller that omits recalculoPagasExtra sends true, and one
            // that omits mantenerPorcentajeIRPFCalculado sends false.
            return this.Invoke<ICalculoNominasService, CalculoFiniquitos>(p => p.CalcularFiniquito(trabajador, fechaIncio, fechaFin, mantenerPorcentajeIRPFCalculado, recalculoPagasExtra));
        }

        /// <summary>
        /// Calculars the nomina.
        /// </summary>
        /// <param name="trabajador">The trabajador.</param>
        /// <param name="fechaIncio">The fecha incio.</param>
        /// <param name="fechaFin">The fecha fin.</param>
        /// <param name="calculoFiniquito">The calculo finiquito.</param>
        /// <param name="guardar">if set to <c>true</c> [guardar].</param>
        /// <param name="shouldThrowException">if set to <c>true</c> [should throw exception].</param>
        /// <param name="simulacionIRPF">if set to <c>true</c> [simulacion irpf].</param>
        /// <param name="recalcularPagaExtra">if set to <c>true</c> [recalcular paga extra].</param>
        /// <returns>
        /// Nomina
        /// </returns>
        public Nomina CalcularNomina(Domain.Entities.Trabajadores.Trabajador trabajador, DateTime fechaIncio, DateTime fechaFin,
            CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true, decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, bool simulacionIRPF = false, bool recalcularPagaExtra = true, IList<Nomina> nominasSimuladas = null,
            bool borrarAcumuladoIrpf = true, bool mantenerPorcentajeIrpf = false)
        {
            // The arguments are passed by position, and several share the type bool. If two bool
            // parameters swap places in the interface, this still compiles but sends each value to
            // the wrong flag. Callers that omit guardar and borrarAcumuladoIrpf send true for
            // both, while a null calculoFiniquito or nominasSimuladas is forwarded as null, not
            // replaced.
            return this.Invoke<ICalculoNominasService, Nomina>(p => p.CalcularNomina(trabajador, fechaIncio, fechaFin,
                calculoFiniquito, guardar, shouldThrowException, importeExentoEjercicioSimuladoIrpfRD349, simulacionIRPF, recalcularPagaExtra, nominasSimuladas, borrarAcumuladoIrpf, mantenerPorcentajeIrpf));
        }

        /// <summary>
        /// Calculars the nominas salario tramitacion.
        /// </summary>
        /// <param name="trabajador">The trabajador.</param>
        /// <param name="ficha">The ficha.</param>
        /// <returns>
        /// IList ResultadoCalculoNomina
        /// </returns>
        public IList<ResultadoCalculoNomina> CalcularNominasSalarioTramitacion(Domain.Entities.Trabajadores.Trabajador trabajador, Domain.Entities.Trabajadores.Ficha ficha)
        {
            // This method has no optional parameters, so the trabajador and ficha given by the
            // caller are the only input forwarded.
            return this.Invoke<ICalculoNominasService, IList<ResultadoCalculoNomina>>(p => p.CalcularNominasSalarioTramitacion(trabajador, ficha));
        }

        /// <summary>
        /// Crears the calculo nomina.
        /// </summary>
        /// <param name="trabajador">The trabajador.</param>
        /// <param name="fechaInicio">The fecha inicio.</param>
        /// <param name="fechaFin">The fecha fin.</param>
        /// <param name="ficha">The ficha.</param>
        /// <param name="centro">The centro.</param>
        /// <param name="shouldThrowException">if set to <c>true</c> [should throw exception].</param>
        /// <param name="anyadirDeudas">if set to <c>true</c> [anyadir deudas].</param>
        /// <param name="guardar">if set to <c>true</c> [guardar].</param>
        /// <param name="calculoFiniquito">The calculo finiquito.</param>
        /// <param name="excluirConceptosRetribucionIRPF">if set to <c>true</c> [excluir conceptos retribucion irpf].</param>
        /// <param name="excluirConceptosVariableIRPF">if set to <c>true</c> [excluir conceptos variable irpf].</param>
        /// <param name="simulacionIRPF">if set to <c>true</c> [simulacion irpf].</param>
        /// <returns>
        /// CalculoNominaBase
        /// </returns>
        public CalculoNominaBase CrearCalculoNomina(Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, Domain.Entities.Trabajadores.Ficha ficha, Domain.Entities.Empresas.Centro centro,
            bool shouldThrowException = true, bool anyadirDeudas = true, bool guardar = true, CalculoFiniquitos calculoFiniquito = null, bool excluirConceptosRetribucionIRPF = false,
            bool excluirConceptosVariableIRPF = false, bool simulacionIRPF = false, IList<ReciboPagaExtra> pagasExtrasCalculadas = null, IList<Nomina> nominasSimuladas = null, IList<ConceptoSalarial> conceptosIncluidosExcluidos = null,
            CriterioDeCalculoEnum? criterioCalculoAtraso = null, bool abonarConceptosSalarialesNoExistentesConAnterioridad = false, DateTime? periodoDevengoAtraso = null, DateTime? fechaInicioAtraso = null, DateTime? fechaFinAtraso = null, Dictionary<int, decimal> irpfsCalculados = null)
        {
            // All twenty-one arguments are passed by position, including eight bool flags and
            // several nullable dates. Keep this order identical to the interface's parameter list,
            // since swapping two values of the same type compiles without error. Null lists, the
            // null dictionary and null atraso dates are forwarded unchanged.
            return this.Invoke<ICalculoNominasService, CalculoNominaBase>(p => p.CrearCalculoNomina(trabajador, fechaInicio, fechaFin, ficha, centro,
                shouldThrowException, anyadirDeudas, guardar, calculoFiniquito, excluirConceptosRetribucionIRPF, excluirConceptosVariableIRPF, simulacionIRPF, pagasExtrasCalculadas, nominasSimuladas, conceptosIncluidosExcluidos, criterioCalculoAtraso, abonarConceptosSalarialesNoExistentesConAnterioridad, periodoDevengoAtraso, fechaInicioAtraso, fechaFinAtraso,irpfsCalculados));
        }

        /// <summary>
        /// Limpiar el acumulado de IRPF de un ejercicio en una liquidacion
        /// </summary>
        /// <param name="nomina">The nomina.</param>
        public void EliminarAcumuladoIRPF(Nomina nomina)
        {
            // Invoke with a single type argument is used because nothing is returned. The nomina
            // is handed over as given.
            this.Invoke<ICalculoNominasService>(p => p.EliminarAcumuladoIRPF(nomina));
        }

        /// <summary>
        /// Eliminars the conceptos.
        /// </summary>
        /// <param name="sueldo">The sueldo.</param>
        public void EliminarConceptos(Domain.Entities.Nominas.Sueldo sueldo)
        {
            // Passes the sueldo through unchanged, with no local check.
            this.Invoke<ICalculoNominasService>(p => p.EliminarConceptos(sueldo));
        }

        /// <summary>
        /// Eliminars the datos finiquito.
        /// </summary>
        /// <param name="datosFiniquito">The datos finiquito.</param>
        public void EliminarDatosFiniquito(Domain.Entities.Trabajadores.DatosFiniquito datosFiniquito)
        {
            // Passes datosFiniquito through unchanged, with no local check.
            this.Invoke<ICalculoNominasService>(p => p.EliminarDatosFiniquito(datosFiniquito));
        }

        /// <summary>
        /// Eliminars the liquidacion.
        /// </summary>
        /// <param name="liquidacion">The liquidacion.</param>
        public void EliminarLiquidacion(Liquidacion liquidacion)
        {
            // Passes the liquidacion through unchanged, with no local check.
            this.Invoke<ICalculoNominasService>(p => p.EliminarLiquidacion(liquidacion));
        }

        /// <summary>
        /// Eliminars the liquidaciones.
        /// </summary>
        /// <param name="fichaId">The ficha identifier.</param>
        public void EliminarLiquidaciones(int fichaId)
        {
            // Only the identifier is sent, so the caller needs no loaded ficha. The value is
            // forwarded without a range check, and 0 or a negative id reaches the service as is.
            this.Invoke<ICalculoNominasService>(p => p.EliminarLiquidaciones(fichaId));
        }

        /// <summary>
        /// Eliminars the nomina.
        /// </summary>
        /// <param name="nomina">The nomina.</param>
        /// <param name="borrarAcumuladoIrpf">if set to <c>true</c> [borrar acumulado irpf].</param>
        public void EliminarNomina(Nomina nomina, bool borrarAcumuladoIrpf = true)
        {
            // When borrarAcumuladoIrpf is omitted, true is sent.
            this.Invoke<ICalculoNominasService>(p => p.EliminarNomina(nomina, borrarAcumuladoIrpf));
        }

        /// <summary>
        /// Eliminars the nominas.
        /// </summary>
        /// <param name="fichaId">The ficha identifier.</param>
        public void EliminarNominas(int fichaId)
        {
            // Only the identifier is sent, and the value is forwarded without a range check.
            this.Invoke<ICalculoNominasService>(p => p.EliminarNominas(fichaId));
        }

        /// <summary>
        /// Elimina todos los datos de una nomina para que se pueda volver a recalcular
        /// </summary>
        /// <param name="trabajador">The trabajador.</param>
        /// <param name="fechaInicio">The fecha inicio.</param>
        /// <param name="fechaFin">The fecha fin.</param>
        /// <param name="borrarAcumuladoIrpf">if set to <c>true</c> [borrar acumulado irpf].</param>
        public void EliminarNominasAnteriores(Trabajador trabajador, DateTime fechaInicio, DateTime fechaFin, bool borrarAcumuladoIrpf = true)
        {
            // This is the only EliminarNominasAnteriores overload that carries
            // borrarAcumuladoIrpf, and omitting it sends true. The dates are forwarded without
            // checking that fechaInicio is not after fechaFin.
            this.Invoke<ICalculoNominasService>(p => p.EliminarNominasAnteriores(trabajador, fechaInicio, fechaFin, borrarAcumuladoIrpf));
        }

        /// <summary>
        /// Elimina todos los datos de una nomina para que se pueda volver a recalcular
        /// </summary>
        /// <param name="ficha">The ficha.</param>
        /// <param name="fechaInicio">The fecha inicio.</param>
        /// <param name="fechaFin">The fecha fin.</param>
        public void EliminarNominasAnteriores(Domain.Entities.Trabajadores.Ficha ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            // This overload sends no borrarAcumuladoIrpf flag, so that choice rests with the
            // matching overload on the interface.
            this.Invoke<ICalculoNominasService>(p => p.EliminarNominasAnteriores(ficha, fechaInicio, fechaFin));
        }

        /// <summary>
        /// Elimina todos los datos de una nomina para que se pueda volver a recalcular
        /// </summary>
        /// <param name="fichaId">The ficha identifier.</param>
        /// <param name="fechaInicio">The fecha inicio.</param>
        /// <param name="fechaFin">The fecha fin.</param>
        public void EliminarNominasAnteriores(int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            // This overload is identified only by fichaId and sends no borrarAcumuladoIrpf flag.
            // The dates are forwarded unchecked.
            this.Invoke<ICalculoNominasService>(p => p.EliminarNominasAnteriores(fichaId, fechaInicio, fechaFin));
        }

        /// <summary>
        /// Obtenemos las variaciones entidad que se vayan a procesar en este periodo
        /// </summary>
        /// <param name="fichaActiva">The ficha activa.</param>
        /// <param name="fechaInicio">The fecha inicio.</param>
        /// <param name="fechaFin">The fecha fin.</param>
        public IList<VariacionBase> ObtenerVariacionesDelPeridodo(Domain.Entities.Trabajadores.Ficha fichaActiva, DateTime fechaInicio, DateTime fechaFin)
        {
            // The misspelled name comes from ICalculoNominasService and must match it exactly. The
            // returned list is whatever Invoke yields, with no local null handling.
            return this.Invoke<ICalculoNominasService, IList<VariacionBase>>(p => p.ObtenerVariacionesDelPeridodo(fichaActiva, fechaInicio, fechaFin));
        }
    }
}
