/*
 * Holds a worker's salary data for editing and tracks changes to it: nullable decimal amounts plus
 * an observable collection of per-concept child DTOs. Each amount setter ignores an equal value
 * and otherwise stores it and raises a property-change notification. The collection setter moves
 * the CollectionChanged handler from the old collection to the new one. HayCambios combines this
 * DTO's flags with each child's and passes the result to SetHasChanges. ToValidate appends every
 * child to the base list so they are validated together.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales
{
    [MapFrom(typeof(DatosConceptosSalarialesTrabajador))]
    public class DatosConceptosSalarialesTrabajadorDto : BaseDto
    {
        /// <summary>
        /// Starts as an empty collection from the constructor; the setter can replace it with
        /// another collection or with null, moving the change handler along.
        /// </summary>
        private ObservableCollection<ConceptoSalarialTrabajadorDto> conceptosSalarialesTrabajador;
        /// <summary>
        /// Null means no value; setters compare with lifted ==, where two nulls are equal but null
        /// and 0 are not, so clearing 0 to null still notifies.
        /// </summary>
        private decimal? porcentajeReduccionSalarios;
        private decimal? salarioBrutoMensualEstimado;
        private decimal? salarioBrutoAnualEstimado;
        private decimal? horaExtraNormalTipo1;
        private decimal? horaExtraNormalTipo2;
        private decimal? horaExtraEstructuralTipo1;
        private decimal? horaExtraEstructuralTipo2;
        private decimal? valorHoraNocturna;
        private decimal? valorHoraFestiva;
        private decimal? valorHoraFestivaNocturna;
        private decimal? valorDiaSancion;
        private decimal? valorDiaAbsentismo;
        private decimal? valorDiaHuelga;
        private decimal? baseFijaContingenciasComunes;
        private decimal? baseFijaContingenciasProfesionales;

        public DatosConceptosSalarialesTrabajadorDto()
        {
            // Created here so the members that enumerate the collection have one on a new
            // instance.
            conceptosSalarialesTrabajador = new ObservableCollection<ConceptoSalarialTrabajadorDto>();
            // This handler is attached here to the collection created here; a collection assigned
            // later through the setter gets it from the setter.
            ConceptosSalarialesTrabajador.CollectionChanged += NotifyCollectionChanged;
        }

        /// <summary>
        /// Función para saber si los aggregados han sido modificados o si la entidad a editar ha sido modificada 
        /// </summary>
        public bool HayCambios()
        {
            // The DTO's own flag and the aggregate check are read first; the per-item loop runs
            // only when both are false.
            var hayCambios = HasChanges || AggregatesHasChanges;
            if (!hayCambios)
            {
                foreach (var item in conceptosSalarialesTrabajador)
                {
                    // Once one item reports a change, this guard stops further checks, though the
                    // loop still walks the remaining items.
                    if (!hayCambios)
                    {
                        // Null entries count as unchanged. For example, with three items where
                        // only the second has HasChanges true, the flag becomes true at the second
                        // item and the third is not examined.
                        hayCambios = item != null && (item.AggregatesHasChanges || item.HasChanges);
                    }
                }
            }
            // The combined result is passed on whether true or false, so calling this can also
            // reset the flag to false.
            base.SetHasChanges(hayCambios);
            return hayCambios;
        }

        public decimal? PorcentajeReduccionSalarios
        {
            get
            {
                // Yields the field as it is: null stays null and 12.5 stays 12.5.
                return porcentajeReduccionSalarios.HasValue
                    ? porcentajeReduccionSalarios.Value
                    : (decimal?)null;
            }
            set
            {
                // Assigning the current value returns here, so no notification is raised for it.
                if (porcentajeReduccionSalarios == value)
                    return;
                porcentajeReduccionSalarios = value;
                NotifyOfPropertyChange(() => PorcentajeReduccionSalarios);
            }
        }

        public decimal? SalarioBrutoMensualEstimado
        {
            get { return salarioBrutoMensualEstimado; }
            set
            {
                // Same pattern as the other amount setters: store and notify only on a real
                // change.
                if (salarioBrutoMensualEstimado == value)
                    return;
                salarioBrutoMensualEstimado = value;
                NotifyOfPropertyChange(() => SalarioBrutoMensualEstimado);
            }
        }

        public decimal? SalarioBrutoAnualEstimado
        {
            // Stored independently of the monthly amount; neither value is calculated from the
            // other in this class.
            get { return salarioBrutoAnualEstimado; }
            set
            {
                if (salarioBrutoAnualEstimado == value)
                    return;
                salarioBrutoAnualEstimado = value;
                NotifyOfPropertyChange(() => SalarioBrutoAnualEstimado);
            }
        }

        public ObservableCollection<ConceptoSalarialTrabajadorDto> ConceptosSalarialesTrabajador
        {
            get { return conceptosSalarialesTrabajador; }
            set
            {
                // Unhooking first stops a discarded collection from still reaching this DTO's
                // handler.
                if (conceptosSalarialesTrabajador != null)
                    conceptosSalarialesTrabajador.CollectionChanged -= NotifyCollectionChanged;
                conceptosSalarialesTrabajador = value;
                if (conceptosSalarialesTrabajador != null)
                    conceptosSalarialesTrabajador.CollectionChanged += NotifyCollectionChanged;
                // Raised on every assignment, including assigning the same instance, which is
                // unhooked and hooked again so it keeps a single subscription.
                NotifyOfPropertyChange(() => ConceptosSalarialesTrabajador);
            }
        }

        /// <summary>
        /// The overtime amounts (normal and structural, types 1 and 2) are independent values with
        /// no derivation between them here.
        /// </summary>
        public decimal? HoraExtraNormalTipo1
        {
            get { return horaExtraNormalTipo1; }
            set
            {
                if (horaExtraNormalTipo1 == value)
                    return;
                horaExtraNormalTipo1 = value;
                NotifyOfPropertyChange(() => HoraExtraNormalTipo1);
            }
        }

        public decimal? HoraExtraNormalTipo2
        {
            get { return horaExtraNormalTipo2; }
            set
            {
                if (horaExtraNormalTipo2 == value)
                    return;
                horaExtraNormalTipo2 = value;
                NotifyOfPropertyChange(() => HoraExtraNormalTipo2);
            }
        }

        public decimal? HoraExtraEstructuralTipo1
        {
            get
            {
                return horaExtraEstructuralTipo1;
            }
            set
            {
                if (horaExtraEstructuralTipo1 == value)
                    return;
                horaExtraEstructuralTipo1 = value;
                NotifyOfPropertyChange(() => HoraExtraEstructuralTipo1);
            }
        }

        public decimal? HoraExtraEstructuralTipo2
        {
            get
            {
                return horaExtraEstructuralTipo2;
            }
            set
            {
                if (horaExtraEstructuralTipo2 == value)
                    return;
                horaExtraEstructuralTipo2 = value;
                NotifyOfPropertyChange(() => HoraExtraEstructuralTipo2);
            }
        }

        /// <summary>
        /// The hour amounts for night, holiday and holiday-night work are stored as given, with no
        /// check on sign or range.
        /// </summary>
        public decimal? ValorHoraNocturna
        {
            get { return valorHoraNocturna; }
            set
            {
                if (valorHoraNocturna == value)
                    return;
                valorHoraNocturna = value;
                NotifyOfPropertyChange(() => ValorHoraNocturna);
            }
        }

        public decimal? ValorHoraFestiva
        {
            get { return valorHoraFestiva; }
            set
            {
                if (valorHoraFestiva == value)
                    return;
                valorHoraFestiva = value;
                NotifyOfPropertyChange(() => ValorHoraFestiva);
            }
        }

        public decimal? ValorHoraFestivaNocturna
        {
            get { return valorHoraFestivaNocturna; }
            set
            {
                if (valorHoraFestivaNocturna == value)
                    return;
                valorHoraFestivaNocturna = value;
                NotifyOfPropertyChange(() => ValorHoraFestivaNocturna);
            }
        }

        /// <summary>
        /// The per-day amounts for sanction, absenteeism and strike follow the same
        /// store-and-notify rule.
        /// </summary>
        public decimal? ValorDiaSancion
        {
            get { return valorDiaSancion; }
            set
            {
                if (valorDiaSancion == value)
                    return;
                valorDiaSancion = value;
                NotifyOfPropertyChange(() => ValorDiaSancion);
            }
        }

        public decimal? ValorDiaAbsentismo
        {
            get { return valorDiaAbsentismo; }
            set
            {
                if (valorDiaAbsentismo == value)
                    return;
                valorDiaAbsentismo = value;
                NotifyOfPropertyChange(() => ValorDiaAbsentismo);
            }
        }

        public decimal? ValorDiaHuelga
        {
            get { return valorDiaHuelga; }
            set
            {
                if (valorDiaHuelga == value)
                    return;
                valorDiaHuelga = value;
                NotifyOfPropertyChange(() => ValorDiaHuelga);
            }
        }

        public decimal? BaseFijaContingenciasComunes
        {
            // Returns the field unchanged, null included.
            get { return baseFijaContingenciasComunes.HasValue ? baseFijaContingenciasComunes.Value : (decimal?)null; }
            set
            {
                if (baseFijaContingenciasComunes == value)
                    return;
                baseFijaContingenciasComunes = value;
                NotifyOfPropertyChange(() => BaseFijaContingenciasComunes);

                //Se actualizan las bases fijas profesionales solo si estan a null
                var baseFijacontingenciasProfesionalesVariable = BaseFijaContingenciasProfesionales;
                // Copies into the professional base only while it is still empty. Example: with it
                // null, setting this to 1500 stores 1500 in both, each with its own notification;
                // a later 1600 here leaves the professional base at 1500. Setting null while it is
                // null is a no-op.
                if (!baseFijacontingenciasProfesionalesVariable.HasValue)
                    BaseFijaContingenciasProfesionales = value;
            }
        }

        public decimal? BaseFijaContingenciasProfesionales
        {
            // Returns the field unchanged, null included.
            get { return baseFijaContingenciasProfesionales.HasValue ? baseFijaContingenciasProfesionales.Value : (decimal?)null; }
            set
            {
                // Once set, whether directly or by the common base setter, this value is no longer
                // overwritten by later changes to the common base.
                if (baseFijaContingenciasProfesionales == value)
                    return;
                baseFijaContingenciasProfesionales = value;
                NotifyOfPropertyChange(() => BaseFijaContingenciasProfesionales);
            }
        }

        public override bool AggregatesHasChanges
        {
            // Asks each child for HasChangesWithAggregates, a different check from the
            // AggregatesHasChanges or HasChanges pair that HayCambios reads per item; an empty
            // collection gives false.
            get { return ConceptosSalarialesTrabajador.Any(x => x.HasChangesWithAggregates); }
        }

        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                // Children are appended to the list returned by the base; with a null or empty
                // collection that list comes back without additions.
                var val = base.ToValidate;
                if (ConceptosSalarialesTrabajador != null)
                {
                    foreach (var item in ConceptosSalarialesTrabajador)
                    {
                        // Each item is added as it is, so a null entry in the collection is added
                        // too.
                        val.Add(item);
                    }
                }
                return val;
            }
        }
    }
}
