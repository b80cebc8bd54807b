using System;
using System.Linq;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF 
{
    /// <summary>
    /// Adds up, for one payslip, the amounts of every concept whose "other payments" key has code
    /// "05".
    /// </summary>
    public class OtrasRetribucionesPercepcionesDinerarias : BaseCalculoAcumuladoIRPFValor
    {
        public OtrasRetribucionesPercepcionesDinerarias(IList<ConceptoSalarial> conceptosSalariales, IRepositoryFactory repositoryFactory)
        {
            // When null, Calcular takes the concepts from the collective agreement on the
            // payslip's employee record.
            ConceptosSalariales = conceptosSalariales;
            RepositoryFactory = repositoryFactory;
        }

        #region Propiedades
        private IList<ConceptoSalarial> ConceptosSalariales { get; set; }
        private IRepositoryFactory RepositoryFactory { get; set; }
        #endregion

        #region Métodos
        /// <summary> 
        ///   Calcula el valor del Acumulado para las otras retribuciones (clave 05).
        /// </summary>
        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            decimal? totalOtrasRetribuciones = null;

            IList<int> conceptos05 = null;
            // Recuperar los conceptos cuya clave de otras retribuciones es la 05. 
            // Recuperamos los conceptos para asegurarnos que los ids se corresponden con los conceptos salariales
            // que aparecen en la nómina
            if (ConceptosSalariales == null)
            {
                // Si no tenemos los conceptos salariales, recuperamos los códigos de los conceptos del convenio
                // de la ficha y usaremos estos.
                conceptos05 = nomina.Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(c => c.OtrasRetribucionesClaveL != null && c.OtrasRetribucionesClaveL.Codigo.Equals("05")).Select(c => c.Codigo).ToList();
            }
            else
            {
                // Concept codes here are ints, while payslip codes are strings; the sum below
                // bridges them with int.Parse.
                conceptos05 = ConceptosSalariales.Where(c => c.OtrasRetribucionesClaveL != null && c.OtrasRetribucionesClaveL.Codigo.Equals("05")).Select(c => c.Codigo).ToList();
            }
            

            // Sumar todos los conceptos de la nómina con ese concepto. 
            totalOtrasRetribuciones = nomina.ConceptosSalariales.Where(c => conceptos05.Contains(int.Parse(c.Codigo))).Sum(c => c.Importe);
            


            // Sum over an empty match is zero, so a payslip with no key 05 concept gets 0, not
            // null, and the result is not rounded.
            return (totalOtrasRetribuciones != null ? totalOtrasRetribuciones : (decimal?)null);
        }

        

        #endregion
    }
}
