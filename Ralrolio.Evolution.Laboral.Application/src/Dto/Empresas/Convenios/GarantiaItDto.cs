/*
 * Holds one guarantee rule of an agreement: a situation type, an amount type, a first-section
 * number and a collection of LineaGarantiaItDto lines. Setting TipoImporte pushes the new value
 * into every non-null line and then raises notifications for the computed visibility flags, which
 * a bound view can use to decide which inputs to show. Both change detection and validation reach
 * into the lines: AggregatesHasChanges asks each line, and ToValidate appends each line to the
 * base list.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Infraestructure.Utils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    [MapFrom(typeof(GarantiaIT))]
    public class GarantiaItDto : BaseDto
    {
        /// <summary>
        /// Null means no amount type is chosen yet; while it is null every visibility flag below is
        /// false.
        /// </summary>
        private TipoImporte? tipoImporte;
        private NumerosItPrimerTramoGarantizado numeroItPrimerTramoGarantizado;
        private TipoSituacionIt tipoGarantiaSituacion;
        private ObservableCollection<LineaGarantiaItDto> lineas;


        /// <summary>
        /// The collection is created and subscribed here, so Lineas is non-null after construction
        /// and its changes reach NotifyCollectionChanged.
        /// </summary>
        public GarantiaItDto()
        {
            Lineas = new ObservableCollection<LineaGarantiaItDto>();
            Lineas.CollectionChanged += NotifyCollectionChanged;
        }

        public TipoSituacionIt TipoGarantiaSituacion
        {
            get { return tipoGarantiaSituacion; }
            set { tipoGarantiaSituacion = value; }
        }

        public TipoImporte? TipoImporte
        {
            get { return tipoImporte; }
            set
            {
                // When the current type is ACuentaPaga and null is assigned, the field is cleared
                // without updating the lines or raising notifications; every other assignment goes
                // through the equality check below.
                if (tipoImporte == Domain.Entities.Empresas.Convenios.TipoImporte.ACuentaPaga && !value.HasValue)
                    tipoImporte = null;
                else
                {
                    if (value == tipoImporte)
                        return;
                    tipoImporte = value;
                    // The lines are updated before any notification fires, so a handler reacting
                    // to TipoImporte already sees the lines holding the new value.
                    UpdateTipoImporteLineas();
                    NotifyOfPropertyChange("TipoImporte");
                    // The visibility flags are computed, so they must be announced by hand on each
                    // type change, or bound views keep their old values.
                    NotifyOfPropertyChange(() => ConceptoPagasGarantiasVisible);
                    NotifyOfPropertyChange(() => PorcentajeVisible);
                    NotifyOfPropertyChange(() => MesVisible);
                    NotifyOfPropertyChange(() => ImporteVisible);
                    NotifyOfPropertyChange(() => FormulaVisible);
                }
            }
        }

        public NumerosItPrimerTramoGarantizado NumeroItPrimerTramoGarantizado
        {
            get { return numeroItPrimerTramoGarantizado; }
            set
            {
                if (value == numeroItPrimerTramoGarantizado)
                    return;
                numeroItPrimerTramoGarantizado = value;
                NotifyOfPropertyChange("NumeroItPrimerTramoGarantizado");
            }
        }

        public ObservableCollection<LineaGarantiaItDto> Lineas
        {
            get { return lineas; }
            set { lineas = value; }
        }

        public bool ConceptoPagasGarantiasVisible
        {
            get
            {
                return TipoImporte.HasValue && TipoImporte.Value == Domain.Entities.Empresas.Convenios.TipoImporte.SegunSalariostrabajador;
            }
        }

        /// <summary>
        /// Each flag is a pure function of TipoImporte; several types can make more than one flag
        /// true, for example ImporteFijoMensual shows both the percentage and the month.
        /// </summary>
        public bool PorcentajeVisible
        {
            get
            {
                return TipoImporte.HasValue && (Domain.Entities.Empresas.Convenios.TipoImporte.SegunSalariostrabajador == TipoImporte || Domain.Entities.Empresas.Convenios.TipoImporte.ImporteFijoMensual == TipoImporte || (Domain.Entities.Empresas.Convenios.TipoImporte)6 == TipoImporte);
            }
        }

        public bool MesVisible
        {
            get
            {
                return TipoImporte.HasValue && Domain.Entities.Empresas.Convenios.TipoImporte.ImporteFijoMensual == TipoImporte;
            }
        }

        public bool ImporteVisible
        {
            get
            {
                return TipoImporte.HasValue && ((Domain.Entities.Empresas.Convenios.TipoImporte)3 == TipoImporte || (Domain.Entities.Empresas.Convenios.TipoImporte)2 == TipoImporte);
            }
        }

        public bool FormulaVisible
        {
            get
            {
                return TipoImporte.HasValue && Domain.Entities.Empresas.Convenios.TipoImporte.Formula == TipoImporte;
            }
        }

        public override bool AggregatesHasChanges
        {
            get
            {
				// A single line reporting HasChangesWithAggregates is enough to mark the guarantee
				// as changed.
				return base.AggregatesHasChanges || Lineas.Any(x => x.HasChangesWithAggregates);
            }
        }

        public override string ToString()
        {
            // No culture is passed, and a null TipoImporte formats as an empty string, giving text
            // such as "X -  - Y".
            return string.Format("{0} - {1} - {2}", TipoGarantiaSituacion, TipoImporte, NumeroItPrimerTramoGarantizado);
        }

        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                var result = base.ToValidate;
				
				// ToList takes a snapshot before iterating; each line is appended after the base
				// entries so that validation covers every line.
				if (Lineas != null)
					Lineas.ToList().ForEach(x => result.Add(x));

                return result;
            }
        }

        /// <summary>
        /// Null entries are skipped, and each line's own setter raises a notification only when its
        /// value actually changes.
        /// </summary>
        private void UpdateTipoImporteLineas()
        {
            if (Lineas != null)
            {
                foreach (var linea in Lineas)
                {
                    if (linea != null)
                    {
                        linea.TipoImporte = TipoImporte;
                    }
                }
            }
        }
    }
}
