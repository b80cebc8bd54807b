/*
 * Builds SILTRA calculation-request files and lists the companies they can cover. ObtenerEmpresas
 * turns the salary records of a period into one entry per contribution account code, leaving out
 * companies the current user cannot access. The two GenerarFichero overloads each assemble domain
 * company entries, either from the user's selection or from response-file items. They pass those
 * entries with a period and liquidation type to FicheroSolicitudCalculosFactory. They then return
 * what the inherited Guardar gives for the built file and the external reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public class FicheroSolicitudCalculosService : FicheroSiltraService, IFicheroSolicitudCalculosService
	{
	    public FicheroSolicitudCalculosService(IRepositoryFactory repositoryFactory,
	                                           ITypeAdapter typeAdapter)
			:
				base(repositoryFactory, typeAdapter) {}

        /// <summary>
        /// Returns an empty sequence when ObtenerSueldos yields null. The result is a deferred
        /// ordered query over the built list.
        /// </summary>
        public IEnumerable<EmpresaSolicitudCalculosDto> ObtenerEmpresas(int autorizadoSistemaRedId,
                                                                        DateTime fechaInicio, DateTime fechaFin,
                                                                        TipoLiquidacionEnum liquidacion)
		{
            IList<EmpresaSolicitudCalculosDto> result = new List<EmpresaSolicitudCalculosDto>();

            var nominas = ObtenerSueldos(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion);
            if (nominas != null)
            {
                // The inaccessible company ids are fetched in one call for all records, before the
                // loop checks each record against them.
                var listWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(nominas.Select(x => x.Empresa.Id).ToList());
                result = new List<EmpresaSolicitudCalculosDto>();
                foreach (var nomina in nominas)
                {
                    if (listWithoutAccess.Any(x => x == nomina.Empresa.Id)) { continue; }
                    var ccc = nomina.CccFicheroBases();
                    // Entries are unique by account code, and the first record with a given code
                    // wins. If two records share a code, only the first one's EmpresaLaboral is
                    // projected, and the second is skipped even when it belongs to another
                    // company.
                    if (!result.Where(e => e.CodigoCuentaCotizacion == ccc).Any())
                    {
                        var value = nomina.EmpresaLaboral.ProjectedAs<EmpresaSolicitudCalculosDto>();
                        value.CodigoCuentaCotizacion = ccc;
                        result.Add(value);
                    }
                }
            }
		    // Sorting by CodigoEmpresaSorted groups each company's codes together, and the account
		    // code orders them within that company.
		    return result.OrderBy(e => e.CodigoEmpresaSorted).ThenBy(e => e.CodigoCuentaCotizacion);
		}

        /// <summary>
        /// Only DTOs with Seleccionado set become entries. For each one, the company entity is
        /// loaded again by Id instead of being taken from the DTO. periodoDeDevengo goes in the
        /// factory argument where the other overload passes its control date.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin,
                                     TipoLiquidacionEnum liquidacion, DateTime periodoDeDevengo,
                                     IList<EmpresaSolicitudCalculosDto> empresas)
        {
            var result = "";
            var autorizadoSistemaRed = repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId);
            var empresasSeleccionadas = new List<Domain.Entities.Siltra.EmpresaSolicitudCalculos>();
            foreach (var empresa in empresas)
            {
                if (empresa.Seleccionado)
                {
                    var empresaSeleccionada = empresa.ProjectedAs<Domain.Entities.Siltra.EmpresaSolicitudCalculos>(typeAdapter);
                    empresaSeleccionada.Empresa = repositoryFactory.GetById<Domain.Entities.Empresas.EmpresaLaboral>(empresa.Id);
                    empresasSeleccionadas.Add(empresaSeleccionada);
                }
            }

            var fc = FicheroSolicitudCalculosFactory.CreateFicheroSolicitudCalculos(autorizadoSistemaRed, fechaInicio, fechaFin,
                                                                                    liquidacion, periodoDeDevengo,
                                                                                    empresasSeleccionadas);
            result = Guardar(fc, referenciaExterna);
            return result;
        }

        /// <summary>
        /// The request period, liquidation type and control date are derived from the response
        /// items instead of being passed in.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, IList<FicheroRespuestaSiltraListDto> ficherosRespuesta)
        {
            var result = "";
            var autorizadoSistemaRed =
                    repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId);
            IList<Domain.Entities.Siltra.EmpresaSolicitudCalculos> empresas = new List<Domain.Entities.Siltra.EmpresaSolicitudCalculos>();

            // MinValue and MaxValue mark "not yet set". With an empty list they reach the factory
            // unchanged, along with the default liquidation type and no companies.
            var fechaIni = DateTime.MinValue;
            var fechaFin = DateTime.MaxValue;
            var fechaControlLiquidacion = DateTime.MaxValue;
            var tipoLiquidacionEnum = new TipoLiquidacionEnum();
            foreach (var item in ficherosRespuesta)
            {
                var empresa = FicheroSolicitudCalculosFactory.CreateEmpresaSolicitudCalculos(true);
                empresa.CodigoCuentaCotizacion = item.CCC;
                // Each item overwrites the type, so the last item's liquidation type is the one
                // used.
                tipoLiquidacionEnum = item.TipoLiqudacion;

                if (fechaIni == DateTime.MinValue || item.PeriodoDesde < fechaIni)
                    fechaIni = item.PeriodoDesde;

                // Example: periods from day 3 to day 20 and from day 1 to day 10 give a request
                // from day 1 to day 20.
                if (fechaFin == DateTime.MaxValue || item.PeriodoHasta > fechaFin)
                    fechaFin = item.PeriodoHasta;

                // The control date is the latest one among L03 liquidations only. Response files
                // of other types never change it.
                if (item.TipoLiqudacion == TipoLiquidacionEnum.L03 &&
                    (fechaControlLiquidacion == DateTime.MaxValue || item.FechaControlLiquidacion > fechaControlLiquidacion))
                    fechaControlLiquidacion = item.FechaControlLiquidacion.Value;

                // Several companies can share an account code, and the one with the highest Id is
                // taken. Empresa stays null when no company matches the code.
                empresa.Empresa = repositoryFactory.GetAllMatching<Domain.Entities.Empresas.EmpresaLaboral>(EmpresaLaboralSpecification.GetEmpresaByCcc(item.CCC)).OrderByDescending(x=>x.Id).FirstOrDefault();
                empresas.Add(empresa);
            }

            var fc = FicheroSolicitudCalculosFactory.CreateFicheroSolicitudCalculos(autorizadoSistemaRed, fechaIni, fechaFin,
                                                                                    tipoLiquidacionEnum, fechaControlLiquidacion,
                                                                                    empresas);
            result = Guardar(fc, referenciaExterna);
            return result;
        }
    }
}
