/*
 * Computes continuing-training credit figures for a company: how many workers are new in a year,
 * the base credit, an additional amount, and the credit left after bonuses recorded on its
 * centres. GetCredito and GetCreditoAdicional both read the general-regime contribution bases in
 * force at the end of the requested year. Each returns 0 when its input or those bases are
 * missing. GetCreditoPendiente starts from the annual credit and subtracts each centre's bonus
 * total. The private new-worker count compares distinct social security affiliation numbers found
 * on payslips of two consecutive years.
 */
using System;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using FluentValidation.Results;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// Obtiene los empleados nuevos de determinada empresa de un determinado año
        /// </summary>
        /// <param name="empresa"> Empresa seleccionada</param>
        /// <param name="anyo">Año</param>
        /// <returns></returns>
        private int GetEmpleadosNuevosCentros(EmpresaLaboralDto empresa, int anyo)
        {
            int empleadosAltaAnterior = 0;
            // The previous calendar year is the comparison window: a worker paid in both years is
            // not counted as new.
            var fechaInicioEjercicioAnterior = new DateTime(anyo - 1, 1, 1).StartOfMonth();
            var fechaFinEjercicioAnterior = fechaInicioEjercicioAnterior.EndOfYear();

            var fechaInicio = new DateTime(anyo, 1, 1).StartOfMonth();
            var fechaFin = fechaInicio.EndOfYear();

            // Payslips are selected by overlap with the window, using strict comparisons, so a
            // payslip ending exactly at the window's start is left out.
            var empleadosAnterioresRecordsetPaginated = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>()
                .Where(n => n.EmpresaLaboral.Id == empresa.Id && n.FechaInicio < fechaFinEjercicioAnterior && n.FechaFin > fechaInicioEjercicioAnterior).ToList();


            var empleadosRecordsetPaginated = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>()
                .Where(n => n.EmpresaLaboral.Id == empresa.Id && n.FechaInicio < fechaFin && n.FechaFin > fechaInicio).ToList();

            // Distinct keeps a worker with several payslips in the year from being counted more
            // than once.
            var empleadosLista =
               empleadosRecordsetPaginated.Select(x => x.NumeroAfiliacionSeguridadSocialTrabajador).Distinct().ToList();

            var empleadosAnteriorLista =
                empleadosAnterioresRecordsetPaginated.Select(x => x.NumeroAfiliacionSeguridadSocialTrabajador).Distinct().ToList();


            // mostrar elementos que están en listaEmpleado y no están en listaEmpleadoAnterior                  
            var query = empleadosLista.Except(empleadosAnteriorLista);

            // Except also drops duplicates. If 10 workers appear this year and 7 of them also
            // appeared last year, the count is 3.
            var listaResultado = query.ToList();
            empleadosAltaAnterior = listaResultado.Count();

            return empleadosAltaAnterior;
        }

        public decimal GetCredito(CreditoFormacionContinuaDto creditoFormacionContinua)
        {
            decimal result = 0;
            if (creditoFormacionContinua != null)
            {
                // The bases are looked up for the last moment of the requested year, so the values
                // in force at year end apply.
                var fecha = new DateTime(creditoFormacionContinua.Anyo, 1, 1).EndOfYear();
                var cotizacion = CalculoNominaFactory.ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(RepositoryFactory, fecha, "0111");
                if (cotizacion != null)
                {
                    var porcentaje = cotizacion.CotizacionFormacion.ObtenerPorcentajeCreditoFormacionContinua(creditoFormacionContinua.PlantillaMedia);
                    // A zero previous-year training quota switches to the fixed minimum credit
                    // instead of the percentage. For example, a quota of 10000 at 50 percent gives
                    // 5000.
                    if (creditoFormacionContinua.CuotaFormacionAnyoAnterior == 0)
                        result = cotizacion.CotizacionFormacion.CreditoMinimoFormacionContinua;
                    else result = (creditoFormacionContinua.CuotaFormacionAnyoAnterior * porcentaje) / 100;

                    // New companies keep the larger of the credit and the new-worker amount, while
                    // others add the two. With a credit of 420 and 3 new workers at 100 each, a
                    // new company keeps 420 and any other company gets 720.
                    if (creditoFormacionContinua.EmpresaNuevaCreacion)
                    {
                        if (((decimal)creditoFormacionContinua.EmpleadosNuevosCentros * cotizacion.CotizacionFormacion.ImportePorTrabajadorNuevosCentrosFormacionContinua) > result)
                            result = (decimal)creditoFormacionContinua.EmpleadosNuevosCentros * cotizacion.CotizacionFormacion.ImportePorTrabajadorNuevosCentrosFormacionContinua;
                    }
                    else result += (decimal)creditoFormacionContinua.EmpleadosNuevosCentros * cotizacion.CotizacionFormacion.ImportePorTrabajadorNuevosCentrosFormacionContinua;
                }
            }

            return result;
        }

        public decimal GetCreditoAdicional(CreditoFormacionContinuaDto creditoFormacionContinua)
        {
            decimal result = 0;
            if (creditoFormacionContinua != null)
            {
                var fecha = new DateTime(creditoFormacionContinua.Anyo, 1, 1).EndOfYear();
                var cotizacion = CalculoNominaFactory.ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(RepositoryFactory, fecha, "0111");
                if (cotizacion != null)
                {
                    // The additional amount is a percentage of the credit already supplied. For
                    // example, 2000 at 10 percent gives 200.
                    result = (creditoFormacionContinua.Credito * cotizacion.CotizacionFormacion.PorcentajeAdicionalFormacionIndividual) / 100;
                }
            }
            return result;
        }

        public decimal GetCreditoPendiente(EmpresaLaboralDto empresa, CentroDto centroSeleccionado,
            CreditoFormacionContinuaDto creditoFormacionContinua)
        {
            // The input DTO, the company and the selected centre are all dereferenced directly, so
            // none of them may be null. The result can go below zero if the bonuses exceed the
            // annual credit.
            var creditoPendiente = creditoFormacionContinua.CreditoAnual;
            foreach (var centro in empresa.Centros)
            {
                if (centro.Id != centroSeleccionado.Id)
                {
                    // Centres other than the selected one use their variations as stored in the
                    // repository.
                    var result = RepositoryFactory.GetAll<Centro>().Where(c => c.Id == centro.Id).SelectMany(v => v.Variaciones).ToList();

                    // Null bonuses are skipped. A centre with no bonuses sums to 0, so nothing
                    // is subtracted for it.
                    decimal? sumaCredito = result.Where(x => x.BonificacionFormacionContinua != null).Select(x => x.BonificacionFormacionContinua).Sum();

                    creditoPendiente = creditoPendiente - (sumaCredito.HasValue ? sumaCredito.Value : 0);
                }
                else
                {
                    // The selected centre uses the variations held in its DTO rather than the
                    // stored ones, so in-memory changes to it are reflected in the pending credit.
                    decimal? sumaCredito = centroSeleccionado.Variaciones.Where(x => x.BonificacionFormacionContinua != null).Select(x => x.BonificacionFormacionContinua).Sum();
                    creditoPendiente = creditoPendiente - (sumaCredito.HasValue ? sumaCredito.Value : 0);
                }
            }
            return creditoPendiente;
        }
    }
}
