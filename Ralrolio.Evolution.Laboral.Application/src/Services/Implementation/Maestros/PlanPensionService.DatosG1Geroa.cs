/*
 * Builds listing rows for pension plans, counts plan assignments within a centre, and produces one
 * G1 record per GEROA employer-plan and sector code for a given period. The two find-or-create
 * helpers search a list owned by the caller and append a new entry only when none matches, so
 * repeated calls for many workers or plans keep reusing the same groups. GetDatosG1Geroa gathers
 * the company plans of the chosen companies, groups them by code, loads salaries through
 * GetSueldosEmpresaPlan and totals employer and worker contributions through GetAportacionGeroa.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Exceptions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Parallel = System.Threading.Tasks.Parallel;
using TrabajadorPlanPension = Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorPlanPension;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public partial class PlanPensionService : BaseService<PlanPension, PlanPensionDto>, IPlanPensionService
    {
        /// <summary>
        /// Returns the worker row of the listing, creating and appending it on first use, so
        /// callers can invoke it once per worker record without producing duplicate rows.
        /// </summary>
        private TrabajadorPlanPension GetTrabajadorListadoPlanPension(ListadoTrabajadorPlanPension listado, TrabajadorListadoDto trabajador, bool agruparFicha)
        {
            TrabajadorPlanPension trabajadorPlan = null;
            // When grouping by ficha, every worker whose IdFichaReferida matches shares one row,
            // and that row keeps the identity data of whichever worker created it.
            if (agruparFicha)
            {
                trabajadorPlan = listado.Trabajadores.FirstOrDefault(x => x.IdFicha == trabajador.IdFichaReferida);
            }
            else
            {
                trabajadorPlan = listado.Trabajadores.FirstOrDefault(x => x.IdTrabajador == trabajador.Id);
            }

            if (trabajadorPlan == null)
            {
                trabajadorPlan = new TrabajadorPlanPension();
                trabajadorPlan.IdTrabajador = trabajador.Id;
                trabajadorPlan.NIF = trabajador.NifCif;
                // Keeps only the text before the first dash, trimmed, so a tariff group such as
                // "05 - Oficiales" becomes "05", while a value with no dash is kept whole.
                trabajadorPlan.GrupoTarifa = trabajador.GrupoTarifa.Safe().Contains('-') ? trabajador.GrupoTarifa.Safe().Split('-').First().Trim() : trabajador.GrupoTarifa.Safe();
                if (agruparFicha)
                {
                    // Grouped rows carry the ficha number in the name so that rows belonging to
                    // the same person stay distinguishable.
                    trabajadorPlan.NombreApellidos = trabajador.NombreCompleto + " - " + trabajador.NumeroFicha;
                    trabajadorPlan.IdFicha = trabajador.IdFichaReferida;
                }
                else
                {
                    trabajadorPlan.NombreApellidos = trabajador.NombreCompleto;
                }
                trabajadorPlan.NumeroSS = trabajador.NAF;
                // Appending here is what lets the lookup above find this row on the next call.
                listado.Trabajadores.Add(trabajadorPlan);
            }

            return trabajadorPlan;
        }

        /// <summary>
        /// Finds or creates the listing for a centre, keyed either by managing entity or by plan,
        /// and appends any new listing to result.
        /// </summary>
        private ListadoTrabajadorPlanPension GetListadoTrabajadorPlanPensionByPlan(IList<ListadoTrabajadorPlanPension> result, PlanPensionTrabajador plan, int centroID,
              CentroListadoDto centro, DateTime fechaInicio, DateTime fechaFin, T100Enum? entidadGestora)
        {
            ListadoTrabajadorPlanPension listado = null;

            // With an entity given, all plans of that entity within the same centre fall into one
            // listing, and the plan id plays no part in the match.
            if (entidadGestora != null)
            {
                listado = result.FirstOrDefault(x => x.EntidadGestora != null && x.EntidadGestora == entidadGestora && x.Centro_Id == centroID);
            }
            else
            {
                listado = result.FirstOrDefault(x => x.PlanPension != null && x.PlanPension.Id == plan.PlanPensionEmpresa.PlanPension.Id && x.Centro_Id == centroID);
            }

            if (listado == null)
            {
                listado = new ListadoTrabajadorPlanPension();
                listado.Centro_Id = centroID;
                // The plan is recorded even in entity mode, where it is simply the plan of the
                // call that created the listing.
                listado.PlanPension = plan.PlanPensionEmpresa.PlanPension.ProjectedAs<PlanPensionDto>();
                listado.Centro = centro;
                // Period text has the form "dd/MM/yyyy - dd/MM/yyyy" built from the two dates.
                listado.Periodo = fechaInicio.ToString("dd/MM/yyyy") + " - " + fechaFin.ToString("dd/MM/yyyy");
                listado.NombreEmpresa = centro.NombreEmpresa;
                listado.NombreCentro = centro.NombreCentro;
                listado.CCC = centro.CodigoCuentaCotizacion;
                // The company is read from the repository once per newly created listing, never
                // for listings that are reused.
                listado.CIF = RepositoryFactory.GetById<Empresa>(centro.IdEmpresa).NifCif;
                if (entidadGestora != null)
                {
                    listado.EntidadOPlan = entidadGestora.Value.GetDescription();
                    listado.EntidadGestora = entidadGestora;
                }
                else
                {
                    listado.EntidadOPlan = plan.PlanPensionEmpresa.PlanPension.Codigo + " - " + plan.PlanPensionEmpresa.PlanPension.Descripcion;
                }
                result.Add(listado);
            }

            return listado;
        }

        public int GetNumTrabajadoresAsignados(int idCentro, int idPlanPension)
        {
            // Counts assignment records whose company plan points to the given plan and belongs
            // to the given centre.
            var centro = RepositoryFactory.GetById<Centro>(idCentro);
            // An unknown centre counts as zero assignments rather than failing.
            if (centro == null)
            {
                return 0;
            }
            // Assignments are tied to the centre through their company plan id, so only the
            // company plans that this centre holds are counted.
            var idsPlanesCentro = centro.PlanesPensionEmpresa.Select(p => p.Id).ToList();
            return RepositoryFactory.GetAll<PlanPensionTrabajador>().Count(x => x.PlanPensionEmpresa != null && x.PlanPensionEmpresa.PlanPension.Id == idPlanPension
                                                                              && idsPlanesCentro.Contains(x.PlanPensionEmpresa.Id));
        }

        public IList<DatosG1GeroaDto> GetDatosG1Geroa(List<EmpresaLaboralListadoDto> empresas, DateTime periodo, bool incluirAportaciones)
        {
            IList<DatosG1GeroaDto> result = new List<DatosG1GeroaDto>();
            var idsEmpresas = empresas.Select(x => x.Id).ToHashSet();
            // Company plans come from every centre of the selected companies; the next line adds
            // the plans of each main centre as well.
            List<PlanPensionEmpresa> planes = RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => idsEmpresas.Contains(x.Id))
                                                               .SelectMany(x => x.Centros).SelectMany(x => x.PlanesPensionEmpresa).ToList();
            planes.AddRange(RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => idsEmpresas.Contains(x.Id)).SelectMany(x => x.MainCentro.PlanesPensionEmpresa));
            // Only plans managed by the GEROA entity are kept, grouped by the employer-plan code
            // joined to the sector code, which gives one group per code pair.
            foreach (var keyValue in planes.Where(x => x.PlanPension != null && x.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE)
                                           .GroupBy(x => x.CodigoEmpresaPlan.Safe() + x.CodigoSector.Safe()).ToDictionary(x => x.Key, x => x.ToList()))
            {
                string codigoCuentaCotizacion = string.Empty;
                List<Sueldo> sueldos = GetSueldosEmpresaPlan(periodo, keyValue, incluirAportaciones);
                // A group with no salaries for the period yields no record at all.
                if (sueldos.Count > 0)
                {
                    var idEmpresa = sueldos.FirstOrDefault().EmpresaLaboral.Id;
                    Empresa empresa = sueldos.FirstOrDefault().Empresa;
                    // The first company plan of the group supplies the plan whose contribution
                    // percentages apply to the whole group.
                    PlanPension plan = keyValue.Value.FirstOrDefault().PlanPension;
                    decimal aportacionEmpresa = GetAportacionGeroa(keyValue.Value, TipoAportacionPlanPensionEnum.Empresa, sueldos, plan);
                    decimal aportacionTrabajadores = GetAportacionGeroa(keyValue.Value, TipoAportacionPlanPensionEnum.Trabajador, sueldos, plan);
                    // A group spanning several company plans uses the main centre's general
                    // contribution account code; a single plan uses the account of the centre that
                    // holds it.
                    if (keyValue.Value.Count > 1)
                    {
                        codigoCuentaCotizacion = RepositoryFactory.GetById<EmpresaLaboral>(idEmpresa).MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                    }
                    else
                    {
                        // If no centre of the company holds this plan, the main centre's general
                        // account is used instead.
                        Centro centro = RepositoryFactory.GetById<EmpresaLaboral>(idEmpresa).Centros.FirstOrDefault(x => x.PlanesPensionEmpresa.Any(planEmpresa => planEmpresa.Id == keyValue.Value[0].Id));
                        if (centro == null)
                        {
                            codigoCuentaCotizacion = RepositoryFactory.GetById<EmpresaLaboral>(idEmpresa).MainCentro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                        }
                        else
                        {
                            codigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                        }
                    }

                    var datosG1Geroa = new DatosG1GeroaDto();
                    datosG1Geroa.CodigoCuentaCotizacion = codigoCuentaCotizacion;
                    datosG1Geroa.DomicilioFiscal = empresa.DomicilioFiscal.ToString();
                    datosG1Geroa.Poblacion = empresa.DomicilioFiscal.Poblacion != null ? empresa.DomicilioFiscal.Poblacion.Nombre : string.Empty;
                    datosG1Geroa.CodigoPostal = empresa.DomicilioFiscal.CodigoPostal.Safe();
                    datosG1Geroa.RazonSocial = empresa.RazonSocial.Safe();
                    datosG1Geroa.CodigoEmpresaPlan = keyValue.Value.FirstOrDefault().CodigoEmpresaPlan;
                    datosG1Geroa.NifCif = empresa.NifCif;
                    datosG1Geroa.CodigoSector = keyValue.Value.FirstOrDefault().CodigoSector;
                    datosG1Geroa.AportacionTrabajadores = aportacionTrabajadores;
                    datosG1Geroa.AportacionEmpresa = aportacionEmpresa;
                    // A company without a signature leaves FirmaEmpresa null.
                    datosG1Geroa.FirmaEmpresa = empresa.Firma?.Data;
                    result.Add(datosG1Geroa);
                }
            }

            return result;
        }

        /// <summary>
        /// Totals one kind of contribution, employer or worker, over the given salaries by applying
        /// the plan's percentage for that kind to each worker's contribution base.
        /// </summary>
        private decimal GetAportacionGeroa(List<PlanPensionEmpresa> planes, TipoAportacionPlanPensionEnum tipoAportacion, List<Sueldo> sueldos,
                                           PlanPension plan)
        {
            decimal result = 0;
            if (plan != null)
            {
                // Only the first concept of the requested kind is applied; a plan without such a
                // concept contributes zero.
                var aportacion = plan.Conceptos.Where(x => x.TipoAportacion == tipoAportacion).FirstOrDefault();
                if (aportacion != null)
                {
                    // Salaries are grouped by worker so that each worker's amounts are added up
                    // before the percentage is applied.
                    foreach (var sueldosTrabajador in sueldos.GroupBy(x => x.Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList()))
                    {
                        decimal aportacionSueldos = 0;
                        foreach (var sueldo in sueldosTrabajador.Value)
                        {
                            aportacionSueldos += CalcularAportacionGeroa(sueldo, planes, tipoAportacion);
                        }
                        // Importe is applied as a percentage, so bases summing to 1500 with an
                        // Importe of 2.5 give 1500 × 2.5 / 100 = 37.5.
                        aportacionSueldos = aportacionSueldos * aportacion.Importe / 100;
                        // Rounding happens per worker before totalling, so the result can differ
                        // slightly from rounding the grand total once.
                        result += aportacionSueldos.Redondear();
                    }
                }
            }

            return result;
        }
    }
}
