/*
 * Holds a worker's editable data for binding and validation, mapped from the Trabajador entity and
 * extending PersonaDto. Most setters return early when the value is unchanged, and only otherwise
 * store it and call NotifyOfPropertyChange, so listeners see one notification per real change. The
 * name setters also notify NombreTc2, whose getter derives a five-character code from the surnames
 * and first name until a value is assigned explicitly. Changing either NAF part runs RefreshNAF,
 * which recomputes the control digit and the combined NAF. The Fichas collection feeds both
 * AggregatesHasChanges and ToValidate, so the worker's cards are checked together with the worker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Enumerable = System.Linq.Enumerable;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    [MapFrom(typeof(Trabajador))]
    public class TrabajadorDto : PersonaDto
    {
        #region Properties

        private string codigoTrabajador;
        [StringLength(8)]
        [IsRequired("Trabajador")]
        public string CodigoTrabajador
        {
            get
            {
                return codigoTrabajador;
            }
            set
            {
                // Returning on an equal value skips the notification, so assigning the same text
                // again raises no change event; most setters below follow this pattern.
                if (codigoTrabajador == value)
                    return;

                codigoTrabajador = value;
                this.NotifyOfPropertyChange("CodigoTrabajador");
            }
        }

        [IsRequired]
        public override string Nombre
        {
            get
            {
                return base.Nombre;
            }
            set
            {
                if (base.Nombre == value)
                    return;

                base.Nombre = value;
                // NombreTc2 is notified because its computed value uses the first letter of
                // Nombre, so a bound view refreshes the code as the name changes.
                this.NotifyOfPropertyChange(() => NombreTc2);
            }
        }

        public override string Apellido
        {
            get
            {
                return base.Apellido;
            }
            set
            {
                if (base.Apellido == value)
                    return;

                base.Apellido = value;
                // Apellido supplies the first two letters of the computed NombreTc2.
                this.NotifyOfPropertyChange(() => NombreTc2);
            }
        }

        public override string SegundoApellido
        {
            get
            {
                return base.SegundoApellido;
            }
            set
            {
                if (base.SegundoApellido == value)
                    return;

                base.SegundoApellido = value;
                // SegundoApellido supplies characters three and four of the computed NombreTc2,
                // padded on the left when it is shorter than two.
                this.NotifyOfPropertyChange(() => NombreTc2);
            }
        }

        public string NombreTrabajadorWithCodigo
        {
            // Applies Safe() to both parts, joins them with " - " and trims the ends; for example,
            // code "0012" and full name "Ana Ruiz" give "0012 - Ana Ruiz".
            get { return string.Format("{0} - {1}", CodigoTrabajador.Safe(), NombreCompleto.Safe()).Trim(); }
        }

        private TipoDocumentoNifDto tipoDocumento;
        [IsRequired]
        public TipoDocumentoNifDto TipoDocumento
        {
            get
            {
                return tipoDocumento;
            }
            set
            {
                if (tipoDocumento == value)
                    return;

                tipoDocumento = value;
                this.NotifyOfPropertyChange("TipoDocumento");
                // NifCif is notified as well, so anything bound to it is refreshed whenever the
                // document type changes.
                this.NotifyOfPropertyChange(() => NifCif);
            }
        }

        public bool IsTipoDocumentoOtros
        {
            // False when no document type is chosen, so a null tipoDocumento never reaches the
            // enum comparison.
            get { return tipoDocumento != null && tipoDocumento.Value == TipoDocumentoNifEnum.Otros; }
        }

        /// <summary>
        /// The override only adds NifCifValidatorAttribute; the setter skips equal values and
        /// otherwise stores through base without a notification call of its own.
        /// </summary>
        [NifCifValidatorAttribute]
        public override string NifCif
        {
            get
            {
                return base.NifCif;
            }
            set
            {
                if (base.NifCif == value)
                    return;

                base.NifCif = value;
            }
        }

        private ObservableCollection<FichaListDto> fichas;
        public ObservableCollection<FichaListDto> Fichas
        {
            get
            {
                return fichas;
            }
            set
            {
                // This setter has no equality check, so assigning the same collection instance
                // still notifies Fichas.
                fichas = value;
                this.NotifyOfPropertyChange("Fichas");
            }
        }

        private EmpresaLaboralDto empresa;

        /// <summary>
        /// RequiredIfPropertyEqualsTo is given EmpresaId and 0, so the requirement on Empresa is
        /// tied to that property's value.
        /// </summary>
        [ExplicitExpansion]
        [RequiredIfPropertyEqualsTo("EmpresaId", 0)]
        public EmpresaLaboralDto Empresa
        {
            get { return empresa; }
            set
            {
                if (Equals(value, empresa))
                    return;

                empresa = value;
                this.NotifyOfPropertyChange("Empresa");
            }
        }

        /// <summary>
        /// Plain auto-property: changes raise no notification, even though Empresa's validation
        /// attribute refers to it by name.
        /// </summary>
        public int EmpresaId { get; set; }

        public DateTime? Hoy
        {
            // Evaluated on every read, so the upper bound for FechaNacimiento moves forward with
            // the system date.
            get { return DateTime.Today; }
        }

        public DateTime? FechaNacimientoMinima
        {
            // Lower bound for FechaNacimiento: the last second of 1900, so with GreaterThan the
            // earliest birth date above it falls in 1901.
            get { return new DateTime(1900, 12, 31, 23, 59, 59); }
        }

        private DateTime? fechaNacimiento;
        /// <summary>
        /// LessThan and GreaterThan name the Hoy and FechaNacimientoMinima properties as strings,
        /// so renaming either property means updating these arguments.
        /// </summary>
        [LessThan("Hoy")]
        [GreaterThan("FechaNacimientoMinima")]
        [IsRequired]
        public DateTime? FechaNacimiento
        {
            get
            {
                return fechaNacimiento;
            }
            set
            {
                if (fechaNacimiento == value)
                    return;

                fechaNacimiento = value;
                this.NotifyOfPropertyChange("FechaNacimiento");
            }
        }

        private string lugarNacimiento;
        [StringLength(25)]
        public string LugarNacimiento
        {
            get
            {
                return this.lugarNacimiento;
            }
            set
            {
                if (value == this.lugarNacimiento)
                    return;

                this.lugarNacimiento = value;
                this.NotifyOfPropertyChange("LugarNacimiento");
            }
        }

        private PaisDto nacionalidad;
        [IsRequired]
        public PaisDto Nacionalidad
        {
            get { return nacionalidad; }
            set
            {
                if (Equals(value, nacionalidad))
                    return;

                nacionalidad = value;
                this.NotifyOfPropertyChange("Nacionalidad");
            }
        }

        private ProvinciaDto provinciaNacimiento;
        [ExplicitExpansion]
        public ProvinciaDto ProvinciaNacimiento
        {
            get
            {
                return this.provinciaNacimiento;
            }
            set
            {
                if (object.Equals(value, this.provinciaNacimiento))
                    return;

                this.provinciaNacimiento = value;
                this.NotifyOfPropertyChange("ProvinciaNacimiento");
            }
        }

        private string nombrePadre;
        public string NombrePadre
        {
            get
            {
                return this.nombrePadre;
            }
            set
            {
                if (value == this.nombrePadre)
                    return;

                this.nombrePadre = value;
                this.NotifyOfPropertyChange("NombrePadre");
            }
        }

        private string nombreMadre;
        public string NombreMadre
        {
            get
            {
                return this.nombreMadre;
            }
            set
            {
                if (value == this.nombreMadre)
                    return;

                this.nombreMadre = value;
                this.NotifyOfPropertyChange("NombreMadre");
            }
        }

        /// <summary>
        /// Stays false until NombreTc2 is assigned a differing value; once true, the getter stops
        /// recalculating, and nothing in this class sets it back to false.
        /// </summary>
        private bool isChangedTc2;

        private string nombreTc2;
        /// <summary>
        /// Five characters matches the calculated code: two from Apellido, two from SegundoApellido
        /// and one from Nombre.
        /// </summary>
        [StringLength(5)]
        public string NombreTc2
        {
            get
            {
                // While not overridden, every read recomputes and overwrites nombreTc2, so name
                // edits show up immediately.
                if (!this.isChangedTc2)
                    this.nombreTc2 = this.CalculateTC2();

                // The stored value is uppercased only on read; a null from CalculateTC2 comes back
                // as an empty string.
                return (this.nombreTc2 ?? string.Empty).ToUpper();
            }
            set
            {
                // Compares with the raw stored field, which may hold the last computed value in
                // its original case.
                if (value == this.nombreTc2)
                    return;

                this.isChangedTc2 = true;

                this.nombreTc2 = value;
                this.NotifyOfPropertyChange("NombreTc2");
            }
        }

        private int codigoContable;
        public int CodigoContable
        {
            get
            {
                return this.codigoContable;
            }
            set
            {
                if (codigoContable == value)
                    return;

                this.codigoContable = value;
                this.NotifyOfPropertyChange("CodigoContable");
            }
        }

        private string centroCoste;
        [StringLength(15)]
        public string CentroCoste
        {
            get
            {
                return this.centroCoste;
            }
            set
            {
                if (this.centroCoste == value)
                    return;

                this.centroCoste = value;
                this.NotifyOfPropertyChange("CentroCoste");
            }
        }

        private string naf;
        public string NAF
        {
            get
            {
                return this.naf;
            }
            set
            {
                if (value == this.naf)
                    return;

                this.naf = value;
                this.NotifyOfPropertyChange("NAF");
            }
        }

        private string nafCodigoProvincia;
        [StringLength(2)]
        [IsRequired("CodigoProvinciaNAF")]
        public string NAFCodigoProvincia
        {
            get
            {
                return nafCodigoProvincia;
            }
            set
            {
                if (value == nafCodigoProvincia)
                    return;

                nafCodigoProvincia = value;
                this.NotifyOfPropertyChange("NAFCodigoProvincia");
                // Each change to a NAF part immediately recomputes the digit and the full NAF,
                // which also fires notifications for those properties.
                RefreshNAF();
            }
        }

        private string nafCodigoCuentaCotizacion;
        [StringLength(8)]
        [IsRequired("CodigoCuentaNAF")]
        public string NAFCodigoCuentaCotizacion
        {
            get
            {
                return nafCodigoCuentaCotizacion;
            }
            set
            {
                if (value == nafCodigoCuentaCotizacion)
                    return;

                nafCodigoCuentaCotizacion = value;
                this.NotifyOfPropertyChange("NAFCodigoCuentaCotizacion");
                RefreshNAF();
            }
        }

        private string nafDigitoControl;
        [StringLength(2)]
        public string NAFDigitoControl
        {
            get
            {
                return nafDigitoControl;
            }
            set
            {
                if (value == nafDigitoControl)
                    return;

                nafDigitoControl = value;
                this.NotifyOfPropertyChange("NAFDigitoControl");
            }
        }

        public TrabajadorDto()
        {
            // Starts with an empty collection so AggregatesHasChanges and ToValidate can enumerate
            // Fichas on a new instance.
            Fichas = new ObservableCollection<FichaListDto>();
        }

        private int numeroFicha;
        /// <summary>
        /// Has no change notification; it is also written by the Ficha setter.
        /// </summary>
        public int NumeroFicha
        {
            get
            {
                return this.numeroFicha;
            }
            set
            {
                this.numeroFicha = value;
            }
        }

        private FichaDto ficha;
        public FichaDto Ficha
        {
            get
            {
                return this.ficha;
            }
            set
            {
                if (object.Equals(value, this.ficha))
                    return;

                this.ficha = value;

                // A non-null card copies its Numero into NumeroFicha; assigning null leaves
                // NumeroFicha at its previous value, and neither property notifies.
                if (value != null)
                    this.NumeroFicha = this.ficha.Numero;
            }
        }

        private FichaDto ultimaFichaDuplicada;
        public FichaDto UltimaFichaDuplicada
        {
            get
            {
                return this.ultimaFichaDuplicada;
            }
            set
            {
                this.ultimaFichaDuplicada = value;
            }
        }

        #endregion

        #region Methods
        public override bool AggregatesHasChanges
        {
            // True if any card reports HasChangesWithAggregates, false for an empty collection;
            // Enumerable.Any throws ArgumentNullException if Fichas has been set to null.
            get { return Enumerable.Any(Fichas, x => x.HasChangesWithAggregates); }
        }

        /// <summary>
        /// A control digit is computed only when both the province and account codes are non-empty;
        /// otherwise the digit is cleared. The three parts are then concatenated, with a null part
        /// adding nothing. For example, province "28" and account "12345678" give "2812345678"
        /// followed by the computed digit. Both assignments go through the setters, so each one
        /// notifies when its value changes.
        /// </summary>
        private void RefreshNAF()
        {
            if (!string.IsNullOrEmpty(NAFCodigoProvincia) && !string.IsNullOrEmpty(NAFCodigoCuentaCotizacion))
            {
                NAFDigitoControl = CuentaCotizacionValidator.CalculateDigitoControl(NAFCodigoProvincia, NAFCodigoCuentaCotizacion, false);
            }
            else
            {
                NAFDigitoControl = null;
            }

            NAF = NAFCodigoProvincia + NAFCodigoCuentaCotizacion + NAFDigitoControl;
        }

        /// <summary>
        /// Takes the first two letters of Apellido, the first two characters of the left-padded
        /// SegundoApellido and the first letter of Nombre. Returns null if Nombre is empty or
        /// Apellido has fewer than two characters. Example: Nombre "Lucia", Apellido "Gomez" and
        /// SegundoApellido "Ruiz" give "GoRuL", read back as "GORUL"; with no second surname the
        /// same names give "Go  L".
        /// </summary>
        private string CalculateTC2()
        {
            string result = null;
            if (!string.IsNullOrEmpty(Nombre) && Nombre.Length >= 1 && !string.IsNullOrEmpty(Apellido) && Apellido.Length >= 2)
            {
                // A null SegundoApellido becomes two spaces and a single "X" becomes " X", so
                // Substring(0, 2) always has two characters to take.
                string segundoApellidoPadding = (SegundoApellido ?? string.Empty).PadLeft(2);
                result = string.Format("{0}{1}{2}", Apellido.Substring(0, 2), segundoApellidoPadding.Substring(0, 2), Nombre.Substring(0, 1));
            }

            return result;
        }

        public override string ToString()
        {
            // Formats with the current culture; null parts become empty and leave extra spaces,
            // e.g. "0012 - Ana Ruiz " without a second surname.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1} {2} {3}", this.CodigoTrabajador, this.Nombre, this.Apellido, this.SegundoApellido);
        }
        
        public override string ToStringObject()
        {
            // The translated "ElTrabajador" label is used as a composite format string, with
            // ToString() supplied as argument {0}.
            return string.Format(ResourceProviderFactory.TranslateLabel("ElTrabajador"), this.ToString());
        }

        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                // Appends every card to the list from base.ToValidate so the cards are validated
                // along with the worker; Enumerable.ToList copies Fichas first, so the loop walks
                // a snapshot rather than the observable collection.
                var result = base.ToValidate;
                Enumerable.ToList(Fichas).ForEach(x => result.Add(x));
                return result;
            }
        }

        public override void Validate(BaseDtoWithTypeId<int> dto, List<ValidationResult> validationResults)
        {
            // Adds no checks of its own beyond the base implementation.
            base.Validate(dto, validationResults);
        }

        #endregion

        /// <summary>
        /// Language of the worker's documents (culture code).
        /// </summary>
        private string idioma;

        public string Idioma
        {
            get { return idioma; }
            set
            {
                if (Equals(value, idioma)) return;
                idioma = value;
                NotifyOfPropertyChange(() => Idioma);
            }
        }
    }
}
