namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Implementación del servicio por el listado
    /// </summary>
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Obtiene el registro retributivo
        /// </summary>
        /// <param name="periodoInicial">Periodo inicial a ejecutar</param>
        /// <param name="periodoFinal">Periodo final a ejecutar</param>
        /// <param name="empresasLaboral">Las empresas</param>
        /// <param name="trabajadores">Los trabajadores</param>
        /// <param name="tipoListado">El tipo de listado a realizar</param>
        /// <param name="incluirPagaExtra">Indica si incluye la paga extra o no</param>
        /// <param name="incluirBonusCalculado">Indica si incluye el bonus calculado o no</param>
        /// <param name="incluirBonusDevengado">Indica si incluye el bonus devengado o no</param>
        /// <param name="incluirAtrasoCalculado">Indica si incluye el atraso calculado o no</param>
        /// <param name="incluirAtrasoDevengado">Indica si incluye el attraso devengado</param>
        /// <param name="incluirDetalleTrabajador">Indica si incluye el detalle por trabajador o no</param>
        /// <param name="detalladoPorConcepto">Indica si muestra el detalle por conceptos o por empresa</param>
        /// <param name="mostrarGraficasRetribucionesMedias">Indica si muestra las gráficas de retribuciones medias o no</param>
        /// <param name="dirigidoA">El tipo por el que ordenar el listado (Hombre o Mujer)</param>
        /// <returns>Una lista de listados de registro retributivo</returns>
        public IList<RegistroRetributivoDto> GetRegistroRetributivo(DateTime periodoInicial, DateTime periodoFinal, IList<EmpresaLaboralListadoDto> empresasLaboral, IList<TrabajadorListadoDto> trabajadores, TipoRetribucionEnum tipoListado,
            bool incluirPagaExtra, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirAtrasoCalculado, bool incluirAtrasoDevengado, bool incluirDetalleTrabajador = false, bool detalladoPorConcepto = true, bool mostrarGraficasRetribucionesMedias = true, DirigidoAEnum? dirigidoA = null)
        {
            IList<RegistroRetributivoDto> registrosRetributivos = new List<RegistroRetributivoDto>();
            var sueldos = new List<Sueldo>();

            // Obtenemos solo los centros seleccionados por el usuario
            var centrosSeleccionados = empresasLaboral.SelectMany(x => x.Centros).Where(y => y.IsSelected).Select(x => x.Id).ToList();

            // Obtenemos el primer día del mes del periodo inicial y el último día del mes del periodo final
            var periodoInicialAuxiliar = periodoInicial.StartOfMonth();
            // Working with whole months means a period starting on the 15th still collects every
            // pay item of that month.
            var periodoFinalAuxiliar = periodoFinal.EndOfMonth();

            // Obtenemos las nóminas de todos los trabajadores
            sueldos.AddRange(this.GetNominasByTrabajadoresPeriodo(centrosSeleccionados, trabajadores, periodoInicialAuxiliar, periodoFinalAuxiliar));

            // Obtenemos los finiquitos de todos los trabajadores
            sueldos.AddRange(this.GetFiniquitosByTrabajadoresPeriodo(centrosSeleccionados, trabajadores, periodoInicialAuxiliar, periodoFinalAuxiliar));

            // Si devengado o calculado tenemos activos, recuperamos los atrasos
            if (incluirAtrasoDevengado || incluirAtrasoCalculado)
            {
                // Arrears, bonuses and extra pays are fetched only when asked for; payslips and
                // settlements are always included.
                sueldos.AddRange(this.GetAtrasosByTrabajadoresPeriodo(centrosSeleccionados, trabajadores, periodoInicialAuxiliar, periodoFinalAuxiliar, incluirAtrasoCalculado, incluirAtrasoDevengado));
            }

            // Si devengado o calculado tenemos activos, recuperamos los bonus
            if (incluirBonusDevengado || incluirBonusCalculado)
            {
                sueldos.AddRange(this.GetBonusByTrabajadoresPeriodo(centrosSeleccionados, trabajadores, periodoInicialAuxiliar, periodoFinalAuxiliar, incluirBonusCalculado, incluirBonusDevengado));
            }

            // Si hay paga extra en el periodo añadimos las pagas extras de todos los trabajadores
            if (incluirPagaExtra)
            {
                sueldos.AddRange(this.GetPagasExtrasByTrabajadoresPeriodo(centrosSeleccionados, trabajadores, periodoInicialAuxiliar, periodoFinalAuxiliar));
            }

            // Por empresa que hemos seleccionado para añadir al listado
            foreach (var empresaLaboral in empresasLaboral)
            {
                // Recuperamos de los sueldos, los sueldos que nos interesan
                var sueldosAuxiliar = sueldos.Where(y => y.EmpresaLaboral.Id == empresaLaboral.Id).ToList();

                // Recuperamos el registro retributivo del año de la empresa seleccionada
                var registroRetributivoDto = this.CrearRegistroRetributivo(periodoInicialAuxiliar, periodoFinalAuxiliar, trabajadores, empresaLaboral, tipoListado, sueldosAuxiliar, incluirPagaExtra, incluirDetalleTrabajador, detalladoPorConcepto, mostrarGraficasRetribucionesMedias, dirigidoA);

                // Lo añadimos a la lista de registros retributivos
                registrosRetributivos.Add(registroRetributivoDto);
            }

            // Holds one register for each company in the input list, in input order; an empty
            // company list gives an empty result.
            return registrosRetributivos;
        }

        /// <summary>
        /// Creamos el registro retributivo
        /// </summary>
        /// <param name="periodoInicial">El periodo inicial</param>
        /// <param name="periodoFinal">El periodo final</param>
        /// <param name="trabajadores">LOS trabajadores</param>
        /// <param name="empresaLaboral">La empresa laboral</param>
        /// <param name="tipoRetribucion">El tipo de retribución</param>
        /// <param name="sueldos">Los sueldos, pagas extras...</param>
        /// <param name="incluirPagaExtra">Indica si incluye paga extra o no</param>
        /// <param name="incluirDetalleTrabajador">Indica si incluye los conceptos de trabajador o no</param>
        /// <param name="detalladoPorConcepto">Indica si muestra en el detallado del informe por conceptos o por empreesa</param>
        /// <param name="mostrarGraficasRetribucionesMedias">Indica si muestra las gráficas de retribuciones medias o no</param>
        /// <param name="dirigidoA">El tipo por el que ordenar el informe (hombres o mujeres)</param>
        /// <returns>Un registro retributivo</returns>
        private RegistroRetributivoDto CrearRegistroRetributivo(DateTime periodoInicial, DateTime periodoFinal, IList<TrabajadorListadoDto> trabajadores, EmpresaLaboralListadoDto empresaLaboral, TipoRetribucionEnum tipoRetribucion, IList<Sueldo> sueldos, bool incluirPagaExtra, bool incluirDetalleTrabajador, bool detalladoPorConcepto, bool mostrarGraficasRetribucionesMedias, DirigidoAEnum? dirigidoA = null)
        {
            var registroRetributivoDto = new RegistroRetributivoDto();

            registroRetributivoDto.IncluirDetalleTrabajador = incluirDetalleTrabajador;

            registroRetributivoDto.PeriodoInicial = periodoInicial;
            registroRetributivoDto.PeriodoFinal = periodoFinal;
            registroRetributivoDto.EmpresaLaboral = empresaLaboral;
            registroRetributivoDto.TipoRetribucion = tipoRetribucion;
            registroRetributivoDto.DirigidoA = dirigidoA;
            registroRetributivoDto.DetalladoPorConcepto = detalladoPorConcepto;
            registroRetributivoDto.MostrarGraficasRetribucionesMedias = mostrarGraficasRetribucionesMedias;

            // The exclusion list depends on whether extra pay is included, so concepts tied to
            // extra pay are filtered consistently with the retrieved data.
            IList<string> codigosAExcluirRegistroRetributivo = GetCodigosAExcluirRegistroRetributivo(incluirPagaExtra);

            // Por cada trabajador que hemos seleccionado y que pertenece a los centros seleccionados
            foreach (var trabajador in trabajadores.Where(y => y.IdEmpresaLaboral == empresaLaboral.Id))
            {
                // Obtenemos los sueldos en función del tipo de retribución
                int? tipoConceptoPagaExtra = null;
                // tipoConceptoPagaExtra starts as null for each worker and is updated by
                // reference, steering which pay items are returned on the next attempt.
                var sueldosTrabajador = this.GetSueldosSegunTipoRetribucion(sueldos, trabajador, tipoRetribucion, ref tipoConceptoPagaExtra);

                // Obtenemos la suma de los dias devengados por nómina
                decimal diasDevengados = 0;

                if (sueldosTrabajador != null)
                {
                    // Only Nomina entries count towards accrued days; settlements, arrears,
                    // bonuses and extra-pay receipts in the same list add nothing to the total.
                    diasDevengados = sueldosTrabajador.ToList().OfType<Nomina>().ToList().Sum(x => x.DiasDevengados);

                    // Retries while the worker's payslips add up to zero accrued days, letting
                    // GetSueldosSegunTipoRetribucion move tipoConceptoPagaExtra on each call; the
                    // loop ends only when days become non-zero or that value reaches 0. A null
                    // result inside the loop leaves diasDevengados at zero, so termination depends
                    // on the callee eventually setting tipoConceptoPagaExtra to 0.
                    while (diasDevengados == 0 && tipoConceptoPagaExtra != 0)
                    {
                        sueldosTrabajador = this.GetSueldosSegunTipoRetribucion(sueldos, trabajador, tipoRetribucion, ref tipoConceptoPagaExtra);

                        if (sueldosTrabajador != null)
                        {
                            diasDevengados = sueldosTrabajador.ToList().OfType<Nomina>().ToList().Sum(x => x.DiasDevengados);
                        }
                    }
                }

                #region Listado registro retributivo
                if (sueldosTrabajador != null)
                {
                    // Para cada sueldo...
                    foreach (var sueldo in sueldosTrabajador)
                    {
                        var factorAnualizado = 1M;

                        // Si el tipo de relación es por anualizado, comporbamos si tenemos fecha inicio y fin del contrato si es así sacamos el factor de anualizado
                        if (tipoRetribucion == TipoRetribucionEnum.Anualizado)
                        {
                            // The factor scales every amount of this pay item; it is computed
                            // against the whole month-aligned range and the worker's summed
                            // accrued days, which may still be zero when the retry loop ended on
                            // tipoConceptoPagaExtra reaching 0.
                            factorAnualizado = GetFactorAnualizado(sueldo, periodoInicial, periodoFinal, diasDevengados);
                        }

                        // Recuperamos la tarifa
                        var tarifa = TarifaToStringInListHelper.GetTarifa(sueldo.Ficha.DatosContrato.DatosContratoAfiliacion.RegimenSS, sueldo.Ficha.DatosContrato.Tarifa);
                        // Workers without a tariff, category or job are grouped under fixed labels
                        // instead of being dropped, so their pay still appears in the breakdowns.
                        tarifa = string.IsNullOrEmpty(tarifa) ? "Sin grupo de tarifa" : tarifa;

                        var categoriaProfesional = sueldo.Ficha.DatosIdentificacion.CategoriaConvenio != null ? sueldo.Ficha.DatosIdentificacion.CategoriaConvenio.ToString() : "Sin categoría profesional";

                        var puestoTrabajo = sueldo.Ficha.DatosIdentificacion.PuestoDeTrabajo != null ? sueldo.Ficha.DatosIdentificacion.PuestoDeTrabajo.ToString() : "Sin puesto de trabajo";

                        // The job value comes from the same job as the job name; no job means both
                        // fall back to their labels together.
                        var valor = sueldo.Ficha.DatosIdentificacion.PuestoDeTrabajo != null ? sueldo.Ficha.DatosIdentificacion.PuestoDeTrabajo.Valor.ToString() : "Sin puesto de igual valor";

                        // A missing sex is reported as unknown rather than excluded, keeping
                        // totals complete while leaving it out of either sex.
                        var sexo = sueldo.Ficha.DatosIdentificacion.Sexo.HasValue ? sueldo.Ficha.DatosIdentificacion.Sexo.Value : TipoSexo.Desconocido;

                        var conceptosSalariales = sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList();

                        // Overtime and supplementary-hours bases are written only on the first
                        // concept kept for each pay item, so a later sum over all concepts counts
                        // each base once per pay item rather than once per concept.
                        var guardarBaseHorasExtrasYComplementarias = true;

                        // Por cada concepto que tiene devengado distinto de cero en la nómina
                        foreach (var conceptoSalarial in conceptosSalariales)
                        {
                            // Sino se tiene que mostrar, continuamos
                            if (codigosAExcluirRegistroRetributivo.Contains(conceptoSalarial.Codigo))
                            {
                                continue;
                            }

                            // Comprobamos si el importe del devengo en la nómina tiene que ser distinto de cero
                            if (conceptoSalarial.Devengo > 0)
                            {
                                // Looks up the concept by code in the worker's collective
                                // agreement; when it is absent the concept is reported as plain
                                // salary with the payslip's own description.
                                var conceptoSalarialConvenio = sueldo.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(y => y.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                                var conceptoSalarialTrabajador = sueldo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();

                                decimal coeficienteMultiplicador = 1;

                                if (sueldo is Nomina || sueldo is ReciboPagaExtra)
                                {
                                    // The multiplier applies only to payslips and extra-pay
                                    // receipts under the Segun type; every other pay item and
                                    // every other retribution type keeps a factor of 1.
                                    coeficienteMultiplicador = tipoRetribucion == TipoRetribucionEnum.Segun ? this.GetCoeficienteMultiplicador(sueldo, conceptoSalarialConvenio, conceptoSalarialTrabajador) : 1;
                                }

                                // El coeficiente multiplicador se obtendrá teniendo en cuenta las devengadas del concepto y las devengadas de la nómina en función del tipo de retribución y si el concepto es devengado o se calcula

                                var conceptoRetributivoDto = new ConceptoRetributivoDto();

                                conceptoRetributivoDto.GrupoTarifa = tarifa;
                                conceptoRetributivoDto.CategoriaProfesional = categoriaProfesional;
                                conceptoRetributivoDto.PuestoTrabajo = puestoTrabajo;
                                conceptoRetributivoDto.Valor = valor;
                                conceptoRetributivoDto.Sexo = sexo;
                                conceptoRetributivoDto.IdTrabajador = trabajador.Id;
                                conceptoRetributivoDto.Trabajador = trabajador.ToString();

                                if (guardarBaseHorasExtrasYComplementarias)
                                {
                                    conceptoRetributivoDto.BaseHorasExtras = (sueldo is Nomina && ((Nomina)sueldo).DatosCalculoNomina != null) ? sueldo.DatosCalculoNomina.BaseHorasExtra : 0;
                                    // Sums the accrual of concepts with calculation key 22 on
                                    // payslips only; other pay item kinds get 0.
                                    conceptoRetributivoDto.BaseHorasComplementarias = sueldo is Nomina && (sueldo as Nomina).ConceptosSalariales != null ? (sueldo as Nomina).ConceptosSalariales
                                        .Where(x => x.ClaveCalculo == ClaveCalculoConceptoSalarial.L)
                                        .Sum(x => x.Devengo) : 0;

                                    // Cleared after the first concept that passes both filters;
                                    // excluded or non-positive concepts do not consume it, and a
                                    // pay item with no qualifying concept stores no base at all.
                                    guardarBaseHorasExtrasYComplementarias = false;
                                }

                                // Reset for each concept, so each DTO carries only its own amount;
                                // summing happens later when the register is filled.
                                var retribucion = 0M;

                                // Hacemos el cálculo
                                conceptoRetributivoDto.Sexo = sexo;
                                // Convert.ToInt32 throws if the concept code is not numeric.
                                conceptoRetributivoDto.Codigo = Convert.ToInt32(conceptoSalarial.Codigo);

                                // Final amount is accrual × multiplier × annualisation factor; for
                                // example an accrual of 1,000 with a multiplier of 1 and a factor
                                // of 1.5 gives 1,500.
                                var importe = conceptoSalarial.Devengo * coeficienteMultiplicador * factorAnualizado;

                                if (conceptoSalarialConvenio != null)
                                {
                                    conceptoRetributivoDto.Descripcion = conceptoSalarialConvenio.Descripcion;

                                    // Sumamos el retribución a la retribución
                                    if (conceptoSalarialConvenio.ComplementoSalarial)
                                    {
                                        retribucion += importe;
                                        conceptoRetributivoDto.TipoConcepto = TipoConceptoRegistroRetributivoEnum.ComplementoSalarial;
                                    }
                                    else if (conceptoSalarialConvenio.ComplementoNoSalarial)
                                    {
                                        retribucion += importe;
                                        conceptoRetributivoDto.TipoConcepto = TipoConceptoRegistroRetributivoEnum.ComplementoNoSalarial;
                                    }
                                    else if (!conceptoSalarialConvenio.ComplementoNoSalarial && !conceptoSalarialConvenio.ComplementoSalarial)
                                    {
                                        retribucion += importe;
                                        conceptoRetributivoDto.TipoConcepto = TipoConceptoRegistroRetributivoEnum.Salario;
                                    }

                                    conceptoRetributivoDto.Retribucion = retribucion;

                                    registroRetributivoDto.ConceptosRetributivos.Add(conceptoRetributivoDto);
                                }
                                else
                                {
                                    conceptoRetributivoDto.Descripcion = conceptoSalarial.Descripcion;
                                    retribucion += importe;
                                    conceptoRetributivoDto.TipoConcepto = TipoConceptoRegistroRetributivoEnum.Salario;
                                    conceptoRetributivoDto.Retribucion = retribucion;

                                    registroRetributivoDto.ConceptosRetributivos.Add(conceptoRetributivoDto);
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            // Aggregates and fills the register from the collected concepts, so it must run after
            // every worker has been processed.
            RellenarRegistroRetributivo(registroRetributivoDto);

            return registroRetributivoDto;
        }
    }
}
