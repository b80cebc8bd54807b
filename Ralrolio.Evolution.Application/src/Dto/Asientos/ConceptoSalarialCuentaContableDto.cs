/*
 * Links a ConceptoSalarialEnlaceContableListDto to a CuentaContableLaboral for editing, and each
 * setter notifies only when the value changed. ConceptoSalarialCodigo is not stored; it is parsed
 * from the leading number of ConceptoSalarialNombre, which is why that setter notifies both
 * properties. TerminacionCuentaContableLaboral depends on CuentaContableLaboral, whose length
 * decides the zero padding used when the ending is cleared.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    [MapFrom(typeof(ConceptoSalarialCuentaContable))]
    public class ConceptoSalarialCuentaContableDto : BaseDto
    {
        private ConceptoSalarialEnlaceContableListDto conceptoSalarial;
        private int idConceptoSalarial;
        private string conceptoSalarialNombre;
        private string cuentaContableLaboral;
        private string terminacionCuentaContableLaboral;

        public ConceptoSalarialEnlaceContableListDto ConceptoSalarial
        {
            get
            {
                return conceptoSalarial;
            }
            set
            {
                if (value != conceptoSalarial)
                {
                    conceptoSalarial = value;
                    NotifyOfPropertyChange(() => ConceptoSalarial);
                }
            }
        }

        public int IdConceptoSalarial
        {
            get
            {
                return idConceptoSalarial;
            }
            set
            {
                if (idConceptoSalarial != value)
                {
                    idConceptoSalarial = value;
                    NotifyOfPropertyChange(() => IdConceptoSalarial);
                }
            }
        }

        /// <summary>
        /// Parses the text before the first space of ConceptoSalarialNombre, so "12 ABC" gives 12.
        /// A name that is null, empty, has no space, starts with a space, or whose leading part is
        /// not an integer gives 0.
        /// </summary>
        public int ConceptoSalarialCodigo
        {
            get
            {
                if (string.IsNullOrEmpty(ConceptoSalarialNombre))
                    return 0;
                int start = 0;
                int end = ConceptoSalarialNombre.IndexOf(' ');
                // Substring(start, end) takes end characters from position 0, which is exactly the
                // prefix before the space.
                string codigo = end > 0 ? ConceptoSalarialNombre.Substring(start, end) : "0";

                return int.TryParse(codigo, out int intResult) ? intResult : 0;
            }
        }

        public string ConceptoSalarialNombre

        {
            get
            {
                return conceptoSalarialNombre;
            }
            set
            {
                if (value != conceptoSalarialNombre)
                {
                    conceptoSalarialNombre = value;
                    NotifyOfPropertyChange(() => ConceptoSalarialNombre);
                    NotifyOfPropertyChange(() => ConceptoSalarialCodigo);
                }
            }
        }

        public string CuentaContableLaboral

        {
            get
            {
                return cuentaContableLaboral;
            }
            set
            {
                if (value != cuentaContableLaboral)
                {
                    cuentaContableLaboral = value;
                    NotifyOfPropertyChange(() => CuentaContableLaboral);
                }
            }
        }

        [MaxLength(2)]
        public string TerminacionCuentaContableLaboral

        {
            get
            {
                return terminacionCuentaContableLaboral;
            }
            set
            {
                if (value != terminacionCuentaContableLaboral)
                {
                    // A null or empty ending is replaced by zeros that pad CuentaContableLaboral
                    // out to five characters, e.g. a three-character account gives "00".
                    // CuentaContableLaboral must therefore already be set, non-null and at most
                    // five characters long.
                    if (string.IsNullOrEmpty(value))
                        terminacionCuentaContableLaboral = string.Empty.PadLeft(5 - CuentaContableLaboral.Length, '0');
                    else
                        terminacionCuentaContableLaboral = value;
                    NotifyOfPropertyChange(() => TerminacionCuentaContableLaboral);
                }
            }
        }

        public ConceptoSalarialCuentaContableDto()
        {

        }
    }
}
