/*
 * Holds one distribution row: a type, a day count and a from/to date pair, all nullable and marked
 * IsRequired. Each setter notifies only when the value actually changes. ToString renders the row
 * as a single bracketed line, leaving out any part that has no value.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using IxroraValidator = Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification.NifCifValidationFunctions;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
	public class LineaDistribucionJornadaCertificadoEmpresaDto : BaseDto
	{
		#region Atributos

		private TipoDistribucionJornadaEnum? tipo;
		private decimal? dias;
		private DateTime? desde;
		private DateTime? hasta;

		#endregion

		#region Propiedades
		[IsRequired]
		public TipoDistribucionJornadaEnum? Tipo
		{
			// Null stays null; otherwise the enum value is rewrapped in a new nullable, which
			// gives the same result as returning the field.
			get { return tipo == null ? null : new TipoDistribucionJornadaEnum?(tipo.Value); }
			set
			{
				if (value != tipo)
				{
					tipo = value;
					NotifyOfPropertyChange("Tipo");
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
		public DateTime? Desde
		{
			get { return desde == null ? null : new DateTime?(desde.Value); }
			set
			{
				// Desde and Hasta are not checked against each other here, so a Hasta earlier than
				// Desde is accepted.
				if (value != desde)
				{
					desde = value;
					NotifyOfPropertyChange("Desde");
				}
			}
		}

		[IsRequired]
		public DateTime? Hasta
		{
			get { return hasta == null ? null : new DateTime?(hasta.Value); }
			set
			{
				if (value != hasta)
				{
					hasta = value;
					NotifyOfPropertyChange("Hasta");
				}
			}
		}

		#endregion

		#region Metodos
        public override string ToString()
        {
            
            // A type other than Regular prints as "Irregular", and a null type drops that segment.
            // Dias is always printed and concatenates as empty when null. Dates use dd/MM/yyyy,
            // where "/" takes the current culture's date separator. For example, with only Dias =
            // 3 set, the result is "( - Días: 3)".
            return "(" + (Tipo.HasValue ? "Tipo: " + (Tipo.Value == TipoDistribucionJornadaEnum.TipoDistribucionJornadaEnum_Regular ? "Regular" : "Irregular") : string.Empty) + " - Días: " + Dias + (Desde.HasValue ? " - Desde: " + Desde.Value.ToString("dd/MM/yyyy") : string.Empty) + (Hasta.HasValue ? " - Hasta: " + Hasta.Value.ToString("dd/MM/yyyy") : string.Empty) + ")";
        }



		#endregion
    }
}
