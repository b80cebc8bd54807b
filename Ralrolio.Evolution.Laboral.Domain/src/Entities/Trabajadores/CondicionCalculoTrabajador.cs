namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System;
    using System.Collections.Generic;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

    /// <summary> 
    /// Entidad que contiene la relación entra el trabajador y la condicion de calculo 
    /// </summary>
    public class CondicionCalculoTrabajador : Entity
    {
        #region Constructores

        /// <summary>
        /// Initializes a new instance of the <see cref="CondicionCalculoTrabajador"/> class.
        /// Constructor para el provedor de IoC "LasAdoNet"
        /// </summary>
        protected internal CondicionCalculoTrabajador()
        {
            // Constructor para el provedor de IoC "LasAdoNet"
        }

        #endregion Constructores

        #region Properties

        /// <summary>
        /// Referencia a la tabla maestra de condicion de cálculo del trabajador
        /// </summary>
        public virtual TipoCondicionCalculoTrabajador CondicionCalculo { get; protected set; }

        /// <summary>
        /// ¿Va a ser Tenida en cuenta para el Cálculo la Condición del Trabajador?
        /// </summary>
        public bool? IsApplied { get; set; }

        /// <summary>
        /// Indica si se ha de aplicar el valor de la condicion en el calculo.s
        /// </summary>
        public bool IsAppliedInCentro { get; set; }

        #endregion Properties

        #region  Metodos

        /// <summary>
        /// Almacena una referencia a la tabla maestra de condicion de cáculo
        /// del trabajador.
        /// </summary>
        /// <param name="condicionCalculo">Condición de cálculo a asignar</param>
        public void AssignCondicionCalculo(
            TipoCondicionCalculoTrabajador condicionCalculo)
        {
            // A null condition is rejected here so that the lookup in CondicionCentroIsApplied
            // always has a code to read; clearing goes through UnassignCondicionCalculo instead.
            if (condicionCalculo == null)
            {
                throw new ArgumentNullException("condicionCalculo");
            }

            this.CondicionCalculo = condicionCalculo;
        }

        /// <summary>
        /// Desasigna la relación del trabajador con la condicion de calculo
        /// </summary>
        public void UnassignCondicionCalculo()
        {
            // After this call CondicionCentroIsApplied throws, because it reads
            // CondicionCalculo.Codigo without a null check.
            this.CondicionCalculo = null;
        }

        /// <summary>
        /// Equivalencias CondicionTrabajador-CondicionCalcEmpresa.
        /// La condicion de Trabajador es la que cuelga de la combo
        /// Condiciones de Cálculo, y la Condición de Empresa es la de
        /// Tributación de la Empresa.
        /// </summary>
        /// <remarks>
        /// Key = Código CondicionCalculoTrabajador
        /// Value = Código CondicionCalcEmpresa
        /// </remarks>
        private Dictionary<string, int> EquivalenciaCodigosCondicionCalculoTrabajadorEmpresa
        {
            get
            {
                // A new dictionary is built on every read, so the map cannot be changed from
                // outside, and each lookup pays for the rebuild. The keys are two-digit worker
                // codes as strings, while the values are numeric company codes, so "01" maps to 1
                // and "17" maps to 30.
                var keyValues = new Dictionary<string, int>
                                    {
                                        { "01", 1 },
                                        { "02", 2 },
                                        { "11", 9 },
                                        { "12", 8 },
                                        { "15", 7 },
                                        { "16", 11 },
                                        { "17", 30 },
                                        { "21", 23 },
                                        { "28", 31 },
                                        { "29", 14 },
                                        { "30", 15 },
                                        { "31", 16 },
                                        { "32", 17 },
                                        { "33", 10 },
                                        { "34", 24 },
                                        { "35", 25 },
                                        { "38", 27 },
                                        { "39", 28 },
                                        { "40", 33 },
                                        { "41", 34 },
                                        { "44", 38 }
                                    };

                return keyValues;
            }
        }

        /// <summary>
        /// Marca esta condición como aplicada o no en el centro, tomando
        /// el valor de la condición de cálculo de la empresa equivalente.
        /// </summary>
        /// <param name="condicionCalculoEmpresa">Condición de cálculo de la empresa</param>
        public void CondicionCentroIsApplied(CondicionCalculoEmpresa condicionCalculoEmpresa)
        {
            // A worker code with no company equivalent leaves IsAppliedInCentro as it was, without
            // error.
            if (!this.EquivalenciaCodigosCondicionCalculoTrabajadorEmpresa.ContainsKey(this.CondicionCalculo.Codigo))
            {
                return;
            }

            // Only the single company condition equivalent to this worker code may set the flag.
            // For example, worker code "12" reacts only to company code 8, and any other company
            // condition is ignored.
            if (this.EquivalenciaCodigosCondicionCalculoTrabajadorEmpresa[this.CondicionCalculo.Codigo] != condicionCalculoEmpresa.CondicionCalculo.Codigo)
            {
                return;
            }

            // The company flag is copied over, so the last matching company condition passed in
            // decides the value. IsApplied, the worker's own choice, is not touched.
            this.IsAppliedInCentro = condicionCalculoEmpresa.IsApplied;
        }
        #endregion
    }
}
