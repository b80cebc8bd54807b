/*
 * Mapped from CuentaContableLaboral. It holds Cuenta, Descripcion, the AnyadirCodigoTrabajador and
 * CentroCoste flags, a DebeHaberEnum side, CuentaContableContraria and the linked
 * ConceptoSalarialCuentaContableDto list. Setters notify only on change, except Mask, which Cuenta
 * keeps derived as zero padding. AggregatesHasChanges extends change tracking to the linked
 * concepts.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Asientos;

using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    [MapFrom(typeof(CuentaContableLaboral))]
    public class CuentaContableLaboralDto : BaseDto
    {
        private string descripcion;
        private string cuenta;
        private bool anyadirCodigoTrabajador;
        private bool centroCoste;
        private DebeHaberEnum debeHaber;
        private string cuentaContableContraria;
        private List<ConceptoSalarialCuentaContableDto> conceptos;
        private string mask;

        /// <summary>
        /// Starts with an empty Conceptos list, so AggregatesHasChanges and callers can enumerate
        /// it without a null check unless it is later set to null.
        /// </summary>
        public CuentaContableLaboralDto()
        {
            Conceptos = new List<ConceptoSalarialCuentaContableDto>();
        }

        public string Descripcion
        {
            get
            {
                return descripcion;
            }
            set
            {
                if (value != descripcion)
                {
                    descripcion = value;
                    NotifyOfPropertyChange(() => Descripcion);
                }
            }
        }

        public string Cuenta
        {
            get
            {
                return cuenta;
            }
            set
            {
                if (value != cuenta)
                {
                    cuenta = value;
                    NotifyOfPropertyChange(() => Cuenta);
                    // Mask holds the zeros that pad Cuenta to five characters: "6400" gives "0",
                    // and a five-character Cuenta gives an empty Mask. A Cuenta longer than five
                    // makes PadLeft throw ArgumentOutOfRangeException. Setting Cuenta to null
                    // leaves the previous Mask in place.
                    if (value != null)
                        Mask = string.Empty.PadLeft(5 - value.Length, '0');
                }
            }
        }

        public bool AnyadirCodigoTrabajador
        {
            get
            {
                return anyadirCodigoTrabajador;
            }
            set
            {
                if (value != anyadirCodigoTrabajador)
                {
                    anyadirCodigoTrabajador = value;
                    NotifyOfPropertyChange(() => AnyadirCodigoTrabajador);
                }
            }
        }

        public bool CentroCoste
        {
            get
            {
                return centroCoste;
            }
            set
            {
                if (value != centroCoste)
                {
                    centroCoste = value;
                    NotifyOfPropertyChange(() => CentroCoste);
                }
            }
        }

        public DebeHaberEnum DebeHaber
        {
            get
            {
                return debeHaber;
            }
            set
            {
                if (value != debeHaber)
                {
                    debeHaber = value;
                    NotifyOfPropertyChange(() => DebeHaber);
                }
            }
        }

        public string CuentaContableContraria
        {
            get
            {
                return cuentaContableContraria;
            }
            set
            {
                if (value != cuentaContableContraria)
                {
                    cuentaContableContraria = value;
                    NotifyOfPropertyChange(() => CuentaContableContraria);
                }
            }
        }

        /// <summary>
        /// Replacing the list notifies, but adding or removing items in a List&lt;T&gt; raises no
        /// notification.
        /// </summary>
        public List<ConceptoSalarialCuentaContableDto> Conceptos
        {
            get
            {
                return conceptos;
            }
            set
            {
                if (value != conceptos)
                {
                    conceptos = value;
                    NotifyOfPropertyChange(() => Conceptos);
                }
            }
        }

        /// <summary>
        /// Setting Mask always notifies, even for an equal value; it is also written by the Cuenta
        /// setter.
        /// </summary>
        public string Mask
        {
            get
            {
                return mask;
            }
            set
            {
                mask = value;
                NotifyOfPropertyChange(() => Mask);
            }
        }

        /// <summary>
        /// Reports changes when the base reports any, or when any linked concept reports
        /// HasChangesWithAggregates; a null Conceptos counts as no changes in the concepts.
        /// </summary>
        public override bool AggregatesHasChanges => base.AggregatesHasChanges || (Conceptos != null && Conceptos.Any(x => x.HasChangesWithAggregates));
    }
}
