/*
 * A company representative, extending Persona with a role, contact details, whether and in which
 * role they sign for Seguridad Social and IRPF, an optional signature image, and an optional
 * Desde/Hasta period. The signature image is set and cleared only through AssignImagenFirma and
 * UnassignImagenFirma. Both Validate overloads return a new InternalValidationResult with nothing
 * added.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
	public class Representante : Persona
	{
		#region Construcción
		protected internal Representante()
		{}
		#endregion Construcción

		#region Propiedades		
		public string Cargo { get; set; }
        public DateTime? FechaNacimiento { get; set; }
        public string Email { get; set; }
        public string Movil { get; set; }
        public bool FirmaSeguridadSocial { get; set; }
        public string CargoFirmaSeguridadSocial { get; set; }
        public bool FirmaIrpf { get; set; }
        public string CargoFirmaIrpf { get; set; }

		#endregion Propiedades

		#region Referencias		
		public virtual File ImagenFirma { get; protected set; }

        public DateTime? Desde { get; set; }

        public DateTime? Hasta { get; set; }
		#endregion Referencias

		#region Operaciones

		/// <summary>
		/// Rejects a null file, and also a file whose Guid is empty (with a translated message), so
		/// only a file carrying an identity is stored.
		/// </summary>
		public void AssignImagenFirma(File imagenFirma)
		{
			if (imagenFirma == null)
			{
				throw new ArgumentNullException("imagenFirma");
			}

			if (imagenFirma.Guid == Guid.Empty)
			{
                throw new ArgumentException(ResourceProviderFactory.TranslateLabel("GuidNoNullVacio"));
			}
			
			ImagenFirma = imagenFirma;
		}

		/// <summary>
		/// Clearing when no image is set changes nothing. The method returns this for chaining.
		/// </summary>
		public Representante UnassignImagenFirma()
		{
			if (ImagenFirma != null)
			{
				ImagenFirma =  null;
			}

			return this;
		}
		public override InternalValidationResult Validate()
		{
            return new InternalValidationResult();
        }

        public override InternalValidationResult Validate(string ruleSet)
		{
            return new InternalValidationResult();
        }
		#endregion Operaciones
	}
}
