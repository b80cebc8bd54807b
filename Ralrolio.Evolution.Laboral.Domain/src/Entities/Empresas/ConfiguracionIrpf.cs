namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

    /// <summary>
    /// Representa la información relativa a la configuración proporcionada a la Hacienda para una empresa
    /// en función de los datos proporcionados
    /// </summary>
    public class ConfiguracionIrpf : Entity
    {
        /// <summary>
        /// Initializes a new instance of the ConfiguracionIrpf class.
        /// </summary>
        protected internal ConfiguracionIrpf()
        {
            // Empty constructor for ORM code generation.
        }

        /// <summary>
        /// Gets the ActividadEconomica.
        /// </summary>
        /// <value>The ActividadEconomica.</value>
        public virtual Epigrafe ActividadEconomica { get; protected set; }

        /// <summary>
        /// Gets the Administracion Hacienda.
        /// </summary>
        /// <value>The Administracion Hacienda</value>
        public virtual AdministracionHacienda AdministracionHacienda { get; protected set; }

        /// <summary>
        /// Gets or sets the Letras Etiqueta.
        /// </summary>
        /// <value>The Letras Etiqueta.</value>
        public string LetrasEtiqueta { get; set; }

        /// <summary>
        /// Gets the Periodo de Presentacion para los modelos.
        /// </summary>
        /// <value>The Periodo.</value>
        public virtual PeriodoPresentacionIrpf PeriodoPresentacionIrpf { get; protected set; }

        /// <summary>
        /// Gets the Formato de Presentacion para los modelos.
        /// </summary>
        /// <value>The Formato.</value>
        public virtual FormatoPresentacionIrpf FormatoPresentacionIrpf { get; protected set; }

        /// <summary>
        /// Gets the Agencia de presentacion para los modelos.
        /// </summary>
        /// <value>The Agencia.</value>
        public virtual AgenciaTributariaPresentacionIrpf AgenciaTributariaPresentacionIrpf { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether [calculo automatico].
        /// </summary>
        /// <value>
        /// <c>true</c> if [calculo automatico]; otherwise, <c>false</c>.
        /// </value>
        public bool CalculoAutomatico { get; set; }

        /// <summary>
        /// Gets or sets the denominacion plan pensiones.
        /// </summary>
        /// <value>
        /// The denominacion plan pensiones.
        /// </value>
        public string DenominacionPlanPensiones { get; set; }

        /// <summary>
        /// Gets or sets the numero registro fondo pensiones.
        /// </summary>
        /// <value>
        /// The numero registro fondo pensiones.
        /// </value>
        public string NumeroRegistroFondoPensiones { get; set; }

        /// <summary>
        /// Gets or sets the nif epsv fondo pensiones.
        /// </summary>
        /// <value>
        /// The nif epsv fondo pensiones.
        /// </value>
        public string NifEpsvFondoPensiones { get; set; }

        /// <summary>
        /// Gets or sets the nif entidad aseguradora.
        /// </summary>
        /// <value>The nif entidad aseguradora.</value>
        public string NifEntidadAseguradora { get; set; }

        /// <summary>
        /// Assigns the actividad economica.
        /// </summary>
        /// <param name="epigrafe">The epigrafe.</param>
        public void AssignActividadEconomica(Epigrafe epigrafe)
        {
            // Runs the aggregate check before assignment, so a rejected epigrafe leaves the
            // previous value in place; unlike the other Assign methods this one returns nothing
            // and cannot be chained.
            CheckNotNewAggregateAssignation(epigrafe);
            ActividadEconomica = epigrafe;
        }

        /// <summary>
        /// Unassigns the actividad economica.
        /// </summary>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf UnassignActividadEconomica()
        {
            // Clearing skips the aggregate check, so unassigning is always allowed even when
            // nothing is set.
            ActividadEconomica = null;
            return this;
        }

        /// <summary>
        /// Assings the Administracion hacienda.
        /// </summary>
        /// <param name="administracion">The Administracion.</param>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf AssignAdministracionHacienda(AdministracionHacienda administracion)
        {
            // The check runs first; the property changes only after it returns.
            CheckNotNewAggregateAssignation(administracion);
            AdministracionHacienda = administracion;
            return this;
        }

        /// <summary>
        /// Unassings the Administracion hacienda.
        /// </summary>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf UnassignAdministracionHacienda()
        {
            // Sets the reference to null with no check, and leaves the other filing settings
            // unchanged.
            AdministracionHacienda = null;
            return this;
        }

        /// <summary>
        /// Assigns the agencia de presentacion.
        /// </summary>
        /// <param name="agencia">The agencia.</param>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf AssignAgenciaTributariaPresentacion(AgenciaTributariaPresentacionIrpf agencia)
        {
            // Same pattern as the other Assign methods: check first, then store, then return this
            // for chaining.
            CheckNotNewAggregateAssignation(agencia);
            AgenciaTributariaPresentacionIrpf = agencia;
            return this;
        }

        /// <summary>
        /// Unassigns the agencia de presentacion.
        /// </summary>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf UnassignAgenciaTributariaPresentacion()
        {
            // Clearing the agency has no effect on the period or format settings.
            AgenciaTributariaPresentacionIrpf = null;
            return this;
        }

        /// <summary>
        /// Assigns the Tipo de Formato de presentacion.
        /// </summary>
        /// <param name="formatoPresentacionIrpf">The Tipo de Formato.</param>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf AssignFormatoPresentacionIrpf(FormatoPresentacionIrpf formatoPresentacionIrpf)
        {
            // The check runs before the format is stored.
            CheckNotNewAggregateAssignation(formatoPresentacionIrpf);
            FormatoPresentacionIrpf = formatoPresentacionIrpf;
            return this;
        }

        /// <summary>
        /// Unassigns the Tipo de Formato de presentacion.
        /// </summary>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf UnassignFormatoPresentacionIrpf()
        {
            // Unassigning the format never fails, even when it is already null.
            FormatoPresentacionIrpf = null;
            return this;
        }

        /// <summary>
        /// Assigns the Tipo de Periodo de presentacion.
        /// </summary>
        /// <param name="periodoPresentacionIrpf">The Tipo de Periodo de Presentacion.</param>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf AssignPeriodoPresentacionIrpf(PeriodoPresentacionIrpf periodoPresentacionIrpf)
        {
            // The check runs before the period is stored.
            CheckNotNewAggregateAssignation(periodoPresentacionIrpf);
            PeriodoPresentacionIrpf = periodoPresentacionIrpf;
            return this;
        }

        /// <summary>
        /// Unassigns the Tipo de Periodo de presentacion.
        /// </summary>
        /// <returns>The current <see cref="ConfiguracionIrpf"/> instance.</returns>
        public ConfiguracionIrpf UnassignPeriodoPresentacionIrpf()
        {
            // Clearing the period leaves CalculoAutomatico untouched.
            PeriodoPresentacionIrpf = null;
            return this;
        }
    }
}
