/*
 * Builds the monthly contribution data for GEROA pension plans, returning one record set per plan
 * group for the companies the caller selects. GenerarG1GeroaTXT collects the plan links of those
 * companies and keeps those managed by GEROA, then groups them by plan company code plus sector
 * code. For each group, GetSueldosEmpresaPlan loads the period's payrolls, and optionally arrears
 * and bonuses, of every employee file linked to the group. Those salaries then feed the company
 * header, one worker and one contribution entry per worker, and a totals block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Implementation.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public partial class PlanPensionService : BaseService<PlanPension, PlanPensionDto>, IPlanPensionService
    {
        #region metodos


        /// <summary>
        /// Sums the amounts of the salary concepts that the plan marks for the given contribution
        /// type, either employee or employer. The concept list comes from the first plan in the
        /// employee file's parameters whose id is in the group, so the file is expected to hold one
        /// of them. Concept codes are compared as strings. Salary types other than Nomina and
        /// Atraso add nothing and return 0.
        /// </summary>
        private decimal CalcularAportacionGeroa(Sueldo sueldo, List<PlanPensionEmpresa> planes, TipoAportacionPlanPensionEnum tipoAportacion)
        {
            decimal importe = 0;
            HashSet<int> idsPlanes = planes.Select(x => x.Id).ToHashSet();

            // Mirar cuáles de estos conceptos se consideran para el tipo de aportación indicado
            IList<string> conceptos = sueldo.Ficha.DatosParametros.PlanesPension.FirstOrDefault(x => idsPlanes.Contains(x.PlanPensionEmpresa.Id) ).PlanPensionEmpresa.PlanPension.Conceptos.Where(x => x.TipoAportacion == tipoAportacion).Select(x => x.ConceptoSalarial.Codigo.ToString()).ToList();
            
            if (sueldo is Nomina nomina)
            {
                // Concept amounts are added the same way for either contribution type; only the
                // filtered code list differs between them.
                foreach (ConceptoSalarialNomina concepto in nomina.ConceptosSalariales)
                {
                    if (conceptos.Contains(concepto.Codigo))
                    {
                        if (tipoAportacion == TipoAportacionPlanPensionEnum.Empresa)
                        {
                            importe += concepto.Importe;
                        }
                        else
                        {
                            importe += concepto.Importe;
                        }
                    }
                }

                // A settlement receipt attached to the payroll counts toward the same total, so
                // amounts from both receipts are combined.
                if (nomina.ReciboFiniquito != null)
                {
                    foreach (ConceptoSalarialNomina concepto in nomina.ReciboFiniquito.ConceptosSalariales)
                    {
                        if (conceptos.Contains(concepto.Codigo))
                        {
                            if (tipoAportacion == TipoAportacionPlanPensionEnum.Empresa)
                            {
                                importe += concepto.Importe;
                            }
                            else
                            {
                                importe += concepto.Importe;
                            }
                        }
                    }
                }
            }
            else if (sueldo is Atraso atraso)
            {
                foreach (ConceptoSalarialNomina concepto in atraso.ConceptosSalariales)
                {
                    if (conceptos.Contains(concepto.Codigo))
                    {
                        if (tipoAportacion == TipoAportacionPlanPensionEnum.Empresa)
                        {
                            importe += concepto.Importe;
                        }
                        else
                        {
                            importe += concepto.Importe;
                        }
                    }
                }
            }

            return importe;
        }

        /// <summary>
        /// Selects employee files by plan membership, not by company, so any worker whose
        /// parameters reference a plan in the group is included. Payrolls match when their start
        /// date falls in the same month and year as the period, and the day is ignored.
        /// </summary>
        private List<Sueldo> GetSueldosEmpresaPlan(DateTime periodo, KeyValuePair<string, List<PlanPensionEmpresa>> planes, bool incluirAportaciones)
        {
            List<Sueldo> sueldos = new List<Sueldo>();
            HashSet<int> idsPlanes = planes.Value.Select(x => x.Id).ToHashSet();

            // Builds the id list of the files linked to the group's plans, which filters the
            // payroll, arrears and bonus queries below.
            IList<int> idsFichas = RepositoryFactory.GetAll<Trabajador>()
                .SelectMany(x => x.Fichas)
                .Where(x => x.DatosParametros.PlanesPension.Any(plan => idsPlanes.Contains(plan.PlanPensionEmpresa.Id)))
                .Select(x => x.Id)
                .ToList();

            IList<Nomina> nominas = RepositoryFactory
                .GetAll<Nomina>()
                .Where(x => x.FechaInicio.Month == periodo.Month &&
                            x.FechaInicio.Year == periodo.Year &&
                            idsFichas.Contains(x.Ficha.Id)).ToList();
            sueldos.AddRange(nominas);

            // Arrears and bonuses are filtered by accrual period, not by payment date, and only
            // their Atraso lines are added. With incluirAportaciones false, the result holds
            // payrolls only.
            if (incluirAportaciones)
            {
                IList<DatosAtraso> datosAtraso = RepositoryFactory
                    .GetAll<DatosAtraso>()
                    .Where(x => x.PeriodoDevengo.Month == periodo.Month &&
                                x.PeriodoDevengo.Year == periodo.Year &&
                                idsFichas.Contains(x.Ficha.Id)).ToList();

                sueldos.AddRange(datosAtraso.SelectMany(x => x.Atrasos));

                IList<Bonus> bonus = RepositoryFactory
                    .GetAll<Bonus>()
                    .Where(x => x.PeriodoDevengo.Month == periodo.Month &&
                                x.PeriodoDevengo.Year == periodo.Year &&
                                idsFichas.Contains(x.Ficha.Id)).ToList();

                sueldos.AddRange(bonus.SelectMany(x => x.Atrasos));
            }

            return sueldos;
        }


        public IList<GeroaDto> GenerarG1GeroaTXT(List<EmpresaLaboralListadoDto> empresas, DateTime periodoAportacion, DateTime fechaPago, bool incluirAportaciones)
        {
            PreferenciaService.GetPreferenciasComun();
            IList<GeroaDto> ficheroCompleto = new List<GeroaDto>();
            // A plan link can sit on any work centre of a selected company, and also on its main
            // centre.
            HashSet<int> idsEmpresas = empresas.Select(x => x.Id).ToHashSet();
            List<PlanPensionEmpresa> planes = RepositoryFactory
                .GetAll<EmpresaLaboral>()
                .Where(x => idsEmpresas.Contains(x.Id))
                .SelectMany(x => x.Centros)
                .SelectMany(x => x.PlanesPensionEmpresa)
                .ToList();
            
            planes.AddRange(
                RepositoryFactory
                .GetAll<EmpresaLaboral>()
                .Where(x => idsEmpresas.Contains(x.Id))
                .SelectMany(x => x.MainCentro.PlanesPensionEmpresa)
                .ToList()
            );


            // Only plans whose managing entity is the GEROA value are kept. The grouping key
            // concatenates the two codes, for example "AB" and "01" give "AB01", so each key
            // yields one output record set.
            Dictionary<string, List<PlanPensionEmpresa>> agrupados = planes.Where(x => x.PlanPension != null && x.PlanPension.EntidadGestora == T100Enum.GEROAPENTSIOAKEPSVEMPLEOPREFERENTE).GroupBy(x => x.CodigoEmpresaPlan.Safe() + x.CodigoSector.Safe()).ToDictionary(x => x.Key, x => x.ToList());

            foreach (KeyValuePair<string, List<PlanPensionEmpresa>> plan in agrupados)
            {

                // Obtener los sueldos de la empresa en cada plan (sólo la contingencia común, según la gestora)
                List<Sueldo> sueldos = GetSueldosEmpresaPlan(periodoAportacion, plan, incluirAportaciones);

                // Groups with no salaries in the period produce no output.
                if (sueldos.Count > 0)
                {
                    // The company data come from the first salary in the group. The matching DTO
                    // is looked up by labour company id first, then by the original company id,
                    // and finally the first selected company is used.
                    int idEmpresa = sueldos.FirstOrDefault().Empresa.Id;
                    int idEmpresaLaboral = sueldos.FirstOrDefault().EmpresaLaboral.Id;
                    EmpresaLaboralListadoDto empresa = empresas.FirstOrDefault(x => x.Id == idEmpresaLaboral);

                    if (empresa == null)
                    {
                        empresa = empresas.FirstOrDefault(x => x.IdEmpresaOriginal == idEmpresa);
                    }

                    if (empresa == null)
                    {
                        empresa = empresas.FirstOrDefault();

                    }
                    
                    // The fiscal address is read from the core Empresa entity, not from the labour
                    // company.
                    Ralrolio.Evolution.Domain.Entities.Empresas.Domicilio domicilio = RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>(idEmpresa).DomicilioFiscal;

                    PlanPension planGeroa = plan.Value.FirstOrDefault().PlanPension;
                    // Employee and employer totals are computed separately over all salaries of
                    // the group, then passed into the totals block.
                    decimal aportacionGeroa = GetAportacionGeroa(plan.Value, TipoAportacionPlanPensionEnum.Trabajador, sueldos, planGeroa);
                    decimal aportacionGeroaPatronal = GetAportacionGeroa(plan.Value, TipoAportacionPlanPensionEnum.Empresa, sueldos, planGeroa);
                    string codigoCuenta = GetCodigoCuentaCotizacion(idEmpresaLaboral, plan);

                    // Salaries are grouped by worker, so a worker with a payroll plus arrears or a
                    // bonus gives a single worker entry and a single contribution entry.
                    Dictionary<int, List<Sueldo>> sueldosTrabajador = sueldos.GroupBy(x => x.Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList());

                    GeroaDto ficheroEmpresa = new GeroaDto();
                    ficheroEmpresa.Empresa = GetEmpresaGeroa(sueldos, empresa, plan, domicilio, codigoCuenta, periodoAportacion);

                    foreach (KeyValuePair<int, List<Sueldo>> sueldo in sueldosTrabajador)
                    {
                        // Worker and employee file data are taken from that worker's first salary,
                        // while the contribution entry receives all of that worker's salaries.
                        Trabajador afi = sueldo.Value.First().Trabajador;
                        Ficha ficha = sueldo.Value.First().Ficha;
                        TrabajadorGeroraDto trabajador = CreateTrabajadorGeroa(afi, ficha);
                        AportacionGeroaDto aportacion = CreateAportacionGeroa(afi, ficha, sueldo.Value, empresa, periodoAportacion, fechaPago, plan.Value);

                        ficheroEmpresa.Trabajadores.Add(trabajador);
                        ficheroEmpresa.Aportaciones.Add(aportacion);

                    }


                    // Totals are built after the loop because they receive the filled record,
                    // including its worker and contribution lists, together with the selected
                    // company's tax id.
                    ficheroEmpresa.Totales = CreateTotalesGeroa(plan, ficheroEmpresa, empresa.NifCif, periodoAportacion, fechaPago, sueldos, aportacionGeroa, aportacionGeroaPatronal);


                    ficheroCompleto.Add(ficheroEmpresa);
                }


            }
            // Holds one record per GEROA plan group that had salaries in the period; an empty list
            // means no group had any.
            return ficheroCompleto;
        }

        #endregion metodos
    }
}
