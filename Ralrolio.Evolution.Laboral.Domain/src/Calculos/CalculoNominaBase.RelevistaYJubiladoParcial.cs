/*
 * Works out contribution bases for two special contract cases, a relief worker who replaces an
 * early retiree and a partial retiree. For the relief worker, it finds the replaced worker by NAF
 * and averages that worker's BCC and BCP per contributed day over the six months before the
 * seniority month. It then scales that average to this payroll's DiasCotizados at 65 percent. For
 * a partial retiree, the bases are copied from NominaSimuladaConVariaciones, and the salary
 * percentage defaults to 100.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using FluentValidation;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        void ObtenerBasesDeCotizacionTrabajadorRelevistaSustituidoPorJubilacion()
        {
            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {

                // Searches within the same company first. If no match is found, it falls back to
                // any worker with that NAF.
                TrabajadorSustituido = RepositoryFactory.GetAll<Trabajador>().Where(x => x.Empresa.Id == Trabajador.Empresa.Id
                && x.NAF == Ficha.DatosContrato.DatosContratoAfiliacion.NAFTrabajadorSustituido).FirstOrDefault();
                if (TrabajadorSustituido == null)
                {
                    TrabajadorSustituido = RepositoryFactory.GetAll<Trabajador>().Where(x => x.NAF == Ficha.DatosContrato.DatosContratoAfiliacion.NAFTrabajadorSustituido).FirstOrDefault();
                }
                // FechaAntiguedad must have a value here. For 15 March, the window runs from 1
                // September of the previous year to the end of the last day of February.
                DateTime fechaInicioLaboralAfectado = Ficha.DatosContrato.FechaAntiguedad.Value.AddMonths(-6).StartOfMonth();
                DateTime fechaFinalLaboralAfectado = Ficha.DatosContrato.FechaAntiguedad.Value.StartOfMonth().AddDays(-1).EndOfDay();

                var nominasTrabajadorSustituido = RepositoryFactory.GetAllMatching<Nomina>(NominaSpecification.GetNominasByDateAndTrabajador(TrabajadorSustituido, fechaInicioLaboralAfectado, fechaFinalLaboralAfectado))
                    .OrderBy(x => x.FechaInicio).ToList();

                if (nominasTrabajadorSustituido.Any())
                {

                    var diasCotizadosAfectado = nominasTrabajadorSustituido.Sum(x => x.DiasCotizados);

                    // Guards the per-day division below against a zero day count. If this is
                    // skipped, the substituted bases keep whatever values they already had.
                    if (diasCotizadosAfectado > 0)
                    {
                        var bccAfectado = nominasTrabajadorSustituido.Sum(x => x.BCC);
                        var bcpAfectado = nominasTrabajadorSustituido.Sum(x => x.BCP);

                        // Example: a BCC total of 6000 over 180 days gives a daily average of
                        // 6000/180. Times 30 DiasCotizados and 65/100, that is 650 before
                        // Redondear.
                        BCCTrabajadorSustituido = ((bccAfectado / diasCotizadosAfectado) * DiasCotizados * 65 / 100).Redondear();
                        BCPTrabajadorSustituido = ((bcpAfectado / diasCotizadosAfectado) * DiasCotizados * 65 / 100).Redondear();


                    }
                }
            }
        }

        /// <summary>
        /// Is true only when the substitution cause is the early retirement at 64 and a replaced
        /// worker NAF is filled in.
        /// </summary>
        protected bool AplicaTrabajadorRelevistaSustituidoPorJubilacion()
        {
            if (Ficha.DatosContrato.DatosContratoAfiliacion.CausaContratoSustitucion.HasValue)
            {
                if (Ficha.DatosContrato.DatosContratoAfiliacion.CausaContratoSustitucion.Value == TipoCausaContratoSustitucion.SustitucionJubiladoanticipadamentealo64anyos)
                {
                    return !string.IsNullOrEmpty(Ficha.DatosContrato.DatosContratoAfiliacion.NAFTrabajadorSustituido);
                }
            }
            return false;
        }

        public bool AplicaCalculoTrabajadorJubiladoParcial()
        {
            // Both conditions are required: a contract with Codigo 540 and a salary reduction
            // percentage above zero.
            if (Contrato != null && Contrato.Codigo == 540)
            {
                if (Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue)
                {
                    return Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value > 0;
                }
            }
            return false;
        }

        void AsignarBasesATiempoCompletoJubiladoParcial()
        {
            // Fills NominaSimuladaConVariaciones, which supplies every base copied below.
            CalcularNominaSimuladaConVariaciones(this, true, true, false);
            BC = NominaSimuladaConVariaciones.BC;
            BCCPPE = NominaSimuladaConVariaciones.BCCPPE;
            BCPPPE = NominaSimuladaConVariaciones.BCPPPE;
            ImporteConceptosCC = NominaSimuladaConVariaciones.ImporteConceptosCC;
            BCC = NominaSimuladaConVariaciones.BCC;
            BCCNormalizada = NominaSimuladaConVariaciones.BCCNormalizada;
            BCP = NominaSimuladaConVariaciones.BCP;
            BCPNormalizada = NominaSimuladaConVariaciones.BCPNormalizada;

            BaseDesempleoNormalizada = NominaSimuladaConVariaciones.BaseDesempleoNormalizada;
            BaseFormacionProfesionalNormalizada = NominaSimuladaConVariaciones.BaseFormacionProfesionalNormalizada;
            BaseFogasaNormalizada = NominaSimuladaConVariaciones.BaseFogasaNormalizada;
            // Clears the simulated payroll once its bases are copied, so it is not held beyond
            // this step.
            NominaSimuladaConVariaciones = null;
        }

        public decimal GetPorcentajeJubiladoParcial()
        {
            decimal PorcentajeJubiladoParcial = 100;
            // Returns the reduction percentage only for a partial retiree whose coefficient does
            // not apply. Every other case keeps 100.
            if (AplicaCalculoTrabajadorJubiladoParcial() && !AplicaCoeficienteTrabajadorJubiladoParcial())
            {
                PorcentajeJubiladoParcial = Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue && Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value > 0 ? Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value : 100;
            }
            return PorcentajeJubiladoParcial;
        }
    }
}
