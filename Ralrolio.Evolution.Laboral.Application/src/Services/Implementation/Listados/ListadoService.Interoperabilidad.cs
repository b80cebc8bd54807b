/*
 * Reads and updates the records shared with the external HR system, looks up a company and
 * centre's OpenBudget code, and builds the OpenBudget cost export. The export gathers every
 * selected kind of pay document for the chosen workers and period into one list of Sueldo. Then,
 * per company, it groups the payroll salary concepts by worker and concept code into net amounts,
 * and lists the definition of each concept code that appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.OpenBudget;
using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService
    {
        #region HR Infinity

        /// <summary>
        /// Every measure recorded for the external HR system, with its state and error.
        /// </summary>
        public IList<HRInfinityDto> GetHRInfinity()
        {
            // Every record is loaded before projecting, so the string formatting and null checks
            // run in memory. A record without a worker or ficha gets empty text and an id of 0.
            return RepositoryFactory.GetAll<HRInfinity>().ToList()
                .Select(x => new HRInfinityDto(
                    x.Trabajador == null ? string.Empty : string.Format("{0} - {1}", x.Trabajador.CodigoTrabajador, x.Trabajador.NombreCompleto),
                    x.Ficha == null ? string.Empty : x.Ficha.Numero.ToString(),
                    x.TipoMedida, x.SubtipoMedida, x.Json, x.Error)
                {
                    Id = x.Id,
                    TrabajadorId = x.Trabajador == null ? 0 : x.Trabajador.Id,
                    FichaId = x.Ficha == null ? 0 : x.Ficha.Id,
                    SND_ID = x.SND_Id,
                    Estado = x.Estado
                })
                .ToList();
        }

        /// <summary>
        /// Keeps the state the user chose for each selected measure.
        /// </summary>
        public void SaveHRInfinity(IList<HRInfinityDto> selecteds)
        {
            foreach (var seleccionado in selecteds)
            {
                var hrInfinity = RepositoryFactory.GetById<HRInfinity>(seleccionado.Id);
                // Ids that no longer exist are skipped, and only Estado is copied from the DTO.
                if (hrInfinity == null)
                    continue;
                hrInfinity.Estado = seleccionado.Estado;
                RepositoryFactory.SaveOrUpdate(hrInfinity);
            }
        }

        public void DeleteHRInfinity(IList<HRInfinityDto> selecteds)
        {
            // Deletes by id, one call per selected record.
            foreach (var seleccionado in selecteds)
                RepositoryFactory.Delete<HRInfinity>(seleccionado.Id);
        }

        /// <summary>
        /// The HR (OpenBudget) code set for the company and centre, null when none is set.
        /// </summary>
        public string GetCodigoHR(string codigoEmpresa, string codigoCentroTrabajo)
        {
            // Both codes must match exactly. If several lines match, the first one returned is
            // used, and none gives null.
            return RepositoryFactory.GetAll<LineaCodigosOpenBudget>()
                .Where(x => x.CodigoEmpresaiEvolution == codigoEmpresa && x.CodigoCentroiEvolution == codigoCentroTrabajo)
                .Select(x => x.CodigoOpenBudget)
                .FirstOrDefault();
        }

        #endregion

        #region OpenBudget

        /// <summary>
        /// One record per selected company: the net amount (earnings less deductions) of each salary
        /// concept of each worker in the pay documents chosen, and the definition of the concepts
        /// that appear.
        /// </summary>
        public IList<OpenBudgetDto> GetRegistrosOpenBudget(DateTime periodoInicial, DateTime periodoFinal, IList<EmpresaLaboralListadoDto> empresasLaboral, IList<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, bool incluirLiquidacionDevengado, bool incluirLiquidacionCalculado, bool incluirBonusCalculado, bool incluirBonusDevengado)
        {
            // The centre ids come from the selected workers, so only those centres are searched.
            var centrosId = trabajadores.Select(x => x.IdCentro).Distinct().ToList();
            // Documents of every selected kind go into one list, so a worker's concept amounts
            // from a payslip and, for example, an extra pay are summed together below.
            var sueldos = new List<Sueldo>();
            if (incluirNomina)
                sueldos.AddRange(GetNominasByTrabajadoresPeriodo(centrosId, trabajadores, periodoInicial, periodoFinal));
            if (incluirPagaExtra)
                sueldos.AddRange(GetPagasExtrasByTrabajadoresPeriodo(centrosId, trabajadores, periodoInicial, periodoFinal));
            if (incluirFiniquito)
                sueldos.AddRange(GetFiniquitosByTrabajadoresPeriodo(centrosId, trabajadores, periodoInicial, periodoFinal));
            // The calculated and accrued flags are passed through, so the query can include either
            // or both.
            if (incluirLiquidacionCalculado || incluirLiquidacionDevengado)
                sueldos.AddRange(GetLiquidacionesByTrabajadoresPeriodo(centrosId, trabajadores, periodoInicial, periodoFinal, incluirLiquidacionCalculado, incluirLiquidacionDevengado));
            if (incluirAtrasoCalculado || incluirAtrasoDevengado)
                sueldos.AddRange(GetAtrasosByTrabajadoresPeriodo(centrosId, trabajadores, periodoInicial, periodoFinal, incluirAtrasoCalculado, incluirAtrasoDevengado));
            if (incluirBonusCalculado || incluirBonusDevengado)
                sueldos.AddRange(GetBonusByTrabajadoresPeriodo(centrosId, trabajadores, periodoInicial, periodoFinal, incluirBonusCalculado, incluirBonusDevengado));

            var result = new List<OpenBudgetDto>();
            foreach (var empresa in empresasLaboral)
            {
                var registro = new OpenBudgetDto { CodigoEmpresa = empresa.CodigoEmpresa };
                // Documents are matched to the company by EmpresaLaboral.Id, and documents with no
                // EmpresaLaboral are skipped. Only concepts of type ConceptoSalarialNomina are
                // exported.
                var conceptos = sueldos.Where(x => x.EmpresaLaboral != null && x.EmpresaLaboral.Id == empresa.Id)
                    .SelectMany(x => x.Conceptos.OfType<ConceptoSalarialNomina>().Select(c => new { x.Trabajador, Concepto = c }))
                    .ToList();

                foreach (var grupo in conceptos.GroupBy(x => new { x.Trabajador.CodigoTrabajador, x.Concepto.Codigo }))
                {
                    // Year and month always come from periodoInicial, even when the range spans
                    // several months. The amount is earnings less deductions summed over the
                    // group. For example, an earning of 1000 and a deduction of 50 give "950.00",
                    // formatted with the current culture.
                    registro.CostDatas.Add(new CostDataDto
                    {
                        Anyo = periodoInicial.Year.ToString(),
                        Mes = periodoInicial.Month.ToString("00"),
                        CodigoEmpresa = empresa.CodigoEmpresa,
                        CodigoTrabajador = grupo.Key.CodigoTrabajador,
                        CodigoConceptoSalarial = grupo.Key.Codigo,
                        DevengoDeduccion = grupo.Sum(x => x.Concepto.Devengo - x.Concepto.Deduccion).ToString("0.00")
                    });
                }

                // Each concept code is defined once, using the description of its first
                // occurrence.
                foreach (var concepto in conceptos.Select(x => x.Concepto).GroupBy(x => x.Codigo))
                {
                    registro.CostDatasDefinition.Add(new CostDataDefinitionDto
                    {
                        CodigoConceptoSalarial = concepto.Key,
                        DescripcionConceptoSalarial = concepto.First().Descripcion
                    });
                }

                // A company with no matching documents is still returned, with empty lists.
                result.Add(registro);
            }

            return result;
        }

        #endregion
    }
}
