/*
 * Builds the printable payslip list for a set of workers over a date range. For each worker it
 * loads the salary records for that worker and their referenced file, then keeps payslips,
 * extra-pay receipts and settlement receipts according to the calculation type. Payslips are
 * expanded into DTOs right away; extra-pay and settlement entities are gathered and projected
 * together at the end. The combined list is sorted, grouped by month, merged per month through the
 * payroll service, sorted again and then repeated once per requested copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Properties


        #endregion

        #region Public Methods

        /// <summary>
        /// Returns one DTO per printed receipt, with copies already expanded, ready for printing in
        /// order. Payslip DTOs and projected extra or settlement receipts share the same list and
        /// are sorted together.
        /// </summary>
        public IList<NominaDto> GetReciboNominaDtoFromSueldos(IList<TrabajadorListadoDto> trabajadores, DateTime periodoInicial,
            DateTime periodoFinal, TipoCalculoIncluido2Enum calculo, TipoSecuencia2Enum secuencia,
            TipoOrganizacionCopiasEnum organizacionCopias, int numeroCopias, bool incluirFiniquitos, TipoImpresionAtrasosEnum tipoImpresionAtrasos,
            int? revisionAtrasos, string textoEspecialNomina, TipoImpresionBonusEnum tipoImpresionBonus, int? numeroBonus)
        {

            List<Sueldo> sueldos = new List<Sueldo>();

            var sueldosDto = new List<NominaDto>();

            // Widens the range to whole months: 15 March to 10 May becomes 1 March through the end
            // of May. A record must start and end inside this range to be picked up.
            var fechaInicio = periodoInicial.StartOfMonth();
            var fechaFin = periodoFinal.EndOfMonth();

            foreach (var trabajador in trabajadores)
            {
                // Matches on both the worker id and the worker's IdFichaReferida, so records tied
                // to another file of the same worker are left out.
                var sueldosLocal = RepositoryFactory.GetAll<Sueldo>()
                    .Where(x => x.Trabajador != null && x.Trabajador.Id == trabajador.Id &&
                                x.Ficha != null && x.Ficha.Id == trabajador.IdFichaReferida && x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin).ToList();

                // A worker with no records in the range adds nothing and does not stop the loop.
                if (sueldosLocal == null || sueldosLocal.Count <= 0)
                {
                    continue;
                }

                // OfType splits the one query result by runtime type, so each record lands in at
                // most one of the three lists.
                var nominas = sueldosLocal.OfType<Nomina>().ToList();

                var nominasTransformadas = TransformarNominasParaIncluirAtrasosLiquidaciones(nominas, tipoImpresionAtrasos,
                    revisionAtrasos, tipoImpresionBonus, numeroBonus);

                var recibosExtra = sueldosLocal.OfType<ReciboPagaExtra>().ToList();

                var recibosFiniquito = sueldosLocal.OfType<ReciboFiniquito>().ToList();

                // A calculation type not handled by any branch adds no payslips or extra-pay
                // receipts, though settlements may still be added below.
                if (calculo == TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina)
                {
                    if (nominasTransformadas!=null && nominasTransformadas.Count>0)
                    {
                        sueldosDto.AddRange(nominasTransformadas);    
                    }
                }
                else if (calculo == TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_PagaExtra)
                {
                    if (recibosExtra != null && recibosExtra.Count > 0)
                    {
                        sueldos.AddRange(recibosExtra);
                    }
                }
                else if (calculo == TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina_PagaExtra)
                {
                    if (nominasTransformadas != null && nominasTransformadas.Count > 0)
                    {
                        sueldosDto.AddRange(nominasTransformadas);
                    }

                    // In the combined mode only extra-pay receipts flagged ReciboSeparado are
                    // printed on their own.
                    recibosExtra = recibosExtra.Where(x => x.ReciboSeparado).ToList();
                    if (recibosExtra != null && recibosExtra.Count > 0)
                    {
                        sueldos.AddRange(recibosExtra);
                    }
                }
                else if (calculo == TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina_Carta_Finiquito)
                {
                    if (nominasTransformadas != null && nominasTransformadas.Count > 0)
                    {
                        sueldosDto.AddRange(nominasTransformadas);
                    }
                }

                // Settlement receipts are added for every mode except the settlement-letter mode,
                // which keeps them out even when incluirFiniquitos is set.
                if (incluirFiniquitos && calculo != TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina_Carta_Finiquito)
                {
                    if (recibosFiniquito != null && recibosFiniquito.Count > 0)
                    {
                        sueldos.AddRange(recibosFiniquito);
                    }
                }
            }

            // Projection runs once for all collected entities, after the worker loop has finished.
            sueldosDto.AddRange(sueldos.ProjectedAsCollection<Sueldo,NominaDto>(TypeAdapter));

            // Sorting before the stable OrderBy on FechaInicio keeps the chosen sequence among
            // receipts that share a start date.
            sueldosDto = OrdenarNominas(secuencia, sueldosDto);

            // The key joins year and month without padding, so January 2023 gives "20231" and
            // November 2023 gives "202311".
            var nominasDtoAgrupadas = sueldosDto.OrderBy(x => x.FechaInicio)
                .GroupBy(x => string.Concat(x.FechaInicio.Year.ToString(), x.FechaInicio.Month.ToString()))
                .ToDictionary(x => x.Key, x => x.ToList());

            var nominasDto = new List<NominaDto>();

            foreach (var nominaDtoAgrupadaPorMes in nominasDtoAgrupadas)
            {
                // Each month's receipts are merged separately, so merging never crosses a month
                // boundary.
                var nominasDtoRefundidas = NominasService.RefundirNominas(nominaDtoAgrupadaPorMes.Value, false, textoEspecialNomina, false);
                // Sorted again so each month's output follows the chosen sequence whatever order
                // the merge returns.
                nominasDtoRefundidas = OrdenarNominas(secuencia, nominasDtoRefundidas);
                nominasDto.AddRange(nominasDtoRefundidas);
            }

            // With numeroCopias of 0 or 1 the list is returned unchanged, one receipt each.
            if (numeroCopias > 1)
            {
                if (organizacionCopias == TipoOrganizacionCopiasEnum.TipoOrganizacionCopiasEnum_CopiasIntercaladas)
                {
                    // A snapshot is taken before Clear, because adding from the same list after
                    // clearing would add nothing. For receipts A and B with two copies, the result
                    // is A, B, A, B.
                    var nominasDtoCopias = nominasDto.ToList();
                    nominasDto.Clear();
                    for (var i = 1; i <= numeroCopias; i++)
                    {
                        nominasDto.AddRange(nominasDtoCopias);
                    }
                }
                else
                {
                    // Every other organization keeps each receipt's copies together: A, A, B, B
                    // for two copies.
                    var nominasDtoCopias = nominasDto.ToList();
                    nominasDto.Clear();
                    foreach (var nominaDto in nominasDtoCopias)
                    {
                        for (var i = 1; i <= numeroCopias; i++)
                        {
                            nominasDto.Add(nominaDto);
                        }
                    }
                }
            }
            return nominasDto;
        }

        #endregion

        #region Non Public Methods
        /// <summary>
        /// Returns a new sorted list instead of sorting in place, so callers must use the returned
        /// value. Company and work-centre codes always lead and are compared with CustomSort; names
        /// are compared with the default comparer.
        /// </summary>
        private static List<NominaDto> OrdenarNominas(TipoSecuencia2Enum secuencia, List<NominaDto> nominasDto)
        {
            //Ordenar por Empresa, Centro, Apellido, SegundoApellido, Nombre
            if (secuencia == TipoSecuencia2Enum.TipoSecuencia2Enum_Apellidos)
            {
                nominasDto = nominasDto.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                             .ThenBy(x => x.CodigoCentroTrabajo, new CustomSort())
                             .ThenBy(x => x.Apellido).ThenBy(x => x.SegundoApellido).ThenBy(x => x.NombreT).ToList();
            }
            //Ordenar por Empresa, Centro, Nº Trabajador
            else if (secuencia == TipoSecuencia2Enum.TipoSecuencia2Enum_CodigoTrabajador)
            {
                nominasDto = nominasDto.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                       .ThenBy(x => x.CodigoCentroTrabajo, new CustomSort())
                                       .ThenBy(x => x.CodigoTrabajador, new CustomSort()).ToList();
            }
            //Ordenar por Empresa, Centro, Nombre, Apellido, SegundoApellido
            else if (secuencia == TipoSecuencia2Enum.TipoSecuencia2Enum_NombreTrabajador)
            {
                nominasDto = nominasDto.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                       .ThenBy(x => x.CodigoCentroTrabajo, new CustomSort())
                                       .ThenBy(x => x.NombreT).ThenBy(x => x.Apellido)
                                       .ThenBy(x => x.SegundoApellido).ToList();
            }
            //Ordenar por Empresa, Centro, Departamento
            else
            {
                // Used for the department sequence and for any other sequence value, with the
                // worker code breaking ties within a department.
                nominasDto = nominasDto.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                       .ThenBy(x => x.CodigoCentroTrabajo, new CustomSort())
                                       .ThenBy(x => x.CodigoPrimerDepartamento, new CustomSort()).ThenBy(x => x.CodigoTrabajador, new CustomSort()).ToList();
            }
            return nominasDto;
        }

        /// <summary>
        /// Flattens the payslips: each one can yield any number of DTOs from
        /// InclusionAtrasosLiquidaciones, and the results are added in input order. An empty input
        /// gives an empty list, never null.
        /// </summary>
        private IList<NominaDto> TransformarNominasParaIncluirAtrasosLiquidaciones(IList<Nomina> nominas,
            TipoImpresionAtrasosEnum tipoImpresionAtrasos, int? revisionAtrasos, TipoImpresionBonusEnum tipoImpresionBonus, int? numeroBonus)
        {
            var nominasTransformadas = new List<NominaDto>();
            foreach (var nomina in nominas)
            {
                nominasTransformadas.AddRange(InclusionAtrasosLiquidaciones(tipoImpresionAtrasos, revisionAtrasos, nomina,
                    tipoImpresionBonus, numeroBonus));
            }
            return nominasTransformadas;
        }
        #endregion
    }
}
