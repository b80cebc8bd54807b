/*
 * Represents one bonus entry, mapped from the Bonus entity, and raises property-change
 * notifications for binding. Each notifying setter compares the new value with the stored one and
 * notifies only when they differ, so assigning the same value is silent. Setting PeriodoDevengo
 * also sets FechaControl from EndOfMonth(), which makes the order of assignment matter. The
 * constructor starts Numero at 1 and creates Atrasos with its CollectionChanged event wired to
 * NotifyCollectionChanged from BaseDto. Ficha and Concepto are plain fields without notification.
 */
using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    [MapFrom(typeof(Bonus))]
    public class BonusDto : BaseDto
    {
        /// <summary>
        /// Writes the field numero directly rather than the property, so building an instance
        /// raises no change event for Numero.
        /// </summary>
        public BonusDto()
        {
            numero = 1;
            Atrasos = new ObservableCollection<AtrasoDto>();
            // Only this initial collection is subscribed. The Atrasos setter attaches no handler
            // to a collection assigned later.
            Atrasos.CollectionChanged += NotifyCollectionChanged;
        }

        #region Properties
        private decimal importe;
        public decimal Importe
        {
            get { return importe; }
            set
            {
                if (value != importe)
                {
                    importe = value;
                    NotifyOfPropertyChange(() => Importe);
                }
            }
        }

        /// <summary>
        /// Marked IsRequired. A change also overwrites FechaControl, so a custom FechaControl must
        /// be assigned after this property, or it is replaced.
        /// </summary>
        private DateTime periodoDevengo;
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
                    // Goes through the FechaControl property so that its own change notification
                    // fires too. It only runs when PeriodoDevengo actually changed.
                    FechaControl = periodoDevengo.EndOfMonth();
                }
            }
        }

        /// <summary>
        /// Also written by the PeriodoDevengo setter. Assigning the same PeriodoDevengo again
        /// leaves a hand-set FechaControl untouched, because that setter exits when nothing
        /// changed.
        /// </summary>
        private DateTime fechaControl;
        [IsRequired]
        public DateTime FechaControl
        {
            get { return fechaControl; }
            set
            {
                if (fechaControl != value)
                {
                    fechaControl = value;
                    NotifyOfPropertyChange(() => FechaControl);
                }
            }
        }

        /// <summary>
        /// Defaults to 1 from the constructor rather than the int default of 0.
        /// </summary>
        private int numero;
        public int Numero
        {
            get { return numero; }
            set
            {
                if (value != numero)
                {
                    numero = value;
                    NotifyOfPropertyChange(() => Numero);
                }
            }
        }

        private DateTime fechaCompensacionDesde;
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


        private DateTime fechaCompensacionHasta;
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

        private ModoGeneracionBonus modoGeneracion;
        public ModoGeneracionBonus ModoGeneracion
        {
            get { return modoGeneracion; }
            set
            {
                if (value != modoGeneracion)
                {
                    modoGeneracion = value;
                    NotifyOfPropertyChange(() => ModoGeneracion);
                }
            }
        }

        private MotivoAtrasoEnum motivo;
        [IsRequired]
        public MotivoAtrasoEnum Motivo
        {
            get { return motivo; }
            set
            {
                if (value != motivo)
                {
                    motivo = value;
                    NotifyOfPropertyChange(() => Motivo);
                }
            }
        }

        /// <summary>
        /// Replacing the collection notifies Atrasos itself, but the new collection's
        /// CollectionChanged is not wired to NotifyCollectionChanged.
        /// </summary>
        private ObservableCollection<AtrasoDto> atrasos;
        public ObservableCollection<AtrasoDto> Atrasos
        {
            get { return atrasos; }
            set
            {
                if (value != atrasos)
                {
                    atrasos = value;
                    NotifyOfPropertyChange(() => Atrasos);
                }
            }
        }

        /// <summary>
        /// Plain property with no notification, unlike Empresa, Centro and Trabajador.
        /// </summary>
        private FichaListDto ficha;
        public FichaListDto Ficha
        {
            get { return ficha; }
            set { ficha = value; }
        }

        /// <summary>
        /// Compared with the != operator of EmpresaListDto. Unless that type overloads it, this is
        /// reference equality, so an equal but distinct instance still raises a notification.
        /// </summary>
        private EmpresaListDto empresa;
        [IsRequired]
        public EmpresaListDto Empresa
        {
            get { return empresa; }
            set
            {
                if (value != empresa)
                {
                    empresa = value;
                    NotifyOfPropertyChange(() => Empresa);
                }
            }
        }

        private CentroListDto centro;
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

        private TrabajadorListDto trabajador;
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

        private bool isSelected;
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
        /// Plain property with no change notification.
        /// </summary>
        private ConceptoSalarialDto concepto;
        public ConceptoSalarialDto Concepto
        {
            get { return concepto; }
            set { concepto = value; }
        }
        
        /// <summary>
        /// Returns the translated label only for an entry that is not new according to
        /// BaseDto.IsNew, and an empty string otherwise. No notification is raised for it when
        /// IsNew changes.
        /// </summary>
        public string TextoEliminar
        {
            get
            {
                if (!IsNew)
                    return ResourceProviderFactory.TranslateLabel("EliminarParaNuevasCondicionesCalculo");
                return string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Lets callers assign the inherited Id through a method call.
        /// </summary>
        public void SetId(int id)
        {
            Id = id;
        }
    }
}
