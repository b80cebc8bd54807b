/*
 * Holds a worker's own setup of an extra payment that is linked to a centre-level PagaExtra. It
 * has optional overrides for the amount, the prorated amount, the distribution and the calculation
 * key, plus at most one DiasDescuentoPagaExtra per year and month. After each generated payroll,
 * AcumularDiasDescontados finds or creates the entry for the calculation's start month and lets
 * that entry fill its days. DiasDescontadosEnElPeriodo later adds up those entries across a date
 * range. CalcularImporte gets the worker's total from a factory calculator and passes it, together
 * with the effective distribution and key, to the calculator chosen for the centre payment.
 * PagaExtraCentro must be set before most members are used, because several of them dereference
 * it.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra
{
    public class PagaExtraTrabajador : Entity
    {
        protected internal PagaExtraTrabajador()
        {
            // The list is created here so that AddDiaDescuentoPagaExtra and Clone can add to a new
            // instance straight away.
            this.DiasDescuentoPagaExtra = new List<DiasDescuentoPagaExtra>();
        }

        public string Nombre { get; set; }
        [DomainSignature]
        [Clonable]
        public virtual PagaExtra PagaExtraCentro { get; set; }
        public ClaveCalculo? ClaveCalculo { get; protected set; }
        /// <summary>
        /// Importe fijo que difiera del que esta definido en el convenio on el centro
        /// </summary>
        public decimal? ImporteFijo { get; set; }
        public decimal? ImporteFijoProrrata { get; set; }
        /// <summary>
        /// Forma de distribuir la paga en el año
        /// </summary>
        public DistribucionPagasExtra? DistribucionPagasExtra { get; set; }
        /// <summary>
        /// The worker's distribution is used when it is set. Otherwise the centre's distribution is
        /// read, which needs PagaExtraCentro to be non-null.
        /// </summary>
        public DistribucionPagasExtra DistribucionPagasExtraTrabajadorOrCentro
        {
            get
            {
                if (DistribucionPagasExtra.HasValue)
                {
                    return DistribucionPagasExtra.Value;
                }

                return PagaExtraCentro.DistribucionPagasExtra;
            }
        }
        /// <summary>
        /// Para cada mes, que contendra el numero de dias especificos a descontar por la regularizacion de la paga extra
        /// </summary>
        public virtual IList<DiasDescuentoPagaExtra> DiasDescuentoPagaExtra { get; protected set; }

        public PagaExtraTrabajador AssignClaveCalculo(ClaveCalculo claveCalculo)
        {
            ClaveCalculo = claveCalculo;
            return this;
        }

        /// <summary>
        /// Sets the same value as AssignClaveCalculo, but also accepts null, which clears the key.
        /// </summary>
        public PagaExtraTrabajador WithClaveCalculo(ClaveCalculo? claveCalculo)
        {
            ClaveCalculo = claveCalculo;
            return this;
        }

        private bool HasDiaDescuentoPagaExtra(int anyo, int mes)
        {
            if(DiasDescuentoPagaExtra == null)
            {
                return false;
            }

            // A period is identified by its year and month pair.
            return DiasDescuentoPagaExtra.Any(x => x.Anyo == anyo && x.Mes == mes);
        }

        private DiasDescuentoPagaExtra ObtenerDiasDescuento(int anyo, int mes)
        {
            if (DiasDescuentoPagaExtra == null)
            {
                return null;
            }

            // Returns the first match. Because AddDiaDescuentoPagaExtra rejects duplicates, there
            // is at most one match when entries are added through it.
            return DiasDescuentoPagaExtra.FirstOrDefault(x => x.Anyo == anyo && x.Mes == mes);
        }

        public PagaExtraTrabajador AddDiaDescuentoPagaExtra(DiasDescuentoPagaExtra diasDescuentoPagaExtra)
        {
            if(diasDescuentoPagaExtra == null)
            {
                throw new ArgumentNullException("diasDescuentoPagaExtra");
            }

            // A second entry for the same month and year throws ArgumentException, and the message
            // names the month/year pair.
            if(HasDiaDescuentoPagaExtra(diasDescuentoPagaExtra.Anyo, diasDescuentoPagaExtra.Mes))
            {
                throw new ArgumentException($"Ya existen días descuento paga extra para el periodo {diasDescuentoPagaExtra.Mes}/{diasDescuentoPagaExtra.Anyo}");
            }

            DiasDescuentoPagaExtra.Add(diasDescuentoPagaExtra);
            return this;
        }

        public PagaExtraTrabajador WithPagaExtraCentro(PagaExtra pagaExtra)
        {
            CheckNotNewAggregateAssignation(pagaExtra);
            PagaExtraCentro = pagaExtra;
            // The name is copied from the centre payment only while Nombre is null or empty, so a
            // name that was set earlier is kept.
            if (string.IsNullOrEmpty(Nombre))
            {
                Nombre = PagaExtraCentro.Nombre;
            }

            return this;
        }

        public PagaExtraTrabajador WithDistribucionPaga(DistribucionPagasExtra distribucion)
        {
            DistribucionPagasExtra = distribucion;
            return this;
        }

        internal void AcumularDiasDescontados(ICalculoNomina calculo)
        {
            if (!calculo.NominaGenerada)
            {
                throw new InvalidOperationException(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoAcumularDiasSiNominaNoCalculada"));
            }

            // The entry is keyed by the calculation's start month only. A payroll that spans two
            // months is stored entirely under the first month.
            var diasDescuentos = ObtenerDiasDescuento(calculo.FechaInicio.Year, calculo.FechaInicio.Month);
            bool nuevoDiaDescuento = false;
            if(diasDescuentos == null)
            {
                diasDescuentos = TrabajadorFactory.CreateDiasDescuentoPagaExtra()
                                                           .WithAnyo(calculo.FechaInicio.Year)
                                                           .WithMes(calculo.FechaInicio.Month);
                nuevoDiaDescuento = true;
            }

            // The entry is filled before it is added, so if EstablecerDiasDescontados throws, no
            // new entry is left in the list. The boolean result is not used: a new entry is added
            // even when no flag was set and all of its counts stay at zero.
            diasDescuentos.EstablecerDiasDescontados(PagaExtraCentro, calculo);
            if(nuevoDiaDescuento)
            {
                AddDiaDescuentoPagaExtra(diasDescuentos);
            }
        }

        /// <summary>
        /// Obtiene la suma de todos los dias descontados para el periodo pasado por parametros
        /// </summary>
        internal decimal DiasDescontadosEnElPeriodo(DateTime fechaInicio, DateTime fechaFin)
        {
            if(DiasDescuentoPagaExtra == null)
            {
                return 0;
            }

            decimal suma = 0;
            // Counting starts on the first day of the start month, so a start in mid-month still
            // includes that month. For example, 15 Jan to 20 Mar checks Jan, Feb and Mar, while 15
            // Jan to 1 Mar checks only Jan and Feb. Because this is a do-while loop, the start
            // month is always checked, even when fechaFin is not after fechaInicio.
            var fechaActual = new DateTime(fechaInicio.Year, fechaInicio.Month, 1); // hay que comprobar todos los meses del periodo
            do
            {
                var diasDescuentosPaga = ObtenerDiasDescuento(fechaActual.Year, fechaActual.Month);
                if (diasDescuentosPaga != null)
                {
                    suma += diasDescuentosPaga.TotalDiasDescontados;
                }

                fechaActual = fechaActual.AddMonths(1);
            }
            while (fechaActual < fechaFin);

            return suma;
        }

        /// <summary>
        /// The worker-level total is worked out first. It then becomes the fixed amount of the
        /// calculator chosen for the centre payment, and that calculator produces the final
        /// ImportePagaExtra.
        /// </summary>
        internal ImportePagaExtra CalcularImporte(CalculoNominaBase calculo, bool esCalculoFiniquito = false, bool esImporteAnual = false)
        {
            var importeTotal = ImporteTotalPaga(calculo);

            return PagaExtraCalculatorFactory.ObtenerCalculador(PagaExtraCentro).WithImporteFijo(importeTotal)
                                                                                .WithDistribucionPagaExtra(DistribucionPagasExtraTrabajadorOrCentro)
                                                                                .WithClaveCalculo(ClaveCalculo)
                                                                                .CalcularImporte(calculo, esCalculoFiniquito, esImporteAnual);
        }

        private ImportePagaExtraTrabajador ImporteTotalPaga(CalculoNominaBase calculo)
        {
            return ImportePagaExtraTrabajadorCalculatorFactory.ObtenerCalculador(this, null).CalcularImporte(calculo);
        }

        internal ImportePendientePagaExtra CalcularImportePendiente(CalculoNominaBase CalculoNomina, decimal diasAPagar, decimal importeTotal)
        {
            decimal diasEnLaPaga = CalculoNomina.ObtenerDiasPagaSegunLaTarifa(this.PagaExtraCentro);
            // A proportional share of the total. For example, a total of 1200 over 180 days in the
            // payment, with 30 days to pay, gives 200. If diasEnLaPaga is zero, the decimal
            // division throws DivideByZeroException.
            decimal importePendiente = importeTotal / diasEnLaPaga * diasAPagar;

            return new ImportePendientePagaExtra
            {
                PagaExtra = PagaExtraCentro,
                Importe = importePendiente,
                Dias = diasAPagar,
            };
        }

        /// <summary>
        /// The centre payment is shared by reference. Each day entry is cloned, so later edits to
        /// the clone's entries do not change this instance.
        /// </summary>
        public PagaExtraTrabajador Clone()
        {
            var clon = new PagaExtraTrabajador();
            clon.PagaExtraCentro = this.PagaExtraCentro;
            clon.ClaveCalculo = this.ClaveCalculo;
            clon.ImporteFijo = this.ImporteFijo;
            clon.ImporteFijoProrrata = this.ImporteFijoProrrata;
            clon.DistribucionPagasExtra = this.DistribucionPagasExtra;

            if(DiasDescuentoPagaExtra != null && DiasDescuentoPagaExtra.Count > 0)
            {
                foreach(var item in DiasDescuentoPagaExtra)
                {
                    clon.DiasDescuentoPagaExtra.Add(item.Clone());
                }
            }

            return clon;
        }
    }
}
