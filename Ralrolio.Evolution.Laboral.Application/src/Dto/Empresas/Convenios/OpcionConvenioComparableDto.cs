/*
 * Stores comparison options for five category-level sections: concept, extra payment, seniority
 * line, fixed value and general data. The class holds values and raises change notifications only;
 * it applies none of the options itself. The concept, extra payment, seniority line and fixed
 * value sections each have four members: a Mantener…NoInformados… flag, a Mantener…DeMayorValor…
 * flag, an Incrementar… flag and a nullable percentage. The general data section has only the
 * first two flags. On its own, MantenerDatosConvenioCentroNoInformadosConvenioMaestro is the one
 * option that starts true; the other flags start false and the percentages start null. No setter
 * checks one option against another.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class OpcionConvenioComparableDto : BaseDto
    {
        /// <summary>
        /// This is the only field with an initializer. Assigning true to its property on a new
        /// object is therefore a no-op and raises no notification, while assigning false does raise
        /// one.
        /// </summary>
        private bool mantenerDatosConvenioCentroNoInformadosConvenioMaestro = true;
        /// <summary>
        /// Concept-category group. Its four fields default to false, false, false and null, and are
        /// read and written only through the matching properties below.
        /// </summary>
        private bool mantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria;
        private bool mantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria;
        private bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria;
        /// <summary>
        /// Null means no percentage has been given. No range is enforced, so negative values or
        /// values above 100 are stored as given.
        /// </summary>
        private Decimal? porcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria;

        /// <summary>
        /// Extra payment category group, with the same four-field shape and defaults as the
        /// concept-category group.
        /// </summary>
        private bool mantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria;
        private bool mantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria;
        private bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria;
        private Decimal? porcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria;

        /// <summary>
        /// Seniority line category group, with the same four-field shape and defaults.
        /// </summary>
        private bool mantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria;
        private bool mantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria;
        private bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria;
        private Decimal? porcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria;

        /// <summary>
        /// Fixed value category group, with the same four-field shape and defaults.
        /// </summary>
        private bool mantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria;
        private bool mantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria;
        private bool incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria;
        private Decimal? porcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria;

        /// <summary>
        /// General data category group. Unlike the other four groups it has no Incrementar flag and
        /// no percentage field.
        /// </summary>
        private bool mantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria;
        private bool mantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria;

        public bool MantenerDatosConvenioCentroNoInformadosConvenioMaestro
        {
            get
            {
                return mantenerDatosConvenioCentroNoInformadosConvenioMaestro;
            }
            set
            {
                // object.Equals boxes both bools and compares their values, so assigning the
                // current value raises nothing. The string passed to NotifyOfPropertyChange must
                // spell the property name exactly for listeners that match on it.
                if (!Equals(value, mantenerDatosConvenioCentroNoInformadosConvenioMaestro))
                {
                    mantenerDatosConvenioCentroNoInformadosConvenioMaestro = value;
                    this.NotifyOfPropertyChange("MantenerDatosConvenioCentroNoInformadosConvenioMaestro");
                }
            }
        }

        /// <summary>
        /// Concept-category counterpart of the general flag above. The two are stored separately,
        /// and setting one never changes the other.
        /// </summary>
        public bool MantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria
        {
            get
            {
                return mantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria;
            }
            set
            {
                if (!Equals(value, mantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria))
                {
                    mantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria = value;
                    this.NotifyOfPropertyChange("MantenerDatosConvenioCentroNoInformadosConvenioMaestroConceptoCategoria");
                }
            }
        }
        /// <summary>
        /// Stored independently of the Incrementar flag and the percentage for the same group, so
        /// any combination of the three can be set.
        /// </summary>
        public bool MantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria
        {
            get
            {
                return mantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria;
            }
            set
            {
                if (!Equals(value, mantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria))
                {
                    mantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria = value;
                    this.NotifyOfPropertyChange("MantenerValoresFijosDeMayorValorConvenioCentroConceptoCategoria");
                }
            }
        }
        /// <summary>
        /// Stored without any link to
        /// PorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria. The flag can be true
        /// while the percentage is null, or false while a percentage is set.
        /// </summary>
        public bool IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria
        {
            get
            {
                return incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria;
            }
            set
            {
                if (!Equals(value, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria))
                {
                    incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria = value;
                    this.NotifyOfPropertyChange("IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria");
                }
            }
        }
        /// <summary>
        /// The getter passes the stored value through ValueOrNull. The setter uses the lifted !=
        /// operator: null against null counts as unchanged, null against 0 counts as changed, and
        /// 5.0 against 5.00 counts as equal. In that last case nothing is stored or notified, so
        /// the old scale is kept.
        /// </summary>
        public decimal? PorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria
        {
            get
            {
                return porcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria.ValueOrNull();
            }
            set
            {
                if (value != porcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria)
                {
                    porcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria = value;
                    this.NotifyOfPropertyChange("PorcentajeValoresFijosDeMayorValorConvenioCentroConceptoCategoria");
                }
            }
        }


        /// <summary>
        /// Extra payment counterpart of the concept-category flag, with the same Equals-based
        /// change check.
        /// </summary>
        public bool MantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria
        {
            get
            {
                return mantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria;
            }
            set
            {
                if (!Equals(value, mantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria))
                {
                    mantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria = value;
                    this.NotifyOfPropertyChange("MantenerDatosConvenioCentroNoInformadosConvenioMaestroPagaExtraCategoria");
                }
            }
        }
        /// <summary>
        /// Extra payment version of the Mantener…DeMayorValor… flag. It is kept apart from the
        /// flags of the other sections.
        /// </summary>
        public bool MantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria
        {
            get
            {
                return mantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria;
            }
            set
            {
                if (!Equals(value, mantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria))
                {
                    mantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria = value;
                    this.NotifyOfPropertyChange("MantenerValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria");
                }
            }
        }
        /// <summary>
        /// Extra payment Incrementar flag. It does not require
        /// PorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria to be set.
        /// </summary>
        public bool IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria
        {
            get
            {
                return incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria;
            }
            set
            {
                if (!Equals(value, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria))
                {
                    incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria = value;
                    this.NotifyOfPropertyChange("IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria");
                }
            }
        }
        /// <summary>
        /// Same getter and setter as the concept-category percentage. Setting it from 3 to null
        /// notifies, while setting null to null does not.
        /// </summary>
        public decimal? PorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria
        {
            get
            {
                return porcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria.ValueOrNull();
            }
            set
            {
                if (value != porcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria)
                {
                    porcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria = value;
                    this.NotifyOfPropertyChange("PorcentajeValoresFijosDeMayorValorConvenioCentroPagaExtraCategoria");
                }
            }
        }

        /// <summary>
        /// Seniority line counterpart of the Mantener…NoInformados… flag.
        /// </summary>
        public bool MantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria
        {
            get
            {
                return mantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria;
            }
            set
            {
                if (!Equals(value, mantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria))
                {
                    mantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria = value;
                    this.NotifyOfPropertyChange("MantenerDatosConvenioCentroNoInformadosConvenioMaestroLineaAntiguedadCategoria");
                }
            }
        }
        /// <summary>
        /// Seniority line version of the Mantener…DeMayorValor… flag, independent of the percentage
        /// below.
        /// </summary>
        public bool MantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria
        {
            get
            {
                return mantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria;
            }
            set
            {
                if (!Equals(value, mantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria))
                {
                    mantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria = value;
                    this.NotifyOfPropertyChange("MantenerValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria");
                }
            }
        }
        /// <summary>
        /// Seniority line Incrementar flag. It does not require the percentage below to be set.
        /// </summary>
        public bool IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria
        {
            get
            {
                return incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria;
            }
            set
            {
                if (!Equals(value, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria))
                {
                    incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria = value;
                    this.NotifyOfPropertyChange("IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria");
                }
            }
        }
        /// <summary>
        /// Nullable decimal with the same ValueOrNull getter and the same lifted != change check as
        /// the other percentages.
        /// </summary>
        public decimal? PorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria
        {
            get
            {
                return porcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria.ValueOrNull();
            }
            set
            {
                if (value != porcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria)
                {
                    porcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria = value;
                    this.NotifyOfPropertyChange("PorcentajeValoresFijosDeMayorValorConvenioCentroLineaAntiguedadCategoria");
                }
            }
        }

        /// <summary>
        /// Fixed value counterpart of the Mantener…NoInformados… flag.
        /// </summary>
        public bool MantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria
        {
            get
            {
                return mantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria;
            }
            set
            {
                if (!Equals(value, mantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria))
                {
                    mantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria = value;
                    this.NotifyOfPropertyChange("MantenerDatosConvenioCentroNoInformadosConvenioMaestroValorFijoCategoria");
                }
            }
        }
        /// <summary>
        /// Fixed value version of the Mantener…DeMayorValor… flag.
        /// </summary>
        public bool MantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria
        {
            get
            {
                return mantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria;
            }
            set
            {
                if (!Equals(value, mantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria))
                {
                    mantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria = value;
                    this.NotifyOfPropertyChange("MantenerValoresFijosDeMayorValorConvenioCentroValorFijoCategoria");
                }
            }
        }
        /// <summary>
        /// Fixed value Incrementar flag, stored apart from its percentage.
        /// </summary>
        public bool IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria
        {
            get
            {
                return incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria;
            }
            set
            {
                if (!Equals(value, incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria))
                {
                    incrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria = value;
                    this.NotifyOfPropertyChange("IncrementarPorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria");
                }
            }
        }
        /// <summary>
        /// Fixed value percentage. As in the other groups, values such as 10.0 and 10.00 compare
        /// equal and do not notify.
        /// </summary>
        public decimal? PorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria
        {
            get
            {
                return porcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria.ValueOrNull();
            }
            set
            {
                if (value != porcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria)
                {
                    porcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria = value;
                    this.NotifyOfPropertyChange("PorcentajeValoresFijosDeMayorValorConvenioCentroValorFijoCategoria");
                }
            }
        }

        /// <summary>
        /// General data counterpart of the Mantener…NoInformados… flag. It is one of the two
        /// options in its group.
        /// </summary>
        public bool MantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria
        {
            get
            {
                return mantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria;
            }
            set
            {
                if (!Equals(value, mantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria))
                {
                    mantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria = value;
                    this.NotifyOfPropertyChange("MantenerDatosConvenioCentroNoInformadosConvenioMaestroDatosGeneralCategoria");
                }
            }
        }
        /// <summary>
        /// The last option in the general data group. It has no Incrementar or percentage partner
        /// in this class.
        /// </summary>
        public bool MantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria
        {
            get
            {
                return mantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria;
            }
            set
            {
                if (!Equals(value, mantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria))
                {
                    mantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria = value;
                    this.NotifyOfPropertyChange("MantenerValoresFijosDeMayorValorConvenioCentroDatosGeneralCategoria");
                }
            }
        }
    }
}
