namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    using System;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Validation.Empresas;
    using Ralrolio.Core.Infraestructure.Validation;

    /// <summary>
    /// Autorizado por el que se envia los datos a TGSS
    /// </summary>
    public class AutorizadoSistemaRed : ValidatableEntity
    {
        /// <summary>
        /// Protected internal so that only the ORM and code in this assembly create instances;
        /// properties start at their defaults, so FechaAutorizacion is DateTime.MinValue until set.
        /// </summary>
        protected internal AutorizadoSistemaRed()
        {
            // Empty constructor for ORM code generation.
        }

        /// <summary>
        /// Gets or sets the Clave Autorizacion.
        /// </summary>
        [DomainSignature]
        public string ClaveAutorizacion { get; set; }

        /// <summary>
        /// Gets or sets the Nombre Titular Autorizacion.
        /// </summary>
        /// <value>
        /// The Nombre Titular Autorizacion.
        /// </value>
        public string NombreTitularAutorizacion { get; set; }

        /// <summary>
        /// Gets or sets the Fecha Autorizacion.
        /// </summary>
        /// <value>
        /// The Fecha Autorizacion.
        /// </value>
        public DateTime FechaAutorizacion { get; set; }

        /// <summary>
        /// Gets the Tipo Envio.
        /// </summary>
        /// <value>
        /// The Tipo Envio.
        /// </value>
        public virtual TipoEnvioAutorizadoSistemaRed TipoEnvioRed { get; protected set; }

        /// <summary>
        /// Gets the Tipo Envio Siltra.
        /// </summary>
        /// <value>
        /// The Tipo Envio Siltra.
        /// </value>
        public virtual TipoEnvioAutorizadoSistemaSiltra TipoEnvioSiltra { get; protected set; }

        /// <summary>
        /// Gets or sets the directorio instalacion.
        /// </summary>
        /// <value>
        /// The directorio instalacion.
        /// </value>
        public string DirectorioInstalacionSiltra { get; set; }

        /// <summary>
        /// Gets or sets the directorio ficheros fan.
        /// </summary>
        /// <value>
        /// The directorio ficheros fan.
        /// </value>
        public string DirectorioFicherosFan { get; set; }

        /// <summary>
        /// Gets or sets the directorio ficheros afi.
        /// </summary>
        /// <value>
        /// The directorio ficheros afi.
        /// </value>
        public string DirectorioFicherosAfi { get; set; }

        /// <summary>
        /// Gets or sets the directorio ficheros fdi.
        /// </summary>
        /// <value>
        /// The directorio ficheros fdi.
        /// </value>
        public string DirectorioFicherosFdi { get; set; }

        /// <summary>
        /// Gets or sets the directorio ficheros cra.
        /// </summary>
        /// <value>
        /// The directorio ficheros cra.
        /// </value>
        public string DirectorioFicherosCra { get; set; }

        /// <summary>
        /// With fecha autorizacion.
        /// </summary>
        /// <param name="fechaAutorizacion">The fecha inscripcion.</param>
        /// <returns>
        /// The current <see cref="AutorizadoSistemaRed"/> instance.
        /// </returns>
        public AutorizadoSistemaRed WithFechaAutorizacion(DateTime fechaAutorizacion)
        {
            // No range check here; any date is accepted and whatever rules apply are left to
            // AutorizadoSistemaRedValidation.
            FechaAutorizacion = fechaAutorizacion;
            return this;
        }

        /// <summary>
        /// With Tipo Envio.
        /// </summary>
        /// <param name="tipoEnvio">The Tipo Envio</param>
        /// <returns>
        /// The current <see cref="AutorizadoSistemaRed"/> instance.
        /// </returns>
        public AutorizadoSistemaRed WithTipoEnvioRed(TipoEnvioAutorizadoSistemaRed tipoEnvio)
        {
            // The send type must pass CheckNotNewAggregateAssignation before it is stored, so a
            // failing check leaves TipoEnvioRed unchanged.
            CheckNotNewAggregateAssignation(tipoEnvio);
            TipoEnvioRed = tipoEnvio;
            return this;
        }

        /// <summary>
        /// With Tipo Envio Siltra.
        /// </summary>
        /// <param name="tipoEnvio">The Tipo Envio Siltra.</param>
        /// <returns>
        /// The current <see cref="AutorizadoSistemaRed"/> instance.
        /// </returns>
        public AutorizadoSistemaRed WithTipoEnvioSiltra(TipoEnvioAutorizadoSistemaSiltra tipoEnvio)
        {
            // Same guard as for TipoEnvioRed; the Red and Siltra send types are independent and
            // setting one never clears the other.
            CheckNotNewAggregateAssignation(tipoEnvio);
            TipoEnvioSiltra = tipoEnvio;
            return this;
        }

        /// <summary>
        /// To string.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            // A null ClaveAutorizacion or NombreTitularAutorizacion formats as empty text, so an
            // unfilled instance gives " - ".
            return string.Format("{0} - {1}", ClaveAutorizacion, NombreTitularAutorizacion);
        }

        /// <summary>
        /// Validations this instance.
        /// </summary>
        /// <returns>The internal validation result.</returns>
        public override Core.Infraestructure.Validation.InternalValidationResult Validate()
        {
            // A new validator is built on each call, so validation sees the current property
            // values.
            return new AutorizadoSistemaRedValidation().Validate(this);
        }

        /// <summary>
        /// Validations the specified rule set.
        /// </summary>
        /// <param name="ruleSet">The rule set.</param>
        /// <returns>The internal validation result.</returns>
        public override Core.Infraestructure.Validation.InternalValidationResult Validate(string ruleSet)
        {
            // Validates only the named rule set, wrapped in a one-element array; pass the ruleSet
            // name exactly as the validator defines it.
            return DefaultValidators.Validate<AutorizadoSistemaRed>(new AutorizadoSistemaRedValidation(), this, new[] { ruleSet });
        }
    }
}
