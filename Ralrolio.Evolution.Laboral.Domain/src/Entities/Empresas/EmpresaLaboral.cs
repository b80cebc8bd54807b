using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;

using Ralrolio.Evolution.Domain.Entities.Empresas;

using Ralrolio.Evolution.Laboral.Domain.Validation.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Class that represents the version for laboral domain of an empresa
    /// </summary>
    public class EmpresaLaboral : ValidatableEntity, IEntityWithEmpresa
    {
        #region Constructors

        /// <summary>
        /// Protected internal so that only this assembly and derived types can build an instance;
        /// both collections start empty so the add and remove methods never meet a null list.
        /// </summary>
        protected internal EmpresaLaboral()
        {
            // Initialize collections when instance is retrieved
            this.Centros = new List<Centro>();
            this.CentrosCoste = new List<CentroCoste>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Empresa que hereda.
        /// </summary>
        public virtual Empresa Empresa { get; set; }

        /// <summary>
        /// Principal centro de trabajo.
        /// </summary>
        public virtual Centro MainCentro { get; set; }

        /// <summary>
        /// Centros de trabajo de la empresa.
        /// </summary>
        public virtual IList<Centro> Centros { get; protected set; }

        /// <summary>
        /// Número mínimo de trabajadores.
        /// </summary>
        public int NumeroMinimoTrabajadores { get; set; }

        /// <summary>
        /// Modalidad de prevención de riesgos laborales.
        /// </summary>
        public virtual ModalidadPrevencionRiesgosLaborales ModalidadPrevencionRiesgosLaborales { get; protected set; }

        /// <summary>
        /// Fecha de vencimiento del plan de riesgos laborales.
        /// </summary>
        public DateTime? FechaVencimientoPlanRiesgosLaborales { get; set; }

        /// <summary>
        /// Companyia del plan de riesgos laborales.
        /// </summary>
        public string CompanyiaPlanRiesgosLaborales { get; set; }

        /// <summary>
        /// Codigo grupo fiscal.
        /// </summary>
        public string CodigoGrupoFiscal { get; set; }

        /// <summary>
        /// Obtiene o establece si la empresa desea ser incluida en el 111 mensual o no.
        /// </summary>
        public bool Modelo111Mensual { get; set; }

        /// <summary>
        /// Obtiene o establece si la empresa desea ser incluida en el 111 trimestral o no.
        /// </summary>
        public bool Modelo111Trimestral { get; set; }

        /// <summary>
        /// Obtiene o establece si la empresa desea ser incluida en el 216 mensual o no.
        /// </summary>
        public bool Modelo216Mensual { get; set; }

        /// <summary>
        /// Obtiene o establece si la empresa desea ser incluida en el 216 trimestral o no.
        /// </summary>
        public bool Modelo216Trimestral { get; set; }

        /// <summary>
        /// Obtiene o establece si la empresa desea ser incluida en el 190 anual o no.
        /// </summary>
        public bool Modelo190Anual { get; set; }

        /// <summary>
        /// Obtiene o establece si la empresa desea ser incluida en el 296 anual o no.
        /// </summary>
        public bool Modelo296Anual { get; set; }

        /// <summary>
        /// Obtiene o establece si la empresa desea ser incluida en el 345 anual o no.
        /// </summary>
        public bool Modelo345Anual { get; set; }

        /// <summary>
        /// Obtiene o establece si la empresa desea practicar en el 216 la regularización retencion o no.
        /// </summary>
        public bool RegularizacionRetencion { get; set; }

        /// <summary>
        /// Deprecados. Usar AgenciaTributaria_Campaña
        /// </summary>
        [Obsolete]
        public virtual AgenciaTributariaPresentacionIrpf AgenciaTributariaPresentacionIrpf { get; set; }

        /// <summary>
        /// Texto como será extraido (por un informe) para mostrar al trabajador la finalización
        /// de su contrato.
        /// </summary>
        public string TextoNotificacionFinContrato { get; set; }

        /// <summary>
        /// Texto como será extraido (por un informe) para mostrar al trabajador la finalización
        /// de su contrato.
        /// </summary>
        public string TextoCartaFiniquito { get; set; }

        /// <summary>
        /// Fecha alta de la empresa en Asesor@Desk de PDC Simulador.
        /// </summary>
        public DateTime? FechaAltaAsesorDesk { get; set; }

        /// <summary>
        /// Fecha baja de la empresa en Asesor@Desk de PDC Simulador.
        /// </summary>
        public DateTime? FechaBajaAsesorDesk { get; set; }

        /// <summary>
        /// Fecha baja de la empresa en el GD.
        /// </summary>
        public DateTime? FechaBaja { get; set; }

        /// <summary>
        /// Centros de coste de la empresa.
        /// </summary>
        public virtual IList<CentroCoste> CentrosCoste { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Retorna la lista de centros de la empresa incluyendo el principal.
        /// </summary>
        /// <returns>Lista de centros.</returns>
        public IList<Centro> GetAllCentros()
        {
            // Builds a new list, so adding to the result never changes Centros. MainCentro is
            // always appended last, even when it is null or already in Centros, so the result can
            // hold a null or a repeat.
            var allCentros = new List<Centro>(this.Centros);
            allCentros.Add(this.MainCentro);

            return allCentros;
        }

        /// <summary>
        /// Agrega un centro a la empresa
        /// </summary>
        /// <param name="centro">
        /// Un <see cref="Centro"/> que se cumplen las siguientes condiciones:
        /// <list type="bullet">
        /// <item>
        /// <term>No es nullo.</term>
        /// </item>
        /// <item>
        /// <term>No está asignado a la empresa.</term>
        /// </item>
        /// </list>
        /// </param>
        /// <returns>Empresa que se ha agregado el centro.</returns>
        public EmpresaLaboral AddCentro(Centro centro)
        {
            // A null centro is rejected before the duplicate check, which reads its Codigo and Nombre.
            if (centro == null)
            {
                throw new ArgumentNullException("centro");
            }

            // An instance cannot be added twice
            if (this.Centros.ToList().Exists(x => x.Codigo == centro.Codigo && x.Nombre == centro.Nombre))
            {
                // A duplicate here means the same Codigo and the same Nombre, whatever the Id,
                // so adding the very same centro again is rejected too.
                throw new DuplicateException(
                    string.Format(CultureInfo.CurrentCulture, "Centro {0} already is assigned to {1}", centro, this), "Centro", centro.ToString());
            }

            // MainCentro is not consulted, so a centro equal to it can also be added here.
            this.Centros.Add(centro);

            return this;
        }

        /// <summary>
        /// Elimina un centro de la empresa
        /// </summary>
        /// <param name="centro">
        /// Un <see cref="Centro"/> que se cumplen las siguientes condiciones:
        /// <list type="bullet">
        /// <item>
        /// <term>No es nullo.</term>
        /// </item>
        /// <item>
        /// <term>Está asignado a la empresa.</term>
        /// </item>
        /// </list>
        /// </param>
        public void RemoveCentro(Centro centro)
        {
            if (centro == null)
            {
                throw new ArgumentNullException("centro");
            }

            // Membership is checked by Id, but the removal below uses the list's own equality, so
            // an instance that is not the stored one may pass this check and still not be removed.
            if (!this.Centros.ToList().Exists(x => x.Id == centro.Id))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "Centro {0} is not assigned to {1}", centro, this));
            }

            this.Centros.Remove(centro);
        }

        /// <summary>
        /// Método que asigna el centro principal directamente en la empresa, no tiene efecto de cascada.
        /// </summary>
        /// <param name="centro">Principal Centro.</param>
        public void AssignMainCentro(Centro centro)
        {
            if (centro == null)
            {
                throw new ArgumentNullException("centro");
            }

            // Only sets the reference. Centros is not touched, so the main centro is kept apart
            // from the list, as GetAllCentros assumes.
            this.MainCentro = centro;
        }

        /// <summary>
        /// Agrega un centro de coste a la empresa
        /// </summary>
        /// <param name="centroCoste">
        /// Un <see cref="CentroCoste"/> que se cumplen las siguientes condiciones:
        /// <list type="bullet">
        /// <item>
        /// <term>No es nullo.</term>
        /// </item>
        /// <item>
        /// <term>No está asignado a la empresa.</term>
        /// </item>
        /// </list>
        /// </param>
        /// <returns>Empresa que se ha agregado el centro.</returns>
        public EmpresaLaboral AddCentroCoste(CentroCoste centroCoste)
        {
            // A null centroCoste is rejected before its Codigo is read.
            if (centroCoste == null)
            {
                throw new ArgumentNullException("centroCoste");
            }

            // An instance cannot be added twice
            if (this.CentrosCoste.ToList().Any(x => x.Codigo == centroCoste.Codigo))
            {
                // Any cost centre with the same Codigo counts as a duplicate, including the same
                // instance. This is stricter than AddCentro, which also compares Nombre.
                throw new DuplicateException(
                    string.Format(
                        CultureInfo.CurrentCulture, "Cost center {0} already is assigned to {1}", centroCoste, this),
                    "Centro Coste",
                    centroCoste.ToString());
            }

            this.CentrosCoste.Add(centroCoste);

            return this;
        }

        /// <summary>
        /// Elimina un centro de coste de la empresa
        /// </summary>
        /// <param name="centroCoste">
        /// Un <see cref="CentroCoste"/> que se cumplen las siguientes condiciones:
        /// <list type="bullet">
        /// <item>
        /// <term>No es nullo.</term>
        /// </item>
        /// <item>
        /// <term>Está asignado a la empresa.</term>
        /// </item>
        /// </list>
        /// </param>
        public void RemoveCentroCoste(CentroCoste centroCoste)
        {
            if (centroCoste == null)
            {
                throw new ArgumentNullException("centroCoste");
            }

            // Checked by Id, as RemoveCentro does; the removal that follows depends on the list's
            // equality.
            if (!this.CentrosCoste.ToList().Exists(x => x.Id == centroCoste.Id))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "Cost center {0} is not assigned to {1}", centroCoste, this));
            }

            this.CentrosCoste.Remove(centroCoste);
        }

        /// <summary>
        /// Método que asigna la empresa heredada
        /// </summary>
        /// <param name="empresa">Empresa heredada.</param>
        public IEntityWithEmpresa AssignEmpresa(Empresa empresa)
        {
            if (empresa == null)
            {
                throw new ArgumentNullException("empresa");
            }

            // The empresa may be replaced only while none is set or the current one is transient.
            // Once a persisted empresa is set, only one with the same Id is accepted, and that
            // instance replaces the current one.
            if (this.Empresa != null && !this.Empresa.IsTransient() && this.Empresa.Id != empresa.Id)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Cannot change empresa laboral {0} of empresa root.", this));
            }

            this.Empresa = empresa;

            return this;
        }

        /// <summary>
        /// Método que asigna la modalidad de prevención de riesgos laborales.
        /// </summary>
        /// <param name="modalidad">Modalidad.</param>
        public void AssignModalidadPrevencionRiesgosLaborales(ModalidadPrevencionRiesgosLaborales modalidad)
        {
            // Si es una entidad existente, permitir que se nos asigne
            if (modalidad != null && modalidad.IsTransient())
            {
                throw new ArgumentException(ResourceProviderFactory.TranslateLabel("ModalidadNoNuevo"));
            }

            this.ModalidadPrevencionRiesgosLaborales = modalidad;
        }

        /// <summary>
        /// Obtiene el régimen de la configuración principal de la seguridad social de la empresa.
        /// </summary>
        /// <returns>Código del régimen.</returns>
        public string ObtenerRegimen()
        {
            // Each link in the chain may be null; if any is, the result is null rather than an
            // exception.
            if ((this.MainCentro != null) && (this.MainCentro.ConfiguracionSeguridadSocial != null) && (this.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral != null))
            {
                return this.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral.CodigoSeguridadSocial;
            }

            return null;
        }

        public override string ToString()
        {
            // Throws when Empresa is null, so it must only be called once AssignEmpresa has run.
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Empresa.Codigo, this.Empresa.NombreEmpresa);
        }

        public string ToStringSorted()
        {
            // Pads Codigo to 8 characters on the left so that text sorting follows code length.
            // For example "42" becomes "      42" and sorts before "      123". This throws if
            // Codigo is null.
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Empresa.Codigo.PadLeft(8), this.Empresa.NombreEmpresa);
        }

        #region Validation

        /// <summary>
        /// Validacion.
        /// </summary>
        /// <returns>Resultado de validacion.</returns>
        public override InternalValidationResult Validate()
        {
            var validator = new EmpresaLaboralValidation();
            return validator.Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // The rule set is passed as the last argument; the null before it is given as is.
            return DefaultValidators.Validate(new EmpresaLaboralValidation(), this, null, ruleSet);
        }

        #endregion

        #endregion
    }
}
