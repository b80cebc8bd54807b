/*
 * Supplies view bindings with dictionaries that map enum values to translated display strings for
 * five enum types. Four of the dictionaries are built on first read through
 * EnumExtensions.GetTranslatedValues and then cached in private fields. ClavesCalculo has no cache
 * and builds a new dictionary on every read from a fixed list of members.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Caliburn.Micro;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    /// <summary>
    /// Inherits PropertyChangedBase, but none of its properties has a setter or raises a change
    /// notification, so bound views read each dictionary as a fixed list.
    /// </summary>
    public class DatosAntiguedadData : PropertyChangedBase
    {
        private Dictionary<PeriodoCambioAntiguedad, string> periodosCambioAntiguedadList;
        private Dictionary<TipoPeriodoAntiguedad, string> tiposPeriodoAntiguedad;
        private Dictionary<AplicarCategoria, string> aplicarCategorias;
        private Dictionary<TipoCambioCategoria, string> tiposCambio;
        public DatosAntiguedadData()
        {
        }

        public Dictionary<PeriodoCambioAntiguedad, string> PeriodosCambioAntiguedadList
        {
            get
            {
                // The lookup runs only while the field is null, so the first read builds the
                // dictionary and every later read returns that same instance.
                if (periodosCambioAntiguedadList == null)
                {
                    periodosCambioAntiguedadList = EnumExtensions.GetTranslatedValues<PeriodoCambioAntiguedad>(false);
                }
                return periodosCambioAntiguedadList;
            }
        }
        public Dictionary<TipoPeriodoAntiguedad, string> TiposPeriodoAntiguedad
        {
            get
            {
                if (tiposPeriodoAntiguedad == null)
                {
                    tiposPeriodoAntiguedad = EnumExtensions.GetTranslatedValues<TipoPeriodoAntiguedad>(false);
                }
                return tiposPeriodoAntiguedad;
            }
        }
        public Dictionary<AplicarCategoria, string> AplicarCategorias
        {
            get
            {
                if (aplicarCategorias == null)
                {
                    // This overload, like the one for TiposCambio, also takes a prefix string and
                    // " - ", while the two properties above pass only false.
                    aplicarCategorias = EnumExtensions.GetTranslatedValues<AplicarCategoria>("AplicarCategoria_", false, " - ", false);
                }
                return aplicarCategorias;
            }
        }
        public Dictionary<TipoCambioCategoria, string> TiposCambio
        {
            get
            {
                if (tiposCambio == null)
                {
                    tiposCambio = EnumExtensions.GetTranslatedValues<TipoCambioCategoria>("TipoCambio_", false, " - ", false);
                }
                return tiposCambio;
            }
        }
        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculo
        {
            // Each read calls the lookup again and returns a new dictionary, built only from the
            // six members listed here, so two reads never return the same instance.
            get { return EnumExtensions.GetTranslatedValues(new List<ClaveCalculoConceptoSalarial> { ClaveCalculoConceptoSalarial.MontoFijo, ClaveCalculoConceptoSalarial.Porcentaje, ClaveCalculoConceptoSalarial.PorcentajeBrutoMasConceptosAfectos, ClaveCalculoConceptoSalarial.Formula, ClaveCalculoConceptoSalarial.Ninguno, ClaveCalculoConceptoSalarial.VabP }, "ClaveCalculoConceptoSalarial", true, " - ", false); }
        }
    }
}
