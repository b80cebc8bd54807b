/*
 * Builds a monthly CRA text file from the payroll records of the selected workers. The records are
 * monthly payslips, extra-pay receipts, settlements and arrears. CalculateFicheroCRA loads the
 * records and groups them by contribution account and month into CRADto headers. Each header holds
 * TRBDto worker entries keyed by NAF, and each worker entry holds CREDto concept amounts keyed by
 * CRA code. CrearCRADto, CrearTRBDto and CrearCREDto create these entries or add to them, and
 * CrearFicheroCRA then writes the headers after a fixed-layout ETI record. One
 * ResultadoFicheroCRADto is passed through every helper: it gathers error lines and per-concept
 * summary lines, and it receives the written file path. Both dependencies are set by Unity
 * property injection, so they must be in place before any method is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.CRA;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Unity;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public class FicheroCRAService : IFicheroCRAService, ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// Backing field for RepositoryFactory. Every query in this class reads through it,
        /// including the contribution-base lookup in GetImporteExento.
        /// </summary>
        private IRepositoryFactory _repositoryFactory;
        /// <summary>
        /// Unity fills this property after construction, not through the constructor.
        /// </summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory
        {
            get { return _repositoryFactory; }
            set { _repositoryFactory = value; }
        }

        private ITypeAdapter _typeAdapter;
        /// <summary>
        /// Unity injects this property in the same way as RepositoryFactory.
        /// </summary>
        [Dependency]
        public ITypeAdapter TypeAdapter
        {
            get { return _typeAdapter; }
            set { _typeAdapter = value; }
        }

        /// <summary>
        /// Returns every Regimen with no filtering, projected to RegimenDto.
        /// </summary>
        public IList<RegimenDto> GetRegimenes()
        {
            return RepositoryFactory.GetAll<Regimen>().ProjectedAsCollection<RegimenDto>();
        }

        /// <summary>
        /// Returns every TipoActuacion with no filtering, projected to TipoActuacionDto.
        /// </summary>
        public IList<TipoActuacionDto> GetTiposActuacion()
        {
            return RepositoryFactory.GetAll<TipoActuacion>().ProjectedAsCollection<TipoActuacionDto>();
        }

        /// <summary>
        /// Gets its result in two passes: it first loads all qualifying records for the month, then
        /// groups them into dictionaryCRA. periodo can be any day of the month.
        /// tipoActuacion.Codigo is stamped on every CREDto. winSuitVersion and autorizado are only
        /// used when the file is written.
        /// </summary>
        public ResultadoFicheroCRADto CalculateFicheroCRA(IList<Application.Dto.Listados.TrabajadorListadoDto> trabajadores, DateTime periodo, TipoActuacionDto tipoActuacion, string winSuitVersion, Application.Dto.Empresas.AutorizadoSistemaRedDto autorizado)
        {
            var resultado = new ResultadoFicheroCRADto();
            resultado.Fichero = new Core.Application.Dto.FileDto();

            // Collects the records for all workers in load order: for each worker, payslips, then
            // extra pay, then settlements, then arrears. This order matters, because the first
            // record for a key creates the header and later records are merged into it.
            var sueldos = new List<Sueldo>();
            var fechaIni = periodo.StartOfMonth();
            var fechaFin = periodo.EndOfMonth();
            // These lists are replaced on each pass of the loop and only feed sueldos.
            IList<Nomina> nominas = null;
            IList<ReciboPagaExtra> pagasExtras = null;
            IList<ReciboFiniquito> finiquitos = null;
            IList<Atraso> atrasos = null;

            foreach (var trabajadorListadoDto in trabajadores)
            {
                // Keeps payslips that start inside the month and belong to this worker. A company
                // is left out only when its main centre and every one of its centres have
                // NoIncluirProyectoCreta set. If even one centre has the flag off, the record is
                // kept.
                nominas = RepositoryFactory.GetAll<Nomina>().Where(x => x.FechaInicio >= fechaIni && x.FechaInicio <= fechaFin && x.Trabajador.Id == trabajadorListadoDto.Id && (!x.EmpresaLaboral.MainCentro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta || x.EmpresaLaboral.Centros.Where(cen => !cen.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta).Count() > 0)).ToList();
                sueldos.AddRange(nominas);

                // Same filter as for payslips, applied to extra-pay receipts.
                pagasExtras = RepositoryFactory.GetAll<ReciboPagaExtra>().Where(x => x.FechaInicio >= fechaIni && x.FechaInicio <= fechaFin && x.Trabajador.Id == trabajadorListadoDto.Id && (!x.EmpresaLaboral.MainCentro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta || x.EmpresaLaboral.Centros.Where(cen => !cen.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta).Count() > 0)).ToList();
                sueldos.AddRange(pagasExtras);

                // Same filter again, applied to settlement receipts.
                finiquitos = RepositoryFactory.GetAll<ReciboFiniquito>().Where(x => x.FechaInicio >= fechaIni && x.FechaInicio <= fechaFin && x.Trabajador.Id == trabajadorListadoDto.Id && (!x.EmpresaLaboral.MainCentro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta || x.EmpresaLaboral.Centros.Where(cen => !cen.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta).Count() > 0)).ToList();
                sueldos.AddRange(finiquitos);

                // Arrears are filtered by FechaCreacion instead of FechaInicio, so the date they
                // were created decides which month they fall in.
                atrasos = RepositoryFactory.GetAll<Atraso>().Where(x => x.FechaCreacion >= fechaIni && x.FechaCreacion <= fechaFin && x.Trabajador.Id == trabajadorListadoDto.Id && (!x.EmpresaLaboral.MainCentro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta || x.EmpresaLaboral.Centros.Where(cen => !cen.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta).Count() > 0)).ToList();
                sueldos.AddRange(atrasos);
            }

            // The key is the CCC followed by the year and month of the record's FechaInicio, with
            // no zero padding. For example, March appends "3", not "03". Next-month holiday
            // entries use this key plus "_" and the month number, so they never clash with a
            // regular key.
            var dictionaryCRA = new Dictionary<string, CRADto>();
            foreach (var sueldo in sueldos)
            {
                // Records with regime "0138", and records whose Ficha does not apply contribution
                // bases, are skipped without any error line.
                if (sueldo.RegimenFicheroBases() != "0138" && sueldo.Ficha.AplicaBasesCotizacion())
                {
                    var ccc = sueldo.CccFicheroBases();
                    // An empty CCC produces a "CCC inválido" line. CrearError drops repeats by
                    // message, so at most one such line appears in the whole result.
                    if (!string.IsNullOrEmpty(ccc))
                    {
                        var periodoClave = ccc + sueldo.FechaInicio.Year.ToString() + sueldo.FechaInicio.Month.ToString();
                        CRADto cra;
                        TRBDto trbDto = null;
                        // If the key is new, the else branch builds the header, the worker and all
                        // of its concepts in one call to CrearCRADto.
                        if (dictionaryCRA.ContainsKey(periodoClave))
                        {
                            cra = dictionaryCRA[periodoClave];

                            // An empty NAF cannot be used as a worker key, so it is reported as
                            // "NAF inválido" instead.
                            if (!string.IsNullOrEmpty(sueldo.Trabajador.NAF))
                            {
                                // The worker already exists under this key, so each concept is
                                // added to the worker's existing CREDto amounts.
                                if (cra.DatosTrabajadores.ContainsKey(sueldo.Trabajador.NAF))
                                {
                                    trbDto = cra.DatosTrabajadores[sueldo.Trabajador.NAF];

                                    foreach (var conceptoSalarial in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
                                    {
                                        // Concept "36" on a settlement is not reported as it
                                        // stands: it is split across the current month and the
                                        // next month.
                                        if (sueldo is ReciboFiniquito && conceptoSalarial.Codigo == 36.ToString())
                                        {
                                            // Despite its name, this holds every loaded payslip
                                            // for all workers. Only the payslips whose
                                            // ReciboFiniquito.Id matches this settlement supply
                                            // the tramos.
                                            var nominasMesSiguiente = sueldos.OfType<Nomina>().ToList();
                                            // Only tramos of type L13 (unused holidays) count.
                                            // If none exist, concept 36 of this settlement is not
                                            // reported at all.
                                            var tramosMesAnterior = nominasMesSiguiente.Where(x => (x.HasReciboFiniquito && x.ReciboFiniquito.Id == sueldo.Id)).SelectMany(x => x.Tramos).Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).ToList();

                                            if (tramosMesAnterior.Count > 0)
                                            {
                                                // The month number after periodo; after month 12
                                                // this gives 1.
                                                var mes2Tramo = periodo.StartOfMonth().AddMonths(1).Month;

                                                // The total number of days across all L13 tramos. It
                                                // is the common divisor for both shares of the
                                                // split.
                                                var diasVacacionesCotizadosTotalFiniquito = tramosMesAnterior.Sum(x => x.DiasCotizados).Value;

                                                // Each share works on its own clone, so the original
                                                // concept stays unchanged for the other share.
                                                // Example: Devengo 300, with 10 days this month and
                                                // 5 next month, gives 300/15*10 = 200 now and
                                                // 300/15*5 = 100 next month.
                                                var conceptoSalarialMensualidadNormalVacaciones = conceptoSalarial.Clone();
                                                // Only a tramo that starts in periodo's month gives
                                                // a share for the current month. If there is none,
                                                // nothing is reported for this month.
                                                var tramoMesAnterior = tramosMesAnterior.Where(x => x.FechaInicio.Month == periodo.Month).FirstOrDefault();
                                                var diasVacacionesCotizadosMesAnterior = tramoMesAnterior != null ? tramoMesAnterior.DiasCotizados : null;
                                                if (diasVacacionesCotizadosMesAnterior.HasValue)
                                                {
                                                    conceptoSalarialMensualidadNormalVacaciones.Devengo = conceptoSalarialMensualidadNormalVacaciones.Devengo / diasVacacionesCotizadosTotalFiniquito * diasVacacionesCotizadosMesAnterior.Value;
                                                    // The current-month share goes into the worker entry
                                                    // that is already under periodoClave.
                                                    CrearCREDto(sueldo, resultado, trbDto, conceptoSalarialMensualidadNormalVacaciones, tipoActuacion);
                                                }

                                                var conceptoSalarialMensualidadNormalVacaciones2 = conceptoSalarial.Clone();
                                                // The next-month share comes only from a tramo that
                                                // starts in the month after periodo.
                                                var tramoMesSiguiente = tramosMesAnterior.Where(x => x.FechaInicio.Month == mes2Tramo).FirstOrDefault();
                                                var diasVacacionesCotizadosMesSiguiente = tramoMesSiguiente != null ? tramoMesSiguiente.DiasCotizados : null;
                                                if (diasVacacionesCotizadosMesSiguiente.HasValue)
                                                {
                                                    conceptoSalarialMensualidadNormalVacaciones2.Devengo = conceptoSalarialMensualidadNormalVacaciones2.Devengo / diasVacacionesCotizadosTotalFiniquito * diasVacacionesCotizadosMesSiguiente.Value;

                                                    var periodoClaveMesSiguiente = periodoClave + "_" + mes2Tramo;
                                                    CRADto craMesSiguiente;
                                                    TRBDto trbDtoMesSiguiente = null;
                                                    if (dictionaryCRA.ContainsKey(periodoClaveMesSiguiente))
                                                    {
                                                        craMesSiguiente = dictionaryCRA[periodoClaveMesSiguiente];

                                                        // If the worker is already under the next-month key,
                                                        // the share is added to that worker. Otherwise a new
                                                        // worker entry is made that holds only this cloned
                                                        // concept.
                                                        if (craMesSiguiente.DatosTrabajadores.ContainsKey(sueldo.Trabajador.NAF))
                                                        {
                                                            trbDtoMesSiguiente = craMesSiguiente.DatosTrabajadores[sueldo.Trabajador.NAF];
                                                            CrearCREDto(sueldo, resultado, trbDtoMesSiguiente, conceptoSalarialMensualidadNormalVacaciones2, tipoActuacion);
                                                        }
                                                        else
                                                        {
                                                            trbDtoMesSiguiente = CrearTRBDto(sueldo, resultado, tipoActuacion, conceptoSalarialMensualidadNormalVacaciones2);
                                                            if (trbDtoMesSiguiente != null)
                                                                craMesSiguiente.DatosTrabajadores.Add(sueldo.Trabajador.NAF, trbDtoMesSiguiente);
                                                        }
                                                        dictionaryCRA[periodoClaveMesSiguiente] = craMesSiguiente;
                                                    }
                                                    else
                                                    {
                                                        // Creates a header with periodo plus one month as
                                                        // its settlement period, holding just this worker
                                                        // and this one concept.
                                                        craMesSiguiente = CrearCRADto(sueldo, periodo.AddMonths(1), resultado, tipoActuacion, conceptoSalarialMensualidadNormalVacaciones2);
                                                        dictionaryCRA.Add(periodoClaveMesSiguiente, craMesSiguiente);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Every concept other than settlement concept "36" is
                                            // added unchanged.
                                            CrearCREDto(sueldo, resultado, trbDto, conceptoSalarial, tipoActuacion);
                                        }
                                    }

                                    // The prorated amount is only added for payslips with a
                                    // positive ImporteProrrata. CrearTRBDto applies the same rule
                                    // when it builds a new worker.
                                    var nomina = sueldo as Nomina;
                                    if (nomina != null && nomina.ImporteProrrata > 0)
                                    {
                                        CrearCREDtoImporteProrrata(sueldo, resultado, trbDto, tipoActuacion, nomina.ImporteProrrata);
                                    }
                                }
                                else
                                {
                                    // This is the first record for this NAF under this key, so the
                                    // worker is built from all of its concepts. In this path a
                                    // settlement's concept "36" goes straight to CrearCREDto
                                    // without the split.
                                    trbDto = CrearTRBDto(sueldo, resultado, tipoActuacion);
                                    if (trbDto != null)
                                        cra.DatosTrabajadores.Add(sueldo.Trabajador.NAF, trbDto);
                                }

                                dictionaryCRA[periodoClave] = cra;
                            }
                            else
                            {
                                // The error line for a missing NAF shows the worker's name and the
                                // centre code.
                                CrearError(resultado, string.Format("{0} ({1})", sueldo.Trabajador.NombreCompleto, sueldo.CodigoCentro), ccc, sueldo.Trabajador.NombreCompleto, "NAF inválido");
                            }
                        }
                        else
                        {
                            // A new header takes the record's own FechaInicio as its settlement
                            // period, not periodo.
                            cra = CrearCRADto(sueldo, sueldo.FechaInicio, resultado, tipoActuacion);
                            dictionaryCRA.Add(periodoClave, cra);
                        }
                    }
                    else
                    {
                        // An invalid CCC is reported against the company and centre name rather
                        // than a worker.
                        CrearError(resultado, string.Format("{0} ({1})", sueldo.NombreEmpresayCentro, sueldo.CodigoCentro), ccc, string.Empty, "CCC inválido");
                    }
                }
            }

            // Serialises all groups and sets resultado.Fichero.Ruta.
            CrearFicheroCRA(dictionaryCRA, winSuitVersion, autorizado, resultado);

            return resultado;
        }

        /// <summary>
        /// Error lines are removed as duplicates by ErrorInfo text alone. After the first "NAF
        /// inválido" line, later ones for other workers or centres are dropped. Error lines share
        /// Lineas with the summary lines that CrearInformacion adds.
        /// </summary>
        private void CrearError(ResultadoFicheroCRADto resultadoFichero, string centro, string ccc, string trabajador, string errorInfo)
        {
            if (!resultadoFichero.Lineas.Any(x => x.ErrorInfo == errorInfo))
            {
                resultadoFichero.Lineas.Add(new LineaResultadoFicheroCRADto()
                {
                    EsError = true,
                    Centro = centro,
                    CCC = ccc,
                    Trabajador = trabajador,
                    ErrorInfo = errorInfo
                });
            }
        }

        #region Métodos que cargan la cabecera del CRA

        /// <summary>
        /// Crea un objeto CRA con información sobre la empresa y trabajador
        /// </summary>
        /// <param name="sueldo">Sueldo</param>
        /// <param name="periodo">Periodo</param>
        /// <param name="resultadoFichero">Si no están todos los datos de los conceptos se mete la información en el objeto de resultados.</param>
        /// <returns>Objeto CRA con datos de la{sueldo, periodo} empresa y trabajador</returns>
        private CRADto CrearCRADto(Sueldo sueldo, DateTime periodo, ResultadoFicheroCRADto resultadoFichero, TipoActuacionDto tipoActuacion, ConceptoSalarialNomina conceptoVacacionesMesSiguiente = null)
        {
            // Builds a header holding the company data plus one worker. If
            // conceptoVacacionesMesSiguiente is given, that worker holds only that concept.
            var result = new CRADto();
            result.DatosEmpresa = CrearDatosEmpresa(sueldo, periodo, resultadoFichero);

            var trbDto = CrearTRBDto(sueldo, resultadoFichero, tipoActuacion, conceptoVacacionesMesSiguiente);
            // CrearTRBDto returns null only when the NAF is empty. In that case the header is kept
            // with no workers, and the error has already been recorded.
            if (trbDto != null)
                result.DatosTrabajadores.Add(sueldo.Trabajador.NAF, trbDto);

            return result;
        }

        /// <summary>
        /// Crea un objeto que contiene datos de la empresa necesarios para el fichero CRA
        /// según la {sueldo, periodo}
        /// </summary>
        /// <param name="sueldo">Sueldo</param>
        /// <param name="periodo">Periodo</param>
        /// <param name="resultadoFichero">Si no están todos los datos de los conceptos se mete la información en el objeto de resultados.</param>
        /// <returns>Información DDE para las cabeceras del fichero CRA</returns>
        private DDEDto CrearDatosEmpresa(Sueldo sueldo, DateTime periodo, ResultadoFicheroCRADto resultadoFichero)
        {
            var result = new DDEDto();
            // The regime and CCC come from the record itself. This keeps them consistent with the
            // values used to build the grouping key.
            result.RegimenSeguridadSocialCCC = sueldo.RegimenFicheroBases();
            result.CCC = sueldo.CccFicheroBases();
            result.PeriodoLiquidacion = periodo;
            // Asks the centre's social security configuration for a Contingencias account over the
            // record's date span, passing true as the last argument.
            var cccNoConcertados = sueldo.Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Contingencias, sueldo.FechaInicio, sueldo.FechaFin, true);
			// If that account is empty, the regime is filled with four zeros and the CCC with
			// eleven zeros. Otherwise the regime is copied from the main regime.
			result.RegimenSeguridadSocialCCCNoConcertados = !string.IsNullOrEmpty(cccNoConcertados) ? result.RegimenSeguridadSocialCCC : string.Empty.PadLeft(4, '0');
			result.CCCNoConcertados = !string.IsNullOrEmpty(cccNoConcertados) ? cccNoConcertados : string.Empty.PadLeft(11, '0');
            return result;
        }

        #endregion

        #region Métodos que cargan la información de trabajadores/conceptos

        /// <summary>
        /// Returns a worker entry, or null when the NAF is empty. The null case also adds a "NAF
        /// inválido" error line.
        /// </summary>
        private TRBDto CrearTRBDto(Sueldo sueldo, ResultadoFicheroCRADto resultadoFichero, TipoActuacionDto tipoActuacion, ConceptoSalarialNomina conceptoVacacionesMesSiguiente = null)
        {
            TRBDto trbDto = null;
            if (!string.IsNullOrEmpty(sueldo.Trabajador.NAF))
            {
                trbDto = new TRBDto();
                // The NAF is left-padded with zeros to 12 characters. The dictionary key is still
                // the unpadded NAF.
                trbDto.NAF = sueldo.Trabajador.NAF.PadLeft(12, '0');

				// With no next-month concept, every concept and the prorated amount are added.
				// With one, only that single concept is added.
				if (conceptoVacacionesMesSiguiente == null)
				{
					foreach (var conceptoSalarial in sueldo.Conceptos.OfType<ConceptoSalarialNomina>().ToList())
					{
						CrearCREDto(sueldo, resultadoFichero, trbDto, conceptoSalarial, tipoActuacion);
					}

					var nomina = sueldo as Nomina;
					if (nomina != null && nomina.ImporteProrrata > 0)
					{
						CrearCREDtoImporteProrrata(sueldo, resultadoFichero, trbDto, tipoActuacion, nomina.ImporteProrrata);
					}
				}
				else
				{
					CrearCREDto(sueldo, resultadoFichero, trbDto, conceptoVacacionesMesSiguiente, tipoActuacion);
				}
			}
			else
			{
                CrearError(resultadoFichero, string.Format("{0} ({1})", sueldo.NombreEmpresayCentro, sueldo.CodigoCentro), sueldo.CccFicheroBases(), sueldo.Trabajador.NombreCompleto, "NAF inválido");
            }

            return trbDto;
        }

        /// <summary>
        /// Adds the prorated amount under "0007" if the Ficha has IsSalariosTramitacion set,
        /// otherwise under "0004". It always uses the "I" flag. Example: an existing "0004" entry
        /// of 1000 plus a prorated amount of 150 becomes 1150.
        /// </summary>
        private void CrearCREDtoImporteProrrata(Sueldo sueldo, ResultadoFicheroCRADto resultadoFichero, TRBDto trbDto, TipoActuacionDto tipoActuacion, decimal importeProrrata)
        {
            CREDto creDto = null;
            var conceptoAplicable = sueldo.Ficha.IsSalariosTramitacion ? "0007" : "0004";
            if (!trbDto.ConceptosRetributivos.ContainsKey(conceptoAplicable))
            {
                creDto = new CREDto();
                creDto.Concepto = conceptoAplicable;
                creDto.IndicativoConceptoExcluidoIncluido = "I";
                creDto.Importe = importeProrrata;
                creDto.IndicativoTipoActuacion = tipoActuacion.Codigo;

                trbDto.ConceptosRetributivos.Add(creDto.Concepto, creDto);
                // A null concept makes CrearInformacion describe the line as "Importe prorrata".
                CrearInformacion(sueldo, null, creDto, resultadoFichero, importeProrrata);
            }
            else
            {
                // Amounts for the same code add up, whether they come from concepts or from
                // earlier prorated amounts.
                creDto = trbDto.ConceptosRetributivos[conceptoAplicable];

                creDto.Importe += importeProrrata;

                trbDto.ConceptosRetributivos[conceptoAplicable] = creDto;
                CrearInformacion(sueldo, null, creDto, resultadoFichero, importeProrrata);
            }
        }

        /// <summary>
        /// Crea un objeto que contiene datos de conceptos salariales de sueldos de trabajadores 
        /// necesarios para el fichero CRA
        /// </summary>
        /// <param name="sueldo">Sueldo</param>
        /// <param name="resultadoFichero">Si no están todos los datos de los conceptos se mete la información en el objeto de resultados.</param>
        /// <param name="trbDto">Objeto de trabajador del CRA</param>
        /// <param name="conceptoSalarial">Concepto laboral</param>
        private void CrearCREDto(Sueldo sueldo, ResultadoFicheroCRADto resultadoFichero, TRBDto trbDto, ConceptoSalarialNomina conceptoSalarial, TipoActuacionDto tipoActuacion)
        {
            CREDto creDto = null;
            // CodigoCRA gives the starting code. The rules below can replace it.
            var codigoCRA = conceptoSalarial.CodigoCRA(sueldo);
            // Concepts 131 to 137 on extra-pay and settlement receipts return here, before any
            // entry or summary line is created.
            if ((sueldo is ReciboPagaExtra || sueldo is ReciboFiniquito) &&
                (conceptoSalarial.Codigo == "131" ||
                 conceptoSalarial.Codigo == "132" ||
                 conceptoSalarial.Codigo == "133" ||
                 conceptoSalarial.Codigo == "134" ||
                 conceptoSalarial.Codigo == "135" ||
                 conceptoSalarial.Codigo == "136" ||
                 conceptoSalarial.Codigo == "137"))
            {
                // En recibos finiquito y pagas extras los conceptos que me han llegado desde Siltra no quieren ser enviados a la Creta.
                return;
            }

            // The same codes on a payslip are forced to "0004". GetCodigoCRA can still replace
            // this code further down.
            if (sueldo is Nomina &&
                (conceptoSalarial.Codigo == "131" ||
                 conceptoSalarial.Codigo == "132" ||
                 conceptoSalarial.Codigo == "133" ||
                 conceptoSalarial.Codigo == "134" ||
                 conceptoSalarial.Codigo == "135" ||
                 conceptoSalarial.Codigo == "136" ||
                 conceptoSalarial.Codigo == "137"))
            {
                // En las nminas que me han llegado desde Siltra hay conceptos de finiquito que hay que nviarlas cotización salario sin analizar
                codigoCRA = "0004";
            }

            // This rule uses the current clock, not the payroll period, checked against a fixed
            // cutoff date. It also needs the leave's CENDAR cause to be
            // CesionDeTrabajadoresSolicitada.
            if (conceptoSalarial.Codigo == 36.ToString() && 
                DateTime.Now >= new DateTime(2018, 10, 1) &&
                sueldo.Ficha.DatosContrato.DatosBaja.CodigoCENDAR != null && 
                sueldo.Ficha.DatosContrato.DatosBaja.CodigoCENDAR.Value == TipoCausaBajaCendarEnum.CesionDeTrabajadoresSolicitada)
            {
                codigoCRA = "0059";
            }

            // Controlar los 0 y los empties
            if ((conceptoSalarial.Devengo != 0 || conceptoSalarial.Deduccion != 0) && !string.IsNullOrEmpty(codigoCRA) && codigoCRA != "####" && codigoCRA != "0000")
            {
                // GetCodigoCRA replaces the code for whole records: salarios de tramitación, and
                // arrears by their first tramo's motive.
                var codigoCRATrabajador = GetCodigoCRA(sueldo, codigoCRA);
                // Decides the "I" or "E" flag for a non-allowance concept. The flag is set only
                // when the entry is created, so later concepts with the same code are added under
                // the first flag.
                var cotiza = sueldo.CotizaContigenciasComunes(conceptoSalarial);
                var tieneMarcaDietas = TieneMarcaDietas(sueldo, conceptoSalarial);
                // Uses Devengo when it is positive, otherwise Deduccion. Example: Devengo 0 and
                // Deduccion 50 gives 50.
                var importe = conceptoSalarial.Devengo > 0 ? conceptoSalarial.Devengo : conceptoSalarial.Deduccion;
                // Solo se mete la información del concepto si el importe es mayor que 0
                if (!tieneMarcaDietas)
                {
                    // Concepto NO es dieta
                    if (!trbDto.ConceptosRetributivos.ContainsKey(codigoCRATrabajador))
                    {
                        creDto = new CREDto();
                        creDto.Concepto = codigoCRATrabajador;
                        creDto.IndicativoConceptoExcluidoIncluido = cotiza ? "I" : "E";
                        creDto.Importe = importe;
                        creDto.IndicativoTipoActuacion = tipoActuacion.Codigo;

                        trbDto.ConceptosRetributivos.Add(creDto.Concepto, creDto);
                        CrearInformacion(sueldo, conceptoSalarial, creDto, resultadoFichero, importe);
                    }
                    else
                    {
                        creDto = trbDto.ConceptosRetributivos[codigoCRATrabajador];

                        creDto.Importe += importe;

                        trbDto.ConceptosRetributivos[codigoCRATrabajador] = creDto;
                        CrearInformacion(sueldo, conceptoSalarial, creDto, resultadoFichero, importe);
                    }
                }
                else
                {
                    // Concepto ES dieta
                    var importeExento = GetImporteExento(sueldo, conceptoSalarial);

                    // The "I" and "E" suffixes let both halves share one concept code in the
                    // dictionary. The Concepto property stores the code with the suffix removed.
                    var codigoCRATrabajadorI = codigoCRATrabajador + "I";
                    // Primero meto la inclusión
                    if (!trbDto.ConceptosRetributivos.ContainsKey(codigoCRATrabajadorI))
                    {
                        creDto = new CREDto();
                        creDto.Concepto = codigoCRATrabajadorI.Replace("I", "");
                        creDto.IndicativoConceptoExcluidoIncluido = "I";
                        creDto.Importe = (importe - importeExento < 0 ? 0 : importe - importeExento);
                        creDto.IndicativoTipoActuacion = tipoActuacion.Codigo;

                        // A new included entry is only stored, and only logged, when its amount is
                        // positive.
                        if (importe - importeExento > 0)
                        {
                            trbDto.ConceptosRetributivos.Add(codigoCRATrabajadorI, creDto);
                            CrearInformacion(sueldo, conceptoSalarial, creDto, resultadoFichero, (importe - importeExento < 0 ? 0 : importe - importeExento));
                        }
                    }
                    else
                    {
                        creDto = trbDto.ConceptosRetributivos[codigoCRATrabajadorI];

                        // A capped amount of 0 leaves an existing included entry unchanged.
                        creDto.Importe += (importe - importeExento < 0 ? 0 : importe - importeExento);

                        if (importe - importeExento > 0)
                        {
                            trbDto.ConceptosRetributivos[codigoCRATrabajadorI] = creDto;
                            CrearInformacion(sueldo, conceptoSalarial, creDto, resultadoFichero, (importe - importeExento < 0 ? 0 : importe - importeExento));
                        }
                    }

                    var codigoCRATrabajadorE = codigoCRATrabajador + "E";
                    // Ahora meto la exclusión
                    if (!trbDto.ConceptosRetributivos.ContainsKey(codigoCRATrabajadorE))
                    {
                        // The excluded entry is always created, even when its amount is 0.
                        // CrearInformacion then adds no summary line for it.
                        creDto = new CREDto();
                        creDto.Concepto = codigoCRATrabajadorE.Replace("E", "");
                        creDto.IndicativoConceptoExcluidoIncluido = "E";
                        creDto.Importe = (importeExento > importe ? importe : importeExento);
                        creDto.IndicativoTipoActuacion = tipoActuacion.Codigo;

                        trbDto.ConceptosRetributivos.Add(codigoCRATrabajadorE, creDto);
                        CrearInformacion(sueldo, conceptoSalarial, creDto, resultadoFichero, (importeExento > importe ? importe : importeExento));
                    }
                    else
                    {
                        creDto = trbDto.ConceptosRetributivos[codigoCRATrabajadorE];

                        creDto.Importe += importeExento;

                        trbDto.ConceptosRetributivos[codigoCRATrabajadorE] = creDto;
                        CrearInformacion(sueldo, conceptoSalarial, creDto, resultadoFichero, (importeExento > importe ? importe : importeExento));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps one summary line per description, centre, worker, flag, month and amount. A match
        /// needs Importe to be exactly equal. Example: two 100 amounts under one code give a line
        /// of 100 and then 200. A third 100 finds no line with Importe 100, so it starts a new
        /// line.
        /// </summary>
        private void CrearInformacion(Sueldo sueldo, ConceptoSalarialNomina conceptoSalarial, CREDto creDto, ResultadoFicheroCRADto resultado, decimal importe)
        {
            // Without a concept, the description falls back to "Importe prorrata".
            var descripcion = creDto.Concepto + " - " + (conceptoSalarial != null ? conceptoSalarial.Descripcion : "Importe prorrata");
            var inclusion = creDto.IndicativoConceptoExcluidoIncluido == "I";
            var exclusion = creDto.IndicativoConceptoExcluidoIncluido == "E";
            var linea = resultado.Lineas.Where(x => x.ConceptoCRA == descripcion &&
                                                    x.Centro == string.Format("{0} ({1})", sueldo.NombreEmpresayCentro, sueldo.CodigoCentro) &&
                                                    x.Trabajador == sueldo.Trabajador.NombreCompleto &&
                                                    x.IncluidoBBCC == inclusion &&
                                                    x.ExcluidoBBCC == exclusion &&
                                                    x.Importe == importe &&
                                                    x.Mes == sueldo.FechaInicio.Month).FirstOrDefault();
            if (linea != null)
            {
                // The matched line grows only while the CREDto running total is positive.
                if (creDto.Importe > 0)
                    linea.Importe += importe;
                return;
            }
            else
            {
                // No new summary line is added for zero or negative amounts.
                if (importe > 0)
                {
                    resultado.Lineas.Add(new LineaResultadoFicheroCRADto()
                    {
                        Centro = string.Format("{0} ({1})", sueldo.NombreEmpresayCentro, sueldo.CodigoCentro),
                        CCC = sueldo.CccFicheroBases(),
                        Regimen = sueldo.RegimenFicheroBases(),
                        Trabajador = sueldo.Trabajador.NombreCompleto,
                        ConceptoCRA = descripcion,
                        Importe = importe,
                        IncluidoBBCC = creDto.IndicativoConceptoExcluidoIncluido == "I",
                        ExcluidoBBCC = creDto.IndicativoConceptoExcluidoIncluido == "E",
                        Mes = sueldo.FechaInicio.Month
                    });
                }
            }
        }

        /// <summary>
        /// Devuelve el importe a meter en la línea de exclusión de un concepto que lleva marca de dietas.
        /// </summary>
        /// <param name="sueldo">Info del trabajador</param>
        /// <param name="conceptoSalarial">Concepto</param>
        /// <returns>Importe que excluir</returns>
        private decimal GetImporteExento(Sueldo sueldo, ConceptoSalarialNomina conceptoSalarial)
        {
            // Daily exempt amounts are read from the contribution bases for the record's
            // FechaInicio and regime code "0111".
            var cotizacionRegimenGeneral = CalculoNominaFactory.ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(this.RepositoryFactory, sueldo.FechaInicio, "0111");

            var devengoDiarioExcluido = (decimal)0;
            // The worker's own concept settings are checked before the collective agreement. The
            // first flag that is set wins, in this order: overnight abroad, overnight in Spain, no
            // overnight abroad, no overnight in Spain.
            var conceptoSalarialTrabajador = sueldo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
            if (conceptoSalarialTrabajador != null)
            {
                if (conceptoSalarialTrabajador.DietaPernoctacionExtranjeroTrabajadorOrCentro)
                    devengoDiarioExcluido = cotizacionRegimenGeneral.ImporteDiarioExentoCotizacionPernoctaExtranjero;
                else if (conceptoSalarialTrabajador.DietasConPernoctacionEnEspanyaTrabajadorOrCentro)
                    devengoDiarioExcluido = cotizacionRegimenGeneral.ImporteDiarioExentoCotizacionPernoctaEspaña;
                else if (conceptoSalarialTrabajador.DietaSinPernoctacionExtranjeroTrabajadorOrCentro)
                    devengoDiarioExcluido = cotizacionRegimenGeneral.ImporteDiarioExentoCotizacionNoPernoctaExtranjero;
                else if (conceptoSalarialTrabajador.DietaSinPernoctacionEspanyaTrabajadorOrCentro)
                    devengoDiarioExcluido = cotizacionRegimenGeneral.ImporteDiarioExentoCotizacionNoPernoctaEspaña;
            }
            else
            {
                // If the worker has no setting for this code, the collective agreement's concept
                // with the same code is used.
                var convenio = sueldo.Ficha.DatosIdentificacion.ConvenioColectivo;
                var cscs = convenio.ConceptosSalariales.ToList();
                var conceptoSalarialConvenio = cscs.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (conceptoSalarialConvenio != null)
                {
                    if (conceptoSalarialConvenio.DietaPernoctacionExtranjero.HasValue && conceptoSalarialConvenio.DietaPernoctacionExtranjero.Value)
                        devengoDiarioExcluido = cotizacionRegimenGeneral.ImporteDiarioExentoCotizacionPernoctaExtranjero;
                    else if (conceptoSalarialConvenio.DietaPernoctacionEspaña.HasValue && conceptoSalarialConvenio.DietaPernoctacionEspaña.Value)
                        devengoDiarioExcluido = cotizacionRegimenGeneral.ImporteDiarioExentoCotizacionPernoctaEspaña;
                    else if (conceptoSalarialConvenio.DietaSinPernoctacionExtranjero.HasValue && conceptoSalarialConvenio.DietaSinPernoctacionExtranjero.Value)
                        devengoDiarioExcluido = cotizacionRegimenGeneral.ImporteDiarioExentoCotizacionNoPernoctaExtranjero;
                    else if (conceptoSalarialConvenio.DietaSinPernoctacionEspaña.HasValue && conceptoSalarialConvenio.DietaSinPernoctacionEspaña.Value)
                        devengoDiarioExcluido = cotizacionRegimenGeneral.ImporteDiarioExentoCotizacionNoPernoctaEspaña;
                }
            }

            decimal devengofinal = 0;

            // Concepts with ClaveCalculo F use Cantidad times the daily amount; for example, 5
            // days at 50 gives 250. Other concepts use the payslip's DiasDevengados. Records that
            // are not payslips get 0, so the whole amount is included.
            if (conceptoSalarial.ClaveCalculo.HasValue && conceptoSalarial.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.F)
                devengofinal = conceptoSalarial.Cantidad * devengoDiarioExcluido;
            else
            {
                if (sueldo is Nomina)
                    devengofinal = (sueldo as Nomina).DiasDevengados * devengoDiarioExcluido;
            }

            return devengofinal;
        }

        private bool TieneMarcaDietas(Sueldo sueldo, ConceptoSalarialNomina conceptoSalarial)
        {
            // Uses the same lookup order as GetImporteExento, so both agree on which settings
            // apply to a concept.
            var conceptoSalarialTrabajador = sueldo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();

            if (conceptoSalarialTrabajador != null)
            {
                // When a worker-level setting exists, it decides alone. If none of its flags are
                // set, the result is false and the agreement is not checked.
                return conceptoSalarialTrabajador.DietaPernoctacionExtranjeroTrabajadorOrCentro ||
                    conceptoSalarialTrabajador.DietasConPernoctacionEnEspanyaTrabajadorOrCentro ||
                    conceptoSalarialTrabajador.DietaSinPernoctacionExtranjeroTrabajadorOrCentro ||
                    conceptoSalarialTrabajador.DietaSinPernoctacionEspanyaTrabajadorOrCentro;
            }
            else
            {
                var convenio = sueldo.Ficha.DatosIdentificacion.ConvenioColectivo;
                var cscs = convenio.ConceptosSalariales.ToList();
                var conceptoSalarialConvenio = cscs.Where(x => x.Codigo.ToString() == conceptoSalarial.Codigo).FirstOrDefault();
                if (conceptoSalarialConvenio != null)
                {
                    return (conceptoSalarialConvenio.DietaPernoctacionExtranjero.HasValue && conceptoSalarialConvenio.DietaPernoctacionExtranjero.Value) ||
                        (conceptoSalarialConvenio.DietaPernoctacionEspaña.HasValue && conceptoSalarialConvenio.DietaPernoctacionEspaña.Value) ||
                        (conceptoSalarialConvenio.DietaSinPernoctacionExtranjero.HasValue && conceptoSalarialConvenio.DietaSinPernoctacionExtranjero.Value) ||
                        (conceptoSalarialConvenio.DietaSinPernoctacionEspaña.HasValue && conceptoSalarialConvenio.DietaSinPernoctacionEspaña.Value);
                }
                else
                {
                    // A code found in neither the worker nor the agreement settings is treated as
                    // a normal concept, not an allowance.
                    return false;
                }
            }
        }

        /// <summary>
        /// Salarios de tramitación send every concept to "0007". Arrears take their code from the
        /// first tramo's Motivo, using "0001" when there is no tramo, no motive or an unlisted
        /// motive. All other records keep the code they were given.
        /// </summary>
        private static string GetCodigoCRA(Sueldo sueldo, string codigoCRA, MotivoAtrasoEnum? motivo = null)
        {
            var codigoCRATrabajador = codigoCRA;

            if (sueldo.Ficha.IsSalariosTramitacion)
                codigoCRATrabajador = "0007";
            else if (sueldo is Atraso)
            {
                if (sueldo.Tramos != null && sueldo.Tramos.Count > 0 && sueldo.Tramos[0].Motivo.HasValue)
                {
                    switch (sueldo.Tramos[0].Motivo.Value)
                    {
                        case MotivoAtrasoEnum.ImporteSinHormaSalarial: codigoCRATrabajador = "0008"; break;
                        case MotivoAtrasoEnum.RegularizacionCoeficientes: codigoCRATrabajador = "0009"; break;
                        case MotivoAtrasoEnum.RegularizacionCoeficientesGestionada: codigoCRATrabajador = "0010"; break;
                        case MotivoAtrasoEnum.REGAERectificativa: codigoCRATrabajador = "0011"; break;
                        case MotivoAtrasoEnum.FALTANODECLARADA: codigoCRATrabajador = "0012"; break;
                        default: codigoCRATrabajador = "0001"; break;
                    }
                }
                else
                    codigoCRATrabajador = "0001";
            }

            return codigoCRATrabajador;
        }

        #endregion

        #region Métodos que obtiene info de resultados de la importación del CRA

        /// <summary>
        /// Builds the whole file in one string: the ETI header first, then each CRADto's ToString
        /// in the dictionary's enumeration order.
        /// </summary>
        private void CrearFicheroCRA(Dictionary<string, CRADto> dictionaryCRA, string winSuitVersion, Application.Dto.Empresas.AutorizadoSistemaRedDto autorizado, ResultadoFicheroCRADto resultadoFichero)
        {
            string filebuilder = string.Empty;

            // Obtención de datos del apartado ETI
            var year = DateTime.Now.ToString("yyyy");
            var month = DateTime.Now.ToString("MM");
            var day = DateTime.Now.ToString("dd");
            var hour = DateTime.Now.ToString("HH");
            var minutes = DateTime.Now.ToString("mm");
            // The name is MMddHHmm plus ".cra". Its first 8 characters also serve as the
            // transmission reference, and a second run within the same minute writes to the same
            // path.
            var filename = month + day + hour + minutes + ".cra";

            // SgdMod: Elemento de transmisión -> Inicio
            filebuilder += "ETI"; // SgdMod
            // SgdMod: Tipo de registro -> Inicio
            filebuilder += "CRA1"; // SgdMod
            filebuilder += "2"; // SgdMod
                                // SgdMod: Tipo de párrafo del elemento de transmisión -> Inicio
            filebuilder += "WS" + StringExtensions.SubstringSafe(winSuitVersion.Safe(), 0, 2).PadRight(2, 'X'); // SgdMod
            filebuilder += StringExtensions.SubstringSafe(winSuitVersion.Safe(), 2, 1).PadRight(1, 'X'); // SgdMod

            // SgdMod: Código optativo de autorizado al sistema Red  si el E.T. está incompleto -> Inicio
            filebuilder += autorizado.ClaveAutorizacion.PadLeft(8, '0');

            // SgdMod: Si presentación del E.T. por autorizado o Colaborador
            filebuilder += string.Empty.PadRight(8); // SgdMod

            // Fecha de presentación del fichero
            filebuilder += year + month + day;

            // Hora de presentación HHMM
            filebuilder += hour + minutes;

            // SgdMod: Referencia E.T.-> Inicio
            filebuilder += filename.Substring(0, 8);

            // Tipo transmisión
            filebuilder += "CRA"; // SgdMod

            // Identificador de prueba
            filebuilder += "N"; // SgdMod

            // SgdMod: Tipo de envío de código cuenta de cotización -> Inicio
            filebuilder += string.Empty.PadRight(1);

            // SgdMod: NAF optativo para tipo envío 2 oficio
            filebuilder += string.Empty.PadLeft(14, '0');

            // SgdMod: Introducción del campo 'Códigos CCC para Tipo envío 2'
            filebuilder += string.Empty.PadRight(1);

            // SgdMod: Introducción del campo 'Códigos CCC para Tipo envío 1'
            filebuilder += string.Empty.PadRight(1);

            // ToList takes a snapshot, and each CRADto is added in full through its own ToString.
            foreach (var cra in dictionaryCRA.ToList())
            {
                filebuilder += cra.Value.ToString();
            }

            StreamWriter str = null;
            try
            {
                // The file is only written when the text contains both "TRB" and "CRE" somewhere.
                // Otherwise Ruta is null, which tells the caller that no file was produced.
                if (!string.IsNullOrEmpty(filebuilder) && filebuilder.Contains("TRB") && filebuilder.Contains("CRE"))
                {


                    // The file goes into the directory configured on autorizado. StreamWriter
                    // replaces any file that already has this name.
                    var route = Path.Combine(autorizado.DirectorioFicherosCra, filename);
                    // Accents are removed from the whole text before it is written.
                    filebuilder = filebuilder.RemoveAccents();
                    str = new StreamWriter(route);
                    str.Write(filebuilder);
                    resultadoFichero.Fichero.Ruta = route;
                }
                else
                {
                    resultadoFichero.Fichero.Ruta = null;
                }

            }
            catch (Exception ex)
            {
                // Any failure is passed up to the caller, after the finally block has run.
                throw ex;
            }
            finally
            {
                // Closing the writer flushes the text to disk on both the success path and the
                // failure path.
                if (str != null)
                    str.Close();
            }
        }

        #endregion

    }
}
