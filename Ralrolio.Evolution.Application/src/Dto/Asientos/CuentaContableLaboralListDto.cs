/*
 * Carries one accounting account row with change notification. The private backing fields are
 * serialized, and each setter stores and notifies only on a real change. Some setters also notify
 * the values that depend on them: Cuenta refreshes LengthTerminacion and
 * TerminacionCuentaContableLaboral, and ConceptoSalarialNombre refreshes ConceptoSalarialCodigo.
 * AnyadirCodigoTrabajador and TerminacionSubcuenta clear each other. The digits allowed for the
 * terminación are whatever Cuenta leaves free out of five characters.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    public class CuentaContableLaboralListDto : BaseDto
    {
        /// <summary>
        /// The DataMember attributes sit on these private fields, not on the properties, so
        /// serialization reads and writes the fields directly and skips the setters' notifications
        /// and side effects.
        /// </summary>
        [DataMember]
        private string descripcion;
        [DataMember]
        private string cuenta;
        [DataMember]
        private string cuentaFrancesa;
        [DataMember]
        private string cuentaContraria;
        [DataMember]
        private string cuentaDuplicada;
        [DataMember]
        private int? terminacionCuentaDuplicada;
        [DataMember]
        private bool anyadirCodigoTrabajador;
        [DataMember]
        private int? terminacionSubcuenta;
        [DataMember]
        private bool isVisible;
        [DataMember]
        private bool centroCoste;
        [DataMember]
        private DebeHaberEnum debeHaber;
        [DataMember]
        private string cuentaContableContraria;
        [DataMember]
        private ConceptoSalarialEnlaceContableListDto conceptoSalarial;
        [DataMember]
        private int idConceptoSalarial;
        [DataMember]
        private string conceptoSalarialNombre;
        [DataMember]
        private string terminacionCuentaContableLaboral;

        public CuentaContableLaboralListDto()
        {
        }

        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                // Like every setter here, it writes the field and raises a notification only when
                // the new value differs, so assigning the same value again is silent.
                if (value != this.descripcion)
                {
                    this.descripcion = value;
                    NotifyOfPropertyChange(() => Descripcion);
                }
            }
        }

        public string Cuenta
        {
            get { return cuenta; }
            set
            {
                if (value != cuenta)
                {
                    cuenta = value;
                    NotifyOfPropertyChange(() => Cuenta);
                    // LengthTerminacion is computed from Cuenta and the terminación is validated
                    // against that length, so both are re-notified. The stored terminación is not
                    // re-padded here.
                    NotifyOfPropertyChange(() => LengthTerminacion);
                    NotifyOfPropertyChange(() => TerminacionCuentaContableLaboral);
                }
            }
        }

        public string CuentaFrancesa
        {
            get { return cuentaFrancesa; }
            set
            {
                if (value != this.cuentaFrancesa)
                {
                    this.cuentaFrancesa = value;
                    NotifyOfPropertyChange(() => CuentaFrancesa);
                }
            }
        }

        public string CuentaContraria
        {
            get { return cuentaContraria; }
            set
            {
                if (value != this.cuentaContraria)
                {
                    this.cuentaContraria = value;
                    NotifyOfPropertyChange(() => CuentaContraria);
                }
            }
        }

        public string CuentaDuplicada
        {
            get { return cuentaDuplicada; }
            set
            {
                if (value != this.cuentaDuplicada)
                {
                    this.cuentaDuplicada = value;
                    NotifyOfPropertyChange(() => CuentaDuplicada);
                }
            }
        }

        public int? TerminacionCuentaDuplicada
        {
            get { return terminacionCuentaDuplicada; }
            set
            {
                if (value != this.terminacionCuentaDuplicada)
                {
                    terminacionCuentaDuplicada = value;
                    NotifyOfPropertyChange(() => TerminacionCuentaDuplicada);
                }
            }
        }

        public bool AnyadirCodigoTrabajador
        {
            get { return this.anyadirCodigoTrabajador; }
            set
            {
                if (value != this.anyadirCodigoTrabajador)
                {
                    this.anyadirCodigoTrabajador = value;
                    NotifyOfPropertyChange(() => AnyadirCodigoTrabajador);
                }

                // This runs even when the value did not change, so turning the flag on always
                // clears TerminacionSubcuenta. That setter then sees no value and does not call
                // back, so the recursion stops.
                if (anyadirCodigoTrabajador) TerminacionSubcuenta = null;
            }
        }

        public int? TerminacionSubcuenta
        {
            get { return this.terminacionSubcuenta.ValueOrNull(); }
            set
            {
                if (value != this.terminacionSubcuenta)
                {
                    this.terminacionSubcuenta = value;
                    NotifyOfPropertyChange(() => TerminacionSubcuenta);
                }

                // Setting any subaccount ending switches AnyadirCodigoTrabajador off. Its setter
                // does nothing further when the flag is false, so the two setters cannot loop.
                if (terminacionSubcuenta.HasValue) AnyadirCodigoTrabajador = false;
            }
        }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set
            {
                if (value != this.isVisible)
                {
                    this.isVisible = value;
                    NotifyOfPropertyChange(() => IsVisible);
                }
            }
        }

        public bool CentroCoste
        {
            get { return this.centroCoste; }
            set
            {
                if (value != this.centroCoste)
                {
                    this.centroCoste = value;
                    NotifyOfPropertyChange(() => CentroCoste);
                }
            }
        }

        public DebeHaberEnum DebeHaber
        {
            get { return this.debeHaber; }
            set
            {
                if (value != this.debeHaber)
                {
                    this.debeHaber = value;
                    NotifyOfPropertyChange(() => DebeHaber);
                }
            }
        }

        public string CuentaContableContraria
        {
            get { return cuentaContableContraria; }
            set
            {
                if (value != this.cuentaContableContraria)
                {
                    this.cuentaContableContraria = value;
                    NotifyOfPropertyChange(() => CuentaContableContraria);
                }
            }
        }

        public ConceptoSalarialEnlaceContableListDto ConceptoSalarial
        {
            get { return conceptoSalarial; }
            set
            {
                if (value != this.conceptoSalarial)
                {
                    this.conceptoSalarial = value;
                    NotifyOfPropertyChange(() => ConceptoSalarial);
                }
            }
        }

        public int IdConceptoSalarial
        {
            get { return idConceptoSalarial; }
            set
            {
                if (this.idConceptoSalarial != value)
                {
                    this.idConceptoSalarial = value;
                    NotifyOfPropertyChange(() => IdConceptoSalarial);
                }
            }
        }
        public int ConceptoSalarialCodigo
        {
            get
            {
                if (string.IsNullOrEmpty(ConceptoSalarialNombre)) return 0;

                int inicio = 0;
                // The code is the leading token up to the first space: for "123 Salario", IndexOf
                // gives 3, Substring(0, 3) gives "123", and the result is 123.
                int fim = ConceptoSalarialNombre.IndexOf(' ');

                // If there is no space (IndexOf is -1), the name starts with a space (0), or the
                // token is not numeric, as in "ABC X", the parsed string fails or is "0", and the
                // result is 0.
                string codigo = fim > 0 ? ConceptoSalarialNombre.Substring(inicio, fim) : "0";

                int valor;

                return int.TryParse(codigo, out valor) ? valor : 0;
            }
        }

        public string ConceptoSalarialNombre
        {
            get { return conceptoSalarialNombre; }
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

        public int LengthTerminacion
        {
            get
            {
                // The result is five minus the length of Cuenta.Safe(). A Cuenta of "640" leaves
                // 2, and a Cuenta longer than five characters gives a negative length.
                return 5 - Cuenta.Safe().Length;
            }
        }

        /// <summary>
        /// Validation accepts digits only, and the allowed length is read by name from
        /// LengthTerminacion, so the limit moves whenever Cuenta changes.
        /// </summary>
        [RegExpression("[0-9]+")]
        [Lenght("LengthTerminacion")]
        public string TerminacionCuentaContableLaboral
        {
            get { return terminacionCuentaContableLaboral; }
            set
            {
                if (value != this.terminacionCuentaContableLaboral)
                {
                    // The value is stored after SubstringPadLeftSafe with the current
                    // LengthTerminacion and '0', so Cuenta should be set first. The comparison
                    // above is made against the already adjusted stored value.
                    this.terminacionCuentaContableLaboral = value.SubstringPadLeftSafe(LengthTerminacion, '0');
                    NotifyOfPropertyChange(() => TerminacionCuentaContableLaboral);
                }
            }
        }
        /// <summary>
        /// Unlike the other members, this auto-property is itself serialized and raises no change
        /// notification.
        /// </summary>
        [DataMember]
        public int IDConceptoCuentaContable { get; set; }
    }

}
