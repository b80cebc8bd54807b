/*
 * Holds a pension-plan master record: identification, plan type, managing entity code, registry
 * and tax identifiers, a pair of mutually exclusive account flags and the collection of salary
 * concepts attached to the plan. Every setter stores and notifies only when the value changes. The
 * constructor wires the concept collection to BaseDto's NotifyCollectionChanged so additions and
 * removals are reported. Cuenta and Subcuenta clear each other whenever one of them becomes true.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(PlanPension))]
    public class PlanPensionDto : BaseDto
    {
        #region Constructores

        /// <summary>
        /// Comportamiento de la clase con los valores por defecto
        /// </summary>
        public PlanPensionDto()
        {
            // Created here so Conceptos is non-null on an instance built with new; the serializer
            // does not run this constructor, so deserialized instances get neither this collection
            // nor the subscription below.
            conceptos = new ObservableCollection<ConceptoSalarialPlanPensionDto>();
            // The handler is attached only to this first collection; a collection later passed to
            // the Conceptos setter is stored without a subscription, and the original keeps its
            // handler.
            conceptos.CollectionChanged += NotifyCollectionChanged;
        }

        #endregion Constructores

        #region Campos

        [DataMember]
        private string codigo;

        [DataMember]
        private string descripcion;

        [DataMember]
        private TipoPlanPensionEnum tipo;

        [DataMember]
        private T100Enum entidadGestora;

        /// <summary>
        /// Backs NumeroRegistroFondoPension.
        /// </summary>
        [DataMember]
        private string dumeroRegistroFondoPension;

        [DataMember]
        private string nifFondoPension;

        [DataMember]
        private string nifEntidadAseguradora;

        [DataMember]
        private string numeroPEPP;

        /// <summary>
        /// Serialized by field, so a deserialized instance can have both cuenta and subcuenta set;
        /// the exclusivity is enforced only through the properties.
        /// </summary>
        [DataMember]
        private bool cuenta;

        [DataMember]
        private bool subcuenta;

        [DataMember]
        private ObservableCollection<ConceptoSalarialPlanPensionDto> conceptos;

        #endregion Campos

        #region Propiedades

        /// <summary>
        /// Codigo de plan pensión
        /// </summary>
        public string Codigo
        {
            get { return this.codigo; }
            set
            {
                // Ordinal string comparison; null and empty count as different values, so
                // switching between them notifies.
                if (codigo != value)
                {
                    codigo = value;
                    NotifyOfPropertyChange("Codigo");
                }
            }
        }

        /// <summary>
        /// Descripción de plan pensión
        /// </summary>
        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                if (descripcion != value)
                {
                    descripcion = value;
                    NotifyOfPropertyChange("Descripcion");
                }
            }
        }

        /// <summary>
        /// Tipo de plan
        /// </summary>
        public TipoPlanPensionEnum Tipo
        {
            get { return this.tipo; }
            set
            {
                // A new instance starts at the enum's zero value, so assigning that value raises
                // no notification.
                if (this.tipo != value)
                {
                    this.tipo = value;
                    NotifyOfPropertyChange("Tipo");
                }
            }
        }

        /// <summary>
        /// Entidad Gestora
        /// </summary>
        public T100Enum EntidadGestora
        {
            get { return this.entidadGestora; }
            set
            {
                if (this.entidadGestora != value)
                {
                    this.entidadGestora = value;
                    NotifyOfPropertyChange("EntidadGestora");
                }
            }
        }

        /// <summary>
        /// Conceptos
        /// </summary>
        public ObservableCollection<ConceptoSalarialPlanPensionDto> Conceptos
        {
            get { return this.conceptos; }
            set
            {
                // Reference comparison: re-assigning the same collection does nothing, while any
                // other instance, including null, replaces it and raises the notification.
                if (value != this.conceptos)
                {
                    this.conceptos = value;
                    NotifyOfPropertyChange("Conceptos");
                }
            }
        }

        /// <summary>
        /// Numero de registro del fondo de pension
        /// </summary>
        public string NumeroRegistroFondoPension
        {
            get { return this.dumeroRegistroFondoPension; }
            set
            {
                if (dumeroRegistroFondoPension != value)
                {
                    dumeroRegistroFondoPension = value;
                    NotifyOfPropertyChange("NumeroRegistroFondoPension");
                }
            }
        }

        /// <summary>
        /// NIF fondo pension
        /// </summary>
        public string NIFFondoPension
        {
            get { return this.nifFondoPension; }
            set
            {
                if (nifFondoPension != value)
                {
                    nifFondoPension = value;
                    NotifyOfPropertyChange("NIFFondoPension");
                }
            }
        }

        /// <summary>
        /// NIF entidad aseguradora
        /// </summary>
        public string NIFEntidadAseguradora
        {
            get { return this.nifEntidadAseguradora; }
            set
            {
                if (nifEntidadAseguradora != value)
                {
                    nifEntidadAseguradora = value;
                    NotifyOfPropertyChange("NIFEntidadAseguradora");
                }
            }
        }

        /// <summary>
        /// Numero PEPP
        /// </summary>
        public string NumeroPEPP
        {
            get { return this.numeroPEPP; }
            set
            {
                if (numeroPEPP != value)
                {
                    numeroPEPP = value;
                    NotifyOfPropertyChange("NumeroPEPP");
                }
            }
        }

        /// <summary>
        /// Plan con cuenta
        /// </summary>
        public bool Cuenta
        {
            get { return this.cuenta; }
            set
            {
                if (this.cuenta != value)
                {
                    this.cuenta = value;
                    NotifyOfPropertyChange("Cuenta");
                    // Keeps Cuenta and Subcuenta from both being true. E.g. with Subcuenta true,
                    // setting Cuenta to true stores it, notifies Cuenta, then sets Subcuenta to
                    // false, which notifies Subcuenta; that nested call does not come back here
                    // because its new value is false.
                    if (this.cuenta)
                    {
                        Subcuenta = false;
                    }
                }
            }
        }

        /// <summary>
        /// Plan con subcuenta
        /// </summary>
        public bool Subcuenta
        {
            get { return this.subcuenta; }
            set
            {
                if (this.subcuenta != value)
                {
                    this.subcuenta = value;
                    NotifyOfPropertyChange("Subcuenta");
                    // Mirror of the rule in Cuenta; setting either flag to false leaves the other
                    // as it is, so both may be false.
                    if (this.Subcuenta)
                    {
                        Cuenta = false;
                    }
                }
            }
        }

        #endregion Propiedades

        /// <summary>
        /// Redefinición del método <see cref="object.ToString()"/>.
        /// </summary>
        /// <returns>
        /// La cadena que representa al objeto actual
        /// </returns>
        public override string ToString()
        {
            // E.g. Codigo "PP1" and Descripcion "Plan empleo" give "PP1 - Plan empleo".
            return string.Format("{0} - {1}", Codigo.Safe(), Descripcion.Safe());
        }
    }
}
