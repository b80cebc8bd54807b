using System;
using System.Collections.Generic;

using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones
{
    /// <summary>
    /// Holds the amount per worker for the continuous training credit inside a Variacion.
    /// </summary>
    public class TrabajadorBonificacionFormacionContinua : Entity
    {
        #region Constructors

        protected internal TrabajadorBonificacionFormacionContinua()
        {
        }

        #endregion

        /// <summary>
        /// Trabajador.
        /// </summary>
        public virtual Trabajadores.Trabajador Trabajador { get; set; }

        /// <summary>
        /// Valor en euros (opcion B es lo que se incluira en la remesa).
        /// </summary>
        public decimal Importe { get; set; }

        /// <summary>
        /// Flag que indica que hay que mostrar el campo de modificacion manual.
        /// </summary>
        public bool ModificacionManual { get; set; }
    }

    /// <summary>
    /// Holds the annual training credit data. The flags decide which of the counts and amounts
    /// apply, as the property notes describe.
    /// </summary>
    public class CreditoFormacionContinua : Entity
    {
        #region Constructors

        protected internal CreditoFormacionContinua()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Año.
        /// </summary>
        public int Anyo { get; set; }

        /// <summary>
        /// Es empresa nueva, si no lo es:
        /// <list>
        /// <item>TotalCreditosAnyoAnterior se rellena si no esta informado</item>
        /// </list>
        /// </summary>
        public bool EmpresaNuevaCreacion { get; set; }

        /// <summary>
        /// Cuota formacion del año anterior.
        /// </summary>
        public decimal CuotaFormacionAnyoAnterior { get; set; }

        /// <summary>
        /// Plantilla media, solo si EmpresaNueva = true.
        /// </summary>
        public int PlantillaMedia { get; set; }

        /// <summary>
        /// Es centro de creacion nueva, si = true
        /// <list>
        /// <item>ReducirPlantillaMediaCentrosNuevaCreacion</item>
        /// </list>
        /// </summary>
        public bool CentrosNuevaCreacion { get; set; }

        /// <summary>
        /// Numero de empleados nuevos en centros nuevos, solo invisible si EmpresaNuevaCreacion = true o CentrosNuevaCreacion = false.
        /// </summary>
        public int EmpleadosNuevosCentros { get; set; }

        /// <summary>
        /// Credito generado para esta anualidad.
        /// </summary>
        public decimal Credito { get; set; }

        /// <summary>
        /// Añadir credito adicional, automaticamente se calcula CreditoAdicional
        /// /// <list>
        /// <item>CreditoAdicional</item>
        /// </list>
        /// </summary>
        public bool AnyadirCreditoAdicional { get; set; }

        /// <summary>
        /// Credito adicional.
        /// </summary>
        public decimal CreditoAdicional { get; set; }

        /// <summary>
        /// Credito anual formacion.
        /// </summary>
        public decimal CreditoAnual { get; set; }

        /// <summary>
        /// Credito pendiente de ejercicios anteriores.
        /// </summary>
        public decimal CreditoPendiente { get; set; }
        #endregion
    }

    /// <summary>
    /// Identified by Codigo alone through the domain signature; CuentaCotizacion, Anyo and Mes are
    /// not part of equality.
    /// </summary>
    public class Variacion : Entity
    {
        #region Constructors

        protected internal Variacion()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Código de la variacion.
        /// </summary>
        [DomainSignature]
        public string Codigo { get; set; }

        /// <summary>
        /// Cuenta de cotizacion.
        /// </summary>
        public string CuentaCotizacion { get; set; }

        /// <summary>
        /// Año.
        /// </summary>
        public int Anyo { get; set; }

        /// <summary>
        /// Mes.
        /// </summary>
        public int Mes { get; set; }

        /// <summary>
        /// Tipo de documento que se generará en la remesa.
        /// </summary>
        public TipoTc1? TipoTc1 { get; set; }

        /// <summary>
        /// Indica si nos encontramos ante una liquidación definitiva o provisional.
        /// "1" - DEFINITIVO
        /// "2" - PROVISIONAL
        /// </summary>
        public CalificadorLiquidacion? CalificadorLiquidacion { get; set; }

        /// <summary>
        /// Indica si nos encontramos ante una liquidación de movimiento mensual o de regularización.
        /// "1" - ORDINARIO
        /// "2" - REGULARIZACIÓN
        /// </summary>
        public ClaseLiquidacion? ClaseLiquidacion { get; set; }

        /// <summary>
        /// Fecha de control.
        /// </summary>
        public DateTime? FechaControl { get; set; }

        /// <summary>
        /// Texto que imprimiremos encima de los totales del TC2.
        /// </summary>
        public string TextoEspecialTc2 { get; set; }

        /// <summary>
        /// Porcentaje de recargo de la empresa.
        /// </summary>
        public int? PorcentajeRecargo { get; set; }

        /// <summary>
        /// Porcentaje de bonificacion de formacion continua de la empresa.
        /// </summary>
        public decimal? BonificacionFormacionContinua { get; set; }

        /// <summary>
        /// Trabajadores asociados.
        /// </summary>
        public virtual IList<TrabajadorBonificacionFormacionContinua> TrabajadoresBonificacionFormacionContinua { get; set; }

        #endregion
    }
}
