/*
 * Carries one line of a CRA file result: month, centre, CCC, regime, worker, concept, amount,
 * inclusion flags and error details. Unlike the certificate DTOs, every property is a plain field
 * accessor and never calls NotifyOfPropertyChange.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    public class LineaResultadoFicheroCRADto : BaseDto
    {
		#region Atributos
        /// <summary>
        /// Mes is a plain int with no range check, so it starts at 0 and accepts any value.
        /// </summary>
        private int mes;
        private string centro;
        private string ccc;
        private string regimen;
        private string trabajador;
        private string conceptoCRA;
        private decimal importe;
        /// <summary>
        /// IncluidoBBCC and ExcluidoBBCC are independent flags, and nothing here prevents both
        /// being true or both false.
        /// </summary>
        private bool incluidoBBCC;
        private bool excluidoBBCC;
        /// <summary>
        /// ErrorInfo and EsError are also set independently, so EsError can be true while ErrorInfo
        /// is null.
        /// </summary>
        private string errorInfo;
        private bool esError;
		#endregion

		#region Propiedades
        public int Mes
        {
            get { return mes; }
            set { mes = value; }
        }

        public string Centro
        {
            get { return centro; }
            set { centro = value; }
        }

        public string CCC
        {
            get { return ccc; }
            set { ccc = value; }
        }

        public string Regimen
        {
            get { return regimen; }
            set { regimen = value; }
        }

        public string Trabajador
        {
            get { return trabajador; }
            set { trabajador = value; }
        }

        public string ConceptoCRA
        {
            get { return conceptoCRA; }
            set { conceptoCRA = value; }
        }

        public decimal Importe
        {
            get { return importe; }
            set { importe = value; }
        }

        public bool IncluidoBBCC
        {
            get { return incluidoBBCC; }
            set { incluidoBBCC = value; }
        }

        public bool ExcluidoBBCC
        {
            get { return excluidoBBCC; }
            set { excluidoBBCC = value; }
        }

        public string ErrorInfo
        {
            get { return errorInfo; }
            set { errorInfo = value; }
        }

        public bool EsError
        {
            get { return esError; }
            set { esError = value; }
        }
		#endregion
    }
}
