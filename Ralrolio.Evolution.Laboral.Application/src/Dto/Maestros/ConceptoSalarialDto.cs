/*
 * Holds the editable fields of a salary concept as a bindable DTO that is mapped from
 * ConceptoSalarial. Most setters store a backing field and raise NotifyOfPropertyChange, and
 * several also rewrite related flags. These rules keep the two overtime kinds, the four allowance
 * kinds, Incluir/Excluir and CuentaConvenio/Absorcion mutually exclusive, and they derive
 * TributaIRPFEnEspecie from the in-kind payment and IRPF flags. Because dependent flags are
 * changed through other setters, the final state depends on the order in which properties are
 * assigned. UnmarkContingencias clears contribution and IRPF flags and then tells the user with a
 * translated message box.
 */
#region

using System;
using System.Globalization;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.AsesorDesk;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    #region Using Directives

    using System.ComponentModel.DataAnnotations;
    using Core.Domain.Entities;
    using Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Core.Presentation.Helpers;

    #endregion

    #region

    #endregion

    [MapFrom(typeof(ConceptoSalarial))]
    public class ConceptoSalarialDto : ConceptoSalarialListDto
    {
        #region Atributos

        /// <summary>
        /// Most flags are nullable and have three states. Every derived rule below reads them with
        /// GetValueOrDefault or HasValue &amp;&amp; Value, so null behaves like false.
        /// </summary>
        private bool? especial;
        private bool? horasExtraNormales;
        private bool? horasExtraEstructurales;
        private bool? contigenciasComunes;
        private bool? contingenciasProfesionales;
        private bool? afectaAsuntosPropios;
        private bool? afectaDiasVacaciones;
        private bool? pagoEnEspecie;
        private bool? tributaIRPF;
        private bool? tributaIRPFEnEspecie;
        private bool? especiesLiquidas;
        private SubClavePercepcionIrpfDto otrasRetribucionesClaveL;
        private bool? aportacionesEmpresaFondosPensiones;
        private bool? dietaPernoctacionEspaña;
        private bool? dietaSinPernoctacionEspaña;
        private bool? dietaPernoctacionExtranjero;
        private bool? dietaSinPernoctacionExtranjero;

        private bool? calculoSegundoRecibo;
        /// <summary>
        /// Unlike most flags, this one is a plain bool, so it can never be null and defaults to
        /// false.
        /// </summary>
        private bool fijo;
        private bool? conceptoInformativo;
        private bool? variableIrpf;
        private bool? excluidoReduccionSalarial;
        private bool? reduccionesIrregularidad;

        /// <summary>
        /// There is one flag per calendar month, and together the twelve flags feed
        /// ConceptoPeriodico.
        /// </summary>
        private bool? calcularMes01;
        private bool? calcularMes02;
        private bool? calcularMes03;
        private bool? calcularMes04;
        private bool? calcularMes05;
        private bool? calcularMes06;
        private bool? calcularMes07;
        private bool? calcularMes08;
        private bool? calcularMes09;
        private bool? calcularMes10;
        private bool? calcularMes11;
        private bool? calcularMes12;

        private bool? esDescuento;
        private bool? afectaIndemnizacion;

        private string descripcionReducida;
        private ConceptoCRADto conceptoCra;
        private bool gastoDeducibleIRPF;
        private bool isSelected;
        private bool complementoSalarial;
        private bool complementoNoSalarial;
        private bool variable;
        private bool asesorDESK;
        private ImporteUnidadEnum importeUnidad;
        private string codAppExt;
        private bool mesVencido;
        private decimal? porcentajeIncremento;
        private bool incluir;
        private bool excluir;
        private bool cuentaConvenio;
        private bool absorcion;

        #endregion

        public ConceptoSalarialDto()
        {
        }

        #region Propiedades

        public bool PermitirMensajesYAvisos { get; set; }

        /// <summary>
        /// Turning Variable off also turns AsesorDESK off, and AsesorDESK raises its notification
        /// before Variable raises its own. Turning Variable on leaves AsesorDESK unchanged, and
        /// AsesorDESK can still be set to true directly while Variable is false.
        /// </summary>
        public bool Variable
        {
            get { return variable; }
            set
            {
                if (value != variable)
                {
                    variable = value;
                    if (!value)
                    {
                        AsesorDESK = value;
                    }
                    NotifyOfPropertyChange(() => Variable);
                }
            }
        }

        public bool AsesorDESK
        {
            get { return asesorDESK; }
            set
            {
                if (value != asesorDESK)
                {
                    asesorDESK = value;
                    NotifyOfPropertyChange(() => AsesorDESK);
                }
            }
        }

        public ImporteUnidadEnum ImporteUnidad
        {
            get { return importeUnidad; }
            set
            {
                if (value != importeUnidad)
                {
                    importeUnidad = value;
                    NotifyOfPropertyChange(() => ImporteUnidad);
                }
            }
        }

        public string DescripcionReducida
        {
            get { return descripcionReducida; }
            set
            {
                if (value == descripcionReducida) return;
                descripcionReducida = value;
                NotifyOfPropertyChange(() => DescripcionReducida);
            }
        }

        /// <summary>
        /// There is no equality check here, so every assignment raises a notification, even when
        /// the value is unchanged.
        /// </summary>
        public bool Fijo
        {
            get { return fijo; }
            set
            {
                fijo = value;
                NotifyOfPropertyChange(() => Fijo);
            }
        }


        public bool? Especial
        {
            get { return especial; }
            set
            {
                // Nullable Equals treats null as equal to null, so assigning null when the field
                // is already null returns without notifying.
                if (value.Equals(especial)) return;
                especial = value;
                NotifyOfPropertyChange(() => Especial);
            }
        }

        /// <summary>
        /// There is no equality guard, so this setter notifies on every call. The overtime setters
        /// call it when they force it to false.
        /// </summary>
        public bool? ContigenciasComunes
        {
            get { return contigenciasComunes; }
            set
            {
                contigenciasComunes = value;
                NotifyOfPropertyChange(() => ContigenciasComunes);
            }
        }

        public bool? ContingenciasProfesionales
        {
            get { return contingenciasProfesionales; }
            set
            {
                contingenciasProfesionales = value;
                NotifyOfPropertyChange(() => ContingenciasProfesionales);
            }
        }

        public bool? EsDescuento
        {
            get { return esDescuento; }
            set
            {
                esDescuento = value;
                NotifyOfPropertyChange(() => EsDescuento);
            }
        }

        public bool? AfectaIndemnizacion
        {
            get { return afectaIndemnizacion; }
            set
            {
                afectaIndemnizacion = value;
                NotifyOfPropertyChange(() => AfectaIndemnizacion);
            }
        }

        /// <summary>
        /// Normal and structural overtime are exclusive. Setting this to true sets
        /// HorasExtraEstructurales to false through that property's setter. Because that nested
        /// call passes false, it does not bounce back here. While either overtime flag is true,
        /// ContigenciasComunes is forced to false. Setting this to true therefore reaches that
        /// reset twice, once in the nested setter and once here. Setting it to false or null
        /// changes nothing else, unless the structural flag is still true.
        /// </summary>
        public bool? HorasExtraNormales
        {
            get { return horasExtraNormales; }
            set
            {
                horasExtraNormales = value;
                NotifyOfPropertyChange(() => HorasExtraNormales);

                if (horasExtraNormales.GetValueOrDefault())
                    HorasExtraEstructurales = false;
                if ((HorasExtraNormales.HasValue && HorasExtraNormales.Value) || (HorasExtraEstructurales.HasValue && HorasExtraEstructurales.Value))
                    ContigenciasComunes = false;
            }
        }

        /// <summary>
        /// This mirrors HorasExtraNormales. When set to true, it clears the normal-overtime flag
        /// and then clears ContigenciasComunes.
        /// </summary>
        public bool? HorasExtraEstructurales
        {
            get { return horasExtraEstructurales; }
            set
            {
                horasExtraEstructurales = value;
                NotifyOfPropertyChange(() => HorasExtraEstructurales);

                if (horasExtraEstructurales.GetValueOrDefault())
                    HorasExtraNormales = false;
                if ((HorasExtraNormales.HasValue && HorasExtraNormales.Value) || (HorasExtraEstructurales.HasValue && HorasExtraEstructurales.Value))
                    ContigenciasComunes = false;
            }
        }

        /// <summary>
        /// Recomputes TributaIRPFEnEspecie as "paid in kind AND taxed by IRPF". For example, with
        /// PagoEnEspecie true and TributaIRPF null, the result is false. The recompute happens on
        /// every assignment, so it overwrites any earlier direct setting of TributaIRPFEnEspecie.
        /// </summary>
        public bool? PagoEnEspecie
        {
            get { return pagoEnEspecie; }
            set
            {
                pagoEnEspecie = value;
                NotifyOfPropertyChange(() => PagoEnEspecie);

                TributaIRPFEnEspecie = pagoEnEspecie.HasValue && pagoEnEspecie.Value && (tributaIRPF.HasValue && tributaIRPF.Value);
            }
        }

        /// <summary>
        /// Applies the same recompute as PagoEnEspecie, so whichever of the two is assigned last
        /// sets the derived flag from both current values.
        /// </summary>
        public bool? TributaIRPF
        {
            get { return tributaIRPF; }
            set
            {
                tributaIRPF = value;
                NotifyOfPropertyChange(() => TributaIRPF);

                TributaIRPFEnEspecie = pagoEnEspecie.HasValue && pagoEnEspecie.Value && (tributaIRPF.HasValue && tributaIRPF.Value);
            }
        }

        public bool? AfectaAsuntosPropios
        {
            get { return afectaAsuntosPropios; }
            set
            {
                afectaAsuntosPropios = value;
                NotifyOfPropertyChange(() => AfectaAsuntosPropios);
            }
        }

        public bool? AfectaDiasVacaciones
        {
            get { return afectaDiasVacaciones; }
            set
            {
                afectaDiasVacaciones = value;
                NotifyOfPropertyChange((() => AfectaDiasVacaciones));
            }
        }

        /// <summary>
        /// This setter raises no change notification. Setters that need the UI refreshed notify it
        /// explicitly, as AportacionesEmpresaFondosPensiones does. Its value is overwritten each
        /// time PagoEnEspecie or TributaIRPF is assigned.
        /// </summary>
        public bool? TributaIRPFEnEspecie
        {
            get { return tributaIRPFEnEspecie; }
            set
            {
                tributaIRPFEnEspecie = value;
            }
        }

        public bool? CalculoSegundoRecibo
        {
            get { return calculoSegundoRecibo; }
            set
            {
                // Only a real change, including null to false or the reverse, raises a
                // notification.
                if (value.Equals(calculoSegundoRecibo)) return;
                calculoSegundoRecibo = value;
                NotifyOfPropertyChange(() => CalculoSegundoRecibo);
            }
        }

        /// <summary>
        /// Setting this to true drives PagoEnEspecie and TributaIRPF to true through their setters,
        /// so TributaIRPFEnEspecie also ends up true. Setting it to false or null leaves those
        /// flags as they are.
        /// </summary>
        public bool? EspeciesLiquidas
        {
            get { return especiesLiquidas; }
            set
            {
                especiesLiquidas = value;
                NotifyOfPropertyChange(() => EspeciesLiquidas);

                if (especiesLiquidas.GetValueOrDefault())
                {
                    PagoEnEspecie = true;
                    TributaIRPF = true;
                }
            }
        }

        public bool? ConceptoInformativo
        {
            get { return conceptoInformativo; }
            set
            {
                if (value.Equals(conceptoInformativo)) return;
                conceptoInformativo = value;
                NotifyOfPropertyChange(() => ConceptoInformativo);
            }
        }

        public bool? VariableIRPF
        {
            get { return variableIrpf; }
            set
            {
                if (value.Equals(variableIrpf)) return;
                variableIrpf = value;
                NotifyOfPropertyChange(() => VariableIRPF);
            }
        }

        public bool? ExcluidoReduccionSalarial
        {
            get { return excluidoReduccionSalarial; }
            set
            {
                if (value.Equals(excluidoReduccionSalarial)) return;
                excluidoReduccionSalarial = value;
                NotifyOfPropertyChange(() => ExcluidoReduccionSalarial);
            }
        }

        /// <summary>
        /// A non-null sub-key forces TributaIRPFEnEspecie to false. A later assignment to
        /// PagoEnEspecie or TributaIRPF recomputes that flag and can turn it back to true.
        /// </summary>
        public SubClavePercepcionIrpfDto OtrasRetribucionesClaveL
        {
            get { return otrasRetribucionesClaveL; }
            set
            {
                otrasRetribucionesClaveL = value;
                NotifyOfPropertyChange(() => OtrasRetribucionesClaveL);

                if (otrasRetribucionesClaveL != null)
                    TributaIRPFEnEspecie = false;
            }
        }

        /// <summary>
        /// When true, this writes the backing fields directly instead of calling the setters. That
        /// makes TributaIRPFEnEspecie true even if TributaIRPF is false or null, because the
        /// PagoEnEspecie recompute is skipped. It then raises the two notifications by hand.
        /// </summary>
        public bool? AportacionesEmpresaFondosPensiones
        {
            get { return aportacionesEmpresaFondosPensiones; }
            set
            {
                aportacionesEmpresaFondosPensiones = value;
                NotifyOfPropertyChange(() => AportacionesEmpresaFondosPensiones);

                if (aportacionesEmpresaFondosPensiones.GetValueOrDefault())
                {
                    tributaIRPFEnEspecie = true;
                    pagoEnEspecie = true;
                    NotifyOfPropertyChange(() => TributaIRPFEnEspecie);
                    NotifyOfPropertyChange(() => PagoEnEspecie);
                }
            }
        }


        public bool? ReduccionesIrregularidad
        {
            get { return reduccionesIrregularidad; }
            set
            {
                if (value.Equals(reduccionesIrregularidad)) return;
                reduccionesIrregularidad = value;
                NotifyOfPropertyChange(() => ReduccionesIrregularidad);
            }
        }

        /// <summary>
        /// The four allowance flags are mutually exclusive. Setting one to true sets the other
        /// three to false through their setters. Those nested calls pass false, so they do not
        /// cascade further, and this flag notifies only after the others. The lifted != operator
        /// treats null and false as different, so a change from null to false still notifies.
        /// </summary>
        public bool? DietaPernoctacionEspaña
        {
            get { return dietaPernoctacionEspaña; }
            set
            {
                var estadoAnterior = dietaPernoctacionEspaña;

                if (value != estadoAnterior)
                {
                    dietaPernoctacionEspaña = value;

                    if (dietaPernoctacionEspaña.HasValue && dietaPernoctacionEspaña.Value)
                    {
                        DietaSinPernoctacionEspaña = false;
                        DietaPernoctacionExtranjero = false;
                        DietaSinPernoctacionExtranjero = false;
                    }

                    NotifyOfPropertyChange(() => DietaPernoctacionEspaña);
                }
            }
        }

        /// <summary>
        /// Follows the same exclusivity rule as DietaPernoctacionEspaña, applied to the other three
        /// allowance flags.
        /// </summary>
        public bool? DietaSinPernoctacionEspaña
        {
            get { return dietaSinPernoctacionEspaña; }
            set
            {
                var estadoAnterior = dietaSinPernoctacionEspaña;

                if (value != estadoAnterior)
                {
                    dietaSinPernoctacionEspaña = value;

                    if (dietaSinPernoctacionEspaña.HasValue && dietaSinPernoctacionEspaña.Value)
                    {
                        DietaPernoctacionEspaña = false;
                        DietaPernoctacionExtranjero = false;
                        DietaSinPernoctacionExtranjero = false;
                    }

                    NotifyOfPropertyChange(() => DietaSinPernoctacionEspaña);
                }
            }
        }

        /// <summary>
        /// Follows the same exclusivity rule, clearing the two domestic flags and the foreign flag
        /// without overnight stay.
        /// </summary>
        public bool? DietaPernoctacionExtranjero
        {
            get { return dietaPernoctacionExtranjero; }
            set
            {
                var estadoAnterior = dietaPernoctacionExtranjero;

                if (value != estadoAnterior)
                {
                    dietaPernoctacionExtranjero = value;

                    if (dietaPernoctacionExtranjero.HasValue && dietaPernoctacionExtranjero.Value)
                    {
                        DietaPernoctacionEspaña = false;
                        DietaSinPernoctacionEspaña = false;
                        DietaSinPernoctacionExtranjero = false;
                    }

                    NotifyOfPropertyChange(() => DietaPernoctacionExtranjero);
                }
            }
        }

        /// <summary>
        /// Follows the same exclusivity rule, clearing the other three flags when set to true.
        /// </summary>
        public bool? DietaSinPernoctacionExtranjero
        {
            get { return dietaSinPernoctacionExtranjero; }
            set
            {
                var estadoAnterior = dietaSinPernoctacionExtranjero;

                if (value != estadoAnterior)
                {
                    dietaSinPernoctacionExtranjero = value;

                    if (dietaSinPernoctacionExtranjero.HasValue && dietaSinPernoctacionExtranjero.Value)
                    {
                        DietaPernoctacionEspaña = false;
                        DietaSinPernoctacionEspaña = false;
                        DietaPernoctacionExtranjero = false;
                    }

                    NotifyOfPropertyChange(() => DietaSinPernoctacionExtranjero);
                }
            }
        }

        /// <summary>
        /// This is true when any allowance flag is true, with null counting as false. It raises no
        /// notification of its own when those flags change.
        /// </summary>
        public bool Dietas => DietaPernoctacionEspaña.GetValueOrDefault() || DietaPernoctacionExtranjero.GetValueOrDefault() || DietaSinPernoctacionEspaña.GetValueOrDefault() || DietaSinPernoctacionExtranjero.GetValueOrDefault();

        public ConceptoCRADto ConceptoCRA
        {
            get { return conceptoCra; }
            set
            {
                // The check compares instances, not contents. Assigning a different object with
                // equal data still notifies, while reassigning the same object does not.
                if (ReferenceEquals(value, conceptoCra)) return;
                conceptoCra = value;
                NotifyOfPropertyChange(() => ConceptoCRA);
            }
        }

        /// <summary>
        /// This is true unless all twelve months are true. A month that is null counts as false.
        /// For example, if every month is true except CalcularMes07, which is null, the result is
        /// true. If all twelve are true, the result is false. It raises no notification when a
        /// month flag changes.
        /// </summary>
        public bool ConceptoPeriodico => (CalcularMes01.GetValueOrDefault() && CalcularMes02.GetValueOrDefault() && CalcularMes03.GetValueOrDefault() && CalcularMes04.GetValueOrDefault() && CalcularMes05.GetValueOrDefault() && CalcularMes06.GetValueOrDefault() && CalcularMes07.GetValueOrDefault() &&
                                         CalcularMes08.GetValueOrDefault() && CalcularMes09.GetValueOrDefault() && CalcularMes10.GetValueOrDefault() && CalcularMes11.GetValueOrDefault() && CalcularMes12.GetValueOrDefault()) == false;

        public bool? CalcularMes01
        {
            get { return calcularMes01; }
            set
            {
                if (value.Equals(calcularMes01)) return;
                calcularMes01 = value;
                NotifyOfPropertyChange(() => CalcularMes01);
            }
        }

        public bool? CalcularMes02
        {
            get { return calcularMes02; }
            set
            {
                if (value.Equals(calcularMes02)) return;
                calcularMes02 = value;
                NotifyOfPropertyChange(() => CalcularMes02);
            }
        }

        public bool? CalcularMes03
        {
            get { return calcularMes03; }
            set
            {
                if (value.Equals(calcularMes03)) return;
                calcularMes03 = value;
                NotifyOfPropertyChange(() => CalcularMes03);
            }
        }

        public bool? CalcularMes04
        {
            get { return calcularMes04; }
            set
            {
                if (value.Equals(calcularMes04)) return;
                calcularMes04 = value;
                NotifyOfPropertyChange(() => CalcularMes04);
            }
        }

        public bool? CalcularMes05
        {
            get { return calcularMes05; }
            set
            {
                if (value.Equals(calcularMes05)) return;
                calcularMes05 = value;
                NotifyOfPropertyChange(() => CalcularMes05);
            }
        }

        public bool? CalcularMes06
        {
            get { return calcularMes06; }
            set
            {
                if (value.Equals(calcularMes06)) return;
                calcularMes06 = value;
                NotifyOfPropertyChange(() => CalcularMes06);
            }
        }

        public bool? CalcularMes07
        {
            get { return calcularMes07; }
            set
            {
                if (value.Equals(calcularMes07)) return;
                calcularMes07 = value;
                NotifyOfPropertyChange(() => CalcularMes07);
            }
        }

        public bool? CalcularMes08
        {
            get { return calcularMes08; }
            set
            {
                if (value.Equals(calcularMes08)) return;
                calcularMes08 = value;
                NotifyOfPropertyChange(() => CalcularMes08);
            }
        }

        public bool? CalcularMes09
        {
            get { return calcularMes09; }
            set
            {
                if (value.Equals(calcularMes09)) return;
                calcularMes09 = value;
                NotifyOfPropertyChange(() => CalcularMes09);
            }
        }

        public bool? CalcularMes10
        {
            get { return calcularMes10; }
            set
            {
                if (value.Equals(calcularMes10)) return;
                calcularMes10 = value;
                NotifyOfPropertyChange(() => CalcularMes10);
            }
        }

        public bool? CalcularMes11
        {
            get { return calcularMes11; }
            set
            {
                if (value.Equals(calcularMes11)) return;
                calcularMes11 = value;
                NotifyOfPropertyChange(() => CalcularMes11);
            }
        }

        public bool? CalcularMes12
        {
            get { return calcularMes12; }
            set
            {
                if (value.Equals(calcularMes12)) return;
                calcularMes12 = value;
                NotifyOfPropertyChange(() => CalcularMes12);
            }
        }

        public bool GastoDeducibleIRPF
        {
            get { return gastoDeducibleIRPF; }
            set
            {
                gastoDeducibleIRPF = value;
                NotifyOfPropertyChange(() => GastoDeducibleIRPF);
            }
        }

        /// <summary>
        /// There is no equality guard, so each assignment notifies, even when the selection state
        /// is unchanged.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        /// <summary>
        /// This flag is independent of ComplementoNoSalarial. No setter here keeps the two
        /// exclusive, so both can be true.
        /// </summary>
        public bool ComplementoSalarial
        {
            get { return complementoSalarial; }
            set
            {
                if (value != complementoSalarial)
                {
                    complementoSalarial = value;
                    NotifyOfPropertyChange(() => ComplementoSalarial);
                }
            }
        }

        public bool ComplementoNoSalarial
        {
            get { return complementoNoSalarial; }
            set
            {
                if (value != complementoNoSalarial)
                {
                    complementoNoSalarial = value;
                    NotifyOfPropertyChange(() => ComplementoNoSalarial);
                }
            }
        }

        public string CodAppExt
        {
            get { return codAppExt; }
            set
            {
                if (value != codAppExt)
                {
                    codAppExt = value;
                    NotifyOfPropertyChange(() => CodAppExt);
                }
            }
        }

        public bool MesVencido
        {
            get { return mesVencido; }
            set
            {
                if (value == mesVencido) return;
                mesVencido = value;
                NotifyOfPropertyChange(() => MesVencido);
            }
        }

        /// <summary>
        /// If all three flags are already false or null, the method returns quietly and shows no
        /// message. Otherwise it sets each of them to false through its setter. The TributaIRPF
        /// setter therefore also recomputes TributaIRPFEnEspecie to false. The method then shows a
        /// message box whose translated text is formatted with Codigo as argument 0 and Descripcion
        /// as argument 1.
        /// </summary>
        public void UnmarkContingencias()
        {
            if (!ContigenciasComunes.GetValueOrDefault() && !ContingenciasProfesionales.GetValueOrDefault() && !TributaIRPF.GetValueOrDefault()) return;
            ContigenciasComunes = false;
            ContingenciasProfesionales = false;
            TributaIRPF = false;
            var caption = ResourceProviderFactory.TranslateLabel("MantenimientoConceptosSalariales");
            var text = string.Format(ResourceProviderFactory.TranslateLabel("DietaPernoctacionMensaje"), Codigo, Descripcion);
            DisplayMessagesHelper.ShowMessageBox(caption, text);
        }

        /// <summary>
        ///     Mostramos el conceptoSalarial como Codigo - Descripcion
        ///     Utilizamos <see cref="CultureInfo.CurrentCulture" /> para obtener los caracteres de separación adecuados en el cultureInfo actual.
        /// </summary>
        /// <returns>Descripcion</returns>
        public override string ToString()
        {
            // DescripcionReducida takes priority over Descripcion. For example, a Codigo of 12
            // with a reduced description of "Plus" gives "12 - Plus". When both descriptions are
            // null or empty, the result is just "12".
            if (!String.IsNullOrEmpty(DescripcionReducida))
                return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, DescripcionReducida);
            if (!String.IsNullOrEmpty(Descripcion))
                return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
            return String.Format(CultureInfo.CurrentCulture, "{0}", Codigo);
        }

        /// <summary>
        /// Copia los valores desde un concepto Salarial del calendario de convenio a un concepto Salarial de empresa y resetea la clave L.
        /// </summary>
        public void CopiarOtrasRetribucionesClaveL(SubClavePercepcionIrpfDto nuevo)
        {
            // This writes the backing field directly. Unlike the OtrasRetribucionesClaveL setter,
            // it raises no notification and does not change TributaIRPFEnEspecie.
            otrasRetribucionesClaveL = nuevo;
        }

        #endregion

        #region Conceptos Salariales

        public decimal? PorcentajeIncremento
        {
            // The getter passes the stored value through ValueOrNull, while the setter compares
            // the incoming value against the raw field.
            get { return porcentajeIncremento.ValueOrNull(); }
            set
            {
                if (value != porcentajeIncremento)
                {
                    porcentajeIncremento = value;
                    NotifyOfPropertyChange(() => PorcentajeIncremento);
                }
            }
        }

        /// <summary>
        /// Assigning true clears Excluir through its field and notifies it, so Incluir and Excluir
        /// are never both true after either setter runs. Assigning false leaves Excluir as it is,
        /// so both can be false.
        /// </summary>
        public bool Incluir
        {
            get { return incluir; }
            set
            {
                if (value != incluir)
                {
                    incluir = value;
                    if (incluir)
                    {
                        excluir = false;
                        NotifyOfPropertyChange(() => Excluir);
                    }
                    NotifyOfPropertyChange(() => Incluir);
                }
            }
        }

        /// <summary>
        /// This mirrors Incluir. Setting it to true clears incluir directly and notifies Incluir
        /// before notifying Excluir.
        /// </summary>
        public bool Excluir
        {
            get { return excluir; }
            set
            {
                if (value != excluir)
                {
                    excluir = value;
                    if (excluir)
                    {
                        incluir = false;
                        NotifyOfPropertyChange(() => Incluir);
                    }
                    NotifyOfPropertyChange(() => Excluir);
                }
            }
        }

        /// <summary>
        /// Setting this to true clears absorcion through its field and raises both notifications.
        /// The two flags can both be false but are never both true after either setter runs.
        /// </summary>
        public bool CuentaConvenio
        {
            get { return cuentaConvenio; }
            set
            {
                if (value != cuentaConvenio)
                {
                    cuentaConvenio = value;
                    if (cuentaConvenio)
                    {
                        absorcion = false;
                        NotifyOfPropertyChange(() => Absorcion);
                    }
                    NotifyOfPropertyChange(() => CuentaConvenio);
                }
            }
        }

        /// <summary>
        /// This mirrors CuentaConvenio. Setting it to true clears cuentaConvenio and notifies
        /// CuentaConvenio first.
        /// </summary>
        public bool Absorcion
        {
            get { return absorcion; }
            set
            {
                if (value != absorcion)
                {
                    absorcion = value;
                    if (absorcion)
                    {
                        cuentaConvenio = false;
                        NotifyOfPropertyChange(() => CuentaConvenio);
                    }
                    NotifyOfPropertyChange(() => Absorcion);
                }
            }
        }

        #endregion
    }
}
