/*
 * Holds six lists of category-level comparable rows: categories, salary concepts, fixed values,
 * general data, extra payments and seniority lines. The constructor gives each list an empty
 * instance, so readers can enumerate or Add to a new object without null checks. Each setter
 * replaces the whole list and notifies only when the new list differs from the old one under
 * object.Equals. Adding or removing items in a list that is already held changes no property and
 * raises no notification from this class. Nothing stops a caller from assigning null afterwards.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class ConvenioComparableDto : BaseDto
    {
        /// <summary>
        /// Backing fields for the six list properties. They are filled only through the property
        /// setters, starting in the constructor.
        /// </summary>
        private List<CategoriaComparableListDto> categorias;
        private List<ConceptoSalarialCategoriaComparableDto> conceptosSalariales;
        private List<ValorFijoCategoriaComparableDto> valoresFijos;
        private List<DatosGeneralCategoriaComparableDto> datosGenerales;
        private List<PagaExtraCategoriaComparableDto> pagasExtra;
        private List<LineaAntiguedadCategoriaComparableDto> lineasAntiguedad;


        /// <summary>
        /// Each assignment goes through its setter. A new list is never equal to the null field, so
        /// construction raises six notifications, one per property, in the order written.
        /// </summary>
        public ConvenioComparableDto()
        {
            this.Categorias = new List<CategoriaComparableListDto>();
            this.DatosGenerales = new List<DatosGeneralCategoriaComparableDto>();
            this.ValoresFijos = new List<ValorFijoCategoriaComparableDto>();
            this.ConceptosSalariales = new List<ConceptoSalarialCategoriaComparableDto>();
            this.PagasExtra = new List<PagaExtraCategoriaComparableDto>();
            this.LineasAntiguedad = new List<LineaAntiguedadCategoriaComparableDto>();
        }

        public List<CategoriaComparableListDto> Categorias
        {
            get
            {
                return categorias;
            }
            set
            {
                // List<T> does not override Equals, so this compares references. Assigning a
                // different list with the same items still notifies, and assigning the list
                // already held does nothing.
                if (!Equals(value, categorias))
                {
                    categorias = value;
                    this.NotifyOfPropertyChange("Categorias");
                }
            }
        }

        public List<ConceptoSalarialCategoriaComparableDto> ConceptosSalariales
        {
            get
            {
                return conceptosSalariales;
            }
            set
            {
                if (!Equals(value, conceptosSalariales))
                {
                    conceptosSalariales = value;
                    this.NotifyOfPropertyChange("ConceptosSalariales");
                }
            }
        }

        public List<ValorFijoCategoriaComparableDto> ValoresFijos
        {
            get
            {
                return valoresFijos;
            }
            set
            {
                if (!Equals(value, valoresFijos))
                {
                    valoresFijos = value;
                    this.NotifyOfPropertyChange("ValoresFijos");
                }
            }
        }

        public List<DatosGeneralCategoriaComparableDto> DatosGenerales
        {
            get
            {
                return datosGenerales;
            }
            set
            {
                if (!Equals(value, datosGenerales))
                {
                    datosGenerales = value;
                    this.NotifyOfPropertyChange("DatosGenerales");
                }
            }
        }

        public List<PagaExtraCategoriaComparableDto> PagasExtra
        {
            get
            {
                return pagasExtra;
            }
            set
            {
                if (!Equals(value, pagasExtra))
                {
                    pagasExtra = value;
                    this.NotifyOfPropertyChange("PagasExtra");
                }
            }
        }

        /// <summary>
        /// The same replace-and-notify pattern as the other five lists, with its own property name
        /// in the notification.
        /// </summary>
        public List<LineaAntiguedadCategoriaComparableDto> LineasAntiguedad
        {
            get
            {
                return lineasAntiguedad;
            }
            set
            {
                if (!Equals(value, lineasAntiguedad))
                {
                    lineasAntiguedad = value;
                    this.NotifyOfPropertyChange("LineasAntiguedad");
                }
            }
        }


    }
}
