/*
 * Holds a worker's calculation indicators: contract type, unemployment contribution, training and
 * tutoring hours, tutoring cost, the self-employed child option and a collection of calculation
 * conditions. The constructor creates the condition collection and attaches
 * NotifyCollectionChanged to it, and AggregatesHasChanges reports when any condition has changes.
 * LabelParticularidades counts the conditions in effect and builds a translated label with that
 * count. It has no backing field and is not re-announced automatically, so callers refresh it
 * through NotificarLabelParticularidades.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Factories;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros
{
    [MapFrom(typeof(IndicadoresCalculo))]
    public class IndicadoresCalculoDto : BaseDto
    {
        public IndicadoresCalculoDto()
        {
            CondicionesCalculoTrabajador = new ObservableCollection<CondicionCalculoTrabajadorDto>();
            // The handler is attached only to this initial collection, and assigning a new
            // collection through the public setter does not attach it.
            CondicionesCalculoTrabajador.CollectionChanged += NotifyCollectionChanged;
        }

        private TipoContratoIndicadoresCalculo? tipoContrato;
        public TipoContratoIndicadoresCalculo? TipoContrato
        {
            get
            {
                return tipoContrato;
            }
            set
            {
                // Each setter in this class returns early on an unchanged value, so no
                // notification is raised.
                if (value == tipoContrato) return;
                tipoContrato = value;
                NotifyOfPropertyChange(() => TipoContrato);
            }
        }

        private bool cotizaDesempleo;
        public bool CotizaDesempleo
        {
            get
            {
                return cotizaDesempleo;
            }
            set
            {
                if (value == cotizaDesempleo) return;
                cotizaDesempleo = value;
                NotifyOfPropertyChange(() => CotizaDesempleo);
            }
        }

        private bool contratoFormativoEscuelaTallerCasaOficioTalleresEmpleo;
        public bool ContratoFormativoEscuelaTallerCasaOficioTalleresEmpleo
        {
            get
            {
                return contratoFormativoEscuelaTallerCasaOficioTalleresEmpleo;
            }
            set
            {
                if (value == contratoFormativoEscuelaTallerCasaOficioTalleresEmpleo) return;
                contratoFormativoEscuelaTallerCasaOficioTalleresEmpleo = value;
                NotifyOfPropertyChange(() => ContratoFormativoEscuelaTallerCasaOficioTalleresEmpleo);
            }
        }


        private decimal horasFormacionPresencial;
        public decimal HorasFormacionPresencial
        {
            get
            {
                return horasFormacionPresencial;
            }
            set
            {
                if (value == horasFormacionPresencial) return;
                horasFormacionPresencial = value;
                NotifyOfPropertyChange(() => HorasFormacionPresencial);
            }
        }

        private decimal horasFormacionDistancia;
        public decimal HorasFormacionDistancia
        {
            get
            {
                return horasFormacionDistancia;
            }
            set
            {
                if (value == horasFormacionDistancia) return;
                horasFormacionDistancia = value;
                NotifyOfPropertyChange(() => HorasFormacionDistancia);
            }
        }


        /// <summary>
        /// Null means no value has been chosen, which is distinct from any member of
        /// HijoTrabajadorAutonomo.
        /// </summary>
        private HijoTrabajadorAutonomo? hijoTrabajadorAutonomo;
        public HijoTrabajadorAutonomo? HijoTrabajadorAutonomo
        {
            get
            {
                return hijoTrabajadorAutonomo;
            }
            set
            {
                if (value == hijoTrabajadorAutonomo) return;
                hijoTrabajadorAutonomo = value;
                NotifyOfPropertyChange(() => HijoTrabajadorAutonomo);
            }
        }

        public ObservableCollection<CondicionCalculoTrabajadorDto> CondicionesCalculoTrabajador { get; set; }


        private decimal numeroHorasTutoria;
        /// <summary>
        /// The 0 to 40 range is checked by validation only, and the setter itself accepts any
        /// value.
        /// </summary>
        [Range(0,40)]
        public decimal NumeroHorasTutoria
        {
            get
            {
                return numeroHorasTutoria;
            }
            set
            {
                if (value == numeroHorasTutoria) return;
                numeroHorasTutoria = value;
                NotifyOfPropertyChange(() => NumeroHorasTutoria);
            }
        }

        private decimal costeHorasTutoria;
        /// <summary>
        /// Likewise limited to 0 to 9999 only when validated.
        /// </summary>
        [Range(0, 9999)]
        public decimal CosteHorasTutoria
        {
            get
            {
                return costeHorasTutoria;
            }
            set
            {
                if (value == costeHorasTutoria) return;
                costeHorasTutoria = value;
                NotifyOfPropertyChange(() => CosteHorasTutoria);
            }
        }



        public override bool AggregatesHasChanges
        {
            get
            {
                // This object's own HasChanges is not included here. DatosParametrosDto checks it
                // separately.
                return CondicionesCalculoTrabajador.Any(x => x.HasChangesWithAggregates);
            }
        }

        public string LabelParticularidades
        {
            get
            {
                // A condition counts when IsApplied is true, or when it applies in the centre and
                // IsApplied is not explicitly false. For example, centre true with IsApplied null
                // counts, centre true with IsApplied false does not, and centre false with
                // IsApplied true counts. A null collection gives 0.
                var particularidades = (CondicionesCalculoTrabajador == null ? 0 :
                            CondicionesCalculoTrabajador.Count(x =>
                            (x.IsAppliedInCentro && !(x.IsApplied.HasValue && !x.IsApplied.Value)) || (x.IsApplied.HasValue && x.IsApplied.Value)));

                var particularidadesCountString = particularidades.ToString();

                // With 3 conditions counted, the label is the translated text followed directly,
                // with no space, by "(Nº indicadores seleccionados : 3)".
                string labelParticularidades = ResourceProviderFactory.TranslateLabel("ParticularidadesTrabajadorIndicadoresDeCalculoCotizacionYExclusion")
                                               + "(Nº indicadores seleccionados : "
                                               + particularidadesCountString + ")";
                return labelParticularidades;
            }
        }

        /// <summary>
        /// Call this after changing the conditions or their applied flags, since a binding only
        /// re-reads the computed label when it is notified.
        /// </summary>
        public void NotificarLabelParticularidades() 
        {
           NotifyOfPropertyChange(() => LabelParticularidades);
        }
    }
}
