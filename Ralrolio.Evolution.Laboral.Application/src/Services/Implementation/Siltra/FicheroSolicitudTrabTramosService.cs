/*
 * Lists the contribution accounts found in a period's payslips for one authorised user, with the
 * number of payslips behind each account. It then builds and saves a request file for the accounts
 * the caller selects. ObtenerEmpresas reads payslips through the inherited ObtenerSueldos, drops
 * companies the user cannot access, and groups what is left by account code. GenerarFichero takes
 * such entries back, keeps the selected ones and reloads each company. It hands them to the
 * factory and saves the result through the inherited Guardar under the external reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public class FicheroSolicitudTrabTramosService : FicheroSiltraService, IFicheroSolicitudTrabTramosService
    {
        public FicheroSolicitudTrabTramosService(IRepositoryFactory repositoryFactory,
                                                 ITypeAdapter typeAdapter)
            :
                base(repositoryFactory, typeAdapter) {}

        /// <summary>
        /// Like the calculations listing, but also counts the payslips behind each account.
        /// </summary>
        public IEnumerable<EmpresaSolicitudTrabTramosDto> ObtenerEmpresas(int autorizadoSistemaRedId,
                                                                          DateTime fechaInicio, DateTime fechaFin,
                                                                          TipoLiquidacionEnum liquidacion)
        {
            // When ObtenerSueldos returns null, this empty list is what gets sorted and returned,
            // so callers receive an empty sequence, not null.
            IList<EmpresaSolicitudTrabTramosDto> result = new List<EmpresaSolicitudTrabTramosDto>();

            var nominas = ObtenerSueldos(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion);
            if (nominas != null)
            {
                result = new List<EmpresaSolicitudTrabTramosDto>();
                // Payslips of companies the user may not access are skipped, so they add neither
                // an account nor a count.
                var listWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(nominas.Select(x => x.Empresa.Id).ToList());
                foreach (var nomina in nominas)
                {
                    if (listWithoutAccess.Any(x => x == nomina.Empresa.Id)) { continue; }
                    // The account code is taken from the payslip, not from the company, so a
                    // company whose payslips carry two different codes yields two entries.
                    var ccc = nomina.CccFicheroBases();
                    // A new account code starts at 1. Each later payslip with that code adds 1, so
                    // three payslips on one account give 3.
                    if (!result.Where(e => e.CodigoCuentaCotizacion == ccc).Any())
                    {
                        // The first payslip seen for a code decides the company data shown for
                        // that entry. Later ones only raise the count.
                        var empresa = nomina.EmpresaLaboral.ProjectedAs<EmpresaSolicitudTrabTramosDto>();
                        empresa.CodigoCuentaCotizacion = ccc;
                        empresa.NumTrabajadoresAlta = 1;
                        result.Add(empresa);
                    }
                    else
                        result.Where(e => e.CodigoCuentaCotizacion == ccc).First().NumTrabajadoresAlta += 1;
                }
            }

            // Sorting by company code, then by account code, keeps a company's accounts next to
            // each other. A company with codes B and A lists A first.
            return result.OrderBy(e => e.CodigoEmpresaSorted).ThenBy(e => e.CodigoCuentaCotizacion);
        }

        /// <summary>
        /// Only selected entries are written. Each company is reloaded by Id from the repository
        /// instead of being taken from the caller's data.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin,
                                     TipoLiquidacionEnum liquidacion, DateTime fechaControl,
                                     IList<EmpresaSolicitudTrabTramosDto> empresas)
        {
            var result = "";
            // The user record is loaded once and passed to the factory together with the selected
            // entries.
            var autorizadoSistemaRed = repositoryFactory.GetById<AutorizadoSistemaRed>(autorizadoSistemaRedId);
            var empresasSeleccionadas = new List<Domain.Entities.Siltra.EmpresaSolicitudTrabTramos>();
            foreach (var empresa in empresas)
            {
                if (empresa.Seleccionado)
                {
                    var empresaSeleccionada = empresa.ProjectedAs<Domain.Entities.Siltra.EmpresaSolicitudTrabTramos>(typeAdapter);
                    // The entry Id is treated as the company Id, so whatever company the mapping
                    // produced is replaced by the stored entity.
                    empresaSeleccionada.Empresa = repositoryFactory.GetById<Domain.Entities.Empresas.EmpresaLaboral>(empresa.Id);
                    empresasSeleccionadas.Add(empresaSeleccionada);
                }
            }

            // The dates, liquidation type and control date go to the factory exactly as the caller
            // passed them. An empty selection still reaches it as an empty list.
            var fc = FicheroSolicitudTrabTramosFactory.CreateFicheroSolicitudTrabTramos(autorizadoSistemaRed, fechaInicio, fechaFin,
                                                                                        liquidacion, fechaControl,
                                                                                        empresasSeleccionadas);
            // The string returned by Guardar is the method's only result.
            result = Guardar(fc, referenciaExterna);
            return result;
        }
    }
}
