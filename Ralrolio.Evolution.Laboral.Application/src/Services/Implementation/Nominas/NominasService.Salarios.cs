/*
 * Builds yearly gross-salary totals for one worker and one ficha by walking the twelve months of
 * the given year. For each month it loads the stored payrolls whose period overlaps that month and
 * adds their earnings, withholdings and social-security deductions, picked out by concept code. A
 * month with no stored payroll is simulated instead, and the simulated payrolls are kept aside.
 * After the loop those simulated payrolls add only to the estimated annual gross. The other totals
 * therefore come from stored payrolls alone.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using FileHelpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Application.Dto;                
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    using static Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas.NominasServiceDelegates;

    public partial class NominasService
    {
        #region SalariosBrutos

        #region Public Methods
        public SalariosCalculadosDto GetSalariosBrutos(int idTrabajador, int anyo, int idFicha, bool shouldThrowException = true)
        {
            var toReturn = new SalariosCalculadosDto();

            // With either id at zero no query runs, and the caller gets a DTO whose totals all
            // keep their default values.
            if (idTrabajador == 0 || idFicha == 0)
            {
                // No hay datos para buscar información. 
                return toReturn;
            }

            IEnumerable<CalculoNominaDto> calculoSimulacion = null;

            var nominasDto = new List<NominaDto>();
            var trabajador = new List<TrabajadorDto>();
            // SimularNominas is given a one-element worker list that carries only the Id.
            trabajador.Add(new TrabajadorDto(){Id = idTrabajador});
            IList<Domain.Entities.Nominas.Nomina> nominas= new List<Domain.Entities.Nominas.Nomina>();
            // Each pass covers one whole month. For example, mes 2 runs from the first day of
            // February at start of day to the last day of February at end of day.
            for (int mes = 1; mes <= 12; mes++)
                {
                    //Buscamos todas las nominas vigentes para el mes indicado
                    var fechaInicial = new DateTime(anyo, mes, 1).StartOfDay();
                    var fechaFinal = fechaInicial.EndOfMonth().EndOfDay();
                    // This is an overlap test, not a containment test. A payroll whose period
                    // crosses a month boundary matches every month it touches, so its amounts are
                    // added once for each of those months.
                    var results = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>().Where(n => n.FechaInicio <= fechaFinal && n.FechaFin >= fechaInicial && n.Trabajador.Id == idTrabajador && n.Ficha.Id == idFicha);                    
                    var res = results.OrderBy(x=>x.FechaInicio);
                    // Stored payrolls take precedence over simulation. The month is simulated only
                    // when this query returns no rows.
                    if (res != null && res.ToList().Count() > 0)
                    {
                        foreach (var nomina in res)
                        {
                            // Earnings are the payroll's own total plus every extra-pay receipt
                            // plus any settlement receipt. For example, 1500 + 1500 + 0 adds 3000.
                            // RetribucionesPercibidas receives the same sum on the next statement.
                            toReturn.SalarioBrutoAnualEstimado += nomina.TotalDevengos + (nomina.RecibosPagaExtra != null ? nomina.RecibosPagaExtra.Sum(x => x.TotalDevengos) : 0) +
                                                                  (nomina.ReciboFiniquito != null ? nomina.ReciboFiniquito.TotalDevengos : 0);

                            toReturn.RetribucionesPercibidas += nomina.TotalDevengos + (nomina.RecibosPagaExtra != null ? nomina.RecibosPagaExtra.Sum(x => x.TotalDevengos) : 0) +
                                                                (nomina.ReciboFiniquito != null ? nomina.ReciboFiniquito.TotalDevengos : 0);

                            // Withholdings come from each receipt type under its own codes: 420
                            // and 428 on the monthly payroll, 421 to 427 on extra-pay receipts and
                            // 429 on the settlement. Only the Deduccion column is summed.
                            toReturn.RetencionesSalarioPercibido += nomina.ConceptosSalariales.Where(c => c.Codigo == "420" ||
                                                                                                         c.Codigo == "428")
                                                                                              .Sum(c => c.Deduccion);
                            toReturn.RetencionesSalarioPercibido += nomina.RecibosPagaExtra != null ? nomina.RecibosPagaExtra.SelectMany(x => x.ConceptosSalariales).Where(c => c.Codigo == "422"
                                                                                                               || c.Codigo == "421"
                                                                                                               || c.Codigo == "423"
                                                                                                               || c.Codigo == "424"
                                                                                                               || c.Codigo == "425"
                                                                                                               || c.Codigo == "426"
                                                                                                               || c.Codigo == "427")
                                                                                                .Sum(c => c.Deduccion) : 0;

                            toReturn.RetencionesSalarioPercibido += nomina.ReciboFiniquito != null ? nomina.ReciboFiniquito.ConceptosSalariales.Where(c => c.Codigo == "429")
                                                                                                                       .Sum(c => c.Deduccion) : 0;

                            // Social-security deductions use codes 400 to 404 and 409 on the
                            // monthly payroll and 410 to 412 on the settlement. Extra-pay receipts
                            // add nothing to this total.
                            toReturn.DescuentosSegurosSocialesSalarioPercibido += nomina.ConceptosSalariales.Where(c => c.Codigo == "401"
                                                                                                                     || c.Codigo == "409"
                                                                                                                     || c.Codigo == "402"
                                                                                                                     || c.Codigo == "400"
                                                                                                                     || c.Codigo == "403"
                                                                                                                     || c.Codigo == "404")
                                                                                                .Sum(c => c.Deduccion);

                            toReturn.DescuentosSegurosSocialesSalarioPercibido += nomina.ReciboFiniquito != null ? nomina.ReciboFiniquito.ConceptosSalariales.Where(c => c.Codigo == "411"
                                                                                                                                                                 || c.Codigo == "412"
                                                                                                                                                                 || c.Codigo == "410")
                                                                                                                      .Sum(c => c.Deduccion) : 0;

                        }
                    }
                    else
                    {
                        // The simulation covers only this month's range. A null result simply
                        // leaves the month out of the totals.
                        calculoSimulacion = SimularNominas(trabajador, fechaInicial, fechaFinal, false, default(decimal?), null, false, nominas);
                        if (calculoSimulacion != null)
                        {
                            // Each result's NominaSimulada is collected. Entries can be null,
                            // which is why the loop below checks each one.
                            nominasDto.AddRange(calculoSimulacion.Select(n => n.NominaSimulada).ToList());
                        }
                    }
                }
            // Simulated payrolls add only to SalarioBrutoAnualEstimado. The estimate is therefore
            // stored plus simulated earnings, while RetribucionesPercibidas and both deduction
            // totals reflect stored payrolls alone.
            if (nominasDto != null && nominasDto.Count > 0)
            {
                foreach (var nomina in nominasDto)
                {
                    if (nomina != null)
                    {
                        toReturn.SalarioBrutoAnualEstimado += nomina.TotalDevengos + (nomina.RecibosPagaExtra != null ? nomina.RecibosPagaExtra.Sum(x => x.TotalDevengos) : 0) +
                                                              (nomina.ReciboFiniquito != null ? nomina.ReciboFiniquito.TotalDevengos : 0);
                             
                    }
                }
            }
            return toReturn;

        }
        
        #endregion

        #endregion        
    }
}
