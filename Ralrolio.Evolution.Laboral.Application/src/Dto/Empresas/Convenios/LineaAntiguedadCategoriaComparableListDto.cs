/*
 * Data-transfer objects that let a screen compare, category by category, the settings of three
 * sources (ConvenioMaestro, ConvenioCentro and ConvenioNuevo). Each comparable DTO keeps one row
 * object per source, and each row exposes nullable values. Most row setters raise a change
 * notification through NotifyOfPropertyChange from BaseDto, and only when the value actually
 * changes. Two read-only flags are derived from other members: one from the calculation key, one
 * from the presence of a code.
 */
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    /// <summary>
    /// One row of seniority-line settings. It holds the period count and type, a calculation key
    /// with its list of included concepts, an amount, and the category application and change
    /// kinds.
    /// </summary>
    public class LineaAntiguedadCategoriaComparableListDto : BaseDto
    {
        private int? numeroPeriodos;
        private TipoPeriodoAntiguedad? tipoPeriodoAntiguedad;
        private ClaveCalculoConceptoSalarial? claveCalculo;

        public LineaAntiguedadCategoriaComparableListDto()
        {
            // The collection is created before the handler is attached, so every later add or
            // remove on this instance reaches NotifyCollectionChanged.
            ConceptosIncluidos = new ObservableCollection<ConceptoSalarialConvenioDto>();
            ConceptosIncluidos.CollectionChanged += NotifyCollectionChanged;
        }

        public int? NumeroPeriodos
        {
            get { return numeroPeriodos.ValueOrNull(); }
            set
            {
                // This uses lifted nullable comparison. For example, going from null to 3 raises
                // "NumeroPeriodos", while setting null again when it is already null raises
                // nothing.
                if (value != numeroPeriodos)
                {
                    numeroPeriodos = value;
                    NotifyOfPropertyChange("NumeroPeriodos");
                }
            }
        }

        public TipoPeriodoAntiguedad? TipoPeriodoAntiguedad
        {
            get { return tipoPeriodoAntiguedad; }
            set
            {
                if (value != tipoPeriodoAntiguedad)
                {
                    tipoPeriodoAntiguedad = value;
                    NotifyOfPropertyChange("TipoPeriodoAntiguedad");
                }
            }
        }

        public ClaveCalculoConceptoSalarial? ClaveCalculo
        {
            get { return claveCalculo; }
            set
            {
                if (value != claveCalculo)
                {
                    claveCalculo = value;
                    NotifyOfPropertyChange("ClaveCalculo");
                    // ConceptosSalarialesIncluidosEnabled is computed from ClaveCalculo and has no
                    // setter of its own. Its notification must be raised here, or bindings to it
                    // would keep the old value.
                    NotifyOfPropertyChange(() => ConceptosSalarialesIncluidosEnabled);
                }
            }
        }

        public ObservableCollection<ConceptoSalarialConvenioDto> ConceptosIncluidos { get; set; }

        private decimal? importe;
        public decimal? Importe
        {
            get { return importe; }
            set
            {
                if (value != importe)
                {
                    importe = value;
                    NotifyOfPropertyChange("Importe");
                }
            }
        }

        public AplicarCategoria? Aplicar
        {
            get { return aplicar; }
            set
            {
                if (value != aplicar)
                {
                    aplicar = value;
                    NotifyOfPropertyChange("Aplicar");
                }
            }
        }

        public TipoCambioCategoria? TipoCambio
        {
            get { return tipoCambio; }
            set
            {
                if (value != tipoCambio)
                {
                    tipoCambio = value;
                    NotifyOfPropertyChange("TipoCambio");
                }
            }
        }

        private AplicarCategoria? aplicar;
        private TipoCambioCategoria? tipoCambio;

        public bool ConceptosSalarialesIncluidosEnabled
        {
            get
            {
                // The flag is true only for the two percentage-of-included-concepts keys. When
                // ClaveCalculo is null, both lifted comparisons are false, so the result is false.
                return ClaveCalculo == ClaveCalculoConceptoSalarial.PORCENTAJE_CONCEPTOS_INCLUIDOS ||
                       ClaveCalculo == ClaveCalculoConceptoSalarial.PORCENTAJE_CONCEPTOS_SALARIALES_INCLUIDOS;
            }
        }
    }

    /// <summary>
    /// A category row for extra pays, with one PagaExtraCategoriaComparableListDto slot for each of
    /// the three sources. The slots start null until they are assigned.
    /// </summary>
    public class PagaExtraCategoriaComparableDto : CategoriaComparableListDto
    {
        public PagaExtraCategoriaComparableDto(int anyo, int codigo, string descripcion) : base(anyo, codigo, descripcion)
        {
        }

        public PagaExtraCategoriaComparableListDto PagaExtraConvenioMaestro { get; set; }

        public PagaExtraCategoriaComparableListDto PagaExtraConvenioCentro { get; set; }

        public PagaExtraCategoriaComparableListDto PagaExtraConvenioNuevo { get; set; }
    }

    public class PagaExtraCategoriaComparableListDto : BaseDto
    {
        private string codigoPagaExtra;
        private string descripcionPagaExtra;

        /// <summary>
        /// This setter and the one for DescripcionPagaExtra raise no change notification, unlike
        /// the other properties in these rows.
        /// </summary>
        public string CodigoPagaExtra
        {
            get { return codigoPagaExtra; }
            set { codigoPagaExtra = value; }
        }

        public string DescripcionPagaExtra
        {
            get { return descripcionPagaExtra; }
            set { descripcionPagaExtra = value; }
        }

        /// <summary>
        /// The row names an extra pay, so the agreement being made has it.
        /// </summary>
        public bool ExisteEnConvenio
        {
            // A null or empty code gives false, and any non-empty code such as "01" gives true.
            get { return !string.IsNullOrEmpty(CodigoPagaExtra); }
        }

        /// <summary>
        /// The type is written out in full because its namespace is not imported. It is a different
        /// ClaveCalculo type from the ClaveCalculoConceptoSalarial used by the seniority row.
        /// </summary>
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra.ClaveCalculo? claveCalculo;

        public Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra.ClaveCalculo? ClaveCalculo
        {
            get { return claveCalculo; }
            set
            {
                if (value != claveCalculo)
                {
                    claveCalculo = value;
                    NotifyOfPropertyChange("ClaveCalculo");
                }
            }
        }

        private decimal? importe;
        public decimal? Importe
        {
            get { return importe.ValueOrNull(); }
            set
            {
                // The same change-only rule holds here: an equal value, including null replacing
                // null, raises nothing.
                if (value != importe)
                {
                    importe = value;
                    NotifyOfPropertyChange("Importe");
                }
            }
        }

        private decimal? importeProrrata;
        public decimal? ImporteProrrata
        {
            get { return importeProrrata.ValueOrNull(); }
            set
            {
                if (value != importeProrrata)
                {
                    importeProrrata = value;
                    NotifyOfPropertyChange("ImporteProrrata");
                }
            }
        }
    }

    /// <summary>
    /// A category row for fixed values, built the same way as the extra-pay row, with one
    /// ValorFijoCategoriaComparableListDto slot per source.
    /// </summary>
    public class ValorFijoCategoriaComparableDto : CategoriaComparableListDto
    {
        public ValorFijoCategoriaComparableDto(int anyo, int codigo, string descripcion) : base(anyo, codigo, descripcion)
        {
        }

        public ValorFijoCategoriaComparableListDto ValorFijoConvenioMaestro { get; set; }

        public ValorFijoCategoriaComparableListDto ValorFijoConvenioCentro { get; set; }

        public ValorFijoCategoriaComparableListDto ValorFijoConvenioNuevo { get; set; }
    }
}
