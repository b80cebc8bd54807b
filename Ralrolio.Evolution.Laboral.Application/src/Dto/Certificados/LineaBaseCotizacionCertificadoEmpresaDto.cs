/*
 * Holds one row of certificate base data: a period date, a day count, three decimal amounts and
 * free text. Each value sits in a private field behind a property whose setter calls
 * NotifyOfPropertyChange only when the new value differs from the stored one. Reassigning the same
 * value therefore raises nothing.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System;
using IxroraValidator = Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification.NifCifValidationFunctions;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
	public class LineaBaseCotizacionCertificadoEmpresaDto : BaseDto
	{
		#region Atributos

		private DateTime? periodoBaseCotizacion;
		private decimal? dias;
		private decimal? bcc;
		private decimal? baseDesempleo;
        private decimal? baseHorasExtras;
        private string observaciones;

        #endregion

        #region Propiedades
        [IsRequired]
		public DateTime? PeriodoBaseCotizacion
		{
			// Null stays null; otherwise the value is rewrapped in a new nullable. Because
			// nullable dates are value types, this returns the same result as returning the field
			// directly.
			get { return periodoBaseCotizacion == null ? null : new DateTime?(periodoBaseCotizacion.Value); }
			set
			{
				// The lifted comparison treats null against null as equal and null against any
				// value as different, so clearing an already empty value raises no notification.
				if (value != periodoBaseCotizacion)
				{
					periodoBaseCotizacion = value;
					// The property name is passed as a literal, so renaming the property means
					// updating this string too.
					NotifyOfPropertyChange("PeriodoBaseCotizacion");
				}
			}
		}

		[IsRequired]
		public decimal? Dias
		{
			get { return dias == null ? null : new decimal?(dias.Value); }
			set
			{
				if (value != dias)
				{
					dias = value;
					NotifyOfPropertyChange("Dias");
				}
			}
		}

		[IsRequired]
		public decimal? BCC
		{
			get { return bcc == null ? null : new decimal?(bcc.Value); }
			set
			{
				if (value != bcc)
				{
					bcc = value;
					NotifyOfPropertyChange("BCC");
				}
			}
		}

		[IsRequired]
		public decimal? BaseDesempleo
		{
			get { return baseDesempleo == null ? null : new decimal?(baseDesempleo.Value); }
			set
			{
				if (value != baseDesempleo)
				{
					baseDesempleo = value;
					NotifyOfPropertyChange("BaseDesempleo");
				}
			}
		}

        /// <summary>
        /// Unlike the four properties above, this one carries no IsRequired attribute, so it may
        /// stay null.
        /// </summary>
        public decimal? BaseHorasExtras
        {
            get { return baseHorasExtras == null ? null : new decimal?(baseHorasExtras.Value); }
            set
            {
                if (value != baseHorasExtras)
                {
                    baseHorasExtras = value;
                    NotifyOfPropertyChange("BaseHorasExtras");
                }
            }
        }

        public string Observaciones
        {
            get { return observaciones; }
            set
            {
                // String != compares contents rather than references, so assigning an equal string
                // built elsewhere raises no notification.
                if (value != observaciones)
                {
                    observaciones = value;
                    NotifyOfPropertyChange("Observaciones");
                }
            }
        }
        #endregion
    }
}
