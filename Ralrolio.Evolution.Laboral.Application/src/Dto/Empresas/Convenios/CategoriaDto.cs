/*
 * Represents a collective-agreement category as a bindable DTO: year and code, descriptions,
 * contract and job post, trial, holiday and working-time limits, hourly and daily rates, seniority
 * data, pagas extra, salary concepts and validity dates. Most setters store a value only when it
 * differs from the current one and then call NotifyOfPropertyChange, while a few plain properties
 * just assign. The constructor creates the two child collections. AggregatesHasChanges and
 * ToValidate walk those collections together with DatosAntiguedad, so the children's change state
 * and validation entries are gathered through this object.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using System.Collections.Generic;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    [MapFrom(typeof(Categoria))]
    public class CategoriaDto : BaseDto
    {
        private int codigo;
        private string descripcion;
        private string descripcionAbreviada;
        private int? grupoTarifa;
        private ContratoDto contrato;
        private int? diasPeriodoPrueba;
        private int? diasVacaciones;
        private decimal? horasTrabajo;
        private int? diasTrabajo;
        private string anotaciones;
        private PeriodoCambioAntiguedad? periodoCambioAntiguedad;
        private bool? aplicarDeFormaAutomatica;
        private ObservableCollection<PagaExtraCategoriaDto> pagasExtra;
        private decimal? valorHoraExtraNormalTipo1;
        private decimal? valorHoraExtraNormalTipo2;
        private decimal? valorHoraExtraEstructuralTipo1;
        private decimal? valorHoraExtraEstructuralTipo2;
        private decimal? valorHoraNocturna;
        private decimal? valorDiaSancion;
        private decimal? valorDiaAbsentismo;
        private decimal? valorDiaHuelga;
        private int anyo;
        private DatosAntiguedadDto datosAntiguedad;
        private PuestoTrabajoDto puestoTrabajo;
        private int? codigoWebExterno;
        private ObservableCollection<ConceptoSalarialCategoriaDto> conceptosSalariales;
        private ClaveCalculoConceptoSalarial? claveCalculoVacaciones;
        private decimal? importeFijoVacaciones;

        /// <summary>
        /// Both collections start empty rather than null, and NotifyCollectionChanged is attached
        /// to the CollectionChanged event of these two instances, so adding or removing a paga
        /// extra or a concepto reaches that handler.
        /// </summary>
        public CategoriaDto()
        {
            PagasExtra = new ObservableCollection<PagaExtraCategoriaDto>();
            PagasExtra.CollectionChanged += NotifyCollectionChanged;
            ConceptosSalariales = new ObservableCollection<ConceptoSalarialCategoriaDto>();
            ConceptosSalariales.CollectionChanged += NotifyCollectionChanged;
        }

        /// <summary>
        /// Plain pass-through: assignment stores the value with no equality guard and no
        /// NotifyOfPropertyChange call; ConceptosSalariales, ClaveCalculoVacaciones and
        /// ImporteFijoVacaciones below behave the same way.
        /// </summary>
        public int? CodigoWebExterno
        {
            get => codigoWebExterno;
            set => codigoWebExterno = value;
        }

        [IsRequired]
        public int Anyo
        {
            get { return anyo; }
            set
            {
                if (value == anyo) return;
                anyo = value;
                NotifyOfPropertyChange(() => Anyo);
            }
        }

        /// <summary>
        /// The DataAnnotations Range check fails for the default 0 and for 10000 or more, so a new
        /// category needs a code from 1 to 9999 before it validates.
        /// </summary>
        [Range(1, 9999)]
        [IsRequired]
        public int Codigo
        {
            get { return codigo; }
            set
            {
                if (value == codigo) return;
                codigo = value;
                NotifyOfPropertyChange(() => Codigo);
            }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                if (value == descripcion) return;
                descripcion = value;
                NotifyOfPropertyChange(() => Descripcion);
            }
        }

        public string DescripcionAbreviada
        {
            get { return descripcionAbreviada; }
            set
            {
                if (value == descripcionAbreviada) return;
                descripcionAbreviada = value;
                NotifyOfPropertyChange(() => DescripcionAbreviada);
            }
        }

        public int? GrupoTarifa
        {
            get { return grupoTarifa; }
            set
            {
                if (Equals(value, grupoTarifa)) return;
                grupoTarifa = value;
                NotifyOfPropertyChange(() => GrupoTarifa);
            }
        }

        public ContratoDto Contrato
        {
            get { return contrato; }
            set
            {
                if (Equals(value, contrato)) return;
                contrato = value;
                NotifyOfPropertyChange(() => Contrato);
            }
        }

        /// <summary>
        /// Range validation counts null as valid, so leaving this empty passes while -1 or 1000
        /// fails; DiasVacaciones, HorasTrabajo and DiasTrabajo below follow the same rule with
        /// their own bounds.
        /// </summary>
        [Range(0, 999)]
        public int? DiasPeriodoPrueba
        {
            get { return diasPeriodoPrueba; }
            set
            {
                if (value == diasPeriodoPrueba) return;
                diasPeriodoPrueba = value;
                NotifyOfPropertyChange(() => DiasPeriodoPrueba);
            }
        }

        [Range(0, 99)]
        public int? DiasVacaciones
        {
            get { return diasVacaciones; }
            set
            {
                if (value == diasVacaciones) return;
                diasVacaciones = value;
                NotifyOfPropertyChange(() => DiasVacaciones);
            }
        }

        [Range(1, 24)]
        public decimal? HorasTrabajo
        {
            get { return horasTrabajo.ValueOrNull(); }
            set
            {
                // The lifted != on decimal? treats null against null as equal and null against any
                // number as different, so clearing a set value notifies but clearing an already
                // empty one does not.
                if (value != horasTrabajo)
                {
                    horasTrabajo = value;
                    NotifyOfPropertyChange(() => HorasTrabajo);
                }
            }
        }

        [Range(1, 7)]
        public int? DiasTrabajo
        {
            get { return diasTrabajo.ValueOrNull(); }
            set
            {
                if (value != diasTrabajo)
                {
                    diasTrabajo = value;
                    NotifyOfPropertyChange(() => DiasTrabajo);
                }
            }
        }

        public string Anotaciones
        {
            get { return anotaciones; }
            set
            {
                if (value == anotaciones) return;
                anotaciones = value;
                NotifyOfPropertyChange(() => Anotaciones);
            }
        }

        public DatosAntiguedadDto DatosAntiguedad
        {
            get { return datosAntiguedad; }
            set
            {
                // Unlike the Equals-based setters, this uses == on a class type, which compares
                // references unless DatosAntiguedadDto overloads the operator; then a distinct
                // instance with equal contents is still stored and notified. PuestoTrabajo below
                // works the same way with !=.
                if (value == datosAntiguedad) return;
                datosAntiguedad = value;
                NotifyOfPropertyChange(() => DatosAntiguedad);
            }
        }

        public ObservableCollection<PagaExtraCategoriaDto> PagasExtra
        {
            get { return pagasExtra; }
            set
            {
                if (Equals(value, pagasExtra)) return;
                pagasExtra = value;
                NotifyOfPropertyChange(() => PagasExtra);
            }
        }

        public ObservableCollection<ConceptoSalarialCategoriaDto> ConceptosSalariales
        {
            get => conceptosSalariales;
            set => conceptosSalariales = value;
        }

        public decimal? ValorHoraExtraNormalTipo1
        {
            get { return valorHoraExtraNormalTipo1; }
            set
            {
                if (value == valorHoraExtraNormalTipo1) return;
                valorHoraExtraNormalTipo1 = value;
                NotifyOfPropertyChange(() => ValorHoraExtraNormalTipo1);
            }
        }

        public decimal? ValorHoraExtraNormalTipo2
        {
            get { return valorHoraExtraNormalTipo2; }
            set
            {
                if (value == valorHoraExtraNormalTipo2) return;
                valorHoraExtraNormalTipo2 = value;
                NotifyOfPropertyChange(() => ValorHoraExtraNormalTipo2);
            }
        }

        public decimal? ValorHoraExtraEstructuralTipo1
        {
            get { return valorHoraExtraEstructuralTipo1; }
            set
            {
                if (value == valorHoraExtraEstructuralTipo1) return;
                valorHoraExtraEstructuralTipo1 = value;
                NotifyOfPropertyChange(() => ValorHoraExtraEstructuralTipo1);
            }
        }

        public decimal? ValorHoraExtraEstructuralTipo2
        {
            get { return valorHoraExtraEstructuralTipo2; }
            set
            {
                if (value == valorHoraExtraEstructuralTipo2) return;
                valorHoraExtraEstructuralTipo2 = value;
                NotifyOfPropertyChange(() => ValorHoraExtraEstructuralTipo2);
            }
        }

        public decimal? ValorHoraNocturna
        {
            get { return valorHoraNocturna; }
            set
            {
                if (value == valorHoraNocturna) return;
                valorHoraNocturna = value;
                NotifyOfPropertyChange(() => ValorHoraNocturna);
            }
        }

        public decimal? ValorDiaSancion
        {
            get { return valorDiaSancion; }
            set
            {
                if (value == valorDiaSancion) return;
                valorDiaSancion = value;
                NotifyOfPropertyChange(() => ValorDiaSancion);
            }
        }

        public decimal? ValorDiaAbsentismo
        {
            get { return valorDiaAbsentismo; }
            set
            {
                if (value == valorDiaAbsentismo) return;
                valorDiaAbsentismo = value;
                NotifyOfPropertyChange(() => ValorDiaAbsentismo);
            }
        }

        public decimal? ValorDiaHuelga
        {
            get { return valorDiaHuelga; }
            set
            {
                if (value == valorDiaHuelga) return;
                valorDiaHuelga = value;
                NotifyOfPropertyChange(() => ValorDiaHuelga);
            }
        }

        public ClaveCalculoConceptoSalarial? ClaveCalculoVacaciones
        {
            get => claveCalculoVacaciones;
            set => claveCalculoVacaciones = value;
        }

        /// <summary>
        /// The attribute names ClaveCalculoVacaciones as the property it depends on and takes its
        /// message from the DebeIndicarImporteVacaciones resource.
        /// </summary>
        [RequiredIfPropertyNotNull("ClaveCalculoVacaciones", ErrorMessageResourceName = "DebeIndicarImporteVacaciones")]
        public decimal? ImporteFijoVacaciones
        {
            get => importeFijoVacaciones;
            set => importeFijoVacaciones = value;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so each null check guards only its own Any call and a
        /// null DatosAntiguedad just makes its term false. The result is true as soon as one paga
        /// extra, one concepto or the seniority data reports HasChangesWithAggregates; for example,
        /// no pagas extra and one changed concepto gives true.
        /// </summary>
        public override bool AggregatesHasChanges =>
            PagasExtra != null && PagasExtra.Any(x => x.HasChangesWithAggregates) ||
            ConceptosSalariales != null && ConceptosSalariales.Any(x => x.HasChangesWithAggregates) ||
            DatosAntiguedad != null && DatosAntiguedad.HasChangesWithAggregates
            ;

        public PuestoTrabajoDto PuestoTrabajo
        {
            get { return puestoTrabajo; }
            set
            {
                if (value != puestoTrabajo)
                {
                    puestoTrabajo = value;
                    NotifyOfPropertyChange(() => PuestoTrabajo);
                }
            }
        }

        /// <summary>
        /// Builds on the list from base.ToValidate, then appends the seniority lines, every paga
        /// extra and every concepto salarial, in that order; the DatosAntiguedad object itself is
        /// not added, only its Lineas.
        /// </summary>
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                var result = base.ToValidate;
                // ToList copies the items first, so each ForEach runs over a separate List rather
                // than the source collection.
                if (DatosAntiguedad != null)
                    DatosAntiguedad.Lineas.ToList().ForEach(x => result.Add(x));

                // PagasExtra and ConceptosSalariales have no null check here, so they must be
                // non-null, as the constructor leaves them, whenever this getter runs.
                PagasExtra.ToList().ForEach(x => result.Add(x));
                ConceptosSalariales.ToList().ForEach(x => result.Add(x));

                return result;
            }
        }

        /// <summary>
        /// For Codigo 12 and Descripcion "Oficial" this gives "12 - Oficial"; a null Descripcion
        /// formats as an empty string, giving "12 - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }

        /// <summary>
        /// Start of the category's validity, as in the domain category.
        /// </summary>
        private DateTime fechaInicio;

        public DateTime FechaInicio
        {
            get { return fechaInicio; }
            set
            {
                // Boxed DateTime.Equals compares ticks only and ignores Kind, so assigning the
                // same instant with a different Kind is treated as no change and the old Kind
                // stays.
                if (Equals(value, fechaInicio)) return;
                fechaInicio = value;
                NotifyOfPropertyChange(() => FechaInicio);
            }
        }

        /// <summary>
        /// End of the category's validity, as in the domain category.
        /// </summary>
        private DateTime fechaFin;

        public DateTime FechaFin
        {
            get { return fechaFin; }
            set
            {
                if (Equals(value, fechaFin)) return;
                fechaFin = value;
                NotifyOfPropertyChange(() => FechaFin);
            }
        }

        private decimal? valorHoraFestiva;

        public decimal? ValorHoraFestiva
        {
            get { return valorHoraFestiva; }
            set
            {
                // decimal equality ignores scale, so after 1.0 is stored, assigning 1.00 counts as
                // no change and the stored 1.0 keeps its scale; the same holds for every decimal?
                // setter in this class.
                if (Equals(value, valorHoraFestiva)) return;
                valorHoraFestiva = value;
                NotifyOfPropertyChange(() => ValorHoraFestiva);
            }
        }

        private decimal? valorHoraFestivaNocturna;

        public decimal? ValorHoraFestivaNocturna
        {
            get { return valorHoraFestivaNocturna; }
            set
            {
                if (Equals(value, valorHoraFestivaNocturna)) return;
                valorHoraFestivaNocturna = value;
                NotifyOfPropertyChange(() => ValorHoraFestivaNocturna);
            }
        }
    }
}
