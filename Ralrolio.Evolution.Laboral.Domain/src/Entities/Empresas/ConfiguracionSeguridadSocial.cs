namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

    /// <summary>
    /// Representa la cuenta de Configuracion Seguridad Social
    /// </summary>
    public abstract class ConfiguracionSeguridadSocial : Entity
    {
        /// <summary>
        /// Initializes a new instance of the ConfiguracionSeguridadSocial class.
        /// </summary>
        protected internal ConfiguracionSeguridadSocial()
        {
            // Both lists start empty, so Add methods and lookups work on a new instance; the Add
            // methods still handle null because the setters can replace the lists.
            CodigosCnae = new List<LineaCodigoCNAE>();
            CuentasCotizacion = new List<CuentaCotizacion>();
        }

        /// <summary>
        /// Gets the cuenta cotizacion.
        /// </summary>
        /// <value>The Cuenta Cotizacion.</value>
        public virtual IList<CuentaCotizacion> CuentasCotizacion { get; set; }

        /// <summary>
        /// Gets the Mutua Accidente.
        /// </summary>
        /// <value>The Mutua Accidente</value>
        [Clonable]
        public virtual MutuaAccidente MutuaAccidente { get; protected set; }

        /// <summary>
        /// Gets the CodigosCnae.
        /// </summary>
        /// <value>The CodigosCnae.</value>
        public virtual IList<LineaCodigoCNAE> CodigosCnae { get; protected set; }

        /// <summary>
        /// Gets the AgenciaInem.
        /// </summary>
        /// <value>The AgenciaInem.</value>
        [Clonable]
        public virtual AgenciaINEM OficinaInem { get; protected set; }

        /// <summary>
        /// Gets the Regimen.
        /// </summary>
        /// <value>The Regimen.</value>
        [Clonable]
        public virtual Regimen RegimenLaboral { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether [incluir plan red].
        /// </summary>
        /// <value>
        /// <c>true</c> if [incluir plan red]; otherwise, <c>false</c>.
        /// </value>
        public bool IncluirPlanRed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [modelo tc28 tc1].
        /// </summary>
        /// <value>
        /// <c>true</c> if [modelo tc28 tc1]; otherwise, <c>false</c>.
        /// </value>
        public bool ImprimirTc2Tc1 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [afiliacion trabajadores].
        /// </summary>
        /// <value>
        /// <c>true</c> if [afiliacion trabajadores]; otherwise, <c>false</c>.
        /// </value>
        public bool AfiliacionTrabajadores { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [listados inss].
        /// </summary>
        /// <value>
        /// <c>true</c> if [listados inss]; otherwise, <c>false</c>.
        /// </value>
        public bool DocumentosInss { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [incluir en proyecto creta].
        /// </summary>
        /// <value>
        /// <c>true</c> if [incluir en proyecto creta]; otherwise, <c>false</c>.
        /// </value>
        public bool NoIncluirProyectoCreta { get; set; }

        /// <summary>
        /// Gets the Pais.
        /// </summary>
        /// <value>The Pais.</value>
        [Clonable]
        public virtual Pais Pais { get; protected set; }

        /// <summary>
        /// Gets the Tipo Empresario.
        /// </summary>
        /// <value>The Tipo Empresario.</value>
        [Clonable]
        public virtual TipoEmpresario TipoEmpresario { get; protected set; }

        /// <summary>
        /// Gets the FormaPago.
        /// </summary>
        /// <value>The FormaPago.</value>
        [Clonable]
        public virtual FormaPago FormaPago { get; protected set; }

        /// <summary>
        /// Gets or sets the Autorizado Sistema.
        /// </summary>
        /// <value>The Autorizado Sistema.</value>
        [Clonable]
        public virtual AutorizadoSistemaRed AutorizadoSistemaRed { get; set; }

        /// <summary>
        /// Assigns the Mutua Accidente.
        /// </summary>
        /// <param name="mutuaAccidente">The Mutua Accidente.</param>
        public void AssignMutuaAccidente(MutuaAccidente mutuaAccidente)
        {
            // No null check and no aggregate check, unlike the other Assign methods, so null
            // clears the mutual.
            MutuaAccidente = mutuaAccidente;
        }

        /// <summary>
        /// Adds the Codigo Cnae.
        /// </summary>
        /// <param name="codigoCnae">The Codigo Cnae.</param>
        /// <returns>The current <see cref="ConfiguracionSeguridadSocial"/> instance.</returns>
        public ConfiguracionSeguridadSocial AddCodigoCnae(LineaCodigoCNAE codigoCnae)
        {
            if (codigoCnae == null)
            {
                throw new ArgumentNullException("codigoCnae");
            }

            // The collection can be null after the ORM or a caller replaces it, so it is recreated
            // before the duplicate check.
            if (CodigosCnae == null)
            {
                CodigosCnae = new List<LineaCodigoCNAE>();
            }

            // Duplicates are judged by Id, not by reference. Two unsaved lines that share the same
            // default Id count as duplicates, so the second one throws.
            if (CodigosCnae.ToList().Exists(x => x.Id == codigoCnae.Id))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "CodigosCnae already contains {0}", codigoCnae));
            }

            CodigosCnae.Add(codigoCnae);
            return this;
        }

        /// <summary>
        /// Adds the Cuenta Cotizacion.
        /// </summary>
        /// <param name="cuentaCotizacion">The Cuenta Cotización.</param>
        /// <returns>The current <see cref="ConfiguracionSeguridadSocial"/> instance.</returns>
        public ConfiguracionSeguridadSocial AddCuentaCotizacion(CuentaCotizacion cuentaCotizacion)
        {
            if (cuentaCotizacion == null)
            {
                throw new ArgumentNullException("cuentaCotizacion");
            }

            if (CuentasCotizacion == null)
            {
                CuentasCotizacion = new List<CuentaCotizacion>();
            }

            // No duplicate check here, unlike AddCodigoCnae, so the same account or several of one
            // type can be added; lookups then pick by FechaDesde.
            CuentasCotizacion.Add(cuentaCotizacion);
            return this;
        }

        /// <summary>
        /// Assigns the Agencia Inem.
        /// </summary>
        /// <param name="agenciaInem">The Agencia Inem.</param>
        public void AssignAgenciaInem(AgenciaINEM agenciaInem)
        {
            // Null is rejected here; use UnassignAgenciaInem to clear the office.
            if (agenciaInem == null)
            {
                throw new ArgumentNullException("agenciaInem");
            }

            OficinaInem = agenciaInem;
        }

        /// <summary>
        /// Removes the Agencia Inem.
        /// </summary>
        public void UnassignAgenciaInem()
        {
            OficinaInem = null;
        }

        /// <summary>
        /// Assigns the Regimen.
        /// </summary>
        /// <param name="regimen">The Regimen.</param>
        public void AssignRegimen(Regimen regimen)
        {
            // Returns void and cannot be chained, unlike AssignPais.
            CheckNotNewAggregateAssignation(regimen);
            RegimenLaboral = regimen;
        }

        /// <summary>
        /// Assigns the pais.
        /// </summary>
        /// <param name="pais"></param>
        /// <returns>The current <see cref="ConfiguracionSeguridadSocial"/> instance.</returns>
        public ConfiguracionSeguridadSocial AssignPais(Pais pais)
        {
            CheckNotNewAggregateAssignation(pais);
            Pais = pais;
            return this;
        }

        /// <summary>
        /// Assigns the Tipo Empresario.
        /// </summary>
        /// <param name="tipoEmpresario">The Tipo Empresario.</param>
        public void AssignTipoEmpresario(TipoEmpresario tipoEmpresario)
        {
            CheckNotNewAggregateAssignation(tipoEmpresario);
            TipoEmpresario = tipoEmpresario;
        }

        /// <summary>
        /// Assigns the FormaPago.
        /// </summary>
        /// <param name="formaPago">The FormaPago.</param>
        public void AssignFormaPago(FormaPago formaPago)
        {
            CheckNotNewAggregateAssignation(formaPago);
            FormaPago = formaPago;
        }

        /// <summary>
        /// Assigns the AutorizadoSistemaRed.
        /// </summary>
        /// <param name="autorizadoSistemaRed">The Autorizado.</param>
        public void AssignAutorizadoSistemaRed(AutorizadoSistemaRed autorizadoSistemaRed)
        {
            // The property also has a public setter, and assigning through it bypasses this check.
            CheckNotNewAggregateAssignation(autorizadoSistemaRed);
            AutorizadoSistemaRed = autorizadoSistemaRed;
        }

        /// <summary>
        /// Un assign the Autorizado Red.
        /// </summary>
        public void UnAssignAutorizadoSistemaRed()
        {
            AutorizadoSistemaRed = null;
        }

        /// <summary>
        /// Gets the Cuenta de cotizacion segun el Tipo de cuenta.
        /// </summary>
        /// <param name="tipo">The Tipo de parametro</param>
        /// <param name="forzarTipoEspecifico">Con este parametro podemos indicar si queremos que exista o no una cuenta de cotizacion General</param>
        /// <returns>Cuenta de cotizacion de la lista</returns>
        public CuentaCotizacion GetCuentaCotizacion(TipoCuentaCotizacionEnum tipo, bool forzarTipoEspecifico = false)
        {
            // Obtenemos la cuenta de cotizacion del emisor
            CuentaCotizacion cuentaCotizacion = null;
            // An empty or null list returns null without error.
            if (CuentasCotizacion != null && CuentasCotizacion.Count > 0)
            {
                // Cogemos la cuenta de cotizacion mas reciente del tipo indicado
                cuentaCotizacion = CuentasCotizacion.OrderByDescending(x => x.FechaDesde).Where(x => x.Tipo == tipo).FirstOrDefault();

                // Si no hay cuenta del tipo indicado, hay que obtener la cuenta generica
                if (cuentaCotizacion == null)
                {
                    // When forcing the exact type, return null rather than fall back to the
                    // General account.
                    if (forzarTipoEspecifico)
                    {
                        return cuentaCotizacion;
                    }

                    // Fallback to the newest General account; if none exists the result stays
                    // null.
                    cuentaCotizacion = CuentasCotizacion.OrderByDescending(x => x.FechaDesde)
                        .Where(x => x.Tipo == TipoCuentaCotizacionEnum.General).FirstOrDefault();
                }
            }

            return cuentaCotizacion;
        }

        /// <summary>
        /// Gets the Codigo Cuenta de cotizacion segun el Tipo de cuenta.
        /// </summary>
        /// <param name="tipo">The Tipo de parametro</param>
        /// <param name="forzarTipoEspecifico">Con este parametro podemos indicar si queremos que exista o no una cuenta de cotizacion General</param>
        /// <param name="rellenarPordefecto">If true we are going to fill de empty value with the first of the list</param>
        /// <returns>el codigo de la cuenta de cotizacion de la lista</returns>
        public string GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum tipo = TipoCuentaCotizacionEnum.General, bool forzarTipoEspecifico = false, bool rellenarPordefecto = false)
        {
            // Obtenemos la cuenta de cotizacion del emisor
            string codigoCuentaCotizacion = string.Empty;
            // With no accounts the result is an empty string, never null.
            if (CuentasCotizacion != null && CuentasCotizacion.Count > 0)
            {
                // Cogemos la cuenta de cotizacion mas reciente del tipo indicado
                CuentaCotizacion cuentaCotizacion = CuentasCotizacion.OrderByDescending(x => x.FechaDesde).Where(x => x.Tipo == tipo)
                    .FirstOrDefault();
                if (cuentaCotizacion != null)
                {
                    // Codigo is returned as stored, so a null code gives null even though the
                    // default is an empty string.
                    codigoCuentaCotizacion = cuentaCotizacion.Codigo;
                }
                else
                {
                    // Si no hay cuenta del tipo indicado, hay que obtener la cuenta generica
                    if (forzarTipoEspecifico)
                    {
                        // Forced type with no match returns empty and skips both fallbacks.
                        return codigoCuentaCotizacion;
                    }

                    cuentaCotizacion = CuentasCotizacion.OrderByDescending(x => x.FechaDesde)
                        .Where(x => x.Tipo == TipoCuentaCotizacionEnum.General).FirstOrDefault();
                    if (cuentaCotizacion != null)
                    {
                        codigoCuentaCotizacion = cuentaCotizacion.Codigo;
                    }
                    else if (rellenarPordefecto)
                    {
                        // Last resort: the newest account of any type. This step applies only when
                        // rellenarPordefecto is true, and only after both the type and General
                        // lookups fail.
                        cuentaCotizacion = CuentasCotizacion.OrderByDescending(x => x.FechaDesde).FirstOrDefault();
                        if (cuentaCotizacion != null)
                        {
                            codigoCuentaCotizacion = cuentaCotizacion.Codigo;
                        }
                    }
                }
            }

            return codigoCuentaCotizacion;
        }

        /// <summary>
        /// Gets the Codigo Cuenta de cotizacion segun el Tipo de cuenta.
        /// </summary>
        /// <param name="tipo">The Tipo de parametro</param>
        /// <param name="forzarTipoEspecifico">Con este parametro podemos indicar si queremos que exista o no una cuenta de cotizacion General</param>
        /// <param name="fechaInicio">the Fecha Inicio</param>
        /// <param name="fechaHasta">the Fecha hasta</param>
        /// <returns>el codigo de la cuenta de cotizacion de la lista</returns>
        public string GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum tipo, DateTime fechaInicio, DateTime fechaHasta, bool forzarTipoEspecifico = false)
        {
            // Obtenemos la cuenta de cotizacion del emisor
            string codigoCuentaCotizacion = string.Empty;
            if (CuentasCotizacion != null && CuentasCotizacion.Count > 0)
            {
                // Cogemos la cuenta de cotizacion del tipo indicado para cierta fecha de incio 
                CuentaCotizacion cuentaCotizacion = CuentasCotizacion.Where(
                    x => x.Tipo == tipo && x.FechaDesde <= fechaHasta && (!x.FechaHasta.HasValue || (x.FechaHasta.HasValue && x.FechaHasta >= fechaInicio))).FirstOrDefault();
                if (cuentaCotizacion != null)
                {
                    codigoCuentaCotizacion = cuentaCotizacion.Codigo;
                }
                else
                {
                    // Si no hay cuenta del tipo indicado, hay que obtener la cuenta generica
                    if (forzarTipoEspecifico)
                    {
                        return codigoCuentaCotizacion;
                    }

                    // The General fallback ignores the date range and takes the newest General
                    // account, which may not cover the requested period.
                    cuentaCotizacion = CuentasCotizacion.OrderByDescending(x => x.FechaDesde).Where(x => x.Tipo == TipoCuentaCotizacionEnum.General).FirstOrDefault();
                    if (cuentaCotizacion != null)
                    {
                        codigoCuentaCotizacion = cuentaCotizacion.Codigo;
                    }
                }
            }

            return codigoCuentaCotizacion;
        }
    }
}
