/*
 * Holds one year's continuing-training credit figures for a company, exposing them as properties
 * that raise change notifications only when a value actually changes. CreditoAnual has no storage
 * and is recomputed from Credito and CreditoAdicional on each read, and the setters of those two
 * inputs also announce CreditoAnual. SetCreditoFormacionContinua routes a batch of figures through
 * the same setters, so bound views see each changed value. ToString renders the year and the
 * derived total.
 */
using System;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// AutoMapper maps this DTO from the CreditoFormacionContinua domain entity.
    /// </summary>
    [MapFrom(typeof(CreditoFormacionContinua))]
	public class CreditoFormacionContinuaDto : BaseDto
    {

        #region Variables/propiedades/campos 

        /// <summary>
        /// Anyo is not assigned by SetCreditoFormacionContinua, so the year must be set separately
        /// through its property.
        /// </summary>
        private Int32 anyo;
        /// <summary>
        /// The three Boolean flags are written only through their own properties, and
        /// SetCreditoFormacionContinua leaves them unchanged.
        /// </summary>
        private Boolean empresaNuevaCreacion;
        private Decimal cuotaFormacionAnyoAnterior;
        private Int32 plantillaMedia;
        private Boolean centrosNuevaCreacion;
        private Int32 empleadosNuevosCentros;
        private Decimal credito;
        private Decimal creditoAdicional;
        /// <summary>
        /// No shown code reads this flag. CreditoAnual adds CreditoAdicional whatever its value, so
        /// false here does not drop the additional amount from the total.
        /// </summary>
        private Boolean anyadirCreditoAdicional;
        private Decimal creditoPendiente;

        public Int32 Anyo
        {
            get { return anyo; }
            set
            {
                // Assigning the value already held raises nothing. Every setter in this class uses
                // the same guard, so repeated identical assignments cause no view refresh.
                if (value != this.anyo)
                {
                    this.anyo = value;
                    NotifyOfPropertyChange(() => Anyo);
                }
            }
        }

        public Boolean EmpresaNuevaCreacion
        {
            get { return empresaNuevaCreacion; }
            set
            {
                if (value != this.empresaNuevaCreacion)
                {
                    this.empresaNuevaCreacion = value;
                    NotifyOfPropertyChange(() => EmpresaNuevaCreacion);
                }
            }
        }

        public Decimal CuotaFormacionAnyoAnterior
        {
            get { return cuotaFormacionAnyoAnterior; }
            set
            {
                if (value != this.cuotaFormacionAnyoAnterior)
                {
                    this.cuotaFormacionAnyoAnterior = value;
                    NotifyOfPropertyChange(() => CuotaFormacionAnyoAnterior);
                }
            }
        }

        public Int32 PlantillaMedia
        {
            get { return plantillaMedia; }
            set
            {
                if (value != this.plantillaMedia)
                {
                    this.plantillaMedia = value;
                    NotifyOfPropertyChange(() => PlantillaMedia);
                }
            }
        }

        public Boolean CentrosNuevaCreacion
        {
            get { return centrosNuevaCreacion; }
            set
            {
                if (value != this.centrosNuevaCreacion)
                {
                    this.centrosNuevaCreacion = value;
                    NotifyOfPropertyChange(() => CentrosNuevaCreacion);
                }
            }
        }

        public Int32 EmpleadosNuevosCentros
        {
            get { return empleadosNuevosCentros; }
            set
            {
                if (value != this.empleadosNuevosCentros)
                {
                    this.empleadosNuevosCentros = value;
                    NotifyOfPropertyChange(() => EmpleadosNuevosCentros);
                }
            }
        }

        public Decimal Credito
        {
            get { return credito; }
            set
            {
                // The guard also covers the CreditoAnual notification below. Setting Credito to
                // its current value leaves the total unannounced, which is correct because the
                // total has not changed.
                if (value != this.credito)
                {
                    this.credito = value;
                    NotifyOfPropertyChange(() => Credito);
                    // CreditoAnual is derived from Credito, so bound views are told to re-read it
                    // here as well.
                    NotifyOfPropertyChange(() => CreditoAnual);
                }
            }
        }

        public Boolean AnyadirCreditoAdicional
        {
            get { return anyadirCreditoAdicional; }
            set
            {
                if (value != this.anyadirCreditoAdicional)
                {
                    this.anyadirCreditoAdicional = value;
                    NotifyOfPropertyChange(() => AnyadirCreditoAdicional);
                }
            }
        }

        public Decimal CreditoAdicional
        {
            get { return creditoAdicional; }
            set
            {
                if (value != this.creditoAdicional)
                {
                    this.creditoAdicional = value;
                    NotifyOfPropertyChange(() => CreditoAdicional);
                    // CreditoAnual is derived from CreditoAdicional, so bound views are told to
                    // re-read it here as well.
                    NotifyOfPropertyChange(() => CreditoAnual);
                }
            }
        }

        /// <summary>
        /// Derived total with no field of its own, for example Credito 1000.00 plus
        /// CreditoAdicional 250.00 gives 1250.00. Its change is raised from the Credito and
        /// CreditoAdicional setters.
        /// </summary>
        public Decimal CreditoAnual
        {
            get { return Credito + CreditoAdicional; }
        }

        /// <summary>
        /// CreditoPendiente is stored, not derived, and takes no part in CreditoAnual or ToString.
        /// </summary>
        public decimal CreditoPendiente
        {
            get { return this.creditoPendiente; }
            set { if (value != this.creditoPendiente) { this.creditoPendiente = value; this.NotifyOfPropertyChange(() => CreditoPendiente); } }
        }

        #endregion

        #region Metodos 

        /// <summary>
        /// Copies the values the service calculated for this year's credit.
        /// </summary>
        public void SetCreditoFormacionContinua(decimal cuotaFormacionAnyoAnterior, int plantillaMedia, int empleadosNuevosCentros,
            decimal credito, decimal creditoAdicional, decimal creditoPendiente)
        {
            // Each assignment goes through its setter, so only figures that differ from the
            // current ones raise notifications. For example, if credito changes to 1000.00 and
            // creditoAdicional stays 250.00, CreditoAnual is announced once, reading 1250.00. If
            // both change, CreditoAnual is announced twice, after Credito and again after
            // CreditoAdicional. Between those two notifications it pairs the new Credito with the
            // old CreditoAdicional.
            CuotaFormacionAnyoAnterior = cuotaFormacionAnyoAnterior;
            PlantillaMedia = plantillaMedia;
            EmpleadosNuevosCentros = empleadosNuevosCentros;
            Credito = credito;
            CreditoAdicional = creditoAdicional;
            CreditoPendiente = creditoPendiente;
        }

        /// <summary>
        /// Only Anyo and CreditoAnual appear in the text. A negative total keeps its minus sign in
        /// front of the grouped digits, for example -1,250.00, and a zero total prints as 0.00.
        /// </summary>
        public override string ToString()
        {
            // The digit-group format prints at least one integer digit and always two decimals,
            // for example 2024 - 1,250.00, using the separators of the current culture.
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Anyo, CreditoAnual.ToString("###,###,###,###,###,###,###,###,###,##0.00"));
        }

        #endregion
	}
}
