/*
 * Holds one recipient row of a declaration record as a property bag: identity, amounts, family
 * counts, address, payment and loan data, with RegistroModelo named as its mapping source. Most
 * properties keep a private field and a setter that stores the value and calls
 * NotifyOfPropertyChange only when it differs from the stored one; a few plain or auto-properties
 * store without notifying. The Enable* booleans keep no state of their own. They are recomputed on
 * every read from Clave, FisicaJuridica, Pendiente, Pago, Codigo, TipoCodigo and Compensaciones,
 * so each setter of those inputs also announces the flags that read it. No call order is required
 * after either constructor.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using System;

namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// The attribute names RegistroModelo as the source type; the class holds no conversion code of
    /// its own, only fields, setters and derived flags.
    /// </summary>
    [MapFrom(typeof(RegistroModelo))]
    public class RegistroModeloDto: BaseDto
    {
        /// <summary>
        /// Backing field for NIF; null after the parameterless constructor.
        /// </summary>
        private string nif;
        public string NIF
        {
            get
            {
                return nif;
            }
            set
            {
                // String != is an ordinal, case-sensitive value comparison: assigning the same
                // text again does nothing, while changing "a1" to "A1" counts as a change and
                // notifies.
                if (value != nif)
                {
                    nif = value;
                    // The lambda names the property to NotifyOfPropertyChange, so the notification
                    // carries NIF rather than the field name nif.
                    NotifyOfPropertyChange(() => NIF);
                }
            }
        }
        private string nombreCompleto;
        public string NombreCompleto
        {
            get
            {
                return nombreCompleto;
            }
            set
            {
                // Same guard as NIF: reassigning an equal name raises nothing.
                if (value != nombreCompleto)
                {
                    nombreCompleto = value;
                    NotifyOfPropertyChange(() => NombreCompleto);
                }
            }
        }
        /// <summary>
        /// NIF and NombreCompleto go through their notifying setters, while Mes and
        /// CodigoTrabajador use plain setters and raise nothing. Nothing is validated: passing null
        /// for nifCif leaves nif null, and since null != null is false, no notification is raised
        /// for it.
        /// </summary>
        public RegistroModeloDto(string nifCif, string nombreCompleto, string mes, string codigoTrabajador)
        {
            NIF = nifCif;
            NombreCompleto = nombreCompleto;
            Mes = mes;
            CodigoTrabajador = codigoTrabajador;
        }

        /// <summary>
        /// Leaves every field at its default: strings null, decimals and ints 0, bools false,
        /// nullable values null; Subclave still reads as an empty string.
        /// </summary>
        public RegistroModeloDto()
        {
        }

        /// <summary>
        /// CodigoTrabajador and Mes below have no change notification, so later assignments to them
        /// reach no listener of NotifyOfPropertyChange.
        /// </summary>
        string codigoTrabajador;
        public string CodigoTrabajador { get => codigoTrabajador; set => codigoTrabajador = value; }
        string mes;
        public string Mes { get => mes; set => mes = value; }
        /// <summary>
        /// The contribution to a pension plan declared for the recipient (form 345).
        /// </summary>
        public decimal ImportePlan { get; set; }

        /// <summary>
        /// The pension plan of the contribution (form 345): its name, fund and registry numbers.
        /// </summary>
        public string DenominacionPlan { get; set; }

        /// <summary>
        /// Like ImportePlan and DenominacionPlan, this and the auto-properties that follow, up to
        /// RendimientosNoSuperior60, store values without any notification.
        /// </summary>
        public string NumeroRegistroFondoPension { get; set; }

        public string NifFondoPension { get; set; }

        public string NifRegistroFondoPension { get; set; }

        public string NifBeneficiarioPersonaDiscapacidad { get; set; }

        public bool ReintegroExcesoAportaciones { get; set; }

        public bool RendimientosNoSuperior60 { get; set; }
        /// <summary>
        /// Unlike the other notifying properties, this setter has no equality guard: every
        /// assignment, even of the value already stored, calls NotifyOfPropertyChange.
        /// </summary>
        private string tipoPercepcion;
        public string TipoPercepcion
        {
            get
            {
                return tipoPercepcion;
            }
            set
            {
                tipoPercepcion = value;
                NotifyOfPropertyChange(() => TipoPercepcion);
            }
        }
        private decimal percepcion;
        public decimal Percepcion
        {
            get
            {
                return percepcion;
            }
            set
            {
                // Decimal != compares numeric value and ignores scale, so changing 10.0m to 10.00m
                // is not a change: nothing is stored or notified and the old scale stays.
                if (value != percepcion)
                {
                    percepcion = value;
                    NotifyOfPropertyChange(() => Percepcion);
                }
            }
        }
        private decimal retenciones;
        public decimal Retenciones
        {
            get
            {
                return retenciones;
            }
            set
            {
                // Operands are reversed compared with Percepcion, but the comparison and its
                // effect are the same.
                if (retenciones != value)
                {
                    retenciones = value;
                    NotifyOfPropertyChange(() => Retenciones);
                }
            }
        }
        private decimal valoracion;
        public decimal Valoracion
        {
            get
            {
                return valoracion;
            }
            set
            {
                // Same value-based decimal guard; there is no range check, so negative amounts are
                // stored as given.
                if (valoracion != value)
                {
                    valoracion = value;
                    NotifyOfPropertyChange(() => Valoracion);
                }
            }
        }
        private decimal ingresoACuenta;
        public decimal IngresoACuenta
        {
            get
            {
                return ingresoACuenta;
            }
            set
            {
                // Stored independently of Percepcion and Retenciones; nothing in this class
                // derives one amount from another.
                if (value != ingresoACuenta)
                {
                    ingresoACuenta = value;
                    NotifyOfPropertyChange(() => IngresoACuenta);
                }
            }
        }
        private decimal ingresoACuentaRepercutido;
        public decimal IngresoACuentaRepercutido
        {
            get
            {
                return ingresoACuentaRepercutido;
            }
            set
            {
                // Same guard; the value is taken as given with no rounding.
                if (value != ingresoACuentaRepercutido)
                {
                    ingresoACuentaRepercutido = value;
                    NotifyOfPropertyChange(() => IngresoACuentaRepercutido);
                }
            }
        }

        private string clave;
        public string Clave
        {
            get
            {
                return clave;
            }
            set
            {
                // Clave feeds two derived flags, so after its own notification the setter also
                // announces EnableOtrosDatos296 and EnableMediador. A new computed property that
                // reads Clave must be announced here too, or listeners keep its old value.
                if (value != clave)
                {
                    clave = value;
                    NotifyOfPropertyChange(() => Clave);

                    NotifyOfPropertyChange(() => EnableOtrosDatos296);
                    NotifyOfPropertyChange(() => EnableMediador);
                }
            }
        }

        private string subclave;
        public string Subclave
        {
            // Null and empty both read back as string.Empty, so callers never get null from
            // Subclave.
            get { return string.IsNullOrEmpty(subclave) ? string.Empty : subclave; }
            set
            {
                // The guard compares against the raw field, not the getter: with the field null,
                // assigning "" passes ("" != null), stores "" and notifies, even though the getter
                // returned "" before and after.
                if (value != subclave)
                {
                    subclave = value;
                    NotifyOfPropertyChange(() => Subclave);
                }
            }
        }
        /// <summary>
        /// The ILT amounts parallel Percepcion, Retenciones, Valoracion, IngresoACuenta and
        /// IngresoACuentaRepercutido; each has its own field and guard and none is computed from
        /// the others.
        /// </summary>
        private decimal iLTPercepcion;
        public decimal ILTPercepcion
        {
            get
            {
                return iLTPercepcion;
            }
            set
            {
                // Same decimal value guard as Percepcion, so a scale-only change is ignored.
                if (value != iLTPercepcion)
                {
                    iLTPercepcion = value;
                    NotifyOfPropertyChange(() => ILTPercepcion);
                }
            }
        }
        private decimal iLTRetenciones;
        public decimal ILTRetenciones
        {
            get
            {
                return iLTRetenciones;
            }
            set
            {
                // Stored separately from Retenciones; setting one never touches the other.
                if (value != iLTRetenciones)
                {
                    iLTRetenciones = value;
                    NotifyOfPropertyChange(() => ILTRetenciones);
                }
            }
        }
        private decimal iLTValoracion;
        public decimal ILTValoracion
        {
            get
            {
                return iLTValoracion;
            }
            set
            {
                // Same guard pattern; no range check.
                if (value != iLTValoracion)
                {
                    iLTValoracion = value;
                    NotifyOfPropertyChange(() => ILTValoracion);
                }
            }
        }
        private decimal iLTIngresoACuenta;
        public decimal ILTIngresoACuenta
        {
            get
            {
                return iLTIngresoACuenta;
            }
            set
            {
                // Same guard pattern; no range check.
                if (value != iLTIngresoACuenta)
                {
                    iLTIngresoACuenta = value;
                    NotifyOfPropertyChange(() => ILTIngresoACuenta);
                }
            }
        }
        private decimal iLTIngresoACuentaRepercutido;
        public decimal ILTIngresoACuentaRepercutido
        {
            get
            {
                return iLTIngresoACuentaRepercutido;
            }
            set
            {
                // Same guard pattern; no range check.
                if (value != iLTIngresoACuentaRepercutido)
                {
                    iLTIngresoACuentaRepercutido = value;
                    NotifyOfPropertyChange(() => ILTIngresoACuentaRepercutido);
                }
            }
        }
        private int tipoContrato;
        public int TipoContrato
        {
            get
            {
                return tipoContrato;
            }
            set
            {
                // Any int is accepted; the class does not restrict it to a set of codes.
                if (value != tipoContrato)
                {
                    tipoContrato = value;
                    NotifyOfPropertyChange(() => TipoContrato);
                }
            }
        }
        private decimal reduccionesAplicables;
        public decimal ReduccionesAplicables
        {
            get
            {
                return reduccionesAplicables;
            }
            set
            {
                // No range check; zero and negative values are stored as given.
                if (value != reduccionesAplicables)
                {
                    reduccionesAplicables = value;
                    NotifyOfPropertyChange(() => ReduccionesAplicables);
                }
            }
        }
        private decimal gastosDeducibles;
        public decimal GastosDeducibles
        {
            get
            {
                return gastosDeducibles;
            }
            set
            {
                // Same decimal guard; independent of ReduccionesAplicables.
                if (value != gastosDeducibles)
                {
                    gastosDeducibles = value;
                    NotifyOfPropertyChange(() => GastosDeducibles);
                }
            }
        }
        private decimal pensionesCompensatorias;
        public decimal PensionesCompensatorias
        {
            get
            {
                return pensionesCompensatorias;
            }
            set
            {
                // Same guard with operands reversed; the effect is unchanged.
                if (pensionesCompensatorias != value)
                {
                    pensionesCompensatorias = value;
                    NotifyOfPropertyChange(() => PensionesCompensatorias);
                }
            }
        }
        private decimal anualidadesPorAlimentos;
        public decimal AnualidadesPorAlimentos
        {
            get
            {
                return anualidadesPorAlimentos;
            }
            set
            {
                // Same guard; independent of PensionesCompensatorias.
                if (anualidadesPorAlimentos != value)
                {
                    anualidadesPorAlimentos = value;
                    NotifyOfPropertyChange(() => AnualidadesPorAlimentos);
                }
            }
        }
        private int? ejercicioDevengo;
        public int? EjercicioDevengo
        {
            get
            {
                // Both branches yield the stored value, so the getter returns the field as is:
                // null stays null and 5 stays 5.
                return ejercicioDevengo == null ? ejercicioDevengo : ejercicioDevengo.Value;
            }
            set
            {
                // Lifted != on int?: null to null is no change, null to 5 or 5 to null is a change
                // and notifies.
                if (value != ejercicioDevengo)
                {
                    ejercicioDevengo = value;
                    NotifyOfPropertyChange(() => EjercicioDevengo);
                }
            }
        }
        /// <summary>
        /// No field: the result is recomputed on each read and is true when the trimmed result of
        /// Pendiente.Safe() is null or empty. The Pendiente setter is what announces it.
        /// </summary>
        public bool EnableEjercicioDevengo
        {
            get
            {
                return string.IsNullOrEmpty(Pendiente.Safe().Trim());
            }
        }
        private string nifRepresentante;
        public string NifRepresentante
        {
            get
            {
                return nifRepresentante;
            }
            set
            {
                // Same ordinal string guard as NIF.
                if (value != nifRepresentante)
                {
                    nifRepresentante = value;
                    NotifyOfPropertyChange(() => NifRepresentante);
                }
            }
        }
        private string codigoProvincia;
        public string CodigoProvincia
        {
            get
            {
                return codigoProvincia;
            }
            set
            {
                // Kept apart from Provincia; nothing here keeps the code and the name in step.
                if (value != codigoProvincia)
                {
                    codigoProvincia = value;
                    NotifyOfPropertyChange(() => CodigoProvincia);
                }
            }
        }
        private int? anyoNacimiento;
        public int? AnyoNacimiento
        {
            get
            {
                // As with EjercicioDevengo, both branches return the stored value. AnyoNacimiento
                // is not derived from FechaNacimiento; the two are set separately.
                return anyoNacimiento == null ? anyoNacimiento : anyoNacimiento.Value;
            }
            set
            {
                if (value != anyoNacimiento)
                {
                    anyoNacimiento = value;
                    NotifyOfPropertyChange(() => AnyoNacimiento);
                }
            }
        }
        private int situacionFamiliar;
        public int SituacionFamiliar
        {
            get
            {
                return situacionFamiliar;
            }
            set
            {
                // Any int is stored; no set of valid values is enforced.
                if (value != situacionFamiliar)
                {
                    situacionFamiliar = value;
                    NotifyOfPropertyChange(() => SituacionFamiliar);
                }
            }
        }
        private string nifConyuge;
        public string NifConyuge
        {
            get
            {
                return nifConyuge;
            }
            set
            {
                // Same ordinal string guard; no format check on the identifier.
                if (value != nifConyuge)
                {
                    nifConyuge = value;
                    NotifyOfPropertyChange(() => NifConyuge);
                }
            }
        }
        private int discapacidad;
        public int Discapacidad
        {
            get
            {
                return discapacidad;
            }
            set
            {
                // Any int is stored; no range is enforced.
                if (value != discapacidad)
                {
                    discapacidad = value;
                    NotifyOfPropertyChange(() => Discapacidad);
                }
            }
        }
        private bool movilidadGeografica;
        public bool MovilidadGeografica
        {
            get
            {
                return movilidadGeografica;
            }
            set
            {
                // Bool guard: reassigning the current value raises nothing.
                if (value != movilidadGeografica)
                {
                    movilidadGeografica = value;
                    NotifyOfPropertyChange(() => MovilidadGeografica);
                }
            }
        }
        private bool prestamoVivienda;
        public bool PrestamoVivienda
        {
            get
            {
                return prestamoVivienda;
            }
            set
            {
                // Same bool guard.
                if (value != prestamoVivienda)
                {
                    prestamoVivienda = value;
                    NotifyOfPropertyChange(() => PrestamoVivienda);
                }
            }
        }
        private bool ceutaOMelilla;
        public bool CeutaOMelilla
        {
            get
            {
                return ceutaOMelilla;
            }
            set
            {
                // Same bool guard.
                if (value != ceutaOMelilla)
                {
                    ceutaOMelilla = value;
                    NotifyOfPropertyChange(() => CeutaOMelilla);
                }
            }
        }
        /// <summary>
        /// The descendant and ascendant counts below are plain ints with the same guard and no
        /// range check: negative counts are stored as given, and the counts are not checked against
        /// one another.
        /// </summary>
        private int descendientesMenos3;
        public int DescendientesMenos3
        {
            get
            {
                return descendientesMenos3;
            }
            set
            {
                if (value != descendientesMenos3)
                {
                    descendientesMenos3 = value;
                    NotifyOfPropertyChange(() => DescendientesMenos3);
                }
            }
        }
        /// <summary>
        /// Each ...Entero or ...PorEntero count is its own field paired with the count before it;
        /// nothing here checks that it stays at or below its partner.
        /// </summary>
        private int descendientesMenos3PorEntero;
        public int DescendientesMenos3PorEntero
        {
            get
            {
                return descendientesMenos3PorEntero;
            }
            set
            {
                if (value != descendientesMenos3PorEntero)
                {
                    descendientesMenos3PorEntero = value;
                    NotifyOfPropertyChange(() => DescendientesMenos3PorEntero);
                }
            }
        }
        private int descendientesMas3;
        public int DescendientesMas3
        {
            get
            {
                return descendientesMas3;
            }
            set
            {
                if (value != descendientesMas3)
                {
                    descendientesMas3 = value;
                    NotifyOfPropertyChange(() => DescendientesMas3);
                }
            }
        }
        private int descendientesMas3PorEntero;
        public int DescendientesMas3PorEntero
        {
            get
            {
                return descendientesMas3PorEntero;
            }
            set
            {
                if (value != descendientesMas3PorEntero)
                {
                    descendientesMas3PorEntero = value;
                    NotifyOfPropertyChange(() => DescendientesMas3PorEntero);
                }
            }
        }
        /// <summary>
        /// Same int guard; independent of the age-based counts above.
        /// </summary>
        private int descendientesDisc33_65;
        public int DescendientesDisc33_65
        {
            get
            {
                return descendientesDisc33_65;
            }
            set
            {
                if (value != descendientesDisc33_65)
                {
                    descendientesDisc33_65 = value;
                    NotifyOfPropertyChange(() => DescendientesDisc33_65);
                }
            }
        }
        private int descendientesDisc33_65Entero;
        public int DescendientesDisc33_65Entero
        {
            get
            {
                return descendientesDisc33_65Entero;
            }
            set
            {
                if (value != descendientesDisc33_65Entero)
                {
                    descendientesDisc33_65Entero = value;
                    NotifyOfPropertyChange(() => DescendientesDisc33_65Entero);
                }
            }
        }
        /// <summary>
        /// Same int guard; no link to DescendientesDisc33_65 is kept.
        /// </summary>
        private int descendientesDisc33_65MovRed;
        public int DescendientesDisc33_65MovRed
        {
            get
            {
                return descendientesDisc33_65MovRed;
            }
            set
            {
                if (value != descendientesDisc33_65MovRed)
                {
                    descendientesDisc33_65MovRed = value;
                    NotifyOfPropertyChange(() => DescendientesDisc33_65MovRed);
                }
            }
        }
        private int descendientesDisc33_65MovRedEntero;
        public int DescendientesDisc33_65MovRedEntero
        {
            get
            {
                return descendientesDisc33_65MovRedEntero;
            }
            set
            {
                if (value != descendientesDisc33_65MovRedEntero)
                {
                    descendientesDisc33_65MovRedEntero = value;
                    NotifyOfPropertyChange(() => DescendientesDisc33_65MovRedEntero);
                }
            }
        }
        /// <summary>
        /// Same int guard.
        /// </summary>
        private int descendientesDiscMas65;
        public int DescendientesDiscMas65
        {
            get
            {
                return descendientesDiscMas65;
            }
            set
            {
                if (value != descendientesDiscMas65)
                {
                    descendientesDiscMas65 = value;
                    NotifyOfPropertyChange(() => DescendientesDiscMas65);
                }
            }
        }
        private int descendientesDiscMas65Entero;
        public int DescendientesDiscMas65Entero
        {
            get
            {
                return descendientesDiscMas65Entero;
            }
            set
            {
                if (value != descendientesDiscMas65Entero)
                {
                    descendientesDiscMas65Entero = value;
                    NotifyOfPropertyChange(() => DescendientesDiscMas65Entero);
                }
            }
        }
        /// <summary>
        /// Stored independently: nothing in this class sums the descendant counts into
        /// TotalDescendientes, so it changes only when assigned.
        /// </summary>
        private int totalDescendientes;
        public int TotalDescendientes
        {
            get
            {
                return totalDescendientes;
            }
            set
            {
                if (value != totalDescendientes)
                {
                    totalDescendientes = value;
                    NotifyOfPropertyChange(() => TotalDescendientes);
                }
            }
        }
        /// <summary>
        /// The ascendant counts follow the same pattern as the descendant ones: plain int fields
        /// with equality guards and no range check.
        /// </summary>
        private int ascendientesMenos75;
        public int AscendientesMenos75
        {
            get
            {
                return ascendientesMenos75;
            }
            set
            {
                if (value != ascendientesMenos75)
                {
                    ascendientesMenos75 = value;
                    NotifyOfPropertyChange(() => AscendientesMenos75);
                }
            }
        }
        private int ascendientesMenos75Entero;
        public int AscendientesMenos75Entero
        {
            get
            {
                return ascendientesMenos75Entero;
            }
            set
            {
                if (value != ascendientesMenos75Entero)
                {
                    ascendientesMenos75Entero = value;
                    NotifyOfPropertyChange(() => AscendientesMenos75Entero);
                }
            }
        }
        /// <summary>
        /// Same int guard.
        /// </summary>
        private int ascendientesMas75;
        public int AscendientesMas75
        {
            get
            {
                return ascendientesMas75;
            }
            set
            {
                if (value != ascendientesMas75)
                {
                    ascendientesMas75 = value;
                    NotifyOfPropertyChange(() => AscendientesMas75);
                }
            }
        }
        private int ascendientesMas75Entero;
        public int AscendientesMas75Entero
        {
            get
            {
                return ascendientesMas75Entero;
            }
            set
            {
                if (value != ascendientesMas75Entero)
                {
                    ascendientesMas75Entero = value;
                    NotifyOfPropertyChange(() => AscendientesMas75Entero);
                }
            }
        }
        /// <summary>
        /// Same int guard.
        /// </summary>
        private int ascendientesDisc33_65;
        public int AscendientesDisc33_65
        {
            get
            {
                return ascendientesDisc33_65;
            }
            set
            {
                if (value != ascendientesDisc33_65)
                {
                    ascendientesDisc33_65 = value;
                    NotifyOfPropertyChange(() => AscendientesDisc33_65);
                }
            }
        }
        private int ascendientesDisc33_65Entero;
        public int AscendientesDisc33_65Entero
        {
            get
            {
                return ascendientesDisc33_65Entero;
            }
            set
            {
                if (value != ascendientesDisc33_65Entero)
                {
                    ascendientesDisc33_65Entero = value;
                    NotifyOfPropertyChange(() => AscendientesDisc33_65Entero);
                }
            }
        }
        /// <summary>
        /// Same int guard; no link to AscendientesDisc33_65 is kept.
        /// </summary>
        private int ascendientesDisc33_65MovRed;
        public int AscendientesDisc33_65MovRed
        {
            get
            {
                return ascendientesDisc33_65MovRed;
            }
            set
            {
                if (value != ascendientesDisc33_65MovRed)
                {
                    ascendientesDisc33_65MovRed = value;
                    NotifyOfPropertyChange(() => AscendientesDisc33_65MovRed);
                }
            }
        }
        private int ascendientesDisc33_65MovRedEntero;
        public int AscendientesDisc33_65MovRedEntero
        {
            get
            {
                return ascendientesDisc33_65MovRedEntero;
            }
            set
            {
                if (value != ascendientesDisc33_65MovRedEntero)
                {
                    ascendientesDisc33_65MovRedEntero = value;
                    NotifyOfPropertyChange(() => AscendientesDisc33_65MovRedEntero);
                }
            }
        }
        /// <summary>
        /// Same int guard.
        /// </summary>
        private int ascendientesDiscMas65;
        public int AscendientesDiscMas65
        {
            get
            {
                return ascendientesDiscMas65;
            }
            set
            {
                if (value != ascendientesDiscMas65)
                {
                    ascendientesDiscMas65 = value;
                    NotifyOfPropertyChange(() => AscendientesDiscMas65);
                }
            }
        }
        private int ascendientesDiscMas65Entero;
        public int AscendientesDiscMas65Entero
        {
            get
            {
                return ascendientesDiscMas65Entero;
            }
            set
            {
                if (value != ascendientesDiscMas65Entero)
                {
                    ascendientesDiscMas65Entero = value;
                    NotifyOfPropertyChange(() => AscendientesDiscMas65Entero);
                }
            }
        }
        /// <summary>
        /// ComputoHijo1 to ComputoHijo3 are separate int fields with no range check and no relation
        /// to the counts above.
        /// </summary>
        private int computoHijo1;
        public int ComputoHijo1
        {
            get
            {
                return computoHijo1;
            }
            set
            {
                if (value != computoHijo1)
                {
                    computoHijo1 = value;
                    NotifyOfPropertyChange(() => ComputoHijo1);
                }
            }
        }
        private int computoHijo2;
        public int ComputoHijo2
        {
            get
            {
                return computoHijo2;
            }
            set
            {
                if (value != computoHijo2)
                {
                    computoHijo2 = value;
                    NotifyOfPropertyChange(() => ComputoHijo2);
                }
            }
        }
        private int computoHijo3;
        public int ComputoHijo3
        {
            get
            {
                return computoHijo3;
            }
            set
            {
                if (value != computoHijo3)
                {
                    computoHijo3 = value;
                    NotifyOfPropertyChange(() => ComputoHijo3);
                }
            }
        }
        /// <summary>
        /// Stored flag only; nothing in this class reads NoDeclarar.
        /// </summary>
        private bool noDeclarar;
        public bool NoDeclarar
        {
            get
            {
                return noDeclarar;
            }
            set
            {
                if (value != noDeclarar)
                {
                    noDeclarar = value;
                    NotifyOfPropertyChange(() => NoDeclarar);
                }
            }
        }
        private string fisicaJuridica;
        public string FisicaJuridica
        {
            get
            {
                return fisicaJuridica;
            }
            set
            {
                // EnableMediador reads FisicaJuridica, so a change here announces it as well. Its
                // test is the exact, case-sensitive "J", so "j" or " J" leave the flag false.
                if (value != fisicaJuridica)
                {
                    fisicaJuridica = value;
                    NotifyOfPropertyChange(() => FisicaJuridica);

                    NotifyOfPropertyChange(() => EnableMediador);
                }
            }
        }
        private DateTime? fechaDevengo;
        public DateTime? FechaDevengo
        {
            get
            {
                // Both branches return the stored value; null stays null.
                return fechaDevengo == null ? fechaDevengo : fechaDevengo.Value;
            }
            set
            {
                // Lifted comparison on DateTime?: null to null is no change, any other difference
                // notifies.
                if (value != fechaDevengo)
                {
                    fechaDevengo = value;
                    NotifyOfPropertyChange(() => FechaDevengo);
                }
            }
        }
        private string naturaleza;
        public string Naturaleza
        {
            get
            {
                return naturaleza;
            }
            set
            {
                // Same ordinal string guard.
                if (value != naturaleza)
                {
                    naturaleza = value;
                    NotifyOfPropertyChange(() => Naturaleza);
                }
            }
        }
        private decimal porcentajeIRPF;
        public decimal PorcentajeIRPF
        {
            get
            {
                return porcentajeIRPF;
            }
            set
            {
                // No range check: 150 or -5 is stored as given.
                if (value != porcentajeIRPF)
                {
                    porcentajeIRPF = value;
                    NotifyOfPropertyChange(() => PorcentajeIRPF);
                }
            }
        }
        private string domicilio;
        public string Domicilio
        {
            get
            {
                return domicilio;
            }
            set
            {
                // The address fields below use the same ordinal string guard and no format check.
                if (value != domicilio)
                {
                    domicilio = value;
                    NotifyOfPropertyChange(() => Domicilio);
                }
            }
        }
        private string complementoDomicilio;
        public string ComplementoDomicilio
        {
            get
            {
                return complementoDomicilio;
            }
            set
            {
                if (value != complementoDomicilio)
                {
                    complementoDomicilio = value;
                    NotifyOfPropertyChange(() => ComplementoDomicilio);
                }
            }
        }
        private string poblacion;
        public string Poblacion
        {
            get
            {
                return poblacion;
            }
            set
            {
                // Same guard.
                if (value != poblacion)
                {
                    poblacion = value;
                    NotifyOfPropertyChange(() => Poblacion);
                }
            }
        }
        private string provincia;
        public string Provincia
        {
            get
            {
                return provincia;
            }
            set
            {
                if (value != provincia)
                {
                    provincia = value;
                    NotifyOfPropertyChange(() => Provincia);
                }
            }
        }
        private string codigoPostal;
        public string CodigoPostal
        {
            get
            {
                return codigoPostal;
            }
            set
            {
                // Same guard; the code is kept as text, so leading zeros survive.
                if (value != codigoPostal)
                {
                    codigoPostal = value;
                    NotifyOfPropertyChange(() => CodigoPostal);
                }
            }
        }
        private string codigoPais;
        public string CodigoPais
        {
            get
            {
                return codigoPais;
            }
            set
            {
                // Same guard; CodigoPais, CodigoPaisNacimiento and PaisResidenciaFiscal are
                // independent fields.
                if (value != codigoPais)
                {
                    codigoPais = value;
                    NotifyOfPropertyChange(() => CodigoPais);
                }
            }
        }
        private string nifPaisResidencia;
        public string NifPaisResidencia
        {
            get
            {
                return nifPaisResidencia;
            }
            set
            {
                // Same guard.
                if (value != nifPaisResidencia)
                {
                    nifPaisResidencia = value;
                    NotifyOfPropertyChange(() => NifPaisResidencia);
                }
            }
        }
        private DateTime? fechaNacimiento;
        public DateTime? FechaNacimiento
        {
            get
            {
                // Both branches return the stored value; FechaNacimiento is not synchronised with
                // AnyoNacimiento.
                return fechaNacimiento == null ? fechaNacimiento : fechaNacimiento.Value;
            }
            set
            {
                if (value != fechaNacimiento)
                {
                    fechaNacimiento = value;
                    NotifyOfPropertyChange(() => FechaNacimiento);
                }
            }
        }
        private string ciudadNacimiento;
        public string CiudadNacimiento
        {
            get
            {
                return ciudadNacimiento;
            }
            set
            {
                // Same guard.
                if (value != ciudadNacimiento)
                {
                    ciudadNacimiento = value;
                    NotifyOfPropertyChange(() => CiudadNacimiento);
                }
            }
        }
        private string codigoPaisNacimiento;
        public string CodigoPaisNacimiento
        {
            get
            {
                return codigoPaisNacimiento;
            }
            set
            {
                // Same guard.
                if (value != codigoPaisNacimiento)
                {
                    codigoPaisNacimiento = value;
                    NotifyOfPropertyChange(() => CodigoPaisNacimiento);
                }
            }
        }
        private string paisResidenciaFiscal;
        public string PaisResidenciaFiscal
        {
            get
            {
                return paisResidenciaFiscal;
            }
            set
            {
                // Same guard.
                if (value != paisResidenciaFiscal)
                {
                    paisResidenciaFiscal = value;
                    NotifyOfPropertyChange(() => PaisResidenciaFiscal);
                }
            }
        }
        private string mediador;
        public string Mediador
        {
            get
            {
                return mediador;
            }
            set
            {
                // Stored whatever EnableMediador says; a false flag neither clears nor blocks the
                // value.
                if (value != mediador)
                {
                    mediador = value;
                    NotifyOfPropertyChange(() => Mediador);
                }
            }
        }

        /// <summary>
        /// Recomputed on each read. With &amp;&amp;, a Clave other than "01" or "02" returns false
        /// at once, without reading FisicaJuridica or Pendiente; Clave "01" with FisicaJuridica "F"
        /// is also false. The Clave, FisicaJuridica and Pendiente setters all announce it.
        /// </summary>
        public bool EnableMediador
        {
            get
            {
                return (Clave == "01" || Clave == "02") &&
                    FisicaJuridica == "J" &&
                    string.IsNullOrEmpty(Pendiente.Safe().Trim());
            }
        }
   
        private int? codigo;
        public int? Codigo
        {
            get
            {
                // The result comes from ValueOrNull() on the stored int?, not from the field
                // directly.
                return codigo.ValueOrNull();
            }
            set
            {
                if (value != codigo)
                {
                    codigo = value;
                    NotifyOfPropertyChange(() => Codigo);
                    // EnableCodigoEmisor reads Codigo, so a change here must announce it too.
                    NotifyOfPropertyChange(() => EnableCodigoEmisor);
                }
            }
        }

        /// <summary>
        /// Recomputed on each read from Pago.Safe() compared with 2; the Pago setter announces it.
        /// </summary>
        public bool EnableCodigoAndTipoCodigo
        {
            get
            {
                return Pago.Safe() == 2;
            }           
        }

        private string codigoEmisor;
        public string CodigoEmisor
        {
            get
            {
                return codigoEmisor;
            }
            set
            {
                // Stored whatever EnableCodigoEmisor says; the flag does not clear it.
                if (value != codigoEmisor)
                {
                    codigoEmisor = value;
                    NotifyOfPropertyChange(() => CodigoEmisor);
                }
            }
        }

        /// <summary>
        /// True when the Codigo getter yields a non-null value; announced by the Codigo setter.
        /// </summary>
        public bool EnableCodigoEmisor
        {
            get
            {
                return Codigo.HasValue;
            }
        }

        private int? pago;
        public int? Pago
        {
            get
            {
                // Read through ValueOrNull(), like Codigo.
                return pago.ValueOrNull();
            }
            set
            {
                if (value != pago)
                {
                    pago = value;
                    NotifyOfPropertyChange(() => Pago);
                    // EnableCodigoAndTipoCodigo reads Pago, so it is announced after Pago itself.
                    NotifyOfPropertyChange(() => EnableCodigoAndTipoCodigo);
                }
            }
        }
        private string tipoCodigo;
        public string TipoCodigo
        {
            get
            {
                return tipoCodigo;
            }
            set
            {
                // Four flags read TipoCodigo, so all four are announced after it. A new flag based
                // on TipoCodigo must be added to this list, or listeners keep its old value.
                if (value != tipoCodigo)
                {
                    tipoCodigo = value;
                    NotifyOfPropertyChange(() => TipoCodigo);

                    NotifyOfPropertyChange(() => EnableCodigoCuentaValores);
                    NotifyOfPropertyChange(() => EnableFechasPrestamo);
                    NotifyOfPropertyChange(() => EnableRemuneracionPrestamista);
                    NotifyOfPropertyChange(() => EnableCompensacionesAndGarantias);
                }
            }
        }
        private string codigoCuentaValores;
        public string CodigoCuentaValores
        {
            get
            {
                return codigoCuentaValores;
            }
            set
            {
                // Stored whatever EnableCodigoCuentaValores says.
                if (value != codigoCuentaValores)
                {
                    codigoCuentaValores = value;
                    NotifyOfPropertyChange(() => CodigoCuentaValores);
                }
            }
        }

        public bool EnableCodigoCuentaValores
        {
            // Checks the trimmed result of TipoCodigo.Safe() for content, while the three loan
            // flags compare TipoCodigo to "P" exactly; a value such as "p" fails those three exact
            // checks.
            get { return !string.IsNullOrEmpty(TipoCodigo.Safe().Trim()); }
        }


        private string pendiente;
        public string Pendiente
        {
            get
            {
                return pendiente;
            }
            set
            {
                // Pendiente feeds several derived flags, so each change announces them after
                // Pendiente itself.
                if (value != pendiente)
                {
                    pendiente = value;
                    NotifyOfPropertyChange(() => Pendiente);

                    NotifyOfPropertyChange(() => EnableMediador);
                    NotifyOfPropertyChange(() => EnableCodigoAndTipoCodigo);
                    NotifyOfPropertyChange(() => EnableEjercicioDevengo);
                }
            }
        }

        private DateTime? fechaInicioPrestamo;
        public DateTime? FechaInicioPrestamo
        {
            get
            {
                // Both branches return the stored value. No check keeps the start date before
                // FechaVencimientoPrestamo.
                return fechaInicioPrestamo == null ? fechaInicioPrestamo : fechaInicioPrestamo.Value;
            }
            set
            {
                if (value != fechaInicioPrestamo)
                {
                    fechaInicioPrestamo = value;
                    NotifyOfPropertyChange(() => FechaInicioPrestamo);
                }
            }
        }
        private DateTime? fechaVencimientoPrestamo;
        public DateTime? FechaVencimientoPrestamo
        {
            get
            {
                // Both branches return the stored value; no ordering against FechaInicioPrestamo
                // is enforced.
                return fechaVencimientoPrestamo == null ? fechaVencimientoPrestamo : fechaVencimientoPrestamo.Value;
            }
            set
            {
                if (value != fechaVencimientoPrestamo)
                {
                    fechaVencimientoPrestamo = value;
                    NotifyOfPropertyChange(() => FechaVencimientoPrestamo);
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive test: "P" gives true, "p" or "P " give false. Announced by the
        /// TipoCodigo setter.
        /// </summary>
        public bool EnableFechasPrestamo
        {
            get
            {
                return TipoCodigo == "P";
            }            
        }
        private decimal? remuneracionPrestamista;
        public decimal? RemuneracionPrestamista
        {
            get
            {
                // Read through ValueOrNull(), like the other nullable amounts.
                return remuneracionPrestamista.ValueOrNull();
            }
            set
            {
                if (value != remuneracionPrestamista)
                {
                    remuneracionPrestamista = value;
                    NotifyOfPropertyChange(() => RemuneracionPrestamista);
                }
            }
        }

        /// <summary>
        /// Needs both conditions: TipoCodigo "Q" gives false whatever Compensaciones holds. The
        /// TipoCodigo and Compensaciones setters both announce it.
        /// </summary>
        public bool EnableRemuneracionPrestamista
        {
            get
            {
                return TipoCodigo == "P" && Compensaciones.HasValue;
            }            
        }
        private decimal? compensaciones;
        public decimal? Compensaciones
        {
            get
            {
                return compensaciones.ValueOrNull();
            }
            set
            {
                if (value != compensaciones)
                {
                    compensaciones = value;
                    NotifyOfPropertyChange(() => Compensaciones);
                    // EnableRemuneracionPrestamista checks Compensaciones.HasValue, so a change
                    // here announces it too.
                    NotifyOfPropertyChange(() => EnableRemuneracionPrestamista);
                }
            }
        }

        /// <summary>
        /// Same condition as EnableFechasPrestamo, recomputed on each read and announced by the
        /// TipoCodigo setter.
        /// </summary>
        public bool EnableCompensacionesAndGarantias
        {
            get
            {
                return TipoCodigo == "P";
            }            
        }

        private decimal? garantias;
        public decimal? Garantias
        {
            get
            {
                return garantias.ValueOrNull();
            }
            set
            {
                // Stored whatever EnableCompensacionesAndGarantias says; the flag does not clear
                // it.
                if (value != garantias)
                {
                    garantias = value;
                    NotifyOfPropertyChange(() => Garantias);
                }
            }
        }

        /// <summary>
        /// Its condition is the Clave part of EnableMediador, so whenever EnableMediador is true
        /// this is true too. The Clave setter announces it.
        /// </summary>
        public bool EnableOtrosDatos296
        {
            get { return Clave == "01" || Clave == "02"; }
        }
    }
}
