/*
 * Supports the calculation of complementary payroll arrears. It saves DTOs as entities and fixes
 * the reference period and day count for incapacity bases. It splits real sickness tranches
 * against a simulated calculation. It also builds the company contribution concepts 400, 401, 402
 * and 409 and the monetary IRPF amount. The services it is built with are passed to the
 * three-parameter base class and kept in this class's own fields. The cost helper is created on
 * first use.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    /// <summary>
    /// Uses TDto for both DTO parameters of the three-parameter base class, so one DTO type serves
    /// every role there.
    /// </summary>
    public class ComplementariaService<TEntity, TDto> : ComplementariaService<TEntity, TDto, TDto>
        where TEntity : Entity
        where TDto : BaseDto, new()
    {
        private CalculoImportesCostesNominaHelper calculoImportesCostesNominaHelper;
        private INominasService nominasService;
        private ICalculoNominasService calculoNominasService;
        private IConceptosCalculadosService conceptosCalculadosService;
        private IConceptosSalarialesService conceptosSalarialesService;

        public INominasService NominasService
        {
            get { return nominasService; }
            set { nominasService = value; }
        }

        public ICalculoNominasService CalculoNominasService
        {
            get { return calculoNominasService; }
            set { calculoNominasService = value; }
        }

        public IConceptosCalculadosService ConceptosCalculadosService
        {
            get { return conceptosCalculadosService; }
            set { conceptosCalculadosService = value; }
        }

        public IConceptosSalarialesService ConceptosSalarialesService
        {
            get { return conceptosSalarialesService; }
            set { conceptosSalarialesService = value; }
        }

        /// <summary>
        /// Created on the first get and reused afterwards; there is no setter, so it cannot be
        /// replaced from outside.
        /// </summary>
        public CalculoImportesCostesNominaHelper CalculoImportesCostesNominaHelper
        {
            get
            {
                if (calculoImportesCostesNominaHelper == null) calculoImportesCostesNominaHelper = new CalculoImportesCostesNominaHelper();
                return this.calculoImportesCostesNominaHelper;
            }
        }

        public ComplementariaService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizacionManager,
                                     INominasService nominasService,
                                     ICalculoNominasService calculoNominasService, IConceptosCalculadosService conceptosCalculadosService,
                                     IConceptosSalarialesService conceptosSalarialesService, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizacionManager, nominasService, calculoNominasService, conceptosCalculadosService, conceptosSalarialesService, duplicateChecker)
        {
            // These assignments run after the base constructor, so the properties of this class
            // hold the same instances that were handed to the base.
            this.CalculoNominasService = calculoNominasService;
            this.ConceptosCalculadosService = conceptosCalculadosService;
            this.NominasService = nominasService;
            this.ConceptosSalarialesService = conceptosSalarialesService;
        }

        /// <summary>
        /// Converts the DTO with EntityFromDto and saves it through RepositoryFactory. It returns a
        /// new TDto projected from the saved entity rather than the DTO that was passed in.
        /// </summary>
        public override TDto SaveOrUpdate(TDto dtoObject)
        {
            var entityToUpdate = EntityFromDto(dtoObject);
            RepositoryFactory.SaveOrUpdate(entityToUpdate);
            
            return entityToUpdate.ProjectedAs<TDto>(TypeAdapter);
        }

        /// <summary>
        /// For example, a full-time card gives 1, a full-time bullfighting or artists regime gives
        /// 12, and any part-time card gives 3 regardless of regime.
        /// </summary>
        protected int GetNumMesesAnterioresIT(CalculoNominaBase calculo)
        {
            int numMeses = 0;
            if (!calculo.Nomina.Ficha.EsCalculoTiempoParcial) numMeses = calculo.EsCalculoRegimenTaurino || calculo.EsCalculoRegimenArtistas ? 12 : 1;
            else numMeses = 3;
            return numMeses;
        }

        /// <summary>
        /// With numMeses 0 the period is the incident's own month. Otherwise it runs from the first
        /// day of the month numMeses months back to the last day of the month before the incident.
        /// For example, with numMeses 3 it spans three whole months ending just before the incident
        /// month. For a card duplicated as a new hiring, a bound that falls before the contract's
        /// start day is moved back into the incident month. FechaAlta.Value throws if the date is
        /// missing.
        /// </summary>
        protected static void ObtenerPeriodoBRDIncidencia(DateTime fechaIncidencia, int numMeses, Ficha ficha, 
                                                          out DateTime inicioMesAnterioALaIncidencia, out DateTime finMesAnteriorALaIncidencia)
        {
            inicioMesAnterioALaIncidencia = (numMeses == 0 ? fechaIncidencia.StartOfMonth() : fechaIncidencia.AddMonths(numMeses * -1).StartOfMonth());
            finMesAnteriorALaIncidencia = (numMeses == 0 ? fechaIncidencia.EndOfMonth() : fechaIncidencia.StartOfMonth().AddDays(-1).EndOfMonth());
            if (ficha.RazonDuplicacion.HasValue && ficha.RazonDuplicacion.Value == RazonDuplicacionEnum.NuevaContratacion)
            {
                if (inicioMesAnterioALaIncidencia < ficha.DatosContrato.FechaAlta.Value.StartOfDay()) inicioMesAnterioALaIncidencia = fechaIncidencia.StartOfMonth();
                if (finMesAnteriorALaIncidencia < ficha.DatosContrato.FechaAlta.Value.StartOfDay()) finMesAnteriorALaIncidencia = fechaIncidencia.EndOfMonth();
            }
        }

        protected decimal GetDiasNaturalesCotizadosMesesCalculados(IEnumerable<Sueldo> sueldos, Ficha ficha)
        {
            // A part-time card sums DateTimeExtensions.TotalDays over each salary's start-of-day
            // to end-of-day span. Any other card sums the quoted days already stored on each
            // salary. An empty sequence gives 0 either way.
            if (ficha.EsCalculoTiempoParcial) return sueldos.Select(x => new { fechaInicio = x.FechaInicio, fechaFin = x.FechaFin }).Sum(x => DateTimeExtensions.TotalDays(x.fechaInicio.StartOfDay(), x.fechaFin.EndOfDay()));
            else return sueldos.Sum(x => x.DatosCalculoNomina.DiasCotizados);
        }

        /// <summary>
        /// Splits sickness tranches only when the real payroll lacks EnfermedadINSS but has
        /// InicioLaboralAccidenteNoLaboralINSS while the simulation has EnfermedadINSS. It does the
        /// same when that pattern holds within AccidenteLaboral tranches by their partial type. It
        /// returns true once the condition holds, even if no real tranche was found to split.
        /// </summary>
        protected bool RomperTramoEnfermedadINSS(Nomina nomina, CalculoNominaBase calculoSimulado)
        {
            bool cambiosEnTramos = false;
            if ((!nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.EnfermedadINSS) &&
                 nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.InicioLaboralAccidenteNoLaboralINSS) &&
                 calculoSimulado.Nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.EnfermedadINSS)) ||
                (!nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.AccidenteLaboral &&
                                         x.TipoTramoParcial.HasValue && x.TipoTramoParcial.Value == TipoTramoEnum.EnfermedadINSS) &&
                 nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.AccidenteLaboral &&
                                        x.TipoTramoParcial.HasValue && x.TipoTramoParcial.Value == TipoTramoEnum.InicioLaboralAccidenteNoLaboralINSS) &&
                 calculoSimulado.Nomina.Tramos.Any(x => x.TipoTramo == TipoTramoEnum.AccidenteLaboral &&
                                                        x.TipoTramoParcial.HasValue && x.TipoTramoParcial.Value == TipoTramoEnum.EnfermedadINSS)))
            {
                cambiosEnTramos = true;
                foreach (var tramo in calculoSimulado.Nomina.Tramos)
                {
                    if (tramo.TipoTramo == TipoTramoEnum.EnfermedadINSS ||
                       (tramo.TipoTramo == TipoTramoEnum.AccidenteLaboral && tramo.TipoTramoParcial.HasValue &&
                        tramo.TipoTramoParcial.Value == TipoTramoEnum.EnfermedadINSS))
                    {
                        // Takes the first real tranche whose start lies within the simulated
                        // tranche. It is split from the day after the simulated start, using the
                        // simulated calculation.
                        var tramoABorrar = nomina.Tramos.Where(x => x.FechaInicio.Between(tramo.FechaInicio, tramo.FechaFin)).FirstOrDefault();
                        if (tramoABorrar != null)
                        {
                            tramoABorrar.Romper(tramo.FechaInicio.AddDays(1).StartOfDay(), calculoSimulado);
                        }
                    }
                }
            }
            return cambiosEnTramos;
        }

        protected bool TieneBases(Sueldo sueldo)
        {
            // True as soon as any one base is positive. A salary with every base at zero or below
            // counts as having no bases.
            return sueldo.BCCEnAlta.Safe() > 0 || sueldo.BCPEnAlta.Safe() > 0 || sueldo.DatosCalculoNomina.BaseHorasExtraNormales > 0 ||
                   sueldo.DatosCalculoNomina.BaseHorasExtraEstructurales > 0 || sueldo.DatosCalculoNomina.BCCIncapacidadTemporal > 0 ||
                   sueldo.DatosCalculoNomina.BCPIncapacidadTemporal > 0 || sueldo.BCCERE.Safe() > 0 || sueldo.BCPEnAlta.Safe() > 0;
        }

        // Private, as GetDtoCP below: the services call the fuller GetDtoCC of ComplementariaService.Base
        // (400 with 430 and the solidarity lines).
        private decimal GetDtoCC(Nomina nomina, AtrasoDto atraso, CalculoNominaBase calculoSimulado)
        {
            //Se genera el concepto de la empresa 400%
            decimal dtoCC = 0;
            var concepto400 = nomina.ConceptosSalariales.Where(x => x.Codigo == "400").FirstOrDefault();
            if (concepto400 != null)
            {
                // The IT base is added only when the simulation produced an IT benefit calculation
                // with a positive contribution base over all days. Otherwise atraso.BCCIT is
                // ignored.
                decimal bccIT = calculoSimulado.CalculoPrestacionesIT != null && calculoSimulado.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias > 0 ? atraso.BCCIT : 0;
                // For example, a registration base of 1000 plus an IT base of 200 at 4.70 percent
                // gives 1200 × 4.70 / 100 = 56.40 before Redondear.
                dtoCC = (atraso.BCCAlta + bccIT) * concepto400.Cantidad / 100;
                dtoCC = dtoCC.Redondear();
                var concepto = NominasFactory.CrearConceptoSalarialNomina(concepto400.Codigo, concepto400.Descripcion, concepto400.Cantidad,
                                                                          atraso.BCCAlta + bccIT, 0, dtoCC, true, false);

                // The concept is added to the arrears calculation as a side effect. When there is
                // no 400 concept nothing is added and 0 is returned.
                atraso.Calculo.Conceptos.Add(concepto);
            }
            return dtoCC;
        }

        private decimal GetDtoCP(Nomina nomina, AtrasoDto atraso, CalculoNominaBase calculoSimulado)
        {
            //Se genera el concepto de la empresa 401%, 402% y 409%
            decimal dtoCP = 0;
            var conceptos401_402_409 = nomina.ConceptosSalariales.Where(x => x.Codigo == "401" ||
                                                                             x.Codigo == "409" ||
                                                                             x.Codigo == "402").ToList();
            if (conceptos401_402_409 != null && conceptos401_402_409.Count > 0)
            {
                foreach (var concepto in conceptos401_402_409)
                {
                    // This is the same in every iteration, because it depends only on the
                    // simulation and the arrears, not on the concept.
                    decimal bcpIT = calculoSimulado.CalculoPrestacionesIT != null && calculoSimulado.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias > 0 ? atraso.BCPIT : 0;
                    var importe = (atraso.BCPAlta + bcpIT) * concepto.Cantidad / 100;
                    // Each concept is rounded on its own before summing. For example, on a base of
                    // 1000 at 1.55 and 0.10 percent, 15.50 and 1.00 give 16.50.
                    importe = importe.Redondear();
                    var conceptoAplicar = NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo, concepto.Descripcion, concepto.Cantidad,
                                                                                     atraso.BCPAlta + bcpIT, 0, importe, true, false);

                    atraso.Calculo.Conceptos.Add(conceptoAplicar);
                    dtoCP += importe;
                }
            }
            // The total of already rounded amounts is passed through Redondear once more. With no
            // matching concepts the result stays 0.
            dtoCP = dtoCP.Redondear();
            return dtoCP;
        }

        protected decimal GetIRPFDinerario(Nomina nomina, AtrasoDto atraso)
        {
            decimal irpfDinerario = 0;
            
            // Adds the contributory and non-contributory gross arrears together with both kinds of
            // overtime arrears. No base, percentage or withholding is applied here, only the sum
            // rounded with Redondear.
            irpfDinerario = (atraso.BrutoCotizableAtraso + atraso.BrutoNoCotizableAtraso + atraso.HorasExtraAtraso + atraso.HorasExtraEstructuralesAtraso);

            return irpfDinerario.Redondear();
        }
    }
}
