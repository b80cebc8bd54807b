/*
 * Bindable object mapped from the ContratoCentro entity. It joins a master contract with an
 * observable list of clause objects. The constructor creates the list and forwards its add and
 * remove events to the base class's NotifyCollectionChanged. Validation reaches the child clauses
 * because ToValidate adds each of them to the base list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(ContratoCentro))]
    public class ContratoCentroDto : BaseDto
    {
        ContratoDto contratoMaestro;

        public ContratoCentroDto()
        {
            ClausulasAsociadas = new ObservableCollection<ClausulaContratoCentroDto>();
            // The handler is attached only to the list created here; a list assigned later through
            // the setter is not subscribed by this class.
            ClausulasAsociadas.CollectionChanged += NotifyCollectionChanged;
        }

        [ExplicitExpansion]
        [Required(ErrorMessage = "Debe seleccionar un contrato maestro")]
        public ContratoDto ContratoMaestro
        {
            set
            {
                // A null value is skipped, so an assigned contract cannot be reset to null through
                // this setter.
                if (value != contratoMaestro && value != null)
                {
                    contratoMaestro = value;
                    NotifyOfPropertyChange(() => ContratoMaestro);
                }
            }
            get { return contratoMaestro; }
        }

        private ObservableCollection<ClausulaContratoCentroDto> clausulasAsociadas;
        public ObservableCollection<ClausulaContratoCentroDto> ClausulasAsociadas 
        { 
            get
            {
                return clausulasAsociadas;
            }

            set
            {
                // Assigning the same list instance again raises no notification.
                if (value != clausulasAsociadas)
                {
                    clausulasAsociadas = value;
                    NotifyOfPropertyChange(() => ClausulasAsociadas);
                }
            }
        }

        public override string ToString()
        {
            if (ContratoMaestro != null)
                return String.Format(CultureInfo.CurrentCulture, ContratoMaestro.ToString());
            else return string.Empty;
        }

        /// <summary>
        /// Validation covers the contract and its clauses. With three clauses, one of them null,
        /// two entries are added on top of what the base returns. A null list adds nothing.
        /// </summary>
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                // Items are appended to the list the base property returns, not to a copy made
                // here.
                IList<BaseDtoWithTypeId<int>> result = base.ToValidate;
                if (ClausulasAsociadas != null)
                {
                    foreach (var item in ClausulasAsociadas)
                    {
                        if (item != null) result.Add(item);
                    }
                }

                return result;
            }
        }
    }
}
