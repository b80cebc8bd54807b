/*
 * Builds the payroll and worker listing DTOs for the listing service by translating each method's
 * arguments into query objects and running them through the shared Query runner. Queries are
 * configured in one of two ways: a lambda that sets properties on the query instance, or a
 * prebuilt ListadoTrabajadoresDetallesNominaRequest. Composite methods fill several DTO properties
 * from independent queries, which run one after another in the textual order of the object
 * initializer. The methods keep no state of their own between calls, and none depends on another
 * having been called first.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region ListadoTrabajadores

        public PreNominaListadoDto GetTrabajadoresParaPreNomina(DateTime periodoIni, DateTime periodoFin, IList<int> trabajadores, IList<int> centros)
        {
            // Each of the five lists comes from a separate query run, evaluated in initializer
            // order. All runs receive the same period, worker list and centre list, except the
            // holidays query, which widens the period.
            return new PreNominaListadoDto
            {
                TrabajadoresConExtras =
                    Query.Run<TrabajadoresConExtrasListadoQuery, IList<TrabajadorConExtraListadoPrenominaDto>>((u) =>
                    {
                        u.PeriodoIni = periodoIni;
                        u.PeriodoFin = periodoFin;
                        u.Trabajadores = trabajadores;
                        u.Centros = centros;
                    }),

                TrabajadoresConFaltasJustificadas =
                    Query.Run<TrabajadoresConFaltasListadoQuery, IList<TrabajadorConFaltasListadoPrenominaDto>>((u) =>
                    {
                        u.PeriodoIni = periodoIni;
                        u.PeriodoFin = periodoFin;
                        u.Trabajadores = trabajadores;
                        u.Centros = centros;
                        u.Tipo = TipoRestriccion.Justificadas;
                    }),

                TrabajadoresConFaltasSinJustificar =
                    Query.Run<TrabajadoresConFaltasListadoQuery, IList<TrabajadorConFaltasListadoPrenominaDto>>((u) =>
                    {
                        u.PeriodoIni = periodoIni;
                        u.PeriodoFin = periodoFin;
                        u.Trabajadores = trabajadores;
                        u.Centros = centros;
                        u.Tipo = TipoRestriccion.SinJustificar;
                    }),

                TrabajadoresConAtrasos =
                    Query.Run<TrabajadoresConAtrasosListadoQuery, IList<TrabajadorConAtrasoListadoPrenominaDto>>((u) =>
                    {
                        u.PeriodoIni = periodoIni;
                        u.PeriodoFin = periodoFin;
                        u.Trabajadores = trabajadores;
                        u.Centros = centros;
                    }),

                TrabajadoresConVacacionesPendientes =
                    Query.Run<VacacionesPendientesQuery, IList<TrabajadorConVacacionesPendientesListadoDto>>(u =>
                    {
                        u.Trabajadores = trabajadores;
                        // The range is widened to whole calendar years so that pending holidays
                        // are counted over the full year. For example, 15 March to 30 April 2024
                        // becomes 1 January to 31 December 2024. A period from December 2023 to
                        // January 2024 becomes 1 January 2023 to 31 December 2024.
                        u.PeriodoIni = new DateTime(periodoIni.Year, 1, 1);
                        u.PeriodoFin = new DateTime(periodoFin.Year, 12, 31);
                        u.Centros = centros;
                    })
            };
        }

        public ListadoTrabajadoresDetalleNominaDto GetTrabajadoresAtrasosByCentro(IList<string> trabajadoresId, int empresaId, DateTime periodoDesde, DateTime periodoHasta, IList<int> empresalaboralsId, IList<int> centros)
        {
            // The request carries the date range, the ficha ids and the centre ids. trabajadoresId
            // and empresaId are not copied into it, so filtering by worker or company depends only
            // on these fields.
            var request = new ListadoTrabajadoresDetallesNominaRequest
            {
                FechaInicio = periodoDesde,
                FechaFin = periodoHasta,
                FichasIds = empresalaboralsId,
                CentroTrabajoIds = centros
            };

            // This overload passes a ready-built request object instead of a configuration lambda.
            // The query's result DTO is returned as is.
            var trabajadores = Query.Run<TrabajadoresAtrasosByCentroListadoQuery, ListadoTrabajadoresDetalleNominaDto>(request);
            return trabajadores;

        }

        public ListadoTrabajadoresDetalleNominaDto GetTrabajadoresPagasByCentro(IList<string> trabajadoresId, int empresaId, DateTime periodoDesde, DateTime periodoHasta, IList<int> empresalaboralsId, IList<int> centros)
        {
            // The request is built the same way as in the late-payments method, so the two results
            // differ only by the query type that is run.
            var request = new ListadoTrabajadoresDetallesNominaRequest
            {
                FechaInicio = periodoDesde,
                FechaFin = periodoHasta,
                FichasIds = empresalaboralsId,
                CentroTrabajoIds = centros
            };

            var trabajadores = Query.Run<TrabajadoresPagasByCentroListadoQuery, ListadoTrabajadoresDetalleNominaDto>(request);
            return trabajadores;
        }

        public ListadoTrabajadoresDetalleNominaDto GetTrabajadoresFiniquitosByCentro(IList<string> trabajadoresId, int empresaId, DateTime periodoDesde, DateTime periodoHasta, IList<int> empresalaboralsId, IList<int> centros)
        {
            // The request has the same shape as the other by-centre methods. Only the query type
            // decides that settlements are listed.
            var request = new ListadoTrabajadoresDetallesNominaRequest
            {
                FechaInicio = periodoDesde,
                FechaFin = periodoHasta,
                FichasIds = empresalaboralsId,
                CentroTrabajoIds = centros
            };

            var trabajadores = Query.Run<TrabajadoresFiniquitosByCentroListadoQuery, ListadoTrabajadoresDetalleNominaDto>(request);
            return trabajadores;
        }

        public ListadoTrabajadoresDetalleNominaDto GetTrabajadoresLiquidacionesByCentro(IList<string> trabajadoresId, int empresaId, DateTime periodoDesde, DateTime periodoHasta, IList<int> empresalaboralsId, IList<int> centros)
        {
            // The request has the same shape as the other by-centre methods. The liquidaciones
            // query below chooses what is read.
            var request = new ListadoTrabajadoresDetallesNominaRequest
            {
                FechaInicio = periodoDesde,
                FechaFin = periodoHasta,
                FichasIds = empresalaboralsId,
                CentroTrabajoIds = centros
            };
            var trabajadores = Query.Run<TrabajadoresLiquidacionesByCentroListadoQuery, ListadoTrabajadoresDetalleNominaDto>(request);
            return trabajadores;
        }

        public ListadoTrabajadoresDetalleNominaDto GetSueldosByCentro(IList<string> trabajadoresId, int empresaId, DateTime periodoDesde, DateTime periodoHasta, IList<int> empresalaboralsId, IList<int> centros)
        {
            // The request has the same shape as in GetTrabajadoresLiquidacionesByCentro.
            var request = new ListadoTrabajadoresDetallesNominaRequest
            {
                FechaInicio = periodoDesde,
                FechaFin = periodoHasta,
                FichasIds = empresalaboralsId,
                CentroTrabajoIds = centros
            };

            // This runs TrabajadoresLiquidacionesByCentroListadoQuery, the same query type that
            // GetTrabajadoresLiquidacionesByCentro runs, with an identically built request.
            var trabajadoresliq = Query.Run<TrabajadoresLiquidacionesByCentroListadoQuery, ListadoTrabajadoresDetalleNominaDto>(request);
            return trabajadoresliq;
        }


        #endregion
        #region ResumenNominaTrabajador

        public ResumenNominaTrabajadorDto GetResumenNominaTrabajadorById(int idTrabajador, DateTime periodoIni, DateTime periodoFin)
        {
            // This is a single query for one worker, identified by idTrabajador, over the given
            // period. Its result is returned directly without wrapping.
            return Query.Run<ResumenNominaTrabajadorQuery, ResumenNominaTrabajadorDto>((u) =>
             {
                 u.IdTrabajador = idTrabajador;
                 u.PeriodoIni = periodoIni;
                 u.PeriodoFin = periodoFin;
             });
        }

        #endregion

        #region ListadoTrabajadores Detalles Nominas
        public ListadoTrabajadoresDetalleNominaDto GetTrabajadoresCuadrarSS(IList<string> trabajadoresId, int empresaId, DateTime trimestreInicial, DateTime trimestreFinal, string codigoCuentaCotizacion, IList<int> empresalaboralsId)
        {
            // Unlike the by-centre methods, this request filters by quarter dates and a
            // contribution account code rather than FechaInicio, FechaFin and centres. No worker
            // ids are set.
            var request = new ListadoTrabajadoresDetallesNominaRequest
            {
                TrimestreInicial = trimestreInicial,
                TrimestreFinal = trimestreFinal,
                FichasIds = empresalaboralsId,
                CodigoCuentaCotizacion = codigoCuentaCotizacion

            };

            // The query type named for periods reads the quarter range and account code from the
            // request.
            var trabajadoresPeriodos = Query.Run<TrabajadoresByPeriodosFechasListadoQuery, ListadoTrabajadoresDetalleNominaDto>(request);
            return trabajadoresPeriodos;
        }

        public ListadoTrabajadoresDetalleNominaDto GetTrabajadoresSueldosPorPeriodosToXML(IList<string> trabajadoresId, int empresaId, DateTime trimestreInicial, DateTime trimestreFinal, string codigoCuentaCotizacion, IList<int> empresalaboralsId)
        {
            // This request matches the one in GetTrabajadoresCuadrarSS but also sets
            // TrabajadoresIds. As a result, the salary listing for XML can be limited to specific
            // workers.
            var request = new ListadoTrabajadoresDetallesNominaRequest
            {
                TrimestreInicial = trimestreInicial,
                TrimestreFinal = trimestreFinal,
                TrabajadoresIds=trabajadoresId,
                FichasIds = empresalaboralsId,
                CodigoCuentaCotizacion = codigoCuentaCotizacion

            };

            var trabajadoresPeriodos = Query.Run<TrabajadoresSueldosPorPeriodosXMLListadoQuery, ListadoTrabajadoresDetalleNominaDto>(request);
            
            return trabajadoresPeriodos;
        }

        /// <summary>
        /// T must derive from TrabajadorCertificadoBaseDto and have a parameterless constructor, so
        /// the generic certificates query can create and return instances of the caller's chosen
        /// certificate DTO. Three queries fill the result: workers, concepts and workers with
        /// garnishments.
        /// </summary>
        public ListadoTrabajadoresCertificadoDto<T> GetTrabajadoresCertificados<T>(IList<string> trabajadoresId, int empresaId, int year, IList<int> empresaLaboralsId, TipoFamilia tipoFamilia, TipoCertificado tipoCertificado) where T : TrabajadorCertificadoBaseDto, new()
        {
            return new ListadoTrabajadoresCertificadoDto<T>
            {

                Trabajadores =
                    Query.Run<TrabajadoresCertificadosListadoQuery<T>, IList<T>>(u =>
                    {

                        u.EmpresaId = empresaId;
                        u.TrabajadoresId = trabajadoresId;
                        u.FichasIds = empresaLaboralsId;
                        u.Year = year;
                        u.TipoFamilia = tipoFamilia;
                        // TipoCertificado is passed only to the workers query. The garnishments
                        // query below receives the same company, worker, ficha, year and family
                        // filters but not this one.
                        u.TipoCertificado = tipoCertificado;
                    }),
                Conceptos = Query.Run<ConceptosListQuery, IList<ConceptoEstadisticoCertificadoListadoDto>>(u => { }),
                TrabajadoresConEmbargos =
                    Query.Run<TrabajadoresEmbargosListadoQuery, IList<TrabajadorEmbargosListadoDto>>(u =>
                    {
                        u.EmpresaId = empresaId;
                        u.TrabajadoresId = trabajadoresId;
                        u.FichasIds = empresaLaboralsId;
                        u.Year = year;
                        u.TipoFamilia = tipoFamilia;

                    })


            };
        }


        /// <summary>
        /// This is the IRPF-specific counterpart of GetTrabajadoresCertificados. It fixes the row
        /// type to FichaCertificadoIrpfDto and replaces the concepts and garnishments lists with
        /// the company's IRPF parameters.
        /// </summary>
        public ListadoTrabajadoresCertificadoDto<FichaCertificadoIrpfDto> GetTrabajadoresCertificadosIrpf(IList<string> trabajadoresId, int empresaId, int year, IList<int> empresaLaboralsId, TipoFamilia tipoFamilia)
        {

            return new ListadoTrabajadoresCertificadoDto<FichaCertificadoIrpfDto>
            {

                Trabajadores =
                    Query.Run<TrabajadoresIrpfCertificadosListadoQuery, IList<FichaCertificadoIrpfDto>>(u =>
                    {

                        u.EmpresaId = empresaId;
                        u.TrabajadoresId = trabajadoresId;
                        u.FichasIds = empresaLaboralsId;
                        u.Year = year;
                        u.TipoFamilia = tipoFamilia;
                    }),
                Parametros = Query.Run<GetEmpresasParametrosIRPFsQuery, IList<ParametroIRPFCertificadoListadoDto>>(u =>
                {
                    u.Empresa = empresaId;
                    u.Year = year;
                })


            };
        }


        /// <summary>
        /// Obtiene las fichas existentes entre los parámetros indicados.
        /// </summary>
        public ListadoTrabajadoresDetalleNominaDto GetFichasRangoFechas(IList<string> trabajadoresId, int empresaId, DateTime PeriodoDesde, DateTime PeriodoHasta, IList<int> centros)
        {

            // Two queries fill the result. One returns the fichas and contracts matching the
            // filters, and the other returns the company data for the same period, so both
            // describe the same date range.
            return new ListadoTrabajadoresDetalleNominaDto
            {
                Trabajadores =
                    Query.Run<FichasContratosRangoFechasQuery, IList<TrabajadorListadoDto>>(u =>
                    {
                        // Unlike GetTrabajadoresContratosPorCentros, no FichasIds filter is set on
                        // this query. Selection relies on dates, company, worker ids and centres.
                        u.PeriodoDesde = PeriodoDesde;
                        u.PeriodoHasta = PeriodoHasta;
                        u.EmpresaId = empresaId;
                        u.TrabajadoresId = trabajadoresId;
                        u.Centros = centros;

                    }),
                Empresa = Query.Run<EmpresaParaListadoQuery, EmpresaListadoDto>(u =>
                {
                    u.EmpresaId = empresaId;
                    u.FechaInicioPeriodo = PeriodoDesde;
                    u.FechaFinPeriodo = PeriodoHasta;
                })
            };
        }


        /// <summary>
        /// Obtiene el Listado de Trabajadores con los datos de contratos por centro
        /// </summary>
        public ListadoTrabajadoresDetalleNominaDto GetTrabajadoresContratosPorCentros(IList<string> trabajadoresId, int empresaId, DateTime PeriodoDesde, DateTime PeriodoHasta, IList<int> empresaLaboralsId, IList<int> centros)
        {
             // Three queries fill the result: contracts with identification data, the company for
             // the period, and the list of work centres.
             return new ListadoTrabajadoresDetalleNominaDto
                   {
                       Trabajadores =
                           Query.Run<FichasContratosAndDatosIdentificacionQueryV2, IList<TrabajadorListadoDto>>(u =>
                           {
                               u.PeriodoDesde = PeriodoDesde;
                               u.PeriodoHasta = PeriodoHasta;
                               u.EmpresaId = empresaId;
                               u.TrabajadoresId = trabajadoresId;
                               u.FichasIds = empresaLaboralsId;
                               u.Centros = centros;

                           }),
                       Empresa = Query.Run<EmpresaParaListadoQuery, EmpresaListadoDto>(u =>
                           {
                               u.EmpresaId = empresaId;
                               u.FechaInicioPeriodo = PeriodoDesde;
                               u.FechaFinPeriodo = PeriodoHasta;
                           }),
                       CentrosTrabajo = Query.Run<CentrosTrabajoQueryV2, IList<CentrosProcedenciaListadoDto>>(u =>
                           {
                               u.EmpresaId = empresaId;
                           })
                   };
        }
        #endregion

        #region conceptos
        public ListadoConceptosDto GetConceptos(int empresaId)
        {
            // The same concepts query used for certificates runs here, but scoped to one company
            // through EmpresaId.
            var conceptos = Query.Run<ConceptosListQuery, IList<ConceptoEstadisticoCertificadoListadoDto>>(u =>
            {
                u.EmpresaId = empresaId;
            });
            // The raw list is handed to the ListadoConceptosDto constructor rather than assigned
            // through an initializer.
            return new ListadoConceptosDto(conceptos);
        }
        #endregion
    }
}
