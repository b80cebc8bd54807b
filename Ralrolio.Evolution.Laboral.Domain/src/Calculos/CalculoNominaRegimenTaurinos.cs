/*
 * Splits travel allowances and mileage into the part exempt from contributions and the part that
 * is not, for the Taurinos regime. The constructor keeps the contribution table as
 * BasesCotizacion, which supplies a daily exempt amount for each of four allowance kinds. It also
 * supplies a per-kilometre rate, chosen by the tax agency configured for the work centre.
 * CalcularImporteExentoCotizacion stores five exempt amounts in fields and returns their sum.
 * CalcularImporteNoExentoCotizacion reads those fields, filling them first when they add up to
 * zero, and derives each non-exempt part from its allowance and exempt amount.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Servicio de calculo de nominas para el regimen de taurinos
    /// </summary>
    public class CalculoNominaRegimenTaurinos : CalculoNominaBase
    {
        /// <summary>
        /// Bases de cotización
        /// </summary>
        public CommonCotizacion BasesCotizacion { get; set; }

        #region nstructors

        /// <summary>
        /// The arguments reach the base constructor in a different order from this signature.
        /// </summary>
        protected internal CalculoNominaRegimenTaurinos(CommonCotizacion porcentajeCotizacion, IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(fechaInicio, fechaFin, trabajador, contrato, ficha, porcentajeCotizacion, centro, repositoryFactory, conceptosCalculadosService)
        {
            // BasesCotizacion is publicly settable, so replacing it changes the rates used by
            // later exempt calculations.
            BasesCotizacion = porcentajeCotizacion;
        }

        #endregion

        /// <summary>
        /// Every call overwrites all five exempt fields, which the non-exempt calculation then
        /// reuses.
        /// </summary>
        public override decimal CalcularImporteExentoCotizacion()
        {

            // Each line pairs one allowance total with its own daily exempt amount, using the base
            // helper overload.
            ImporteExentoPernoctacionEspanya = CalcularImporteExentoCotizacion(DietasPernoctacionEspanya, BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaEspaña);
            ImporteExentoNoPernoctacionEspanya = CalcularImporteExentoCotizacion(DietasNoPerNoctacionEspanya, BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaEspaña);
            ImporteExentoPernoctacionExtranjero = CalcularImporteExentoCotizacion(DietaPernoctacionExtranjero, BasesCotizacion.ImporteDiarioExentoCotizacionPernoctaExtranjero);
            ImporteExentoNoPernoctacionExtranjero = CalcularImporteExentoCotizacion(DietaSinPernoctacionExtranjero, BasesCotizacion.ImporteDiarioExentoCotizacionNoPernoctaExtranjero);
            // Stays 0 when the agency value matches none of the five cases below, so mileage is
            // then computed with a zero rate.
            decimal importePorKilometro = 0.0M;

            // No agency configured falls back to the state rate.
            if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf == null)
                importePorKilometro = BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;

            if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf != null)
            {
                // The ifs are independent rather than else-if, but the value can equal only one
                // enum member, so at most one assignment runs.
                if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value ==
                    Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.AEAT)            
                        importePorKilometro = BasesCotizacion.ImporteKilometrajeExentoCotizacionEstatal;
                
                if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value ==
                    Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.Alava)
                    importePorKilometro = BasesCotizacion.ImporteKilometrajeExentoCotizacionAlava;
                
                if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value ==
                    Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.Bizkaia)
                    importePorKilometro = BasesCotizacion.ImporteKilometrajeExentoCotizacionVizcaya;
                
                // For example, an agency of Navarra gives importePorKilometro =
                // ImporteKilometrajeExentoCotizacionNavarra.
                if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value ==
                    Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.Navarra)
                    importePorKilometro = BasesCotizacion.ImporteKilometrajeExentoCotizacionNavarra;
                
                if (Ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf.Value ==
                    Ralrolio.Evolution.Domain.Entities.Empresas.EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                    importePorKilometro = BasesCotizacion.ImporteKilometrajeExentoCotizacionGuipuzcoa;
            }
            
            // The chosen per-kilometre rate is applied to Kilometraje through the same helper as
            // the daily allowances.
            ImporteExentoKilometraje = CalcularImporteExentoCotizacion(Kilometraje, importePorKilometro);

            return ImporteExentoPernoctacionEspanya + ImporteExentoNoPernoctacionEspanya + ImporteExentoPernoctacionExtranjero + ImporteExentoNoPernoctacionExtranjero + ImporteExentoKilometraje;
        }

        public override decimal CalcularImporteNoExentoCotizacion()
        {
            // Zero in all five fields triggers a fresh exempt calculation, which also happens when
            // an earlier run really produced zero. Non-zero values from an earlier call are reused
            // as they stand.
            if (ImporteExentoPernoctacionEspanya + ImporteExentoNoPernoctacionEspanya + ImporteExentoPernoctacionExtranjero + ImporteExentoNoPernoctacionExtranjero + ImporteExentoKilometraje == 0)
                CalcularImporteExentoCotizacion();

            // Each non-exempt part takes the allowance total and its matching exempt amount
            // computed above.
            ImporteNoExentoPernoctacionEspanya = CalcularImporteNoExentoCotizacion(DietasPernoctacionEspanya, ImporteExentoPernoctacionEspanya);
            ImporteNoExentoNoPernoctacionEspanya = CalcularImporteNoExentoCotizacion(DietasNoPerNoctacionEspanya, ImporteExentoNoPernoctacionEspanya);
            ImporteNoExentoPernoctacionExtranjero = CalcularImporteNoExentoCotizacion(DietaPernoctacionExtranjero, ImporteExentoPernoctacionExtranjero);
            ImporteNoExentoNoPernoctacionExtranjero = CalcularImporteNoExentoCotizacion(DietaSinPernoctacionExtranjero, ImporteExentoNoPernoctacionExtranjero);
            ImporteNoExentoKilometraje = CalcularImporteNoExentoCotizacion(Kilometraje, ImporteExentoKilometraje);

            // The total is the sum of the five non-exempt parts, mirroring the exempt total.
            return ImporteNoExentoPernoctacionEspanya + ImporteNoExentoNoPernoctacionEspanya + ImporteNoExentoPernoctacionExtranjero + ImporteNoExentoNoPernoctacionExtranjero + ImporteNoExentoKilometraje;
        }
    }
}
