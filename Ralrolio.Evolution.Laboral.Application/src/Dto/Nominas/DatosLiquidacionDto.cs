/*
 * Holds the inputs of one liquidation, meaning company, centre, worker, record, accrual period, a
 * compensation date range and an optional surcharge, together with the LiquidacionDto items it
 * owns, for binding through Caliburn.Micro. Most setters compare with the stored value and raise a
 * property-change notification only on a real change, so assigning the same value again is silent.
 * Changes to the owned collection go to the base class's NotifyCollectionChanged handler, and
 * AggregatesHasChanges reports pending changes inside those children.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Collections.ObjectModel;
using System.Linq;

using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    [MapFrom(typeof(DatosLiquidacion))]
    public class DatosLiquidacionDto : BaseDto
    {
        private EmpresaListDto empresa;
        private CentroListDto centro;
        private TrabajadorListDto trabajador;
        private DateTime periodoDevengo;
        private DateTime fechaCompensacionDesde;
        private DateTime fechaCompensacionHasta;
        public decimal? recargo;

	    private bool isSelected;

        public ObservableCollection<LiquidacionDto> Liquidaciones { get; set; }

        /// <summary>
        /// Creating and subscribing here means Liquidaciones is never null after construction; a
        /// collection assigned later through the public setter does not get this subscription.
        /// </summary>
        public DatosLiquidacionDto()
        {
            this.Liquidaciones = new ObservableCollection<LiquidacionDto>();
            this.Liquidaciones.CollectionChanged += this.NotifyCollectionChanged;
        }

        [IsRequired]
        public EmpresaListDto Empresa
        {
            get { return empresa; }
            set
            {
                // Uses the != operator, so unless the DTO type overloads it, assigning a different
                // instance with equal content still counts as a change and notifies.
                if (value != empresa)
                {
                    empresa = value;
                    NotifyOfPropertyChange(() => Empresa);
                }
            }
        }

        [IsRequired]
        public CentroListDto Centro
        {
            get { return centro; }
            set
            {
                if (value != centro)
                {
                    centro = value;
                    NotifyOfPropertyChange(() => Centro);
                }
            }
        }

        [IsRequired]
        public TrabajadorListDto Trabajador
        {
            get { return trabajador; }
            set
            {
                if (value != trabajador)
                {
                    trabajador = value;
                    NotifyOfPropertyChange(() => Trabajador);
                }
            }
        }

        /// <summary>
        /// Unlike its neighbours, Ficha is an auto-property: assigning it raises no property-change
        /// notification and it carries no IsRequired mark.
        /// </summary>
        public FichaListDto Ficha { get; set; }

        [IsRequired]
        public DateTime PeriodoDevengo
        {
            get { return periodoDevengo; }
            set
            {
                if (value != periodoDevengo)
                {
                    periodoDevengo = value;
                    NotifyOfPropertyChange(() => PeriodoDevengo);
                }
            }
        }

        /// <summary>
        /// Nothing here checks that FechaCompensacionDesde falls before FechaCompensacionHasta;
        /// each date is set and notified on its own.
        /// </summary>
        [IsRequired]
        public DateTime FechaCompensacionDesde
        {
            get { return fechaCompensacionDesde; }
            set
            {
                if (value != fechaCompensacionDesde)
                {
                    fechaCompensacionDesde = value;
                    NotifyOfPropertyChange(() => FechaCompensacionDesde);
                }
            }
        }

        [IsRequired]
        public DateTime FechaCompensacionHasta
        {
            get { return fechaCompensacionHasta; }
            set
            {
                if (value != fechaCompensacionHasta)
                {
                    fechaCompensacionHasta = value;
                    NotifyOfPropertyChange(() => FechaCompensacionHasta);
                }
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    NotifyOfPropertyChange(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// True as soon as any child reports HasChangesWithAggregates, and false for an empty
        /// collection; this object's own fields play no part.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get { return this.Liquidaciones.Any(x => x.HasChangesWithAggregates); }
        }

        /// <summary>
        /// Only an item that is not new gets the translated EliminarParaNuevasCondicionesCalculo
        /// label; a new item yields an empty string.
        /// </summary>
        public string TextoEliminar
        {
            get
            {
                if (!this.IsNew)
                    return ResourceProviderFactory.TranslateLabel("EliminarParaNuevasCondicionesCalculo");
                return string.Empty;
            }
        }

        public decimal? Recargo
        {
            get { return recargo; }
            set
            {
                // Comparison is lifted on decimal?, so null to 0 or 0 to null counts as a change
                // and notifies, while null to null does not.
                if (recargo != value)
                {
                    recargo = value;
                    NotifyOfPropertyChange(() => Recargo);
                }
            }
        }

        /// <summary>
        /// The period uses the current culture's year-month pattern "Y". With a worker whose name
        /// parts are N, A and S, the text is "Liquidacion: " + period + "-N A S"; with no worker it
        /// ends right after the hyphen.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Liquidacion: {0}-{1}", PeriodoDevengo.ToString("Y"), Trabajador != null ? string.Format("{0} {1} {2}", Trabajador.Nombre.Safe(), Trabajador.Apellido, Trabajador.SegundoApellido) : string.Empty);
        }
    }
}
