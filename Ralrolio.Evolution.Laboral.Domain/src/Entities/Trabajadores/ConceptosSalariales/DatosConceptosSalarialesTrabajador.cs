/*
 * Holds a worker's salary data: a reduction percentage, estimated gross salaries, per-hour and
 * per-day values, two BaseFija amounts and the list of the worker's salary concepts. The
 * constructor creates the list empty and its setter is protected, so outside code adds items
 * through AddConceptoSalarialTrabajador. That method refuses an item whose Id matches an existing
 * non-transient one and returns this for chaining.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales
{
    public class DatosConceptosSalarialesTrabajador : Entity
    {
        #region Propiedades

        public decimal? PorcentajeReduccionSalarios { get; set; }
        public decimal? SalarioBrutoMensualEstimado { get; set; }
        public decimal? SalarioBrutoAnualEstimado { get; set; }

        public virtual IList<ConceptoSalarialTrabajador> ConceptosSalarialesTrabajador { get; protected set; }
        public decimal? HoraExtraNormalTipo1 { get; set; }
        public decimal? HoraExtraNormalTipo2 { get; set; }
        public decimal? HoraExtraEstructuralTipo1 { get; set; }
        public decimal? HoraExtraEstructuralTipo2 { get; set; }
        public decimal? ValorHoraNocturna { get; set; }
        public decimal? ValorDiaSancion { get; set; }
        public decimal? ValorDiaAbsentismo { get; set; }
        public decimal? ValorDiaHuelga { get; set; }
        public decimal? ValorHoraFestiva { get; set; }
        public decimal? ValorHoraFestivaNocturna { get; set; }

        /// <summary>
        /// This is a lifted comparison, so null, zero or a negative value all give false.
        /// TieneValorDiaAbsentismo follows the same rule.
        /// </summary>
        public bool TieneValorDiaSancion { get { return ValorDiaSancion > 0; } }

        public bool TieneValorDiaAbsentismo { get { return ValorDiaAbsentismo > 0; } }

        public decimal? BaseFijaContingenciasComunes { get; set; }
        public decimal? BaseFijaContingenciasProfesionales { get; set; }
        #endregion

        #region Constructores

        /// <summary>
        /// Only this assembly or subclasses can create instances, and the concept list starts
        /// empty.
        /// </summary>
        protected internal DatosConceptosSalarialesTrabajador()
        {
            ConceptosSalarialesTrabajador = new List<ConceptoSalarialTrabajador>();
        }

        #endregion

        #region Métodos

        public DatosConceptosSalarialesTrabajador AddConceptoSalarialTrabajador(
            ConceptoSalarialTrabajador conceptoSalarialTrabajador)
        {
            if (conceptoSalarialTrabajador == null) throw new System.ArgumentNullException("conceptoSalarialTrabajador");
            // Recreates the list if a subclass, using the protected setter, left it null.
            if (ConceptosSalarialesTrabajador == null)
            {
                ConceptosSalarialesTrabajador = new List<ConceptoSalarialTrabajador>();
            }

            // Only items whose IsTransient() is false take part in the Id match, so items for
            // which it returns true never block an add. The exception message formats the
            // translated label with the rejected concept.
            if (ConceptosSalarialesTrabajador.Any(x => x.Id == conceptoSalarialTrabajador.Id && !x.IsTransient())) throw new System.InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("ConceptosSalarialesTrabajadorYaContieneConceptoX"),conceptoSalarialTrabajador));
            ConceptosSalarialesTrabajador.Add(conceptoSalarialTrabajador);
            return this;
        }

        #endregion
    }
}
