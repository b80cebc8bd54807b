/*
 * Abstract base for the debts discounted from a worker's pay; Anticipo, Embargo and Prestamo are
 * the subclasses Clone accepts. Subclasses compute one discount per receipt in Calcular or
 * CalcularEnPagaExtraFiniquito. The wrappers CalcularDescuento and
 * CalcularDescuentoEnPagaExtraFiniquito then pass that discount to AnyadirDescuento, which adds it
 * to Descuentos, raises ImporteDescontado and marks the debt cancelled once nothing is pending.
 * EliminarDescuento reverses one recorded discount, and ImportePendiente is always derived from
 * the total and the discounted amount.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores.Deudas;
using System.Linq;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas
{
    public abstract class DeudaBase:ValidatableEntity
    {
        internal abstract bool AfectaPagasExtra { get; }

        internal abstract bool AfectaNomina { get; }

        [IgnoreAttribute]
        public virtual Trabajador Trabajador { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime? FechaFin { get; set; }

        public decimal ImporteTotal { get; set; }
        /// <summary>
        /// Outside subclasses, this changes only through AnyadirDescuento, EliminarDescuento and
        /// SetImporteDescontado.
        /// </summary>
        public decimal ImporteDescontado { get; protected set; }

        public string Descripcion { get; set; }

        public virtual IList<DescuentoDeuda> Descuentos { get; set; }
        public bool Cancelado { get; protected set; }
        public bool Descontando { get; protected set; }
        public decimal ImportePendiente {
            // Only the discounted amount is rounded; the result goes negative if discounts exceed
            // the total.
            get => ImporteTotal - ImporteDescontado.Redondear(); 
        }

        public decimal? ImporteADeducir { get; set; }

        public virtual ConceptoSalarial Concepto { get; set; }

        public bool DescontarNomina { get; set; }

        public bool DescontarPagaExtra { get; set; }

        public override InternalValidationResult Validate()
        {
            return Validar();
        }
        public override InternalValidationResult Validate(string ruleSet)
        {
            // The rule set is ignored; both overloads run the subclass's Validar.
            return Validar();
        }
        public abstract InternalValidationResult Validar();
        /// <summary>
        /// Records the computed discount with the payroll's FechaFin, which becomes the debt's
        /// FechaFin if this discount clears it; a null discount is returned unrecorded.
        /// </summary>
        public DescuentoDeuda CalcularDescuento(CalculoNominaBase calculoNominaBase)
        {
            var descuento = this.Calcular(calculoNominaBase);
            this.AnyadirDescuento(descuento, calculoNominaBase.FechaFin);
            return descuento;
        }

        internal DescuentoDeuda CalcularDescuentoEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculoNominaBase, decimal? factor = null)
        {
            DescuentoDeuda descuento = null;
            //Si es un embargo y esta en una nomina normal y se han calculado pagas extra en esta nomina
            //se buscan los descuentos en esas pagas extra para recuperar o recalcular el embargo
            if ((this is Embargo || this is Anticipo || this is Prestamo ) && recibo is ReciboPagaExtra && calculoNominaBase.PagasExtrasCalculadas != null
                && calculoNominaBase.PagasExtrasCalculadas.Count > 0 &&
                calculoNominaBase.PagasExtrasCalculadas.Any(x => x.Conceptos.Any(y => y.Codigo == x.CodigoPagaExtra)))
            {
                // Only the first paga extra receipt holding a concept coded as its own
                // CodigoPagaExtra is searched. The discount already stored there for this debt,
                // matched by Id rather than by reference, is reused instead of recalculated, and
                // if none is found the method returns null.
                var reciboPagaExtra = calculoNominaBase.PagasExtrasCalculadas.Where(x => x.Conceptos.Any(y => y.Codigo == x.CodigoPagaExtra)).FirstOrDefault();
                if (reciboPagaExtra != null && reciboPagaExtra.Descuentos != null && reciboPagaExtra.Descuentos.Any(x => x.Deuda != null && x.Deuda.Id == this.Id))
                {
                    descuento = reciboPagaExtra.Descuentos.First(x => x.Deuda != null && x.Deuda.Id == this.Id);
                }
            }
            else
            {
                // Reached for debts of other types, for receipts that are not paga extra, or when
                // no calculated paga extra matches.
                descuento = this.CalcularEnPagaExtraFiniquito(recibo, calculoNominaBase, factor);
            }
            if (descuento == null)
            {
                return null;
            }
            // AnyadirDescuento skips an instance already in Descuentos, so reusing a discount this
            // debt already holds does not count it twice.
            this.AnyadirDescuento(descuento, recibo.FechaFin);
            return descuento;
        }

        protected abstract DescuentoDeuda Calcular(CalculoNominaBase calculoNominaBase);

        internal abstract DescuentoDeuda CalcularEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculoNominaBase, decimal? factor = null);

        /// <summary>
        /// Example with amounts already rounded: total 500 and 400 discounted; adding a discount of
        /// 100 makes ImporteDescontado 500, stores 0 as the discount's ImportePendiente, sets
        /// Cancelado, copies fechaFin into FechaFin and clears Descontando. Null and already-listed
        /// discounts are ignored.
        /// </summary>
        protected void AnyadirDescuento(DescuentoDeuda descuento, DateTime fechaFin)
        {
            if (descuento != null)
            {
                if (Descuentos == null)
                {
                    Descuentos = new List<DescuentoDeuda>();
                }
                if (!Descuentos.Contains(descuento))
                {
                    Descontando = true;
                    Descuentos.Add(descuento);
                    // Both sides are rounded before adding, and the pending snapshot is taken
                    // after the sum so it reflects this discount.
                    ImporteDescontado = ImporteDescontado.Redondear() + (descuento.Importe.Redondear());
                    descuento.ImportePendiente = ImportePendiente.Redondear();
                    if (ImportePendiente <= 0)
                    {
                        Cancelado = true;
                        FechaFin = fechaFin;
                        Descontando = false;
                    }
                    // Linking the discount to this debt lets CrearConcepto reach it and lets paga
                    // extra lookups match it by Id.
                    descuento.Deuda = this;
                }
            }
        }

        internal virtual Concepto CrearConcepto(Sueldo sueldo, DescuentoDeuda descuento, CalculoNominaBase calculo)
        {
            // Every debt needs a Concepto; the concept line uses its code and description together
            // with the discount amount.
            if (this.Concepto == null)
            {
                throw new InvalidOperationException(
                    ResourceProviderFactory.TranslateLabel("NoConceptoAsignadoDeuda"));
            }

            return NominasFactory.CrearConceptoSalarialNomina(Concepto.Codigo.ToString(), Concepto.Descripcion, 1, descuento.Importe, 0,
                                                              descuento.Importe, false, false);
        }

        internal void EliminarDescuento(DescuentoDeuda descuento)
        {
            // Descuentos must not be null here, since Contains is called on it directly.
            if (Descuentos.Contains(descuento))
            {
                Descuentos.Remove(descuento);
                ImporteDescontado -= descuento.Importe;

                //Si la deuda estava cancelada y el descuento no es 0 se descancela
                if (Cancelado && descuento.Importe > 0)
                {
                    Cancelado = false;
                    Descontando = true;
                    FechaFin = null;
                }
                descuento.Deuda = null;
            }
        }

        /// <summary>
        /// Fuerza manualmente el importe descontado.
        /// </summary>
        public void SetImporteDescontado(decimal importe)
        {
            ImporteDescontado = importe;
        }

        internal virtual bool AplicaCalcularDescuentoEnPagaExtra(ImportePagaExtra importePagaExtra)
        {
            // The paga extra amount is not consulted here; overrides can use it.
            return this.AfectaPagasExtra;
        }

        /// <summary>
        /// Declared virtual instead of override, so it hides Object.ToString: it returns
        /// Descripcion only when called through a DeudaBase-typed reference.
        /// </summary>
        public virtual string ToString()
        {
            return this.Descripcion;
        }

        /// <summary>
        /// Copies properties into a new instance of the same concrete type, then sets Trabajador
        /// and Concepto and clones each discount; the cloned discounts still point through Deuda at
        /// this original debt, not at the clone.
        /// </summary>
        internal DeudaBase Clone()
        {
            DeudaBase clone = null;

            if (this as Anticipo != null)
            {
                clone = new Anticipo();
                clone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Anticipo, Anticipo>(clone as Anticipo, this as Anticipo);
            }
            else if(this as Embargo != null)
            {
                clone = new Embargo();
                clone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Embargo, Embargo>(clone as Embargo, this as Embargo);
            }
            else if (this as Prestamo != null)
            {
                clone = new Prestamo();
                clone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Prestamo, Prestamo>(clone as Prestamo, this as Prestamo);
            }
            else
            {
                throw new Exception(ResourceProviderFactory.TranslateLabel("DeudaNoAnticipoEmbargoPrestamo"));
            }

            clone.Trabajador = this.Trabajador;
            clone.Concepto = this.Concepto;

            if (this.Descuentos != null)
            {
                // An empty list is not rebuilt, so the clone keeps whatever Descuentos the
                // property copy gave it.
                if (this.Descuentos.Count > 0)
                {
                    clone.Descuentos = new List<DescuentoDeuda>();
                    foreach (var descuento in this.Descuentos)
                    {
                        clone.Descuentos.Add(descuento.Clone());
                    }
                }
            }

            return clone;
        }
    }
}
