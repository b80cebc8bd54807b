/*
 * Holds the settings of one extra pay of an agreement as a bindable object: its salary concept and
 * code, name and payslip text, calculation and payment dates, how it is calculated, distributed,
 * prorated and printed, the days it is worth under daily and monthly rates, and which absence
 * types it discounts. Each setter returns early when the value is unchanged. Otherwise it stores
 * the value and raises a change notification through the base class, and some setters also notify
 * a dependent formatted or translated property. Some setters fill in other properties: choosing a
 * concept sets the code, two fixed codes set the name, text and non-seizable flag, and setting the
 * monthly days can seed the daily days. Translated properties look up a label whose key is the
 * enum member name.
 */
using System;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    /// <summary>
    /// The attribute links this DTO to the PagaExtra domain entity for mapping.
    /// </summary>
    [MapFrom(typeof (PagaExtra))]
    public class PagaExtraDto : BaseDto
    {
        #region Miembros privados

        private DateTime? fechaCalculo;
        private DateTime? fechaCobro;
        /// <summary>
        /// Stored as a plain decimal, so PorcentajeAAplicar can't return null, and a null
        /// assignment is kept as 0.
        /// </summary>
        private decimal porcentajeAAplicar;
        private FormaCalculoPagaExtra formaCalculoPagaExtra;
        private string texto;
        private DistribucionPagasExtra distribucionPagaExtra;
        private ConceptosPagasGarantiasDto pagasTarifasDiarias;
        private ConceptosPagasGarantiasDto pagasTarifasMensuales;
        /// <summary>
        /// Nullable backing fields for the day counts. Their getters report a missing value as 0.
        /// </summary>
        private int? diasPagaExtraTarifasDiarias;
        private int? diasPagaExtraTarifasMensuales;
        private TipoImpresionPagaExtraEnum imprimirPagaExtraEnNomina;
        private bool descontarEre;
        private bool descontarHuelga;
        private bool descontarInactividad;
        private bool descontarAbsentismo;
        private bool descontarRiesgoEmbarazo;
        private bool descontarMaternidadPaternidad;
        private bool descontarAccidente;
        private bool descontarEnfermedad;
        private TipoDescuentoIt tipoDescuentoIt;
        /// <summary>
        /// Cleared whenever IsDescuentaPorPorcentajeInformado is read while TipoDescuentoIt holds
        /// any other type.
        /// </summary>
        private decimal? porcentajeDescuentoIT;
        private TipoProrarrateo tipoProrrateo;
        private string nombre;
        private string codigo;
        private ConceptoSalarialDto conceptoCodigo;
        private bool inEmbargable;
        private bool descontarSancion;
        private bool descontarPermisoNoRetribuido;

        #endregion

        #region Constructors

        public PagaExtraDto()
        {
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Selecting a concept copies its code as text into Codigo, which can in turn apply the
        /// defaults tied to certain codes. Null is ignored, so this setter can't clear the concept
        /// or the code.
        /// </summary>
        public ConceptoSalarialDto ConceptoCodigo 
        { 
            get
            { 
                return conceptoCodigo;
            }
            set
            {
                if(value == null) return;
                if (value == conceptoCodigo) return;
                conceptoCodigo = value;
                // Codigo is updated before ConceptoCodigo is notified, so listeners of Codigo and
                // of the properties it fills hear about their changes first.
                Codigo = conceptoCodigo.Codigo.ToString();
                NotifyOfPropertyChange(() => ConceptoCodigo);
            }
        }

        /// <summary>
        /// Required by the validation attribute. Setting it to 131 or 132 fills Nombre, Texto and
        /// InEmbargable with fixed values. Any other code leaves those three as they are.
        /// </summary>
        [IsRequired]
        public string Codigo 
        { 
            get
            {
                return codigo;
            }
            set
            {
                if (value == codigo) return;
                codigo = value;
                NotifyOfPropertyChange(() => Codigo);
                
                // A null or empty code clears nothing, so defaults applied by an earlier code
                // remain.
                if (!string.IsNullOrEmpty(codigo))
                {
                    // The comparison is exact text equality, so a code with surrounding spaces
                    // such as " 131" gets no defaults.
                    if (codigo == "131")
                    {
                        Nombre = "Paga de Verano";
                        // Texto is copied from Nombre after Nombre's setter has stored the fixed
                        // name, so both end up equal and any text entered earlier is overwritten.
                        Texto = Nombre;
                        InEmbargable = true;

                    }

                    if (codigo == "132")
                    {
                        Nombre = "Paga de Navidad";
                        Texto = Nombre;
                        InEmbargable = true;
                    }
                    
                }
            }
        }

        public string Nombre 
        { get
        {
            return nombre;
        }
            set
            {
                if (value == nombre) return;
                nombre = value;
                NotifyOfPropertyChange(() => Nombre);
            }
        }
        public DateTime? FechaCalculo 
        { 
            get
            {
                return fechaCalculo;
            }
            set
            {
                if (value == fechaCalculo) return;
                fechaCalculo = value;
                NotifyOfPropertyChange(() => FechaCalculo);
                NotifyOfPropertyChange(() => FechaCalculoFormatted);
            }
        }
        /// <summary>
        /// Shows a two-digit day followed by the full month name of the current culture, with no
        /// year. It is empty when no date is set.
        /// </summary>
        public string FechaCalculoFormatted 
        { 
            get
            {
                return FechaCalculo.HasValue ? FechaCalculo.Value.ToString("dd MMMM") : String.Empty;
            }
        }

        public DateTime? FechaCobro 
        { 
            get
            {
                return fechaCobro;
            }
            set
            {
                // Nullable Equals gives the same result as the == used for FechaCalculo: two nulls
                // are equal, and two values are equal when their DateTime values match.
                if (value.Equals(fechaCobro)) return;
                fechaCobro = value;
                NotifyOfPropertyChange(() => FechaCobro);
                NotifyOfPropertyChange(() => FechaCobroFormatted);
            }
        }

        public string FechaCobroFormatted 
        { 
            get
            {
                return FechaCobro.HasValue ? FechaCobro.Value.ToString("dd MMMM") : String.Empty;
            }
        }       

        public TipoProrarrateo TipoProrrateo 
        { 
            get
            {
                return tipoProrrateo;
            }
            set
            {
                if (value == tipoProrrateo) return;
                tipoProrrateo = value;
                NotifyOfPropertyChange(() => TipoProrrateo);
            }
        }

        /// <summary>
        /// The label key is the enum member name. For a value with no named member, ToString yields
        /// its number and that text is looked up instead.
        /// </summary>
        public string TipoProrrateoTransalated 
        { 
            get
            {
                return ResourceProviderFactory.TranslateLabel(TipoProrrateo.ToString());
            }
        }

        public bool InEmbargable
        { get
        {
            return inEmbargable;
        }
            set
            {
                if (inEmbargable == value) return;
                inEmbargable = value;
                NotifyOfPropertyChange(() => InEmbargable);
            }
        }
        
        /// <summary>
        /// Also notifies IsDescuentaPorPorcentajeInformado so a bound view rereads it, and that
        /// read clears PorcentajeDescuentoIT when the new type isn't the informed-percentage one.
        /// </summary>
        public TipoDescuentoIt TipoDescuentoIt 
        { 
            get
            {
                return tipoDescuentoIt;
            }
            set
            {
                if (tipoDescuentoIt == value) return;
                tipoDescuentoIt = value;
                NotifyOfPropertyChange(() => TipoDescuentoIt);
                NotifyOfPropertyChange(() => IsDescuentaPorPorcentajeInformado);
            }
        }
        public string TipoDescuentoItTranslated 
        { 
            get
            {
                return ResourceProviderFactory.TranslateLabel(TipoDescuentoIt.ToString());
            }
        }
        public decimal? PorcentajeDescuentoIT 
        { 
            get
            {
                return porcentajeDescuentoIT.ValueOrNull();
            }
            set
            {
                if (value == porcentajeDescuentoIT) return;
                porcentajeDescuentoIT = value;
                NotifyOfPropertyChange(() => PorcentajeDescuentoIT);
            }
        }
        
        /// <summary>
        /// Returns whether the IT discount uses an informed percentage. As a side effect, each read
        /// while this is false sets PorcentajeDescuentoIT to null through its setter, which
        /// notifies only when a value was still stored. This read is what keeps the percentage
        /// empty for the other discount types.
        /// </summary>
        public bool IsDescuentaPorPorcentajeInformado 
        { 
            get 
            {
                var isDescuentaPorPorcentajeInformado = TipoDescuentoIt == TipoDescuentoIt.DescuentaPorPorcentajeInformado;
                if(!isDescuentaPorPorcentajeInformado) PorcentajeDescuentoIT = null;

                return isDescuentaPorPorcentajeInformado;
            }
        }
        
        /// <summary>
        /// Each Descontar flag from here on is an independent boolean with the same
        /// check-then-notify setter, and none of them changes another property.
        /// </summary>
        public bool DescontarEnfermedad 
        { 
            get
            {
                return descontarEnfermedad;
            }
            set
            {
                if (descontarEnfermedad == value) return;
                descontarEnfermedad = value;
                NotifyOfPropertyChange(() => DescontarEnfermedad);
            }
        }
        public bool DescontarAccidente 
        { 
            get
            {
                return descontarAccidente;
            }
            set
            {
                if (descontarAccidente == value) return;
                descontarAccidente = value;
                NotifyOfPropertyChange(() => DescontarAccidente);
            }
        }
        public bool DescontarMaternidadPaternidad 
        { 
            get
            {
                return descontarMaternidadPaternidad;
            }
            set
            {
                if (descontarMaternidadPaternidad == value) return;
                descontarMaternidadPaternidad = value;
                NotifyOfPropertyChange(() => DescontarMaternidadPaternidad);
            }
        }
        public bool DescontarRiesgoEmbarazo 
        { 
            get
            {
                return descontarRiesgoEmbarazo;
            }
            set
            {
                if (descontarRiesgoEmbarazo == value) return;
                descontarRiesgoEmbarazo = value;
                NotifyOfPropertyChange(() => DescontarRiesgoEmbarazo);
            }
        }
        public bool DescontarAbsentismo 
        { 
            get
            {
                return descontarAbsentismo;
            }
            set
            {
                if (descontarAbsentismo == value) return;
                descontarAbsentismo = value;
                NotifyOfPropertyChange(() => DescontarAbsentismo);
            }
        }

        public bool DescontarSancion
        {
            get
            {
                return descontarSancion;
            }
            set
            {
                if (descontarSancion == value) return;
                descontarSancion = value;
                NotifyOfPropertyChange(() => DescontarSancion);
            }
        }
        
        public bool DescontarPermisoNoRetribuido
        {
            get
            {
                return descontarPermisoNoRetribuido;
            }
            set
            {
                if (descontarPermisoNoRetribuido == value) return;
                descontarPermisoNoRetribuido = value;
                NotifyOfPropertyChange(() => DescontarPermisoNoRetribuido);
            }
        }
        
        public bool DescontarHuelga 
        { 
            get
            {
                return descontarHuelga;
            }
            set
            {
                if (descontarHuelga == value) return;
                descontarHuelga = value;
                NotifyOfPropertyChange(() => DescontarHuelga);
            }
        }
        public bool DescontarInactividad 
        { 
            get
            {
                return descontarInactividad;
            }
            set
            {
                if (descontarInactividad == value) return;
                descontarInactividad = value;
                NotifyOfPropertyChange(() => DescontarInactividad);
            }
        }
        public bool DescontarEre 
        { 
            get
            {
                return descontarEre;
            }
            set
            {
                if (descontarEre == value) return;
                descontarEre = value;
                NotifyOfPropertyChange(() => DescontarEre);
            }
        }
        public TipoImpresionPagaExtraEnum ImprimirPagaExtraEnNomina 
        { 
            get
            {
                return imprimirPagaExtraEnNomina;
            }
            set
            {
                if (imprimirPagaExtraEnNomina == value) return;
                imprimirPagaExtraEnNomina = value;
                NotifyOfPropertyChange(() => ImprimirPagaExtraEnNomina);
                NotifyOfPropertyChange(() => ImprimirPagaExtraEnNominaTranslated);
            }
        }
        /// <summary>
        /// Maps each of the three named print modes to its own label. Any other value, such as a
        /// number outside the enum, falls back to the label used for printing inside the payslip.
        /// </summary>
        public string ImprimirPagaExtraEnNominaTranslated 
        { 
            get
            {
                switch ((TipoImpresionPagaExtraEnum)ImprimirPagaExtraEnNomina)
                {
                    case TipoImpresionPagaExtraEnum.ImprimirPagaExtraNomina:
                        return ResourceProviderFactory.TranslateLabel("ImprimirPagaExtraNomina");
                    case TipoImpresionPagaExtraEnum.ImprimirPagaExtraSeparada:
                        return ResourceProviderFactory.TranslateLabel("ImprimirPagaExtraSeparada");
                    case TipoImpresionPagaExtraEnum.ImprimirPagaExtraSeparadaDesglosadaEnConceptosAsociados:
                        return ResourceProviderFactory.TranslateLabel("ImprimirPagaExtraSeparadaDesglosadaEnConceptosAsociados");
                    default:
                        return ResourceProviderFactory.TranslateLabel("ImprimirPagaExtraNomina");
                }
            }
        }

        /// <summary>
        /// Reads as 0 when nothing is stored, so this getter never returns null even though its
        /// type is nullable.
        /// </summary>
        public int? DiasPagaExtraTarifasMensuales 
        { 
            get
            {
                return diasPagaExtraTarifasMensuales.HasValue ? diasPagaExtraTarifasMensuales : 0;
            }
            set
            {
                // Compares against the raw field, so assigning 0 while the field is null counts as
                // a change and stores 0.
                if (diasPagaExtraTarifasMensuales == value) return;
                diasPagaExtraTarifasMensuales = value;
                NotifyOfPropertyChange(() => DiasPagaExtraTarifasMensuales);
                // Seeds the daily days from the monthly days while the daily value is missing or
                // not positive. Because the daily getter turns null into 0, the test that decides
                // is <= 0. Example: with daily unset, setting monthly to 30 sets daily to 30, and
                // setting monthly to 15 afterwards leaves daily at 30. The raw field is copied, so
                // a null monthly value is copied as null.
                if (!DiasPagaExtraTarifasDiarias.HasValue || DiasPagaExtraTarifasDiarias.Value <= 0) DiasPagaExtraTarifasDiarias = diasPagaExtraTarifasMensuales;
            }
        }
        public int? DiasPagaExtraTarifasDiarias 
        { 
            get
            {
                return diasPagaExtraTarifasDiarias.HasValue ? diasPagaExtraTarifasDiarias : 0;
            }
            set
            {
                if (diasPagaExtraTarifasDiarias == value) return;
                diasPagaExtraTarifasDiarias = value;
                NotifyOfPropertyChange(() => DiasPagaExtraTarifasDiarias);
            }
        }
        public ConceptosPagasGarantiasDto PagasTarifasMensuales 
        { 
            get
            {
                return pagasTarifasMensuales;
            }
            set
            {
                // Uses static object.Equals: two nulls count as equal, and otherwise the incoming
                // value's Equals decides.
                if (Equals(value, pagasTarifasMensuales)) return;
                pagasTarifasMensuales = value;
                NotifyOfPropertyChange(() => PagasTarifasMensuales);
            }
        }
        public ConceptosPagasGarantiasDto PagasTarifasDiarias 
        { 
            get
            {
                return pagasTarifasDiarias;
            }
            set
            {
                if (Equals(value, pagasTarifasDiarias)) return;
                pagasTarifasDiarias = value;
                NotifyOfPropertyChange(() => PagasTarifasDiarias);
            }
        }

        /// <summary>
        /// Also notifies the translated label, since that label is derived from this value.
        /// </summary>
        public DistribucionPagasExtra DistribucionPagasExtra 
        { 
            get
            {
                return distribucionPagaExtra;
            }
            set
            {
                if (distribucionPagaExtra == value) return;
                distribucionPagaExtra = value;
                NotifyOfPropertyChange(() => DistribucionPagasExtra);
                NotifyOfPropertyChange(() => DistribucionPagaExtraTranslated);
            }
        }
        public string DistribucionPagaExtraTranslated 
        { 
            get
            {
                return ResourceProviderFactory.TranslateLabel(DistribucionPagasExtra.ToString());
            }
        }
        public string Texto 
        { 
            get
            {
                return texto;
            }
            set
            {
                if (texto == value) return;
                texto = value;
                NotifyOfPropertyChange(() => Texto);
            }
        }
        public FormaCalculoPagaExtra FormaCalculoPagaExtra 
        { 
            get
            {
                return formaCalculoPagaExtra;
            }
            set
            {
                if (formaCalculoPagaExtra == value) return;
                formaCalculoPagaExtra = value;
                NotifyOfPropertyChange(() => FormaCalculoPagaExtra);
            }
        }
        public string FormaCalculoPagaExtraTranslated 
        { 
            get
            {
                return ResourceProviderFactory.TranslateLabel(FormaCalculoPagaExtra.ToString());
            }
        }
        /// <summary>
        /// Assigning null always stores 0 and notifies, even when the value was already 0, because
        /// the early return applies only to a non-null equal value. Example: with current value 0,
        /// assigning null keeps 0 but notifies, while assigning 0 returns early.
        /// </summary>
        public decimal? PorcentajeAAplicar 
        { 
            get
            {
                return porcentajeAAplicar;
            }
            set
            {
                if (value.HasValue && porcentajeAAplicar == value.Value) return;
                porcentajeAAplicar = value.HasValue ? value.Value : 0;
                NotifyOfPropertyChange(() => PorcentajeAAplicar);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shows the name alone, formatted with the current culture. A null Nombre yields an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", Nombre);
        }
        #endregion

        /// <summary>
        /// Replaces the concept without any of the ConceptoCodigo setter's effects: it accepts
        /// null, leaves Codigo, Nombre, Texto and InEmbargable unchanged and raises no
        /// notification.
        /// </summary>
        public void ActualizarConceptoCodigo(ConceptoSalarialDto nuevoConcepto)
        {
            conceptoCodigo = nuevoConcepto;
        }
    }
}
