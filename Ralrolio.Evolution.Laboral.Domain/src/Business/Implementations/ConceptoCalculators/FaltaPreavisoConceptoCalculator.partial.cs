using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    //<summary>
    // Calcula el Importe de la Falta de Preaviso
    //</summary>
    internal class FaltaPreavisoConceptoCalculator : ConceptoSalarialCalculator
    {
        #region Constructor

        //<summary>
        ///  Inicializa una nueva instancia de la clase <see cref = "FaltaPreavisoConceptoCalculator" />.
        //</summary>
        //<param name = "concepto" > <see cref = "Concepto" /> sobre el que se realizará el cálculo.</param>
        internal FaltaPreavisoConceptoCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        #endregion

        //<summary>
        // Calcula el importe de un concepto salarial.
        //</summary>
        //<param name = "calculo" > Calculo cuyo resultado es el importe del concepto por el que responde este calculador.</param>
        //<returns>Importe del concepto salarial.</returns>
        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            // The sign is kept here. DoCrearConcepto takes the absolute value.
            return calculo.ImporteFaltaPreaviso;
        }

        //<summary>
        // Crea el Concepto de Nómina para Falta de Preaviso
        //</summary>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            Concepto nuevoConcepto = null;
            var importe = CalcularImporte(calculo);
            // The magnitude is used, and the concept code decides whether it goes as earning or
            // deduction.
            importe = importe < 0 ? importe * -1 : importe;
            //Falta o incumplimiento de preaviso      Period                     importe        Devengo
            if (concepto.Codigo == 53)
            {
                // Code 53 goes as earning, 1 unit at the full amount.
                nuevoConcepto = NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo.ToString(), concepto.Descripcion, 1, importe, importe, 0, false, concepto.EsHoraExtra());
            }
            //Indemnización por anticipación no aplic 213                          importe        Deducción
            if (concepto.Codigo == 213)
            {
                // Code 213 goes as deduction, 1 unit at the full amount.
                nuevoConcepto = NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo.ToString(), concepto.Descripcion, 1, importe, 0, importe, false, concepto.EsHoraExtra());
            }

            // Any other code returns null, and no line is created.
            return nuevoConcepto;
        }
    }
}
